using System;
using System.Collections.Generic;
using System.Drawing;
using System.IO;
using iTextSharp.text;
using iTextSharp.text.pdf;

namespace SignLib.Pdf
{
    /// <summary>
    /// What revocation data a signature embeds for long-term validation.
    /// </summary>
    public enum PadesLtvLevel
    {
        None,
        IncludeCrlAndOcsp
    }

    public enum PdfSignatureStandard
    {
        Pkcs7,
        Cades
    }

    /// <summary>
    /// The standard PDF fonts; '_' stands for the '-' of the font name.
    /// </summary>
    public enum FontName
    {
        Courier, Courier_Bold, Courier_Oblique, Courier_BoldOblique,
        Helvetica, Helvetica_Bold, Helvetica_Oblique, Helvetica_BoldOblique,
        Times_Roman, Times_Bold, Times_Italic, Times_BoldItalic,
        Symbol, ZapfDingbats
    }

    public enum SignatureImageType
    {
        ImageAndText,
        ImageAsBackground,
        ImageWithNoText
    }

    /// <summary>
    /// Certification of the document; the values are the PDF certification levels.
    /// </summary>
    public enum CertifyMethod
    {
        NotCertified = 0,
        NoChangesAllowed = 1,
        FormFilling = 2,
        AnnotationsAndFormFilling = 3
    }

    public enum TextDirection
    {
        Normal,
        LeftToRight = Normal,
        RightToLeft
    }

    public enum SignaturePosition
    {
        TopRight,
        TopMiddle,
        TopLeft,
        BottomRight,
        BottomMiddle,
        BottomLeft
    }

    public enum TextAlign
    {
        Left,
        Center,
        Right
    }

    /// <summary>
    /// The values are the PdfWriter encryption types.
    /// </summary>
    public enum PdfEncryptionAlgorithm
    {
        StandardEncryption40BitRC4 = PdfWriter.STANDARD_ENCRYPTION_40,
        StandardEncryption128BitRC4 = PdfWriter.STANDARD_ENCRYPTION_128,
        EnhancedEncryption128BitAES = PdfWriter.ENCRYPTION_AES_128,
        EnhancedEncryption256BitAES = PdfWriter.ENCRYPTION_AES_256_V3
    }

    public enum PdfEncryptionMethod
    {
        NoEncryption,
        PasswordSecurity
    }

    /// <summary>
    /// What an encrypted document allows; the values are the PdfWriter permission bits.
    /// </summary>
    [Flags]
    public enum PdfDocumentRestrictions
    {
        AllowNone = 0,
        AllowPrinting = PdfWriter.ALLOW_PRINTING,
        AllowPrintingLowRes = PdfWriter.ALLOW_DEGRADED_PRINTING,
        AllowContentCopying = PdfWriter.ALLOW_COPY,
        AllowModifyingAnnotations = PdfWriter.ALLOW_MODIFY_ANNOTATIONS,
        AllowFillingInForms = PdfWriter.ALLOW_FILL_IN,
        AllowSigningForms = PdfWriter.ALLOW_FILL_IN,
        AllowContentCopyingForAccessibility = PdfWriter.ALLOW_SCREENREADERS,
        AllowDocumentAssembly = PdfWriter.ALLOW_ASSEMBLY
    }

    /// <summary>
    /// A text drawn on a page.
    /// </summary>
    public class CustomText
    {
        public string Text { get; set; }
        public string FontFile { get; set; }
        public int FontSize { get; set; }
        public TextAlign Align { get; set; }
        public int PageNumber { get; set; }
        public Point StartingPointPosition { get; set; }
        public BaseColor TextColor { get; set; }
        public int Rotation { get; set; }
    }

    public class PdfDocumentProperties
    {
        /// <summary>
        /// The password the document is opened with; null for none.
        /// </summary>
        public string Password { get; set; }

        /// <summary>
        /// The names of the signature fields that hold a signature.
        /// </summary>
        public IList<string> DigitalSignatures { get; private set; } = new List<string>();

        public void LoadPdfDocumentProperties(PdfReader reader)
        {
            DigitalSignatures = reader.AcroFields.GetSignatureNames();
        }
    }

    internal static class PdfMerge
    {
        /// <summary>
        /// Copies the pages of the documents, in order, into one new document.
        /// </summary>
        internal static byte[] MergePdfFiles(List<byte[]> pdfFiles)
        {
            using (MemoryStream ms = new MemoryStream())
            {
                Document document = new Document();
                PdfCopy copy = new PdfCopy(document, ms);
                document.Open();
                foreach (byte[] pdf in pdfFiles)
                {
                    PdfReader reader = new PdfReader(pdf);
                    for (int i = 1; i <= reader.NumberOfPages; i++)
                        copy.AddPage(copy.GetImportedPage(reader, i));
                }
                document.Close();
                return ms.ToArray();
            }
        }
    }
}
