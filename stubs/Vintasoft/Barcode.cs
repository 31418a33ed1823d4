// Stands in for the Vintasoft barcode SDK: barcodes read from and written to bitmaps by ZXing.Net.
// ZXing has no reader or writer for the composite and truncated/micro PDF417 kinds; micro and
// truncated PDF417 are read and written as PDF417, and composites are not read.
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Drawing.Drawing2D;
using System.Linq;
using ZXing;

namespace Vintasoft.Barcode
{
    [Flags]
    public enum BarcodeType : ulong
    {
        None = 0,
        Code39 = 1,
        Code128 = 32,
        PDF417 = 1 << 10,
        PDF417_Truncated = 1 << 11,
        MicroPDF417 = 1 << 12,
        DataMatrix = 1 << 13,
        QR_Code = 1 << 14,
        MaxiCode = 1 << 15,
        Aztec = 1 << 16,
        Composite = 1 << 17,
        GS1_Composite = 1 << 18,
    }

    [Flags]
    public enum ScanDirection
    {
        Horizontal = 1,
        Vertical = 2,
    }

    public enum ThresholdMode
    {
        Automatic,
        Iterations,
    }

    internal static class Formats
    {
        static readonly KeyValuePair<BarcodeType, BarcodeFormat>[] map =
        {
            new KeyValuePair<BarcodeType, BarcodeFormat>(BarcodeType.Code39, BarcodeFormat.CODE_39),
            new KeyValuePair<BarcodeType, BarcodeFormat>(BarcodeType.Code128, BarcodeFormat.CODE_128),
            new KeyValuePair<BarcodeType, BarcodeFormat>(BarcodeType.PDF417, BarcodeFormat.PDF_417),
            new KeyValuePair<BarcodeType, BarcodeFormat>(BarcodeType.PDF417_Truncated, BarcodeFormat.PDF_417),
            new KeyValuePair<BarcodeType, BarcodeFormat>(BarcodeType.MicroPDF417, BarcodeFormat.PDF_417),
            new KeyValuePair<BarcodeType, BarcodeFormat>(BarcodeType.DataMatrix, BarcodeFormat.DATA_MATRIX),
            new KeyValuePair<BarcodeType, BarcodeFormat>(BarcodeType.QR_Code, BarcodeFormat.QR_CODE),
            new KeyValuePair<BarcodeType, BarcodeFormat>(BarcodeType.MaxiCode, BarcodeFormat.MAXICODE),
            new KeyValuePair<BarcodeType, BarcodeFormat>(BarcodeType.Aztec, BarcodeFormat.AZTEC),
        };

        internal static List<BarcodeFormat> ToFormats(BarcodeType types)
        {
            return map.Where(m => (types & m.Key) != 0).Select(m => m.Value).Distinct().ToList();
        }

        internal static BarcodeType ToType(BarcodeFormat format)
        {
            return map.First(m => m.Value == format).Key;
        }
    }

    public class ReaderSettings
    {
        public ScanDirection ScanDirection { get; set; } = ScanDirection.Horizontal | ScanDirection.Vertical;
        public BarcodeType ScanBarcodeTypes { get; set; }
        public bool AutomaticRecognition { get; set; } = true;
        /// <summary>
        /// ReadBarcodes in this stub uses only ScanBarcodeTypes, AutomaticRecognition and the
        /// Vertical flag of ScanDirection. ScanInterval and the threshold settings are stored but
        /// have no effect here, while the SDK's reader does use them.
        /// </summary>
        public int ScanInterval { get; set; } = 1;
        public ThresholdMode ThresholdMode { get; set; }
        public int ThresholdMin { get; set; }
        public int ThresholdMax { get; set; }
        public int ThresholdIterations { get; set; }
    }

    public interface IBarcodeInfo
    {
        string Value { get; }
        BarcodeType BarcodeType { get; }
        BarcodeRegion Region { get; }
    }

    public class BarcodeRegion
    {
        internal BarcodeRegion(Rectangle rectangle)
        {
            Rectangle = rectangle;
        }

        public Rectangle Rectangle { get; private set; }
    }

    class BarcodeInfo : IBarcodeInfo
    {
        public string Value { get; set; }
        public BarcodeType BarcodeType { get; set; }
        public BarcodeRegion Region { get; set; }
    }

    /// <summary>
    /// Reads barcodes of the set types. Without automatic recognition the reader tries harder and
    /// also reads the image turned by 90 degrees.
    /// </summary>
    public class BarcodeReader : IDisposable
    {
        public ReaderSettings Settings { get; private set; } = new ReaderSettings();

        public IBarcodeInfo[] ReadBarcodes(Bitmap bitmap)
        {
            var reader = new ZXing.BarcodeReader();
            reader.Options.PossibleFormats = Formats.ToFormats(Settings.ScanBarcodeTypes);
            reader.Options.TryHarder = !Settings.AutomaticRecognition;
            reader.AutoRotate = (Settings.ScanDirection & ScanDirection.Vertical) != 0;
            Result[] results = reader.DecodeMultiple(bitmap) ?? new Result[0];
            return results.Select(r =>
            {
                float x0 = r.ResultPoints.Min(p => p.X), x1 = r.ResultPoints.Max(p => p.X);
                float y0 = r.ResultPoints.Min(p => p.Y), y1 = r.ResultPoints.Max(p => p.Y);
                return (IBarcodeInfo)new BarcodeInfo
                {
                    Value = r.Text,
                    BarcodeType = Formats.ToType(r.BarcodeFormat),
                    Region = new BarcodeRegion(Rectangle.FromLTRB((int)x0, (int)y0, (int)Math.Ceiling(x1) + 1, (int)Math.Ceiling(y1) + 1)),
                };
            }).ToArray();
        }

        public void Dispose()
        {
        }
    }

    public class WriterSettings
    {
        public BarcodeType Barcode { get; set; }
        public string Value { get; set; }
    }

    public class BarcodeWriter
    {
        public WriterSettings Settings { get; private set; } = new WriterSettings();

        /// <summary>
        /// The bars or modules as rectangles, one unit a module, in a Y-up space with the top left
        /// corner at the origin (rows go to negative Y).
        /// </summary>
        public GraphicsPath GetBarcodeAsGraphicsPath()
        {
            // Only the first mapped format is written, so Code39 | QR_Code writes Code 39.
            // Composite, GS1_Composite and None map to no format, so First throws
            // InvalidOperationException.
            BarcodeFormat format = Formats.ToFormats(Settings.Barcode).First();
            var hints = new Dictionary<EncodeHintType, object> { { EncodeHintType.MARGIN, 0 } };
            var matrix = new MultiFormatWriter().encode(Settings.Value, format, 0, 0, hints);
            GraphicsPath path = new GraphicsPath();
            for (int y = 0; y < matrix.Height; y++)
            {
                int x = 0;
                while (x < matrix.Width)
                {
                    if (!matrix[x, y])
                    {
                        x++;
                        continue;
                    }
                    int start = x;
                    while (x < matrix.Width && matrix[x, y])
                        x++;
                    path.AddRectangle(new RectangleF(start, -y - 1, x - start, 1));
                }
            }
            return path;
        }
    }
}
