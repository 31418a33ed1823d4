/*
 * Converts a PDF in place to PDF/A-1b or PDF/A-3b through the imaging library, with a fallback
 * that rasterizes pages. DoPDFA first tries a plain conversion. When that fails and image
 * conversion is allowed, ConvertToPDFImage renders the failing pages (or all pages) as images with
 * an invisible text layer, and the result is converted again. ConvertToPDFAVS writes to a temp
 * file and copies it over the source only on success; on failure it runs VerifyPDFA on the temp
 * output to collect the zero-based indices of failing pages. CheckFeature caches the SysInfo
 * result in a static field until ResetFeatures clears it.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using Vintasoft.Imaging.Pdf.Tree;
using Vintasoft.Imaging.Pdf.Processing.PdfA;
using Vintasoft.Imaging.Pdf.Processing;
using Vintasoft.Imaging.Processing;
using Vintasoft.Imaging.Pdf;
using NETCommon.Shell;
using Vintasoft.Imaging;
using NETCommon;

namespace renteBex.Core
{
    public class renteBexPDFA
    {
        static bool? feature = null;
        public static void ResetFeatures()
        {
            feature = null;
        }

        public static bool CheckFeature()
        {
            // The app id is read from AppDomain data under "renteBex_APPID" only on the first
            // call. After that the cached result is returned until ResetFeatures sets the field
            // back to null.
            if (!feature.HasValue)
            {
                string appid = (string)AppDomain.CurrentDomain.GetData("renteBex_APPID");
                feature = SysInfo.CheckInfoEx(appid, 1, 4);
            }
            return feature.Value;
        }


        /// <summary>
        /// Returns whether the file passes the chosen PDF/A level (1, 2 or 3, each the b variant).
        /// Each activated trigger adds a "name (N matches)" line to errors. Every page that is a
        /// trigger target is stored in errorPages under its zero-based index, so a page hit by
        /// several triggers appears once. Any exception, including one from a v outside 1 to 3,
        /// yields false.
        /// </summary>
        static bool VerifyPDFA(string file, int v, List<string> errors, Dictionary<PdfPage, int> errorPages)
        {
            try
            {
                Log2.Common.LogFileEx.Init("debug_log2");
                PdfAVerifier verifier = null;
                switch (v)
                {
                    case 1:
                        verifier = new PdfA1bVerifier();
                        break;
                    case 2:
                        verifier = new PdfA2bVerifier();
                        break;
                    case 3:
                        verifier = new PdfA3bVerifier();
                        break;
                }

                ProcessingState state = new ProcessingState();
                state.Progress += delegate (object x, ProgressEventArgs y)
                {
                };

                using (var doc = new PdfDocument(file))
                {
                    var res = verifier.Verify(doc, state);
                    try
                    {
                        if (!res.IsPassed)
                        {
                            foreach (var command in res.ActivatedTriggers.Keys)
                            {
                                errors.Add(string.Format("{0} ({1} matches)", command, res.ActivatedTriggers[command].Count));
                                foreach (TriggerActivationResult item in res.ActivatedTriggers[command])
                                {
                                    if (item.Target is PdfPage)
                                    {
                                        PdfPage p = (PdfPage)item.Target;
                                        errorPages[p] = p.Document.Pages.IndexOf(p);
                                    }
                                }
                            }
                        }
                        // IsPassed is read before the finally disposes the result, so the returned
                        // value does not depend on the disposed object.
                        return res.IsPassed;
                    }
                    finally
                    {
                        res.Dispose();
                    }
                }

            }
            catch
            {
                return false;
            }
        }

        /// <summary>
        /// Output goes to a temp file, which on success is copied over filePath with overwrite and
        /// then deleted; the copy result is returned. On failure the converter's triggers are added
        /// to errors, and the temp output is verified to find the failing pages. Their zero-based
        /// indices go into errorPages2 as both key and value for ConvertToPDFImage, and false is
        /// returned. Any exception also yields false.
        /// </summary>
        static bool ConvertToPDFAVS(string filePath, int v, List<string> errors, Dictionary<int, int> errorPages2)
        {
            try
            {
                Log2.Common.LogFileEx.Init("debug_log2");
                PdfAConverter converter = null;
                // Only 1, 2 and 3 select a converter; DoPDFA passes 3 when its flag is set and 1
                // otherwise. Each converter gets Flate as its LZW fixup compression.
                switch (v)
                {
                    case 1:
                        converter = new PdfA1bConverter();
                        ((PdfA1bConverter)converter).LzwFixupCompression = PdfCompression.Flate;
                        break;
                    case 2:
                        converter = new PdfA2bConverter();
                        ((PdfA2bConverter)converter).LzwFixupCompression = PdfCompression.Flate;
                        break;
                    case 3:
                        converter = new PdfA3bConverter();
                        ((PdfA3bConverter)converter).LzwFixupCompression = PdfCompression.Flate;
                        break;
                }
                // The default CMYK and RGB ICC profiles come from embedded resources, and the RGB
                // one is also used as the output intent profile.
                converter.DefaultCmykIccProfile = Properties.Resources.DefaultCMYK;
                converter.DefaultRgbIccProfile = Properties.Resources.DefaultRGB;
                converter.OutputIntentDestIccProfile = Properties.Resources.DefaultRGB;

                ProcessingState state = new ProcessingState();
                state.Progress += delegate (object x, ProgressEventArgs y)
                {
                };

                string temp = FileName.GetTempFile("pdf");

                var result = converter.Convert(filePath, temp, state);
                string desc = result.Description;

                if (result.IsSuccessful)
                {
                    bool copied = FileName.SafeCopyFile(temp, filePath, true);
                    FileName.SafeDeleteFile(temp);
                    return copied;
                }
                else
                {
                    foreach (var command in result.ActivatedTriggers.Keys)
                    {
                        errors.Add(string.Format("{0} ({1} matches)", command, result.ActivatedTriggers[command].Count));
                    }

                    Dictionary<PdfPage, int> errorPages = new Dictionary<PdfPage, int>();
                    List<string> errors2 = new List<string>();

                    // The messages of this verification go to a throwaway list, because errors
                    // already holds the converter's trigger lines. Only the page indices are kept.
                    if (!VerifyPDFA(temp, v, errors2, errorPages))
                    {
                        foreach (var pair in errorPages)
                        {
                            errorPages2[pair.Value] = pair.Value;
                        }
                    }

                    FileName.SafeDeleteFile(temp);
                    return false;
                }
            }
            catch
            {
                return false;
            }
        }

        /// <summary>
        /// Builds a new PDF 1.4 document in a temp file and returns its path, or "" on failure; the
        /// caller deletes the file. Page i is rasterized when errorPages holds i or is empty, so an
        /// empty map renders every page. Other pages are copied unchanged.
        /// </summary>
        static string ConvertToPDFImage(string sourceFilePath, int res, Dictionary<int, int> errorPages)
        {
            string tempOut = "";
            try
            {
                tempOut = FileName.GetTempFile("pdf");
                using (var src = new PdfDocument(sourceFilePath))
                {
                    using (var outDoc = new PdfDocument(PdfFormat.Pdf_14))
                    {
                        // The rendering scale is relative to 96 dpi: res 300 gives 300 / 96 =
                        // 3.125, and the image is then tagged with 300 × 300 dpi.
                        float scale = (float)(res) / 96;
                        for (int i = 0; i < src.Pages.Count; i++)
                        {
                            if (errorPages.ContainsKey(i) || errorPages.Count == 0)
                            {
                                var image = src.Pages[i].Render(scale);

                                image.Resolution = new Resolution(res, res);
                                outDoc.Pages.Add(image);
                                var gra = outDoc.Pages[outDoc.Pages.Count - 1].GetGraphics();

                                // A TrueType font from the Windows fonts folder is loaded for each
                                // rendered page and carries the hidden text.
                                var font = outDoc.FontManager.CreateCIDFontFromTrueTypeFont(@"c:\windows\fonts\arial.ttf");
                                if (!src.Pages[i].TextRegion.IsEmpty)
                                {
                                    // Each source word is redrawn as invisible text at its first
                                    // symbol's position and font size, so the image page still
                                    // carries the text. A word that throws, for example one with
                                    // no symbols, is skipped.
                                    foreach (var item in src.Pages[i].TextRegion.GetWords())
                                    {
                                        try
                                        {
                                            var left = item.Rectangle.Left;
                                            var top = item.Rectangle.Top;
                                            var height = Math.Abs(item.Rectangle.Height);
                                            var s1 = item.TextContent;
                                            var fn = item.Symbols[0].TextSymbol.Font.FontName;
                                            height = item.Symbols[0].FontSize;
                                            left = item.Symbols[0].Region.Bounds.Left;
                                            top = item.Symbols[0].Region.Bounds.Top;

                                            gra.SetTextRenderingMode(Vintasoft.Imaging.Pdf.Content.TextRenderingMode.Invisible);
                                            gra.DrawString(s1, font, height, left, top);
                                        }
                                        catch
                                        {

                                        }
                                    }
                                }
                                gra.Dispose();
                            }
                            else
                            {
                                outDoc.Pages.Add(src.Pages[i]);
                            }
                        }
                        outDoc.Save(tempOut);
                    }
                }
                return tempOut;
            }
            catch
            {
                FileName.SafeDeleteFile(tempOut);
                return "";
            }

        }

        /// <summary>
        /// Returns whether filePath ended up as a PDF/A file. When v is true the target is
        /// PDF/A-3b, otherwise PDF/A-1b; res is the dpi used for rasterized pages. When the feature
        /// check fails, the file is stamped first.
        /// </summary>
        public static bool DoPDFA(string filePath, bool v, List<string> errors, bool convertToImage, int res)
        {
            if (!CheckFeature())
            {
                PdfNET.PdfDocument.Stamp(filePath);
            }

            Dictionary<int, int> errorPages = new Dictionary<int, int>();
            // Bookmarks are read from the original up front because the rasterized copies are new
            // documents. They are set on each copy before that copy is converted.
            var bms = PdfNET.PdfDocument.GetSimpleBookmarks(filePath);

            bool res1 = ConvertToPDFAVS(filePath, v ? 3 : 1, errors, errorPages);

            // Fallback order: render only the pages that failed verification (all pages if none
            // were found) and convert that. If it still fails, render every page and convert
            // again.
            if (!res1 && convertToImage)
            {
                string temp2 = ConvertToPDFImage(filePath, res, errorPages);
                try
                {
                    if (string.IsNullOrEmpty(temp2))
                        return false;

                    // The page indices and messages of the first attempt are dropped so that the
                    // next attempt reports only its own.
                    errorPages.Clear();
                    errors.Clear();

                    PdfNET.PdfDocument.SetSimpleBookmarks(temp2, bms);
                    if (!ConvertToPDFAVS(temp2, v ? 3 : 1, errors, errorPages))
                    {
                        // The second fallback renders every page of the original. errors is not
                        // cleared here, so it ends up holding the messages of both fallback
                        // attempts.
                        string temp4 = ConvertToPDFImage(filePath, res, new Dictionary<int, int>());
                        try
                        {
                            PdfNET.PdfDocument.SetSimpleBookmarks(temp4, bms);
                            if (!ConvertToPDFAVS(temp4, v ? 3 : 1, errors, new Dictionary<int, int>()))
                            {
                                return false;
                            }
                            else
                            {
                                Log.Warning("Normal PDF/A conversion failed. Some of the pages were rendered to image, at resolution: " + (res).ToString() + ".");
                                return FileName.SafeCopyFile(temp4, filePath, true);
                            }
                        }
                        catch
                        {
                            return false;
                        }
                        finally
                        {
                            FileName.SafeDeleteFile(temp4);
                        }
                    }

                    Log.Warning("Normal PDF/A conversion failed. Some of the pages were rendered to image, at resolution: " + (res).ToString() + ".");
                    // On success ConvertToPDFAVS has already replaced temp2 with its PDF/A
                    // version, and that version is copied over the original. The finally deletes
                    // temp2 on every path.
                    return FileName.SafeCopyFile(temp2, filePath, true);
                }
                finally
                {
                    FileName.SafeDeleteFile(temp2);
                }
            }
            else
                return res1;
        }
    }
}
