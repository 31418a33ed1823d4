/*
 * Scans a page for repeated rows of a runner template, turning each matching row into test
 * triades, and hands out a counter that is kept on disk. ProcessData moves a vertical offset down
 * the page in 0.2 steps and asks the runner for a group result at each offset. Where the runner's
 * data conditions match, it tries nearby offsets and keeps the longest text found for each field.
 * It then records field triades and computed Copy-field triades in a new test group and jumps past
 * the row. GetID reads, increments and rewrites a counter file, retrying while the file cannot be
 * accessed.
 */
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.IO;
using System.Threading;

namespace PDFmdx
{
    public partial class PDFmdxHelper
    {
        /// <summary>
        /// hh is the vertical offset passed to GetGroupResult and MatchCondition, and top and
        /// bottom bound it. triades is shared across calls: each triade that TestTriade accepts is
        /// appended to it, and the list is passed to TestTriade for every later candidate.
        /// </summary>
        static void ProcessData(float top, float bottom, PDFmdxRunner brimelorRunner, RunnerTemplate rt, List<RunnerArea> dataList, VintaPlugin.VintaEngine brimelorText,
            VintaPlugin.PageSize[] pageSizes, string origFile, string inFolder, string outFolder, KeyValuePair<string, string> template, int page, TestResult testResult,
            int origPage, TestGroup tg, List<RunnerArea> groupList, Dictionary<string, KeyValuePair<string, string>> result, string txt, string dst, string sysntaxBase,
            Dictionary<string, string> delim, string idxSep, TestGroup defGroup, GroupResult defResult, int procId, List<TestTriade> triades)
        {
            Debug.Print("intra");

            // Height of the tallest area in groupList; it stays 0 when groupList is empty.
            float maxpkt = 0;

            foreach (RunnerArea ra in groupList)
            {
                if (ra.Rect.Height > maxpkt) maxpkt = ra.Rect.Height;
            }

            // Example: top 100, bottom 700 and a tallest area of 20 scan hh from 80 while hh is
            // below 690. After a match the body advances hh further before the 0.2 step.
            for (float hh = top - maxpkt; hh < (bottom - maxpkt / 2); hh += 0.2f)
            {
                Debug.Print("y" + hh.ToString());
                var gr = brimelorRunner.GetGroupResult(dataList, rt, brimelorText, pageSizes, Path.GetFileName(origFile), inFolder, outFolder, origFile,
                    outFolder + @"\" + Path.GetFileName(origFile), template.Key, template.Value, true, rt.MinHeight, page, hh, rt.OcrLanguages, rt.OcrResolution, procId, false);
                string s = "";
                foreach (string ss in gr.Data.Keys)
                {
                    s = s + ss + " " + gr.Data[ss].Key + "|";
                }
                Debug.Print("      " + s);

                // An empty string from MatchCondition means the conditions held at this offset. A
                // condition set with no conditions is passed as null.
                if (brimelorRunner.MatchCondition(dataList, brimelorText, rt.DataConditions.Conditions.Length == 0 ? null : rt.DataConditions,
                    pageSizes, rt, true, rt.MinHeight, hh, -1, page, "U", new string[] { template.Value }, false, procId) == "")
                {
                    float bestoffset = 0;
                    // Refinement tries offsets from -1 up to just under 2 around hh, about 15 in
                    // all. For each offset that also matches, a field in gr takes gr1's entry when
                    // gr1's Key is longer. bestoffset keeps the last offset that improved any
                    // field, and stays 0 if none did.
                    for (float hh1 = -1f; hh1 < 2f; hh1 += 0.2f)
                    {
                        Debug.Print("   y1" + hh1.ToString());
                        var gr1 = brimelorRunner.GetGroupResult(dataList, rt, brimelorText, pageSizes, Path.GetFileName(origFile), inFolder, outFolder,
                            origFile, outFolder + @"\" + Path.GetFileName(origFile), template.Key, template.Value, true, rt.MinHeight,
                            page, hh + hh1, rt.OcrLanguages, rt.OcrResolution, procId, false);

                        s = "";
                        foreach (string ss in gr.Data.Keys)
                        {
                            s = s + ss + " " + gr.Data[ss].Key + "|";
                        }
                        Debug.Print("      " + s);
                        if (brimelorRunner.MatchCondition(dataList, brimelorText, rt.DataConditions.Conditions.Length == 0 ? null : rt.DataConditions,
                            pageSizes, rt, true, rt.MinHeight, hh + hh1, -1, page, "U", new string[] { template.Value }, false, procId) == "")
                        {
                            foreach (string key in gr1.Data.Keys)
                            {
                                if (gr.Data.ContainsKey(key))
                                {
                                    if (gr1.Data[key].Key.Length > gr.Data[key].Key.Length)
                                    {
                                        gr.Data[key] = gr1.Data[key];
                                        bestoffset = hh1;
                                    }
                                }
                            }
                        }
                    }
                    // Later steps start from the refined position: the triades' Y and the skip
                    // past the row.
                    hh += bestoffset;
                    if (testResult != null)
                    {
                        tg.LastPage = page + 1;
                        // itemHash stores each pair with Key and Value swapped relative to
                        // gr.Data, so itemHash[k].Key holds the field's Value.
                        Dictionary<string, KeyValuePair<string, string>> itemHash = new Dictionary<string, KeyValuePair<string, string>>();
                        TestPage tpage = testResult.GetPage(origPage);
                        TestGroup gtest = null;
                        gtest = new TestGroup(origPage);
                        foreach (string key in gr.Data.Keys)
                        {
                            foreach (RunnerArea ra in dataList)
                            {
                                // Only the first non-Copy area with this field's name is used.
                                // Copy fields are built below from placeholders instead.
                                if (ra.Name == key && rt.Types[ra.Id] != BrimelorFieldType.Copy)
                                {
                                    TestTriade tt = new TestTriade(key, gr.Data[key].Value, gr.Data[key].Key,
                                        gr.Rect, origPage, ra.Rect, 1);
                                    tt.Y = hh;
                                    // A triade joins gtest and the shared list only if TestTriade
                                    // accepts it. itemHash gets the value either way, so Copy
                                    // fields can still use it.
                                    if (TestTriade(tt, triades))
                                    {
                                        gtest.AddTriade(tt);
                                        triades.Add(tt);
                                    }
                                    itemHash[ra.Name] = new KeyValuePair<string, string>(gr.Data[key].Value, gr.Data[key].Key);
                                    break;
                                }
                            }
                        }

                        // calculating field values
                        foreach (RunnerArea ra in dataList)
                        {
                            // Copy areas that resize are computed from their CustomText template:
                            // value is filled from the Value side of each field and cmp from the
                            // Key side.
                            if (rt.Types[ra.Id] == BrimelorFieldType.Copy && ra.Group == SlidingType.With_Resizing)
                            {
                                string value = ra.CustomText;
                                string cmp = ra.CustomText;
                                // %RECORD_LEVEL% always becomes "S".
                                value = value.Replace("%RECORD_LEVEL%", "S");
                                cmp = cmp.Replace("%RECORD_LEVEL%", "S");
                                // Precedence follows order, because a replaced placeholder is
                                // gone: this row's fields first, then the group's earlier triades,
                                // then the page's triades.
                                foreach (string key in itemHash.Keys)
                                {
                                    value = value.Replace("%" + key + "%", itemHash[key].Key);
                                    cmp = cmp.Replace("%" + key + "%", itemHash[key].Value);
                                }
                                List<string> ss = new List<string>();
                                foreach (TestTriade ttr in tg.GetTriades())
                                {
                                    value = value.Replace("%" + ttr.TestField + "%", ttr.TestText);
                                    cmp = cmp.Replace("%" + ttr.TestField + "%", ttr.TestValue);
                                }
                                TestPage tpg1 = testResult.GetPage(origPage);
                                foreach (TestTriade ttr in tpg1.GetTriades())
                                {
                                    value = value.Replace("%" + ttr.TestField + "%", ttr.TestText);
                                    cmp = cmp.Replace("%" + ttr.TestField + "%", ttr.TestValue);
                                }

                                // Any placeholder still naming an area of the template is blanked.
                                // The names are gathered so TrimCustomFields can tidy what
                                // remains.
                                foreach (RunnerArea ia in rt.AreaList)
                                {
                                    value = value.Replace("%" + ia.Name + "%", "");
                                    cmp = cmp.Replace("%" + ia.Name + "%", "");
                                    ss.Add(ia.Name);
                                }
                                value = TrimCustomFields(value, ss);
                                cmp = TrimCustomFields(cmp, ss);
                                // Kind 2 marks a computed Copy triade, where kind 1 is used for a
                                // field read directly.
                                TestTriade tt1 = new TestTriade(ra.Name, value, cmp, gr.Rect, origPage, ra.Rect, 2);
                                tt1.Y = hh;
                                if (TestTriade(tt1, triades))
                                {

                                    gtest.AddTriade(tt1);
                                    triades.Add(tt1);
                                }
                            }
                        }

                        (defGroup == null ? tg : defGroup).AddGroup(gtest);
                    }

                    // ulozeni vysledku
                    string result1 = sysntaxBase;
                    // Names of the non-Copy areas of the template.
                    List<string> ss1 = new List<string>();
                    foreach (RunnerArea ra in rt.AreaList)
                    {
                        if (rt.Types[ra.Id] != BrimelorFieldType.Copy) ss1.Add(ra.Name);
                    }
                    // Each key in result takes this row's Key when gr has that field, and the
                    // stored result Key otherwise. It is written into result1 wrapped in its
                    // delimiter and followed by idxSep. Keys with no delimiter are left untouched.
                    foreach (string key in result.Keys)
                    {
                        string zn = result[key].Key;
                        foreach (string key1 in gr.Data.Keys)
                        {
                            if (key1 == key)
                            {
                                zn = gr.Data[key1].Key;
                                break;
                            }
                        }
                        if (delim.ContainsKey(key))
                        {
                            result1 = ReplaceField(result1, key, delim[key] + zn
                                + delim[key] + idxSep);
                        }
                    }
                    // The skip is half the smallest positive height among non-resizing group
                    // areas, capped at 10. Example: heights 4 and 12 give w = 4, so hh moves 2
                    // plus the loop's 0.2 and the same row is not matched again at the next
                    // offsets.
                    float w = 10;
                    foreach (RunnerArea ra in groupList)
                    {
                        if (ra.Group == SlidingType.Without_Resizing)
                        {
                            if (ra.Rect.Height > 0)
                            {
                                if (ra.Rect.Height < w) w = ra.Rect.Height;
                            }
                        }
                    }
                    hh += w / 2;
                }
            }
            Debug.Print("iese");
        }








        /// <summary>
        /// Returns the next value of a counter kept in PDFmdx\counter.dat under the common
        /// application data folder. If the file is missing, it writes and returns 1.
        /// </summary>
        static int GetID()
        {
            int result = 1;
            // The whole read-increment-write step is retried up to 100 times, 100 ms apart. If
            // every attempt throws, the last computed value is returned without having been
            // stored.
            for (int n = 0; n < 100; n++)
            {
                try
                {
                    var folder = System.IO.Path.Combine(Environment.GetFolderPath(System.Environment.SpecialFolder.CommonApplicationData), "PDFmdx");
                    Directory.CreateDirectory(folder);
                    folder = System.IO.Path.Combine(folder, "counter.dat");
                    if (File.Exists(folder))
                    {
                        var s = File.ReadAllText(folder);
                        // If the text does not parse, TryParse sets result to 0, so 0 is written
                        // and returned.
                        if (int.TryParse(s, out result))
                        {
                            result++;
                        }
                    }
                    File.WriteAllText(folder, result.ToString());
                    // Success leaves the loop before the sleep.
                    break;
                }
                catch
                {
                }
                // Any exception, such as another process holding the file, is swallowed and the
                // attempt repeats after this pause.
                Thread.Sleep(100);
            }
            return result;

        }





    }
}
