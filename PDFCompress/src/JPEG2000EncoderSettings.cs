using System.Xml;

namespace PDFCompress
{
    /// <summary>
    /// Holds JPEG 2000 encoding settings; the color flag picks the default compression ratio (40
    /// for color, 25 for gray).
    /// </summary>
    public class JPEG2000EncoderSettings
    {
        /// <summary>
        /// Gets or sets the width of tile.
        /// </summary>
        public int TileWidth { get; set; } = 0;

        /// <summary>
        /// Gets or sets the height of tile.
        /// </summary>
        public int TileHeight { get; set; } = 0;

        /// <summary>
        /// Specifies how many times wavelet transformation should be applied to JPEG2000 codestream.
        /// </summary>
        /// <remarks>
        /// A negative or zero value is not allowed.
        /// A mathematically proven limitation is the number of times defined by <b>log2(min(width, height))</b>.
        /// </remarks>
        public int WaveletLevels { get; set; } = 3;
        
        /// <summary>
        /// Specifies the file format for writing.
        /// </summary>
        public JPEG2000FileFormat FileFormat { get; set; } = JPEG2000FileFormat.jp2File;

        /// <summary>
        /// Specifies the compression type for writing.
        /// </summary>
        public JPEG2000CompressionType CompressionType { get; set; } = JPEG2000CompressionType.lossy;

        /// <summary>
        /// Gets or sets the compression ratio.
        /// </summary>
        public double CompressionRatio { get; set; } = 25;

        /// <summary>
        /// Gets or sets the output file size.
        /// </summary>
        public long FileSize { get; set; } = 0;

        /// <summary>
        /// Specifies the organization of packets that will be created for all image tiles.
        /// </summary>
        public JPEG2000ProgressionOrder ProgressionOrder { get; set; } = JPEG2000ProgressionOrder.lrcp;

        /// <summary>
        /// Gets or sets a value indicating whether image is SMask should be encoded in palette.
        /// </summary>
        public bool EncodeAlphaChannelInPalette { get; set; } = true;


        //**************************************
        #region Constructor

        private bool color = true;
        /// <summary>
        /// Initializes a new instance of the <see cref="JPEG2000EncoderSettings"/> class.
        /// </summary>
        public JPEG2000EncoderSettings(bool color)
        {
            // The flag is kept so Clear and Load can restore the same color-dependent default
            // later.
            this.color = color;
            // Overrides the initializer value of 25 for color settings: color gets 40, gray keeps
            // 25.
            CompressionRatio = color ? 40 : 25;
        }

        #endregion


        /// <summary>
        /// Clears settings.
        /// </summary>
        public void Clear()
        {
            TileWidth = 0;
            TileHeight = 0;
            WaveletLevels = 3;
            FileFormat = JPEG2000FileFormat.jp2File;
            CompressionType = JPEG2000CompressionType.lossy;
            // Uses the flag again so a cleared color object goes back to 40, not the initializer's
            // 25.
            CompressionRatio = color ? 40 : 25;
            FileSize = 0;
            ProgressionOrder = JPEG2000ProgressionOrder.lrcp;
            EncodeAlphaChannelInPalette = true;
        }

        /// <summary>
        /// Copies the settings to other.
        /// </summary>
        /// <param name="newSettings">The target settings.</param>
        public void CopyTo(JPEG2000EncoderSettings newSettings)
        {
            newSettings.TileWidth = this.TileWidth;
            newSettings.TileHeight = this.TileHeight;
            newSettings.WaveletLevels = this.WaveletLevels;
            newSettings.FileFormat = this.FileFormat;
            newSettings.CompressionType = this.CompressionType;
            newSettings.CompressionRatio = this.CompressionRatio;
            // The color flag is not copied; the target keeps its own default for later Clear and
            // Load calls.
            newSettings.FileSize = this.FileSize;
            newSettings.ProgressionOrder = this.ProgressionOrder;
            newSettings.EncodeAlphaChannelInPalette = this.EncodeAlphaChannelInPalette;
        }

        /// <summary>
        /// Saves settings of JPEG 2000 encoding.
        /// </summary>
        /// <param name="xe">The Xml element.</param>
        public void Save(XmlElement xe)
        {
            PDFOptimizerSettings.SetAttribute(xe, "tile-width", TileWidth);
            PDFOptimizerSettings.SetAttribute(xe, "tile-height", TileHeight);
            PDFOptimizerSettings.SetAttribute(xe, "wavelet-levels", WaveletLevels);
            // Enums are saved as integers, so their numbering must stay stable for stored files to
            // load the same way.
            PDFOptimizerSettings.SetAttribute(xe, "file-format", (int)FileFormat);
            PDFOptimizerSettings.SetAttribute(xe, "compression-type", (int)CompressionType);
            PDFOptimizerSettings.SetAttribute(xe, "compression-ratio", CompressionRatio);
            // FileSize is written as a double; Load reads it back with an integer default.
            PDFOptimizerSettings.SetAttribute(xe, "file_size", (double)FileSize);
            PDFOptimizerSettings.SetAttribute(xe, "progression-order", (int)ProgressionOrder);
            PDFOptimizerSettings.SetAttribute(xe, "encode-alpha-channel-in-palette", EncodeAlphaChannelInPalette);
        }

        /// <summary>
        /// Loads settings of JPEG 2000 encoding.
        /// </summary>
        /// <param name="xe">The Xml element.</param>
        public void Load(XmlElement xe)
        {
            TileWidth = PDFOptimizerSettings.GetAttribute(xe, "tile-width", 0);
            TileHeight = PDFOptimizerSettings.GetAttribute(xe, "tile-height", 0);
            WaveletLevels = PDFOptimizerSettings.GetAttribute(xe, "wavelet-levels", 3);
            // Missing attributes fall back to the integers 1, 1 and 0 cast to the enums; these may
            // differ from the Clear defaults if the enum numbering differs.
            FileFormat = (JPEG2000FileFormat)PDFOptimizerSettings.GetAttribute(xe, "file-format", 1);
            CompressionType = (JPEG2000CompressionType)PDFOptimizerSettings.GetAttribute(xe, "compression-type", 1);
            // The fallback ratio depends on the color flag: 40 for color, 25 for gray.
            CompressionRatio = PDFOptimizerSettings.GetAttribute(xe, "compression-ratio", color ? 40.0 : 25.0);
            FileSize = PDFOptimizerSettings.GetAttribute(xe, "file_size", 0);
            ProgressionOrder = (JPEG2000ProgressionOrder)PDFOptimizerSettings.GetAttribute(xe, "progression-order", 0);
            EncodeAlphaChannelInPalette = PDFOptimizerSettings.GetAttribute(xe, "encode-alpha-channel-in-palette", true);
        }
    }
}
