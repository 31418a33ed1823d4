/*
 * Keeps one PDF document open per engine, loaded from a file into memory or from a caller's
 * stream, and offers page operations on it: reading text from the text layer or Tesseract OCR,
 * reading and drawing barcodes, locating the rectangle around search text, blank-page checks, page
 * removal and extraction, and stamping text. Callers pass rectangles in millimeters (inches inside
 * DrawBarcode) with a top-left origin, and each method converts them to PDF points with a
 * bottom-left origin. GetText, GetOcrText, GetBarcodeText, RemovePage, ExtractPages and
 * GetPageRotation take zero-based pages, while GetTextEx, GetOcrTextEx, DeletePage, IsWhitePage,
 * GetCoverage, Stamp and DrawBarcode take one-based pages. One of the Open overloads must run
 * first; GetText and GetTextEx fill per-page caches that Close, RemovePage and DeletePage clear.
 * The search-based GetRectangle overloads call GetText many times on slightly changed rectangles
 * and lean on those caches.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Threading;
using System.Diagnostics;
using System.Drawing.Drawing2D;
using Vintasoft.Imaging;
using Vintasoft.Imaging.Pdf;
using Vintasoft.Imaging.Pdf.Drawing;
using Vintasoft.Imaging.Pdf.Tree;
using Vintasoft.Imaging.Pdf.Tree.Fonts;
using Vintasoft.Imaging.Pdf.Security;
using Vintasoft.Imaging.Ocr.Results;
using Vintasoft.Imaging.Ocr;
using Vintasoft.Imaging.Ocr.Tesseract;
using Vintasoft.Imaging.ImageProcessing.Document;
using Vintasoft.Imaging.ImageProcessing;
using Vintasoft.Imaging.ImageProcessing.Transforms;
using Vintasoft.Imaging.Codecs.Compression;
using Vintasoft.Imaging.Pdf.Content;
using Vintasoft.Imaging.ImageProcessing.Info;
using NETCommon.Shell;
using Microsoft.Win32;
using Vintasoft.Barcode;
using Vintasoft.Imaging.Pdf.Content.TextExtraction;
using Vintasoft.Imaging.Pdf.Rendering;
using System.Drawing;
using System.Text.RegularExpressions;
using Log2.Common;


namespace VintaPlugin
{
    /// <summary>
    /// Each instance owns at most one open document plus the caches derived from it; opening
    /// another document through either Open overload closes the current one first.
    /// </summary>
    public class VintaEngine
    {
        /// <summary>
        /// Picks the Tesseract data folder under the shared VsOCR4 folder: quality 0 selects the
        /// Fast subfolder, 2 the Best subfolder, and any other value, 1 included, the VsOCR4 folder
        /// itself.
        /// </summary>
        public static string GetOCRDataFolder(int quality)
        {
            string p = Path.Combine(GetGalviVelFolderX86(), "VsOCR4");
            if (quality == 0)
                p = Path.Combine(p, "Fast");
            if (quality == 2)
                p = Path.Combine(p, "Best");
            return p;
        }

        /// <summary>
        /// Returns the 32-bit common program files folder. A 64-bit process (pointer size 8), or a
        /// 32-bit process under WOW64 where PROCESSOR_ARCHITEW6432 is set, reads
        /// CommonProgramFiles(x86); otherwise CommonProgramFiles already is the 32-bit folder. A
        /// missing variable falls back to the special-folder lookup.
        /// </summary>
        private static string CommonFilesx86Folder()
        {
            if (8 == IntPtr.Size
                || (!string.IsNullOrEmpty(Environment.GetEnvironmentVariable("PROCESSOR_ARCHITEW6432"))))
            {
                return Environment.GetEnvironmentVariable("CommonProgramFiles(x86)") ?? Environment.GetFolderPath(Environment.SpecialFolder.CommonProgramFiles);
            }

            return Environment.GetEnvironmentVariable("CommonProgramFiles") ?? Environment.GetFolderPath(Environment.SpecialFolder.CommonProgramFiles);
        }

        /// <summary>
        /// The OCR data folders and the language list path are built on top of this folder.
        /// </summary>
        public static string GetGalviVelFolderX86()
        {
            string p = Path.Combine(CommonFilesx86Folder(), "GalviVel");
            return p;
        }

        /// <summary>
        /// Text by zero-based page and rectangle, filled by GetText and cleared in Close, DeletePage and RemovePage.
        /// </summary>
        Dictionary<int, Dictionary<RectangleF, string>> cache = new Dictionary<int, Dictionary<RectangleF, string>>();

        /// <summary>
        /// Text by one-based page and rectangle, filled by GetTextEx.
        /// </summary>
        Dictionary<int, Dictionary<RectangleF, string>> cacheEx = new Dictionary<int, Dictionary<RectangleF, string>>();

        /// <summary>
        /// When false, GetText and GetTextEx neither read nor write their result caches; the
        /// per-page word list in pageTexts is built and reused regardless.
        /// </summary>
        public bool EnableCache { get; set; } = true;

        /// <summary>
        /// Holds the in-memory copy of a file opened by path. It stays null when a document was
        /// opened from a caller's stream, and Save(string, ...) then serializes into a fresh buffer
        /// instead.
        /// </summary>
        MemoryStream myStream = null;

        private PdfDocument pdf = null;
        /// <summary>
        /// Null while nothing is open.
        /// </summary>
        public PdfDocument Document
        {
            get { return this.pdf; }
        }

        /// <summary>
        /// Path of the file last opened by path; emptied by Close and by the stream overload of
        /// Open.
        /// </summary>
        private string documentPath = "";

        /// <summary>
        /// Maps each OcrLanguage to its short Tesseract language data code; filled once by the
        /// constructor.
        /// </summary>
        private Dictionary<OcrLanguage, string> tesseractFiles = new Dictionary<OcrLanguage, string>();

        static bool inLog = false;
        private static object lockObject = new object();

        /// <summary>
        /// Shared by all instances and filled lazily by GetLanguages.
        /// </summary>
        static List<Language> languages = null;
        /// <summary>
        /// Word list per zero-based page, built by GetText on its first text-layer read of that
        /// page. The filters applied while building it come from that first call's minHeight and
        /// includeHidden; later calls reuse it unchanged until Close or a page removal clears it.
        /// </summary>
        private Dictionary<int, List<PageText>> pageTexts = new Dictionary<int, List<PageText>>();

        /// <summary>
        /// Starts as the raw enum value 32 and is overwritten by GetBarcodeText each time it
        /// accepts a barcode.
        /// </summary>
        BarcodeType lastBarcode = (BarcodeType)32;
        public BarcodeType LastBarcode { get { return this.lastBarcode; } }

        /// <summary>
        /// Calls Test first, then fills tesseractFiles with one data code per OcrLanguage.
        /// Dictionary.Add throws on a duplicate key, so each language may appear only once in the
        /// list below.
        /// </summary>
        public VintaEngine()
        {
            Test();
            tesseractFiles.Add(OcrLanguage.Afrikaans, "afr");
            tesseractFiles.Add(OcrLanguage.Albanian, "sqi");
            tesseractFiles.Add(OcrLanguage.Arabic, "ara");
            tesseractFiles.Add(OcrLanguage.Azerbaijani, "aze");
            tesseractFiles.Add(OcrLanguage.Basque, "eus");
            tesseractFiles.Add(OcrLanguage.Belarusian, "bel");
            tesseractFiles.Add(OcrLanguage.Bengali, "ben");
            tesseractFiles.Add(OcrLanguage.Bulgarian, "bul");
            tesseractFiles.Add(OcrLanguage.Catalan, "cat");
            tesseractFiles.Add(OcrLanguage.Cherokee, "chr");
            tesseractFiles.Add(OcrLanguage.ChineseSimplified, "chi_sim");
            tesseractFiles.Add(OcrLanguage.ChineseTraditional, "chi_tra");
            tesseractFiles.Add(OcrLanguage.Croatian, "hrv");
            tesseractFiles.Add(OcrLanguage.Czech, "ces");
            tesseractFiles.Add(OcrLanguage.Danish, "dan");
            tesseractFiles.Add(OcrLanguage.Dutch, "nld");
            tesseractFiles.Add(OcrLanguage.English, "eng");
            tesseractFiles.Add(OcrLanguage.Estonian, "est");
            tesseractFiles.Add(OcrLanguage.Finnish, "fin");
            tesseractFiles.Add(OcrLanguage.FrankReich, "frk");
            tesseractFiles.Add(OcrLanguage.French, "fra");
            tesseractFiles.Add(OcrLanguage.Galician, "glg");
            tesseractFiles.Add(OcrLanguage.German, "deu");
            tesseractFiles.Add(OcrLanguage.Greek, "ell");
            tesseractFiles.Add(OcrLanguage.Hebrew, "heb");
            tesseractFiles.Add(OcrLanguage.Hindi, "hin");
            tesseractFiles.Add(OcrLanguage.Hungarian, "hun");
            tesseractFiles.Add(OcrLanguage.Icelandic, "isl");
            tesseractFiles.Add(OcrLanguage.Indonesian, "ind");
            tesseractFiles.Add(OcrLanguage.Italian, "ita");
            tesseractFiles.Add(OcrLanguage.Japanese, "jpn");
            tesseractFiles.Add(OcrLanguage.Korean, "kor");
            tesseractFiles.Add(OcrLanguage.Latvian, "lav");
            tesseractFiles.Add(OcrLanguage.Lithuanian, "lit");
            tesseractFiles.Add(OcrLanguage.Macedonian, "mkd");
            tesseractFiles.Add(OcrLanguage.Malay, "msa");
            tesseractFiles.Add(OcrLanguage.Malayalam, "mal");
            tesseractFiles.Add(OcrLanguage.Maltese, "mlt");
            tesseractFiles.Add(OcrLanguage.Norwegian, "nor");
            tesseractFiles.Add(OcrLanguage.Polish, "pol");
            tesseractFiles.Add(OcrLanguage.Portuguese, "por");
            tesseractFiles.Add(OcrLanguage.Romanian, "ron");
            tesseractFiles.Add(OcrLanguage.Russian, "rus");
            tesseractFiles.Add(OcrLanguage.SerbianCyrillic, "srp");
            tesseractFiles.Add(OcrLanguage.Slovak, "slk");
            tesseractFiles.Add(OcrLanguage.Slovenian, "slv");
            tesseractFiles.Add(OcrLanguage.Spanish, "spa");
            tesseractFiles.Add(OcrLanguage.Swahili, "swa");
            tesseractFiles.Add(OcrLanguage.Swedish, "swe");
            tesseractFiles.Add(OcrLanguage.Tagalog, "tgl");
            tesseractFiles.Add(OcrLanguage.Tamil, "tam");
            tesseractFiles.Add(OcrLanguage.Telugu, "tel");
            tesseractFiles.Add(OcrLanguage.Thai, "tha");
            tesseractFiles.Add(OcrLanguage.Turkish, "tur");
            tesseractFiles.Add(OcrLanguage.Ukrainian, "ukr");
            tesseractFiles.Add(OcrLanguage.Vietnamese, "vie");
        }

        /// <summary>
        /// Returns zero while no document is open instead of throwing.
        /// </summary>
        public int PageCount
        {
            get
            {
                if (pdf == null)
                    return 0;
                return pdf.Pages.Count;
            }
        }

        /// <summary>
        /// Removes a page by zero-based index; negative or too-large indexes and a closed engine
        /// are ignored. Any removal shifts later pages down, so every page-keyed cache is cleared,
        /// not only this page's entry.
        /// </summary>
        public void RemovePage(int index)
        {
            if (index >= 0)
            {
                if (pdf != null)
                {
                    if (pdf.Pages.Count > index)
                    {
                        this.pdf.Pages.RemoveAt(index);
                        pageTexts.Clear();
                        cache.Clear();
                        cacheEx.Clear();
                    }
                }
            }
        }


        /// <summary>
        /// Disposes the document before the memory stream it reads from and resets every cache and
        /// the path, so the engine can be opened again. With nothing open it only clears the
        /// already empty caches.
        /// </summary>
        public void Close()
        {
            DateTime dt = DateTime.Now;
            Log("Before close internal", dt);
            if (pdf != null)
            {
                pdf.Dispose();
                pdf = null;
            }
            this.pageTexts.Clear();
            this.documentPath = "";
            this.cache.Clear();
            this.cacheEx.Clear();

            if (myStream != null)
            {
                myStream.Dispose();
                myStream = null;
            }
            Log("After close internal", dt);
        }

        /// <summary>
        /// Loads a PDF file completely into memory and opens the document on that copy, after
        /// closing any current document. timeout is multiplied by 1000 for the stream's
        /// ReadTimeout, which is in milliseconds. Reading and parsing are each tried up to retries
        /// times; when the last try fails, null is returned and the engine stays closed.
        /// </summary>
        public PdfDocument Open(string pdfPath, bool autorotate, int timeout, int retries)
        {
            DateTime dt = DateTime.Now;
            Log("Before close", dt);
            Close();
            Log("After close", dt);
            Log("Before open " + pdfPath, dt);
            byte[] buffer = null;
            // buffer is sized to the file length at the moment the file is opened.
            using (MyFileStream fs = new MyFileStream(pdfPath, FileMode.Open, FileAccess.Read))
            {
                fs.ReadTimeout = 1000 * timeout;
                buffer = new byte[fs.Length];
                // A failed read is retried on the same stream; on the final failure the method
                // returns before any document exists.
                for (int i = 0; i < retries; i++)
                {
                    try
                    {
                        fs.Read(buffer, 0, (int)fs.Length);
                        break;
                    }
                    catch
                    {
                        if (i == retries - 1)
                            return null;
                    }
                }
            }
            // The document reads from this stream, so it stays alive until Close. It can grow, since
            // SaveChanges writes the changed document back into it.
            myStream = new MemoryStream();
            myStream.Write(buffer, 0, buffer.Length);
            // Every retry hands the same stream to the PdfDocument constructor; the loop leaves at
            // the first success.
            for (int i = 0; i < retries; i++)
            {
                try
                {
                    this.pdf = new PdfDocument(myStream);
                }
                catch
                {
                    if (i == retries - 1)
                        return null;
                    continue;
                }
                break;
            }
            // Autorotation runs only once the document exists, and its SaveChanges writes the new
            // page rotations into myStream.
            if (autorotate)
            {
                Autorotate(pdf);
            }

            this.documentPath = pdfPath;
            Log("After open " + pdfPath, dt);
            return this.pdf;
        }

        /// <summary>
        /// Writes the document's changes into the memory stream behind it, then that stream's
        /// bytes. A document without pages writes nothing and still reports success.
        /// </summary>
        public bool Save(string filePath, int timeout, int retries)
        {
            DateTime dt = DateTime.Now;
            Log("Begin save " + filePath, dt);
            // A document without pages skips both SaveChanges and the file write, so no file is
            // created, yet true is returned.
            if (this.pdf.Pages.Count > 0)
            {
                // Without this call the copied bytes would lack pending edits such as stamps,
                // drawn barcodes and rotations.
                this.pdf.SaveChanges();
                MemoryStream source = myStream;
                // A document opened from a caller's stream has no myStream; it is saved into a
                // fresh buffer after the SaveChanges above.
                if (source == null)
                {
                    source = new MemoryStream();
                    this.pdf.Save(source);
                }
                byte[] data = source.ToArray();
                // FileMode.Create truncates an existing file. The write is retried up to retries
                // times and false is returned on the last failure.
                using (MyFileStream fs = new MyFileStream(filePath, FileMode.Create, FileAccess.Write))
                {
                    fs.ReadTimeout = 1000 * timeout;
                    for (int i = 0; i < retries; i++)
                    {
                        try
                        {
                            fs.Write(data, 0, data.Length);
                            break;
                        }
                        catch
                        {
                            if (i == retries - 1)
                                return false;
                        }
                    }
                }
                Log("After save " + filePath, dt);
            }
            return true;
        }

        /// <summary>
        /// Writes the whole document to the caller's stream; unlike the path overload it neither
        /// calls SaveChanges nor checks the page count.
        /// </summary>
        public void Save(Stream pdfContent)
        {
            this.pdf.Save(pdfContent);
        }

        /// <summary>
        /// Renders every page, runs deskew, line removal and text orientation detection on the
        /// image, and turns the page's Rotate entry by the detected correction. Only Rotate
        /// changes; the page content itself is not edited. SaveChanges at the end writes the new
        /// rotations into the document's source stream.
        /// </summary>
        private void Autorotate(PdfDocument pdf)
        {
            DateTime dt = DateTime.Now;
            Log("Begin autorotate", dt);
            AutoTextOrientationCommand command2 = new AutoTextOrientationCommand();
            DeskewCommand command3 = new DeskewCommand();
            LineRemovalCommand command4 = new LineRemovalCommand();
            // Orientation is detected last, on the image after deskew and line removal. The
            // results list is expected to hold exactly one entry afterwards, which is then read as
            // the orientation result.
            CompositeCommand command = new CompositeCommand(new ProcessingCommandBase[] { command3, command4, command2 });
            command.Results = new ProcessingCommandResults();

            // These settings belong only to the detection render, at 250 dpi with the page's
            // current Rotate applied, so a detected correction is relative to the rotation the
            // page already has.
            PdfRenderingSettings settings = new PdfRenderingSettings();
            settings.InterpolationMode = InterpolationMode.HighQualityBicubic;
            settings.RenderingMode = PdfRenderingMode.HighQualityVector;
            settings.Resolution = new Resolution(250, 250);
            settings.SmoothingMode = SmoothingMode.HighQuality;
            settings.UsePageRotateProperty = true;

            int page = 0;
            foreach (var item in pdf.Pages)
            {
                page++;
                using (VintasoftImage im1 = item.Render(settings, null, null))
                {
                    // Results are cleared per page so the count check below sees only this page's
                    // entry.
                    command.Results.Clear();
                    using (VintasoftImage im2 = command.Execute(im1))
                    {
                        if (command.Results.Count == 1)
                        {
                            AutoTextOrientationCommandResult ar = (AutoTextOrientationCommandResult)command.Results[0];
                            if (ar.IsOrientationDetermined)
                            {
                                // The applied rotation is added to the current Rotate and wrapped
                                // below 360: a page at 270 that needs 180 becomes (270 + 180) %
                                // 360 = 90. Nothing changes when no 90, 180 or 270 turn was
                                // applied.
                                if (ar.AppliedRotation == ImageRotateFlipType.Rotate90FlipNone)
                                    item.Rotate = (item.Rotate + 90) % 360;
                                else if (ar.AppliedRotation == ImageRotateFlipType.Rotate180FlipNone)
                                    item.Rotate = (item.Rotate + 180) % 360;
                                else if (ar.AppliedRotation == ImageRotateFlipType.Rotate270FlipNone)
                                    item.Rotate = (item.Rotate + 270) % 360;

                            }
                        }
                    }
                }
            }
            this.pdf.SaveChanges();
            Log("After autorotate", dt);
        }

        /// <summary>
        /// Has an empty body, so every Log call in this class does nothing; the DateTime passed in
        /// is the start time of the calling operation.
        /// </summary>
        public static void Log(string message, DateTime dt)
        {
        }

        /// <summary>
        /// Initializes LogFileEx with the name debug_log2; the constructor calls it for every new
        /// engine.
        /// </summary>
        public static void Test()
        {
            LogFileEx.Init("debug_log2"); 
        }

        /// <summary>
        /// Passes the caller's stream straight to PdfDocument, without the retries or in-memory
        /// buffering of the path overload. myStream stays null, so Save(string, ...) serializes
        /// into a fresh buffer, and documentPath is emptied.
        /// </summary>
        public PdfDocument Open(Stream pdfContent, bool autorotate)
        {
            DateTime dt = DateTime.Now;
            Log("Before close", dt);
            Close();
            Log("After close", dt);
            Log("Before open stream", dt);
            this.pdf = new PdfDocument(pdfContent);
            if (autorotate)
            {
                Autorotate(pdf);
            }

            this.documentPath = "";
            Log("After open stream", dt);
            return this.pdf;

        }

        /// <summary>
        /// Reads barcodes inside a millimeter rectangle on a zero-based page and returns the value
        /// of the barcode with the largest bounding area, or an empty string; LastBarcode is set to
        /// that barcode's type. The rectangle is first mapped into the page's unrotated point space
        /// for a Rotate of 0, 90, 180 or 270; any other value keeps the plain conversion without a
        /// Y flip.
        /// </summary>
        public string GetBarcodeText(int page, RectangleF rect, BarcodeType[] barcodes, int resolution)
        {
            string s = "";
            PdfPage p = pdf.Pages[page];
            SizeF size = p.Size;

            // Millimeters to points: divide by 25.4 for inches, then multiply by 72. A rectangle
            // at 25.4, 50.8 mm sized 25.4 by 25.4 mm becomes 72, 144, 72, 72 points.
            RectangleF rect2 = new RectangleF(rect.X / 25.4f * 72, rect.Y / 25.4f * 72, rect.Width / 25.4f * 72, rect.Height / 25.4f * 72);

            // An unrotated page only needs the Y axis flipped to PDF's bottom-left origin: on a
            // 792-point-high page the example above moves to Y = 792 - 72 - 144 = 576.
            if (pdf.Pages[page].Rotate == 0)
            {
                rect2.Y = size.Height - rect2.Height - rect2.Y;
            }
            else if (pdf.Pages[page].Rotate == 90)
            {
                // For 90 degrees the axes swap: X trades places with Y and width with height.
                rect2 = new RectangleF(rect2.Y, rect2.X, rect2.Height, rect2.Width);
            }
            else if (pdf.Pages[page].Rotate == 180)
            {
                // For 180 degrees only X is mirrored across the page width; Y keeps the converted
                // value.
                rect2 = new RectangleF(size.Width - rect2.X - rect2.Width, rect2.Y, rect2.Width, rect2.Height);
            }
            else if (pdf.Pages[page].Rotate == 270)
            {
                // For 270 degrees the axes swap and both are mirrored, using the page height for
                // the new X and the page width for the new Y.
                rect2 = new RectangleF(size.Height - rect2.Y - rect2.Height, size.Width - rect2.X - rect2.Width,
                    rect2.Height, rect2.Width);
            }

            // The document-wide rendering resolution is changed for each pass and put back at the
            // end; the interpolation and rendering modes set below stay changed on the document.
            Resolution oldResolution = pdf.RenderingSettings.Resolution;

            // Up to two passes: the requested resolution first, then one and a half times it, e.g.
            // 200 and then 300 dpi.
            for (int j = 0; j < 2; j++)
            {
                int r = resolution;
                if (j == 1)
                    r = r * 3 / 2;
                if (j == 2)
                    r = r * 2 / 3;

                // Each pass sets the document's shared rendering settings and then renders only
                // the rectangle, at scale 1.
                pdf.RenderingSettings.Resolution = new Resolution(r, r);
                pdf.RenderingSettings.InterpolationMode = System.Drawing.Drawing2D.InterpolationMode.HighQualityBicubic;
                pdf.RenderingSettings.RenderingMode = PdfRenderingMode.HighQualityVector;
                using (VintasoftImage image = pdf.Pages[page].Render(rect2, 1.0f))
                {
                    using (BarcodeReader reader = new BarcodeReader())
                    {
                        reader.Settings.ScanDirection = ScanDirection.Horizontal | ScanDirection.Vertical;
                        // ScanBarcodeTypes is cleared and rebuilt by combining each requested
                        // type, so only the types in barcodes are searched.
                        reader.Settings.ScanBarcodeTypes = 0;
                        foreach (BarcodeType t in barcodes)
                            reader.Settings.ScanBarcodeTypes |= t;
                        // The reader works on a GDI+ bitmap of the rendered region, disposed after
                        // both reading attempts.
                        using (Bitmap bmp = image.GetAsBitmap())
                        {
                            // larg is the largest region area accepted in this pass; only a
                            // strictly larger barcode replaces the current one, so on a tie the
                            // earlier one stays.
                            int larg = 0;
                            try
                            {
                                // Errors from the automatic reading attempt are swallowed and
                                // count as no result.
                                IBarcodeInfo[] readBarcodes = reader.ReadBarcodes(bmp);
                                foreach (IBarcodeInfo read in readBarcodes)
                                {
                                    int area = read.Region.Rectangle.Width * read.Region.Rectangle.Height;
                                    if (larg < area)
                                    {
                                        s = read.Value;
                                        lastBarcode = read.BarcodeType;
                                        larg = area;
                                    }
                                }
                            }
                            catch (Exception)
                            {
                            }

                            // Fallback when automatic recognition found nothing: manual
                            // thresholding in 10 iterations between 50 and 300 with a scan
                            // interval of 5. Unlike the first attempt, an exception here is not
                            // caught.
                            if (s.Length == 0)
                            {
                                reader.Settings.AutomaticRecognition = false;
                                reader.Settings.ScanInterval = 5;
                                reader.Settings.ThresholdMode = ThresholdMode.Iterations;
                                reader.Settings.ThresholdMin = 50;
                                reader.Settings.ThresholdMax = 300;
                                reader.Settings.ThresholdIterations = 10;

                                IBarcodeInfo[] readBarcodes = reader.ReadBarcodes(bmp);
                                foreach (IBarcodeInfo read in readBarcodes)
                                {
                                    int area = read.Region.Rectangle.Width * read.Region.Rectangle.Height;
                                    if (larg < area)
                                    {
                                        s = read.Value;
                                        lastBarcode = read.BarcodeType;
                                        larg = area;
                                    }
                                }
                            }
                            // A value found in the first pass skips the 1.5x pass.
                            if (s.Length > 0)
                                break;
                        }
                    }
                }
            }
            pdf.RenderingSettings.Resolution = oldResolution;
            return s;
        }

        /// <summary>
        /// Returns a new bitmap scaled by factor with sizes rounded to whole pixels, e.g. 1000 by
        /// 500 at 0.5 gives 500 by 250. hiQuality chooses bicubic over nearest-neighbor sampling.
        /// The caller owns and must dispose the result.
        /// </summary>
        private static Bitmap Resize(Image image, float factor, bool hiQuality)
        {
            Bitmap output = new Bitmap((int)Math.Round(image.Width * factor),
                (int)Math.Round(image.Height * factor));

            using (System.Drawing.Graphics gr = System.Drawing.Graphics.FromImage(output))
            {
                gr.InterpolationMode = hiQuality ? System.Drawing.Drawing2D.InterpolationMode.HighQualityBicubic
                    : System.Drawing.Drawing2D.InterpolationMode.NearestNeighbor;
                gr.DrawImage(image, new Rectangle(0, 0, output.Width, output.Height));
            }

            return output;
        }

        /// <summary>
        /// Copies the inclusive, zero-based page range pageFrom..pageTo into a new document of the
        /// same PDF format and writes it to path. Unused named resources and duplicate resources
        /// are removed from the new document before Pack writes it out.
        /// </summary>
        public void ExtractPages(int pageFrom, int pageTo, string path)
        {
            List<PdfPage> pages = new List<PdfPage>();
            for (int page = pageFrom; page <= pageTo; page++)
            {
                pages.Add(this.pdf.Pages[page]);
            }
            using (PdfDocument newDoc = new PdfDocument(pdf.Format))
            {
                newDoc.Pages.AddRange(pages.ToArray());
                newDoc.RemoveUnusedNamedResources();
                newDoc.RemoveDuplicateResources();
                newDoc.Pack(path);
            }
        }

        /// <summary>
        /// Normalizes the Rotate value of a zero-based page: -90 becomes 270 and 450 becomes 90,
        /// while 0 and 360 both pass unchanged.
        /// </summary>
        public int GetPageRotation(int page)
        {
            int r = this.pdf.Pages[page].Rotate;
            while (r > 360)
                r -= 360;
            while (r < 0)
                r += 360;
            return r;
        }

        /// <summary>
        /// Returns the text inside a millimeter rectangle with top-left origin on a zero-based
        /// page. Barcode types, when given, turn the call into a barcode read. Otherwise ocr picks
        /// the source: 0 text layer only, 1 OCR only, 2 text layer with OCR when the layer gives
        /// nothing; adding 10 also inverts the image before OCR. The result always has tabs and
        /// line breaks turned into spaces, runs of spaces collapsed and both ends trimmed.
        /// </summary>
        public string GetText(int page, RectangleF rect, bool includeHidden, float minHeight,
            string[] languages, int ocr, int confidence, int resolution, int quality, bool number,
            Vintasoft.Barcode.BarcodeType[] barcodes)
        {
            bool hhh = false;
            // Example: ocr 12 sets the inversion flag and continues as mode 2.
            if (ocr > 10)
            {
                hhh = true;
                ocr -= 10;
            }
            // Cached results are keyed by page and rectangle only. Other arguments do not take
            // part, and entries are cleared only in Close, DeletePage and RemovePage.
            if (EnableCache)
            {
                if (cache.ContainsKey(page))
                {
                    if (cache[page].ContainsKey(rect))
                    {
                        return cache[page][rect];
                    }
                }
            }
            string s = "";

            RectangleF initialRect = rect;

            // A closed engine or an out-of-range page gives an empty string, which is cached like
            // any other result.
            if (pdf != null)
            {
                if ((page >= 0) && (page < pdf.Pages.Count))
                {
                    SizeF size = pdf.Pages[page].Size;
                    // With barcodes given, ocr, languages and the text filters play no part, and
                    // the rectangle goes to the barcode reader unwidened.
                    if (barcodes != null && barcodes.Length > 0)
                    {
                        s = GetBarcodeText(page, rect, barcodes, resolution);
                    }
                    else
                    {
                        // A rectangle within one unit of a page edge is pushed past that edge by a
                        // third of its height, so words cut by the edge can still lie inside it: a
                        // 12-high rectangle at X 0.5 moves to X -3.5 and gains 4 in width. OCR
                        // further down still uses the unmodified initialRect.
                        float max = rect.Height / 3;
                        if (rect.Left < 1)
                        {
                            rect.X -= max;
                            rect.Width += max;
                        }
                        if (rect.Top < 1)
                        {
                            rect.Y -= max;
                            rect.Height += max;
                        }
                        // For the right and bottom edges only the width or height grows, since X
                        // and Y stay put.
                        if (rect.Right > size.Width - 1)
                        {
                            rect.Width += max;
                        }
                        if (rect.Bottom > size.Height - 1)
                        {
                            rect.Height += max;
                        }
                        if ((ocr == 0) || (ocr == 2))
                        {
                            RectangleF pdfrect;
                            if (!pageTexts.ContainsKey(page))
                            {
                                List<PageText> pt = new List<PageText>();
                                // Words are split with the three predicates below: whitespace
                                // separates, punctuation is a delimiter, and anything else is a
                                // word character.
                                PdfTextRegion[] words = pdf.Pages[page].TextRegion.GetWords(new Predicate<char>(IsWordCharacter), new Predicate<char>(IsWordDelimiter), new Predicate<char>(IsWhiteSpaceCharacter));
                                // The trimmed page text is used to recover spacing: each kept word
                                // must be the next prefix of what remains, and what follows it
                                // tells whether a space belongs after it.
                                string t = pdf.Pages[page].TextRegion.TextContent.Trim();
                                foreach (var word in words)
                                {
                                    if (word.Rectangle.Height < minHeight)
                                        continue;
                                    RectangleF wrect = RectangleF.Empty;
                                    string wtext = "";
                                    bool vis = false;
                                    foreach (PdfTextRegionSymbol symbol in word.Symbols)
                                    {
                                        // A symbol drawn in white counts as hidden and is dropped
                                        // unless includeHidden is set; its bounds are then left
                                        // out of the word's rectangle too.
                                        if (includeHidden || symbol.Color != System.Drawing.Color.White)
                                        {
                                            wtext += symbol.TextSymbol.Symbol.ToString();
                                            if (wrect.IsEmpty)
                                                wrect = symbol.Region.Bounds;
                                            else
                                                wrect = RectangleF.Union(wrect, symbol.Region.Bounds);
                                            vis = true;
                                        }
                                    }
                                    // A word with no kept symbol is skipped entirely.
                                    if (!vis)
                                        continue;
                                    // A word whose kept text does not line up with the remaining
                                    // page text is skipped without consuming any of that text, so
                                    // later words can still line up.
                                    if (!t.StartsWith(wtext))
                                        continue;
                                    t = t.Substring(wtext.Length);
                                    // Example: with "Net Total" remaining, taking "Net" leaves "
                                    // Total", so Net gets a trailing space; after "Total" nothing
                                    // remains and no space is added.
                                    bool sp = (t.StartsWith(" ") || t.StartsWith("\n") || t.StartsWith("\r"));
                                    t = t.Trim();
                                    pt.Add(new PageText(wrect, wtext, sp));
                                }
                                pageTexts[page] = pt;
                            }
                            // The widened millimeter rectangle becomes a point rectangle with the
                            // Y axis flipped against the page height.
                            pdfrect = new RectangleF(rect.X * 72 / 25.4f, pdf.Pages[page].Size.Height - rect.Y * 72 / 25.4f - rect.Height * 72 / 25.4f,
                                    rect.Width * 72 / 25.4f, rect.Height * 72 / 25.4f);
                            foreach (PageText pt in pageTexts[page])
                            {
                                // A word counts only when its whole rectangle lies inside; one
                                // crossing the border is left out.
                                if (!pdfrect.Contains(pt.rect))
                                    continue;
                                s += pt.text;
                                if (pt.space)
                                    s += " ";
                            }
                            s = s.Trim();
                        }

                        // Mode 1 always OCRs; mode 2 OCRs only when the text layer gave nothing.
                        if ((ocr == 1) || ((ocr == 2) && (s.Length == 0)))
                        {
                            s = GetOcrText(page, initialRect, languages, minHeight, confidence, resolution, quality, number, hhh);
                        }
                    }
                }
            }

            // Line breaks and tabs become spaces and double spaces are collapsed until none
            // remain, so "a\t\nb" ends as "a b".
            s = s.Replace('\n', ' ');
            s = s.Replace('\r', ' ');
            s = s.Replace('\t', ' ');
            while (s.IndexOf("  ", 0, s.Length, StringComparison.Ordinal) >= 0)
            {
                s = s.Replace("  ", " ");
            }
            s = s.Trim();

            if (EnableCache)
            {
                if (!cache.ContainsKey(page))
                {
                    cache[page] = new Dictionary<RectangleF, string>();


                }
                if (!cache[page].ContainsKey(rect))
                {
                    cache[page][rect] = s;

                }
            }
            return s;
        }

        /// <summary>
        /// Whitespace separates words in the GetWords calls of GetText and GetTextEx.
        /// </summary>
        private bool IsWhiteSpaceCharacter(char c)
        {
            return char.IsWhiteSpace(c);
        }

        /// <summary>
        /// Punctuation counts as a word delimiter.
        /// </summary>
        private bool IsWordDelimiter(char c)
        {
            return char.IsPunctuation(c);
        }

        /// <summary>
        /// Everything that is neither whitespace nor punctuation is a word character, so the three
        /// predicates put each character in exactly one class.
        /// </summary>
        private bool IsWordCharacter(char c)
        {
            return !char.IsWhiteSpace(c) && !char.IsPunctuation(c);
        }

        /// <summary>
        /// Variant of GetText with a one-based page and exclusion rectangles whose content is
        /// skipped. ocr 0, 1 and 2 mean the same as in GetText, but there is no inversion offset,
        /// no barcode path and no edge widening, and the text-layer words are read fresh on every
        /// call instead of from pageTexts.
        /// </summary>
        public string GetTextEx(int page, RectangleF rect, bool includeHidden, float minHeight,
            string[] languages, int ocr, int confidence, int resolution, int quality, bool number,
            RectangleF[] exclusions)
        {
            if (EnableCache)
            {
                if (cacheEx.ContainsKey(page))
                {
                    if (cacheEx[page].ContainsKey(rect))
                    {
                        return cacheEx[page][rect];
                    }
                }
            }
            string s = "";

            if ((ocr == 0) || (ocr == 2))
            {
                // page - 1 because GetTextEx takes one-based pages.
                float pageHeight = pdf.Pages[page - 1].Size.Height;
                RectangleF pdfrect = new RectangleF(rect.X * 72 / 25.4f, pageHeight - rect.Y * 72 / 25.4f - rect.Height * 72 / 25.4f,
                    rect.Width * 72 / 25.4f, rect.Height * 72 / 25.4f);
                // Words come in two steps: the page's default word regions, each split again with
                // the class's character predicates.
                PdfTextRegion[] regions = pdf.Pages[page - 1].TextRegion.GetWords();
                foreach (var region in regions)
                {
                    foreach (var w in region.GetWords(new Predicate<char>(IsWordCharacter), new Predicate<char>(IsWordDelimiter), new Predicate<char>(IsWhiteSpaceCharacter)))
                    {
                        if (w.Rectangle.Height < minHeight)
                            continue;
                        // Only words lying wholly inside the rectangle are used.
                        if (!pdfrect.Contains(w.Rectangle))
                            continue;
                        // With includeHidden each word is taken whole and skipped only if an
                        // exclusion contains it. Without it, white symbols are dropped and
                        // exclusions are checked symbol by symbol, so a word can lose some
                        // characters and keep others.
                        if (includeHidden)
                        {
                            bool exclude = false;
                            foreach (var exclusion in exclusions)
                            {
                                RectangleF ex = exclusion;
                                // Each exclusion is grown by 2/25.4 on every side before the
                                // containment test, on a copy, so the caller's array stays
                                // unchanged.
                                ex.Inflate(2f / 25.4f, 2f / 25.4f);
                                if (ex.Contains(w.Rectangle))
                                {
                                    exclude = true;
                                    break;
                                }
                            }
                            if (!exclude)
                            {
                                s += w.TextContent + " ";
                            }
                        }
                        else
                        {
                            foreach (PdfTextRegionSymbol symbol in w.Symbols)
                            {
                                if (symbol.Color != System.Drawing.Color.White)
                                {
                                    bool exclude = false;
                                    RectangleF r = symbol.Region.Bounds;
                                    foreach (var exclusion in exclusions)
                                    {
                                        RectangleF ex = exclusion;
                                        ex.Inflate(2f / 25.4f, 2f / 25.4f);
                                        if (ex.Contains(r))
                                        {
                                            exclude = true;
                                            break;
                                        }
                                    }
                                    if (!exclude)
                                    {
                                        s += symbol.TextSymbol.Symbol.ToString();
                                    }
                                }
                            }
                        }
                        // A space follows every qualifying word, even one whose symbols were all
                        // dropped; doubled spaces are not collapsed here as they are in GetText.
                        s += " ";
                    }
                }
            }

            s = s.Trim();

            // OCR gets the same millimeter rectangle and exclusions.
            if ((ocr == 1) || ((ocr == 2) && (s.Length == 0)))
            {
                s = GetOcrTextEx(page, rect, languages, minHeight, confidence, resolution, quality, number, exclusions);
            }
            s = s.Trim();

            if (EnableCache)
            {
                if (!cacheEx.ContainsKey(page))
                {
                    cacheEx[page] = new Dictionary<RectangleF, string>();
                }
                if (!cacheEx[page].ContainsKey(rect))
                {
                    cacheEx[page][rect] = s;
                }
            }

            return s;
        }

        /// <summary>
        /// Builds the OCR language list once per process from languages.dat in the VsOCR4 folder
        /// and returns that same list on later calls. Each line must split on '=' and '/' into
        /// exactly three parts, passed in order to the Language constructor; other lines are
        /// ignored. A missing file gives an empty list, which is kept as well.
        /// </summary>
        public static List<Language> GetLanguages()
        {
            if (languages == null)
            {
                languages = new List<Language>();
                bool deu = System.Threading.Thread.CurrentThread.CurrentCulture.Name.ToLower()
                    .StartsWith("de-");
                string path = Path.Combine(Folders.GetGalviVelFolderX86(), "VsOCR4", "languages.dat");
                if (File.Exists(path))
                {
                    foreach (string line in File.ReadAllLines(path))
                    {
                        string[] items = line.Split(new char[] { '=', '/' });
                        if (items.Length == 3)
                        {
                            languages.Add(new Language(items[0], items[1], items[2]));
                        }
                    }
                }
                // Sorting uses Language's own ordering.
                languages.Sort();
            }
            return languages;
        }

        /// <summary>
        /// Keeps only the ';'-separated ids found in GetLanguages, each followed by ';', in input
        /// order and with duplicates kept: "eng;xyz;fra" with eng and fra known gives "eng;fra;".
        /// If none survive, the result is "deu" for a culture name starting with "de-" and "eng"
        /// otherwise, without a trailing ';'.
        /// </summary>
        private string FilterLanguages(string language)
        {
            List<Language> langs = GetLanguages();
            string s = "";
            string[] lngs = language.Split(';');
            foreach (string lng in lngs)
            {
                foreach (Language l in langs)
                {
                    if (l.Id == lng)
                    {
                        s += lng + ";";
                        break;
                    }
                }
            }
            if (s.Length == 0)
            {
                if (System.Threading.Thread.CurrentThread.CurrentCulture.Name.ToLower()
                    .StartsWith("de-"))
                {
                    s = "deu";
                }
                else
                {
                    s = "eng";
                }
            }
            return s;
        }

        /// <summary>
        /// OCRs a millimeter rectangle of a zero-based page: the region is rendered at resolution
        /// dpi, inverted when asked, and recognized with the Tesseract data chosen by quality.
        /// Words below confidence or lower than minHeight are dropped and the rest are joined by
        /// single spaces.
        /// </summary>
        public string GetOcrText(int page, RectangleF rect, string[] languages, float minHeight,
            int confidence, int resolution, int quality, bool number, bool inverted)
        {
            string s = "";
            PdfPage pageObj = pdf.Pages[page];
            SizeF size = pageObj.Size;
            RectangleF rect2 = new RectangleF(rect.X / 25.4f * 72, rect.Y / 25.4f * 72, rect.Width / 25.4f * 72, rect.Height / 25.4f * 72);
            // Only the Y axis is flipped here; unlike GetBarcodeText, the page's Rotate value is
            // not taken into account.
            rect2.Y = size.Height - rect2.Height - rect2.Y;
            Resolution oldResolution = pdf.RenderingSettings.Resolution;
            // Resolution is set on the document's shared rendering settings and put back after
            // recognition.
            pdf.RenderingSettings.Resolution = new Resolution(resolution, resolution);
            PdfRenderingSettings pageRenderingSettings = new PdfRenderingSettings();
            using (VintasoftImage image = pdf.Pages[page].Render(rect2, 1.0f))
            {
                if (inverted)
                {
                    // Inverts only the rendered image; the page is untouched.
                    image.Invert();
                }
                using (TesseractOcr ocr = new TesseractOcr(GetOCRDataFolder(quality)))
                {
                    TesseractOcrSettings settings = new TesseractOcrSettings();
                    // No languages: German when the culture name starts with "de", else English.
                    // One language sets Language; several set Languages instead.
                    if (languages.Length == 0)
                    {
                        settings.Language = System.Threading.Thread.CurrentThread.CurrentCulture.Name
                            .StartsWith("de") ? OcrLanguage.German : OcrLanguage.English;
                    }
                    else if (languages.Length == 1)
                    {
                        settings.Language = Language.GetLangFromCode(languages[0]);
                    }
                    else
                    {
                        List<OcrLanguage> l = new List<OcrLanguage>();
                        foreach (string lang in languages)
                        {
                            l.Add(Language.GetLangFromCode(lang));
                        }
                        settings.Languages = l.ToArray();
                    }

                    // Number mode recognizes word regions and limits characters to digits, '.',
                    // ',', '-', '+' and space.
                    if (number)
                    {
                        settings.RecognitionRegionType = RecognitionRegionType.Word;
                        settings.CharWhiteList = "0123456789.,-+ ";
                    }

                    ocr.Init(settings);
                    OcrPage ocrPage = ocr.Recognize(image);
                                        
                    foreach (OcrRegion region in ocrPage.Regions)
                    {
                        if (region.Type == OcrRegionType.Text)
                        {
                            OcrTextRegion textRegion = (OcrTextRegion)region;
                            foreach (OcrParagraph paragraph in textRegion.Paragraphs)
                            {
                                foreach (OcrTextLine line in paragraph.TextLines)
                                {
                                    foreach (OcrWord word in line.Words)
                                    {
                                        // minHeight is compared with the height of the word's
                                        // bounding box as the OCR result reports it for the
                                        // rendered image.
                                        if (word.Confidence >= confidence)
                                        {
                                            if (word.GetBoundingBox().Height >= minHeight)
                                            {
                                                s += word.Text.Trim() + " ";
                                            }
                                        }
                                    }
                                }
                            }
                        }
                    }
                    // Shutdown ends the session begun by Init before the using block disposes the
                    // engine.
                    ocr.Shutdown();
                }
            }
            pdf.RenderingSettings.Resolution = oldResolution;
            return s.Trim();
        }

        /// <summary>
        /// Full-page counterpart of GetOcrText for a one-based page: the whole page is rendered at
        /// resolution dpi, recognition is limited to the rectangle by a region of interest, and
        /// words are filtered by confidence, height and exclusions.
        /// </summary>
        public string GetOcrTextEx(int page, RectangleF rect, string[] languages, float minHeight,
            int confidence, int resolution, int quality, bool number, RectangleF[] exclusions)
        {
            string s = "";
            SizeF size = pdf.Pages[page - 1].Size;
            // Page size in points to pixels: a 612 by 792 point page at 300 dpi renders at 2550 by
            // 3300.
            int w = (int)((size.Width / 72) * resolution);
            int h = (int)((size.Height / 72) * resolution);



            using (VintasoftImage image = pdf.Pages[page - 1].Render(w, h))
            {
                using (TesseractOcr ocr = new TesseractOcr(GetOCRDataFolder(quality)))
                {
                    TesseractOcrSettings settings = new TesseractOcrSettings();
                    if (languages.Length == 0)
                    {
                        settings.Language = System.Threading.Thread.CurrentThread.CurrentCulture.Name
                            .StartsWith("de") ? OcrLanguage.German : OcrLanguage.English;
                    }
                    else if (languages.Length == 1)
                    {
                        settings.Language = Language.GetLangFromCode(languages[0]);
                    }
                    else
                    {
                        List<OcrLanguage> l = new List<OcrLanguage>();
                        foreach (string lang in languages)
                        {
                            l.Add(Language.GetLangFromCode(lang));
                        }
                        settings.Languages = l.ToArray();
                    }

                    if (number)
                    {
                        settings.RecognitionRegionType = RecognitionRegionType.Word;
                        settings.CharWhiteList = "0123456789.,-+ ";
                    }

                    ocr.Init(settings);

                    // wf and hf are pixels per point, about 4.17 in that example, and map the
                    // millimeter rectangle into image pixels: X 25.4 mm is 72 points and 300
                    // pixels.
                    float wf = ((float)image.Width) / size.Width;
                    float hf = ((float)image.Height) / size.Height;

                    Rectangle rrr = new Rectangle((int)((rect.X / 25.4) * 72 * wf), (int)((rect.Y / 25.4) * 72 * hf),
                        (int)((rect.Width / 25.4) * 72 * wf), (int)((rect.Height / 25.4) * 72 * hf));

                    ocr.RecognitionRegion = new RegionOfInterest(rrr);
                    OcrPage ocrPage = ocr.Recognize(image);
                    foreach (OcrRegion region in ocrPage.Regions)
                    {
                        if (region.Type == OcrRegionType.Text)
                        {
                            OcrTextRegion textRegion = (OcrTextRegion)region;
                            foreach (OcrParagraph paragraph in textRegion.Paragraphs)
                            {
                                foreach (OcrTextLine line in paragraph.TextLines)
                                {
                                    foreach (OcrWord word in line.Words)
                                    {
                                        if (word.Confidence >= confidence)
                                        {
                                            RectangleF wordr = (RectangleF)word.GetBoundingBox();
                                            if (wordr.Height >= minHeight)
                                            {
                                                bool exclude = false;
                                                // Exclusions are compared with the word box as the
                                                // OCR result reports it, after the same 2/25.4
                                                // inflation as in GetTextEx.
                                                foreach (var exclusion in exclusions)
                                                {
                                                    RectangleF ex = exclusion;
                                                    ex.Inflate(2f / 25.4f, 2f / 25.4f);
                                                    if (ex.Contains(wordr))
                                                    {
                                                        exclude = true;
                                                        break;
                                                    }
                                                }
                                                if (!exclude)
                                                {
                                                    s += word.Text.Trim() + " ";
                                                }
                                            }
                                        }
                                    }
                                }
                            }
                        }
                    }
                    ocr.Shutdown();
                }
            }
            return s.Trim();
        }

        /// <summary>
        /// Fills a generated barcode shape into a rectangle on a one-based page. rect is in inches
        /// with Y measured from the top, as Stamp passes it, and rotation is in degrees. A closed
        /// engine or an out-of-range page draws nothing.
        /// </summary>
        public void DrawBarcode(int page, BarcodeType type, string text, RectangleF rect,
            float rotation, System.Drawing.Color color)
        {
            if (pdf == null || page < 1 || page > pdf.Pages.Count)
                return;

            // The writer turns text into a vector path, so the symbol is scaled as geometry rather
            // than as pixels.
            BarcodeWriter writer = new BarcodeWriter();
            writer.Settings.Barcode = type;
            writer.Settings.Value = text;
            using (GraphicsPath path = writer.GetBarcodeAsGraphicsPath())
            {
                float pageHeight = pdf.Pages[page - 1].Size.Height;
                // bounds is the path's own extent, used below to scale it onto the rectangle.
                RectangleF bounds = path.GetBounds();
                PointF barcodeCenter = new PointF(rect.X, rect.Y);
                float x1 = rect.X;
                float y1 = rect.Y;
                float w = rect.Width;
                float h = rect.Height;

                // The rectangle's corners are rotated about its top-left corner, with the second
                // pair of corners at y1 - h.
                PointF bp0 = Rotate(new PointF(x1, y1), barcodeCenter, rotation);
                PointF bp1 = Rotate(new PointF(x1 + w, y1), barcodeCenter, rotation);
                PointF bp2 = Rotate(new PointF(x1 + w, y1 - h), barcodeCenter, rotation);
                PointF bp3 = Rotate(new PointF(x1, y1 - h), barcodeCenter, rotation);


                // Bounding box of the four rotated corners, gathered corner by corner.
                float minx = Math.Min(bp0.X, bp1.X);
                float maxx = Math.Max(bp0.X, bp1.X);
                float miny = Math.Min(bp0.Y, bp1.Y);
                float maxy = Math.Max(bp0.Y, bp1.Y);

                minx = Math.Min(minx, bp2.X);
                maxx = Math.Max(maxx, bp2.X);
                miny = Math.Min(miny, bp2.Y);
                maxy = Math.Max(maxy, bp2.Y);

                minx = Math.Min(minx, bp3.X);
                maxx = Math.Max(maxx, bp3.X);
                miny = Math.Min(miny, bp3.Y);
                maxy = Math.Max(maxy, bp3.Y);

                // dox and doy are the offset between the center of that bounding box and the
                // center of rect; the anchor below is shifted back by this offset.
                float dox = (maxx + minx) / 2 - (rect.Left + rect.Right) / 2;
                float doy = (maxy + miny) / 2 - (rect.Top + rect.Bottom) / 2;

                // Matrix calls prepend by default, so the path is scaled first, then rotated by
                // -rotation, then translated. The scale maps the path bounds onto the rectangle
                // size in points (inches times 72), and the translation puts the anchor at the PDF
                // point with Y flipped against the page height.
                using (System.Drawing.Drawing2D.Matrix matrix = new System.Drawing.Drawing2D.Matrix())
                {
                    matrix.Translate((rect.X - dox) * 72, pageHeight - (rect.Y - doy) * 72);
                    matrix.Rotate(-rotation);
                    matrix.Scale((rect.Width * 72) / bounds.Width,
                        (rect.Height * 72) / bounds.Height);

                    path.Transform(matrix);
                    using (PdfGraphics graphs = pdf.Pages[page - 1].GetGraphics())
                    {
                        // The filled shape becomes part of the page content and reaches a file
                        // through a later Save.
                        graphs.FillPath(new PdfBrush(color), path);
                    }
                }
            }
        }

        /// <summary>
        /// Finds the rectangle around an occurrence of text on a zero-based page by reading text
        /// through GetText, hidden text included, and comparing lowercased strings. The search text
        /// has double spaces collapsed and is lowercased; a blank text returns proxy unchanged.
        /// inst 0 searches outwards from proxy, a positive inst looks for the inst-th occurrence
        /// from the top, and RectangleF.Empty comes back when the page holds too few matches.
        /// </summary>
        public RectangleF GetRectangle(string text, int page, SizeF pageSize, RectangleF proxy,
            float minHeight, string[] languages, int ocr, int confidence, int resolution, int quality,
            bool number, bool wild, bool toler = false, int distance = 2, int inst = 0)
        {
            while (text.Contains("  "))
                text = text.Replace("  ", " ");
            text = text.ToLower();

            if (text.Trim().Length == 0)
                return proxy;
            // Whole-page read first; pageSize must be in the millimeter units GetText takes.
            RectangleF r1 = new RectangleF(0, 0, pageSize.Width, pageSize.Height);
            string s1 = GetText(page, r1, true, minHeight, languages, ocr, confidence,
                resolution, quality, number, null).ToLower();
            bool found = false;
            // matches1 counts occurrences in the page text; inst 0 needs one, a positive inst
            // needs at least inst.
            int matches1 = MatchText(s1, text, wild, toler, distance, false);
            if ((inst == 0 && matches1 > 0) || (inst > 0 && matches1 >= inst))
                found = true;
            RectangleF r2 = RectangleF.Empty;
            if (found)
            {
                r2 = r1;
                if (inst == 0)
                {
                    // inst 0: coarse search with delta 1, starting from proxy inside the whole
                    // page.
                    r2 = GetRectangle(text, page, r2, proxy, minHeight, languages, ocr,
                        confidence, resolution, quality, number, wild, 1.0f, toler, distance);
                }
                else
                {
                    // For the inst-th occurrence, a full-width strip starting at the top with
                    // proxy's height grows down by 2 until it holds at least inst matches or
                    // reaches the page height.
                    r1 = new RectangleF(0, 0, pageSize.Width, proxy.Height);
                    for (; r1.Height < pageSize.Height; r1.Height += 2.0f)
                    {
                        s1 = GetText(page, r1, true, minHeight, languages, ocr, confidence, resolution,
                            quality, number, null).ToLower();

                        matches1 = MatchText(s1, text, wild, toler, distance, false);
                        if (matches1 >= inst)
                            break;
                    }
                    // Then the top edge moves down in steps of 2 while a match remains; at the
                    // first step without one it moves back one step.
                    for (; ; )
                    {
                        r1.Y += 2f;
                        r1.Height -= 2.0f;
                        s1 = GetText(page, r1, true, minHeight, languages, ocr, confidence, resolution,
                            quality, number, null).ToLower();
                        int matches2 = MatchText(s1, text, wild, toler, distance, false);
                        if (matches2 == 0)
                        {
                            r1.Y -= 2.0f;
                            r1.Height += 2.0f;
                            s1 = GetText(page, r1, true, minHeight, languages, ocr, confidence, resolution,
                                quality, number, null).ToLower();
                            // matches1pos counts matches in this strip with tolerance off,
                            // whatever toler says.
                            int matches1pos = MatchText(s1, text, wild, false, 2, false);
                            // More than one match left in the strip: the right edge moves in by 2
                            // until the count equals matches1pos - matches1 + inst, e.g. 3 - 3 + 1
                            // = 1, and if that count still exceeds one, the left edge moves right
                            // until fewer than two remain.
                            if (matches1pos > 1)
                            {
                                for (; ; )
                                {
                                    r1.Width -= 2f;
                                    s1 = GetText(page, r1, true, minHeight, languages, ocr, confidence,
                                        resolution, quality, number, null).ToLower();
                                    int matches = MatchText(s1, text, wild, toler, distance, false);

                                    if (matches == matches1pos - matches1 + inst)
                                    {
                                        if (matches > 1)
                                        {
                                            for (; ; )
                                            {
                                                r1.X += 2.0f;
                                                r1.Width -= 2.0f;
                                                s1 = GetText(page, r1, true, minHeight, languages, ocr,
                                                    confidence, resolution, quality, number, null).ToLower();

                                                if (MatchText(s1, text, wild, toler, distance, false) < 2)
                                                    break;
                                            }
                                        }
                                        break;
                                    }
                                }

                            }
                            break;
                        }
                    }
                    r2 = r1;
                }

                // A found rectangle is refined with 0.2 steps by the delta overload.
                if (!r2.IsEmpty)
                {
                    r2 = GetRectangle(text, page, r2, proxy, minHeight, languages, ocr,
                        confidence, resolution, quality, number, wild, 0.2f, toler, distance);
                }
            }
            return r2;
        }

        /// <summary>
        /// Searches the text layer of a one-based page for the words of text in consecutive order,
        /// comparing trimmed word text exactly and case-sensitively. Each sequence's rectangles are
        /// united, and a sequence is rejected when joining the next word makes it more than twice
        /// as high as before. Among all matches the one whose center lies closest to proxy's center
        /// is returned, or RectangleF.Empty if none.
        /// </summary>
        public RectangleF GetRectangle(string text, int page, RectangleF proxy)
        {
            RectangleF res = RectangleF.Empty;
            PointF proxyc = new PointF(proxy.Left + proxy.Width / 2.0f, proxy.Top + proxy.Height / 2.0f);
            string[] keywords = text.Split(new char[] { ' ' }, StringSplitOptions.RemoveEmptyEntries);
            PdfTextRegion[] words = pdf.Pages[page - 1].TextRegion.GetWords();
            for (int j = 0; j < words.Length; j++)
            {
                if (words[j].TextContent.Trim() == keywords[0])
                {
                    bool present = true;
                    RectangleF currRect = words[j].Rectangle;
                    if (keywords.Length > 1)
                    {
                        for (int i = 1; i < keywords.Length; i++)
                        {
                            // A sequence that runs past the last word cannot match.
                            if (j + i >= words.Length)
                            {
                                present = false;
                                break;
                            }
                            if (keywords[i] != words[j + i].TextContent.Trim())
                            {
                                present = false;
                                break;
                            }
                            RectangleF unionRect = RectangleF.Union(currRect, words[j + i].Rectangle);
                            if (unionRect.Height > 2.0f * currRect.Height)
                            {
                                present = false;
                                break;
                            }
                            currRect = RectangleF.Union(currRect, unionRect);
                        }
                    }
                    if (present)
                    {
                        if (res.IsEmpty)
                        {
                            res = currRect;
                        }
                        else
                        {
                            PointF resc = new PointF(res.Left + res.Width / 2.0f, res.Top + res.Height / 2.0f);
                            PointF candidatec = new PointF(currRect.Left + currRect.Width / 2.0f,
                                currRect.Top + currRect.Height / 2.0f);

                            double oldDist = Math.Sqrt((resc.X - proxyc.X) * (resc.X - proxyc.X) +
                                (resc.Y - proxyc.Y) * (resc.Y - proxyc.Y));
                            double newDist = Math.Sqrt((candidatec.X - proxyc.X) * (candidatec.X - proxyc.X) +
                                (candidatec.Y - proxyc.Y) * (candidatec.Y - proxyc.Y));
                            // Only a strictly closer match replaces the current one, so on a tie
                            // the earlier match in word order stays.
                            if (newDist < oldDist)
                            {
                                res = currRect;
                            }
                        }
                    }
                }
            }
            return res;
        }

        /// <summary>
        /// Shrinks rect to the tightest box on a delta grid that still holds the text, judged by
        /// MatchText on GetText output. Each of the four loops moves one edge inwards by delta
        /// until the match is lost and then steps back once: bottom, left, right and top, in that
        /// order.
        /// </summary>
        public RectangleF GetRectangle(string text, int page, RectangleF rect, RectangleF proxy,
            float minHeight, string[] languages, int ocr, int confidence, int resolution, int quality,
            bool number, bool wild, float delta, bool toler = false, int distance = 2)
        {
            text = text.ToLower();
            // Only delta exactly 1 runs this growth search: proxy, clipped to rect, grows by 1 on
            // every side until its text matches. The 0.2 refining call starts directly from the
            // given rect.
            if (delta == 1)
            {
                RectangleF intersected = proxy;
                intersected.Intersect(rect);
                for (; ; )
                {
                    string s1 = GetText(page, intersected, true, minHeight, languages, ocr, confidence, resolution,
                        quality, number, null).ToLower();
                    if (MatchText(s1, text, wild, toler, distance, false) > 0)
                        break;
                    intersected.Inflate(delta, delta);
                    intersected.Intersect(rect);
                    // The search gives up with Empty as soon as growing and clipping produce rect
                    // itself.
                    if (rect == intersected)
                    {
                        return RectangleF.Empty;
                    }
                }
                rect = intersected;
            }
            for (; ; )
            {
                string s1 = GetText(page, rect, true, minHeight, languages, ocr, confidence, resolution,
                    quality, number, null).ToLower();
                if (MatchText(s1, text, wild, toler, distance, false) == 0)
                {
                    // Example with delta 0.2: if a height of 10 still matches at 9.8 but not at
                    // 9.6, the loop stops at 9.6 and adds 0.2 back to 9.8.
                    rect.Height += delta;
                    break;
                }
                rect.Height -= delta;
            }
            for (; ; )
            {
                string s1 = GetText(page, rect, true, minHeight, languages, ocr, confidence, resolution,
                    quality, number, null).ToLower();
                if (MatchText(s1, text, wild, toler, distance, false) == 0)
                {
                    rect.X -= delta;
                    rect.Width += delta;
                    break;
                }
                rect.X += delta;
                rect.Width -= delta;
            }
            for (; ; )
            {
                string s1 = GetText(page, rect, true, minHeight, languages, ocr, confidence, resolution,
                    quality, number, null).ToLower();
                if (MatchText(s1, text, wild, toler, distance, false) == 0)
                {
                    rect.Width += delta;
                    break;
                }
                rect.Width -= delta;
            }
            for (; ; )
            {
                string s1 = GetText(page, rect, true, minHeight, languages, ocr, confidence, resolution,
                    quality, number, null).ToLower();
                if (MatchText(s1, text, wild, toler, distance, false) == 0)
                {
                    rect.Y -= delta;
                    rect.Height += delta;
                    break;
                }
                rect.Y += delta;
                rect.Height -= delta;
            }
            return rect;
        }

        /// <summary>
        /// Counts occurrences of key in text. An empty key gives 0; wild delegates to MatchWild,
        /// which reports at most one whole-string match; exact compares whole strings. Otherwise
        /// occurrences are counted left to right without overlap, so "abcabc" holds "abc" twice and
        /// "aaaa" holds "aa" twice. With toler each next occurrence is the best fuzzy window within
        /// distance edits.
        /// </summary>
        public static int MatchText(string text, string key, bool wild, bool toler, int distance, bool exact)
        {
            if (key.Length == 0)
                return 0;
            if (wild)
                return MatchWild(key, text);
            else if (exact)
                return text == key ? 1 : 0;
            else
            {
                int matches = 0;
                for (; ; )
                {
                    int i = -1;
                    if (toler)
                        i = IndexOf(text, key, distance);
                    else
                        i = text.IndexOf(key);
                    if (i < 0)
                        break;
                    matches++;
                    // Stops once the remaining text is exactly one key long and the hit is at its
                    // start, since nothing would be left after it.
                    if (i == 0 && text.Length == key.Length)
                        break;
                    text = text.Substring(i + key.Length);
                }
                return matches;
            }
        }

        /// <summary>
        /// Turns a wildcard key into an anchored regular expression and reports 1 if the whole text
        /// matches, else 0. '?' matches one character, '*' and "++" any run, '#' one digit, "[c,n]"
        /// and "[c,n,m]" repeat c, and the other regex metacharacters handled here are escaped to
        /// literals.
        /// </summary>
        public static int MatchWild(string key, string text)
        {
            string k = ProcessRepeaters(key);
            // Order matters: dots are escaped before '?' becomes '.', '*' is expanded after "++"
            // has become '*', and '#' is replaced last so the brackets and hyphen of [0-9] are not
            // escaped.
            k = k.Replace(".", "\\.");
            k = k.Replace("++", "*");
            k = k.Replace("?", ".");
            k = k.Replace("*", ".*");
            k = k.Replace("^", "\\^");
            k = k.Replace("$", "\\$");
            k = k.Replace("[", "\\[");
            k = k.Replace("]", "\\]");
            k = k.Replace("(", "\\(");
            k = k.Replace(")", "\\)");
            k = k.Replace("+", "\\+");
            k = k.Replace("|", "\\|");
            k = k.Replace("<", "\\<");
            k = k.Replace(">", "\\>");
            k = k.Replace("&", "\\&");
            k = k.Replace("-", "\\-");
            k = k.Replace("#", "[0-9]");
            // Example: "inv-####" becomes "^inv\-[0-9][0-9][0-9][0-9]$", which matches "inv-1234"
            // but not "inv-12345".
            Regex regex1 = new Regex("^" + k + "$");
            return regex1.Matches(text).Count;
        }

        /// <summary>
        /// Rewrites bracket repeaters into regex quantifiers after escaping literal braces: "[#,3]"
        /// becomes "#{3}" and "[#,2,4]" becomes "#{2,4}"; an empty bound in the three-part form
        /// defaults to 1 or 999, so "[#,,5]" becomes "#{1,5}". The repeated element must be a
        /// single character. A two-part count must lie in 1..998; a three-part form needs a lower
        /// bound above 0, an upper bound below 1000 and lower &lt; upper.
        /// </summary>
        static string ProcessRepeaters(string key)
        {
            key = key.Replace("{", "\\{");
            key = key.Replace("}", "\\}");
            int pos = 0;
            for (; ; )
            {
                int a1 = key.IndexOf('[', pos);
                if (a1 >= 0)
                {
                    int a2 = key.IndexOf(']', a1 + 1);
                    if (a2 > a1)
                    {
                        string num = key.Substring(a1 + 1, a2 - a1 - 1);
                        string[] nums = num.Split(new char[] { ',' });
                        if (nums.Length == 2 || nums.Length == 3)
                        {
                            if (nums[0].Length == 1)
                            {
                                int n1 = 1;
                                int n2 = 999;
                                if (nums.Length == 2)
                                {
                                    if (nums[1].Length > 0)
                                    {
                                        if (Int32.TryParse(nums[1], out n2))
                                        {
                                            if (n2 > 0 && n2 < 999)
                                            {
                                                key = key.Substring(0, a1) + nums[0] + "{" + nums[1] + "}" + key.Substring(a2 + 1);
                                                // pos jumps past the inserted text: one character,
                                                // two braces and the digits.
                                                pos = a1 + 3 + nums[1].Length;
                                                continue;
                                            }
                                        }
                                    }
                                }
                                else
                                {
                                    if (nums[1].Length > 0 || nums[2].Length > 0)
                                    {
                                        if (nums[1].Length == 0)
                                            nums[1] = "1";
                                        if (nums[2].Length == 0)
                                            nums[2] = "999";
                                        if (Int32.TryParse(nums[1], out n1))
                                        {
                                            if (Int32.TryParse(nums[2], out n2))
                                            {
                                                if (n1 > 0 && n2 < 1000 && n1 < n2)
                                                {
                                                    key = key.Substring(0, a1) + nums[0] + "{" + nums[1] + "," + nums[2] + "}" + key.Substring(a2 + 1);
                                                    // Here the inserted text also has a comma, hence 4
                                                    // plus both digit counts.
                                                    pos = a1 + 4 + nums[1].Length + nums[2].Length;
                                                    continue;
                                                }
                                            }
                                        }
                                    }
                                }

                            }

                        }
                    }
                }
                // The first bracket pair that fits neither form, or a '[' with no ']' after it,
                // ends the scan; that pair and any later ones stay as written and MatchWild
                // escapes them as literal brackets.
                break;
            }
            return key;
        }

        /// <summary>
        /// Slides a window as long as key over text and returns the start of the window with the
        /// smallest Levenshtein distance, the earliest on ties, or -1 when that distance exceeds
        /// distance or text is shorter than key. Example: key "total" in "tota1 due" with distance
        /// 2 gives 0, at one edit. The cost grows with text length times the square of key length.
        /// </summary>
        public static int IndexOf(string text, string key, int distance)
        {
            int res = -1;
            int first = 1000000;
            for (int i = 0; i <= text.Length - key.Length; i++)
            {
                string te = text.Substring(i, key.Length);
                int result = Levenshtein(te, key);
                if (result < first)
                {
                    first = result;
                    res = i;
                }
            }
            if (first > distance)
                res = -1;
            return res;
        }

        /// <summary>
        /// Edit distance with insertions, deletions and substitutions each costing 1, kept in two
        /// rows of length t.Length + 1: d is the previous row and d2 the current one. "tota1"
        /// against "total" gives 1.
        /// </summary>
        static int Levenshtein(string s, string t)
        {
            // Equal strings and empty inputs are answered without the table.
            if (s == t)
                return 0;
            if (s.Length == 0)
                return t.Length;
            if (t.Length == 0)
                return s.Length;

            int n = t.Length;
            int m1 = n + 1;
            var d = new int[m1];
            var d2 = new int[m1];

            for (var i = 0; i < m1; i++)
                d[i] = i;

            for (var j = 0; j < s.Length; j++)
            {
                d2[0] = j + 1;

                for (var i = 0; i < n; i++)
                {
                    var cost = s[j] == t[i] ? 0 : 1;
                    // Each cell is the cheapest of an insertion (left + 1), a deletion (above + 1)
                    // or a match or substitution (diagonal + cost); d[i] is overwritten only after
                    // this cell has read it as the diagonal.
                    d2[i + 1] = Math.Min(Math.Min(d2[i] + 1, d[i + 1] + 1), d[i] + cost);
                    d[i] = d2[i];
                }
                // The last column is copied separately, since the inner loop copies only up to n -
                // 1.
                d[n] = d2[n];
            }
            return d2[n];
        }

        /// <summary>
        /// One-based counterpart of RemovePage; a closed engine or an out-of-range page is ignored.
        /// </summary>
        public void DeletePage(int page)
        {
            if (pdf == null || page < 1 || page > pdf.Pages.Count)
                return;

            pdf.Pages.RemoveAt(page - 1);
            pageTexts.Clear();
            cache.Clear();
            cacheEx.Clear();
        }

        /// <summary>
        /// Decides whether a one-based page is blank. With checkText, any text content in the
        /// page's text layer makes it non-blank without rendering. Otherwise the page is rendered
        /// with factor 1.1 and judged by IsImageBlankCommand; an invalid page or closed engine
        /// reports false.
        /// </summary>
        public bool IsWhitePage(int page, float perc, bool checkText)
        {
            if (pdf == null || page < 1 || page > pdf.Pages.Count)
                return false;

            PdfPage p = pdf.Pages[page - 1];

            if (checkText)
            {
                if (p.TextRegion != null)
                {
                    if (p.TextRegion.TextContent.Length > 0)
                    {
                        return false;
                    }
                }
            }

            using (var vintasoftImage = p.Render(1.1f))
            {
                IsImageBlankCommand command = new IsImageBlankCommand();
                // perc is a percentage and MaxNoiseLevel a fraction, so perc 2 becomes 0.02.
                command.MaxNoiseLevel = perc / 100f;
                command.ExecuteInPlace(vintasoftImage);
                return command.Result;
            }

        }

        /// <summary>
        /// Like IsWhitePage but always renders and returns every finding: hasText for a non-empty
        /// text layer, coverage as the measured noise level, and detected as the blank verdict for
        /// the perc threshold. An invalid page or closed engine returns a freshly constructed
        /// PageCoverage.
        /// </summary>
        public PageCoverage GetCoverage(int page, float perc)
        {
            PageCoverage res = new PageCoverage();

            if (pdf == null || page < 1 || page > pdf.Pages.Count)
                return res;

            PdfPage p = pdf.Pages[page - 1];

            if (p.TextRegion != null)
            {
                if (p.TextRegion.TextContent.Length > 0)
                {
                    res.hasText = true;
                }
            }

            using (var vintasoftImage = p.Render(1.1f))
            {
                IsImageBlankCommand command = new IsImageBlankCommand();
                command.MaxNoiseLevel = perc / 100f;
                command.ExecuteInPlace(vintasoftImage);
                // NoiseLevel is a fraction, turned into percent for the caller.
                res.coverage = command.NoiseLevel * 100;
                res.detected = command.Result;
            }
            return res;
        }

        /// <summary>
        /// Lists every page's size in millimeters, with rotation normalized the same way as
        /// GetPageRotation.
        /// </summary>
        public PageSize[] GetPageSizes()
        {
            List<PageSize> ps = new List<PageSize>();
            foreach (PdfPage p in pdf.Pages)
            {
                PageSize size = new PageSize();
                size.Size = p.Size;
                // Points to millimeters: 612 by 792 points becomes 215.9 by 279.4 mm.
                size.Size.Width *= 25.4f / 72f;
                size.Size.Height *= 25.4f / 72f;
                size.Rotation = p.Rotate;
                while (size.Rotation > 360)
                    size.Rotation -= 360;
                while (size.Rotation < 0)
                    size.Rotation += 360;
                ps.Add(size);
            }
            return ps.ToArray();
        }

        /// <summary>
        /// Finds the TrueType file for a family and style. On Windows the registry value names look
        /// like "Arial Bold Italic (TrueType)"; when the styled name is missing the plain family
        /// entry is tried, and a hit is joined to the Fonts folder with a backslash. An empty
        /// string means no file was found.
        /// </summary>
        string GetFontFile(string familyName, bool bold, bool italic)
        {
            using (RegistryKey fontsKey = Registry.LocalMachine.OpenSubKey(@"SOFTWARE\Microsoft\Windows NT\CurrentVersion\Fonts"))
            {

                string fontName = familyName;
                if (bold)
                    fontName += " Bold";
                if (italic)
                    fontName += " Italic";
                fontName += " (TrueType)";
                // Mono has no registry font list: fontconfig names the file that serves the family.
                if (fontsKey == null)
                {
                    // fc-match prints only the file path through the %{file} format; bold and
                    // italic are requested as pattern properties.
                    ProcessStartInfo psi = new ProcessStartInfo("fc-match", "-f %{file} \"" + familyName + (bold ? ":bold" : "") + (italic ? ":italic" : "") + "\"");
                    psi.UseShellExecute = false;
                    psi.RedirectStandardOutput = true;
                    using (Process p = Process.Start(psi))
                        return p.StandardOutput.ReadToEnd().Trim();
                }
                string fileName = fontsKey.GetValue(fontName, "").ToString();
                if (fileName.Length == 0)
                    fileName = fontsKey.GetValue(familyName + " (TrueType)", "").ToString();
                if (fileName.Length > 0)
                {
                    fileName = Environment.GetFolderPath(Environment.SpecialFolder.Fonts) + "\\" + fileName;
                }
                return fileName;

            }
        }

        /// <summary>
        /// Converts a top-left-origin rectangle to PDF bottom-left coordinates; with inch set,
        /// everything, page height included, is multiplied by 72. Example: page height 11, Y 1 and
        /// height 2 give a PDF Y of (11 - 1 - 2) * 72 = 576.
        /// </summary>
        RectangleF TransformRect(float pageHeight, RectangleF rect, bool inch)
        {
            float mul = inch ? 72 : 1;
            return new RectangleF(rect.X * mul, (pageHeight - rect.Y - rect.Height) * mul, rect.Width * mul, rect.Height * mul);
        }

        /// <summary>
        /// Same flip for a point: Y becomes pageHeight - Y, scaled by 72 for inches.
        /// </summary>
        PointF TransformPoint(float pageHeight, PointF point, bool inch)
        {
            float mul = inch ? 72 : 1;
            return new PointF(point.X * mul, (pageHeight - point.Y) * mul);
        }

        PointF TransformPoint(float pageHeight, float x, float y, bool inch)
        {
            float mul = inch ? 72 : 1;
            return new PointF(x * mul, (pageHeight - y) * mul);
        }

        /// <summary>
        /// Rotates point about center by angle degrees with the standard rotation matrix,
        /// counterclockwise when Y points up: (1, 0) about the origin by 90 gives about (0, 1).
        /// </summary>
        private static PointF Rotate(PointF point, PointF center, float angle)
        {
            angle = (float)((angle * Math.PI) / 180.0);
            float sinVal = (float)Math.Sin(angle);
            float cosVal = (float)Math.Cos(angle);
            float xCenter = point.X - center.X;
            float yCenter = point.Y - center.Y;
            return new PointF(cosVal * xCenter - sinVal * yCenter + center.X, sinVal * xCenter + cosVal * yCenter + center.Y);
        }

        /// <summary>
        /// Lists the types treated as two-dimensional; every other BarcodeType value counts as
        /// one-dimensional in GetBarcodes.
        /// </summary>
        static bool Is2DBarcode(BarcodeType type)
        {
            return type == BarcodeType.Composite
            || type == BarcodeType.PDF417
            || type == BarcodeType.PDF417_Truncated
            || type == BarcodeType.DataMatrix
            || type == BarcodeType.QR_Code
            || type == BarcodeType.MicroPDF417
            || type == BarcodeType.GS1_Composite
            || type == BarcodeType.MaxiCode
            || type == BarcodeType.Aztec;
        }

        /// <summary>
        /// Returns every BarcodeType value in the selected groups, sorted by name
        /// case-insensitively; with both flags false the array is empty.
        /// </summary>
        public static BarcodeType[] GetBarcodes(bool oneD, bool twoD)
        {
            List<BarcodeType> res = new List<BarcodeType>();
            foreach (BarcodeType type in Enum.GetValues(typeof(BarcodeType)))
            {
                bool is2d = Is2DBarcode(type);
                if ((is2d && twoD) || ((!is2d) && oneD))
                {
                    res.Add(type);
                }
            }
            res.Sort(BcComp);
            return res.ToArray();
        }

        /// <summary>
        /// Compares lowercased enum names, so Aztec sorts before DataMatrix.
        /// </summary>
        private static int BcComp(BarcodeType x, BarcodeType y)
        {
            return x.ToString().ToLower().CompareTo(y.ToString().ToLower());
        }

        /// <summary>
        /// Draws text or a barcode into a millimeter rectangle with top-left origin on a one-based
        /// page. A non-empty barcode name takes the barcode path and nothing else is drawn.
        /// Otherwise the text is split into lines, laid out in inches, aligned in the rectangle
        /// (horizontal 0 left, 1 center, 2 right; vertical 0 top, 1 middle, 2 bottom), rotated
        /// about its own center and drawn filled or outlined, with optional underline and
        /// strikeout.
        /// </summary>
        public void Stamp(int page, string text, string fontName, float fontSize,
            RectangleF rect, int horzAlignment, int vertAlignment, float rotation,
            System.Drawing.Color foreColor, bool outline, bool bold, bool italic,
            bool underline, bool strikeout, string barcode)
        {
            if (pdf == null || page < 1 || page > pdf.Pages.Count)
                return;

            // All layout below is in inches; points appear only when multiplying by 72 at drawing
            // time.
            rect.X /= 25.4f;
            rect.Y /= 25.4f;
            rect.Width /= 25.4f;
            rect.Height /= 25.4f;

            if (barcode.Length > 0)
            {
                BarcodeType bc = BarcodeType.None;
                // The name is matched case-insensitively against BarcodeType names; an unknown
                // name draws nothing and the method still returns.
                foreach (BarcodeType type in Enum.GetValues(typeof(BarcodeType)))
                {
                    if (type.ToString().ToLower() == barcode.ToLower())
                    {
                        bc = type;
                        break;
                    }
                }
                if (bc != BarcodeType.None)
                    DrawBarcode(page, bc, text, rect, rotation, foreColor);
                return;
            }

            PdfFont font = null;
            // A family without a file falls back to Arial; if that has none either, the stamp is
            // skipped without an error.
            string fileName = GetFontFile(fontName, bold, italic);

            if (fileName.Length == 0)
                fileName = GetFontFile("Arial", bold, italic);
                
            if (fileName.Length == 0)
                return;

            // A new font is created from the file on every call.
            font = pdf.FontManager.CreateSimpleFontFromTrueTypeFont(fileName);
    
            using (PdfGraphics g = pdf.Pages[page - 1].GetGraphics())
            {
                List<StampLine> lines = new List<StampLine>();
                string tx = text;
                // Lines break only at CR LF; a bare LF stays inside the line text.
                for (;;)
                {
                    int j = tx.IndexOf("\r\n");
                    if (j < 0)
                    {
                        lines.Add(new StampLine(tx, 0, 0, 0));
                        break;
                    }
                    lines.Add(new StampLine(tx.Substring(0, j), 0, 0, 0));
                    tx = tx.Substring(j + 2);
                }
                // Trailing empty lines are dropped; empty lines in the middle remain and take
                // vertical space.
                while (lines.Count > 0 && lines[lines.Count - 1].text.Length == 0)
                    lines.RemoveAt(lines.Count - 1);
                if (lines.Count == 0)
                    return;

                float totalw = 0;
                float totalh = 0;

                for (int i = 0; i < lines.Count; i++)
                {
                    float w = 0, h = 0;
                    string s1 = lines[i].text;
                    // An empty line is measured as "a" so it still gets a height.
                    if (s1.Length == 0)
                        s1 = "a";
                    g.MeasureString(s1, font, fontSize, out w, out h);
                    // Measurements come back in points and are kept in inches; w1 keeps the real
                    // width for underline and strikeout even after w is changed for alignment.
                    lines[i].w1 = lines[i].w = (w / 72);
                    lines[i].h = (h / 72);
                    if (totalh < lines[i].h)
                        totalh = lines[i].h;
                }

                // totalh is the tallest line and sets the pitch: the first baseline sits totalh
                // below the block top and each next one 1.25 * totalh lower. With totalh 0.2 and
                // three lines, dy is 0.2, 0.45 and 0.7, so y1, the block height, is 0.7; x1
                // becomes the widest line.
                float x1 = 0;
                float y1 = 0;
                for (int i = 0; i < lines.Count; i++)
                {
                    if (i == 0)
                    {
                        y1 += totalh;
                    }
                    else
                    {
                        y1 += totalh * 1.25f;
                    }
                    lines[i].dy = y1;
                    if (x1 < lines[i].w)
                        x1 = lines[i].w;
                }

                // Page height in inches, matching the layout units.
                float pageheight = pdf.Pages[page - 1].Size.Height / 72;

                float xx = rect.X;
                float yy = rect.Y;

                // Left alignment sets every line's w to the block width, so the centering offset
                // (w - x1) / 2 used when drawing becomes 0; centered lines are offset by half
                // their slack and right-aligned lines by all of it.
                if (horzAlignment == 0)
                {
                    foreach (StampLine line in lines)
                    {
                        line.w = x1;
                    }
                }
                if (horzAlignment == 1)
                {
                    // Center: e.g. rect X 1 and width 4 with a 2-inch block gives xx = 1 + 2 - 1 =
                    // 2.
                    xx = rect.X + rect.Width / 2 - x1 / 2;
                }
                if (horzAlignment == 2)
                {
                    xx = rect.Right - x1;
                }

                // Vertical alignment moves the block's top yy; top alignment keeps rect.Y.
                if (vertAlignment == 1)
                {
                    yy = rect.Y + rect.Height / 2 - y1 / 2;
                }
                if (vertAlignment == 2)
                {
                    yy = rect.Bottom - y1;
                }

                // The block's corners are rotated by -rotation about (0, pageheight) to measure
                // how far the rotated block extends.
                PointF p = new PointF(0, pageheight);
                PointF bp0 = Rotate(new PointF(xx, yy), p, -rotation);
                PointF bp1 = Rotate(new PointF(xx + x1, yy), p, -rotation);
                PointF bp2 = Rotate(new PointF(xx + x1, yy - y1), p, -rotation);
                PointF bp3 = Rotate(new PointF(xx, yy - y1), p, -rotation);


                float minx = Math.Min(bp0.X, bp1.X);
                float maxx = Math.Max(bp0.X, bp1.X);
                float miny = Math.Min(bp0.Y, bp1.Y);
                float maxy = Math.Max(bp0.Y, bp1.Y);

                minx = Math.Min(minx, bp2.X);
                maxx = Math.Max(maxx, bp2.X);
                miny = Math.Min(miny, bp2.Y);
                maxy = Math.Max(maxy, bp2.Y);

                minx = Math.Min(minx, bp3.X);
                maxx = Math.Max(maxx, bp3.X);
                miny = Math.Min(miny, bp3.Y);
                maxy = Math.Max(maxy, bp3.Y);

                // dox and doy are half of how much the rotated bounding box exceeds the block: a 2
                // by 0.5 inch block at 90 degrees spans 0.5 by 2, so dox = (0.5 - 2) / 2 = -0.75
                // and doy = 0.75. Blocks aligned to an edge move by these amounts; centered ones
                // do not.
                float dox = (maxx - minx - x1) / 2;
                float doy = (maxy - miny - y1) / 2;

                if (horzAlignment == 0)
                {
                    xx += dox;
                }
                if (horzAlignment == 2)
                {
                    xx -= dox;
                }

                if (vertAlignment == 0)
                {
                    yy += doy;
                }
                if (vertAlignment == 2)
                {
                    yy -= doy;
                }

                float rads = (float)((rotation * Math.PI) / 180.0);

                // The rotation is centered on the middle of the block in PDF points, and
                // MultiplyTransform applies it to every drawing call that follows on g.
                AffineMatrix am = new AffineMatrix();
                am.RotateAtPrepend(rotation, (xx + x1 / 2) * 72, (pageheight - yy - y1 / 2) * 72);
                g.MultiplyTransform(am);

                // Outline draws glyph outlines in the stroke text mode with no brush; otherwise
                // glyphs are filled with the fore color.
                if (outline)
                {
                    using (PdfPen pen = new PdfPen(foreColor))
                    {
                        g.SetTextRenderingMode(Vintasoft.Imaging.Pdf.Content.TextRenderingMode.Stroke);
                        g.SetPen(new PdfPen(foreColor));
                        for (int i = 0; i < lines.Count; i++)
                        {
                            if (horzAlignment == 2)
                            {
                                // Right-aligned lines start at xx shifted by the line's whole
                                // slack, others by half of it, which is zero for left alignment. Y
                                // is the line's baseline, dy below the block top, flipped to PDF
                                // coordinates.
                                g.DrawString(lines[i].text, font, fontSize, null, new PointF((xx -
                                    (lines[i].w - x1)) * 72,
                                (pageheight - yy - lines[i].dy) * 72));
                            }
                            else
                            {
                                g.DrawString(lines[i].text, font, fontSize, null, new PointF((xx - (lines[i].w - x1) / 2) * 72,
                                (pageheight - yy - lines[i].dy) * 72));
                            }
                        }
                    }
                }
                else
                {
                    for (int i = 0; i < lines.Count; i++)
                    {
                        if (horzAlignment == 2)
                        {
                            g.DrawString(lines[i].text, font, fontSize, new PdfBrush(foreColor), new PointF((xx - (lines[i].w - x1)) * 72,
                                (pageheight - yy - lines[i].dy) * 72));
                        }
                        else
                        {
                            g.DrawString(lines[i].text, font, fontSize, new PdfBrush(foreColor), new PointF((xx - (lines[i].w - x1) / 2) * 72,
                                (pageheight - yy - lines[i].dy) * 72));
                        }
                    }
                }

                // Underline and strikeout span the line's real width w1, inset by fontSize / 12
                // points at both ends, e.g. 1 point for a 12-point font, with a thickness of
                // fontSize / 24, 0.5 point there. Underline is offset totalh / 10 and strikeout 7
                // / 15 of the line's height from the baseline's PDF Y.
                if (underline || strikeout)
                {
                    if (outline)
                    {
                        // Outlined text gets these marks as stroked rectangles of that thickness.
                        using (PdfPen pen = new PdfPen(foreColor))
                        {
                            if (underline)
                            {
                                for (int i = 0; i < lines.Count; i++)
                                {
                                    if (horzAlignment == 2)
                                    {
                                        g.DrawRectangle(pen, new RectangleF((xx - (lines[i].w - x1)) * 72 +
                                           fontSize / 12,
                                          (pageheight - yy - lines[i].dy + totalh / 10) * 72,
                                           lines[i].w1 * 72 - fontSize / 6,
                                           fontSize / 24)
                                       );
                                    }
                                    else
                                    {
                                        g.DrawRectangle(pen, new RectangleF((xx - (lines[i].w - x1) / 2) * 72 +
                                            fontSize / 12,
                                            (pageheight - yy - lines[i].dy + totalh / 10) * 72,
                                            lines[i].w1 * 72 - fontSize / 6,
                                            fontSize / 24)
                                        );
                                    }
                                }
                            }
                            if (strikeout)
                            {
                                for (int i = 0; i < lines.Count; i++)
                                {
                                    if (horzAlignment == 2)
                                    {
                                        g.DrawRectangle(pen, new RectangleF(
                                            (xx - (lines[i].w - x1)) * 72 + fontSize / 12,
                                            (pageheight - yy - lines[i].dy + (7 * lines[i].h / 15)) * 72,
                                            lines[i].w1 * 72 - fontSize / 6,
                                            fontSize / 24)
                                        );
                                    }
                                    else
                                    {
                                        g.DrawRectangle(pen, new RectangleF(
                                            (xx - (lines[i].w - x1) / 2) * 72 + fontSize / 12,
                                            (pageheight - yy - lines[i].dy + (7 * lines[i].h / 15)) * 72,
                                            lines[i].w1 * 72 - fontSize / 6,
                                            fontSize / 24)
                                        );
                                    }
                                }
                            }
                        }
                    }
                    else
                    {
                        // Filled text gets plain lines drawn with a pen as wide as that thickness.
                        using (PdfPen pen = new PdfPen(foreColor, fontSize / 24))
                        {
                            if (underline)
                            {
                                for (int i = 0; i < lines.Count; i++)
                                {
                                    if (horzAlignment == 2)
                                    {
                                        g.DrawLine(pen, new PointF((xx - (lines[i].w - x1)) * 72 + fontSize / 12,
                                            (pageheight - yy - lines[i].dy + (totalh / 10)) * 72),
                                            new PointF((xx - (lines[i].w - x1)) * 72 + lines[i].w1 * 72 -
                                            fontSize / 12,
                                            (pageheight - yy - lines[i].dy + (totalh / 10)) * 72));
                                    }
                                    else
                                    {
                                        g.DrawLine(pen, new PointF((xx - (lines[i].w - x1) / 2) * 72 + fontSize / 12,
                                            (pageheight - yy - lines[i].dy + (totalh / 10)) * 72),
                                            new PointF((xx - (lines[i].w - x1) / 2) * 72 + lines[i].w1 * 72 -
                                            fontSize / 12,
                                            (pageheight - yy - lines[i].dy + (totalh / 10)) * 72));
                                    }
                                }
                            }
                            if (strikeout)
                            {
                                for (int i = 0; i < lines.Count; i++)
                                {
                                    if (horzAlignment == 2)
                                    {
                                        g.DrawLine(pen, new PointF(
                                            (xx - (lines[i].w - x1)) * 72 + fontSize / 12,
                                            (pageheight - yy - lines[i].dy + (7 * lines[i].h / 15)) * 72),
                                            new PointF(
                                            (xx - (lines[i].w - x1)) * 72 + lines[i].w1 * 72 - fontSize / 12,
                                            (pageheight - yy - lines[i].dy + (7 * lines[i].h / 15)) * 72));
                                    }
                                    else
                                    {
                                        g.DrawLine(pen, new PointF(
                                            (xx - (lines[i].w - x1) / 2) * 72 + fontSize / 12,
                                            (pageheight - yy - lines[i].dy + (7 * lines[i].h / 15)) * 72),
                                            new PointF(
                                            (xx - (lines[i].w - x1) / 2) * 72 + lines[i].w1 * 72 - fontSize / 12,
                                            (pageheight - yy - lines[i].dy + (7 * lines[i].h / 15)) * 72));
                                    }
                                }
                            }
                        }
                    }
                }
            }
        }
    }
}
