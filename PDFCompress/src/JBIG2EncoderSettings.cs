using System.Linq;
using System.Xml;

namespace PDFCompress
{
    /// <summary>
    /// Represents the encoding settings of JBIG2 codec.
    /// </summary>
    public class JBIG2EncoderSettings
    {
        /// <summary>
        /// Specifies the random or sequential file organization is written to the header of the JBIG2 file.
        /// </summary>
        public bool RandomAccessFileOrganization { get; set; } = false;

        /// <summary>
        /// Specifies that JBIG2 image should be encoded with MMR (Usually such images are encoded with JBIG2 arithmetic encoder).
        /// </summary>
        public bool UseMmr { get; set; } = false;

        /// <summary>
        /// Gets or sets a value indicating whether JBIG2 encoder should encode an image in lossy mode.
        /// </summary>
        /// <remarks>
        /// The lossy JBIG2 can add compression (reduce a document size).
        /// But the lossy JBIG2 can also change a text/image  by pattern matching.
        /// </remarks>
        public bool Lossy { get; set; } = true;

        /// <summary>
        /// Gets or sets a percentage of inaccuracy between the original image and the image, encoded with JBIG2.
        /// </summary>
        /// <remarks>About "TypicalPrediction" and "Inaccuracy" properties:
        /// The JBIG bitmap encoding scheme allows the bitmap to be vertically sectioned into stripes,
        /// typically of height 16, 32 or 128 rows, and coded row by row from top to bottom,
        /// each row being coded from left to right.
        /// When an indication is spotted, each pixel has 10 reference pixels based upon which it is coded.
        /// The location of these 10 reference pixels around the coded pixel is adapted.
        /// In order to overcome the problems posed by textured images the concept of TypicalPrediction is introduced.
        /// By enabling this, the encoder identifies rows that are identical to the previous row
        /// and codes this fact by sending a special code,
        /// but these rows need not conform to the conventional encoding scheme -
        /// these rows are called “typical rows” and are encoded in a special manner.
        /// Enabling “Lossy” algorithm allows the feature of pattern matching to be applied such that
        /// pixel level errors amounting for the “Inaccuracy” are not coded and are lost.
        /// While enabling loss, a higher inaccuracy provides greater compression.
        /// In addition "TypicalPrediction" must first be enabled to allow one of typical rows to directly copy
        /// the entire preceding line and achieve a greater compression.
        /// </remarks>
        public int Inaccuracy { get; set; } = 50;

        /// <summary>
        /// Gets or sets a value indicating whether the typical prediction feature should be used by JBIG2 encoder.
        /// </summary>
        public bool UseTypicalPrediction { get; set; } = true;

        /// <summary>
        /// Gets or sets a value indicating whether JBIG2 encoder should create symbol dictionaries.
        /// </summary>
        public bool UseSymbolDictionary { get; set; } = true;

        /// <summary>
        /// The symbol dictionary should be split in scope less than "TextLineHeight" pixels.
        /// </summary>
        public int SymbolDictionarySize { get; set; } = 6500;


        /// <summary>
        /// Clears settings.
        /// </summary>
        public void Clear()
        {
            // Reset values equal the property initializers, so a cleared object matches a new one.
            RandomAccessFileOrganization = false;
            UseMmr = false;
            Lossy = true;
            Inaccuracy = 50;
            UseTypicalPrediction = true;
            UseSymbolDictionary = true;
            // 6500 is the default symbol dictionary size, shared with Load's fallback.
            SymbolDictionarySize = 6500;
        }

        /// <summary>
        /// Copies the settings to other.
        /// </summary>
        /// <param name="newSettings">The target settings.</param>
        public void CopyTo(JBIG2EncoderSettings newSettings)
        {
            newSettings.RandomAccessFileOrganization = this.RandomAccessFileOrganization;
            newSettings.UseMmr = this.UseMmr;
            newSettings.Lossy = this.Lossy;
            newSettings.Inaccuracy = this.Inaccuracy;
            newSettings.UseTypicalPrediction = this.UseTypicalPrediction;
            newSettings.UseSymbolDictionary = this.UseSymbolDictionary;
            newSettings.SymbolDictionarySize = this.SymbolDictionarySize;
        }


        /// <summary>
        /// Loads settings of JBIG2 encoding.
        /// </summary>
        /// <param name="xe">The Xml element.</param>
        public void Load(XmlElement xe)
        {
            RandomAccessFileOrganization = PDFOptimizerSettings.GetAttribute(xe, "random-access-file-organization", false);
            UseMmr = PDFOptimizerSettings.GetAttribute(xe, "use-mmr", false);
            // A missing "lossy" attribute loads as false, while Clear and a new object use true,
            // so an element without it yields lossless settings.
            Lossy = PDFOptimizerSettings.GetAttribute(xe, "lossy", false);
            // Inaccuracy is a percentage that only matters in lossy mode; 50 is the default.
            Inaccuracy = PDFOptimizerSettings.GetAttribute(xe, "inaccuracy", 50);
            UseTypicalPrediction = PDFOptimizerSettings.GetAttribute(xe, "use-typical-prediction", true);
            UseSymbolDictionary = PDFOptimizerSettings.GetAttribute(xe, "use-symbol-dictionary", true);
            // When no stored size exists the 6500 default is used, the same as Clear.
            SymbolDictionarySize = PDFOptimizerSettings.GetAttribute(xe, "symbol-dictionary-size", 6500);
        }

        /// <summary>
        /// Saves settings of JBIG2 encoding.
        /// </summary>
        /// <param name="xe">The Xml element.</param>
        public void Save(XmlElement xe)
        {
            // Attribute names here must match the names read in Load, or a saved value comes back
            // as its default.
            PDFOptimizerSettings.SetAttribute(xe, "random-access-file-organization", RandomAccessFileOrganization);
            PDFOptimizerSettings.SetAttribute(xe, "use-mmr", UseMmr);
            PDFOptimizerSettings.SetAttribute(xe, "lossy", Lossy);
            PDFOptimizerSettings.SetAttribute(xe, "inaccuracy", Inaccuracy);
            PDFOptimizerSettings.SetAttribute(xe, "use-typical-prediction", UseTypicalPrediction);
            PDFOptimizerSettings.SetAttribute(xe, "use-symbol-dictionary", UseSymbolDictionary);
            PDFOptimizerSettings.SetAttribute(xe, "symbol-dictionary-size", SymbolDictionarySize);
        }
    }
}
