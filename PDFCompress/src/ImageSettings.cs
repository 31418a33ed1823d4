using System;
using System.Xml;
using System.Drawing;
using System.Drawing.Drawing2D;

namespace PDFCompress
{
    /// <summary>
    /// Specifies the various image compression settings.
    /// </summary>
    public class ImageSettings
    {
        /// <summary>
        /// Type of settings
        /// </summary>
        public enum SettingsType
        {
            /// <summary>
            /// Settings categories; bw takes the JBIG2 defaults in Clear, all others take the JPEG
            /// defaults.
            /// </summary>
            color,
            palette256,
            gray,
            bw
        }

        /// <summary>
        /// Gets type of settings.
        /// </summary>
        public SettingsType Type
        {
            get
            {
                return type;
            }
        }

        private SettingsType type = SettingsType.color;
        /// <summary>
        /// Chooses between the values 256 and 512 for the default resolution compression of non-bw
        /// types.
        /// </summary>
        private bool palette256 = false;

        /// <summary>
        /// Initializes a new instance of the <see cref="ImageSettings"/> class.
        /// </summary>
        /// <param name="type">The type of data.</param>
        /// <param name="palette256">true if image is in palette; otherwise, false.</param>
        public ImageSettings(SettingsType type, bool palette256)
        {
            this.type = type;
            this.palette256 = palette256;
            // Clear fills every property from type and palette256, so both must be set before it
            // runs.
            Clear();
        }

        /// <summary>
        /// Initializes a new instance of the <see cref="ImageSettings"/> class.
        /// </summary>
        public ImageSettings()
        {
            // This constructor does not call Clear, so properties stay at their CLR defaults (zero
            // resolution, first enum values) until Clear or Load.
            type = SettingsType.color;
        }

        /// <summary>
        /// Gets or sets a new images resolution.
        /// </summary>
        public SizeF OptimizeResolutionResolution
        {
            get;
            set;
        }
        /// <summary>
        /// Gets or sets a new images minimal resolution in percent.
        /// Size of downscaled image can't be less then a Resolution * MinResolutionPerc / 100
        /// </summary>
        public float OptimizeResolutionMinResolutionPerc
        {
            get;
            set;
        }


        /// <summary>
        /// Gets or sets the interpolation mode for resampling images when downscaling.
        /// </summary>
        public InterpolationMode DownscaleInterpolationMode
        {
            get;
            set;
        }

        /// <summary>
        /// Gets or sets a resources compression.
        /// </summary>
        public PDFOptimizerSettings.PDFCompressionTypes ResourcesImagesCompression
        {
            get;
            set;
        }

        /// <summary>
        /// Gets or sets a resolution optimization compression.
        /// </summary>
        public PDFOptimizerSettings.PDFCompressionTypes OptimizeResolutionCompression
        {
            get;
            set;
        }


        /// <summary>
        /// Clears settings.
        /// </summary>
        public void Clear()
        {
            if (type == SettingsType.bw)
            {
                OptimizeResolutionResolution = new SizeF(300, 300);
                // With 25 percent, a 300 dpi target gives a floor of 300 * 25 / 100 = 75.
                OptimizeResolutionMinResolutionPerc = 25;
                ResourcesImagesCompression = PDFOptimizerSettings.PDFCompressionTypes.jbig2;
                OptimizeResolutionCompression = PDFOptimizerSettings.PDFCompressionTypes.jbig2;
            }
            else
            {
                OptimizeResolutionResolution = new SizeF(150, 150);
                OptimizeResolutionMinResolutionPerc = 25;
                ResourcesImagesCompression = PDFOptimizerSettings.PDFCompressionTypes.jpeg;
                // The compression type comes from raw values 256 or 512 cast to the enum,
                // depending on palette256.
                OptimizeResolutionCompression = (PDFOptimizerSettings.PDFCompressionTypes)(palette256 ? 256 : 512);
            }
            this.DownscaleInterpolationMode = InterpolationMode.HighQualityBicubic;
        }

        /// <summary>
        /// Copies settings to specified configuration.
        /// </summary>
        /// <param name="newSettings">A settings.</param>
        public void CopyTo(ImageSettings newSettings)
        {
            newSettings.DownscaleInterpolationMode = DownscaleInterpolationMode;
            newSettings.OptimizeResolutionCompression = OptimizeResolutionCompression;
            newSettings.OptimizeResolutionMinResolutionPerc = OptimizeResolutionMinResolutionPerc;
            newSettings.OptimizeResolutionResolution = OptimizeResolutionResolution;
            newSettings.ResourcesImagesCompression = ResourcesImagesCompression;
            // The private type is copied, but palette256 is not; the target keeps its own palette
            // flag.
            newSettings.type = this.type;
        }

        /// <summary>
        /// Loads settings.
        /// </summary>
        /// <param name="xe">The Xml element.</param>
        public void Load(XmlElement xe)
        {
            // A missing width or height loads as 0, unlike the 150 or 300 Clear uses.
            OptimizeResolutionResolution = new SizeF((float)PDFOptimizerSettings.GetAttribute(xe, "optimize-resolution-resolution-width", 0d),
                                                     (float)PDFOptimizerSettings.GetAttribute(xe, "optimize-resolution-resolution-height", 0d));
            OptimizeResolutionMinResolutionPerc = (float)PDFOptimizerSettings.GetAttribute(xe, "optimize-resolution-min-resolution-perc", 25d);
            DownscaleInterpolationMode = (InterpolationMode)PDFOptimizerSettings.GetAttribute(xe, "downscale-interpolation-mode", (int)InterpolationMode.HighQualityBicubic);
            // A missing attribute gives raw value 256 for every type, bw included, unlike Clear
            // which uses jbig2 for bw.
            ResourcesImagesCompression = (PDFOptimizerSettings.PDFCompressionTypes)PDFOptimizerSettings.GetAttribute(xe, "resources-images-compression", 256);
            OptimizeResolutionCompression = (PDFOptimizerSettings.PDFCompressionTypes)PDFOptimizerSettings.GetAttribute(xe, "optimize-resolution-compression", palette256 ? 256 : 512);
        }

        /// <summary>
        /// Saves settings.
        /// </summary>
        /// <param name="xe">The Xml element.</param>
        public void Save(XmlElement xe)
        {
            // Floats are widened to double for storage and narrowed back on Load.
            PDFOptimizerSettings.SetAttribute(xe, "optimize-resolution-resolution-width", (double)OptimizeResolutionResolution.Width);
            PDFOptimizerSettings.SetAttribute(xe, "optimize-resolution-resolution-height", (double)OptimizeResolutionResolution.Height);
            PDFOptimizerSettings.SetAttribute(xe, "optimize-resolution-min-resolution-perc", (double)OptimizeResolutionMinResolutionPerc);
            PDFOptimizerSettings.SetAttribute(xe, "downscale-interpolation-mode", (int)DownscaleInterpolationMode);
            PDFOptimizerSettings.SetAttribute(xe, "resources-images-compression", (int)ResourcesImagesCompression);
            PDFOptimizerSettings.SetAttribute(xe, "optimize-resolution-compression", (int)OptimizeResolutionCompression);
        }
    }
}
