/*
 * Prints a PDF file to a named Windows printer through one of three paths chosen by PrintEngine.
 * The first is a hidden DevExpress PdfViewer form (PdfPrintForm). The second is a Vintasoft print
 * document subclass (MyPDFPrintDocument) that prints the file's images. The third is a
 * System.Drawing PrintDocument that renders each page to a bitmap on a separate STA thread.
 * PdfPrint.PrintDocument copies the input to the temp folder, resolves the requested paper tray
 * once, runs the chosen path against that copy and deletes the copy afterwards. Static settings
 * shared by all calls (TimeoutSec, MaxResolutionDPI) bound the bitmap path: how long the caller
 * waits, and how finely pages are rendered.
 */
using System;
using System.Linq;
using System.Text;
using System.Runtime.InteropServices;
using System.Runtime.CompilerServices;
using System.Security.Principal;
using System.IO;
using System.Windows.Forms;
using System.Diagnostics;
using System.Media;
using System.Drawing;
using System.Drawing.Printing;
using System.Threading;

using NETCommon.Shell;

namespace PrintServer.Core
{
    /// <summary>
    /// Selects which branch of PdfPrint.PrintDocument handles a job; any value other than the first
    /// two falls into the PrintAsImage branch.
    /// </summary>
    public enum PrintEngine
    {
        AdvancedPrinting = 0,
        DirectPrinting = 1,
        PrintAsImage = 2
    }

    /// <summary>
    /// auto lets each path choose landscape per page from the page's own width and height, while
    /// portrait and landscape force one orientation for the whole job.
    /// </summary>
    public enum PaperOrientation
    {
        auto = 0,
        portrait = 1,
        landscape = 2
    }

    /// <summary>
    /// How a page is sized on paper. The viewer path maps shrink to its default fit and the direct
    /// path maps it to best fit; only the bitmap path evaluates shrink per page.
    /// </summary>
    public enum PrintMode
    {
        fit = 0,
        actual = 1, // 實際大小
        scale = 2,
        shrink = 3 // 如有必要，縮小
    }

    /// <summary>
    /// Other starts at 1 and the rest follow in order, so Unknown is 2 and Offline is 7; inserting
    /// a member shifts every later value.
    /// </summary>
    public enum PrinterStatus
    {
        Other = 1,
        Unknown,
        Idle,
        Printing,
        Warmup,
        Stopped,
        Offline
    }

    public class PdfPrint
    {
        /// <summary>
        /// Seconds the caller waits for the PrintAsImage thread; zero or less makes the wait
        /// unbounded. The other two engines never consult it.
        /// </summary>
        static int timeout = 120;

        /// <summary>
        /// Per-axis upper bound on render resolution for the PrintAsImage path; a zero width or
        /// height leaves that axis at the printer's resolution.
        /// </summary>
        static System.Drawing.Size maxResolutionDPI = new System.Drawing.Size(0,0);
        static int maxMemoryMB = 0;

        /// <summary>
        /// Winspool call that copies the default printer name into buf and reports in size the
        /// character count including the terminating null; it returns nonzero on success.
        /// </summary>
        [DllImport("Winspool.drv")]
        static extern int GetDefaultPrinter(StringBuilder buf, ref int size);

        /// <summary>
        /// Synchronized locks on the PdfPrint type, so concurrent jobs run this log initialisation
        /// one at a time; PrintDocument calls it at the start of every job.
        /// </summary>
        [MethodImpl(MethodImplOptions.Synchronized)]
        public static void InitLicense()
        {
            Log2.Common.LogFileEx.Init("Debug_log2");
        }

        /// <summary>
        /// The wait loop fixes its tick count when it starts, so a change here only alters whether
        /// a running wait is bounded, since that loop re-reads the positive check on each pass.
        /// </summary>
        public static int TimeoutSec
        {
            get { return timeout; }
            set { timeout = value; }
        }

        public static System.Drawing.Size MaxResolutionDPI
        {
            get { return maxResolutionDPI; }
            set { maxResolutionDPI = value; }            
        }

        public static int MaxMemoryMB
        {
            get { return maxMemoryMB; }
            set { maxMemoryMB = value; }
        }

        /// <summary>
        /// Scaling rules for FitRect: fit the width, fit the height, or Fit, which tries width
        /// first and then height. Custom is not handled by FitRect and ends in its exception.
        /// </summary>
        enum ZoomType
        {
            Fit,
            FitWidth,
            FitHeight,
            Custom
        };

        /// <summary>
        /// Returns the largest rectangle at origin 0,0 with src's aspect ratio that fits within
        /// dst, using ZoomType.Fit and discarding the zoom percentages.
        /// </summary>
        static System.Drawing.Rectangle BestFitRect(RectangleF src, RectangleF dst)
        {
            double w;
            double h;
            return FitRect(src, dst, ZoomType.Fit, out w, out h);
        }

        /// <summary>
        /// Scales src to dst by one edge and returns the size at origin 0,0, with prc and prcY as
        /// the resulting horizontal and vertical percentages of src. Example: src 200x100 into dst
        /// 100x100 with Fit: FitWidth gives prc 50 and a 100x50 rectangle whose height fits, so
        /// that rectangle is returned.
        /// </summary>
        static System.Drawing.Rectangle FitRect(RectangleF src, RectangleF dst, ZoomType zt, out double prc, out double prcY)
        {
            if (zt == ZoomType.FitWidth)
            {
                // Percentage that stretches src's width to dst's width; the height follows at the
                // same percentage.
                prc = dst.Width * 100f / src.Width;
                System.Drawing.Rectangle result = new System.Drawing.Rectangle(0, 0, (int)dst.Width, (int)(src.Height * prc / 100.0));
                // When the scaled height overflows, 20 is taken off the width and the percentages
                // below are recomputed from that width; the height is left as is, and Fit then
                // moves on to FitHeight.
                if (result.Height > dst.Height) result.Width -= 20;
                prc = result.Width * 100/src.Width;
                prcY = result.Height * 100 / src.Height;
                    return result;
            }
            else if (zt == ZoomType.FitHeight)
            {
                // Mirror of the width case, with height as the driving edge.
                prc = dst.Height * 100f / src.Height;
                System.Drawing.Rectangle result = new System.Drawing.Rectangle(0, 0, (int)(src.Width * prc / 100.0), (int)dst.Height);
                if (result.Width > dst.Width) result.Height -= 20;
                prc = result.Width * 100 / src.Width;
                prcY = result.Height * 100 / src.Height;
                return result;
            }
            else if (zt == ZoomType.Fit)
            {
                // Second example: src 100x200 into dst 100x100. FitWidth yields height 200, which
                // is too tall, so FitHeight runs: prc 50 gives a 50x100 rectangle whose width
                // fits, and that is returned.
                System.Drawing.Rectangle rt = FitRect(src, dst, ZoomType.FitWidth, out prc, out prcY);
                if (rt.Height <= dst.Height) return rt;
                rt = FitRect(src, dst, ZoomType.FitHeight, out prc, out prcY);
                if (rt.Width <= dst.Width) return rt;
            }

            // Reached for Custom, or when neither edge-fit stays within dst.
            throw new InvalidOperationException();
        }

        /// <summary>
        /// Prints filePath on printerName and returns true on success. outError carries a message
        /// on failure, but can be empty even when false is returned: after a cancelled preview,
        /// after a viewer failure without a message, or after any exception outside the engine
        /// branches. scale is a percentage, and copies outside 1–249 leave the printer default. A
        /// tray is used only when paperSourceKind is non-negative and paperSourceName is non-empty.
        /// </summary>
        public static bool PrintDocument(string filePath, string printerName, PrintEngine engine, PaperOrientation orientation, int scale, PrintMode mode, bool preview, int copies, int paperSourceKind, string paperSourceName, out string outError)
        {
            InitLicense();

            // error collects the message from any branch, including from the PrintAsImage thread,
            // and is copied to outError just before returning.
            string error = "";
            outError = "";
            bool bresult = false;

            try
            {

                // Each engine works on a copy in the temp folder named after the input file, so
                // the engines never open the caller's file, and the copy is deleted in the finally
                // below.
                string tempPath = Path.GetTempPath();
                tempPath = Path.Combine(tempPath, Path.GetFileName(filePath));
                string docuName = Path.GetFileName(filePath);
                // The path is passed through FileName.GetUniquePath before copying; File.Copy then
                // overwrites whatever is at the resulting path.
                tempPath = FileName.GetUniquePath(tempPath);
                File.Copy(filePath, tempPath, true);
                try
                {
                    // The tray is resolved once against the target printer and shared by all three
                    // engines; null means the printer's own default tray.
                    System.Drawing.Printing.PaperSource paperSource = null;
                    try
                    {
                        System.Drawing.Printing.PrinterSettings ps = new System.Drawing.Printing.PrinterSettings();
                        ps.PrinterName = printerName;
                        if ((paperSourceKind >= 0) && (!string.IsNullOrEmpty(paperSourceName)))
                        {
                            // A tray matches when both its raw kind and its name (compared
                            // case-insensitively) equal the request. The loop does not stop at the
                            // first match, so the last matching tray wins.
                            foreach (System.Drawing.Printing.PaperSource x in ps.PaperSources)
                            {
                                if ((x.RawKind == paperSourceKind) && (StringComparer.InvariantCultureIgnoreCase.Compare(x.SourceName, paperSourceName) == 0)) paperSource = x;
                            }
                        }
                    }
                    catch
                    {
                        // Any failure while enumerating trays, such as an unknown printer name,
                        // just drops the tray request and printing continues.
                        paperSource = null;
                    }
                    if (engine == PrintEngine.AdvancedPrinting)
                    {
                        // The viewer form is created per job, torn down by Cleanup, and then
                        // disposed by the using block.
                        using (PdfPrintForm frm = new PdfPrintForm())
                        {
                            DevExpress.Pdf.PdfPrintPageOrientation pdfOrient = DevExpress.Pdf.PdfPrintPageOrientation.Auto;
                            DevExpress.Pdf.PdfPrintScaleMode pdfScaleMode = DevExpress.Pdf.PdfPrintScaleMode.Fit;
                            // Both switches keep the viewer defaults (Auto and Fit) for values
                            // they do not list, so PrintMode.shrink prints as fit here.
                            switch (orientation)
                            {
                                case PaperOrientation.auto:
                                    break;
                                case PaperOrientation.portrait:
                                    pdfOrient = DevExpress.Pdf.PdfPrintPageOrientation.Portrait;
                                    break;
                                case PaperOrientation.landscape:
                                    pdfOrient = DevExpress.Pdf.PdfPrintPageOrientation.Landscape;
                                    break;
                            }
                            switch (mode)
                            {
                                case PrintMode.fit:
                                    break;
                                case PrintMode.actual:
                                    pdfScaleMode = DevExpress.Pdf.PdfPrintScaleMode.ActualSize;
                                    break;
                                case PrintMode.scale:
                                    pdfScaleMode = DevExpress.Pdf.PdfPrintScaleMode.CustomScale;
                                    break;
                            }
                            // LoadDocument retries once on out-of-memory before giving up; on
                            // failure its LastError is prefixed here.
                            if (frm.LoadDocument(tempPath))
                            {
                                if (frm.PrintDocument(printerName, preview, copies, pdfOrient, pdfScaleMode, scale, paperSource))
                                {
                                    bresult = true;
                                }
                                else
                                {
                                    bresult = false;
                                    // An empty LastError means the user cancelled the preview
                                    // dialog, so the job returns false without a message.
                                    if (string.IsNullOrEmpty(frm.LastError))
                                        error = outError = "";
                                    else
                                        error = outError = "Failed to print document. " + frm.LastError;
                                }
                            }
                            else
                            {
                                outError = error = "Failed to open document. " + frm.LastError;
                                bresult = false;
                            }

                            // Runs on both success and failure, closing the document before the
                            // form is disposed.
                            frm.Cleanup();
                        }
                    }
                    else if (engine == PrintEngine.DirectPrinting)
                    {
                        try
                        {
                            // A fresh PrinterSettings for this branch; setting the tray on its
                            // DefaultPageSettings is wrapped separately so that a rejected tray
                            // does not abort the job.
                            System.Drawing.Printing.PrinterSettings pr = new System.Drawing.Printing.PrinterSettings();
                            pr.PrinterName = printerName;
                            try
                            {
                                if (paperSource != null) pr.DefaultPageSettings.PaperSource = paperSource;
                            }
                            catch { }                           
                            // Copies are applied only within 1–249 and cast to short; other counts
                            // keep the printer's default.
                            if (copies > 0 && copies < 250)
                            {
                                pr.Copies = (short)copies;
                            }

                            using (MyPDFPrintDocument pdf = new MyPDFPrintDocument())
                            {
                                // actual and scale both turn off the library's fitting, and scale
                                // then relies on MyPDFPrintDocument.DrawImage to resize each image
                                // by Scale percent. fit, shrink and any other value use best fit.
                                switch (mode)
                                {
                                    case PrintMode.actual:
                                        pdf.PrintScaleMode = Vintasoft.Imaging.Print.PrintScaleMode.None;
                                        break;
                                    case PrintMode.fit:
                                        pdf.PrintScaleMode = Vintasoft.Imaging.Print.PrintScaleMode.BestFit;
                                        break;
                                    case PrintMode.scale:
                                        pdf.PrintScaleMode = Vintasoft.Imaging.Print.PrintScaleMode.None;
                                        pdf.Scale = scale;
                                        break;
                                    default:
                                        pdf.PrintScaleMode = Vintasoft.Imaging.Print.PrintScaleMode.BestFit;
                                        break;
                                }

                                pdf.DocumentName = docuName;
                                pdf.Center = true;                                
                                pdf.AntiAliasing = true;

                                // StandardPrintController prints without a status dialog, so
                                // nothing appears on screen for this job.
                                pdf.PrintController = new System.Drawing.Printing.StandardPrintController();

				pdf.PrinterSettings = pr;
                                // The page settings are built from pr so they start from the
                                // chosen printer's defaults, and the tray is set again on this
                                // separate object.
                                pdf.DefaultPageSettings = new System.Drawing.Printing.PageSettings(pr);
                                if (paperSource != null)
                                {
                                    pdf.DefaultPageSettings.PaperSource = paperSource;
                                }
                                
                                // Margins are set to the printer's hard margins (in hundredths of
                                // an inch) on both sides, and with OriginAtMargins false, drawing
                                // coordinates start at the corner of the printable area.
                                int hx = (int)pdf.DefaultPageSettings.HardMarginX;
                                int hy = (int)pdf.DefaultPageSettings.HardMarginY;
                                pdf.DefaultPageSettings.Margins = new System.Drawing.Printing.Margins(hx, hx, hy, hy);
                                pdf.OriginAtMargins = false;

                                // auto is treated like portrait here and then corrected per page
                                // in QueryPageSettings below.
                                if (orientation == PaperOrientation.landscape)
                                {
                                    pdf.DefaultPageSettings.Landscape = true;
                                }
                                else
                                {
                                    pdf.DefaultPageSettings.Landscape = false;
                                }

                                // The images come from the temp copy. currentIndex is shared by
                                // both handlers, so QueryPageSettings sees the image about to be
                                // printed as long as it is raised before PrintImage for each page,
                                // just as PrintDocument raises QueryPageSettings before PrintPage.
                                Vintasoft.Imaging.ImageCollection images = new Vintasoft.Imaging.ImageCollection();
                                images.Add(tempPath);
                                try
                                { 
                                    int currentIndex = 0;
                                    pdf.QueryPageSettings += (x, y) =>
                                        {
                                            try
                                            {                                            
                                                if (orientation == PaperOrientation.auto)
                                                {
                                                    // For auto, a page prints landscape when its image
                                                    // is wider than it is tall; any lookup failure keeps
                                                    // the current setting.
                                                    y.PageSettings.Landscape = (images[currentIndex].Width > images[currentIndex].Height);
                                                }
                                            }
                                            catch { }
                                        };

                                    pdf.PrintImage += new EventHandler<Vintasoft.Imaging.Print.PrintImageEventArgs>((s, e) =>
                                    {
                                        try
                                        {                                            
                                            // Hands out images in order and stops once the index
                                            // reaches the count; an exception ends the job after
                                            // the current page instead of failing it.
                                            e.Image = images[currentIndex++];
                                            e.HasMoreImages = currentIndex < images.Count;
                                        }
                                        catch
                                        {
                                            e.HasMoreImages = false;
                                        }
                                    });


                                    // Print returns after the pages are spooled, so success here
                                    // means spooling finished, not that the printer completed the
                                    // job.
                                    pdf.Print();

                                    bresult = true;
                                }
                                finally
                                {
                                    // The images and the collection are disposed whether Print
                                    // succeeds or throws, and each step is guarded so that a
                                    // disposal error cannot replace the print result.
                                    try { images.ClearAndDisposeItems(); } catch { }
                                    try { images.Dispose(); } catch { }
                                }
                            }
                        }
                        catch (Exception ex)
                        {
                            // The message reaches outError through error; exceptions here never
                            // reach the outer catch, which would blank it.
                            error = ex.Message;
                            bresult = false;
                        }
                    }
                    else
                    {   // PrintAsImage
                        // The bitmap path runs on its own STA thread so the calling thread can
                        // enforce TimeoutSec; the thread writes bresult and error, which are read
                        // after the wait below.
                        Thread printThread = new Thread(() =>
                        {
                            try
                            {
                                // The document is opened from the temp copy, and both it and the
                                // PrintDocument are disposed when the thread finishes or fails.
                                using (Vintasoft.Imaging.Pdf.PdfDocument pdf = new Vintasoft.Imaging.Pdf.PdfDocument(tempPath, true))
                                {
                                    using (System.Drawing.Printing.PrintDocument pd = new PrintDocument())
                                    {
                                        pd.PrintController = new System.Drawing.Printing.StandardPrintController();

                                        PrinterSettings ps = new PrinterSettings();
                                        ps.PrinterName = printerName;
                                        try
                                        {
                                            if (paperSource != null) ps.DefaultPageSettings.PaperSource = paperSource;
                                        }
                                        catch { }
                                        // Only explicit portrait or landscape changes the
                                        // orientation; auto keeps the printer's default and
                                        // rotates the page images later instead.
                                        if (orientation == PaperOrientation.portrait)
                                        {
                                            ps.DefaultPageSettings.Landscape = false;
                                        }
                                        if (orientation == PaperOrientation.landscape)
                                        {
                                            ps.DefaultPageSettings.Landscape = true;
                                        }

                                        // Snapshot of the resolution cap, taken once per job for
                                        // the per-page checks.
                                        System.Drawing.Size maxRes = maxResolutionDPI;

                                        // The hard margins and resolution below are read after
                                        // PrinterSettings is assigned, so they describe the chosen
                                        // printer.
                                        pd.PrinterSettings = ps;
                                        int hx = (int)pd.DefaultPageSettings.HardMarginX;
                                        int hy = (int)pd.DefaultPageSettings.HardMarginY;

                                        pd.DefaultPageSettings.Margins = new System.Drawing.Printing.Margins(hx, hx, hy, hy);
                                        pd.OriginAtMargins = false;

                                        // crt is the 1-based number of the next page to print and
                                        // advances at the end of each PrintPage call; cnt is fixed
                                        // at the document's page count.
                                        int crt = 1;
                                        int cnt = pdf.Pages.Count;

                                        pd.DocumentName = docuName;

                                        int resX = pd.DefaultPageSettings.PrinterResolution.X;
                                        int resY = pd.DefaultPageSettings.PrinterResolution.Y;

                                        pd.PrintPage += new PrintPageEventHandler((object sender, PrintPageEventArgs e) => {

                                            Vintasoft.Imaging.Pdf.PdfRenderingSettings rs = new Vintasoft.Imaging.Pdf.PdfRenderingSettings();
                                            // Pixel units make the rectangles below device pixels,
                                            // computed from the Graphics DPI.
                                            e.Graphics.PageUnit = GraphicsUnit.Pixel;

                                            int xres = resX;
                                            int yres = resY;

                                            // A printer resolution that is not positive is
                                            // replaced by the Graphics DPI for that axis.
                                            if (!(xres > 0))
                                            {
                                                xres = (int)e.Graphics.DpiX;
                                            }
                                            if (!(yres > 0))
                                            {
                                                yres = (int)e.Graphics.DpiY;
                                            }

                                            // pm and sc are per-page copies, so shrink can resolve
                                            // differently for each page without changing mode or
                                            // scale for later pages.
                                            PrintMode pm = mode;
                                            int sc = scale;
                                            Vintasoft.Imaging.Pdf.Tree.PdfPage pdfpg = pdf.Pages[crt - 1];
                                            if (mode == PrintMode.shrink)
                                            {
                                                // The printable area is in hundredths of an inch,
                                                // and PDF page sizes are in points times UserUnit.
                                                // The check turns the page size into hundredths of
                                                // an inch (100 / 72 per point), as the shrink
                                                // percentage below does.
                                                if (pdfpg.Size.Width * pdfpg.UserUnit * 100f / 72f > e.PageSettings.PrintableArea.Width ||
                                                    pdfpg.Size.Height * pdfpg.UserUnit * 100f / 72f > e.PageSettings.PrintableArea.Height)
                                                {
                                                    // A page too large for the printable area switches
                                                    // to the scale drawing branch, which centres it in
                                                    // the margin bounds.
                                                    pm = PrintMode.scale;

                                                    // Example: a 595 x 842 point page with UserUnit 1 is
                                                    // about 826 x 1169 hundredths of an inch. In an 800
                                                    // x 1100 printable area it overflows, the two ratios
                                                    // are 0.968 and 0.941, and sc becomes 94.
                                                    sc = (int)(100f * Math.Min(e.PageSettings.PrintableArea.Width / (pdfpg.Size.Width * pdfpg.UserUnit * 100f / 72f),
                                                        e.PageSettings.PrintableArea.Height / (pdfpg.Size.Height * pdfpg.UserUnit * 100f / 72f)));
                                                }
                                                else
                                                {
                                                    // A page that fits is drawn at actual size from the
                                                    // top-left corner.
                                                    pm = PrintMode.actual;
                                                }
                                            }

                                            // Render zoom as a percentage: 100 unless the job's
                                            // mode is scale, in which case the caller's scale is
                                            // used.
                                            int zm = 100;
                                            if (mode == PrintMode.scale)
                                            {
                                                zm = sc;
                                            }

                                            // The cap lowers the render resolution on an axis only
                                            // when it is set and below the printer's value;
                                            // drawing then stretches the image back to size
                                            // through resRatioX and resRatioY.
                                            if (maxRes.Width > 0 && maxRes.Width < xres)
                                            {
                                                xres = maxResolutionDPI.Width;
                                            }
                                            if (maxRes.Height > 0 && maxRes.Height < yres)
                                            {
                                                yres = maxResolutionDPI.Height;
                                            }

                                            // Rendering at the printer resolution with zoom 1
                                            // gives an image whose pixel size matches the page's
                                            // size on paper at that resolution.
                                            rs.Resolution = new Vintasoft.Imaging.Resolution((float)xres, (float)yres);
                                            rs.Zoom = zm / 100f;

                                            using (Vintasoft.Imaging.VintasoftImage img = pdfpg.Render(rs, null, null))
                                            {
                                                float marginXun = e.PageSettings.HardMarginX;
                                                float marginYun = e.PageSettings.HardMarginY;
                                                int marginPixelsX = (int)(e.PageSettings.HardMarginX * e.Graphics.DpiX / 100f);
                                                int marginPixelsY = (int)(e.PageSettings.HardMarginY * e.Graphics.DpiY / 100f);

                                                // Printable size in device pixels: the paper bounds
                                                // (in hundredths of an inch) converted with the
                                                // Graphics DPI, less one hard margin on each side.
                                                // Example: a width of 850 at 600 dpi with a hard
                                                // margin of 25 gives 5100 - 300 = 4800.
                                                int ppx = (int)(e.PageSettings.Bounds.Width * e.Graphics.DpiX / 100f - 2 * marginXun * e.Graphics.DpiX / 100f);
                                                int ppy = (int)(e.PageSettings.Bounds.Height * e.Graphics.DpiY / 100f - 2 * marginYun * e.Graphics.DpiY / 100f);


                                                e.Graphics.PageUnit = GraphicsUnit.Pixel;


                                                // For auto, the page image is rotated by the
                                                // printer's LandscapeAngle whenever the flag
                                                // computed from the printable pixel area and the
                                                // flag from the image disagree; the sign of the
                                                // angle depends on isCPMLandscape.
                                                if (orientation == PaperOrientation.auto)
                                                {
                                                    bool isCPMLandscape = ppx < ppy;
                                                    bool docIsLandscape = img.Width < img.Height;
                                                    if (isCPMLandscape != docIsLandscape)
                                                    {
                                                        img.Rotate((isCPMLandscape ? ps.LandscapeAngle : -ps.LandscapeAngle));
                                                    }
                                                }

                                                // Ratio of device DPI to render resolution, which is
                                                // 1 when no cap applies. Example: a 600 dpi device
                                                // with a 300 dpi cap gives 2, so each rendered pixel
                                                // covers two device pixels and the page keeps its
                                                // size on paper.
                                                float resRatioX = e.Graphics.DpiX / xres;
                                                float resRatioY = e.Graphics.DpiY / yres;

                                                // actual and scale draw the image at its rendered
                                                // size converted to device pixels. For scale the
                                                // rectangle is then moved so it is centred within
                                                // the margin bounds, while actual stays at the
                                                // origin.
                                                if (pm == PrintMode.actual || pm == PrintMode.scale)
                                                {
                                                    RectangleF srcRect = new RectangleF(0, 0, img.Width, img.Height);

                                                    RectangleF dstRect = new RectangleF(0, 0, img.Width * resRatioX, img.Height * resRatioY);

                                                    System.Drawing.Rectangle bestFit = BestFitRect(srcRect, dstRect);

                                                    bestFit = new Rectangle((int)((dstRect.Width - bestFit.Width) / 2.0), (int)((dstRect.Height - bestFit.Height) / 2.0), bestFit.Width, bestFit.Height);

                                                    if (pm == PrintMode.scale)
                                                    {
                                                        // MarginBounds is in hundredths of an inch, so it is
                                                        // converted to device pixels before the leftover
                                                        // space is halved; an image larger than the area
                                                        // gets a negative offset and extends past both sides
                                                        // equally.
                                                        dstRect.Offset((e.MarginBounds.Width * e.Graphics.DpiX / 100f - dstRect.Width) / 2.0f , (e.MarginBounds.Height * e.Graphics.DpiY / 100f - dstRect.Height) / 2.0f);
                                                    }

                                                    img.Draw(e.Graphics, dstRect);
                                                }
                                                else if (pm == PrintMode.fit)
                                                {
                                                    // fit scales the device-size image into the
                                                    // printable pixel area, keeping the aspect ratio,
                                                    // and centres it using the offsets taken from
                                                    // BestFitRect.
                                                    RectangleF srcRect = new RectangleF(0, 0, img.Width * resRatioX, img.Height * resRatioY);
                                                    RectangleF dstRect = new RectangleF(0, 0, ppx, ppy);
                                                    
                                                    System.Drawing.Rectangle bestFit = BestFitRect(srcRect, dstRect);

                                                    bestFit = new Rectangle((int)((dstRect.Width - bestFit.Width) / 2.0), (int)((dstRect.Height - bestFit.Height) / 2.0), bestFit.Width, bestFit.Height);

                                                    img.Draw(e.Graphics, bestFit);
                                                }
                                            }

                                            // Advance to the next page; printing stops after page
                                            // cnt.
                                            crt++;
                                            e.HasMorePages = (crt <= cnt);
                                        });

                                        // ps is the object assigned to pd.PrinterSettings, so
                                        // setting Copies here, after the handler is attached but
                                        // before Print, still applies to this job.
                                        if (copies > 0 && copies < 250)
                                        {
                                            ps.Copies = (short)copies;
                                        }
                                        pd.Print();

                                        // Reached only after Print returns; an exception anywhere
                                        // in the thread leaves bresult false and puts its message
                                        // in error.
                                        bresult = true;
                                    }
                                }
                            }
                            catch (Exception ex)
                            {
                                error = ex.Message;
                                bresult = false;
                            }
                        });
                        printThread.SetApartmentState(ApartmentState.STA);
                        printThread.Start();
                        Thread.Sleep(100);

                        // Each pass sleeps 100 ms, so timeout * 10 passes approximate TimeoutSec
                        // seconds. Example: 120 gives 1200 ticks, and the check fires on pass
                        // 1201, about 120.2 seconds after start when the initial sleep is counted.
                        int to = timeout * 10;
                        while (printThread.IsAlive)
                        {
                            Thread.Sleep(100);
                            // With a timeout of zero or less, the loop waits for the thread
                            // however long it takes.
                            if (timeout > 0)
                            {
                                if (to-- <= 0)
                                {
                                    // On timeout the result is forced to failure and Abort is
                                    // called on the thread; any exception from Abort is ignored,
                                    // and the loop is left without waiting further.
                                    bresult = false;
                                    error = "Timeout";
                                    try
                                    {
                                        printThread.Abort();
                                    }
                                    catch { }
                                    break;
                                }
                            }
                        }
                    }

                    outError = error;

                    return bresult;
                }
                finally
                {
                    // The temp copy is removed on every exit from the inner block, including
                    // timeouts; the forced collections afterwards run the finalizers of objects
                    // the job left behind before the call returns.
                    FileName.SafeDeleteFile(tempPath);
                    try
                    {
                        try { GC.Collect(); } catch { }
                        try { GC.WaitForPendingFinalizers(); } catch { }
                        try { GC.Collect(); } catch { }
                    }
                    catch { }
                }
            }
            catch
            {
                // Failures before or outside the engine branches, such as copying the file, return
                // false with no message.
                outError = "";
                return false;
            }
        }

        /// <summary>
        /// Returns an empty string when there is no default printer, when the name does not fit in
        /// 256 characters, or when the call throws.
        /// </summary>
        public static string GetDefaultPrinterName()
        {
            try
            {
                int size = 256;
                StringBuilder x = new StringBuilder(size);
                if (GetDefaultPrinter(x, ref size) != 0)
                {
                    // size now counts the terminating null, so size - 1 is the name length.
                    // Example: a seven-character name reports 8, and Substring keeps 7.
                    return x.ToString().Substring(0, size - 1);
                }

                return  "";
            }
            catch
            {
                return "";
            }
        }
    }
    
    /// <summary>
    /// Vintasoft print document whose only change is to resize each drawn image by Scale percent
    /// around the centre of the rectangle the base class chose.
    /// </summary>
    public class MyPDFPrintDocument : Vintasoft.Imaging.Pdf.Print.PdfPrintDocument
    {
        /// <summary>
        /// A percentage; zero or less leaves drawing at the base class size. PdfPrint sets it only
        /// for PrintMode.scale.
        /// </summary>
        public int Scale = 0; //percentage,

        /// <summary>
        /// Example: destRect 800 x 1000 at 0,0 with Scale 50 becomes 400 x 500 moved to 200,250,
        /// keeping the same centre. Above 100 the rectangle grows past destRect and gets a negative
        /// offset.
        /// </summary>
        protected override void DrawImage(Vintasoft.Imaging.VintasoftImage image, Graphics graphics, RectangleF sourceRect, RectangleF destRect, float printerResolutionX, float printerResolutionY)
        {
            RectangleF dest = destRect;
            int scl = this.Scale;
            if (this.Scale > 0)
            {
                dest.Width *= (this.Scale / 100.0f);
                dest.Height *= (this.Scale / 100.0f);
                dest.X += (destRect.Width - dest.Width) / 2f;
                dest.Y += (destRect.Height - dest.Height) / 2f;
            }
            base.DrawImage(image, graphics, sourceRect, dest, printerResolutionX, printerResolutionY);
        }
    }

    public partial class PdfPrintForm : Form
    {
        /// <summary>
        /// PdfPrint never shows this form; it only calls LoadDocument, PrintDocument and Cleanup on
        /// it.
        /// </summary>
        public PdfPrintForm()
        {
            InitializeComponent();

            pdfViewer.DetachStreamAfterLoadComplete = false;                
            
            pdfViewer.DocumentChanged += (e,s)=>{ if (loaded){ }};
        }

        /// <summary>
        /// Set once OnLoad runs, which happens only when the form is first shown, so it stays false
        /// for a form that is never displayed.
        /// </summary>
        bool loaded = false;
        protected override void OnLoad(EventArgs e)
        {
            base.OnLoad(e);
            loaded = true;
        }

        /// <summary>
        /// One shared instance, created lazily on the first GetCurrent call and returned on later
        /// calls; PdfPrint itself creates a new form per job instead.
        /// </summary>
        static PdfPrintForm _current = null;
        public static PdfPrintForm GetCurrent()
        {
            if (_current == null)
            {
                _current = new PdfPrintForm();
            }
            return _current;
        }

        /// <summary>
        /// Message from the last failed load or print; PrintDocument clears it at its start, but a
        /// successful LoadDocument does not.
        /// </summary>
        public string LastError = "";

        /// <summary>
        /// Returns false instead of throwing. An OutOfMemoryException is retried once with second
        /// set, and only a second one is recorded; any other exception is recorded at once.
        /// </summary>
        public bool LoadDocument(string filePath, bool second = false)
        {
            try
            {
                pdfViewer.ShowPrintStatusDialog = false;
                pdfViewer.LoadDocument(filePath);

                return true;
            }
            catch (OutOfMemoryException ex)
            {
                if (second)
                {
                    LastError = NETCommon.Utils.GetExceptionMessage(ex);
                    return false;
                }
                else
                {
                    return this.LoadDocument(filePath, true);
                }
            }
            catch (Exception ex)
            {
                LastError = NETCommon.Utils.GetExceptionMessage(ex);
                return false;
            }
        }

        /// <summary>
        /// Prints the loaded document through the viewer. It returns false with LastError set on
        /// error, or false with an empty LastError when the preview dialog is cancelled. scale is
        /// used only with CustomScale, and copies outside 1–249 keep the printer default.
        /// </summary>
        public bool PrintDocument(string printerName, bool preview, int copies, DevExpress.Pdf.PdfPrintPageOrientation orientation = DevExpress.Pdf.PdfPrintPageOrientation.Auto, DevExpress.Pdf.PdfPrintScaleMode scaleMode = DevExpress.Pdf.PdfPrintScaleMode.Fit, float scale = 100, PaperSource paperSource = null)
        {
            try
            {
                LastError = "";
                PrinterSettings ps = new PrinterSettings();

                DevExpress.Pdf.PdfPrinterSettings prSet = new DevExpress.Pdf.PdfPrinterSettings(ps);

                // Without preview, the setup dialog is only initialised against the viewer and
                // prSet, then disposed without being shown.
                if (!preview)
                {
                    using (MyPageSetup setupForm = new MyPageSetup())
                    {
                        setupForm.Initialize(Path.GetFileName(pdfViewer.DocumentFilePath), pdfViewer, prSet);
                    }
                }

                // prSet was created from this same ps instance, so the printer name set below
                // applies to the settings passed to Print. DefaultPageSettings can hand out a new
                // copy on each read, so the tray is set again on each page's settings.
                ps.PrinterName = printerName;

                prSet.EnableLegacyPrinting = false;
                prSet.ScaleMode = scaleMode;
                if (scaleMode == DevExpress.Pdf.PdfPrintScaleMode.CustomScale)
                {
                    prSet.Scale = scale;
                }
                prSet.PageOrientation = orientation;

                if (copies > 0 && copies < 250)
                {
                    prSet.Settings.Copies = (short)copies;
                }

                if (paperSource != null)
                {
                    ps.DefaultPageSettings.PaperSource = paperSource;
                }

                pdfViewer.ShowPrintStatusDialog = false;

                pdfViewer.QueryPageSettings += (x, y) => {
                    if (paperSource != null)
                    {
                        y.PageSettings.PaperSource = paperSource;
                    }
                    // For Auto, each page prints landscape when its own page size is wider than
                    // tall, so a document with mixed page shapes switches per page.
                    if (orientation == DevExpress.Pdf.PdfPrintPageOrientation.Auto)
                    {
                        SizeF sizeF = y.PageSize;
                        y.PageSettings.Landscape = (sizeF.Width > sizeF.Height);
                    }
                };

                // With preview, the user sees the setup dialog for prSet; anything but OK cancels
                // with an empty LastError, which PdfPrint reports as no message.
                if (preview)
                {
                    using (MyPageSetup setupForm = new MyPageSetup())
                    {
                        setupForm.Initialize(Path.GetFileName(pdfViewer.DocumentFilePath), pdfViewer, prSet);

                        if (setupForm.ShowDialog() != DialogResult.OK)
                        {
                            LastError = "";
                            return false;
                        }
                    }
                }

                pdfViewer.Print(prSet);

                return true;
            }
            catch (Exception ex)
            {
                // The message is prefixed, then followed by the stack at this catch site, captured
                // with file and line information where available; this is not the exception's own
                // trace.
                LastError = "DXprint fail " + NETCommon.Utils.GetExceptionMessage(ex);
                StackTrace stackTrace = new StackTrace(true);
                LastError += "\r\n" + stackTrace.ToString();
                return false;
            }
        }        

        public void CloseDocument()
        {
            try
            {
                pdfViewer.CloseDocument();
            }
            catch { }
        }

        /// <summary>
        /// Each teardown step is guarded on its own, so a failure in one still lets the viewer be
        /// disposed and the form closed; PdfPrint calls this once per job before the form is
        /// disposed.
        /// </summary>
        public void Cleanup()
        {
            try
            {
                this.pdfViewer.CloseDocument();
            }
            catch { }

            try
            {
                Controls.Clear();
            }
            catch { }

            try
            {
                pdfViewer.Dispose();
            }
            catch { }

            try
            {
                Close();
            }
            catch { }

        }

    }

    /// <summary>
    /// Page-setup dialog for the viewer path: it opens centred on screen, takes a minimum size on
    /// load, and holds its custom scale editor to 10–400 percent.
    /// </summary>
    class MyPageSetup : DevExpress.XtraPdfViewer.Forms.PdfPageSetupDialog
    {
        public MyPageSetup()
        {
            this.StartPosition = FormStartPosition.CenterScreen;
        }

        protected void UpdateScale()
        {
        }

        protected override void OnLoad(EventArgs e)
        {
            base.OnLoad(e);

            // The size at load becomes the minimum, so the dialog can grow but cannot shrink below
            // its initial layout.
            this.MinimumSize = this.Size;
            // Searches the child controls recursively by the name teCustomScale; if no such
            // control exists or it is of another type, no limits are added.
            var found = this.Controls.Find("teCustomScale", true);

            if (found.Length > 0)
            {
                DevExpress.XtraPdfViewer.Native.PdfPrintScaleEdit pe = found[0] as DevExpress.XtraPdfViewer.Native.PdfPrintScaleEdit;
                if (pe != null)
                {
                    // While typed text is parsed, values below 10 become 10 and values above 400
                    // become 400, marked as handled. Example: typing 5 yields 10 and 500 yields
                    // 400; text that does not convert is left to the editor because the exception
                    // is swallowed.
                    pe.ParseEditValue += (x, y) =>
                    {
                        try
                        {
                            int val = Convert.ToInt32(y.Value);
                            
                            if (val < 10)
                            {
                                val = 10;
                                y.Value = val;
                                y.Handled = true;
                            }
                            else if (val > 400)
                            {
                                val = 400;
                                y.Value = val;
                                y.Handled = true;
                            }
                        }
                        catch { }
                    };
                    // A change to a value outside 10–400 is cancelled and the old value kept, and
                    // DoValidate is then called on every attempt, whether accepted or not.
                    pe.EditValueChanging += (x, y) =>
                    {
                        try
                        {
                            int val = Convert.ToInt32(y.NewValue);

                            if (val < 10 || val > 400)
                            {
                                y.NewValue = y.OldValue;
                                y.Cancel = true;
                            }

                            pe.DoValidate(DevExpress.XtraEditors.PopupCloseMode.Normal);
                        }
                        catch { }
                    };
                }
            }
        }
    }
    
}
