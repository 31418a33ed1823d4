// Stands in for the Vintasoft OCR SDK: Tesseract recognition through Debian's tesseract command
// (TSV output). Where the command or a language's data is missing, a page has no text.
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.Drawing;
using System.Drawing.Imaging;
using System.Globalization;
using System.IO;
using System.Linq;
using Vintasoft.Imaging.Ocr.Results;

namespace Vintasoft.Imaging.Ocr
{
    public enum OcrLanguage
    {
        NotSpecified = 0,
        Afrikaans, Albanian, Arabic, Azerbaijani, Basque, Belarusian, Bengali, Bulgarian, Catalan, Cherokee,
        ChineseSimplified, ChineseTraditional, Croatian, Czech, Danish, Dutch, English, Estonian, Finnish,
        FrankReich, French, Galician, German, Greek, Hebrew, Hindi, Hungarian, Icelandic, Indonesian,
        Italian, Japanese, Korean, Latvian, Lithuanian, Macedonian, Malay, Malayalam, Maltese, Norwegian,
        Polish, Portuguese, Romanian, Russian, SerbianCyrillic, Slovak, Slovenian, Spanish, Swahili,
        Swedish, Tagalog, Tamil, Telugu, Thai, Turkish, Ukrainian, Vietnamese,
        Belarussian = Belarusian,
        GermanFraktur = FrankReich,
        German_Frakturschrift = FrankReich,
        Serbian = SerbianCyrillic,
    }

    public enum RecognitionRegionType
    {
        Page,
        Word,
    }
}

namespace Vintasoft.Imaging.Ocr.Results
{
    public enum OcrRegionType
    {
        Text,
    }

    public abstract class OcrRegion
    {
        public abstract OcrRegionType Type { get; }
    }

    public class OcrPage
    {
        internal OcrPage(List<OcrRegion> regions)
        {
            Regions = regions.ToArray();
        }

        public OcrRegion[] Regions { get; private set; }
    }

    public class OcrTextRegion : OcrRegion
    {
        internal readonly List<OcrParagraph> paragraphs = new List<OcrParagraph>();

        public override OcrRegionType Type
        {
            get { return OcrRegionType.Text; }
        }

        public OcrParagraph[] Paragraphs
        {
            get { return paragraphs.ToArray(); }
        }
    }

    public class OcrParagraph
    {
        internal readonly List<OcrTextLine> lines = new List<OcrTextLine>();

        public OcrTextLine[] TextLines
        {
            get { return lines.ToArray(); }
        }
    }

    public class OcrTextLine
    {
        internal readonly List<OcrWord> words = new List<OcrWord>();

        public OcrWord[] Words
        {
            get { return words.ToArray(); }
        }
    }

    public class OcrWord
    {
        readonly Rectangle box;

        internal OcrWord(string text, float confidence, Rectangle box)
        {
            Text = text;
            Confidence = confidence;
            this.box = box;
        }

        public string Text { get; private set; }

        /// <summary>0 to 100.</summary>
        public float Confidence { get; private set; }

        /// <summary>In pixels of the recognized image.</summary>
        public Rectangle GetBoundingBox()
        {
            return box;
        }
    }
}

namespace Vintasoft.Imaging.Ocr.Tesseract
{
    public class TesseractOcrSettings
    {
        public OcrLanguage Language { get; set; } = OcrLanguage.English;
        public OcrLanguage[] Languages { get; set; }
        public RecognitionRegionType RecognitionRegionType { get; set; }
        public string CharWhiteList { get; set; }
    }

    public class TesseractOcr : IDisposable
    {
        static readonly Dictionary<OcrLanguage, string> codes = new Dictionary<OcrLanguage, string>
        {
            { OcrLanguage.Afrikaans, "afr" }, { OcrLanguage.Albanian, "sqi" }, { OcrLanguage.Arabic, "ara" },
            { OcrLanguage.Azerbaijani, "aze" }, { OcrLanguage.Basque, "eus" }, { OcrLanguage.Belarusian, "bel" },
            { OcrLanguage.Bengali, "ben" }, { OcrLanguage.Bulgarian, "bul" }, { OcrLanguage.Catalan, "cat" },
            { OcrLanguage.Cherokee, "chr" }, { OcrLanguage.ChineseSimplified, "chi_sim" }, { OcrLanguage.ChineseTraditional, "chi_tra" },
            { OcrLanguage.Croatian, "hrv" }, { OcrLanguage.Czech, "ces" }, { OcrLanguage.Danish, "dan" },
            { OcrLanguage.Dutch, "nld" }, { OcrLanguage.English, "eng" }, { OcrLanguage.Estonian, "est" },
            { OcrLanguage.Finnish, "fin" }, { OcrLanguage.FrankReich, "frk" }, { OcrLanguage.French, "fra" },
            { OcrLanguage.Galician, "glg" }, { OcrLanguage.German, "deu" }, { OcrLanguage.Greek, "ell" },
            { OcrLanguage.Hebrew, "heb" }, { OcrLanguage.Hindi, "hin" }, { OcrLanguage.Hungarian, "hun" },
            { OcrLanguage.Icelandic, "isl" }, { OcrLanguage.Indonesian, "ind" }, { OcrLanguage.Italian, "ita" },
            { OcrLanguage.Japanese, "jpn" }, { OcrLanguage.Korean, "kor" }, { OcrLanguage.Latvian, "lav" },
            { OcrLanguage.Lithuanian, "lit" }, { OcrLanguage.Macedonian, "mkd" }, { OcrLanguage.Malay, "msa" },
            { OcrLanguage.Malayalam, "mal" }, { OcrLanguage.Maltese, "mlt" }, { OcrLanguage.Norwegian, "nor" },
            { OcrLanguage.Polish, "pol" }, { OcrLanguage.Portuguese, "por" }, { OcrLanguage.Romanian, "ron" },
            { OcrLanguage.Russian, "rus" }, { OcrLanguage.SerbianCyrillic, "srp" }, { OcrLanguage.Slovak, "slk" },
            { OcrLanguage.Slovenian, "slv" }, { OcrLanguage.Spanish, "spa" }, { OcrLanguage.Swahili, "swa" },
            { OcrLanguage.Swedish, "swe" }, { OcrLanguage.Tagalog, "tgl" }, { OcrLanguage.Tamil, "tam" },
            { OcrLanguage.Telugu, "tel" }, { OcrLanguage.Thai, "tha" }, { OcrLanguage.Turkish, "tur" },
            { OcrLanguage.Ukrainian, "ukr" }, { OcrLanguage.Vietnamese, "vie" },
        };

        readonly string dataFolder;
        TesseractOcrSettings settings = new TesseractOcrSettings();

        /// <summary>The folder is used when it holds language data; else Tesseract's own data is used.</summary>
        public TesseractOcr(string dataFolder)
        {
            this.dataFolder = dataFolder;
        }

        public RegionOfInterest RecognitionRegion { get; set; }

        /// <summary>
        /// Only keeps the settings for later Recognize calls, and nothing is checked or loaded
        /// here; the SDK's Init starts the Tesseract engine with these settings.
        /// </summary>
        public void Init(TesseractOcrSettings settings)
        {
            this.settings = settings;
        }

        public OcrPage Recognize(VintasoftImage image)
        {
            var regions = new List<OcrRegion>();
            Bitmap bmp = image.Bitmap;
            Rectangle roi = RecognitionRegion == null ? new Rectangle(0, 0, bmp.Width, bmp.Height) : Rectangle.Intersect(RecognitionRegion.Rectangle, new Rectangle(0, 0, bmp.Width, bmp.Height));
            if (roi.Width <= 0 || roi.Height <= 0)
                return new OcrPage(regions);
            string png = Path.GetTempFileName();
            try
            {
                using (Bitmap part = bmp.Clone(roi, System.Drawing.Imaging.PixelFormat.Format32bppArgb))
                {
                    part.SetResolution(Math.Max(image.Resolution.Horizontal, 70), Math.Max(image.Resolution.Vertical, 70));
                    part.Save(png, ImageFormat.Png);
                }
                string tsv = Run(png);
                if (tsv != null)
                    Parse(tsv, roi.Location, regions);
            }
            finally
            {
                File.Delete(png);
            }
            return new OcrPage(regions);
        }

        string Run(string png)
        {
            var langs = settings.Languages != null && settings.Languages.Length > 0 ? settings.Languages : new[] { settings.Language };
            string lang = string.Join("+", langs.Where(codes.ContainsKey).Select(l => codes[l]).DefaultIfEmpty("eng"));
            string args = "\"" + png + "\" stdout -l " + lang;
            if (!string.IsNullOrEmpty(dataFolder) && Directory.Exists(dataFolder) && Directory.GetFiles(dataFolder, "*.traineddata").Length > 0)
                args += " --tessdata-dir \"" + dataFolder + "\"";
            if (settings.RecognitionRegionType == RecognitionRegionType.Word)
                args += " --psm 6";
            if (!string.IsNullOrEmpty(settings.CharWhiteList))
                args += " -c \"tessedit_char_whitelist=" + settings.CharWhiteList + "\"";
            args += " tsv";
            try
            {
                var psi = new ProcessStartInfo("tesseract", args) { UseShellExecute = false, RedirectStandardOutput = true, RedirectStandardError = true, CreateNoWindow = true };
                using (Process p = Process.Start(psi))
                {
                    p.ErrorDataReceived += (s, e) => { };
                    p.BeginErrorReadLine();
                    string output = p.StandardOutput.ReadToEnd();
                    p.WaitForExit();
                    return p.ExitCode == 0 ? output : null;
                }
            }
            catch (System.ComponentModel.Win32Exception)
            {
                return null;
            }
        }

        /// <summary>TSV columns: level page block paragraph line word left top width height confidence text.</summary>
        static void Parse(string tsv, Point offset, List<OcrRegion> regions)
        {
            var blocks = new Dictionary<string, OcrTextRegion>();
            var paragraphs = new Dictionary<string, OcrParagraph>();
            var lines = new Dictionary<string, OcrTextLine>();
            foreach (string row in tsv.Split('\n').Skip(1))
            {
                string[] c = row.TrimEnd('\r').Split('\t');
                if (c.Length < 12 || c[0] != "5" || c[11].Trim().Length == 0)
                    continue;
                string b = c[2], p = b + "." + c[3], l = p + "." + c[4];
                if (!blocks.ContainsKey(b))
                    regions.Add(blocks[b] = new OcrTextRegion());
                if (!paragraphs.ContainsKey(p))
                    blocks[b].paragraphs.Add(paragraphs[p] = new OcrParagraph());
                if (!lines.ContainsKey(l))
                    paragraphs[p].lines.Add(lines[l] = new OcrTextLine());
                Rectangle box = new Rectangle(int.Parse(c[6]) + offset.X, int.Parse(c[7]) + offset.Y, int.Parse(c[8]), int.Parse(c[9]));
                lines[l].words.Add(new OcrWord(c[11], float.Parse(c[10], CultureInfo.InvariantCulture), box));
            }
        }

        /// <summary>
        /// Does nothing in this stub, since no engine is kept between calls; the SDK's Shutdown
        /// stops the engine that Init started.
        /// </summary>
        public void Shutdown()
        {
        }

        /// <summary>
        /// Empty as well, since each Recognize here runs and ends its own tesseract process, so no
        /// engine is left to release.
        /// </summary>
        public void Dispose()
        {
        }
    }
}
