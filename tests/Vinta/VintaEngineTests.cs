/*
 * Tests the VintaEngine wrapper on PDFs assembled byte by byte, so text positions and an optional
 * greyscale image are known exactly. MakePdf builds the file, Open loads it and asserts success,
 * and Zone reads text in a millimetre rectangle with the engine's other settings fixed. Page
 * numbers differ by method. GetText counts from 0. GetTextEx, GetRectangle, Stamp, DeletePage and
 * IsWhitePage take 1 for the first page.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.IO;
using System.Text;
using VintaPlugin;
using Vintasoft.Barcode;
using Xunit;

namespace renteBex.Tests.Vinta
{
    /// <summary>
    /// VintaEngine on PDFs written here: A4 pages, text in Helvetica, a QR code as an image.
    /// Rectangles given to the engine are in millimetres from the top left.
    /// </summary>
    public class VintaEngineTests
    {
        /// <summary>
        /// Two lines, in points from the bottom left: Invoice 4711 at x 72, y 700, and Total due
        /// 99.50 at y 400.
        /// </summary>
        const string Text = "BT /F1 12 Tf 72 700 Td (Invoice 4711) Tj ET\nBT /F1 12 Tf 72 400 Td (Total due 99.50) Tj ET";
        /// <summary>
        /// Covers only the first line. y 700 pt is 142 pt, about 50 mm, below the top of the 842 pt
        /// page, and x 72 pt is 25.4 mm. So the 12 pt text falls inside 20 to 100 mm across and 40
        /// to 55 mm down. The second line, about 156 mm down, falls outside.
        /// </summary>
        static readonly RectangleF InvoiceZone = new RectangleF(20, 40, 80, 15);

        static string Folder()
        {
            string folder = Path.Combine(Path.GetTempPath(), "vinta_" + Guid.NewGuid().ToString("N"));
            Directory.CreateDirectory(folder);
            return folder;
        }

        /// <summary>One page per content stream; "/Im1 Do" in a page draws the given 8-bit grey image.</summary>
        static string MakePdf(string folder, byte[] gray, int w, params string[] pages)
        {
            // Index 1, the Pages object, is filled in at the end once the page numbers are known.
            // Catalog, pages and font are objects 1 to 3.
            var objs = new List<string> { "<</Type/Catalog/Pages 2 0 R>>", null, "<</Type/Font/Subtype/Type1/BaseFont/Helvetica>>" };
            var streams = new Dictionary<int, byte[]>();
            string image = "";
            if (gray != null)
            {
                // The image is object 4, with height gray.Length / w, which is 40000 / 200 = 200
                // rows in the barcode test. streams is keyed by object number, which equals
                // objs.Count right after each Add.
                objs.Add("<</Type/XObject/Subtype/Image/Width " + w + "/Height " + gray.Length / w + "/ColorSpace/DeviceGray/BitsPerComponent 8/Length " + gray.Length + ">>");
                streams[objs.Count] = gray;
                image = "/XObject<</Im1 " + objs.Count + " 0 R>>";
            }
            var kids = new StringBuilder();
            foreach (string content in pages)
            {
                objs.Add("<</Length " + content.Length + ">>");
                streams[objs.Count] = Encoding.ASCII.GetBytes(content);
                // objs.Count is read before this Add, so Contents refers to the stream just added.
                // Without an image, two pages give streams 4 and 6, pages 5 and 7, and Kids 5 0 R
                // 7 0 R.
                objs.Add("<</Type/Page/Parent 2 0 R/MediaBox[0 0 595 842]/Resources<</Font<</F1 3 0 R>>" + image + ">>/Contents " + (objs.Count) + " 0 R>>");
                kids.Append(objs.Count).Append(" 0 R ");
            }
            objs[1] = "<</Type/Pages/Count " + pages.Length + "/Kids[" + kids + "]>>";
            var pdf = new MemoryStream();
            // Everything is written as bytes, so the image data keeps its exact size and the
            // recorded offsets are true byte positions.
            Action<string> put = s => { byte[] b = Encoding.ASCII.GetBytes(s); pdf.Write(b, 0, b.Length); };
            put("%PDF-1.4\n");
            var offsets = new List<long>();
            for (int i = 0; i < objs.Count; i++)
            {
                offsets.Add(pdf.Position);
                put((i + 1) + " 0 obj\n" + objs[i]);
                if (streams.ContainsKey(i + 1))
                {
                    put("stream\n");
                    pdf.Write(streams[i + 1], 0, streams[i + 1].Length);
                    put("\nendstream");
                }
                put("\nendobj\n");
            }
            long xref = pdf.Position;
            put("xref\n0 " + (objs.Count + 1) + "\n0000000000 65535 f \n");
            foreach (long o in offsets)
                put(o.ToString("D10") + " 00000 n \n");
            put("trailer\n<</Size " + (objs.Count + 1) + "/Root 1 0 R>>\nstartxref\n" + xref + "\n%%EOF\n");
            string path = Path.Combine(folder, Guid.NewGuid().ToString("N") + ".pdf");
            File.WriteAllBytes(path, pdf.ToArray());
            return path;
        }

        static VintaEngine Open(string path)
        {
            VintaEngine engine = new VintaEngine();
            // The second argument is false here, while the autorotate test passes true.
            Assert.NotNull(engine.Open(path, false, 10, 1));
            return engine;
        }

        static string Zone(VintaEngine engine, int page, RectangleF rect, BarcodeType[] barcodes = null)
        {
            // Only the page, rectangle and optional barcode types vary, and the page is counted
            // from 0.
            return engine.GetText(page, rect, false, 0, new string[0], 0, 0, 150, 1, false, barcodes);
        }

        [Fact]
        public void ReadsTheTextInAZone()
        {
            VintaEngine engine = Open(MakePdf(Folder(), null, 0, Text));
            Assert.Equal(1, engine.PageCount);
            Assert.Equal("Invoice 4711", Zone(engine, 0, InvoiceZone));
        }

        [Fact]
        public void FindsTheRectangleOfAText()
        {
            VintaEngine engine = Open(MakePdf(Folder(), null, 0, Text));
            RectangleF r = engine.GetRectangle("Total due", 1, new RectangleF(0, 0, 595, 842));
            Assert.False(r.IsEmpty);
            // The accepted ranges sit around the Td position 72, 400, that is, in points from the
            // bottom rather than the millimetres the zones use.
            Assert.InRange(r.Left, 70, 75);
            Assert.InRange(r.Bottom, 398, 412);
        }

        [Fact]
        public void StampedTextIsFoundInTheSavedFile()
        {
            string folder = Folder();
            VintaEngine engine = Open(MakePdf(folder, null, 0, Text));
            RectangleF zone = new RectangleF(20, 200, 150, 20);
            // The stamp goes on page 1, the only page, in a zone 20 mm in and 200 mm down. After
            // saving and closing, the reopened file must give the word back as text from that
            // zone.
            engine.Stamp(1, "APPROVED", "Arial", 24, zone, 0, 0, 0, Color.Red, false, false, false, false, false, "");
            string saved = Path.Combine(folder, "stamped.pdf");
            Assert.True(engine.Save(saved, 10, 1));
            engine.Close();
            Assert.Equal("APPROVED", Zone(Open(saved), 0, zone));
        }

        [Fact]
        public void ADeletedPageIsGoneFromTheSavedFile()
        {
            string folder = Folder();
            VintaEngine engine = Open(MakePdf(folder, null, 0, "", Text));
            // The first page is empty, so the zone reads nothing until that page is deleted and
            // the text page becomes page 0.
            Assert.Equal("", Zone(engine, 0, InvoiceZone));
            engine.DeletePage(1);
            Assert.Equal("Invoice 4711", Zone(engine, 0, InvoiceZone));
            string saved = Path.Combine(folder, "deleted.pdf");
            Assert.True(engine.Save(saved, 10, 1));
            engine.Close();
            VintaEngine reopened = Open(saved);
            Assert.Equal(1, reopened.PageCount);
            Assert.Equal("Invoice 4711", Zone(reopened, 0, InvoiceZone));
        }

        [Fact]
        public void ADocumentOpenedFromAStreamIsSaved()
        {
            string folder = Folder();
            var stream = new MemoryStream();
            byte[] bytes = File.ReadAllBytes(MakePdf(folder, null, 0, Text));
            stream.Write(bytes, 0, bytes.Length);
            VintaEngine engine = new VintaEngine();
            Assert.NotNull(engine.Open(stream, false));
            string saved = Path.Combine(folder, "fromstream.pdf");
            Assert.True(engine.Save(saved, 10, 1));
            engine.Close();
            Assert.Equal("Invoice 4711", Zone(Open(saved), 0, InvoiceZone));
        }

        [Fact]
        public void TextOfAOneBasedPageKeepsToItsPageAndZone()
        {
            VintaEngine engine = Open(MakePdf(Folder(), null, 0, "", Text));
            Assert.Equal("Invoice 4711", Zone(engine, 1, InvoiceZone));
            // GetTextEx counts pages from 1. Page 1 is the empty one, and page 2 gives the invoice
            // line without the Total line below the zone.
            Func<int, string> textEx = page => engine.GetTextEx(page, InvoiceZone, true, 0, new string[0], 0, 0, 150, 1, false, new RectangleF[0]);
            Assert.Equal("", textEx(1));
            Assert.Contains("4711", textEx(2));
            Assert.DoesNotContain("Total", textEx(2));
        }

        [Fact]
        public void ReadsABarcodeDrawnWithZXing()
        {
            var matrix = new ZXing.QrCode.QRCodeWriter().encode("RB-2024-0815", ZXing.BarcodeFormat.QR_CODE, 200, 200);
            byte[] gray = new byte[200 * 200];
            // ZXing's matrix is indexed [x, y]. Set modules become 0, which is black in
            // DeviceGray, and the rest become 255, filled row by row from the top.
            for (int y = 0; y < 200; y++)
                for (int x = 0; x < 200; x++)
                    gray[y * 200 + x] = matrix[x, y] ? (byte)0 : (byte)255;
            // The cm operator scales the unit image to 200 by 200 pt at x 72, y 500. That is about
            // 25 to 96 mm across and 50 to 121 mm down, inside the 20, 45, 80, 80 zone.
            VintaEngine engine = Open(MakePdf(Folder(), gray, 200, "q 200 0 0 200 72 500 cm /Im1 Do Q"));
            Assert.Equal("RB-2024-0815", Zone(engine, 0, new RectangleF(20, 45, 80, 80), new[] { BarcodeType.QR_Code }));
            Assert.Equal(BarcodeType.QR_Code, engine.LastBarcode);
        }

        [Fact]
        public void AutorotateTurnsASkewedSidewaysFormUpright()
        {
            // Text rows underlined and crossed by lines, turned 98 degrees: sideways and skewed by 8 degrees.
            var form = new StringBuilder("q -0.1392 0.9903 -0.9903 -0.1392 297 421 cm 2 w\n");
            string[] rows = { "Invoice 4711 Delivery of goods", "Total due 99.50 within thirty days", "Please pay to our account", "Thank you for your order" };
            for (int i = 0; i < rows.Length; i++)
                form.Append("BT /F1 12 Tf -300 " + (60 - 30 * i) + " Td (" + rows[i] + ") Tj ET -320 " + (60 - 30 * i) + " m 320 " + (60 - 30 * i) + " l S\n");
            // Vertical lines at x -320, -160, 0, 160 and 320 span -45 to 75, crossing the text
            // rows at y 60, 30, 0 and -30.
            for (int x = -320; x <= 320; x += 160)
                form.Append(x + " -45 m " + x + " 75 l S\n");
            // Opened with the second argument true, unlike Open. The first page of the returned
            // document must come out with Rotate 90.
            Vintasoft.Imaging.Pdf.PdfDocument doc = new VintaEngine().Open(MakePdf(Folder(), null, 0, form + "Q"), true, 10, 1);
            Assert.Equal(90, doc.Pages[0].Rotate);
        }

        [Fact]
        public void DetectsABlankPage()
        {
            // Page 1 is empty, page 2 holds a filled black 300 pt square, and page 3 holds the
            // invoice text, which is checked with the last flag set.
            VintaEngine engine = Open(MakePdf(Folder(), null, 0, "", "0 0 0 rg 100 100 300 300 re f", Text));
            Assert.True(engine.IsWhitePage(1, 0.5f, false));
            Assert.False(engine.IsWhitePage(2, 0.5f, false));
            Assert.False(engine.IsWhitePage(3, 0.5f, true));
        }
    }
}
