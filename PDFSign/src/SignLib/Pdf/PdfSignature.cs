using System;
using System.Collections.Generic;
using System.IO;
using System.Windows.Forms;
using System.Text;
using System.Net;
using System.Security.Cryptography.X509Certificates;
using System.Security.Cryptography;
using System.ComponentModel;
using Org.BouncyCastle.Asn1;
using Org.BouncyCastle.Asn1.Cms;
using Org.BouncyCastle.Asn1.Esf;
using Org.BouncyCastle.Asn1.Pkcs;
using Org.BouncyCastle.Asn1.X509;
using Org.BouncyCastle.Cms;
using Org.BouncyCastle.Math;
using Org.BouncyCastle.Tsp;
using Org.BouncyCastle.X509;
using iTextSharp.text;
using iTextSharp.text.pdf;
using System.Collections;
using Org.BouncyCastle.Security;
using Org.BouncyCastle.Utilities.Collections;
using System.Drawing;
using System.Drawing.Imaging;
using System.util;
using AttributeTable = Org.BouncyCastle.Asn1.Cms.AttributeTable;

namespace SignLib.Pdf
{    
    /// <summary>
    /// Pdf signature class
    /// </summary>
    public partial class PdfSignature    
    {
        #region Fields

        private List<byte[]> CRLRevocationInfo;

        private List<byte[]> OCSPRevocationInfo;

        /// <summary>
        /// Id for TimeStampToken OID.
        /// </summary>
        private const string _ID_TIME_STAMP_TOKEN_ = "1.2.840.113549.1.9.16.2.14";

        private bool crlIsDownloaded = false;

        private const string _PKCS7_DATA_ = "1.2.840.113549.1.7.1";

        private int CRLSize = 0;

        /// <summary>
        /// Default signature block size.
        /// </summary>
        private const int _SIGBLOCKSIZE_ = 20480;

        private const int _MAXCRLSIZE_ = 1048576;

        private iTextSharp.text.pdf.PdfReader reader;              

        /// <summary>
        /// An offset of the signature appearance
        /// </summary>
        private Point signatureOffset = Point.Empty;
        
        private iTextSharp.text.Rectangle signatureRectangle;                
        
        private int textRunDirection = 0;

        /// <summary>
        /// Identifies the producer who created the signature
        /// </summary>
        private string producer = "PDFSecureSign";

        /// <summary>
        /// Identifies the signer application that signed the PDF e.g. Adobe
        /// </summary>
        private string application = "PDFSecureSign";

        #endregion        

        #region Properties

        #region PdfSignature

        #region public

        /// <summary>
        /// Pages to sign.
        /// </summary>
        public string PagesToSign { get; set; } = "1";
        
        /// <summary>
        /// Identifies the producer who created the signature
        /// </summary>
        public string Producer
        {
            get
            {
                return producer;
            }
            set
            {
                // An empty string is ignored and the old value kept. A null value throws because
                // of the Length access.
                if (value.Length > 0)
                {
                    producer = value;
                }
            }
        }

        /// <summary>
        /// Identifies the signing application e.g. Adobe
        /// </summary>
        public string Application
        {
            get
            {
                return application;
            }
            set
            {
                // An empty string is ignored and the old value kept. A null value throws because
                // of the Length access.
                if (value.Length > 0)
                {
                    application = value;
                }
            }
        }     

        #endregion

        #region internal
        #endregion

        #region private

        #endregion

        #endregion

        #region PdfSignatureLongTermValidation

        #region public

        /// <summary>
        /// Gets or sets a value indicating whether to embed CRL and OCSP responses for the LTV validation.
        /// </summary>
        public PadesLtvLevel PadesLtvLevel { get; set; }
       
        #endregion        

        #region internal
        #endregion

        #region private

        /// <summary>
        /// Gets or sets the maximum CRL size in bytes. Default value is 1MB. To download bigger CRL's, change this value.
        /// </summary>
        [EditorBrowsable(EditorBrowsableState.Never)]
        public int MaxCrlSize { get; set; }        

        #endregion

        #endregion

        #region PdfSignatureGeneral

        #region public
        
        public PdfSignatureStandard SignatureStandard { get; set; }
        
        /// <summary>
        /// Specifies the hash algorithm to use for signature
        /// </summary>
        public HashAlgorithm HashAlgorithm { get; set; }

        /// <summary>
        /// Gets or sets a value indicating whether the document is saved as PDF/A compliant.
        /// </summary>
        [EditorBrowsable(EditorBrowsableState.Never)]
        public bool SaveAsPdfA { get; set; }

        #endregion

        #region internal
        #endregion

        #region private

        #endregion

        #endregion 

        #region PdfVisibleSignature

        #region public

        /// <summary>
        /// Gets or sets a value indicating whether the signature is visible.
        /// </summary>
        public bool VisibleSignature { get; set; }

        /// <summary>
        /// A value indicating should we use the large stamp rectangle for signature.
        /// </summary>        
        [EditorBrowsable(EditorBrowsableState.Never)]
        public bool LargeSignatureRectangle { get; set; }

        /// <summary>
        /// A value indicating is page level offset active.
        /// </summary>
        public bool PageLevel { get; set; } = false;

        // pageLevelOffset        
        public Dictionary<int, PointF> PagesOffset { get; set; } = new Dictionary<int, PointF>();
        
        
        /// <summary>
        /// The border size between the signature text and borders.        
        /// </summary>        
        public int Border { get; set; }


        /// <summary>
        /// Gets or sets a value indicating whether the signature image is zoomed to fit the visible signature rectangle.
        /// </summary>
        public bool ImageZoom { get; set; } = true;

        /// <summary>
        /// Gets or sets a value indicating how should the stamp image be aligned in stamp rectangle.
        /// </summary>
        public int ImageAlign { get; set; } = 1;

        /// <summary>
        /// Gets or sets a value indicating how the stamp text should be aligned in stamp rectangle.
        /// </summary>
        /// <remarks>
        /// 0 - align disable
        /// 1 - Align Left
        /// 2 - Align Rigth
        /// 3 - Align Center
        /// 4 - Justify
        /// </remarks>
        public int SignatureTextAlign { get; set; }

        /// <summary>
        /// Gets or sets the font size of the stamp text.
        /// </summary>
        /// <remarks>
        /// The message text will be decreased in size if not all of the text can fit in the area.
        /// If the value is negative the text is 
        /// considered right to left and processed accordingly.
        /// </remarks>
        public int FontSize { get; set; }

        /// <summary>
        /// Gets or sets the color used for the message text..
        /// </summary>
        public BaseColor FontColor { get; set; }
        
        /// <summary>
        /// Name of the Front of the text
        /// </summary>
        /// <remarks>
        /// Use ONLY if "original" fonts are used. Use empty string if Appearance.FontName is used!
        /// </remarks>
        public string FontFile { get; set; }

        /// <summary>
        /// Font family of the stamp text.
        /// </summary>
        public FontName FontName { get; set; }

        public System.Drawing.Bitmap SignatureImage { get; set; } = null;
        

        /// <summary>
        /// Signature Text
        /// </summary>
        public string SignatureText { get; set; }

        /// <summary>
        /// Signing Reason
        /// </summary>
        public string SigningReason { get; set; }

        /// <summary>
        /// Signing Location
        /// </summary>
        public string SigningLocation { get; set; }

        /// <summary>
        /// Gets or sets the visible signature image type.
        /// </summary>
        public SignatureImageType SignatureImageType { get; set; }

        /// <summary>
        /// Certification
        /// </summary>
        /// <remarks>
        /// When this property is used, the SignatureImageType cannot be set to
        /// SignatureImageType.ImageAndSignatureInfo or SignatureImageType.ImageOnly
        /// </remarks>
        public CertifyMethod CertifySignature { get; set; }
        
        /// <summary>
        /// Gets or sets the information about PDF creator (creator, creation date, etc.), which
        /// will be overridden by Vintasoft PDF SDK.
        /// </summary>
        [EditorBrowsable(EditorBrowsableState.Never)]
        public string SignedBy { get; set; }

        /// <summary>
        /// Signer's contact information that shall be shown in the PDF signature validation report.
        /// It may include e-mail, phone number, etc.
        /// </summary>
        [EditorBrowsable(EditorBrowsableState.Never)]
        public string SignerContactInformation { get; set; }

        /// <summary>
        /// Gets or sets the information about PDF modification date, which will be overridden by
        /// Vintasoft PDF SDK.
        /// </summary>
        [EditorBrowsable(EditorBrowsableState.Never)]
        public DateTime SignatureDate { get; set; }
        
        #endregion

        #region internal
        #endregion

        #region private

        /// <summary>
        /// Sets the actual signature rectangle.
        /// </summary>
        public System.Drawing.Rectangle SignatureAdvancedPosition { set { var tmp = value; signatureRectangle = new iTextSharp.text.Rectangle(tmp.X, tmp.Y, tmp.X + tmp.Width, tmp.Y + tmp.Height); } }

        /// <summary>
        /// Gets or sets an additional the offset of the signature rectangle.
        /// </summary>
        public Point SignatureOffset { get { return signatureOffset; } set { signatureOffset = value; } }

        /// <summary>
        /// Sets the signing text direction.
        /// </summary>
        public TextDirection TextDirection { set { if (value == TextDirection.Normal) textRunDirection = (int)PdfWriter.RUN_DIRECTION_DEFAULT; if (value == TextDirection.RightToLeft) textRunDirection = (int)PdfWriter.RUN_DIRECTION_RTL; } }

        /// <summary>
        /// Gets or sets the position of the signature on the page.
        /// </summary>
        public SignaturePosition SignaturePosition { get; set; }
        
        #endregion

        #endregion

        #region PdfSignatureAppearance

        #region public

        /// <summary>
        /// Gets or sets the outline border width.
        /// </summary>
        /// <remarks>
        /// If set to zero, it won't be drawn. The default size is one.
        /// </remarks>        
        public int Border_Width { get; set; } = 1;

        #endregion

        #region internal
        #endregion

        #region private

        #endregion

        #endregion

        #region PdfSignatureStampHandling

        #region public

        /// <summary>
        /// Gets or sets a value indicating whether to use the old-style (Adobe.PPKLite) signatures, without storing the
        /// DigestMethod.
        /// </summary>
        /// <remarks>
        /// In order to support Adobe viewer 9 (without the patch applied) it must be set to true.
        /// </remarks>
        public bool OldStyleAdobeSignature { get; set; }
        
        /// <summary>
        /// Gets or sets a value indicating whether to use debug mode. If this property is set to true,
        /// the each signing step is displayed in Debugger.
        /// </summary>
        /// <remarks>
        /// Use ONLY for debug purpose!
        /// </remarks> 
        public bool Debugging { get; set; }

        #endregion

        #region internal
        #endregion

        #region private

        /// <summary>
        /// Gets or sets a value indicating whether to append the signature or overwrite the existing one.
        /// </summary>
        /// <remarks>
        /// Note that overwriting an existing signature WILL INVALIDATE previously signed signatures!
        /// </remarks>
        [EditorBrowsable(EditorBrowsableState.Never)]
        public bool AppendSignature { get; set; }        

        #endregion

        #endregion

        #region PdfSignatureStampImage

        #region public

        #endregion

        #region internal
        #endregion

        #region private

        /// <summary>
        /// Gets or sets the block size for reserved empty space for the signature. Default is 20 KB
        /// This space is used for placing the certificate, the signature and the root certificate.
        /// If the signature does not fit into the reserved space, an exception is thrown.
        /// </summary>
        [EditorBrowsable(EditorBrowsableState.Never)]
        public int SignatureByteBlockSize { get; set; }

        #endregion

        #endregion

        #region PdfSignaturePropertie

        #region public       

        public X509Certificate2 DigitalSignatureCertificate { get; set; }

        #endregion

        #region internal
        #endregion

        #region private
        #endregion

        #endregion

        #region PdfRevocationInfo

        #region public

        /// <summary>
        /// The pdf encryption settings.
        /// </summary>
        public PdfEncrypt Encryption { get; set; }

        /// <summary>
        /// The timestamping settings.
        /// </summary>
        public SignLib.Timestamping.TimestampSettings TimeStamping { get; set; }
      
        #endregion

        #region internal
        #endregion

        #region private

        #endregion

        #endregion

        #region PdfSignaturePolicyInformation

        #region public
        #endregion

        #region internal

        /// <summary>
        /// Needs to be set on input, if not set, document's information will not be changed
        /// </summary>
        public PdfDocumentProperties DocumentProperties { get; set; }

        #endregion

        #region private
        #endregion

        #endregion

        #endregion

        #region Methods

        #region PDFToolkit

        #region PdfSignature

        #region public
        #endregion

        #region internal
        #endregion

        #region private

        #endregion

        #region static
        
        /// <summary>
        /// Passing the document through the merger rewrites its structure. Any existing signatures
        /// are not kept by that rewrite.
        /// </summary>
        public static byte[] RepairPdf(byte[] pdfContent)
        {
            try
            {
                List<byte[]> pdfList = new List<byte[]>();
                pdfList.Add(pdfContent);
                return PdfMerge.MergePdfFiles(pdfList);
            }
            catch
            {
                throw;
            }
        }

        /// <summary>
        /// Method for repairing wrong structure pdf file.
        /// </summary>
        /// <param name="pdfFile">The PDF file.</param>
        /// <returns> Repaired pdf file.</returns>
        public static byte[] RepairPdf(string pdfFile)
        {
            try
            {
                return RepairPdf(File.ReadAllBytes(pdfFile));
            }
            catch
            {
                throw;
            }
        }

        #endregion

        #endregion

        #endregion

        #region PdfSignature

        #region public

        /// <summary>
        /// Sets the signature policy information used for the signature.
        /// </summary>
        /// <param name="policyIdentifier">The policy OID.</param>
        /// <param name="policyHash">The policy hash.</param>
        /// <param name="policyDigestAlgorithm">The OID of the policy hash algorithm.</param>
        /// <param name="policyUrl">The policy URL.</param>
        public void SetSignaturePolicyInformation(string policyIdentifier, byte[] policyHash, string policyDigestAlgorithm, string policyUrl)
        {
            if (string.IsNullOrEmpty(policyDigestAlgorithm))
                throw new Exception("Policy hash algorithm is invalid");

            SigPolicyQualifierInfo qualifier = null;
            // Without a URL the qualifier stays null, and a one-element array holding null is
            // still passed on.
            if (!string.IsNullOrEmpty(policyUrl))
                qualifier = new SigPolicyQualifierInfo(PkcsObjectIdentifiers.IdSpqEtsUri, new DerIA5String(policyUrl));

            // A "urn:oid:" prefix is accepted and stripped before the OID is parsed.
            DerObjectIdentifier policyOid = new DerObjectIdentifier(policyIdentifier.Replace("urn:oid:", ""));
            OtherHashAlgAndValue hashAndValue = new OtherHashAlgAndValue(new AlgorithmIdentifier(new DerObjectIdentifier(policyDigestAlgorithm)), new DerOctetString(policyHash));

            SignaturePolicyIdentifier policy = new SignaturePolicyIdentifier(
                new SignaturePolicyId(policyOid, hashAndValue, new SigPolicyQualifierInfo[] { qualifier }));

            // The policy is stored process-wide, so it applies to every later signature made in the
            // process, not just this instance.
            SignerAttributes.Policy = policy;
        }

        /// <summary>
        /// Initializer for default values.
        /// </summary>
        public PdfSignature()
        {
            SignatureTextAlign = 0;
            // TLS 1.3 is enabled process-wide as well as the older versions, so that timestamp and
            // CRL downloads can reach servers that only accept newer protocols.
            System.Net.ServicePointManager.SecurityProtocol = SecurityProtocolType.Tls | SecurityProtocolType.Tls11 | SecurityProtocolType.Tls12 | SecurityProtocolType.Tls13;

            Encryption = new PdfEncrypt();
            TimeStamping = new SignLib.Timestamping.TimestampSettings();
            DocumentProperties = new PdfDocumentProperties();
            Debugging = false;
            CertifySignature = CertifyMethod.NotCertified;
            textRunDirection = (int)PdfWriter.RUN_DIRECTION_DEFAULT;
            SignaturePosition = SignaturePosition.TopRight;
            VisibleSignature = true;
            AppendSignature = true;
            OldStyleAdobeSignature = false;
            LargeSignatureRectangle = false;
            Border = 35;
            // A negative font size marks the text as right-to-left, as described on FontSize.
            FontSize = -10;
            PagesToSign = "1";
            SignatureImageType = SignatureImageType.ImageAndText;
            SignatureByteBlockSize = _SIGBLOCKSIZE_;
            // DateTime.MinValue serves as the "not set" value for the signature date.
            SignatureDate = DateTime.MinValue;
            HashAlgorithm = HashAlgorithm.SHA256;
            FontName = FontName.Helvetica;
            CRLRevocationInfo = new List<byte[]>();
            OCSPRevocationInfo = new List<byte[]>();
            PadesLtvLevel = PadesLtvLevel.None;
            crlIsDownloaded = false;
            CRLSize = 0;
            MaxCrlSize = _MAXCRLSIZE_;
            SignatureStandard = PdfSignatureStandard.Pkcs7;
        }
        
        /// <summary>
        /// Loads the PDF document as a byte array.
        /// </summary>
        /// <param name="pdfArray">The pdf document as a byte array.</param>
        /// <exception cref="System.IO.IOException">Password is incorrect</exception>
        /// <exception cref="System.NullReferenceException"></exception>
        /// <exception cref="System.ArgumentException"></exception>
        public void LoadPdfDocument(byte[] pdfArray)
        {
            try
            {
                // If encrypted with password
                if (DocumentProperties.Password == null)
                    reader = new iTextSharp.text.pdf.PdfReader(pdfArray);
                else
                {
                    ASCIIEncoding ascii = new ASCIIEncoding();
                    // The password is turned into bytes with ASCII, so any non-ASCII character
                    // becomes '?' and cannot match.
                    reader = new iTextSharp.text.pdf.PdfReader(pdfArray, ascii.GetBytes(DocumentProperties.Password));
                }

                // load document custom properties
                DocumentProperties.LoadPdfDocumentProperties(reader);

                // Only unsigned documents get the extra objects. Rewriting a signed document would
                // break its existing signatures.
                if (Licensing.demoVersion && DocumentProperties.DigitalSignatures.Count == 0)
                {
                    if (DocumentProperties.Password == null)
                    {
                        PdfInsertObject pif = new PdfInsertObject();
                        pif.LoadPdfDocument(pdfArray);
                        reader = new iTextSharp.text.pdf.PdfReader(pif.InsertObjects());
                    }
                    else
                    {
                        PdfInsertObject pif = new PdfInsertObject();
                        pif.DocumentProperties.Password = DocumentProperties.Password;
                        pif.LoadPdfDocument(pdfArray);
                        reader = new iTextSharp.text.pdf.PdfReader(pif.InsertObjects());
                        ASCIIEncoding ascii = new ASCIIEncoding();
                        // The stream from InsertObjects is still encrypted, so it is opened again
                        // with the password. This replaces the reader created on the line above.
                        reader = new iTextSharp.text.pdf.PdfReader(pif.InsertObjects(), ascii.GetBytes(DocumentProperties.Password));
                    }
                }
            }
            catch
            {
                throw;
            }
        }

        /// <summary>
        /// Loads the PDF document as a file.
        /// </summary>
        /// <param name="PdfFile">The path to Pdf file.</param>
        public void LoadPdfDocument(String PdfFile)
        {
            try
            {
                // Checking first gives a FileNotFoundException instead of a failure inside
                // ReadAllBytes.
                if (!File.Exists(PdfFile))
                    throw new FileNotFoundException();

                LoadPdfDocument(File.ReadAllBytes(PdfFile));
            }
            catch
            {
                throw;
            }
        }

        /// <summary>
        /// Loads the PDF document as a URI.
        /// </summary>
        /// <param name="PdfUrl">The uri to pdf file.</param>
        /// <exception cref="System.Net.WebException"></exception>
        public void LoadPdfDocument(Uri PdfUrl)
        {
            try
            {
                LoadPdfDocument(DownloadBytesFromURL(PdfUrl));
            }
            catch
            {
                throw;
            }
        }

        #endregion

        #region internal
        #endregion
        
        #region private

        private CustomText GetDemoMessageText(iTextSharp.text.Rectangle rectSize, string fontFile)
        {
            CustomText demoMsg = new CustomText();
            int shortSide = (int)Math.Min(rectSize.Width, rectSize.Height);
            demoMsg.FontFile = fontFile;
            // The font size scales with the shorter side, 36 points per 600. A 595x842 page gives
            // 595*36/600, which is 35 after integer division.
            demoMsg.FontSize = shortSide * 36 / 600;
            demoMsg.Align = TextAlign.Left;
            demoMsg.PageNumber = 1;
            // The start point is the page centre. Combined with center alignment and a 45-degree
            // rotation, the text sits diagonally across the middle.
            demoMsg.StartingPointPosition = new Point((int)(rectSize.Width / 2), (int)(rectSize.Height / 2));
            // This overrides the Left value set a few lines above, so center alignment is the one
            // that applies.
            demoMsg.Align = TextAlign.Center;
            demoMsg.TextColor = new BaseColor(255, 0, 0);
            demoMsg.Rotation = 45;
            demoMsg.Text = "PDFSign unlicensed version";

            return demoMsg;
        }
       
        public void InsertText(iTextSharp.text.pdf.PdfStamper stp, CustomText ct)
        {
            try
            {
                iTextSharp.text.pdf.PdfContentByte over = null;
                over = stp.GetOverContent(ct.PageNumber);

                // fonts
                iTextSharp.text.pdf.BaseFont bf;
                // A custom font file is loaded with Identity-H so that any Unicode text can be
                // drawn. Otherwise the built-in Helvetica-Bold with Cp1250 is used.
                if (!String.IsNullOrEmpty(ct.FontFile))
                    bf = iTextSharp.text.pdf.BaseFont.CreateFont(ct.FontFile, "Identity-H", iTextSharp.text.pdf.BaseFont.EMBEDDED);
                else
                    bf = iTextSharp.text.pdf.BaseFont.CreateFont("Helvetica-Bold", "Cp1250", iTextSharp.text.pdf.BaseFont.EMBEDDED);

                // The whole font is embedded, not a subset.
                bf.Subset = false;

                // set color
                if (ct.TextColor != null)
                {
                    over.SetColorFill(ct.TextColor);
                }

                // insert text
                over.BeginText();
                over.SetFontAndSize(bf, ct.FontSize);

                // Alignment values other than Center, Left or Right draw nothing, but the empty
                // text block is still written.
                if (ct.Align == TextAlign.Center)
                    over.ShowTextAligned(iTextSharp.text.pdf.PdfContentByte.ALIGN_CENTER, ct.Text, (float)ct.StartingPointPosition.X, (float)ct.StartingPointPosition.Y, ct.Rotation);
                if (ct.Align == TextAlign.Left)
                    over.ShowTextAligned(iTextSharp.text.pdf.PdfContentByte.ALIGN_LEFT, ct.Text, (float)ct.StartingPointPosition.X, (float)ct.StartingPointPosition.Y, ct.Rotation);
                if (ct.Align == TextAlign.Right)
                    over.ShowTextAligned(iTextSharp.text.pdf.PdfContentByte.ALIGN_RIGHT, ct.Text, (float)ct.StartingPointPosition.X, (float)ct.StartingPointPosition.Y, ct.Rotation);

                over.EndText();

            }
            catch
            {
                throw;
            }
        }

        internal static void ApplyPdfA(iTextSharp.text.pdf.PdfStamper stamper, bool rgb)
        {
            // If rgb==true, apply an RGB PDF/A-1a OuputIntent for web viewing.
            // Else apply a CMYK PDF/A-1b OuputIntent for print viewing.
            PdfDictionary outi = new PdfDictionary(PdfName.Outputintent);
            if (rgb)
            {
                outi.Put(PdfName.Outputconditionidentifier, new PdfString("sRGB IEC61966-2.1"));
                outi.Put(PdfName.Info, new PdfString("sRGB IEC61966-2.1"));
            }
            else
            {
                outi.Put(PdfName.Outputconditionidentifier, new PdfString("Europe ISO Coated FOGRA27"));
                outi.Put(PdfName.Info, new PdfString("Europe ISO Coated FOGRA27"));
            }
            // The GTS_PDFA1 subtype is what marks the output intent as PDF/A-1.
            outi.Put(PdfName.S, PdfName.GtsPdfa1);
            IccProfile icc = null;
            PdfIccBased stream = null;
            if (rgb)
            {
                icc = IccProfile.GetInstance(PDFSign.Properties.Resources.sRGB_Color_Space_Profile);
                stream = new PdfIccBased(icc);
            }
            else
            {
                icc = IccProfile.GetInstance(PDFSign.Properties.Resources.EuropeISOCoatedFOGRA27);
                stream = new PdfIccBased(icc);
            }
            PdfArray outis = stamper.Reader.Catalog.GetAsArray(PdfName.Outputintents);
            // An existing output intent is left untouched. The ICC profile is added only when the
            // catalog has none.
            if (outis == null || outis.Length == 0)
            {
                outi.Put(PdfName.Destoutputprofile, stamper.Writer.AddToBody(stream).IndirectReference);
                stamper.Reader.Catalog.Put(PdfName.Outputintents, new PdfArray(outi));
            }
        }
        
        public byte[] ApplyDigitalSignature(bool encryptOnly, PDFSign.SearchData search)
        {
            return ApplyDigitalSignature(null, encryptOnly, search);
        }

        /// <summary>
        /// Erzeugt aus der Page-Zeichenkette ein INT-Array mit Seitenzahlen
        /// </summary>
        /// <param name="pages">Die Seitenangabe in Verarbeitungssyntax</param>
        /// <param name="count">Die Anzahl der PDF Seiten</param>
        /// <returns>INT-Array mit Seitenzahlen</returns>
        public static int[] GetSignaturePages(string pages, int count, ref int dollar)
        {
            HashSet<int> hs = new HashSet<int>();

            // Brackets are stripped so "(1-3)", "[1-3]" and "1-3" all parse the same way.
            pages = pages.Replace("(", "").Replace(")", "").Replace("[", "").Replace("]", "");

            // teile anhand "," and ";"
            string[] pageCount = pages.Split(new char[] { ',', ';' });

            foreach (string sPage in pageCount)
            {
                string page = sPage;
                // comma- and semicolon-splitted pages are handled, now check for dashed pages
                // check for dash character in page (e.g. 1-10)
                if (page == "$" && dollar == 0)
                {
                    dollar = 1;
                }
                // For a token like "$-2" the marker offset becomes 3. The largest such offset
                // among all tokens is kept, so the reported page is the earliest one reached from
                // the end.
                if (page.StartsWith("$-"))
                {
                    string p = "";
                    for (int i = 2; i < page.Length; i++)
                    {
                        if (!char.IsDigit(page[i]))
                            break;
                        else
                            p = p + page[i];
                    }

                    if (p.Length > 0)
                    {
                        int pi = int.Parse(p) + 1;
                        if (pi > dollar)
                            dollar = pi;
                    }
                }


                // Each "$-N" is replaced by count minus N. With count 10, "$-2-$" becomes "8-$".
                // The loop stops at the first "$-" that is not followed by digits, so such text is
                // left as it is.
                for (; ; )
                {
                    int i = page.IndexOf("$-");
                    if (i < 0)
                        break;

                    string p = "";
                    for (int j = i + 2; j < page.Length; j++)
                    {
                        if (!char.IsDigit(page[j]))
                            break;
                        else
                            p = p + page[j];
                    }

                    if (p.Length > 0)
                        page = page.Substring(0, i) + (count - int.Parse(p)).ToString() + page.Substring(i + 2 + p.Length);
                    else
                        break;
                }

                // Any "$" still left means the last page. This runs after the "$-N" rewrite, which
                // needs the "$-" prefix intact.
                page = page.Replace("$", count.ToString());

                // A range can have only one dash. Anything that splits into more than two parts,
                // such as a negative number, is skipped without an error.
                if (page.Contains("-"))
                {
                    string[] pp = page.Split('-');
                    if (pp.Length == 2)
                    {
                        int page1 = 0;
                        int page2 = 0;

                        if (int.TryParse(pp[0], out page1))
                        {
                            if (int.TryParse(pp[1], out page2))
                            {
                                // page bounds check
                                if (page1 < 1)
                                    page1 = 1;

                                if (page1 > count)
                                    page1 = count;

                                if (page2 < 1)
                                    page2 = 1;

                                if (page2 > count)
                                    page2 = count;

                                // dont continue if wrong interval
                                if (page1 > page2)
                                    continue;

                                for (int i = page1; i <= page2; i++)
                                {
                                    if (!hs.Contains(i))
                                    {
                                        if (i >= 1 && i <= count)
                                        {
                                            hs.Add(i);
                                        }
                                    }
                                }
                            }

                        }

                    }
                }
                else
                {
                    int pp = 0;
                    if (int.TryParse(page, out pp))
                    {
                        if (!hs.Contains(pp))
                        {
                            if (pp >= 1 && pp <= count)
                            {
                                hs.Add(pp);
                            }
                        }
                    }
                }

            }

            // An expression that selects nothing always falls back to page 1, so the result is
            // never empty.
            if (hs.Count == 0)
                hs.Add(1);

            // The HashSet removes duplicates. Sorting gives the pages in ascending order whatever
            // order they were written in.
            List<int> pageList = new List<int>();
            pageList.AddRange(hs);
            pageList.Sort();

            // Converts the "$" marker into a page number counted from the end. With count 10 and
            // dollar 3 the result is 8, so callers get the page itself and not the offset.
            dollar = count - dollar + 1;

            return pageList.ToArray();
        }
        
        /// <summary>
        /// Adds the signature field.
        /// </summary>
        /// <param name="fieldName">Name of the field.</param>
        /// <param name="page">The page.</param>
        /// <param name="position">The position.</param>
        /// <returns></returns>
        [EditorBrowsable(EditorBrowsableState.Never)]
        public byte[] AddSignatureField(string fieldName, int page, System.Drawing.Rectangle position)
        {
            MemoryStream msEmb = new MemoryStream();

            PdfStamper stpEmb = new PdfStamper(reader, msEmb);
            PdfFormField sig = PdfFormField.CreateSignature(stpEmb.Writer);

            sig.SetWidget(new iTextSharp.text.Rectangle(position.X, position.Y, position.X + position.Width, position.Y + position.Height), null);
            sig.SetFieldFlags(iTextSharp.text.pdf.PdfAnnotation.FLAGS_PRINT);

            // A zero font size in the default appearance means auto-size.
            sig.Put(PdfName.Da, new PdfString("/Helv 0 Tf 0 g"));
            sig.FieldName = fieldName;
            sig.Page = page;

            // Closing the stamper writes the whole document into msEmb, so ToArray is read only
            // after Close.
            stpEmb.AddAnnotation(sig, page);

            stpEmb.Close();

            return msEmb.ToArray();
        }

        /// <summary>
        /// Adds a document timestamp signature to the appearance.
        /// </summary>
        /// <param name="sap">The signature appearance.</param>
        private void TimestampForLtv(PdfSignatureAppearance sap)
        {
            // 6096 bytes is the default space reserved for a document timestamp token. Only an
            // explicitly changed SignatureByteBlockSize overrides it, so the 20 KB signature
            // default is not used here.
            int contentSize = 6096;
            if (SignatureByteBlockSize != _SIGBLOCKSIZE_)
                contentSize = SignatureByteBlockSize;

            sap.Stamper.Writer.AddDeveloperExtension(new PdfDeveloperExtension(new PdfName("ESIC"), new PdfName("1.7"), 5));
            // A zero-sized rectangle on page 1 makes the document timestamp an invisible
            // signature.
            sap.SetVisibleSignature(new iTextSharp.text.Rectangle(0, 0, 0, 0), 1, null);

            iTextSharp.text.pdf.PdfSignature dic = new iTextSharp.text.pdf.PdfSignature(PdfName.AdobePpklite, new PdfName("ETSI.RFC3161"));
            dic.Put(PdfName.TYPE, new PdfName("DocTimeStamp"));
            PdfDictionary app = new PdfDictionary();
            app.Put(PdfName.Name, new PdfName(Application));
            PdfDictionary build = new PdfDictionary();
            build.Put(new PdfName("App"), app);
            dic.Put(new PdfName("Prop_Build"), build);
            sap.CryptoDictionary = dic;

            // The Producer and PDF/A are set as for a signature. The timestamp is appended, and an
            // appended revision keeps the document's encryption, which it cannot change.
            if (SaveAsPdfA)
                ApplyPdfA(sap.Stamper, true);
            sap.Stamper.MoreInfo = new NullValueDictionary<string, string>();
            sap.Stamper.MoreInfo["Producer"] = Producer;

            NullValueDictionary<PdfName, int> exclusions = new NullValueDictionary<PdfName, int>();
            // The hex-encoded Contents take two characters per byte plus the two angle brackets.
            // For 6096 bytes that is 12194.
            exclusions[PdfName.Contents] = contentSize * 2 + 2;
            sap.PreClose(exclusions);

            // The range stream is every byte of the file except the Contents placeholder. Its hash
            // is what gets timestamped.
            Stream rangeStream = sap.RangeStream;
            MemoryStream rangeData = new MemoryStream();
            int read = 0;
            byte[] buffer = new byte[8192];
            while ((read = rangeStream.Read(buffer, 0, 8192)) > 0)
                rangeData.Write(buffer, 0, read);

            byte[] token = GetTimestampToken(ComputeHash(rangeData.ToArray(), TimeStamping.HashAlgorithm));
            // The token is zero-padded to the reserved size. A token larger than contentSize makes
            // Array.Copy throw.
            byte[] paddedToken = new byte[contentSize];
            Array.Copy(token, 0, paddedToken, 0, token.Length);

            PdfDictionary update = new PdfDictionary();
            update.Put(PdfName.Contents, new PdfString(paddedToken).SetHexWriting(true));
            sap.Close(update);
        }
        
        /// <summary>
        /// Applies the timestamp signature.
        /// </summary>
        /// <returns></returns>
        public byte[] ApplyTimestampSignature()
        {
            MemoryStream mso = new MemoryStream();
            try
            {
                if (reader == null)
                    throw new NullReferenceException(CustomExceptions.DocumentIsNotLoaded);
                // The check is done before the stamper is created, so a missing URL fails before
                // any output is written.
                if (TimeStamping.ServerUrl == null)
                    throw new NullReferenceException("Time Stamp Server URL must be set.");

                // Creating the stamper in append mode, the last argument, keeps earlier revisions
                // and any existing signatures byte-for-byte intact.
                PdfStamper stamper = PdfStamper.CreateSignature(reader, mso, '\0', null, true);
                TimestampForLtv(stamper.SignatureAppearance);
                // Reading mso after TimestampForLtv is safe, because sap.Close has already written
                // the whole document into it.
                return mso.ToArray();
            }
            catch
            {
                throw;
            }
            finally
            {
                mso.Close();
            }
        }


        /// <summary>
        /// Reads until end of stream. Any read error gives null, not a partial array.
        /// </summary>
        byte[] ToByteArray(Stream stream)
        {
            try
            {
                byte[] buffer = new byte[4096];
                MemoryStream memStream = new MemoryStream();

                while (true)
                {
                    int bytesRead = stream.Read(buffer, 0, buffer.Length);

                    if (bytesRead == 0)
                        return memStream.ToArray();

                    memStream.Write(buffer, 0, bytesRead);
                }
            }
            catch
            {
                // Any read failure becomes null, so callers have to check the result for null.
                return null;
            }

        }

        /// <summary>
        /// Downloads from URL as byte array.
        /// </summary>
        /// <param name="url">The URL.</param>
        /// <returns></returns>
        private byte[] DownloadBytesFromURL(Uri url)
        {
            byte[] ret;
            try
            {
                WebRequest req = WebRequest.Create(url);
                // The response is not disposed on this path. Only its stream is closed.
                WebResponse response = req.GetResponse();
                Stream stream = response.GetResponseStream();
                ret = ToByteArray(stream);
                stream.Close();
            }
            catch
            {
                // A download failure returns null, not an exception. For LoadPdfDocument(Uri),
                // that null is passed on to the byte[] overload.
                return null;
            }

            return ret;
        }

        private byte[] ComputeHash(byte[] msg, SignLib.HashAlgorithm hashAlgorithm)
        {
            try
            {
                System.Security.Cryptography.HashAlgorithm hash = null;
                if (hashAlgorithm == SignLib.HashAlgorithm.SHA1)
                    hash = new SHA1CryptoServiceProvider();
                if (hashAlgorithm == SignLib.HashAlgorithm.SHA256)
                    hash = new SHA256Managed();
                if (hashAlgorithm == SignLib.HashAlgorithm.SHA384)
                    hash = new SHA384Managed();
                if (hashAlgorithm == SignLib.HashAlgorithm.SHA512)
                    hash = new SHA512Managed();

                // An enum value not listed above leaves hash null, and this line throws.
                return hash.ComputeHash(msg);
            }
            catch
            {
                throw;
            }
        }

        /// <summary>
        /// Signs the MSG with specified base-64 encoded array and signing certificate.
        /// </summary>
        /// <param name="msg">The MSG.</param>
        /// <param name="signerCert">The signer cert.</param>
        /// <returns></returns>
        private byte[] SignMsg(byte[] msg, X509Certificate2 signerCert)
        {
            try
            {
                Certificates.DigitalCertificate.LogOnEToken(DigitalSignatureCertificate);

                X509CertificateParser helper = new X509CertificateParser();

                // With no chain, only the signer certificate is embedded. Otherwise every chain
                // element is embedded, signer first.
                X509Chain chain = GetChain(signerCert);

                List<Org.BouncyCastle.X509.X509Certificate> signerCerts = new List<Org.BouncyCastle.X509.X509Certificate>();

                if (chain != null)
                {
                    foreach (X509ChainElement ce in chain.ChainElements)
                    {
                        signerCerts.Add(helper.ReadCertificate(ce.Certificate.RawData));
                    }
                }
                else
                {
                    signerCerts.Add(helper.ReadCertificate(signerCert.RawData));
                }

                IStore<Org.BouncyCastle.X509.X509Certificate> certStore = CollectionUtilities.CreateStore(signerCerts);

                CmsSignedDataGenerator signeddatagenerator = new CmsSignedDataGenerator();
                signeddatagenerator.AddCertificates(certStore);
                // A PAdES (CAdES) signature also names the signer's certificate in a signed
                // attribute; the revocation data goes into the Adobe revocation archive.
                signeddatagenerator.AddSigner(
                    DotNetUtilities.GetKeyPair(signerCert.PrivateKey).Private, helper.ReadCertificate(signerCert.RawData),
                    new Oid(this.HashAlgorithm.ToString()).Value,
                    SignerAttributes.Create(signerCert, SignatureStandard == PdfSignatureStandard.Cades, CRLRevocationInfo, OCSPRevocationInfo), null);

                // The content is detached: the signature covers the byte range without holding it.
                CmsSignedData signeddata = signeddatagenerator.Generate(new CmsProcessableByteArray(msg), false);

                return signeddata.GetEncoded();
            }
            catch
            {
                throw;
            }
        }

        private static string GetCertCRL(X509Certificate2 cert, bool isLdapUrl)
        {
            try
            {
                Asn1Object asn1_priv_aux = Asn1Object.FromByteArray(cert.RawData);
                X509CertificateStructure certificate = X509CertificateStructure.GetInstance(asn1_priv_aux);
                TbsCertificateStructure tbsCertificateStructure = certificate.TbsCertificate;
                X509Extensions certificateExtensions = tbsCertificateStructure.Extensions;

                // A certificate with no extensions has no distribution point.
                if (certificateExtensions == null)
                    return null;

                foreach (DerObjectIdentifier oid in certificateExtensions.ExtensionOids)
                {
                    Org.BouncyCastle.Asn1.X509.X509Extension extension = certificateExtensions.GetExtension(oid);

                    // The extension value is parsed for every extension, but it is used only for
                    // CRL distribution points. A parse failure anywhere returns null.
                    var aux = Asn1Object.FromByteArray(extension.Value.GetOctets());
                    if (oid.Equals(X509Extensions.CrlDistributionPoints))
                    {
                        CrlDistPoint distp = CrlDistPoint.GetInstance(aux);
                        foreach (DistributionPoint dp in distp.GetDistributionPoints())
                        {
                            DistributionPointName dpn = dp.DistributionPointName;
                            // Look for URIs in fullName
                            if (dpn != null)
                            {
                                if (dpn.Type == DistributionPointName.FullName)
                                {
                                    GeneralName[] genNames = GeneralNames.GetInstance(dpn.Name).GetNames();
                                    // Look for an URI
                                    for (int j = 0; j < genNames.Length; j++)
                                    {
                                        if (genNames[j].TagNo == GeneralName.UniformResourceIdentifier)
                                        {
                                            string url = DerIA5String.GetInstance(genNames[j].Name).GetString();
                                            // Returns the first URI matching the requested scheme,
                                            // HTTP or LDAP. The comparison ignores case.
                                            if (url.ToLower().StartsWith("http") && !isLdapUrl)
                                                return url;
                                            else if (url.ToLower().StartsWith("ldap") && isLdapUrl)
                                                return url;
                                        }
                                    }
                                }
                            }
                        }
                    }
                }

                return null;
            }
            catch
            {
                return null;
            }
        }

        private void GetChainCRL(X509Certificate2 signerCert)
        {
            try
            {
                X509CertificateParser helper = new X509CertificateParser();
                X509Chain chain = GetChain(signerCert);

                // OCSP
                if (PadesLtvLevel == PadesLtvLevel.IncludeCrlAndOcsp)
                {
                    // The OCSP list is reset on every call, while CRLs are downloaded only once
                    // because of crlIsDownloaded. OCSP is therefore fetched again on each signing.
                    OCSPRevocationInfo = new List<byte[]>();
                    try
                    {
                        // Checks the signer against its issuer, then the issuer against the next
                        // certificate up. A short chain, or a null chain, throws inside the empty
                        // catch and simply adds nothing.
                        byte[] ocsp = Certificates.DigitalCertificate.GetOCSPResponse(
                            helper.ReadCertificate(chain.ChainElements[0].Certificate.RawData),
                            helper.ReadCertificate(chain.ChainElements[1].Certificate.RawData));

                        if (ocsp != null)
                            OCSPRevocationInfo.Add(ocsp);
                    }
                    catch { }

                    try
                    {
                        byte[] ocsp = Certificates.DigitalCertificate.GetOCSPResponse(
                            helper.ReadCertificate(chain.ChainElements[1].Certificate.RawData),
                            helper.ReadCertificate(chain.ChainElements[2].Certificate.RawData));

                        if (ocsp != null)
                            OCSPRevocationInfo.Add(ocsp);
                    }
                    catch { }
                }

                // Once CRLs have been fetched they are reused, and only OCSP above is refreshed.
                if (crlIsDownloaded)
                    return;

                if (chain != null)
                {
                    foreach (X509ChainElement ce in chain.ChainElements)
                    {
                        string url = GetCertCRL(ce.Certificate, false);
                        if (!string.IsNullOrEmpty(url))
                        {
                            byte[] crldata = DownloadBytesFromURL(new Uri(url));
                            if (crldata != null)
                                if (crldata.Length < MaxCrlSize)
                                    CRLRevocationInfo.Add(crldata);
                        }
                    }
                }
                else
                {
                    string url = GetCertCRL(signerCert, false);
                    if (!string.IsNullOrEmpty(url))
                    {
                        byte[] crldata = DownloadBytesFromURL(new Uri(url));
                        if (crldata != null)
                            if (crldata.Length < MaxCrlSize)
                                CRLRevocationInfo.Add(crldata);
                    }
                }

                // Estimates the space the revocation data will take, counting 20 extra bytes of
                // overhead per item. For one 1000-byte CRL and one 500-byte OCSP response the
                // total is 1540.
                int tmpCRLSize = 0;
                foreach (byte[] crl in CRLRevocationInfo)
                    tmpCRLSize = tmpCRLSize + crl.Length + 20;

                foreach (byte[] ocsp in OCSPRevocationInfo)
                    tmpCRLSize = tmpCRLSize + ocsp.Length + 20;

                CRLSize = tmpCRLSize;

                crlIsDownloaded = true;
            }
            catch { }
        }

        private byte[] SignMsgTSA(byte[] msg, X509Certificate2 signerCert)
        {
            try
            {
                // Generate signature without TSA
                byte[] signedMessage = SignMsg(msg, signerCert);
                
                // Create request sign using TSP
                CmsSignedData s = new CmsSignedData(signedMessage);

                SignerInformationStore signers = s.GetSignerInfos();

                byte[] signature = null;
                SignerInformation signer2 = null;
                // Only the first signer is used. SignMsg produces a single signer.
                foreach (SignerInformation signer in signers.GetSigners())
                {
                    signer2 = signer;
                    break;
                }
                signature = signer2.GetSignature();

                // The timestamp covers the hash of the signature value, not the document. The
                // token is then attached as an unsigned attribute, so the existing signature stays
                // valid.
                byte[] tsResp = GetTimestampToken(ComputeHash(signature, TimeStamping.HashAlgorithm));                     

                Asn1InputStream ais = new Asn1InputStream(new MemoryStream(tsResp));

                Asn1EncodableVector v = new Asn1EncodableVector();
                Asn1EncodableVector v2 = new Asn1EncodableVector();
                // The attribute is a SEQUENCE of the timestamp-token OID and a SET holding the
                // token. This is the shape of the CMS unsigned attribute.
                v2.Add(new DerObjectIdentifier(_ID_TIME_STAMP_TOKEN_));
                Asn1Sequence tempAsn1Seq = (Asn1Sequence)ais.ReadObject();
                v2.Add(new DerSet((Asn1Encodable)tempAsn1Seq));
                v.Add(new DerSequence(v2));

                AttributeTable att = new AttributeTable(v);
                signer2 = SignerInformation.ReplaceUnsignedAttributes(signer2, att);

                List<SignerInformation> signers2 = new List<SignerInformation>();
                signers2.Add(signer2);
                // CMS structures are immutable. Both the signer and the signed data have to be
                // rebuilt to carry the new attribute.
                s = CmsSignedData.ReplaceSigners(s, new SignerInformationStore(signers2));
                signedMessage = s.GetEncoded();

                return signedMessage;
            }
            catch
            {
                throw;
            }
        }

        private byte[] GetTimestampToken(byte[] imprint)
        {
            try
            {
                // get OID from HashAlgorithm
                string oid = new Oid(TimeStamping.HashAlgorithm.ToString()).Value;

                TimeStampRequestGenerator tsRequestGenerator = new TimeStampRequestGenerator();

                // The TSA certificate is requested so the token can be verified without fetching
                // it separately.
                tsRequestGenerator.SetCertReq(true);
                if (TimeStamping.PolicyOid != null)
                    tsRequestGenerator.SetReqPolicy(TimeStamping.PolicyOid.Value.ToString());

                TimeStampRequest tsReq = null;

                if (TimeStamping.UseNonce)
                {
                    // A random 64-bit nonce ties the response to this request. Validate checks it
                    // along with the imprint.
                    BigInteger nonce = new BigInteger(64, new Org.BouncyCastle.Security.SecureRandom());
                    tsReq = tsRequestGenerator.Generate(oid, imprint, nonce);
                }
                else
                {
                    tsReq = tsRequestGenerator.Generate(oid, imprint);
                }

                byte[] requestBytes = tsReq.GetEncoded();                

                byte[] response = GetTSAResponse(requestBytes);

                TimeStampResponse tsRes = null;
                tsRes = new TimeStampResponse(response);
                // Validate throws if the response does not match the request, so the fail-info
                // check below only runs for responses that already match.
                tsRes.Validate(tsReq);

                object failInfo = tsRes.GetFailInfo();
                // The error is raised only when fail info is present and the status is non-zero. A
                // missing token is still caught by the null check further down.
                int value = (failInfo == null) ? 0 : 1;
                if (value != 0 && tsRes.Status != 0)
                {
                    throw new WebException(CustomExceptions.InvalidTimeStampingResponse + "Status: " + tsRes.Status.ToString() + "; Status information : " + tsRes.GetStatusString());
                }

                TimeStampToken timeStampToken = tsRes.TimeStampToken;

                if (timeStampToken == null)
                    throw new WebException(CustomExceptions.InvalidTimeStampingResponse);

                return timeStampToken.GetEncoded();
            }
            catch
            {
                throw;
            }
        }

        internal static void Log(string s)
        {
        }

        private byte[] GetTSAResponse(byte[] requestBytes)
        {
            try
            {
                Log("tsa start");
                // The protocol flags are set again here because ServicePointManager is
                // process-wide and may have been changed since the constructor ran.
                System.Net.ServicePointManager.SecurityProtocol = SecurityProtocolType.Tls | SecurityProtocolType.Tls11 | SecurityProtocolType.Tls12 | SecurityProtocolType.Tls13;
                
                HttpWebRequest tsaWebRequest = (HttpWebRequest)WebRequest.Create(TimeStamping.ServerUrl);
                Log("tsa create request");
                tsaWebRequest.ContentType = "application/timestamp-query";
                tsaWebRequest.Method = "POST";
                tsaWebRequest.UserAgent = "TSAEngine";

                if (!String.IsNullOrEmpty(TimeStamping.UserName))
                {
                    tsaWebRequest.Headers.Add("Authorization", "Basic " + Convert.ToBase64String(Encoding.ASCII.GetBytes(TimeStamping.UserName + ":" + TimeStamping.Password)));
                }

                if (TimeStamping.AuthenticationCertificate != null)
                    tsaWebRequest.ClientCertificates.Add(TimeStamping.AuthenticationCertificate);

                // ContentLength has to be set before GetRequestStream, because the body is written
                // in one go.
                tsaWebRequest.ContentLength = requestBytes.Length;

                Log("tsa before get stream");
                Stream stream = tsaWebRequest.GetRequestStream();
                Log("tsa after get stream");
                stream.Write(requestBytes, 0, requestBytes.Length);
                stream.Close();
                Log("tsa after close request");
                Log("tsa before get response");
                WebResponse tsaWebResponse = tsaWebRequest.GetResponse();

                Log("tsa response 1");
                Stream responseStream = tsaWebResponse.GetResponseStream();
                Log("tsa response 2");
                MemoryStream resStream = new MemoryStream();
                byte[] data = null;

                byte[] buffer = new byte[4096];
                using (MemoryStream ms = new MemoryStream())
                {
                    int read;
                    do
                    {
                        read = responseStream.Read(buffer, 0, buffer.Length);
                        // Writing the final zero-length read is harmless. The loop ends once Read
                        // returns 0.
                        ms.Write(buffer, 0, read);
                    } while (read != 0);

                    data = ms.ToArray();
                }

                Log("tsa response before close");
                tsaWebResponse.Close();

                Log("tsa response after close");

                return data;
            }
            catch (Exception e)
            {
                string msg = e.Message + "\r\n\t" + e.StackTrace;
                if (e.InnerException != null)
                {
                    msg = msg + "\r\n\t" + e.InnerException.Message + "\r\n\t" + e.InnerException.StackTrace;
                }
                Log(msg);
                throw e;
            }
        }

        /// <summary>
        /// Gets the certificate chain.
        /// </summary>
        /// <param name="signingCertificate">The signing certificate.</param>
        /// <returns></returns>
        private X509Chain GetChain(X509Certificate2 signingCertificate)
        {
            try
            {
                X509Chain chain = new X509Chain();

                // Building the chain does not check revocation. Revocation data is fetched
                // separately for embedding.
                chain.ChainPolicy.RevocationMode = X509RevocationMode.NoCheck;
                // The result of Build is ignored. Even a partial chain is returned and used as it
                // is.
                chain.Build(signingCertificate);

                return chain;
            }
            catch
            {
                return null;
            }
        }
        #endregion
        
        #endregion

        #endregion
    }
}
