/*
 * Works out where a PDF should be cut into separate documents, and writes exported copies of a PDF
 * in other formats. Split opens the PDF in the text engine and loads every .pmdx template in a
 * folder. It keeps the layouts whose names appear in the stationeries list and tries each against
 * the document. For the first matched layout that yields split points, it merges the pages found
 * by three rules (fixed page counts, text changes in an area, a per-page condition) and returns
 * the 1-based first page of each part. Exports is independent and needs only an existing PDF path.
 */
using System;
using System.IO;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using System.Security.Cryptography;
using System.Xml;
using System.Xml.XPath;
using Vintasoft.Barcode;
using VintaPlugin;
using PDFmdxCore;
using PDF2DOCXConverter;
using Vintasoft.Imaging.Pdf;

namespace PDFmdx
{
    public partial class PDFmdxHelper
    {
        /// <summary>
        /// Writes each requested export next to dst with the same base name and a new extension, so
        /// report.pdf with Txt and Docx set gives report.txt and report.docx. The text export
        /// appends CRLF after each page's text content. The other formats share one converter,
        /// whose OutputFormat is switched before each Convert call; the Xls flag writes a .xlsx
        /// file.
        /// </summary>
        private static void Exports(string dst, PDFExport exports, bool info)
        {

            if (exports.Txt)
            {
                using (var doc = new Vintasoft.Imaging.Pdf.PdfDocument(dst))
                {
                    string text = "";
                    foreach (var page in doc.Pages)
                    {
                        text += page.TextRegion.TextContent + "\r\n";
                    }
                    File.WriteAllText(Path.ChangeExtension(dst, ".txt"), text);
                }
            }

            // The converter is unlocked and loaded with the profile even when no converter format
            // is requested; info is passed to Unlock as given.
            PDF2DOCXConverter.Converter.Unlock(info);
            Converter conv = new Converter();
            conv.LoadProfile(exports.ProfileName);
            if (exports.Docx)
            {
                conv.OutputFormat = Converter.Format.Docx;
                conv.Convert(dst, Path.ChangeExtension(dst, ".docx"), "");
            }

            if (exports.Rtf)
            {
                conv.OutputFormat = Converter.Format.Rtf;
                conv.Convert(dst, Path.ChangeExtension(dst, ".rtf"), "");
            }

            if (exports.Html)
            {
                conv.OutputFormat = Converter.Format.Html;
                conv.Convert(dst, Path.ChangeExtension(dst, ".html"), "");
            }

            if (exports.Xml)
            {
                conv.OutputFormat = Converter.Format.XML;
                conv.Convert(dst, Path.ChangeExtension(dst, ".xml"), "");
            }

            if (exports.Xls)
            {
                conv.OutputFormat = Converter.Format.XLSX;
                conv.Convert(dst, Path.ChangeExtension(dst, ".xlsx"), "");
            }
        }
   
        /// <summary>
        /// Returns the 1-based first page of each part, for example {1, 4, 7}. When the PDF cannot
        /// be opened, no layout matches, or no split rule fires, the result is {1}: the whole
        /// document as one part. error is passed by reference into the runner calls, templatesCache
        /// goes to LoadRunnerTemplate, and timeout and retries go only to engine.Open.
        /// </summary>
        public static int[] Split(string templatesFolder, string pdfPath, string[] stationeries, ref string error, int procId, Dictionary<string, BrimelorTemplate> templatesCache, int timeout, int retries)
        {
            VintaEngine engine = new VintaEngine();
            if (engine == null)
            {
                throw new Exception("Cannot create the text engine");
            }

            // A null document skips all matching and leads to the default {1} at the end.
            PdfDocument ret = engine.Open(pdfPath, false, timeout, retries);
            if (ret != null)
            {
                PDFmdxRunner runner = new PDFmdxRunner();
                // Page sizes are read once, and their count is the page count every split rule
                // below works with.
                PageSize[] wpageSizes = engine.GetPageSizes();
     
                Dictionary<KeyValuePair<string, string>, RunnerTemplate> runnerTemplatesStationeries = new Dictionary<KeyValuePair<string, string>, RunnerTemplate>();
                // Only .pmdx files directly inside templatesFolder are read, and each file name
                // without its extension becomes the template name.
                string[] brimelorPaths = Directory.GetFiles(templatesFolder, "*.pmdx");
                foreach (string brimelorPath in brimelorPaths)
                {
                    string templateName = Path.GetFileNameWithoutExtension(brimelorPath);
                    BrimelorTemplate brimelorTemplate = new BrimelorTemplate();
                    brimelorTemplate.Load(templateName, brimelorPath);
                    foreach (BrimelorLayout brimelorLayout in brimelorTemplate.Layouts)
                    {
                        foreach (string stationery in stationeries)
                        {
                            // Layout names are compared with stationery names after lowercasing
                            // both, so stationery "invoice" selects layout "Invoice". Each
                            // selected layout is keyed by its (template name, layout name) pair,
                            // and a null runner template is left out.
                            if (stationery.ToLower() == brimelorLayout.Name.ToLower())
                            {
                                RunnerTemplate runnerTemplate = runner.LoadRunnerTemplate(templateName, brimelorLayout.Name, templatesFolder, ref error, templatesCache);
                                if (runnerTemplate != null)
                                {
                                    runnerTemplatesStationeries.Add(new KeyValuePair<string, string>(templateName, brimelorLayout.Name), runnerTemplate);
                                }
                            }

                        }
                    }

                    foreach (KeyValuePair<string, string> temstat in runnerTemplatesStationeries.Keys)
                    {
                        RunnerTemplate runnerTemplate = runnerTemplatesStationeries[temstat];

                        runner.ApplyOffsets(engine, runnerTemplate, wpageSizes);
                        string changedTemplateName = runner.MatchTemplate(engine, wpageSizes, runnerTemplate, false, true, runnerTemplate.MinHeight, ref error, "", -1, temstat.Value, procId);
                        // A non-empty name from MatchTemplate is treated as a match; an empty one
                        // moves on to the next collected layout.
                        if (changedTemplateName.Length > 0)
                        {
                            List<Split> splits = new List<Split>();
                            // sBase collects the pages of the first part, the pages before the
                            // first split point.
                            Split sBase = new Split(0, null);

                            // Nothing is split unless the template enables splitting. The three
                            // rules below can all be active at once, and their split pages are
                            // merged into one list.
                            if (runnerTemplate.SplitDocument)
                            {
                                if (runnerTemplate.SplitPages)
                                {
                                    // Fixed-size parts: a SplitCount below 1 is raised to 1, and a
                                    // split is placed every page_count pages. For example, 7 pages
                                    // with SplitCount 3 give 0-based split pages 3 and 6, so parts
                                    // start on pages 1, 4 and 7. This rule never adds page 0.
                                    int page_count = runnerTemplate.SplitCount;
                                    if (page_count < 1)
                                    {
                                        page_count = 1;
                                    }
                                    for (int j = page_count; j < wpageSizes.Length; j += page_count)
                                    {
                                        splits.Add(new Split(j, null));
                                    }
                                }
                                if (runnerTemplate.SplitOnChange && runnerTemplate.SplitArea.Length > 0)
                                {
                                    // A page starts a new part when its SplitArea text is
                                    // non-empty and differs from the last non-empty text seen.
                                    // Empty text is skipped and does not reset the comparison. For
                                    // texts A, empty, A, B on pages 0 to 3, the only split is page
                                    // 3. The first non-empty text only seeds prevValue, so this
                                    // rule never adds page 0.
                                    string prevValue = "";
                                    runner.ApplyOffsets(engine, runnerTemplate, wpageSizes);
                                    for (int p = 0; p < wpageSizes.Length; p++)
                                    {
                                        string val = runner.GetText(engine, runnerTemplate.SplitArea, wpageSizes[p], p, runnerTemplate);
                                        if (prevValue == "")
                                        {
                                            prevValue = val;
                                        }
                                        else if (val.Length > 0)
                                        {
                                            if (prevValue != val)
                                            {
                                                prevValue = val;

                                                bool found = false;
                                                // A page already in the list is not added again;
                                                // this check also covers pages added by the
                                                // fixed-size rule.
                                                foreach (Split split in splits)
                                                {
                                                    if (split.Page == p)
                                                    {
                                                        found = true;
                                                        break;
                                                    }

                                                }
                                                if (!found)
                                                {
                                                    splits.Add(new Split(p, null));
                                                }
                                            }

                                        }


                                    }
                                }
                                if (runnerTemplate.SplitOnCondition)
                                {
                                    for (int p = 0; p < wpageSizes.Length; p++)
                                    {
                                        // Each page is tested against only the first split
                                        // condition, or against null when there are none. An empty
                                        // string from MatchCondition marks the page as the start
                                        // of a new part; this is the one rule that can add page 0.
                                        string ret1 = runner.MatchCondition(runnerTemplate.AreaList, engine, runnerTemplate.SplitConditions.Conditions.Length == 0 ? null : runnerTemplate.SplitConditions.Conditions[0], wpageSizes, runnerTemplate, true, runnerTemplate.MinHeight, 0, -1, p, "S", new string[1] { temstat.Value }, true, procId);
                                        if (ret1 == "")
                                        {
                                            bool found = false;
                                            foreach (Split split in splits)
                                            {
                                                if (split.Page == p)
                                                {
                                                    found = true;
                                                    break;
                                                }

                                            }
                                            if (!found)
                                            {
                                                splits.Add(new Split(p, null));
                                            }
                                        }

                                    }
                                }
                                // After sorting by page, a split at page 0 is dropped because the
                                // first part already starts there. At most one such entry exists,
                                // since only the condition rule can add page 0 and it checks for
                                // duplicates.
                                if (splits.Count > 0)
                                {
                                    splits.Sort();

                                    if (splits[0].Page == 0)
                                    {
                                        splits.RemoveAt(0);
                                    }
                                    int s_page = 0;
                                    int s;
                                    List<int> spages = new List<int>();
                                    
                                    
                                    // Runs one step past the last split so the final part reaches
                                    // the last page. Each step records s_page + 1 and gives the
                                    // 1-based pages s_page+1 through e_page+1 to sBase for the
                                    // first part, or to the previous split for later parts. With 5
                                    // pages and splits at 2 and 4, the parts are 1-2, 3-4 and 5,
                                    // and the result is {1, 3, 5}.
                                    for (s = 0; s <= splits.Count; s++) {
                                        int e_page;
                                        if (s < splits.Count)
                                        {
                                            e_page = splits[s].Page - 1;  
                                        } else {
                                            e_page = wpageSizes.Length - 1;
                                        }
                                        
                                        spages.Add(s_page + 1);
                                        if (s == 0)
                                        {
                                            for (int p = s_page + 1; p <= e_page + 1; p++)
                                            {
                                                sBase.Pages.Add(p);
                                            }
                                        }
                                        else
                                        {
                                            for (int p = s_page + 1; p <= e_page + 1; p++)
                                            {
                                                splits[s - 1].Pages.Add(p);
                                            }
                                        }
                                        s_page = e_page + 1;
                                    }
                                    // Returns at the first matched layout whose rules produced
                                    // split points, so layouts later in the dictionary are not
                                    // tried.
                                    engine.Close();
                                    return spages.ToArray();
                                }     
                            }
                        }
                    }
                }


                // Reached when no layout produced split points; the default single part is
                // returned below.
                engine.Close();

            }
            return new int[1] { 1 };
        }
    }
}
