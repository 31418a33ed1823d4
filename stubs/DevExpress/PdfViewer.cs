// Stands in for the DevExpress PDF viewer: a control that holds a loaded PDF file and prints it
// through System.Drawing.Printing, each page rendered by the Vintasoft stand-in (PDFium).
using System;
using System.Drawing;
using System.Drawing.Printing;
using System.IO;
using System.Windows.Forms;
using Vintasoft.Imaging;
using Vintasoft.Imaging.Pdf;

namespace DevExpress.Pdf
{
    public enum PdfPrintPageOrientation
    {
        Auto,
        Portrait,
        Landscape
    }

    public enum PdfPrintScaleMode
    {
        Fit,
        ActualSize,
        CustomScale
    }

    public class PdfPrinterSettings
    {
        public PdfPrinterSettings(PrinterSettings settings)
        {
            Settings = settings;
            Scale = 100;
        }

        public PrinterSettings Settings { get; private set; }
        public bool EnableLegacyPrinting { get; set; }
        public PdfPrintScaleMode ScaleMode { get; set; }
        /// <summary>Percent, used when ScaleMode is CustomScale.</summary>
        public float Scale { get; set; }
        public PdfPrintPageOrientation PageOrientation { get; set; }
    }
}

namespace DevExpress.XtraPdfViewer
{
    using DevExpress.Pdf;

    /// <summary>Raised before each page is printed; PageSize is the page as shown, in points.</summary>
    public class PdfQueryPageSettingsEventArgs : QueryPageSettingsEventArgs
    {
        public PdfQueryPageSettingsEventArgs(PageSettings pageSettings, SizeF pageSize) : base(pageSettings)
        {
            PageSize = pageSize;
        }

        public SizeF PageSize { get; private set; }
    }

    public class PdfViewer : Control
    {
        /// <summary>
        /// Nothing in this stub reads this flag. In DevExpress, setting it makes the viewer release
        /// the source stream once loading completes.
        /// </summary>
        public bool DetachStreamAfterLoadComplete { get; set; }
        public bool ShowPrintStatusDialog { get; set; }
        public string DocumentFilePath { get; private set; }

        public event EventHandler DocumentChanged;
        public event EventHandler<PdfQueryPageSettingsEventArgs> QueryPageSettings;

        /// <summary>Checks that the file opens as a PDF and keeps its path.</summary>
        public void LoadDocument(string filePath)
        {
            // The file is only opened to check it; nothing is drawn in the control, unlike the
            // DevExpress viewer, which displays the loaded document's pages.
            using (new PdfDocument(filePath, true)) { }
            DocumentFilePath = filePath;
            if (DocumentChanged != null)
                DocumentChanged(this, EventArgs.Empty);
        }

        public void CloseDocument()
        {
            DocumentFilePath = null;
            if (DocumentChanged != null)
                DocumentChanged(this, EventArgs.Empty);
        }

        /// <summary>
        /// Prints every page on settings.Settings: fitted into the printable area, at its own size,
        /// or at settings.Scale percent, centred.
        /// </summary>
        public void Print(PdfPrinterSettings settings)
        {
            if (DocumentFilePath == null)
                throw new InvalidOperationException("No document is loaded.");
            using (PdfDocument doc = new PdfDocument(DocumentFilePath, true))
            using (PrintDocument pd = new PrintDocument())
            {
                int page = 0;
                pd.PrinterSettings = settings.Settings;
                pd.DocumentName = Path.GetFileName(DocumentFilePath);
                if (!ShowPrintStatusDialog)
                    pd.PrintController = new StandardPrintController();
                pd.QueryPageSettings += (s, e) =>
                {
                    Vintasoft.Imaging.Pdf.Tree.PdfPage p = doc.Pages[page];
                    SizeF size = p.Rotate % 180 == 0 ? p.Size : new SizeF(p.Size.Height, p.Size.Width);
                    if (settings.PageOrientation != PdfPrintPageOrientation.Auto)
                        e.PageSettings.Landscape = settings.PageOrientation == PdfPrintPageOrientation.Landscape;
                    if (QueryPageSettings != null)
                        QueryPageSettings(this, new PdfQueryPageSettingsEventArgs(e.PageSettings, size));
                };
                pd.PrintPage += (s, e) =>
                {
                    float dpi = Math.Min(300, Math.Max(96, e.Graphics.DpiX));
                    PdfRenderingSettings rs = new PdfRenderingSettings { Resolution = new Resolution(dpi, dpi) };
                    using (VintasoftImage img = doc.Pages[page].Render(rs, null, null))
                    {
                        RectangleF area = new RectangleF(0, 0, e.PageSettings.PrintableArea.Width, e.PageSettings.PrintableArea.Height);
                        float w = img.Width * 100f / dpi, h = img.Height * 100f / dpi;
                        float f = 1;
                        if (settings.ScaleMode == PdfPrintScaleMode.Fit)
                            f = Math.Min(area.Width / w, area.Height / h);
                        else if (settings.ScaleMode == PdfPrintScaleMode.CustomScale)
                            f = settings.Scale / 100f;
                        w *= f;
                        h *= f;
                        img.Draw(e.Graphics, new RectangleF((area.Width - w) / 2, (area.Height - h) / 2, w, h));
                    }
                    e.HasMorePages = ++page < doc.Pages.Count;
                };
                pd.Print();
            }
        }
    }
}

namespace DevExpress.XtraEditors
{
    public enum PopupCloseMode
    {
        Normal,
        Cancel
    }
}

namespace DevExpress.XtraPdfViewer.Native
{
    public class ParseEditValueEventArgs : EventArgs
    {
        public object Value { get; set; }
        public bool Handled { get; set; }
    }

    public class EditValueChangingEventArgs : System.ComponentModel.CancelEventArgs
    {
        public object OldValue { get; set; }
        public object NewValue { get; set; }
    }

    /// <summary>The percent box of the page setup dialog.</summary>
    public class PdfPrintScaleEdit : TextBox
    {
        string value = "100";

        public event EventHandler<ParseEditValueEventArgs> ParseEditValue;
        public event EventHandler<EditValueChangingEventArgs> EditValueChanging;

        public PdfPrintScaleEdit()
        {
            Text = value;
        }

        protected override void OnTextChanged(EventArgs e)
        {
            if (Text != value)
            {
                EditValueChangingEventArgs args = new EditValueChangingEventArgs { OldValue = value, NewValue = Text };
                if (EditValueChanging != null)
                    EditValueChanging(this, args);
                value = args.Cancel ? value : Convert.ToString(args.NewValue);
                if (Text != value)
                    Text = value;
            }
            base.OnTextChanged(e);
        }

        /// <summary>Lets ParseEditValue correct the typed value.</summary>
        public void DoValidate(DevExpress.XtraEditors.PopupCloseMode mode)
        {
            ParseEditValueEventArgs args = new ParseEditValueEventArgs { Value = Text };
            if (ParseEditValue != null)
                ParseEditValue(this, args);
            if (args.Handled)
                Text = Convert.ToString(args.Value);
        }
    }
}

namespace DevExpress.XtraPdfViewer.Forms
{
    using DevExpress.Pdf;
    using DevExpress.XtraPdfViewer.Native;

    /// <summary>Asks for the print scale before printing; OK prints at the percent entered.</summary>
    public class PdfPageSetupDialog : Form
    {
        readonly PdfPrintScaleEdit teCustomScale = new PdfPrintScaleEdit { Name = "teCustomScale", Location = new Point(12, 12), Width = 80 };
        PdfPrinterSettings settings;

        /// <summary>
        /// This dialog offers only the scale box. The DevExpress page setup dialog also offers
        /// printer, page range and orientation choices.
        /// </summary>
        public PdfPageSetupDialog()
        {
            Button ok = new Button { Text = "Print", DialogResult = DialogResult.OK, Location = new Point(12, 44) };
            Button cancel = new Button { Text = "Cancel", DialogResult = DialogResult.Cancel, Location = new Point(93, 44) };
            Controls.AddRange(new Control[] { teCustomScale, ok, cancel });
            AcceptButton = ok;
            CancelButton = cancel;
            ClientSize = new Size(180, 80);
            FormBorderStyle = FormBorderStyle.FixedDialog;
        }

        public void Initialize(string documentName, PdfViewer viewer, PdfPrinterSettings printerSettings)
        {
            settings = printerSettings;
            Text = documentName;
            teCustomScale.Text = printerSettings.Scale.ToString();
        }

        protected override void OnClosed(EventArgs e)
        {
            float scale;
            teCustomScale.DoValidate(DevExpress.XtraEditors.PopupCloseMode.Normal);
            if (DialogResult == DialogResult.OK && settings != null && float.TryParse(teCustomScale.Text, out scale) && scale != settings.Scale)
            {
                settings.ScaleMode = PdfPrintScaleMode.CustomScale;
                settings.Scale = scale;
            }
            base.OnClosed(e);
        }
    }
}

namespace DevExpress.LookAndFeel
{
    public class UserLookAndFeel
    {
        /// <summary>
        /// Stored but never applied here. In DevExpress, setting the skin name changes the look of
        /// the application's controls.
        /// </summary>
        public string SkinName { get; set; }
    }

    public class DefaultLookAndFeel : System.ComponentModel.Component
    {
        public DefaultLookAndFeel(System.ComponentModel.IContainer container)
        {
            container.Add(this);
            LookAndFeel = new UserLookAndFeel();
        }

        public UserLookAndFeel LookAndFeel { get; private set; }
    }
}
