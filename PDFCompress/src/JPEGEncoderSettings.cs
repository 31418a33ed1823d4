using System.Linq;
using System.Xml;
using System.Drawing;

namespace PDFCompress
{
    /// <summary>
    /// Represents the encoding settings of JPEG codec.
    /// </summary>
    public class JPEGEncoderSettings
    {
        /// <summary>
        /// Clears settings.
        /// </summary>
        public void Clear()
        {
            // Reset values match the property initializers below, so a cleared object equals a new
            // one.
            AnnotationsFormat = JPEGAnnotationsFormat.binary;
            GenerateOptimalHuffmanTables = true;
            SaveAsGrayscale = false;
            IsSubsamplingDisabled = false;
            // Quality is expected in 1..100; 70 is the shared default used by Load as well.
            Quality = 70;
            SaveComments = true;
            CopyUnknownApplicationMetadata = true;
            CopyExifMetadata = true;
            // 160 x 160 is the default thumbnail size, used only when CreateThumbnail is true.
            ThumbnailSize = new Size(160, 160);
            CreateThumbnail = false;
            // Null sampling factors leave the choice to the encoder.
            SamplingFactors = null;
            InvertCmykColorChannels = true;
        }

        /// <summary>
        /// Copies settings to specified configuration.
        /// </summary>
        /// <param name="newSettings">A settings.</param>
        public void CopyTo(JPEGEncoderSettings newSettings)
        {
            newSettings.AnnotationsFormat = AnnotationsFormat;
            newSettings.GenerateOptimalHuffmanTables = GenerateOptimalHuffmanTables;
            newSettings.SaveAsGrayscale = SaveAsGrayscale;
            newSettings.IsSubsamplingDisabled = IsSubsamplingDisabled;
            newSettings.Quality = Quality;
            newSettings.SaveComments = SaveComments;
            newSettings.CopyUnknownApplicationMetadata = CopyUnknownApplicationMetadata;
            newSettings.CopyExifMetadata = CopyExifMetadata;
            newSettings.ThumbnailSize = ThumbnailSize;
            newSettings.CreateThumbnail = CreateThumbnail;
            // The array is assigned by reference, so both settings objects then share one
            // SamplingFactors array.
            newSettings.SamplingFactors = SamplingFactors;
            newSettings.InvertCmykColorChannels = InvertCmykColorChannels;
        }

        /// <summary>
        /// Loads settings of JPEG encoding.
        /// </summary>
        /// <param name="xe">The Xml element.</param>
        public void Load(XmlElement xe)
        {
            // A missing attribute falls back to 2 cast to the enum, which is not read back as a
            // named value here; the saved form is the enum's integer value.
            AnnotationsFormat = (JPEGAnnotationsFormat)PDFOptimizerSettings.GetAttribute(xe, "annotations-format", 2);
            GenerateOptimalHuffmanTables = PDFOptimizerSettings.GetAttribute(xe, "optimal-huffman", true);
            SaveAsGrayscale = PDFOptimizerSettings.GetAttribute(xe, "save-as-gray-scale", false);
            IsSubsamplingDisabled = PDFOptimizerSettings.GetAttribute(xe, "is-subsampling-disabled", false);
            // Quality is read as stored; nothing here keeps it within 1..100.
            Quality = PDFOptimizerSettings.GetAttribute(xe, "quality", 70);

            SaveComments = PDFOptimizerSettings.GetAttribute(xe, "save-comments", true);
            CopyUnknownApplicationMetadata = PDFOptimizerSettings.GetAttribute(xe, "copy-unknown-application-metadata", true);
            CopyExifMetadata = PDFOptimizerSettings.GetAttribute(xe, "copy-exif-metadata", true);
            // Width and height are stored as two attributes and rebuilt into one Size, each
            // defaulting to 160.
            ThumbnailSize = new Size(PDFOptimizerSettings.GetAttribute(xe, "thumbnail-width", 160), PDFOptimizerSettings.GetAttribute(xe, "thumbnail-height", 160));
            CreateThumbnail = PDFOptimizerSettings.GetAttribute(xe, "create-thumbnail", false);
            // SamplingFactors is never loaded or saved, so it keeps whatever value it held before
            // Load.
            InvertCmykColorChannels = PDFOptimizerSettings.GetAttribute(xe, "invert-cmyk-color-channels", true);
        }

        /// <summary>
        /// Saves settings of JPEG encoding.
        /// </summary>
        /// <param name="xe">The Xml element.</param>
        public void Save(XmlElement xe)
        {
            // Enums are written as integers, so renumbering JPEGAnnotationsFormat would change the
            // meaning of saved files.
            PDFOptimizerSettings.SetAttribute(xe, "annotations-format", (int)AnnotationsFormat);
            PDFOptimizerSettings.SetAttribute(xe, "optimal-huffman", GenerateOptimalHuffmanTables);
            PDFOptimizerSettings.SetAttribute(xe, "save-as-gray-scale", SaveAsGrayscale);
            PDFOptimizerSettings.SetAttribute(xe, "is-subsampling-disabled", IsSubsamplingDisabled);
            PDFOptimizerSettings.SetAttribute(xe, "quality", Quality);

            PDFOptimizerSettings.SetAttribute(xe, "save-comments", SaveComments);
            PDFOptimizerSettings.SetAttribute(xe, "copy-unknown-application-metadata", CopyUnknownApplicationMetadata);
            PDFOptimizerSettings.SetAttribute(xe, "copy-exif-metadata", CopyExifMetadata);
            // Size is split into two attributes because the attribute helpers take single values.
            PDFOptimizerSettings.SetAttribute(xe, "thumbnail-width", ThumbnailSize.Width);
            PDFOptimizerSettings.SetAttribute(xe, "thumbnail-height", ThumbnailSize.Height);
            PDFOptimizerSettings.SetAttribute(xe, "create-thumbnail", CreateThumbnail);
            PDFOptimizerSettings.SetAttribute(xe, "invert-cmyk-color-channels", InvertCmykColorChannels);
        }


        /// <summary>
        /// Specifies how annotation's data should be encoded.
        /// </summary>
        public JPEGAnnotationsFormat AnnotationsFormat { get; set; } = JPEGAnnotationsFormat.binary;

        /// <summary>
        /// Specifies that huffman tables should be generated during JPEG encoding algorithm.
        /// This parameter will be ignored, if the JPEG image is encoded with progressive discrete cosine transform algorithm.
        /// </summary>
        public bool GenerateOptimalHuffmanTables { get; set; } = true;

        /// <summary>
        /// Specifies that JPEG image should be encoded in grayscale.
        /// </summary>
        /// <remarks>
        /// This property works only if color space type is not <b>cmyk</b> or <b>ycck</b>, and color space is not “DeviceGray”.
        /// </remarks>
        public bool SaveAsGrayscale { get; set; } = false;

        /// <summary>
        /// Specifies whether the subsampling should not be applied for color JPEG image. 
        /// This property only affects the encoding in the following cases:
        /// 1. Grayscale JPEG images usually are encoded without subsampling (regardless of the value of this property).
        /// 2. Color JPEG images are encoded with subsampling if this property is <b>false</b> only.
        /// </summary>
        public bool IsSubsamplingDisabled { get; set; } = false;

        /// <summary>
        /// Specifies the <see cref="Quality"/> with which a page image should be saved in JPEG format.
        /// </summary>
        /// <remarks>
        /// Quality should be in the range from 1 to 100, 
        /// where 100% is best quality, 50% is average quality and 1% is worst quality.
        /// </remarks>
        public int Quality { get; set; } = 70;

        /// <summary>
        /// Gets or sets a value indicating whether comments should be written to the encoded JPEG stream.
        /// </summary>
        public bool SaveComments { get; set; } = true;

        /// <summary>
        /// Gets or sets a value indicating whether unknown application metadata should be copied to the encoded JPEG stream.
        /// </summary>
        public bool CopyUnknownApplicationMetadata { get; set; } = true;

        /// <summary>
        /// Gets or sets a value indicating whether EXIF metadata should be copied to the encoded JPEG stream.
        /// </summary>
        public bool CopyExifMetadata { get; set; } = true;

        /// <summary>
        /// Gets or sets the size of the thumbnail to be created.
        /// </summary>
        public Size ThumbnailSize { get; set; } = new Size(160, 160);

        /// <summary>
        /// Gets or sets a value indicating whether a thumbnail should be created.
        /// </summary>
        public bool CreateThumbnail { get; set; } = false;

        /// <summary>
        /// Gets or sets the sampling factors that should be used when color JPEG image is encoded.
        /// </summary>
        /// <remarks>
        /// The array can contains an even number of elements;
        /// every pair of elements specifies a sampling coefficients of component:
        /// h0, v0, h1, v1,... hn, vn.
        /// The number of components should be between 1 and 4,
        /// where first component(idx == 0) is Y channel,
        /// second component (idx = 1) is U (Cb) channel,
        /// third component (idx = 2) is V (Cr) channel,
        /// forth component(idx == 3) is K channel (only if there are 4 components, i.e n == 3).
        /// Existing values:
        /// Component h v
        /// Y 2, 2
        /// U 1, 2
        /// V 1, 1
        /// To set a sampling factors that are specific for PDF JPEG encoder, you can set the sequence:
        /// first component - Y channel,
        /// second - U (Cb) channel,
        /// third - V(Cr) channel,
        /// forth - K channel(only if the image is encoded in CMYK mode).
        /// </remarks>
        public int[] SamplingFactors { get; set; } = null;

        /// <summary>
        /// Gets or sets a value indicating whether CMYK and YCCK components are inverted.
        /// </summary>
        public bool InvertCmykColorChannels { get; set; } = true;
    }
}
