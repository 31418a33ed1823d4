// Stands in for the Vintasoft imaging SDK: settings of the image encoders. JPEG and Flate are
// written (System.Drawing, PDFsharp); where the SDK would write JBIG2, CCITT or JPEG 2000, Flate is
// written instead, since no served package encodes them.
using System.Drawing;
using Vintasoft.Imaging.Codecs.Encoders;

namespace Vintasoft.Imaging.Pdf
{
    public class PdfCompressionSettings
    {
        public static PdfCompressionSettings DefaultSettings
        {
            get { return new PdfCompressionSettings(); }
        }

        public bool GenerateAlphaChannelForTransparentImages { get; set; } = true;
        public bool Jbig2UseGlobals { get; set; } = true;
        public int JpegQuality { get; set; } = 90;
        public bool JpegSaveAsGrayscale { get; set; }
        public int ZipCompressionLevel { get; set; } = 6;
        public Jbig2EncoderSettings Jbig2Settings { get; private set; } = new Jbig2EncoderSettings();
        public Jpeg2000EncoderSettings Jpeg2000Settings { get; private set; } = new Jpeg2000EncoderSettings();
        public JpegEncoderSettings JpegSettings { get; private set; } = new JpegEncoderSettings();
    }
}

namespace Vintasoft.Imaging.Codecs.Encoders
{
    public class Jbig2EncoderSettings
    {
        public int Inaccuracy { get; set; }
        public bool Lossy { get; set; }
        public bool RandomAccessFileOrganization { get; set; }
        public int SymbolDictionarySize { get; set; }
        public bool UseMmr { get; set; }
        public bool UseSymbolDictionary { get; set; }
        public bool UseTypicalPrediction { get; set; }
    }

    public class Jpeg2000EncoderSettings
    {
        public double CompressionRatio { get; set; }
        public PDFCompress.JPEG2000CompressionType CompressionType { get; set; }
        public bool EncodeAlphaChannelInPalette { get; set; }
        public PDFCompress.JPEG2000FileFormat FileFormat { get; set; }
        public long FileSize { get; set; }
        public PDFCompress.JPEG2000ProgressionOrder ProgressionOrder { get; set; }
        public int TileHeight { get; set; }
        public int TileWidth { get; set; }
        public int WaveletLevels { get; set; }
    }

    public class JpegEncoderSettings
    {
        public PDFCompress.JPEGAnnotationsFormat AnnotationsFormat { get; set; }
        public bool CopyExifMetadata { get; set; }
        public bool CopyUnknownApplicationMetadata { get; set; }
        public bool CreateThumbnail { get; set; }
        public bool GenerateOptimalHuffmanTables { get; set; }
        public bool InvertCmykColorChannels { get; set; }
        public bool IsSubsamplingDisabled { get; set; }
        public int Quality { get; set; } = 90;
        public bool SaveAsGrayscale { get; set; }
        public bool SaveComments { get; set; }
        public Size ThumbnailSize { get; set; }
    }
}

// 027 assigns its own values of these enums to the encoder settings above, so the settings carry
// these types. Values past the named ones come from casts of combo-box indexes.
namespace PDFCompress
{
    public enum JPEG2000FileFormat
    {
        jp2File = 1,
    }

    public enum JPEG2000CompressionType
    {
        lossy = 1,
    }

    public enum JPEG2000ProgressionOrder
    {
        lrcp = 0,
    }

    public enum JPEGAnnotationsFormat
    {
        binary = 2,
    }
}
