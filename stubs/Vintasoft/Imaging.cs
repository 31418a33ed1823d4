// Stands in for the Vintasoft imaging SDK: images, resolutions and image collections, kept as
// System.Drawing bitmaps (PDF pages are rendered through PageRenderer).
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Drawing.Drawing2D;
using System.Drawing.Imaging;
using System.IO;
using System.Linq;

namespace Vintasoft.Imaging
{
    public struct Resolution
    {
        public static readonly Resolution Empty = new Resolution(0, 0);

        public Resolution(float horizontal, float vertical)
        {
            Horizontal = horizontal;
            Vertical = vertical;
        }

        public float Horizontal { get; set; }
        public float Vertical { get; set; }
    }

    public enum PixelFormat
    {
        Undefined,
        BlackWhite,
        Indexed1,
        Indexed4,
        Indexed8,
        Gray8,
        Bgr24,
    }

    public enum ImageRotateFlipType
    {
        RotateNoneFlipNone,
        Rotate90FlipNone,
        Rotate180FlipNone,
        Rotate270FlipNone,
    }

    /// <summary>A bitmap with its resolution; a page image may be rendered on first use.</summary>
    public class VintasoftImage : IDisposable
    {
        Bitmap bitmap;
        Func<Bitmap> source;

        public VintasoftImage(Bitmap bitmap, Resolution resolution)
        {
            this.bitmap = bitmap;
            Resolution = resolution;
        }

        internal VintasoftImage(Func<Bitmap> source, Resolution resolution)
        {
            this.source = source;
            Resolution = resolution;
        }

        internal Bitmap Bitmap
        {
            get
            {
                if (bitmap == null && source != null)
                    bitmap = source();
                return bitmap;
            }
        }

        /// <summary>The PDF page the image shows, when it comes from one.</summary>
        internal Pdf.Tree.PdfPage Page { get; set; }

        public Resolution Resolution { get; set; }
        public int Width { get { return Bitmap.Width; } }
        public int Height { get { return Bitmap.Height; } }

        /// <summary>A copy; Mono's copy leaves out the resolution, which is set again.</summary>
        public Bitmap GetAsBitmap()
        {
            Bitmap copy = new Bitmap(Bitmap);
            copy.SetResolution(Bitmap.HorizontalResolution, Bitmap.VerticalResolution);
            return copy;
        }

        public void Invert()
        {
            Bitmap b = Bitmap;
            var data = b.LockBits(new Rectangle(0, 0, b.Width, b.Height), ImageLockMode.ReadWrite, System.Drawing.Imaging.PixelFormat.Format32bppArgb);
            byte[] px = new byte[data.Stride * data.Height];
            System.Runtime.InteropServices.Marshal.Copy(data.Scan0, px, 0, px.Length);
            for (int i = 0; i < px.Length; i += 4)
            {
                px[i] = (byte)(255 - px[i]);
                px[i + 1] = (byte)(255 - px[i + 1]);
                px[i + 2] = (byte)(255 - px[i + 2]);
            }
            System.Runtime.InteropServices.Marshal.Copy(px, 0, data.Scan0, px.Length);
            b.UnlockBits(data);
        }

        public void Rotate(int degrees)
        {
            Bitmap b = Bitmap;
            switch (((degrees % 360) + 360) % 360)
            {
                case 90: b.RotateFlip(RotateFlipType.Rotate90FlipNone); break;
                case 180: b.RotateFlip(RotateFlipType.Rotate180FlipNone); break;
                case 270: b.RotateFlip(RotateFlipType.Rotate270FlipNone); break;
            }
        }

        public void Draw(Graphics g, RectangleF destRect)
        {
            g.DrawImage(Bitmap, destRect);
        }

        public void Draw(Graphics g, Rectangle destRect)
        {
            g.DrawImage(Bitmap, destRect);
        }

        internal void Replace(Bitmap b)
        {
            if (bitmap != null && bitmap != b)
                bitmap.Dispose();
            bitmap = b;
        }

        public void Dispose()
        {
            if (bitmap != null)
                bitmap.Dispose();
            bitmap = null;
            source = null;
        }
    }

    /// <summary>Images of files and streams: every page of a PDF, or the frames of an image file.</summary>
    public class ImageCollection : List<VintasoftImage>, IDisposable
    {
        public event EventHandler Changed;

        public void Add(string fileName)
        {
            using (FileStream fs = File.OpenRead(fileName))
                Add(fs);
        }

        public void Add(Stream stream)
        {
            MemoryStream ms = new MemoryStream();
            stream.Position = 0;
            stream.CopyTo(ms);
            byte[] data = ms.ToArray();
            if (data.Length > 4 && data[0] == '%' && data[1] == 'P' && data[2] == 'D' && data[3] == 'F')
            {
                var doc = new Pdf.PdfDocument(new MemoryStream(data));
                foreach (Pdf.Tree.PdfPage page in doc.Pages)
                {
                    Pdf.Tree.PdfPage p = page;
                    base.Add(new VintasoftImage(() => p.RenderBitmap(96, 96), new Resolution(96, 96)) { Page = p });
                }
            }
            else
            {
                Bitmap b = new Bitmap(new MemoryStream(data));
                base.Add(new VintasoftImage(b, new Resolution(b.HorizontalResolution, b.VerticalResolution)));
            }
            if (Changed != null)
                Changed(this, EventArgs.Empty);
        }

        public void ClearAndDisposeItems()
        {
            foreach (VintasoftImage image in this)
                image.Dispose();
            Clear();
            if (Changed != null)
                Changed(this, EventArgs.Empty);
        }

        public void Dispose()
        {
            ClearAndDisposeItems();
        }
    }

    /// <summary>A 2D affine transform, kept as a System.Drawing matrix.</summary>
    public class AffineMatrix
    {
        internal readonly Matrix Matrix = new Matrix();

        public void RotateAtPrepend(double angle, double centerX, double centerY)
        {
            Matrix.RotateAt((float)angle, new PointF((float)centerX, (float)centerY), MatrixOrder.Prepend);
        }
    }

    public class RegionOfInterest
    {
        public RegionOfInterest(Rectangle rect)
        {
            Rectangle = rect;
        }

        public Rectangle Rectangle { get; private set; }
    }

    public struct PaddingF
    {
        public PaddingF(float all)
        {
            Left = Top = Right = Bottom = all;
        }

        public PaddingF(float left, float top, float right, float bottom)
        {
            Left = left;
            Top = top;
            Right = right;
            Bottom = bottom;
        }

        public float Left { get; set; }
        public float Top { get; set; }
        public float Right { get; set; }
        public float Bottom { get; set; }
    }

    public class ImageChangedEventArgs : EventArgs
    {
        public ImageChangedEventArgs(VintasoftImage oldImage, VintasoftImage newImage)
        {
            OldImage = oldImage;
            NewImage = newImage;
        }

        public VintasoftImage OldImage { get; private set; }
        public VintasoftImage NewImage { get; private set; }
    }

    public class PropertyChangedEventArgs<T> : EventArgs
    {
        public PropertyChangedEventArgs(T oldValue, T newValue)
        {
            OldValue = oldValue;
            NewValue = newValue;
        }

        public T OldValue { get; private set; }
        public T NewValue { get; private set; }
    }

    public delegate void PropertyChangedEventHandler<T>(object sender, PropertyChangedEventArgs<T> e);
}
