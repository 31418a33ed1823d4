// Stands in for the Vintasoft imaging SDK: printing images through System.Drawing.Printing. An
// image of a PDF page is rendered again at the printer's resolution (at most 300 dpi).
using System;
using System.Drawing;
using System.Drawing.Printing;
using Vintasoft.Imaging.Print;

namespace Vintasoft.Imaging.Print
{
    public enum PrintScaleMode
    {
        None,
        BestFit,
    }

    public class PrintImageEventArgs : EventArgs
    {
        public VintasoftImage Image { get; set; }
        public bool HasMoreImages { get; set; }
    }
}

namespace Vintasoft.Imaging.Pdf.Print
{
    /// <summary>Asks PrintImage for each page's image and draws it inside the margins.</summary>
    public class PdfPrintDocument : PrintDocument
    {
        public PrintScaleMode PrintScaleMode { get; set; } = PrintScaleMode.BestFit;
        public bool Center { get; set; }
        public bool AntiAliasing { get; set; }

        public event EventHandler<PrintImageEventArgs> PrintImage;

        protected override void OnPrintPage(PrintPageEventArgs e)
        {
            base.OnPrintPage(e);
            PrintImageEventArgs args = new PrintImageEventArgs();
            if (PrintImage != null)
                PrintImage(this, args);
            e.HasMorePages = args.HasMoreImages;
            VintasoftImage image = args.Image;
            if (image == null)
                return;
            Graphics g = e.Graphics;
            float dpiX = e.PageSettings.PrinterResolution.X > 0 ? e.PageSettings.PrinterResolution.X : g.DpiX;
            float dpiY = e.PageSettings.PrinterResolution.Y > 0 ? e.PageSettings.PrinterResolution.Y : g.DpiY;
            RectangleF area = OriginAtMargins ? new RectangleF(0, 0, e.MarginBounds.Width, e.MarginBounds.Height) : (RectangleF)e.MarginBounds;
            float w = image.Width * 100f / (image.Resolution.Horizontal > 0 ? image.Resolution.Horizontal : 96);
            float h = image.Height * 100f / (image.Resolution.Vertical > 0 ? image.Resolution.Vertical : 96);
            if (PrintScaleMode == PrintScaleMode.BestFit)
            {
                float f = Math.Min(area.Width / w, area.Height / h);
                w *= f;
                h *= f;
            }
            RectangleF dest = new RectangleF(area.X, area.Y, w, h);
            if (Center)
                dest.Offset((area.Width - w) / 2, (area.Height - h) / 2);
            g.SmoothingMode = AntiAliasing ? System.Drawing.Drawing2D.SmoothingMode.AntiAlias : System.Drawing.Drawing2D.SmoothingMode.None;
            g.InterpolationMode = AntiAliasing ? System.Drawing.Drawing2D.InterpolationMode.HighQualityBicubic : System.Drawing.Drawing2D.InterpolationMode.Default;
            if (image.Page != null)
            {
                float r = Math.Min(300, Math.Max(dpiX, dpiY));
                using (VintasoftImage sharp = new VintasoftImage(image.Page.RenderBitmap(r, r), new Resolution(r, r)))
                    DrawImage(sharp, g, new RectangleF(0, 0, sharp.Width, sharp.Height), dest, dpiX, dpiY);
            }
            else
                DrawImage(image, g, new RectangleF(0, 0, image.Width, image.Height), dest, dpiX, dpiY);
        }

        /// <summary>Draws sourceRect of the image (pixels) into destRect (page units, 1/100 inch).</summary>
        protected virtual void DrawImage(VintasoftImage image, Graphics graphics, RectangleF sourceRect, RectangleF destRect, float printerResolutionX, float printerResolutionY)
        {
            graphics.DrawImage(image.Bitmap, destRect, sourceRect, GraphicsUnit.Pixel);
        }
    }
}
