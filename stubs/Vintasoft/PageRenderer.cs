// Stands in for the Vintasoft imaging SDK: renders PDF pages to bitmaps through PDFium
// (Docnet.Core). Where PDFium cannot be loaded, the load error reaches the caller.
using System;
using System.Drawing;
using System.Drawing.Imaging;
using System.Runtime.InteropServices;
using Docnet.Core;
using Docnet.Core.Models;

namespace Vintasoft.Imaging
{
    internal static class PageRenderer
    {
        static readonly object sync = new object();
        static bool preloaded = false;

        [DllImport("libdl.so.2")]
        static extern IntPtr dlopen(string fileName, int flags);

        /// <summary>
        /// Loads libpdfium.so from the folder the assemblies were built into, so that PDFium is
        /// found by its name even when the assemblies run from a shadow copy (test runners).
        /// </summary>
        static void Preload()
        {
            preloaded = true;
            if (Environment.OSVersion.Platform != PlatformID.Unix)
                return;
            string[] folders = { System.IO.Path.GetDirectoryName(new Uri(typeof(DocLib).Assembly.CodeBase).LocalPath), AppDomain.CurrentDomain.BaseDirectory };
            foreach (string folder in folders)
            {
                string lib = System.IO.Path.Combine(folder ?? "", "libpdfium.so");
                if (System.IO.File.Exists(lib))
                {
                    try
                    {
                        if (dlopen(lib, 0x102) != IntPtr.Zero)
                            return;
                    }
                    catch (DllNotFoundException)
                    {
                        return;
                    }
                }
            }
        }

        /// <summary>
        /// The page as shown (its Rotate applied) at the given resolution, on white. displaySize is
        /// the shown size in points.
        /// </summary>
        internal static Bitmap Render(byte[] pdf, int pageIndex, SizeF displaySize, float dpiX, float dpiY)
        {
            int w = Math.Max(1, (int)Math.Round(displaySize.Width * dpiX / 72));
            int h = Math.Max(1, (int)Math.Round(displaySize.Height * dpiY / 72));
            Bitmap result = new Bitmap(w, h, System.Drawing.Imaging.PixelFormat.Format32bppArgb);
            result.SetResolution(dpiX, dpiY);
            using (Graphics g = Graphics.FromImage(result))
            {
                g.Clear(Color.White);
                using (Bitmap page = RenderRaw(pdf, pageIndex, w, h))
                    g.DrawImage(page, new Rectangle(0, 0, w, h));
            }
            return result;
        }

        static Bitmap RenderRaw(byte[] pdf, int pageIndex, int w, int h)
        {
            lock (sync)
            {
                if (!preloaded)
                    Preload();
                // Docnet takes the smaller side first and fits the page, either way round, into the two.
                using (var reader = DocLib.Instance.GetDocReader(pdf, new PageDimensions(Math.Min(w, h), Math.Max(w, h))))
                using (var page = reader.GetPageReader(pageIndex))
                {
                    int pw = page.GetPageWidth();
                    int ph = page.GetPageHeight();
                    byte[] bgra = page.GetImage();
                    Bitmap b = new Bitmap(pw, ph, System.Drawing.Imaging.PixelFormat.Format32bppArgb);
                    var data = b.LockBits(new Rectangle(0, 0, pw, ph), ImageLockMode.WriteOnly, System.Drawing.Imaging.PixelFormat.Format32bppArgb);
                    for (int y = 0; y < ph; y++)
                        Marshal.Copy(bgra, y * pw * 4, data.Scan0 + y * data.Stride, pw * 4);
                    b.UnlockBits(data);
                    return b;
                }
            }
        }
    }
}
