// Stands in for the Vintasoft imaging SDK: image processing commands over System.Drawing
// bitmaps. Text orientation comes from Tesseract's orientation detection where the command is
// installed.
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.Drawing;
using System.Drawing.Imaging;
using System.IO;
using System.Runtime.InteropServices;
using System.Text.RegularExpressions;
using Vintasoft.Imaging.ImageProcessing.Document;

namespace Vintasoft.Imaging.ImageProcessing
{
    public class ProcessingCommandResults : List<object>
    {
    }

    public abstract class ProcessingCommandBase
    {
        public ProcessingCommandResults Results { get; set; }

        public abstract void ExecuteInPlace(VintasoftImage image);

        public VintasoftImage Execute(VintasoftImage image)
        {
            VintasoftImage copy = new VintasoftImage(image.GetAsBitmap(), image.Resolution);
            ExecuteInPlace(copy);
            return copy;
        }

        /// <summary>The image's pixels as 32-bit ARGB values, row by row.</summary>
        internal static int[] Pixels(Bitmap b)
        {
            var data = b.LockBits(new Rectangle(0, 0, b.Width, b.Height), ImageLockMode.ReadOnly, System.Drawing.Imaging.PixelFormat.Format32bppArgb);
            int[] px = new int[b.Width * b.Height];
            for (int y = 0; y < b.Height; y++)
                Marshal.Copy(data.Scan0 + y * data.Stride, px, y * b.Width, b.Width);
            b.UnlockBits(data);
            return px;
        }

        internal static bool Dark(int argb)
        {
            Color c = Color.FromArgb(argb);
            return (c.R * 30 + c.G * 59 + c.B * 11) / 100 < 160;
        }

        internal static Bitmap FromPixels(int[] px, int w, int h, Bitmap like)
        {
            Bitmap b = new Bitmap(w, h, System.Drawing.Imaging.PixelFormat.Format32bppArgb);
            b.SetResolution(like.HorizontalResolution, like.VerticalResolution);
            var data = b.LockBits(new Rectangle(0, 0, w, h), ImageLockMode.WriteOnly, System.Drawing.Imaging.PixelFormat.Format32bppArgb);
            for (int y = 0; y < h; y++)
                Marshal.Copy(px, y * w, data.Scan0 + y * data.Stride, w);
            b.UnlockBits(data);
            return b;
        }

        /// <summary>Applies a per-pixel mapping in place.</summary>
        internal static void Map(VintasoftImage image, Func<Color, Color> f)
        {
            Bitmap b = image.Bitmap;
            int[] px = Pixels(b);
            for (int i = 0; i < px.Length; i++)
                px[i] = f(Color.FromArgb(px[i])).ToArgb();
            image.Replace(FromPixels(px, b.Width, b.Height, b));
        }
    }

    /// <summary>Runs its commands one after another; each command adds its result to Results.</summary>
    public class CompositeCommand : ProcessingCommandBase
    {
        readonly ProcessingCommandBase[] commands;

        public CompositeCommand(ProcessingCommandBase[] commands)
        {
            this.commands = commands;
        }

        public override void ExecuteInPlace(VintasoftImage image)
        {
            foreach (ProcessingCommandBase c in commands)
            {
                c.Results = Results;
                c.ExecuteInPlace(image);
            }
        }
    }

    public enum ColorQuantizationMethod
    {
        None,
        Wu,
    }

    public class ChangePixelFormatToGrayscaleCommand : ProcessingCommandBase
    {
        public ChangePixelFormatToGrayscaleCommand()
        {
        }

        /// <summary>
        /// The pixel format argument is ignored, and the image stays 32-bit ARGB with equal
        /// channels, while the SDK's command converts the image to the given format. For example,
        /// (200,100,50) becomes grey 124, from (6000 + 5900 + 550) / 100.
        /// </summary>
        public ChangePixelFormatToGrayscaleCommand(PixelFormat pixelFormat)
        {
        }

        public override void ExecuteInPlace(VintasoftImage image)
        {
            Map(image, c =>
            {
                int g = (c.R * 30 + c.G * 59 + c.B * 11) / 100;
                return Color.FromArgb(c.A, g, g, g);
            });
        }
    }

    /// <summary>Black where the sum of the three channels is below the threshold, else white.</summary>
    public class ChangePixelFormatToBlackWhiteCommand : ProcessingCommandBase
    {
        readonly int threshold;

        /// <summary>
        /// Unlike the SDK's command, which gives a black-white pixel format, this one leaves the
        /// image 32-bit ARGB holding only black and white. With threshold 384, a pixel
        /// (130,130,130) sums to 390 and turns white.
        /// </summary>
        public ChangePixelFormatToBlackWhiteCommand(int threshold)
        {
            this.threshold = threshold;
        }

        public override void ExecuteInPlace(VintasoftImage image)
        {
            Map(image, c => c.R + c.G + c.B < threshold ? Color.Black : Color.White);
        }
    }

    /// <summary>Reduces the colours to a uniform palette of the format's size.</summary>
    public class ChangePixelFormatToPaletteCommand : ProcessingCommandBase
    {
        readonly int levels;

        public ChangePixelFormatToPaletteCommand(PixelFormat pixelFormat, ColorQuantizationMethod method)
        {
            // The quantization method is ignored, and the image keeps 32-bit ARGB instead of
            // becoming indexed as with the SDK. Indexed8 gives 6 levels per channel (216 colours),
            // while Indexed4 and every other format give 2 levels (8 colours). With 6 levels the
            // step is 51, so a channel value of 100 becomes (100 + 25) / 51 * 51 = 102.
            levels = pixelFormat == PixelFormat.Indexed8 ? 6 : pixelFormat == PixelFormat.Indexed4 ? 2 : 2;
        }

        public override void ExecuteInPlace(VintasoftImage image)
        {
            int step = 255 / (levels - 1);
            Func<int, int> q = v => (v + step / 2) / step * step;
            Map(image, c => Color.FromArgb(c.A, q(c.R), q(c.G), q(c.B)));
        }
    }
}

namespace Vintasoft.Imaging.ImageProcessing.Info
{
    /// <summary>
    /// Noise level: the share of pixels darker than light grey. The image is blank when the noise
    /// level does not exceed MaxNoiseLevel.
    /// </summary>
    public class IsImageBlankCommand : ProcessingCommandBase
    {
        public float MaxNoiseLevel { get; set; } = 0.01f;
        public float NoiseLevel { get; private set; }
        public bool Result { get; private set; }

        public override void ExecuteInPlace(VintasoftImage image)
        {
            int[] px = Pixels(image.Bitmap);
            int dark = 0;
            foreach (int p in px)
            {
                Color c = Color.FromArgb(p);
                if (c.A > 0 && (c.R * 30 + c.G * 59 + c.B * 11) / 100 < 192)
                    dark++;
            }
            NoiseLevel = px.Length == 0 ? 0 : (float)dark / px.Length;
            Result = NoiseLevel <= MaxNoiseLevel;
        }
    }

    public class ImageColorDepthResult
    {
        internal ImageColorDepthResult(PixelFormat pixelFormat)
        {
            PixelFormat = pixelFormat;
        }

        public PixelFormat PixelFormat { get; private set; }
    }

    /// <summary>
    /// The smallest format that holds the image: black-white, grey, 1/4/8-bit palette or 24-bit
    /// colour. MaxInaccuracy is how far (0-255) a channel may stray and still count.
    /// </summary>
    public class GetImageColorDepthCommand : ProcessingCommandBase
    {
        public bool DetectBlackWhite { get; set; } = true;
        public bool DetectGrayscale { get; set; } = true;
        public bool DetectIndexed1 { get; set; } = true;
        public bool DetectIndexed4 { get; set; } = true;
        public bool DetectIndexed8 { get; set; } = true;
        public float MaxInaccuracy { get; set; }
        public ImageColorDepthResult Result { get; private set; }

        public override void ExecuteInPlace(VintasoftImage image)
        {
            int[] px = Pixels(image.Bitmap);
            float tol = MaxInaccuracy;
            bool bw = true, gray = true;
            HashSet<int> colors = new HashSet<int>();
            foreach (int p in px)
            {
                Color c = Color.FromArgb(p);
                int max = Math.Max(c.R, Math.Max(c.G, c.B)), min = Math.Min(c.R, Math.Min(c.G, c.B));
                if (max - min > tol)
                    gray = bw = false;
                else if (min > tol && max < 255 - tol)
                    bw = false;
                if (colors.Count <= 256)
                    colors.Add(p & 0xFFFFFF);
            }
            PixelFormat f = PixelFormat.Bgr24;
            if (DetectBlackWhite && bw)
                f = PixelFormat.BlackWhite;
            else if (DetectIndexed1 && colors.Count <= 2)
                f = PixelFormat.Indexed1;
            else if (DetectGrayscale && gray)
                f = PixelFormat.Gray8;
            else if (DetectIndexed4 && colors.Count <= 16)
                f = PixelFormat.Indexed4;
            else if (DetectIndexed8 && colors.Count <= 256)
                f = PixelFormat.Indexed8;
            Result = new ImageColorDepthResult(f);
        }
    }
}

namespace Vintasoft.Imaging.ImageProcessing.Document
{
    public class AutoTextOrientationCommandResult
    {
        internal AutoTextOrientationCommandResult(bool determined, ImageRotateFlipType rotation)
        {
            IsOrientationDetermined = determined;
            AppliedRotation = rotation;
        }

        public bool IsOrientationDetermined { get; private set; }
        public ImageRotateFlipType AppliedRotation { get; private set; }
    }

    /// <summary>
    /// Turns the image upright as Tesseract's orientation detection (--psm 0) says, and adds the
    /// result to Results. Without Tesseract the orientation is not determined.
    /// </summary>
    public class AutoTextOrientationCommand : ProcessingCommandBase
    {
        public override void ExecuteInPlace(VintasoftImage image)
        {
            int rotate = -1;
            string png = Path.GetTempFileName();
            try
            {
                image.Bitmap.Save(png, ImageFormat.Png);
                var psi = new ProcessStartInfo("tesseract", "\"" + png + "\" stdout --psm 0") { UseShellExecute = false, RedirectStandardOutput = true, RedirectStandardError = true, CreateNoWindow = true };
                using (Process p = Process.Start(psi))
                {
                    p.ErrorDataReceived += (s, e) => { };
                    p.BeginErrorReadLine();
                    Match m = Regex.Match(p.StandardOutput.ReadToEnd(), @"Rotate:\s*(\d+)");
                    p.WaitForExit();
                    if (m.Success)
                        rotate = int.Parse(m.Groups[1].Value);
                }
            }
            catch (System.ComponentModel.Win32Exception)
            {
            }
            finally
            {
                File.Delete(png);
            }
            ImageRotateFlipType r = rotate == 90 ? ImageRotateFlipType.Rotate90FlipNone : rotate == 180 ? ImageRotateFlipType.Rotate180FlipNone
                : rotate == 270 ? ImageRotateFlipType.Rotate270FlipNone : ImageRotateFlipType.RotateNoneFlipNone;
            if (rotate > 0)
                image.Rotate(rotate);
            if (Results != null)
                Results.Add(new AutoTextOrientationCommandResult(rotate >= 0, r));
        }
    }

    /// <summary>
    /// Finds the skew between -10 and 10 degrees, in quarter degrees, as the angle along which the
    /// dark pixels fall into the sharpest rows (the largest sum of squared row counts), and turns
    /// the image back by it.
    /// </summary>
    public class DeskewCommand : ProcessingCommandBase
    {
        public override void ExecuteInPlace(VintasoftImage image)
        {
            Bitmap b = image.Bitmap;
            int w = b.Width, h = b.Height;
            int[] px = Pixels(b);
            List<int> dark = new List<int>();
            for (int i = 0; i < px.Length; i++)
                if (Dark(px[i]))
                    dark.Add(i);
            double skew = 0, best = 0;
            for (double a = -10; a <= 10; a += 0.25)
            {
                double sin = Math.Sin(a * Math.PI / 180), cos = Math.Cos(a * Math.PI / 180), score = 0;
                int[] rows = new int[h + 2 * w];
                foreach (int i in dark)
                    rows[(int)(i / w * cos - i % w * sin) + w]++;
                foreach (int n in rows)
                    score += (double)n * n;
                if (score > best)
                {
                    best = score;
                    skew = a;
                }
            }
            if (skew == 0)
                return;
            Bitmap r = new Bitmap(w, h, System.Drawing.Imaging.PixelFormat.Format32bppArgb);
            r.SetResolution(b.HorizontalResolution, b.VerticalResolution);
            using (Graphics g = Graphics.FromImage(r))
            {
                g.Clear(Color.White);
                g.InterpolationMode = System.Drawing.Drawing2D.InterpolationMode.HighQualityBicubic;
                g.TranslateTransform(w / 2f, h / 2f);
                g.RotateTransform((float)-skew);
                g.TranslateTransform(-w / 2f, -h / 2f);
                g.DrawImage(b, 0, 0, w, h);
            }
            image.Replace(r);
        }
    }

    /// <summary>Blanks horizontal and vertical runs of dark pixels longer than an eighth of the image's width or height.</summary>
    public class LineRemovalCommand : ProcessingCommandBase
    {
        public override void ExecuteInPlace(VintasoftImage image)
        {
            Bitmap b = image.Bitmap;
            int w = b.Width, h = b.Height;
            int[] px = Pixels(b), result = (int[])px.Clone();
            Blank(px, result, h, w, w, 1);
            Blank(px, result, w, 1, h, w);
            image.Replace(FromPixels(result, w, h, b));
        }

        /// <summary>Looks along each of count lines (line i starts at i * lineStep, its pixels are step apart).</summary>
        static void Blank(int[] px, int[] result, int count, int lineStep, int length, int step)
        {
            for (int l = 0; l < count; l++)
                for (int i = 0, run = 0; i <= length; i++)
                {
                    if (i < length && Dark(px[l * lineStep + i * step]))
                        run++;
                    else
                    {
                        if (run > length / 8)
                            for (int k = i - run; k < i; k++)
                                result[l * lineStep + k * step] = Color.White.ToArgb();
                        run = 0;
                    }
                }
        }
    }
}
