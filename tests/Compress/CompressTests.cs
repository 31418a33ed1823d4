/*
 * Runs PDFCompressor end to end on a PDF built in memory by MakePdf. The tests cover saving and
 * loading profiles, synchronous and asynchronous compression, flate output checked with
 * SharpZipLib, and errors on damaged or missing input. They also cover exporting and importing
 * profiles and the profiles control shown in a form. Most tests take a fresh temporary folder from
 * Folder, so profiles and files from one test are not seen by another. Results are read back with
 * PdfPig and PdfSharp, not through the compressor.
 */
using System;
using System.Drawing;
using System.IO;
using System.Linq;
using System.Text;
using System.Threading;
using System.Windows.Forms;
using ICSharpCode.SharpZipLib.Zip.Compression.Streams;
using PDFCompress;
using PdfSharp.Pdf.IO;
using UglyToad.PdfPig;
using UglyToad.PdfPig.Core;
using Xunit;

namespace renteBex.Tests.Compress
{
    // PDFCompress.dll also holds a namespace PDFCompressor (its ProfilesForm), which would hide the class.
    using PDFCompressor = PDFCompress.PDFCompressor;
    using PdfDictionary = PdfSharp.Pdf.PdfDictionary;

    /// <summary>
    /// PDFCompressor without a licence (demo mode) on a PDF written here: one page drawing an
    /// uncompressed 1200 x 1200 colour image into a 300 pt square, i.e. at 288 dpi.
    /// </summary>
    public class CompressTests
    {
        static string Folder()
        {
            // The "N" format gives 32 hex digits with no hyphens, so each call makes a new empty
            // folder. A compressor pointed at it starts with no profiles.
            string folder = Path.Combine(Path.GetTempPath(), "compress_" + Guid.NewGuid().ToString("N"));
            Directory.CreateDirectory(folder);
            return folder;
        }

        /// <summary>
        /// Writes a minimal PDF by hand: a header, five objects, a cross-reference table of byte
        /// offsets and a trailer. The image stream has no filter, so the file holds 1200 * 1200 * 3
        /// = 4,320,000 raw bytes for the compressor to shrink.
        /// </summary>
        static byte[] MakePdf()
        {
            const int w = 1200;
            byte[] rgb = new byte[w * w * 3];
            for (int i = 0; i < w * w; i++)
            {
                // Red steps up once every 5 pixels along each row, and green once every 5 rows.
                // The largest value, 1199 / 5 = 239, fits in a byte. Blue stays at 128.
                rgb[i * 3] = (byte)(i % w / 5);
                rgb[i * 3 + 1] = (byte)(i / w / 5);
                rgb[i * 3 + 2] = 128;
            }
            // The cm matrix scales the unit image square to 300 x 300 pt and places its lower left
            // corner at (100, 400) on the A4 page.
            string content = "q 300 0 0 300 100 400 cm /Im1 Do Q";
            // Objects are numbered by position plus one, so 2 0 R, 3 0 R, 4 0 R and 5 0 R name the
            // pages tree, the page, the image and the content. The image entry ends at "stream\n"
            // because its raw bytes are written separately.
            string[] objs = {
                "<</Type/Catalog/Pages 2 0 R>>",
                "<</Type/Pages/Count 1/Kids[3 0 R]>>",
                "<</Type/Page/Parent 2 0 R/MediaBox[0 0 595 842]/Resources<</XObject<</Im1 4 0 R>>>>/Contents 5 0 R>>",
                "<</Type/XObject/Subtype/Image/Width " + w + "/Height " + w + "/ColorSpace/DeviceRGB/BitsPerComponent 8/Length " + rgb.Length + ">>stream\n",
                "<</Length " + content.Length + ">>stream\n" + content };
            var pdf = new MemoryStream();
            // ASCII writes one byte per character, so the /Length values and the offsets taken
            // from the stream position match the bytes in the file.
            Action<string> put = s => { byte[] b = Encoding.ASCII.GetBytes(s); pdf.Write(b, 0, b.Length); };
            put("%PDF-1.4\n");
            long[] offsets = new long[objs.Length];
            for (int i = 0; i < objs.Length; i++)
            {
                // The offset is taken before the "N 0 obj" header, which is where a
                // cross-reference entry must point.
                offsets[i] = pdf.Position;
                put((i + 1) + " 0 obj\n" + objs[i]);
                // Index 3 is object 4, the image. Its RGB bytes go straight after "stream\n", and
                // /Length equals rgb.Length, so the newline before endstream is not counted as
                // data.
                if (i == 3)
                    pdf.Write(rgb, 0, rgb.Length);
                // Only objects 4 and 5 contain "stream", so only they get endstream.
                put(objs[i].Contains("stream") ? "\nendstream\nendobj\n" : "\nendobj\n");
            }
            long xref = pdf.Position;
            // The subsection starts at object 0 and has six entries; entry 0 heads the free list.
            // Each entry is 20 bytes: a 10-digit offset, a space, a 5-digit generation, a space,
            // n, a space and a newline.
            put("xref\n0 " + (objs.Length + 1) + "\n0000000000 65535 f \n");
            foreach (long o in offsets)
                put(o.ToString("D10") + " 00000 n \n");
            // startxref holds the byte position of the "xref" keyword taken just before the table
            // was written.
            put("trailer\n<</Size " + (objs.Length + 1) + "/Root 1 0 R>>\nstartxref\n" + xref + "\n%%EOF\n");
            return pdf.ToArray();
        }

        /// <summary>
        /// The first compressor saves a profile asking for 72 dpi JPEG colour images; a second one
        /// loads it from the same folder. Going from 288 dpi to 72 dpi turns the 1200 samples into
        /// 1200 * 72 / 288 = 300, as checked below.
        /// </summary>
        [Fact]
        public void ProfileDownscalesTheImageAndTheDemoStampGoesOn()
        {
            string folder = Folder();
            var maker = new PDFCompressor { ProfilesFolder = folder };
            maker.CompressionData.ColorImageSettings.OptimizeResolutionResolution = new SizeF(72, 72);
            maker.CompressionData.ColorImageSettings.OptimizeResolutionCompression = PDFOptimizerSettings.PDFCompressionTypes.jpeg;
            maker.SaveProfile("small");
            string input = Path.Combine(folder, "in.pdf"), output = Path.Combine(folder, "out.pdf");
            File.WriteAllBytes(input, MakePdf());

            // A separate instance, so only the saved profile file carries the settings across.
            var compressor = new PDFCompressor { ProfilesFolder = folder };
            compressor.LoadProfile("small");
            float ratio = compressor.Compress(input, output);

            Assert.Empty(compressor.Errors);
            // Both the returned ratio (above 0.5) and the real file sizes (output under half the
            // input) are checked.
            Assert.True(ratio > 0.5f, "ratio " + ratio);
            Assert.True(new FileInfo(output).Length < new FileInfo(input).Length / 2);
            using (PdfDocument doc = PdfDocument.Open(output))
            {
                var page = doc.GetPage(1);
                Assert.Equal(300, page.GetImages().Single().WidthInSamples);
                // The demo stamp is text outlined in red; the page itself has no text.
                Assert.Equal("DEMO VERSION", string.Concat(page.Letters.Select(l => l.Value)));
                Assert.All(page.Letters, l => Assert.Equal(TextRenderingMode.Stroke, l.RenderingMode));
            }
            Directory.Delete(folder, true);
        }

        /// <summary>
        /// Compresses with default settings and no profile loaded. Every object whose /Filter is
        /// /FlateDecode must then inflate as a complete zlib stream.
        /// </summary>
        [Fact]
        public void CompressedFlateStreamsAreWholeZlibStreams()
        {
            string folder = Folder();
            string input = Path.Combine(folder, "in.pdf"), output = Path.Combine(folder, "out.pdf");
            File.WriteAllBytes(input, MakePdf());
            new PDFCompressor { ProfilesFolder = folder }.Compress(input, output);

            // SharpZipLib inflates a stream to its end and checks its Adler-32 checksum.
            var flate = PdfReader.Open(output, PdfDocumentOpenMode.Import).Internals.GetAllObjects()
                .OfType<PdfDictionary>().Where(d => d.Elements["/Filter"] + "" == "/FlateDecode").ToList();
            // Guards the loop below from passing with nothing to check.
            Assert.NotEmpty(flate);
            // CopyTo throws on a truncated stream or a bad checksum, and that fails the test.
            foreach (PdfDictionary d in flate)
                new InflaterInputStream(new MemoryStream(d.Stream.Value)).CopyTo(Stream.Null);
        }

        /// <summary>
        /// Waits for the Finished event rather than polling, then checks the status, the errors and
        /// that the output holds data.
        /// </summary>
        [Fact]
        public void CompressAsyncReportsItsEndThroughFinished()
        {
            byte[] pdf = MakePdf();
            var output = new MemoryStream();
            var done = new ManualResetEvent(false);

            AsyncData data = new PDFCompressor().CompressAsync(new MemoryStream(pdf), output);
            data.Finished += () => done.Set();

            // Gives up after 120000 ms, two minutes.
            Assert.True(done.WaitOne(120000));
            Assert.Equal(AsyncData.Status.succeeded, data.ProcessingStatus);
            Assert.Empty(data.Errors);
            // The output must hold at least one byte and no more than half of the input.
            Assert.InRange(output.Length, 1, pdf.Length / 2);
        }

        [Fact]
        public void DamagedPdfIsReportedAsAnError()
        {
            string folder = Folder();
            // The first 5000 bytes keep the header and the first three objects but end inside the
            // image data. No cross-reference table or trailer remains.
            byte[] damaged = MakePdf().Take(5000).ToArray();
            string input = Path.Combine(folder, "bad.pdf"), output = Path.Combine(folder, "out.pdf");
            File.WriteAllBytes(input, damaged);

            var compressor = new PDFCompressor();
            // On failure Compress returns 0, records errors and leaves no output file.
            Assert.Equal(0, compressor.Compress(input, output));
            Assert.NotEmpty(compressor.Errors);
            Assert.False(File.Exists(output));

            // Fails at once, maybe before a Finished handler could be added: polled as PDFmdx does.
            var stream = new MemoryStream();
            AsyncData data = compressor.CompressAsync(new MemoryStream(damaged), stream);
            // Polls at most 600 times 100 ms, 60 s. The loop stops once the status compares at or
            // above succeeded, so it relies on the enum order of the finished states.
            for (int i = 0; i < 600 && data.ProcessingStatus < AsyncData.Status.succeeded; i++)
                Thread.Sleep(100);
            Assert.Equal(AsyncData.Status.error, data.ProcessingStatus);
            Assert.NotEmpty(data.Errors);
            // Nothing may be written to the output stream when the input fails.
            Assert.Equal(0, stream.Length);

            // A file that is not there fails the same way instead of ending the process.
            data = compressor.CompressAsync(Path.Combine(folder, "missing.pdf"), output);
            // Same polling as for the damaged stream.
            for (int i = 0; i < 600 && data.ProcessingStatus < AsyncData.Status.succeeded; i++)
                Thread.Sleep(100);
            Assert.Equal(AsyncData.Status.error, data.ProcessingStatus);
            Assert.NotEmpty(data.Errors);
        }

        [Fact]
        public void ProfilesExportedAndImportedComeBackEqual()
        {
            // Three separate folders: the source profiles, the target profiles and the exported
            // bundle.
            string from = Folder(), to = Folder(), file = Path.Combine(Folder(), "all.ppcx");
            // Suffix, SaveMode and ApplicationData are set next to CompressionData, so the final
            // text comparison also covers them.
            var source = new PDFCompressor { ProfilesFolder = from, Suffix = "_small", SaveMode = PDFCompressor.Savemode.outputFolder };
            source.CompressionData.PDFFormat = "1.4";
            source.CompressionData.RemoveBookmarks = true;
            source.CompressionData.GrayImageSettings.OptimizeResolutionResolution = new SizeF(100, 100);
            source.ApplicationData["async"] = "yes";
            source.SaveProfile("office");
            source.SaveProfile("scans");
            source.Export(source.GetProfiles(), file);

            var target = new PDFCompressor { ProfilesFolder = to };
            // Lists the profile names inside the bundle without importing them; they are sorted
            // before comparing.
            Assert.Equal(new[] { "office", "scans" }, target.GetProfilesFromPfx(file).OrderBy(s => s));
            target.Import(file, new[] { "office" });
            // Only the profile asked for is imported, so "scans" must not appear.
            Assert.Equal(new[] { "office" }, target.GetProfiles());

            // Loading the imported profile and saving it again gives back the file it came from.
            target.LoadProfile("office");
            target.SaveProfile("again");
            // Compares the whole .ppc text, so every saved setting must survive export, import,
            // load and save.
            Assert.Equal(File.ReadAllText(Path.Combine(from, "office.ppc")), File.ReadAllText(Path.Combine(to, "again.ppc")));
        }

        [Fact]
        public void ProfilesControlOpensInAFormAndCreatesTheDefaultProfile()
        {
            string folder = Folder();
            using (var form = new Form())
            {
                // The folder is empty, so the profile that must exist afterwards can only come
                // from CreateDefaultProfile.
                var control = new ProfilesControl { ProfilesFolder = folder, CreateDefaultProfile = true };
                form.Controls.Add(control);
                form.Show();
                // Showing the form and pumping messages lets the control run its load handling
                // before the checks.
                Application.DoEvents();

                Assert.True(File.Exists(Path.Combine(folder, "default.ppc")));
                Assert.Equal("default", control.CurrentProfile);
            }
        }
    }
}
