// Stands in for the Vintasoft imaging SDK: image resources of a PDF. JPEG data and 8-bit or 1-bit
// Flate/uncompressed samples are decoded with System.Drawing; images are written back as JPEG or
// Flate.
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Drawing.Drawing2D;
using System.Drawing.Imaging;
using System.IO;
using System.Linq;
using System.Runtime.InteropServices;
using Vintasoft.Imaging.Pdf.Tree;
using Sharp = PdfSharp.Pdf;

namespace Vintasoft.Imaging.Pdf.Tree
{
    public class PdfImageResource : PdfResource
    {
        internal PdfImageResource(PdfDocument document, Sharp.PdfDictionary dictionary) : base(document, dictionary)
        {
        }

        public int Width { get { return Dictionary.Elements.GetInteger("/Width"); } }
        public int Height { get { return Dictionary.Elements.GetInteger("/Height"); } }
        public int Length { get { return Dictionary.Stream == null ? 0 : Dictionary.Stream.Length; } }

        Sharp.PdfItem ColorSpace
        {
            get { return PdfAction.Resolve(Dictionary.Elements["/ColorSpace"]); }
        }

        static int Components(Sharp.PdfItem cs)
        {
            cs = PdfAction.Resolve(cs);
            var arr = cs as Sharp.PdfArray;
            string name = arr != null && arr.Elements.Count > 0 ? arr.Elements[0].ToString() : (cs == null ? "" : cs.ToString());
            switch (name)
            {
                case "/DeviceGray": case "/CalGray": case "/Indexed": case "/Separation": return 1;
                case "/DeviceCMYK": return 4;
                case "/ICCBased":
                    var icc = PdfAction.Resolve(arr.Elements[1]) as Sharp.PdfDictionary;
                    return icc == null ? 3 : icc.Elements.GetInteger("/N");
                default: return 3;
            }
        }

        bool IsIndexed
        {
            get
            {
                var arr = ColorSpace as Sharp.PdfArray;
                return arr != null && arr.Elements.Count > 0 && arr.Elements[0].ToString() == "/Indexed";
            }
        }

        bool IsMask
        {
            get { return Dictionary.Elements.GetBoolean("/ImageMask"); }
        }

        public int SourceBitPerComponent
        {
            get { return IsMask ? 1 : Dictionary.Elements.GetInteger("/BitsPerComponent"); }
        }

        public int SourceComponentCount
        {
            get { return IsMask ? 1 : Components(ColorSpace); }
        }

        public int SourceBitPerPixel
        {
            get { return SourceBitPerComponent * SourceComponentCount; }
        }

        public int BitsPerPixel
        {
            get { return IsIndexed ? SourceBitPerPixel : (SourceComponentCount == 1 ? SourceBitPerComponent : 24); }
        }

        public bool IsGrayscale
        {
            get { return SourceComponentCount == 1 && !IsIndexed; }
        }

        public PixelFormat PixelFormat
        {
            get
            {
                int bpc = SourceBitPerComponent;
                if (IsIndexed)
                    return bpc == 1 ? PixelFormat.Indexed1 : bpc == 4 ? PixelFormat.Indexed4 : bpc == 8 ? PixelFormat.Indexed8 : PixelFormat.Undefined;
                if (SourceComponentCount == 1)
                    return bpc == 1 ? PixelFormat.BlackWhite : bpc == 8 ? PixelFormat.Gray8 : PixelFormat.Undefined;
                return bpc == 8 ? PixelFormat.Bgr24 : PixelFormat.Undefined;
            }
        }

        /// <summary>Like "DeviceRGB", "ICCBased->DeviceRGB" or "Indexed->DeviceGray".</summary>
        public string ColorSpaceInformation
        {
            get
            {
                var arr = ColorSpace as Sharp.PdfArray;
                if (IsMask)
                    return "DeviceGray";
                if (arr == null)
                    return ColorSpace == null ? "" : ColorSpace.ToString().TrimStart('/');
                string first = arr.Elements[0].ToString().TrimStart('/');
                if (first == "ICCBased")
                {
                    int n = Components(arr);
                    return "ICCBased->" + (n == 1 ? "DeviceGray" : n == 4 ? "DeviceCMYK" : "DeviceRGB");
                }
                if (first == "Indexed" && arr.Elements.Count > 1)
                {
                    var b = PdfAction.Resolve(arr.Elements[1]);
                    return "Indexed->" + (b is Sharp.PdfArray ? ((Sharp.PdfArray)b).Elements[0].ToString().TrimStart('/') : b.ToString().TrimStart('/'));
                }
                return first;
            }
        }

        public VintasoftImage GetImage()
        {
            return new VintasoftImage(Decode(), new Resolution(96, 96));
        }

        Bitmap Decode()
        {
            if (Compression == PdfCompression.Jpeg)
                return new Bitmap(new MemoryStream(Dictionary.Stream.Value));
            int w = Width, h = Height, bpc = SourceBitPerComponent, n = SourceComponentCount;
            byte[] data = StreamCodec.Decode(Dictionary);
            Color[] palette = IsIndexed ? Palette() : null;
            int stride = (w * bpc * n + 7) / 8;
            // Only 8-bit and 1-bit samples, and 4-bit indexed samples, are decoded here. Other
            // depths such as 2 or 16 bits throw, and so does data shorter than stride times
            // height, whereas the SDK decodes the image kinds that PDF allows.
            if (data.Length < stride * h || !(bpc == 8 || bpc == 1 || (palette != null && bpc == 4)))
                throw new NotSupportedException("Image data of this kind is not decoded by the stand-in.");
            Bitmap b = new Bitmap(w, h, System.Drawing.Imaging.PixelFormat.Format32bppArgb);
            var bd = b.LockBits(new Rectangle(0, 0, w, h), ImageLockMode.WriteOnly, System.Drawing.Imaging.PixelFormat.Format32bppArgb);
            int[] row = new int[w];
            bool decodeInverted = IsMask;
            for (int y = 0; y < h; y++)
            {
                for (int x = 0; x < w; x++)
                {
                    Color c;
                    if (palette != null)
                    {
                        int v = bpc == 8 ? data[y * stride + x] : bpc == 4 ? (data[y * stride + x / 2] >> (x % 2 == 0 ? 4 : 0)) & 15 : (data[y * stride + x / 8] >> (7 - x % 8)) & 1;
                        c = v < palette.Length ? palette[v] : Color.Black;
                    }
                    else if (bpc == 1)
                    {
                        bool white = ((data[y * stride + x / 8] >> (7 - x % 8)) & 1) == (decodeInverted ? 0 : 1);
                        c = white ? Color.White : Color.Black;
                    }
                    else if (n == 1)
                        c = Color.FromArgb(data[y * stride + x], data[y * stride + x], data[y * stride + x]);
                    else if (n == 4)
                    {
                        int o = y * stride + x * 4;
                        int k = data[o + 3];
                        c = Color.FromArgb(255 - Math.Min(255, data[o] + k), 255 - Math.Min(255, data[o + 1] + k), 255 - Math.Min(255, data[o + 2] + k));
                    }
                    else
                    {
                        int o = y * stride + x * 3;
                        c = Color.FromArgb(data[o], data[o + 1], data[o + 2]);
                    }
                    row[x] = c.ToArgb();
                }
                Marshal.Copy(row, 0, bd.Scan0 + y * bd.Stride, w);
            }
            b.UnlockBits(bd);
            return b;
        }

        Color[] Palette()
        {
            var arr = (Sharp.PdfArray)ColorSpace;
            int n = Components(arr.Elements[1]);
            var lookup = PdfAction.Resolve(arr.Elements[3]);
            byte[] table = lookup is Sharp.PdfString ? ((Sharp.PdfString)lookup).Value.Select(ch => (byte)ch).ToArray() : StreamCodec.Decode((Sharp.PdfDictionary)lookup);
            Color[] result = new Color[table.Length / n];
            for (int i = 0; i < result.Length; i++)
                result[i] = n == 1 ? Color.FromArgb(table[i], table[i], table[i]) : Color.FromArgb(table[i * n], table[i * n + 1], table[i * n + 2]);
            return result;
        }

        /// <summary>Replaces the image: JPEG for Jpeg, Flate for every other compression.</summary>
        public void SetImage(VintasoftImage image, PdfCompression compression, PdfCompressionSettings settings)
        {
            Bitmap b = image.Bitmap;
            bool gray = settings != null && settings.JpegSaveAsGrayscale || IsGrayscale;
            var e = Dictionary.Elements;
            e.Remove("/DecodeParms");
            e.Remove("/Decode");
            e.Remove("/ImageMask");
            e.SetInteger("/Width", b.Width);
            e.SetInteger("/Height", b.Height);
            e.SetInteger("/BitsPerComponent", 8);
            e.SetName("/ColorSpace", gray ? "/DeviceGray" : "/DeviceRGB");
            if ((compression & PdfCompression.Jpeg) != 0)
            {
                MemoryStream ms = new MemoryStream();
                ImageCodecInfo codec = ImageCodecInfo.GetImageEncoders().First(c => c.FormatID == ImageFormat.Jpeg.Guid);
                EncoderParameters p = new EncoderParameters(1);
                p.Param[0] = new EncoderParameter(System.Drawing.Imaging.Encoder.Quality, (long)(settings == null ? 90 : settings.JpegQuality));
                using (Bitmap src = gray ? ToGray(b) : new Bitmap(b))
                    src.Save(ms, codec, p);
                Dictionary.Stream.Value = ms.ToArray();
                e.SetName("/Filter", "/DCTDecode");
            }
            else
            {
                byte[] raw = new byte[b.Width * b.Height * (gray ? 1 : 3)];
                int i = 0;
                for (int y = 0; y < b.Height; y++)
                    for (int x = 0; x < b.Width; x++)
                    {
                        Color c = b.GetPixel(x, y);
                        if (gray)
                            raw[i++] = (byte)((c.R * 30 + c.G * 59 + c.B * 11) / 100);
                        else
                        {
                            raw[i++] = c.R;
                            raw[i++] = c.G;
                            raw[i++] = c.B;
                        }
                    }
                Dictionary.Stream.Value = StreamCodec.Zip(raw);
                e.SetName("/Filter", "/FlateDecode");
            }
            e.SetInteger("/Length", Dictionary.Stream.Length);
            Document.Changed();
        }

        static Bitmap ToGray(Bitmap b)
        {
            Bitmap g = new Bitmap(b.Width, b.Height);
            using (Graphics gr = Graphics.FromImage(g))
            using (ImageAttributes a = new ImageAttributes())
            {
                a.SetColorMatrix(new ColorMatrix(new float[][] {
                    new float[] { .3f, .3f, .3f, 0, 0 }, new float[] { .59f, .59f, .59f, 0, 0 },
                    new float[] { .11f, .11f, .11f, 0, 0 }, new float[] { 0, 0, 0, 1, 0 }, new float[] { 0, 0, 0, 0, 1 } }));
                gr.DrawImage(b, new Rectangle(0, 0, b.Width, b.Height), 0, 0, b.Width, b.Height, GraphicsUnit.Pixel, a);
            }
            return g;
        }

        public void Compress(PdfCompression compression, PdfCompressionSettings settings)
        {
            using (VintasoftImage image = GetImage())
                SetImage(image, compression, settings);
        }

        public void Compress(PdfCompression compression, PdfCompressionSettings settings, float scaleX, float scaleY, InterpolationMode interpolationMode, bool fast)
        {
            using (VintasoftImage image = GetImage())
            {
                Bitmap src = image.Bitmap;
                Bitmap scaled = new Bitmap(Math.Max(1, (int)Math.Round(src.Width * scaleX)), Math.Max(1, (int)Math.Round(src.Height * scaleY)));
                using (Graphics g = Graphics.FromImage(scaled))
                {
                    g.InterpolationMode = interpolationMode;
                    g.DrawImage(src, new Rectangle(0, 0, scaled.Width, scaled.Height));
                }
                image.Replace(scaled);
                SetImage(image, compression, settings);
            }
        }
    }
}

namespace Vintasoft.Imaging.Pdf.Content.ImageExtraction
{
    /// <summary>The images a page draws, with the resolution each is drawn at (PdfPig gives the placement).</summary>
    public class ImageExtractor
    {
        readonly PdfPage page;

        internal ImageExtractor(PdfPage page)
        {
            this.page = page;
        }

        public ContentImage[] Images
        {
            get
            {
                var result = new List<ContentImage>();
                var placed = page.Document.GetPigPage(page.Index).GetImages().ToList();
                var seen = new HashSet<Sharp.PdfDictionary>();
                var resources = new List<PdfResource>();
                PdfResource.Collect(page.Document, page.Inner.Elements.GetDictionary("/Resources"), seen, resources);
                foreach (PdfImageResource r in resources.OfType<PdfImageResource>())
                {
                    // The stub pairs a resource with a drawn image by pixel size alone, so
                    // resources of equal size take PdfPig's placements in list order. A resource
                    // with no matching placement reports 96 by 96. The SDK instead reads the
                    // resolution from the transform each image is actually drawn with.
                    var p = placed.FirstOrDefault(i => i.WidthInSamples == r.Width && i.HeightInSamples == r.Height);
                    Resolution res = new Resolution(96, 96);
                    if (p != null && p.Bounds.Width > 0 && p.Bounds.Height > 0)
                    {
                        placed.Remove(p);
                        res = new Resolution((float)(r.Width * 72 / p.Bounds.Width), (float)(r.Height * 72 / p.Bounds.Height));
                    }
                    result.Add(new ContentImage(r, res));
                }
                return result.ToArray();
            }
        }
    }

    public class ContentImage
    {
        internal ContentImage(PdfImageResource resource, Resolution resolution)
        {
            ImageResource = resource;
            Resolution = resolution;
        }

        public PdfImageResource ImageResource { get; private set; }
        public Resolution Resolution { get; private set; }
    }
}
