/*
 * Reads field values out of PDF pages for a processing template and decides which conditions,
 * pages and templates apply. LoadRunnerTemplate turns a stored template and one of its layouts
 * into a RunnerTemplate, with per-field settings held in dictionaries keyed by the field index.
 * ApplyOffsets records per-page anchor offsets on the areas, and the readers apply them through
 * OffsetZoom. GetResult, GetGroupResult and the GetText overloads place each area rectangle on the
 * real page, read it through a VintaEngine and clean it with TrimField. MatchCondition,
 * MatchDelete, DeletePages and MatchTemplate walk condition trees built of Root, AND, OR and
 * Condition nodes, and persistent values are cached on the RunnerArea objects between calls.
 */
using System;
using System.Collections.Generic;
using System.IO;
using VintaPlugin;
using System.Drawing;
using Vintasoft.Barcode;
using System.Windows.Forms;
using System.Threading;
using System.Xml;
using System.Text.RegularExpressions;
using System.Globalization;

namespace PDFmdx
{
    /// <summary>
    /// Main executable
    /// </summary>
    public class PDFmdxRunner
    {
        /// <summary>
        /// Returned for every field of type Filename by GetResult, the GetText overloads and the
        /// condition matchers. Nothing in this class assigns it, so it must be set from outside
        /// before Filename fields yield anything but an empty string.
        /// </summary>
        internal string fileName = "";
        internal bool test = false;
        string[] brimelorTemplates = null;
        string brimelorPath = "";
        /// <summary>
        /// Set when the runner is constructed; Start lets callers read or replace it, and nothing
        /// else in this class uses it.
        /// </summary>
        DateTime start = DateTime.Now;
        public DateTime Start
        {
            get { return start; }
            set { start = value; }
        }
        /// <summary>
        /// Job details that GetGroupResult substitutes into %JOB_ID%, %JOB_NAME% and %JOB_DESC%;
        /// GetResult takes its own job parameters instead and does not read these fields.
        /// </summary>
        public int JobId = 0;
        public string JobName = "";
        public string JobDesc = "";
        public string customEmail = "";

        public PDFmdxRunner()
        {
            // Templates are listed from a PDFmdx subfolder of the machine-wide application data
            // folder, and the Templates property reads this path.
            brimelorPath = Environment.GetFolderPath(Environment.SpecialFolder.CommonApplicationData)+"\\PDFmdx";
        }

        #region Get Fields Results
        /// <summary>
        /// Get the recognition results for a set of fields
        /// </summary>
        /// <param name="brimelorText">The PDF text recognizer</param>
        /// <param name="pageSizes">The pages sizes</param>
        /// <param name="filename"></param>
        /// <param name="inputFolder"></param>
        /// <param name="outputFolder"></param>
        /// <param name="inputPath"></param>
        /// <param name="outputPath"></param>
        /// <param name="rt">The runner template</param>
        /// <param name="includeHidden">Include hidden text</param>
        /// <param name="minHeight">Minimum text height</param>
        /// <param name="group">Group or data fields</param>
        /// <param name="languages">The languages to use</param>
        /// <param name="confidence">Characters confidence</param>
        /// <param name="resolution">OCR resolution</param>
        /// <param name="page">The page to use</param>
        /// <param name="pageShifts">The page shifts</param>
        /// <param name="barcodes">The barcodes that we are looking for</param>
        /// <param name="procId">ID of the process to use</param>
        /// <param name="layout">Layout value to use with values instead of text</param>
        /// <param name="jobId">Job ID of the splitting process to pass on</param>
        /// <param name="jobName">Job name of the splitting process to pass on</param>
        /// <param name="jobDesc">Job description of the splitting process to pass on</param>
        /// <returns>A dictionary with the results of the areas</returns>
        public Dictionary<string, KeyValuePair<string, string>> GetResult
            (VintaEngine brimelorText, PageSize[] pageSizes, string filename, string inputFolder, string outputFolder, string inputPath,
             string outputPath, RunnerTemplate rt, bool includeHidden,
             float minHeight, bool group, string[] languages, int confidence, int resolution, int page, int[] pageShifts,
             BarcodeData barcodes, int procId, string layout, int jobId, string jobName, string jobDesc)
        {
            // Builds one entry per field name whose Key is the value after TrimField and whose
            // Value is the raw text. Only areas whose sliding type fits the group flag are read in
            // the first pass, and Custom fields are composed from those entries in a second pass.
            // Each text comes from the file name, an already loaded persistent value, the page, or
            // the substituted DefaultText, and falls back to the layout value and then
            // DefaultValue when it is empty.
            Dictionary<string, KeyValuePair<string, string>> result = new Dictionary<string, KeyValuePair<string, string>>();
            foreach (RunnerArea ra in rt.AreaList)
            {
                // if we are computing groups
                if (group)
                {
                    // and it is not a group field
                    if (ra.Group == SlidingType.None)
                    {
                        continue;
                    }
                }
                else
                {
                    // if we are computing data
                    // and it is not a data field
                    if (ra.Group != SlidingType.None)
                    {
                        continue;
                    }
                }
                string str = "";
                // Filename fields take the runner's fileName field, not the filename parameter,
                // which only feeds the %FILENAME% placeholder.
                if (rt.Types[ra.Id] == BrimelorFieldType.Filename)
                {
                    str = fileName;
                }
                else if (ra.PersistentLoaded)
                {
                    // A persistent value read earlier by GetText is reused here without reading
                    // the page or applying page shifts.
                    str = ra.PersistentValue;
                }
                else
                {
                    // ra.Page is zero-based; a field with no area in the layout has -1 here, which
                    // later sends it to the DefaultText branch.
                    int pageNo = ra.Page; 
                    // With page shifts, the entry at pageNo + 1 is a one-based page that replaces
                    // the template page. Example: with shifts {0, 1, 4}, a field on page index 1
                    // reads shifts[2] = 4 and moves to index 3. A shorter array leaves the page
                    // unchanged.
                    if (pageShifts != null)
                    {
                        // if there are page shifts
                        if (pageShifts.Length > pageNo + 1)
                        {
                            // go to that page
                            pageNo = pageShifts[pageNo + 1] - 1;
                        }
                    }
                    // A page argument of 0 or more overrides both the template page and any shift,
                    // so every area is read from that single page.
                    if (page >= 0)
                    {
                        // if only one page is forced
                        // go to that page
                        pageNo = page;
                    }
                    // An area whose page index lies beyond the document leaves str empty, so it
                    // drops through to the layout value and DefaultValue below.
                    if (ra.HasArea && pageNo >= 0)
                    {
                        if (pageNo < pageSizes.Length)
                        {
                            // horz and vert hold how much larger the real page is than the page
                            // the layout was drawn on; they stay zero when the template records no
                            // size for this page.
                            float horz = 0;
                            float vert = 0;
                            if (rt.PageSizes.ContainsKey(pageNo))
                            {
                                SizeF sz = pageSizes[pageNo].Size;
                                SizeF rtsz = rt.PageSizes[pageNo];
                                horz = sz.Width - rtsz.Width;
                                vert = sz.Height - rtsz.Height;
                            }
                            // Alignment decides how that difference moves the area: near keeps it
                            // where it was drawn, center moves it by half, and any other position
                            // moves it by the whole difference. Example: a 215.9 wide page against
                            // a 210 wide template gives 5.9, or 2.95 when centred.
                            if (rt.HorzPosition == TemplatePosition.near)
                                horz = 0;
                            if (rt.HorzPosition == TemplatePosition.center)
                                horz /= 2;
                            if (rt.VertPosition == TemplatePosition.near)
                                vert = 0;
                            if (rt.VertPosition == TemplatePosition.center)
                                vert /= 2;
                            RectangleF rr = ra.Rect;
                            rr.Offset(horz, vert);

                            // Anchor offsets and zoom stored by ApplyOffsets for this page are
                            // applied after the alignment shift.
                            rr = OffsetZoom(rr, ra.GetOffset(pageNo), ra.GetZoom(pageNo), ra.GetCenter(pageNo));

                            // Numeric fields ask the engine for numeric text, and Barcode fields
                            // pass the barcode types the template lists under this field's name;
                            // other fields pass no barcode types.
                            str = GetText(brimelorText, rt, ra, pageNo, rr, includeHidden, minHeight,
                                languages, ra.OcrSettings, confidence, resolution, rt.OcrQuality, rt.Types[ra.Id] == BrimelorFieldType.Numeric,
                                rt.Types[ra.Id] == BrimelorFieldType.Barcode ? rt.BarcodeData.Barcodes[ra.Name].ToArray() : null);
                            str = str.Trim();
                        }
                    }
                    else
                    {
                        // Fields without an area take their layout text with placeholders such as
                        // %FILENAME% and %JOB_ID% filled in by Substitute, using this method's job
                        // arguments.
                        str = Substitute(ra.DefaultText, filename, inputFolder, inputPath,
                            rt.TemplateName, rt.LayoutName, procId, jobId, jobName, jobDesc);
                    }
                    // An empty reading falls back first to the value set for the current layout
                    // name and then to DefaultValue; a layout value that trims to empty also leads
                    // to DefaultValue.
                    if (str.Length == 0)
                    {
                        if (ra.LayoutValues.ContainsKey(layout))
                        {
                            str = ra.LayoutValues[layout].Trim();
                        }
                        if (str.Length == 0)
                        {
                            str = ra.DefaultValue;
                        }
                    }
                }
                // filstr is the cleaned value; the raw str is kept beside it and is what the raw
                // half of Custom substitutions uses.
                string filstr = TrimField(str, rt, ra);
                // When two areas share a name, the first entry stays unless its cleaned value is
                // empty, in which case the later area's values replace it.
                if (result.ContainsKey(ra.Name))
                {
                    // this is probably a field in the splitting template reused as a layout condition... it happens
                    if (result[ra.Name].Key.Length == 0)
                        result[ra.Name] = new KeyValuePair<string, string>(filstr, str);
                }
                else
                    result.Add(ra.Name, new KeyValuePair<string, string>(filstr, str));
            }
            // Custom fields are built only after every read field is in the dictionary, because
            // their text refers to other fields by name. This pass covers every Custom area
            // whatever the group flag is, and the indexer adds the entry even if the first pass
            // skipped that area.
            foreach (RunnerArea ra in rt.AreaList)
            {
                if (rt.Types[ra.Id] == BrimelorFieldType.Custom)
                {
                    // all substitutions have already been computed
                    string strf = ra.CustomText;
                    string strc = ra.CustomText;
                    foreach (string key in result.Keys)
                    {
                        // Each %name% is replaced twice: strf gets cleaned values and strc raw
                        // ones. Example: with Number stored as ("123", "0123"), CustomText
                        // "INV-%Number%" gives Key "INV-123" and Value "INV-0123". A Custom entry
                        // named inside another gets whatever it holds at that moment.
                        strf = strf.Replace("%" + key + "%", result[key].Key);
                        strc = strc.Replace("%" + key + "%", result[key].Value);
                    }
                    result[ra.Name] = new KeyValuePair<string, string>(strf, strc);
                }

            }
            return result;
        }
        /// <summary>
        /// Offset and zoom a rectangle
        /// </summary>
        /// <param name="rf">Rectangle to use</param>
        /// <param name="offset">Offset</param>
        /// <param name="zoom">Zoom</param>
        /// <param name="center">Center</param>
        /// <returns></returns>
        private RectangleF OffsetZoom(RectangleF rf, PointF offset, float zoom, PointF center)
        {
            // The rectangle grows or shrinks about its own centre when a zoom other than 0 or 1
            // and a non-empty centre are given; only the centre's emptiness is checked, not its
            // coordinates. Example: X 10, Width 20 and zoom 1.5 give X 10 - 20 * 0.5 / 2 = 5 and
            // Width 30.
            if (!center.IsEmpty && zoom != 1 && zoom != 0)
            {
                rf = new RectangleF(rf.X - (rf.Width * (zoom - 1)) / 2, rf.Y - (rf.Height * (zoom - 1)) / 2, rf.Width * zoom, rf.Height * zoom);
            }
            // The anchor offset is added after the zoom, so it moves the already resized
            // rectangle.
            rf.X += offset.X;
            rf.Y += offset.Y;
            return rf;
        }
        /// <summary>
        /// Get results for a group
        /// </summary>
        /// <param name="groupList">List of areas for the group</param>
        /// <param name="rt">Runner Template to use</param>
        /// <param name="brimelorText">The text engine to use</param>
        /// <param name="pageSizes">Page sizes</param>
        /// <param name="filename"></param>
        /// <param name="inputFolder"></param>
        /// <param name="outputFolder"></param>
        /// <param name="inputPath"></param>
        /// <param name="outputPath"></param>
        /// <param name="templateName"></param>
        /// <param name="layoutName"></param>
        /// <param name="includeHidden">Include hidden text</param>
        /// <param name="minHeight">Minimum text height</param>
        /// <param name="page">Page index</param>
        /// <param name="vertShift">Correct vertical shift</param>
        /// <param name="languages">OCR languages</param>
        /// <param name="resolution">Resolution to use for OCR</param>
        /// <param name="procId">ID of this process</param>
        /// <param name="expand"></param>
        /// <returns></returns>
        public GroupResult GetGroupResult(List<RunnerArea> groupList, RunnerTemplate rt, VintaEngine brimelorText, PageSize[] pageSizes,
            string filename, string inputFolder, string outputFolder, string inputPath,
             string outputPath, string templateName, string layoutName, bool includeHidden, float minHeight, int page, float vertShift,
             string[] languages, int resolution, int procId, bool expand = false)
        {
            // Reads the fields of one sliding group on one page into a GroupResult. Unlike
            // GetResult, it takes the template size from the area's own template page but the real
            // size from the page argument, adds vertShift to follow a group that has slid down the
            // page, and substitutes with the runner's JobId, JobName and JobDesc fields. A null
            // template yields an empty Data dictionary.
            GroupResult result = new GroupResult(page);
            result.Data = new Dictionary<string, KeyValuePair<string, string>>();
            // pageSizes[page] is read before any range check, so page must be a valid index. On
            // pages turned 90 or 270 degrees the slide is applied along X instead of Y.
            bool rotated = (pageSizes[page].Rotation == 90 || pageSizes[page].Rotation == 270);
            if (rt != null)
            {
                foreach (RunnerArea ra in groupList)
                {
                    string str = "";
                    if (ra.HasArea)
                    {
                        if (page < pageSizes.Length)
                        {
                            float horz = 0;
                            float vert = 0;
                            if (rt.PageSizes.ContainsKey(ra.Page))
                            {
                                SizeF sz = pageSizes[page].Size;
                                SizeF rtsz = rt.PageSizes[ra.Page];
                                horz = sz.Width - rtsz.Width;
                                vert = sz.Height - rtsz.Height;
                            }
                            if (rt.HorzPosition == TemplatePosition.near)
                                horz = 0;
                            if (rt.HorzPosition == TemplatePosition.center)
                                horz /= 2;
                            if (rt.VertPosition == TemplatePosition.near)
                                vert = 0;
                            if (rt.VertPosition == TemplatePosition.center)
                                vert /= 2;
                            RectangleF rr = ra.Rect;
                            if (rotated)
                                rr.Offset(horz + vertShift, vert);
                            else
                                rr.Offset(horz, vert + vertShift);

                            rr = OffsetZoom(rr, ra.GetOffset(page), ra.GetZoom(page), ra.GetCenter(page));

                            // expand is passed on so Expandable fields can grow downwards and pick
                            // up following lines; the other settings come from the template except
                            // languages, resolution and hidden-text handling.
                            str = GetText(brimelorText, rt, ra, page, rr, includeHidden, minHeight,
                                languages, ra.OcrSettings, rt.Confidence, resolution, rt.OcrQuality, rt.Types[ra.Id] == BrimelorFieldType.Numeric,
                                rt.Types[ra.Id] == BrimelorFieldType.Barcode ? rt.BarcodeData.Barcodes[ra.Name].ToArray() : null, false, expand);
                            // Rect ends up holding the rectangle of the last area read, after
                            // shift, zoom and offset.
                            result.Rect = rr;
                            str = str.Trim();
                            if (str.Length > 0)
                            {
                                if (ra.Name == "Date")
                                {
                                    str = GetText(brimelorText, rt, ra, page, rr, includeHidden, minHeight,
                                        languages, ra.OcrSettings, rt.Confidence, resolution, rt.OcrQuality, rt.Types[ra.Id] == BrimelorFieldType.Numeric,
                                        rt.Types[ra.Id] == BrimelorFieldType.Barcode ? rt.BarcodeData.Barcodes[ra.Name].ToArray() : null, false, expand);
                                }
                            }
                        }
                    }
                    else
                    {
                        // Areas without a rectangle use their substituted layout text;
                        // templateName and layoutName come from the arguments rather than from rt.
                        str = Substitute(ra.DefaultText, filename, inputFolder, inputPath,
                            templateName, layoutName, procId, JobId, JobName, JobDesc);
                    }
                    // Data.Add throws if two areas in groupList share a name; the key holds the
                    // cleaned value and the value the raw text.
                    result.Data.Add(ra.Name, new KeyValuePair<string,string>(TrimField(str, rt, ra), str));
                }
            }
            return result;
        }
        #endregion

        private string Substitute(string str, string filename, string inputFolder, string inputPath, 
            string template, string layout, int procId, int jobId, string jobName, string jobDesc)
        {
            // Each fixed placeholder is replaced once and case-sensitively, and unknown
            // placeholders stay as written. Time and date come from one reading of the clock so
            // %TIME% and %DATE% agree. In these .NET custom formats ':' and '/' are replaced by
            // the current culture's time and date separators.
            DateTime now = DateTime.Now;
            str = str.Replace("%TIME%", now.ToString("HH:mm:ss"));
            str = str.Replace("%DATE%", now.ToString("yyyy/MM/dd"));
            str = str.Replace("%FILENAME%", filename);
            str = str.Replace("%INPUT-FOLDER%", inputFolder);
            // Output folder and output path placeholders are always emptied here.
            str = str.Replace("%OUTPUT-FOLDER%", "");
            str = str.Replace("%INPUT-PATH%", inputPath);
            str = str.Replace("%OUTPUT-PATH%", "");
            str = str.Replace("%TEMPLATE%", template);
            str = str.Replace("%LAYOUT%", layout);
            str = str.Replace("%PROCESS_ID%", procId.ToString());
            str = str.Replace("%JOB_ID%", jobId.ToString());
            str = str.Replace("%JOB_NAME%", jobName);
            str = str.Replace("%JOB_DESC%", jobDesc);
            return str;
        }

        #region Templates
        /// <summary>
        /// Templates list
        /// </summary>
        public string[] Templates
        {
            get
            {
                // The list is built on first use and cached for the runner's lifetime, so
                // templates added to the folder afterwards are not seen by this instance.
                // Directory.GetFiles throws if the folder does not exist.
                if (brimelorTemplates == null)
                {
                    List<string> list = new List<string>();
                    foreach (string file in Directory.GetFiles(brimelorPath))
                    {
                        // The extension is compared lower-cased, so .PMX files count too; names
                        // come back without folder or extension.
                        if (Path.GetExtension(file).ToLower() == ".pmx")
                        {
                            list.Add(Path.GetFileNameWithoutExtension(file));
                        }
                    }
                    brimelorTemplates = list.ToArray();
                }
                return brimelorTemplates;
            }
        }
        /// <summary>
        /// Tag condition to split the file
        /// </summary>
        /// <param name="tags">Sliding fields</param>
        /// <param name="condition">The split condition to tag</param>
        /// <param name="data">is fields data or group?</param>
        /// <returns></returns>
        private bool TrimCondition(Dictionary<string, SlidingType> tags, BrimelorCondition condition, bool data)
        {
            // Prunes a condition tree to branches about sliding fields of one kind: with data true
            // it keeps conditions on SlidingData fields, otherwise on SlidingGroup fields. A child
            // naming a field in tags is kept only if that field's type matches; any other child is
            // kept only if something below it is kept, which also prunes it recursively. Returns
            // whether anything was kept, and marks kept children and this node as Tagged.
            bool result = false;
            foreach (BrimelorCondition cond in condition.Conditions)
            {
                bool tagged = false;
                if (tags.ContainsKey(cond.Field))
                {
                    if (tags[cond.Field] == (data ? SlidingType.SlidingData : SlidingType.SlidingGroup))
                    {
                        tagged = true;
                    }
                }
                else
                    tagged = TrimCondition(tags, cond, data);
                if (tagged)
                {
                    result = true;
                    cond.Tagged = true;
                    condition.Tagged = true;
                }
            }
            // Kept children are collected first and the node is then cleared and refilled, so the
            // collection is not changed while being enumerated. A child whose Tagged flag was
            // already set also survives.
            List<BrimelorCondition> newCond = new List<BrimelorCondition>();
            foreach (BrimelorCondition cond in condition.Conditions)
            {
                if (cond.Tagged)
                    newCond.Add(cond);
            }
            condition.Clear();
            foreach (BrimelorCondition cond in newCond)
            {
                condition.AddCondition(cond);
            }
            return result;
        }
        /// <summary>
        /// Remove unnecessary conditions
        /// </summary>
        /// <param name="condition">Condition to trim</param>
        /// <param name="split">Is spliting condition?</param>
        /// <returns></returns>
        private bool TrimSplit(BrimelorCondition condition, bool split)
        {
            // Drops Condition children that do not belong to the requested stage: with split true
            // a leaf is kept when its Type contains "S", otherwise when it contains "D". Children
            // with any other name, such as AND or OR groups, are kept as they are without
            // descending into them, and do not count towards the result. Returns true when at
            // least one Condition child was kept.
            bool result = false;
            foreach (BrimelorCondition cond in condition.Conditions)
            {
                if (cond.Name == "Condition")
                {
                    // Type is a set of letters, so a leaf typed "SD" stays in both the split tree
                    // and the non-split tree.
                    if ((split && cond.Type.Contains("S")) || (!split && cond.Type.Contains("D")) || 
                        TrimSplit(cond, split))
                    {
                        result = true;
                        cond.Tagged = true;
                        condition.Tagged = true;
                    }
                }
                else
                    cond.Tagged = true;
            }
            List<BrimelorCondition> newCond = new List<BrimelorCondition>();
            foreach (BrimelorCondition cond in condition.Conditions)
            {
                if (cond.Tagged)
                    newCond.Add(cond);
            }
            condition.Clear();
            foreach (BrimelorCondition cond in newCond)
            {
                condition.AddCondition(cond);
            }
            return result;
        }
        /// <summary>
        /// Load the runner template in memory
        /// </summary>
        /// <param name="templateName">Name of the template</param>
        /// <param name="layoutName">Name of the layout</param>
        /// <param name="folder">The folder to use</param>
        /// <param name="error">Error encountered</param>
        /// <param name="templatesCache">Templates in cache</param>
        /// <returns>A runner template or null</returns>
        public RunnerTemplate LoadRunnerTemplate(string templateName, string layoutName, string folder, ref string error, Dictionary<string, BrimelorTemplate> templatesCache)
        {
            // Builds a RunnerTemplate for one layout of a stored template, taking the stored
            // template from templatesCache when present and otherwise loading it and caching it
            // only when Load returns an empty error string. On a load error it returns null with
            // error set. When the layout name is not found, the result carries only barcode data
            // and exports, with no areas or conditions.
            RunnerTemplate result = new RunnerTemplate(templateName, layoutName);
            BrimelorTemplate t = new BrimelorTemplate();
            // On the cached path error is not reset, so a non-empty value passed in makes the
            // method return null.
            if (templatesCache.ContainsKey(templateName))
            {
                t = templatesCache[templateName];
            }
            else
            {
                string path = "";
                // With an empty folder the path stays empty and Load receives only the template
                // name; otherwise the file is folder\name.pmdx.
                if (folder.Length > 0)
                    path = folder + "\\" + templateName + ".pmdx";
                error = t.Load(templateName, path);
                if (error.Length == 0)
                {
                    templatesCache[templateName] = t;
                }
            }
            if (error.Length == 0)
            {              
                // UseDefault runs on every call, including for templates taken from the cache.
                t.UseDefault();                
                BrimelorLayout l=null;
                // Layouts are matched by exact, case-sensitive name, and the first match is used.
                foreach (BrimelorLayout md in t.Layouts)
                {
                    if (md.Name == layoutName)
                    {
                        l = md;
                        break;
                    }
                }
                // even if not found we ask for the barcodes in the opened template
                result.BarcodeData = t.GetBarcodeData();
                if (l!=null)
                {
                    // mf and stamps are the two field sets returned by GetFields; each field's
                    // area in this layout is looked up once and kept in layouts for the loops
                    // below.
                    BrimelorField[] mf = t.GetFields(true, false);
                    BrimelorField[] stamps = t.GetFields(false, true);
                    Dictionary<BrimelorField, BrimelorFieldLayout> layouts = new Dictionary<BrimelorField, BrimelorFieldLayout>();
                    foreach (BrimelorField m in mf)
                    {
                        BrimelorFieldLayout fl = l.GetArea(m.Name);
                        // A single field with SearchAnchor set switches anchor searching on for
                        // the whole template.
                        if (fl.SearchAnchor)
                        {
                            result.Anchors.SearchAnchorage = true;
                        }
                        layouts.Add(m, fl);
                    }
                    foreach (BrimelorField m in stamps)
                    {
                        BrimelorFieldLayout fl = l.GetArea(m.Name);
                        layouts.Add(m, fl);
                    }

                    List<Anchor> anchors = new List<Anchor>();
                    // Sliding top and bottom, like every rectangle taken from the layout, are
                    // multiplied by 25.4, the number of millimetres in an inch.
                    result.BottomGroup = l.SlidingBottom * 25.4f;
                    result.Conditions = t.Condition;
                    // The split, group and data trees are filled from Conditions before Conditions
                    // itself is pruned below.
                    result.Conditions.CopyTo(result.SplitConditions);
                    result.Conditions.CopyTo(result.GroupConditions);
                    result.Conditions.CopyTo(result.DataConditions);
                    // The split tree keeps leaves typed S and Conditions keeps leaves typed D;
                    // MatchTemplate and DeletePages later evaluate Conditions.
                    TrimSplit(result.SplitConditions, true);
                    TrimSplit(result.Conditions, false);
                    Dictionary<string, SlidingType> tags = new Dictionary<string, SlidingType>();
                    result.CsvName = t.CsvName;
                    result.DataFolder = t.DataFolder;
                    result.DateFormat = t.DateFormat;
                    result.TimeFormat = t.TimeFormat;
                    result.SkipGroup = t.SkipGroup;
                    result.SkipSubGroup = t.SkipSubGroup;
                    result.SkipSubSubGroup = t.SkipSubSubGroup;
                    // Decimal separator code 0 means a point and any other code a comma; the
                    // thousands code below maps 0 to none, 1 to a point and anything else to a
                    // comma. TrimField builds its number filter and parsing culture from these
                    // strings.
                    result.DecimalSeparator = t.DecimalSeparator == 0 ? "." : ",";
                    result.HorzPosition = (TemplatePosition)t.HorzPosition;
                    result.IdxDelim = t.IdxDelim;
                    result.IdxExt = t.IdxExt;
                    result.IdxHeader = t.IdxHeader;
                    result.IdxSep = t.IdxSep;
                    result.IdxSyntax = t.IdxSyntax;
                    result.SheetName = t.SheetName;
                    result.MetaAuthor = t.MetaAuthor;
                    result.MetaCreator = t.MetaCreator;
                    result.MetaKeywords = t.MetaKeywords;
                    result.MetaSubject = t.MetaSubject;
                    result.MetaTitle = t.MetaTitle;
                    result.MinHeight = t.MinHeight;
                    // Languages are stored as one semicolon-separated string; empty entries are
                    // dropped, so "a;;b" yields two languages.
                    result.OcrLanguages = t.OcrLanguages.Split(new char[] {';' }, StringSplitOptions.RemoveEmptyEntries);
                    result.ColumnsValues = t.ColumnsValues;
                    result.OcrResolution = t.OcrResolution;
                    result.OcrQuality = t.OcrQuality;
                    result.OcrSettings = t.OcrSettings;
                    result.OutputFolder = t.OutputFolder;
                    result.MergeResult = t.MergeResult;
                    result.FileName = t.FileName;
                    result.OutputLink = t.OutputLink;
                    result.OutputXml = t.OutputXml;
                    result.OutputDb = t.OutputDb;
                    result.DbTable = t.DbTable;
                    result.White = t.White;
                    result.Perc = t.Perc;
                    result.OverlayPath = result.OverlayPath;
                    result.EMailSettings = t.EmailSettings;
                    result.SendEmail = t.EmailSettings.EnableEmail;
                    result.EmbedAll = t.EmailSettings.EmbedAll;
                    result.SignDocument = t.SignDocument;
                    result.SignProfile = t.SignProfile;
                    result.Pdfa = t.Pdfa;
                    result.SingleCsv = t.SingleCsv;
                    result.SplitArea = t.SplitArea;
                    result.SplitCount = t.SplitCount;
                    result.SplitDocument = t.SplitDocument;
                    result.RemoveBlank = t.RemoveBlank;
                    result.CheckText = t.CheckText;
                    result.Autorotate = t.Autorotate;
                    result.RemovePages = t.RemovePages;
                    result.Pages = t.Pages;
                    result.SplitOnChange = t.SplitOnChange;
                    result.SplitOnCondition = t.SplitOnCondition;
                    result.SplitPages = t.SplitPages;
                    result.StationeryMethod = t.StationeryMethod;
                    result.StationeryPages = t.StationeryPages;
                    result.ThousandsSeparator = t.ThousandsSeparator == 0 ? "" : (t.ThousandsSeparator == 1 ? "." : ",");
                    result.Tolerance = t.Tolerance;
                    result.StopOnError = t.StopOnError;
                    result.SkipErrorSplittingPage = t.SkipErrorSplittingPage;
                    result.TopGroup = l.SlidingTop * 25.4f;
                    result.MultiStationery = t.MultiStationery;
                    result.MultiStationaries = t.MultiStationaries;
                    result.MultiError = t.MultiError;
                    result.MultiIgnore = t.MultiIgnore;
                    result.OverlayPath = t.OverlayPath;
                    result.UnderlayPath = t.UnderlayPath;
                    result.UseOverlay = t.UseOverlay;
                    result.UseUnderlay = t.UseUnderlay;
                    result.VertPosition = (TemplatePosition)t.VertPosition;
                    result.KeepInfo = t.KeepInfo;
                    result.KeepDate = t.KeepDate;
                    result.Overwrite = t.Overwrite;
                    // Group bounds start inverted, top and left at 1000 and bottom and right at 0,
                    // so the first sliding group field sets them. They stay in layout units until
                    // after the loop, and without such fields they keep these seeds and are scaled
                    // like the rest.
                    result.GroupTop = 1000;
                    result.GroupBottom = 0;
                    result.GroupLeft = 1000;
                    result.GroupRight = 0;
                    result.PageShifts = l.PageShifts;
                    result.Compress = t.Compress;
                    result.CompressProfile = t.CompressProfile;
                    result.Filter = t.Filter;
                    result.EnableFilters = t.EnableFilters;
                    // The loop index ii becomes the area Id and the key of every per-field
                    // dictionary below, so rt.Types[ra.Id] and the other lookups line up with
                    // AreaList order.
                    for (int ii = 0; ii < mf.Length; ii++)
                    {
                        BrimelorField m = mf[ii];
                        // Any sliding field marks the template as defining groups, and SlidingData
                        // fields also mark it as defining data. Their names go into tags for the
                        // condition pruning after the loop; tags.Add throws if two sliding fields
                        // share a name.
                        if (m.Sliding != SlidingType.None)
                        {
                            result.DefineGroup = true;
                            if (m.Sliding == SlidingType.SlidingData)
                                result.DefineData = true;
                            tags.Add(m.Name, m.Sliding);
                        }
                        BrimelorFieldLayout fl = layouts[m];
                        RunnerArea ra = new RunnerArea(ii);
                        ra.DefaultValue = m.DefValue;
                        ra.ForceOCR = m.ForceOCR;
                        ra.Invert = m.Invert;
                        ra.Expandable = m.Expandable;
                        ra.Separator = m.Separator;
                        ra.LayoutValues = m.LayoutValues;
                        ra.CustomText = m.CustomText;
                        ra.DefaultText = fl.Value;
                        ra.Group = m.Sliding;
                        // A layout page of 0 means the field has no area; other layout pages are
                        // one-based and stored zero-based, so arealess fields get Page -1.
                        ra.HasArea = fl.Page > 0;
                        ra.Name = m.Name;
                        ra.OcrSettings = t.OcrSettings;
                        ra.Page = fl.Page - 1;
                        ra.PageSize = fl.PageSize;
                        ra.Rect = new RectangleF(fl.Rect.Left * 25.4F, fl.Rect.Top * 25.4F,
                            fl.Rect.Width * 25.4F, fl.Rect.Height * 25.4F);
                        ra.Regex = m.Regex;
                        ra.Resolution = t.OcrResolution;
                        ra.AnchorRect = new RectangleF(fl.AnchorRect.Left * 25.4F, fl.AnchorRect.Top * 25.4F,
                            fl.AnchorRect.Width * 25.4F, fl.AnchorRect.Height * 25.4F);
                        ra.AnchorText = fl.AnchorText;
                        ra.AnchorWild = fl.AnchorWild;
                        ra.AnchorZoom = fl.AnchorZoom;
                        ra.AnchorToler = fl.AnchorToler;
                        ra.Distance = fl.AnchorDistance;
                        ra.AnchorPerc = fl.AnchorPerc;
                        ra.AnchorInst = fl.AnchorInst;
                        // Filename fields get page 0, so the name-based GetText overload passes
                        // them to the area reader, which returns fileName, instead of returning
                        // DefaultText.
                        if (m.Type == BrimelorFieldType.Filename)
                        {
                            ra.Page = 0;
                        }
                        // Numeric and Date fields have their Additional characters cleared on the
                        // field object itself, so their allowed set in TrimField starts empty; for
                        // Date fields TrimField builds its own set from the input format.
                        if (m.Type == BrimelorFieldType.Numeric || m.Type == BrimelorFieldType.Date)
                        {
                            m.Additional = "";
                        }
                        // Each per-field setting is copied into a dictionary under ii, which
                        // TrimField and the condition matchers read through ra.Id.
                        result.AreaList.Add(ra);
                        result.LayoutValues.Add(ii, m.LayoutValues);
                        result.Allowed.Add(ii, m.Additional);
                        result.Removed.Add(ii, m.Remove);
                        result.BlockEnd.Add(ii, m.BlockEnd);
                        result.BlockStart.Add(ii, m.BlockStart);
                        result.IgnoreCase.Add(ii, m.IgnoreCase);
                        result.RemoveCase.Add(ii, m.IgnoreRemove);
                        result.Regex.Add(ii, m.Regex);
                        result.Match.Add(ii, m.Match);
                        result.RemoveSpaces.Add(ii, m.RemoveSpaces);
                        result.RemoveZero.Add(ii, m.RemoveZero);
                        result.Replace.Add(ii, m.Replace);
                        result.Persistent.Add(ii, m.Persistent);
                        result.Substring.Add(ii, m.Substring);
                        result.SubstringFrom.Add(ii, m.SubstringFrom);
                        result.SubstringTo.Add(ii, m.SubstringTo);
                        result.SubstringReverse.Add(ii, m.SubstringReverse);
                        result.TrimEnd.Add(ii, m.TrimEnd);
                        result.TrimStart.Add(ii, m.TrimStart);
                        result.Types.Add(ii, m.Type);
                        result.DateIn.Add(ii, m.DateIn);
                        result.DateOut.Add(ii, m.DateOut);
                        if (fl.Page > 0)
                        {
                            // PageSizes is keyed by the zero-based page index, as callers look it up.
                            result.PageSizes[fl.Page - 1] = new SizeF(fl.PageSize.Width, fl.PageSize.Height);
                        }
                        // Each search anchor lists in Anchored every field whose layout names this
                        // field as its anchor, so ApplyOffsets moves them by the same offset as
                        // the anchor field.
                        if (fl.SearchAnchor)
                        {
                            Anchor anchor = new Anchor();
                            anchor.Area = m.Name;
                            anchor.Text = fl.AnchorText;
                            anchor.AnchorWild = fl.AnchorWild;
                            anchor.AnchorZoom = fl.AnchorZoom;
                            anchor.AnchorToler = fl.AnchorToler;
                            anchor.Distance = fl.AnchorDistance;
                            anchor.AnchorPerc = fl.AnchorPerc;
                            anchor.AnchorInst = fl.AnchorInst;
                            anchor.Pages = fl.Pages;
                            List<string> ancs = new List<string>();
                            for (int j = 0; j < mf.Length; j++)
                            {
                                BrimelorField m2 = mf[j];
                                BrimelorFieldLayout l2 = layouts[m2];
                                if (l2.Anchor == m.Name)
                                {
                                    ancs.Add(m2.Name);
                                }
                            }
                            anchor.Anchored = ancs.ToArray();
                            anchors.Add(anchor);
                        }
                        // Only one page anchor is kept; if several fields are flagged, the last in
                        // field order wins.
                        if (fl.PageAnchor)
                        {
                            result.Anchors.PageArea = m.Name;
                            result.Anchors.PageText = fl.AnchorText;
                            result.Anchors.PageWild = fl.AnchorWild;
                            result.Anchors.PageZoom = fl.AnchorZoom;
                            result.Anchors.PageToler = fl.AnchorToler;
                            result.Anchors.PageDistance = fl.AnchorDistance;
                            result.Anchors.PagePerc = fl.AnchorPerc;
                            result.Anchors.PageInst = fl.AnchorInst;
                        }
                        // The group box is the union of the rectangles of all sliding group fields
                        // with positive width and height.
                        if (m.Sliding == SlidingType.SlidingGroup)
                        {
                            if (fl.Rect.Width > 0 && fl.Rect.Height > 0)
                            {
                                if (fl.Rect.Top < result.GroupTop)
                                    result.GroupTop = fl.Rect.Top;
                                if (fl.Rect.Bottom > result.GroupBottom)
                                    result.GroupBottom = fl.Rect.Bottom;
                                if (fl.Rect.Left < result.GroupLeft)
                                    result.GroupLeft = fl.Rect.Left;
                                if (fl.Rect.Right > result.GroupRight)
                                    result.GroupRight = fl.Rect.Right;
                            }
                        }
                    }
                    // Stamps get their own Ids from 0, independent of field Ids, and live only in
                    // StampList; none of the per-field dictionaries is filled for them.
                    for (int ii = 0; ii < stamps.Length; ii++)
                    {
                        BrimelorField m = stamps[ii];
                        RunnerArea ra = new RunnerArea(ii);
                        ra.StampName = m.Name;
                        ra.StampAlign = m.StampAlign;
                        ra.StampBarCode = m.StampBarCode;
                        ra.StampBold = m.StampBold;
                        ra.StampFont = m.StampFont;
                        ra.StampAngle = m.StampAngle;
                        ra.StampFontSize = m.StampFontSize;
                        ra.StampForeColor = m.StampForeColor;
                        ra.StampItalic = m.StampItalic;
                        ra.StampOutline = m.StampOutline;
                        ra.StampPages = m.StampPages;
                        ra.StampText = m.StampText;
                        ra.StampUnderline = m.StampUnderline;
                        ra.StampStrikeout = m.StampStrikeout;
                        ra.StampVertAlign = m.StampVertAlign;
                        BrimelorFieldLayout fl = layouts[m];
                        ra.Rect = new RectangleF(fl.Rect.Left * 25.4F, fl.Rect.Top * 25.4F,
                            fl.Rect.Width * 25.4F, fl.Rect.Height * 25.4F);
                        result.StampList.Add(ra);
                    }
                    // Scaling the bounds only after the loop keeps the min and max comparisons in
                    // layout units.
                    result.GroupBottom = result.GroupBottom * 25.4F;
                    result.GroupTop = result.GroupTop * 25.4F;
                    result.GroupLeft = result.GroupLeft * 25.4F;
                    result.GroupRight = result.GroupRight* 25.4F;
                    result.Anchors.SearchAnchors = anchors.ToArray();
                    // remove fields conditions
                    TrimCondition(tags, result.GroupConditions, false);
                    // The group and data trees are pruned only now, once tags holds every sliding
                    // field from the loop; the group tree keeps conditions on SlidingGroup fields
                    // and the data tree those on SlidingData fields.
                    TrimCondition(tags, result.DataConditions, true);
                    result.PageShifts = l.PageShifts;
                }
                // Exports are copied even when the layout was not found.
                result.Exports = t.Exports;
            }
            else
                return null;
            return result;
        }

        /// <summary>
        /// Load the sorting or splitting conditions
        /// </summary>
        /// <param name="el">Element to read from</param>
        /// <param name="cond">Condition to fill</param>
        private void LoadConditions(XmlElement el, BrimelorCondition cond)
        {
            // Copies an XML condition tree into cond, depth first. Elements named Condition become
            // leaves built from their attributes; any other element becomes a group node named
            // after the element in upper case, so an element named and becomes AND, and its
            // children are loaded into that node.
            foreach (XmlNode n in el.ChildNodes)
            {
                XmlElement xel = n as XmlElement;
                if (xel.Name == "Condition")
                {
                    // Optional yes/no attributes count as true only for the exact value "yes".
                    bool wildcards = false;
                    if (xel.HasAttribute("wildcards"))
                    {
                        if (xel.Attributes["wildcards"].Value == "yes")
                        {
                            wildcards = true;
                        }
                    }
                    string layout = "";
                    if (xel.HasAttribute("layout"))
                    {
                        layout = xel.Attributes["layout"].Value;
                    }
                    bool toler = false;
                    // distance defaults to 2 when absent, and int.Parse throws on a non-numeric
                    // value.
                    int distance = 2;
                    if (xel.HasAttribute("toler"))
                    {
                        toler = (xel.Attributes["toler"].Value == "yes");
                    }
                    if (xel.HasAttribute("distance"))
                    {
                        distance = int.Parse(xel.Attributes["distance"].Value);
                    }
                    bool not = false;
                    if (xel.HasAttribute("not"))
                    {
                        not = (xel.Attributes["not"].Value == "yes");
                    }
                    // type, text, pages and area are read without checks, so a Condition element
                    // lacking any of them throws.
                    cond.AddCondition(new BrimelorCondition(not, xel.Attributes["type"].Value, "Condition", xel.Attributes["text"].Value,
                        xel.Attributes["pages"].Value, xel.Attributes["area"].Value, wildcards, layout, toler, distance));
                }
                else
                {
                    // Group nodes carry no text, pages or area and get the same distance default
                    // of 2.
                    BrimelorCondition nc = new BrimelorCondition(false, "", xel.Name.ToUpper(), "", "", "", false, "", false, 2);
                    cond.AddCondition(nc);
                    LoadConditions(xel, nc);
                }
            }
        }
        #endregion
        /// <summary>
        /// Get the text of a specific area
        /// </summary>
        /// <param name="brimelorText">OCR to use</param>
        /// <param name="area">Area to look for</param>
        /// <param name="pageSize">Page to read from</param>
        /// <param name="page">Page number</param>
        /// <param name="rt">Runner Template to use</param>
        /// <returns></returns>
        public string GetText(VintaEngine brimelorText, string area, PageSize pageSize, int page, RunnerTemplate rt)
        {
            // Reads one named field from a given zero-based page using only the template's own
            // settings, hidden text included. The first area with that name is used; an unknown
            // name yields an empty string, and an area with a negative page returns its
            // DefaultText without substitution. Runs of spaces collapse to one, but TrimField is
            // not applied.
            string result = "";
            foreach (RunnerArea ra in rt.AreaList)
            {
                if (ra.Name == area)
                {
                    if (ra.Page < 0)
                    {
                        result = ra.DefaultText;
                    }
                    else
                    {
                        float horz = 0;
                        float vert = 0;
                        // This overload takes a zero-based page and looks the template size up at
                        // that page.
                        if (rt.PageSizes.ContainsKey(page))
                        {
                            SizeF sz = pageSize.Size;
                            SizeF rtsz = rt.PageSizes[page];
                            horz = sz.Width - rtsz.Width;
                            vert = sz.Height - rtsz.Height;
                        }
                        if (rt.HorzPosition == TemplatePosition.near)
                            horz = 0;
                        if (rt.HorzPosition == TemplatePosition.center)
                            horz /= 2;
                        if (rt.VertPosition == TemplatePosition.near)
                            vert = 0;
                        if (rt.VertPosition == TemplatePosition.center)
                            vert /= 2;
                        RectangleF rr = ra.Rect;
                        rr.Offset(horz, vert);

                        rr = OffsetZoom(rr, ra.GetOffset(page), ra.GetZoom(page), ra.GetCenter(page));

                        // The reader is called with fromDelete false, so persistent fields return
                        // their cached value when one is loaded.
                        result = GetText(brimelorText, rt, ra, page, rr, true, rt.MinHeight, rt.OcrLanguages, ra.OcrSettings, 
                            rt.Confidence, rt.OcrResolution, rt.OcrQuality,
                            rt.Types[ra.Id] == BrimelorFieldType.Numeric, 
                            rt.Types[ra.Id] == BrimelorFieldType.Barcode ? rt.BarcodeData.Barcodes[ra.Name].ToArray() : null);
                        result = result.Trim();
                        while (result.Contains("  "))
                            result = result.Replace("  ", " ");
                    }
                    break;
                }
            }
            return result.Trim();
        }
        /// <summary>
        /// Match condition
        /// </summary>
        /// <param name="brimelorText">The PDFText engine</param>
        /// <param name="cond">The condition to test</param>
        /// <param name="pageSizes">The page sizes</param>
        /// <param name="rt">The runner templte</param>
        /// <param name="includeHidden">Include hidden text?</param>
        /// <param name="minHeight">Minimum text height</param>
        /// <param name="yShift">Vertical correction</param>
        /// <param name="forcedPage">Forced page to use</param>
        /// <param name="thisPage">Forced page in reading</param>
        /// <param name="kind">Split or group or data</param>
        /// <param name="layouts">The layouts to use for split condition layout</param>
        /// <param name="fromSplit">Are we matching for a split condition?</param>
        /// <param name="procId">ID of this process</param>
        /// <returns></returns>
        public string MatchCondition(List<RunnerArea> areaList, VintaEngine brimelorText, BrimelorCondition cond, PageSize[] pageSizes, RunnerTemplate rt, bool includeHidden,
            float minHeight, float yShift, int forcedPage, int thisPage, string kind, string[] layouts, bool fromSplit, int procId)
        {
            // Evaluates a condition tree and returns an empty string when it holds.
            // Resources.condMatch means it does not hold, and other strings report errors such as
            // a missing tree, unreadable pages or a bad page range. Not swaps the empty and
            // condMatch outcomes of a leaf, and leaves that do not apply to the current kind or
            // layout count as not holding, or as holding when negated.
            if (cond == null)
            {
                return Resources.condErr;
            }
            // Root delegates to its first child only; any further children of Root are not
            // evaluated.
            if (cond.Name == "Root")
            {
                if (cond.Conditions.Length == 0)
                {
                    return "";
                }
                return MatchCondition(areaList, brimelorText, cond.Conditions[0], pageSizes, rt, includeHidden, minHeight, yShift, 
                    forcedPage, thisPage, kind, layouts, fromSplit, procId);
            }
            if (pageSizes == null)
            {
                return Resources.cannotRead;
            }
            // OR returns an empty string on the first child that holds. A child returning
            // something other than "" or condMatch stops the loop and that message is returned; if
            // every child simply fails, condMatch is returned. Separator children are skipped.
            if (cond.Name == "OR")
            {
                string er = Resources.condMatch;
                foreach (BrimelorCondition c in cond.Conditions)
                {
                    if (c.Name.ToLower() == "separator")
                    {
                        continue;
                    }
                    string ers = MatchCondition(areaList, brimelorText, c, pageSizes, rt, includeHidden, minHeight, yShift, 
                        forcedPage, thisPage, kind, layouts, fromSplit, procId);
                    if (ers == "")
                    {
                        return "";
                    }
                    if (ers != Resources.condMatch)
                    {
                        er = ers;
                        break;
                    }
                }
                return er;
            }
            // AND passes on the first non-empty result, whether condMatch or an error; an AND
            // whose children are all separators holds.
            if (cond.Name == "AND")
            {
                foreach (BrimelorCondition c in cond.Conditions)
                {
                    if (c.Name.ToLower() == "separator")
                    {
                        continue;
                    }
                    string ers = MatchCondition(areaList, brimelorText, c, pageSizes, rt, includeHidden, minHeight, yShift,
                        forcedPage, thisPage, kind, layouts, fromSplit, procId);
                    if (ers != "")
                    {
                        return ers;
                    }
                }
                return "";
            }
            // <VALUE> leaves test whether a field's value equals one of the given layout names,
            // ignoring case, instead of comparing it with cond.Text.
            if (cond.Layout == "<VALUE>")
            {
                string str = "";
                bool isFilename = false;
                bool number = false;
                // isFilename makes the file name, cleaned by TrimField, the value to compare;
                // number records whether the field is Numeric for the whole-page read below.
                foreach (RunnerArea ra in areaList)
                {
                    if (cond.Field == ra.Name)
                    {
                        if (rt.Types[ra.Id] == BrimelorFieldType.Filename)
                        {
                            str = fileName;
                            str = TrimField(str, rt, ra);
                            isFilename = true;
                        }
                        if (rt.Types[ra.Id] == BrimelorFieldType.Numeric)
                        {
                            number = true;
                        }
                    }
                }
                if (isFilename)
                {
                    foreach (string ly in layouts)
                    {
                        if (str.ToLower() == ly.ToLower())
                            return "";
                    }
                }
                if (!isFilename)
                {
                    // Other fields are read on each page allowed by cond.Pages and forcedPage, and
                    // the comparison with layouts runs after every page, including skipped pages,
                    // which reuse the value left from the last read.
                    for (int i = 0; i < pageSizes.Length; i++)
                    {
                        bool rotated = (pageSizes[i].Rotation == 90 || pageSizes[i].Rotation == 270);
                        if (PDFmdxHelper.CheckPage(i + 1, cond.Pages))
                        {
                            if (forcedPage < 0 || i == forcedPage)
                            {
                                // A <PAGE> field reads the whole page through the area named
                                // <PAGE>, if the template has one, with fromDelete set so no
                                // persistent value is reused; numeric here means that area is of
                                // type Barcode.
                                if (cond.Field == "<PAGE>")
                                {
                                    bool numeric = false;
                                    foreach (RunnerArea ra in areaList)
                                    {
                                        if (cond.Field == ra.Name)
                                        {
                                            numeric = rt.Types[ra.Id] == BrimelorFieldType.Barcode;
                                            str = GetText(brimelorText, rt, ra, i, new RectangleF(new PointF(0, 0), pageSizes[i].Size), includeHidden, 
                                                minHeight, 
                                                rt.OcrLanguages, rt.OcrSettings, rt.Confidence, 
                                                rt.OcrResolution, rt.OcrQuality, 
                                                number, numeric ? rt.BarcodeData.Barcodes["<PAGE>"].ToArray() : null, true).ToLower();
                                            break;
                                        }
                                    }
                                }
                                else
                                {
                                    // Same alignment shift as in GetResult, plus yShift along Y,
                                    // or along X on pages turned 90 or 270 degrees.
                                    float horz = 0;
                                    float vert = 0;
                                    if (rt.PageSizes.ContainsKey(i))
                                    {
                                        SizeF sz = pageSizes[i].Size;
                                        SizeF rtsz = rt.PageSizes[i];
                                        horz = sz.Width - rtsz.Width;
                                        vert = sz.Height - rtsz.Height;
                                    }
                                    if (rt.HorzPosition == TemplatePosition.near)
                                        horz = 0;
                                    if (rt.HorzPosition == TemplatePosition.center)
                                        horz /= 2;
                                    if (rt.VertPosition == TemplatePosition.near)
                                        vert = 0;
                                    if (rt.VertPosition == TemplatePosition.center)
                                        vert /= 2;
                                    foreach (RunnerArea ra in areaList)
                                    {
                                        if (cond.Field == ra.Name)
                                        {
                                            RectangleF rr = ra.Rect;
                                            if (rotated)
                                            {
                                                rr.Offset(horz + yShift, vert);
                                            }
                                            else
                                            {
                                                rr.Offset(horz, vert + yShift);
                                            }
                                            rr = OffsetZoom(rr, ra.GetOffset(i), ra.GetZoom(i), ra.GetCenter(i));
                                            str = GetText(brimelorText, rt, ra, i, rr, includeHidden,
                                                minHeight, rt.OcrLanguages, ra.OcrSettings, rt.Confidence, 
                                                rt.OcrResolution, rt.OcrQuality,
                                                rt.Types[ra.Id] == BrimelorFieldType.Numeric, rt.Types[ra.Id] == BrimelorFieldType.Barcode ? rt.BarcodeData.Barcodes[ra.Name].ToArray() : null,
                                                true).Trim();
                                            str = TrimField(str, rt, ra);
                                            break;
                                        }
                                    }
                                }
                            }
                        }
                        foreach (string ly in layouts)
                        {
                            if (str.ToLower() == ly.ToLower())
                                return "";
                        }
                    }
                }
                // No page matched, so a negated leaf holds and others return condMatch; a match
                // found above returns "" without looking at Not.
                if (cond.Not)
                {
                    return "";
                }
                return Resources.condMatch;
            }
            // Outside splitting, a leaf tied to a layout applies only when the first layout given
            // equals it; otherwise it counts as not holding, or as holding when negated.
            if (!fromSplit && cond.Layout.Length > 0 && layouts[0] != cond.Layout)
            {
                if (cond.Not)
                {
                    return "";
                }
                return Resources.condMatch;
            }
            // pairs lists the page ranges to test; a thisPage of 0 or more pins it to that single
            // page, written one-based as "n-n".
            List<RunnerPair> pairs = new List<RunnerPair>();
            if (thisPage >= 0)
            {
                RunnerPair rp = new RunnerPair();
                rp.SetPair((thisPage + 1).ToString() + "-" + (thisPage + 1).ToString());
                pairs.Add(rp);
            }
            else
            {
                // Page lists split on commas and semicolons. An empty list falls back to the
                // one-based page of the named field, and with neither the leaf returns "no page
                // selected". $ stands for the page count, so "1,3-$" on a 5-page file gives "1"
                // and "3-5". A range RunnerPair cannot parse returns outOfRange.
                string[] pps = cond.Pages.Split(new char[] { ',', ';' });
                if (pps[0].Length == 0 && cond.Field.Length > 0)
                {
                    foreach (RunnerArea ra in areaList)
                    {
                        if (ra.Name == cond.Field)
                        {
                            pps = new string[1];
                            pps[0] = (ra.Page+1).ToString();
                            break;
                        }
                    }
                }
                if (pps[0].Length == 0)
                {
                    return "no page selected";
                }
                for (int i = 0; i < pps.Length; i++)
                {
                    pps[i] = pps[i].Replace("$", pageSizes.Length.ToString());
                }
                foreach (string pp in pps)
                {
                    RunnerPair rp = new RunnerPair();
                    if (!rp.SetPair(pp))
                    {
                        return Resources.outOfRange;
                    }
                    pairs.Add(rp);
                }
            }
            // The leaf applies when any letter of its Type occurs in kind, both lower-cased: Type
            // "SD" applies to kind "D", Type "R" does not.
            bool isType = false;
            string types = cond.Type.ToLower();
            for (int i = 0; i < types.Length; i++)
            {
                char t = types[i];
                string kindl = kind.ToLower();
                for (int j = 0; j < kindl.Length; j++)
                {
                    char k = kindl[j];
                    if (t == k)
                    {
                        isType = true;
                        break;
                    }
                }
                if (isType)
                    break;
            }
            if (!isType)
            {
                if (cond.Not)
                {
                    return "";
                }
                return Resources.condMatch;
            }
            // Pages are scanned in order, and the first page in range whose field text matches
            // decides the result.
            for (int i = 0; i < pageSizes.Length; i++)
            {
                if (thisPage >= 0)
                {
                    if (i != thisPage)
                    continue;
                }
                foreach (RunnerPair rp in pairs)
                {
                    if (rp.Check(i))
                    {
                        if (forcedPage >= 0)
                        {
                            if (i != forcedPage)
                            {
                                continue;
                            }
                        }
                        // <PAGE> leaves match cond.Text against the whole lower-cased page text:
                        // with Toler through VintaEngine.IndexOf within cond.Distance, otherwise
                        // through MatchText with wildcards. The result is returned for the first
                        // page that passes the range and forced-page checks, so later pages are
                        // not read.
                        if (cond.Field == "<PAGE>")
                        {
                            bool numeric = false;
                            foreach (RunnerArea ra in areaList)
                            {
                                if (cond.Field == ra.Name)
                                {
                                    numeric = rt.Types[ra.Id] == BrimelorFieldType.Barcode;
                                    break;
                                }
                            }
                            // This read goes straight to the engine rather than through the area
                            // reader, so persistence, ForceOCR and Invert play no part.
                            string pg = brimelorText.GetText(i, new RectangleF(new PointF(0, 0), pageSizes[i].Size), includeHidden,
                                minHeight, rt.OcrLanguages, rt.OcrSettings, rt.Confidence, 
                                rt.OcrResolution, rt.OcrQuality, false, numeric ? rt.BarcodeData.Barcodes["<PAGE>"].ToArray() : null).ToLower();
                            string x = cond.Text.ToLower();
                            if (cond.Toler)
                            {
                                if (VintaEngine.IndexOf(pg, x, cond.Distance) >= 0)
                                {
                                    if (cond.Not)
                                    {
                                        return Resources.condMatch;
                                    }
                                    return "";
                                }
                            }
                            else
                            {
                                if (VintaEngine.MatchText(pg, x, cond.Wild, cond.Toler, cond.Distance, true) > 0)
                                {
                                    if (cond.Not)
                                    {
                                        return Resources.condMatch;
                                    }
                                    return "";
                                }
                            }
                            if (cond.Not)
                            {
                                return "";
                            }
                            return Resources.condMatch;
                        }
                        float horz = 0;
                        float vert = 0;
                        bool rotated = false;
                        // Rotation is asked from the engine here, not taken from pageSizes as in
                        // the <VALUE> branch.
                        rotated = (brimelorText.GetPageRotation(i) == 90 || brimelorText.GetPageRotation(i) == 270);
                        if (rt.PageSizes.ContainsKey(i))
                        {
                            SizeF sz = pageSizes[i].Size;
                            SizeF rtsz = rt.PageSizes[i];
                            horz = sz.Width - rtsz.Width;
                            vert = sz.Height - rtsz.Height;
                        }
                        if (rt.HorzPosition == TemplatePosition.near)
                            horz = 0;
                        if (rt.HorzPosition == TemplatePosition.center)
                            horz /= 2;
                        if (rt.VertPosition == TemplatePosition.near)
                            vert = 0;
                        if (rt.VertPosition == TemplatePosition.center)
                            vert /= 2;
                        foreach (RunnerArea ra in areaList)
                        {
                            if (cond.Field == ra.Name)
                            {
                                RectangleF rr = ra.Rect;
                                if (rotated)
                                {
                                    rr.Offset(horz + yShift, vert);
                                }
                                else
                                {
                                    rr.Offset(horz, vert + yShift);
                                }
                                rr = OffsetZoom(rr, ra.GetOffset(i), ra.GetZoom(i), ra.GetCenter(i));
                                string str = GetText(brimelorText, rt, ra, i, rr, includeHidden,
                                    minHeight, rt.OcrLanguages, ra.OcrSettings, rt.Confidence, rt.OcrResolution, rt.OcrQuality,
                                    rt.Types[ra.Id] == BrimelorFieldType.Numeric, rt.Types[ra.Id] == BrimelorFieldType.Barcode ? rt.BarcodeData.Barcodes[ra.Name].ToArray() : null,
                                    true).Trim();
                                str = TrimField(str, rt, ra);
                                string x = cond.Text.Trim();
                                if (rt.IgnoreCase.ContainsKey(ra.Id))
                                {
                                    str = str.ToLower();
                                    x = x.ToLower();
                                }
                                // MatchText returning more than 0 counts as a match; the text
                                // compared is the TrimField result, not the raw reading.
                                if (VintaEngine.MatchText(str, x, cond.Wild, cond.Toler, cond.Distance, true) > 0)
                                {
                                    if (cond.Not)
                                    {
                                        return Resources.condMatch;
                                    }
                                    return "";
                                }
                            }
                        }
                    }
                }
            }
            // The field matched on no page, so negation turns the miss into success.
            if (cond.Not)
            {
                return "";
            }
            return Resources.condMatch;
        }

        /// <summary>
        /// Get the text of an area
        /// </summary>
        /// <param name="brimelorText">Text recognizer to use</param>
        /// <param name="rt">Runner template to use</param>
        /// <param name="ra">Area to parse</param>
        /// <param name="page">Page to use</param>
        /// <param name="rect">Rectangle to parse</param>
        /// <param name="includeHidden">Include hidden text</param>
        /// <param name="minHeight">Minimum text height</param>
        /// <param name="languages">OCR language</param>
        /// <param name="ocr">OCR settings</param>
        /// <param name="confidence">Confidence level for OCR</param>
        /// <param name="resolution">OCR resolution</param>
        /// <param name="quality">OCR quality</param>
        /// <param name="number">Is this a number only?</param>
        /// <param name="barcodes">Barcodes to recognize</param>
        /// <param name="fromDelete">Testing delete condition?</param>
        /// <param name="expand">Expand area</param>
        /// <returns></returns>
        public string GetText(VintaEngine brimelorText, RunnerTemplate rt, RunnerArea ra, int page, RectangleF rect, 
            bool includeHidden, float minHeight, string[] languages, int ocr, int confidence, int resolution, int quality, bool number,
            BarcodeType[] barcodes, bool fromDelete = false, bool expand = false)
        {
            // Central area reader behind every lookup above. Filename fields return fileName at
            // once. Persistent fields return the value cached on the area once one exists, except
            // when fromDelete is set, so condition and delete checks read the page afresh.
            // Otherwise the engine reads rect, Expandable areas may grow the reading, and a
            // non-blank result of a persistent field is cached on ra.
            if (rt.Types[ra.Id] == BrimelorFieldType.Filename)
            {
                return fileName;
            }
            if (rt.Persistent[ra.Id] && !fromDelete)
            {
                if (ra.PersistentLoaded)
                {
                    return ra.PersistentValue;
                }
            }
            // ForceOCR sets the engine mode to 1 and Invert adds 10 to whatever mode results, so
            // both together give 11.
            if (ra.ForceOCR)
            {
                ocr = 1;
            }
            if (ra.Invert)
            {
                ocr += 10;
            }
            string tmp = brimelorText.GetText(page, rect, includeHidden, minHeight, languages, ocr, confidence,
                resolution, quality, number, barcodes);
            string str2 = "";
            // Expansion runs only for Expandable areas when the caller asks for it and something
            // was read. Pieces are joined with a space, or with ';' for Separator 1 and ',' for
            // Separator 2.
            if (tmp.Length > 0 && ra.Expandable && expand)
            {
                string sep = " ";
                if (ra.Separator ==1)
                    sep = ";";
                if (ra.Separator == 2)
                    sep = ",";
                RectangleF r = rect;
                float diffH = 0.0f;
                // The top edge moves down in 0.2 steps until the text gets shorter and then steps
                // back once; diffH becomes how far the top could move without losing text.
                while (true)
                {
                    r.Y += 0.2f; r.Height -= 0.2f;
                    str2=brimelorText.GetText(page, r, includeHidden, minHeight, languages, ocr, confidence, resolution, quality, number, barcodes);
                    if (str2.Length < tmp.Length)
                    {
                        r.Y -= 0.2f;
                        break;
                    }
                }
                diffH = r.Top - rect.Top;
                r = rect;
                // Up to ten rounds: the bottom edge is pulled up in 0.2 steps until text is lost
                // and then restored, the rectangle is lengthened by the original height plus
                // diffH, and the area is read again. A longer reading appends, after sep, the part
                // beyond tmp and one further character; otherwise expansion stops.
                for (int hh = 0; hh < 10; hh++)
                {
                    while (true)
                    {
                        r.Height -= 0.2f;
                        str2 = brimelorText.GetText(page, r, includeHidden, minHeight, languages, ocr, confidence, resolution, quality, number, barcodes);
                        if (str2.Length < tmp.Length)
                        {
                            r.Height += 0.2f;
                            break;
                        }
                    }
                    r.Height += rect.Height;
                    RectangleF r2 = r;
                    r2.Height += diffH;
                    str2 = brimelorText.GetText(page, r2, includeHidden, minHeight, languages, ocr, confidence, resolution, quality, number, barcodes);
                    if (str2.Length > tmp.Length)
                        tmp = tmp + sep + str2.Substring(tmp.Length+1);
                    else
                        break;
                }
            }
            // Only a non-blank reading is cached, so an empty area is read again next time; reads
            // made with fromDelete also fill the cache.
            if (rt.Persistent[ra.Id])
            {
                if (tmp.Trim().Length > 0)
                {
                    ra.PersistentLoaded = true;
                    ra.PersistentValue = tmp;
                }
            }
            return tmp;
        }

        /// <summary>
        /// Check the delete condition
        /// </summary>
        /// <param name="brimelorText">Text reader</param>
        /// <param name="cond">Condition to check</param>
        /// <param name="pageSizes">Page sizes</param>
        /// <param name="rt">Runner template</param>
        /// <param name="page">Page to examine</param>
        /// <param name="before">Examine before document processing?</param>
        /// <param name="layouts"></param>
        /// <returns></returns>
        public bool MatchDelete(List<RunnerArea> areaList, VintaEngine brimelorText, BrimelorCondition cond, PageSize pageSize, RunnerTemplate rt, int page, bool before, string[] layouts)
        {
            // Decides whether one zero-based page matches a delete condition tree; true means the
            // page should go. Root uses its first child, AND needs every non-separator child to
            // match and OR matches on any. A leaf counts only if its Type contains R, its B flag
            // agrees with before, and the page is in cond.Pages.
            if (cond == null)
            {
                return false;
            }
            if (cond.Name == "Root")
            {
                if (cond.Conditions.Length == 0)
                {
                    return false;
                }
                return MatchDelete(areaList, brimelorText, cond.Conditions[0], pageSize, rt, page, before, layouts);
            }
            if (cond.Name == "OR")
            {
                foreach (BrimelorCondition c in cond.Conditions)
                {
                    if (c.Name.ToLower() == "separator")
                    {
                        continue;
                    }
                    if (MatchDelete(areaList, brimelorText, c, pageSize, rt, page, before, layouts))
                    {
                        return true;
                    }
                }
            }
            if (cond.Name == "AND")
            {
                foreach (BrimelorCondition c in cond.Conditions)
                {
                    if (c.Name.ToLower() == "separator")
                    {
                        continue;
                    }
                    if (!MatchDelete(areaList, brimelorText, c, pageSize, rt, page, before, layouts))
                    {
                        return false;
                    }
                }
                // An AND whose children are all separators matches.
                return true;
            }
            // if it isn't delete, obviously it doesn't match
            if (cond.Type.Contains("R") == false)
            {
                return false;
            }
            // if it is before processing but the condition isn't, it doesn't match
            if (before && !cond.Type.Contains("B"))
            {
                return false;
            }
            // if it is after processing but the condition is before it doesn't match
            if (!before && cond.Type.Contains("B"))
            {
                return false;
            }
            // CheckPage takes the page one-based.
            if (!PDFmdxHelper.CheckPage(page + 1, cond.Pages))
            {
                return false;
            }
            // <VALUE> leaves match when the field's value equals a layout name, ignoring case; for
            // a Filename field this is the cleaned file name and the page plays no part.
            if (cond.Layout == "<VALUE>")
            {
                string str = "";
                bool isFilename = false;
                foreach (RunnerArea ra in areaList)
                {
                    if (cond.Field == ra.Name)
                    {
                        if (rt.Types[ra.Id] == BrimelorFieldType.Filename)
                        {
                            str = fileName;
                            str = TrimField(str, rt, ra);
                            isFilename = true;
                            foreach (string ly in layouts)
                            {
                                if (str.ToLower() == ly.ToLower())
                                    return true;
                            }
                        }
                    }
                }
                if (!isFilename)
                {
                    if (PDFmdxHelper.CheckPage(page + 1, cond.Pages))
                    {
                        // <PAGE> reads the whole page, hidden text included, through the area
                        // named <PAGE> if there is one; without one str stays empty.
                        if (cond.Field == "<PAGE>")
                        {
                            bool numeric = false;
                            foreach (RunnerArea ra in areaList)
                            {
                                if (cond.Field == ra.Name)
                                {
                                    numeric = rt.Types[ra.Id] == BrimelorFieldType.Barcode;
                                    str = GetText(brimelorText, rt, ra, page, new RectangleF(new PointF(0, 0), pageSize.Size), true,
                                        rt.MinHeight, rt.OcrLanguages, rt.OcrSettings, rt.Confidence, rt.OcrResolution, rt.OcrQuality,
                                        rt.Types[ra.Id] == BrimelorFieldType.Numeric, numeric ? rt.BarcodeData.Barcodes["<PAGE>"].ToArray() : null, true).ToLower();
                                    break;
                                }
                            }
                        }
                        else
                        {
                            // Other fields are read on the page under test with the alignment
                            // shift but without any vertical slide.
                            float horz = 0;
                            float vert = 0;
                            if (rt.PageSizes.ContainsKey(page))
                            {
                                SizeF psz = pageSize.Size;
                                SizeF rtsz = rt.PageSizes[page];
                                horz = psz.Width - rtsz.Width;
                                vert = psz.Height - rtsz.Height;
                            }
                            if (rt.HorzPosition == TemplatePosition.near)
                                horz = 0;
                            if (rt.HorzPosition == TemplatePosition.center)
                                horz /= 2;
                            if (rt.VertPosition == TemplatePosition.near)
                                vert = 0;
                            if (rt.VertPosition == TemplatePosition.center)
                                vert /= 2;
                            foreach (RunnerArea ra in areaList)
                            {
                                if (cond.Field == ra.Name)
                                {
                                    RectangleF rr = ra.Rect;
                                    rr.Offset(horz, vert);
                                    rr = OffsetZoom(rr, ra.GetOffset(page), ra.GetZoom(page), ra.GetCenter(page));
                                    str = GetText(brimelorText, rt, ra, page, rr, true, 
                                        rt.MinHeight, rt.OcrLanguages, ra.OcrSettings, rt.Confidence, rt.OcrResolution, rt.OcrQuality,
                                        rt.Types[ra.Id] == BrimelorFieldType.Numeric, rt.Types[ra.Id] == BrimelorFieldType.Barcode ? rt.BarcodeData.Barcodes[ra.Name].ToArray() : null,
                                        true).Trim();
                                    str = TrimField(str, rt, ra);
                                    break;
                                }
                            }
                        }
                    }
                    foreach (string ly in layouts)
                    {
                        if (str.ToLower() == ly.ToLower())
                            return true;
                    }
                }
                return false;
            }
            // A <PAGE> leaf searches the page text without hidden text and with a minimum text
            // height of 1, lower-casing both sides; Toler uses IndexOf within cond.Distance,
            // otherwise MatchText with wildcards.
            if (cond.Field == "<PAGE>")
            {
                string str = brimelorText.GetText(page, new RectangleF(new PointF(0, 0), pageSize.Size), false, 
                    1, rt.OcrLanguages, rt.OcrSettings, rt.Confidence, rt.OcrResolution, rt.OcrQuality, false, null);
                string x = cond.Text.Trim();
                str = str.ToLower();
                x = x.ToLower();

                if (cond.Toler)
                {
                    if (VintaEngine.IndexOf(str, x, cond.Distance) >= 0)
                    {
                        return true;
                    }
                }
                else
                {
                    if (VintaEngine.MatchText(str, x, cond.Wild, cond.Toler, cond.Distance, true) > 0)
                    {
                        return true;
                    }
                }
                return false;
            }
            // The first area with the condition's field name is used; an unknown field never
            // matches.
            RunnerArea archosen=null;
            foreach (RunnerArea ra in areaList)
            {
                if (cond.Field == ra.Name)
                {
                    archosen = ra;
                    break;
                }
            }
            if (archosen == null)
            {
                return false;
            }
            SizeF sz = pageSize.Size;
            string str2 = archosen.DefaultText;
            // Areas with a page are read on the page under test, aligned against the template size
            // of their own template page; areas without one use their DefaultText.
            if (archosen.Page >= 0)
            {
                float horz = 0;
                float vert = 0;
                RectangleF rr;
                if (rt.PageSizes.ContainsKey(archosen.Page))
                {
                    SizeF rtsz = rt.PageSizes[archosen.Page];
                    horz = sz.Width - rtsz.Width;
                    vert = sz.Height - rtsz.Height;
                    if (rt.HorzPosition == TemplatePosition.near)
                        horz = 0;
                    if (rt.HorzPosition == TemplatePosition.center)
                        horz /= 2;
                    if (rt.VertPosition == TemplatePosition.near)
                        vert = 0;
                    if (rt.VertPosition == TemplatePosition.center)
                        vert /= 2;
                }
                rr = archosen.Rect;
                rr.Offset(horz, vert);
                rr = OffsetZoom(rr, archosen.GetOffset(page), archosen.GetZoom(page), archosen.GetCenter(page));
                str2 = GetText(brimelorText, rt, archosen, page, rr, false,
                    1, rt.OcrLanguages, archosen.OcrSettings, rt.Confidence, rt.OcrResolution, rt.OcrQuality,
                    rt.Types[archosen.Id] == BrimelorFieldType.Numeric, rt.Types[archosen.Id] == BrimelorFieldType.Barcode ? rt.BarcodeData.Barcodes[archosen.Name].ToArray() : null, true).Trim();
            }
            str2 = TrimField(str2, rt, archosen);
            // An empty cleaned value never matches, so the page is kept.
            if (str2.Length == 0)
            {
                return false;
            }
            string x2 = cond.Text.Trim();
            if (rt.IgnoreCase.ContainsKey(archosen.Id))
            {
                str2 = str2.ToLower();
                x2 = x2.ToLower();
            }
            if (VintaEngine.MatchText(str2, x2, cond.Wild, cond.Toler, cond.Distance, true) > 0)
            {
                return true;
            }
            return false;
        }
        /// <summary>
        /// Rotate a rectangle
        /// </summary>
        /// <param name="pageSize">Size of the page</param>
        /// <param name="rect">Rectangle to rotate</param>
        /// <returns></returns>
        public RectangleF Rotate(PageSize pageSize, RectangleF rect)
        {
            // Maps a rectangle into the coordinates of a page turned by 90, 180 or 270 degrees;
            // any other rotation returns it unchanged. Example: on a 200 by 300 page, rectangle
            // (10, 20, 30, 40) becomes (240, 10, 40, 30) at 90, (160, 240, 30, 40) at 180 and (20,
            // 160, 40, 30) at 270.
            RectangleF result = rect;
            if (pageSize.Rotation == 90)
            {
                result.X = pageSize.Size.Height - rect.Y - rect.Height;
                result.Y = rect.X;
                result.Width = rect.Height;
                result.Height = rect.Width;
            }
            if (pageSize.Rotation == 180)
            {
                result.X = pageSize.Size.Width - rect.X - rect.Width;
                result.Y = pageSize.Size.Height - rect.Y - rect.Height;
            }
            if (pageSize.Rotation == 270)
            {
                result.X = rect.Y;
                result.Y = pageSize.Size.Width - rect.X - rect.Width;
                result.Width = rect.Height;
                result.Height = rect.Width;
            }
            return result;
        }
        /// <summary>
        /// Contemporary Computation of Anchors
        /// </summary>
        /// <param name="brimelorText">The text enginere to use</param>
        /// <param name="rt">Runner Template to use</param>
        /// <param name="pageSizes">Sizes of the pages</param>
        public void ApplyOffsets(VintaEngine brimelorText, RunnerTemplate rt, PageSize[] pageSizes)
        {
            // Computes per-page anchor offsets and stores them on the areas through SetOffset,
            // after clearing those left from an earlier document. A page anchor moves every area
            // and stamp on the pages where its text is found; search anchors are applied
            // afterwards and set offsets only on their own area and the areas anchored to it.
            foreach (RunnerArea ra in rt.AreaList)
            {
                ra.ClearOffsets();
            }
            foreach (RunnerArea ra in rt.StampList)
            {
                ra.ClearOffsets();
            }
            // Areas are indexed by name; Add throws if two areas share a name.
            Dictionary<string, RunnerArea> archosen = new Dictionary<string, RunnerArea>();
            foreach (RunnerArea ra in rt.AreaList)
            {
                archosen.Add(ra.Name, ra);
            }
            if (rt.Anchors.PageArea != null && rt.Anchors.PageArea.Length > 0)
            {
                foreach (RunnerArea ra in rt.AreaList)
                {
                    if (ra.Name == rt.Anchors.PageArea)
                    {
                        RunnerArea r = archosen[ra.Name];
                        for (int j = 0; j < pageSizes.Length; j++)
                        {
                            RectangleF rr = r.AnchorRect;
                            RectangleF found;
                            // The anchor text is searched inside the anchor rectangle mapped onto
                            // the page's rotation.
                            found = brimelorText.GetRectangle(rt.Anchors.PageText.Trim(), j, pageSizes[j].Size, Rotate(pageSizes[j], rr),
                                rt.MinHeight, rt.OcrLanguages, rt.OcrSettings, rt.Confidence, rt.OcrResolution, rt.OcrQuality,
                                rt.Types[ra.Id] == BrimelorFieldType.Numeric, rt.Anchors.PageWild, ra.AnchorToler, ra.Distance, 0);
                            // Scanning stops at the first page where the page anchor is not found,
                            // so that page and all later ones get no page-anchor offset.
                            if (found.IsEmpty)
                            {
                                break;
                            }
                            // offset is the move from the anchor rectangle's centre to the found
                            // centre, and zoom the ratio of widths. Example: anchor (10, 20, 30,
                            // 10) with centre (25, 25) found at (14, 22, 30, 10) with centre (29,
                            // 27) gives offset (4, 2) and zoom 1.
                            PointF offset = new PointF(found.Left + found.Width / 2 - rr.Left - rr.Width / 2, found.Top + found.Height / 2 - rr.Top - rr.Height / 2);
                            float zoom = found.Width / rr.Width;
                            PointF center = new PointF(found.Left + found.Width / 2, found.Top + found.Height / 2);
                            // When the anchor area is not set to zoom, areas only move and keep
                            // their size.
                            if (!r.AnchorZoom)
                                zoom = 1;
                            foreach (RunnerArea z in rt.AreaList)
                            {
                                z.SetOffset(j, offset, zoom, center);
                            }
                            foreach (RunnerArea z in rt.StampList)
                            {
                                z.SetOffset(j, offset, zoom, center);
                            }
                        }
                    }
                }
            }
            if (rt.Anchors.SearchAnchorage)
            {
                if (rt.Anchors.SearchAnchors.Length > 0)
                {

                    foreach (Anchor an in rt.Anchors.SearchAnchors)
                    {
                        RunnerArea r = archosen[an.Area];
                        // A search anchor is skipped when its field has a regex, no anchor text or
                        // an empty anchor rectangle.
                        if (r.Regex.Length > 0)
                        {
                            continue;
                        }
                        if (an.Text.Trim().Length == 0)
                        {
                            continue;
                        }
                        RectangleF rs = r.AnchorRect;
                        if (rs.IsEmpty)
                        {
                            continue;
                        }
                        for (int j = 0; j < pageSizes.Length; j++)
                        {
                            // $ in the anchor's page list is replaced by the page count before
                            // CheckPage, which takes one-based pages.
                            if (!PDFmdxHelper.CheckPage(j + 1, an.Pages.Replace("$", pageSizes.Length.ToString())))
                                continue;
                            RectangleF rr = rs;
                            RectangleF found;
                            found = brimelorText.GetRectangle(an.Text.Trim(), j, pageSizes[j].Size, Rotate(pageSizes[j], rr),
                                rt.MinHeight, rt.OcrLanguages, rt.OcrSettings, rt.Confidence, rt.OcrResolution, rt.OcrQuality,
                                rt.Types[r.Id] == BrimelorFieldType.Numeric, an.AnchorWild, an.AnchorToler, an.Distance, an.AnchorInst);
                            // An anchor not found on a page leaves that page's offsets as they
                            // were.
                            if (found.Width > 0)
                            {
                                float zoom = found.Width / rr.Width;
                                if (!r.AnchorZoom)
                                    zoom = 1;
                                PointF offset = new PointF(found.Left + found.Width / 2 - rr.Left - rr.Width / 2, found.Top + found.Height / 2 - rr.Top - rr.Height / 2);
                                // The zoom centre is the original anchor rectangle's centre here,
                                // whereas the page anchor uses the found centre; OffsetZoom only
                                // checks it for emptiness.
                                PointF center = new PointF(rr.Left + rr.Width / 2, rr.Top + rr.Height / 2);
                                archosen[an.Area].SetOffset(j, offset, zoom, center);
                                foreach (string f in an.Anchored)
                                {
                                    archosen[f].SetOffset(j, offset, zoom, center);
                                }
                            }
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Multi replace method with or without wildcards
        /// </summary>
        /// <param name="s">String to do the replacement on</param>
        /// <param name="replacements">Pairs of string to replace</param>
        /// <param name="wildcard">Are we treating the key as a wildcard?</param>
        /// <returns>The result string</returns>
        private string MultiReplace(string s, Dictionary<string,string> replacements, bool wildcard=false)
        {
            // With wildcard, the keys are joined unescaped into one regular expression
            // alternation, and each match is replaced only if its text is itself a key; key "a.c"
            // matches "abc" but leaves it, since "abc" is not a key. Without wildcard the keys are
            // applied one after another, so later replacements also see earlier output. TrimField
            // calls it without wildcard.
            if (wildcard)
            {
                string pat = "(";
                foreach (string k in replacements.Keys)
                {
                    pat += k + "|";
                }
                pat = pat.TrimEnd(new char[] { '|' }) + ")";
                return Regex.Replace(s, pat, m =>
                {
                    if (replacements.ContainsKey(m.Value))
                    {
                        return replacements[m.Value];
                    }
                    else
                        return m.Value;
                });
            }

            foreach (string k in replacements.Keys)
            {
                s=s.Replace(k, replacements[k]);
            }
            return s;
        }

        /// <summary>
        /// Parse the data with a specific date format
        /// </summary>
        /// <param name="date"></param>
        /// <param name="format"></param>
        /// <returns></returns>
        public static DateTime ParseDate(string date, string format)
        {
            // split format by the date separator, i.e. dd/M[M]/yyyy 
            string[] fsep = new string[] { "", "" };
            // this start with y, m or d tells you the first, second or third part of the date 
            string[] fpos = new string[] { "", "", "" };
            // Splits the date on the two separator characters found in format and assigns the
            // parts by the order of the d, m and y groups. Example: format "dd/MM/yyyy" gives
            // groups dd, mm, yyyy with separators '/' and '/', and "05/03/24" then yields day 5,
            // month 3 and year 24, which becomes 2024.
            int fposidx = 0;
            int fsepidx = 0;
            format = format.ToLower();
            bool started = false;
            // The format is lower-cased, so MM and mm mean the same. Each other character ends a
            // group and fills the next separator slot; a format with more than two such characters
            // throws here, and one with fewer throws at the split. TrimField catches this and
            // empties the value.
            foreach (char c in format)
            {
                string s = "";
                s += c;
                if ("dmy".Contains(s))
                {
                    fpos[fposidx] += c;
                    started = true;
                }
                else
                {
                    if (started)
                    {
                        fposidx++;
                        started = false;
                    }
                    fsep[fsepidx++] += c;
                }
            }
            // the actual split date (using the same separator)
            string[] split = date.Split(new char[] { fsep[0][0], fsep[1][0] });
            // move from the date format positions to the actual values found
            string y = "";
            string m = "";
            string d = "";
            // Only the first letter of each group is checked, so "yy" and "yyyy" read alike;
            // int.Parse and the DateTime constructor throw on bad numbers or impossible dates.
            for (int i = 0; i < 3; i++)
            {
                if (fpos[i][0] == 'y')
                    y = split[i];
                if (fpos[i][0] == 'm')
                    m = split[i];
                if (fpos[i][0] == 'd')
                    d = split[i];
            }
            // Years below 100 get 2000 added; four-digit years are used as they are.
            int iy = int.Parse(y); if (iy < 100) iy += 2000;
            return new DateTime(iy, int.Parse(m), int.Parse(d));
        }

        /// <summary>
        /// Trim the value according to the field type and allowed characters and beginning spaces
        /// </summary>
        /// <param name="str">String to trim</param>
        /// <param name="rt">Runner Template to use</param>
        /// <param name="ra">Runner Area to use</param>
        /// <returns></returns>
        public string TrimField(string str, RunnerTemplate rt, RunnerArea ra)
        {
            // Cleans a raw reading with the per-field settings stored under ra.Id, in this order:
            // regex extraction or whitespace normalisation, replacements, space removal, character
            // removal, start and end trimming, filtering by field type, leading-zero removal, date
            // conversion, number validation and the substring. Most missing dictionary entries
            // fall back to neutral defaults. Empty input returns empty at once.
            if (str.Length == 0)
            {
                return "";
            }
            #region Get Parameters
            BrimelorFieldType t = BrimelorFieldType.Normal;
            if (rt.Types.ContainsKey(ra.Id))
                t = rt.Types[ra.Id];
            string a = "";
            if (rt.Allowed.ContainsKey(ra.Id))
                a = rt.Allowed[ra.Id];
            string r = "";
            if (rt.Removed.ContainsKey(ra.Id))
                r = rt.Removed[ra.Id];
            string x = "";
            if (rt.Regex.ContainsKey(ra.Id))
                x = rt.Regex[ra.Id];
            int m = 0;
            if (rt.Match.ContainsKey(ra.Id))
                m = rt.Match[ra.Id];
            string ts = "";
            if (rt.TrimStart.ContainsKey(ra.Id))
                ts = rt.TrimStart[ra.Id];
            string te = "";
            if (rt.TrimEnd.ContainsKey(ra.Id))
                te = rt.TrimEnd[ra.Id];
            bool bs = false;
            if (rt.BlockStart.ContainsKey(ra.Id))
                bs = rt.BlockStart[ra.Id];
            bool be = false;
            if (rt.BlockEnd.ContainsKey(ra.Id))
                be = rt.BlockEnd[ra.Id];
            bool ic = false;
            if (rt.IgnoreCase.ContainsKey(ra.Id))
                ic = rt.IgnoreCase[ra.Id];
            bool rc = false;
            if (rt.RemoveCase.ContainsKey(ra.Id))
                rc = rt.RemoveCase[ra.Id];
            bool rz = false;
            if (rt.RemoveZero.ContainsKey(ra.Id))
                rz = rt.RemoveZero[ra.Id];
            bool sp = false;
            if (rt.RemoveSpaces.ContainsKey(ra.Id))
                sp = rt.RemoveSpaces[ra.Id];

            Dictionary<string, string> replacements = new Dictionary<string, string>();
            if (rt.Replace.ContainsKey(ra.Id))
                replacements = rt.Replace[ra.Id];
            #endregion

            // With a regex the value becomes its matches: Match 0 joins all of them and Match n
            // keeps only the n-th. Example: pattern \d+ on "A12 B34" gives "1234" for 0, "34" for
            // 2 and an empty value for 3. Text between matches is dropped and whitespace is not
            // normalised.
            if (x.Length > 0)
            {
                string repls = "";
                Regex rex = new Regex(x);
                if (m == 0)
                {
                    repls = "";
                    foreach (Match ma in rex.Matches(str))
                    {
                        repls += ma.Value;
                    }
                }
                else
                {
                    foreach (Match ma in rex.Matches(str))
                    {
                        m--;
                        if (m == 0)
                        {
                            repls = ma.Value;
                            break;
                        }
                    }
                }
                str = repls;
            }
            else
            {
                // Without a regex, outer whitespace is removed and inner runs of spaces shrink to
                // one.
                str = str.Trim();
                while (str.Contains("  "))
                    str = str.Replace("  ", " ");
            }
            // A null replacement table is tolerated here, and replacements run before any
            // character removal or trimming.
            if (replacements != null && replacements.Count>0)
            {
                str=MultiReplace(str,replacements);
            }

            // RemoveSpaces deletes every plain space; tabs and other whitespace stay.
            if (sp)
            {
                while (true)
                {
                    if (str.IndexOf(' ') < 0)
                        break;
                    str = str.Replace(" ", "");
                }
            }
            #region Get Substring
            bool subs = false;
            bool subsReverse = false;
            int subsFrom = 0;
            int subsTo = 0;
            // Substring settings are read only when a Substring entry exists for this field, and
            // the From, To and Reverse entries must then exist too.
            if (rt.Substring.ContainsKey(ra.Id))
            {
                subs = rt.Substring[ra.Id];
                subsFrom = rt.SubstringFrom[ra.Id];
                subsTo = rt.SubstringTo[ra.Id];
                subsReverse = rt.SubstringReverse[ra.Id];
            }
            #endregion
            #region Get Date Parameters
            string dateIn = "";
            string dateOut = "";
            // Date formats are brought to .NET casing, yyyy, MM for month and dd, because mm would
            // mean minutes in the output format. The allowed set becomes the input format's
            // separators plus digits, so "dd/MM/yyyy" gives "//0123456789"; this replaces any
            // Additional set for the field.
            if (t == BrimelorFieldType.Date)
            {
                dateIn = rt.DateIn[ra.Id].Trim();
                dateOut = rt.DateOut[ra.Id].Trim();
                if (dateIn.Length > 0)
                {
                    dateIn = dateIn.Replace("YYYY", "yyyy");
                    dateIn = dateIn.Replace("mm", "MM");
                    dateIn = dateIn.Replace("DD", "dd");
                }
                if (dateOut.Length > 0)
                {
                    dateOut = dateOut.Replace("YYYY", "yyyy");
                    dateOut = dateOut.Replace("mm", "MM");
                    dateOut = dateOut.Replace("DD", "dd");
                }
                a = dateIn;
                a = a.Replace("yyyy", "");
                a = a.Replace("MM", "");
                a = a.Replace("dd", "");
                a += "0123456789";
            }
            #endregion

            #region Remove From
            // Each character of the Remove setting is deleted wherever it occurs; with the
            // remove-case option both its lower- and upper-case forms go.
            if (r.Length > 0)
            {
                string tmp = r;
                foreach (char c in tmp)
                {
                    string s2 = "";
                    s2 += c;
                    if (rc)
                    {
                        str = str.Replace(s2.ToLower(), "");
                        str = str.Replace(s2.ToUpper(), "");
                    }
                    else
                        str = str.Replace(s2, "");
                }
            }
            #endregion
            #region Trim Start
            // With BlockStart the whole TrimStart text is cut once, only if the value is longer
            // than it, so a value equal to the prefix is kept; ic compares case-insensitively.
            // Without it, TrimStart is a set of characters stripped in any order, so "No." turns
            // "oN.5" into "5".
            if (ts.Length > 0)
            {
                if (bs)
                {
                    if (str.Length > ts.Length)
                    {
                        bool found = false;
                        if (ic)
                        {
                            if (ts.ToLower() == str.Substring(0, ts.Length).ToLower())
                            {
                                found = true;
                            }
                        }
                        else
                        {
                            if (ts == str.Substring(0, ts.Length))
                            {
                                found = true;
                            }
                        }
                        if (found)
                        {
                            str = str.Substring(ts.Length);
                        }
                    }
                }
                else
                    str = str.TrimStart(ts.ToCharArray());
            }
            #endregion
            #region Trim End
            // Same rule at the end: BlockEnd cuts one exact suffix from a longer value, otherwise
            // trailing characters from the set are stripped.
            if (te.Length > 0)
            {
                if (be)
                {
                    if (str.Length > te.Length)
                    {
                        bool found = false;
                        if (ic)
                        {
                            if (te.ToLower() == str.Substring(str.Length - te.Length).ToLower())
                            {
                                found = true;
                            }
                        }
                        else
                        {
                            if (te == str.Substring(str.Length - te.Length))
                            {
                                found = true;
                            }
                        }
                        if (found)
                        {
                            str = str.Substring(0, str.Length - te.Length);
                        }
                    }
                }
                else
                    str = str.TrimEnd(te.ToCharArray());
            }
            #endregion
            // Numeric values lose all spaces, so "1 234" becomes "1234" before filtering.
            if (t == BrimelorFieldType.Numeric)
            {
                str = str.Replace(" ", "");
            }
            // Normal, Filename and Barcode values are not filtered. Other types keep characters in
            // the allowed set and then by type: digits for Numeric and NumericAlpha, the
            // separators and a leading minus for Numeric, letters for Alpha and NumericAlpha. Date
            // keeps only the allowed set built above.
            if (t != BrimelorFieldType.Filename && t != BrimelorFieldType.Normal && t != BrimelorFieldType.Barcode)
            {
                string res = "";
                foreach (char c in str)
                {
                    if (a.IndexOf(c) >= 0)
                    {
                        res += c;
                    }
                    else
                    {
                        if (t == BrimelorFieldType.Numeric || t == BrimelorFieldType.NumericAlpha)
                        {
                            if (char.IsDigit(c))
                            {
                                res += c;
                                continue;
                            }
                            else
                            {
                                if (t == BrimelorFieldType.Numeric)
                                {
                                    if (rt.ThousandsSeparator.Length>0 && c == rt.ThousandsSeparator[0])
                                    {
                                        res += c;
                                        continue;
                                    }
                                    if (rt.DecimalSeparator.Length>0 && c == rt.DecimalSeparator[0])
                                    {
                                        res += c;
                                        continue;
                                    }
                                    // A minus survives only as the first kept character, so "12-5"
                                    // becomes "125".
                                    if (c == '-' && res.Length==0)
                                    {
                                        res += c;
                                        continue;
                                    }
                                }
                            }
                        }
                        if (t == BrimelorFieldType.Alpha || t == BrimelorFieldType.NumericAlpha)
                        {
                            if (char.IsLetter(c))
                            {
                                res += c;
                            }
                        }
                    }
                }
                // Outside dates, separator characters at either end are trimmed, so ".50." with a
                // point as decimal separator becomes "50".
                if (t != BrimelorFieldType.Date)
                {
                    if (rt.DecimalSeparator.Length>0)
                        res = res.Trim(new char[] { rt.DecimalSeparator[0] });
                    if (rt.ThousandsSeparator.Length>0)
                        res = res.Trim(new char[] { rt.ThousandsSeparator[0] });
                }
                str = res;
            }
            // RemoveZero strips leading zeros: "007" gives "7" and "000" gives an empty value.
            if (rz)
            {
                while (true)
                {
                    if (str.Length == 0)
                        break;
                    if (str[0] != '0')
                        break;
                    str = str.Substring(1);
                }
            }
            if (str.Length == 0)
            {
                return str;
            }
            // Dates drop leading characters that are neither letters nor digits; if both formats
            // are set, the value is parsed with ParseDate and rewritten in the output format, and
            // a value that fails to parse becomes empty.
            if (t == BrimelorFieldType.Date)
            {
                while (true)
                {
                    if (str.Length == 0)
                        break;
                    if (char.IsLetterOrDigit(str[0]))
                        break;
                    str = str.Substring(1);
                }
                if (str.Length == 0)
                {
                    return str;
                }
                if (dateIn.Length > 0 && dateOut.Length > 0)
                {
                    DateTime d = DateTime.Now;
                    try
                    {
                        d = ParseDate(str, dateIn);
                        str = d.ToString(dateOut);
                    }
                    catch
                    {
                        str = "";
                    }
                }
            }
            // Numeric values are cut to start at a digit or minus and end at a digit, then checked
            // with float.TryParse. Example with decimal ',' and thousands '.': "Total: 1.234,50
            // EUR" is filtered to "1.234,50", which parses and is returned as that text; a value
            // that does not parse becomes empty.
            if (t == BrimelorFieldType.Numeric)
            {
                while (true)
                {
                    if (str.Length == 0)
                        break;
                    if (char.IsDigit(str[0]) || str[0] == '-')
                        break;
                    str = str.Substring(1);
                }
                while (true)
                {
                    if (str.Length == 0)
                        break;
                    if (char.IsDigit(str[str.Length - 1]))
                        break;
                    str = str.Substring(0, str.Length - 1);
                }
                if (str.Length == 0)
                {
                    return str;
                }
                // A clone of the current culture takes the template's separators, so the thread's
                // own culture is left untouched.
                var culture = (CultureInfo)Thread.CurrentThread.CurrentCulture.Clone();
                NumberStyles style = NumberStyles.AllowLeadingSign;
                if (rt.DecimalSeparator.Length > 0)
                {
                    style |= NumberStyles.AllowDecimalPoint;
                    culture.NumberFormat.NumberDecimalSeparator = rt.DecimalSeparator;
                }
                if (rt.ThousandsSeparator.Length>0)
                {
                    style |= NumberStyles.AllowThousands;
                    culture.NumberFormat.NumberGroupSeparator = rt.ThousandsSeparator;
                }
                float f = 0;
                string pnum = str;
               
                // Allowed characters are removed only from the copy being parsed; for fields
                // loaded by LoadRunnerTemplate this set is empty for Numeric.
                foreach (char c in a)
                {
                    string s2 = "";
                    s2 += c;
                    pnum = pnum.Replace(s2, "");
                }
                if (!float.TryParse(pnum, style, culture, out f))
                    str = "";
            }
            // Positions are one-based and inclusive and apply only when From is above 0 and below
            // the length. On "ABCDEF", From 2 and To 4 give "BCD", and Reverse counts from the end
            // to give "CDE". A To beyond the length runs to the end, or from the start when
            // reversed: From 2 reversed gives "ABCDE".
            if (subs)
            {
                if(str.Length>subsFrom && subsFrom>0)
                {
                    if (subsReverse)
                    {
                        if (subsTo > str.Length)
                        {
                            str = str.Substring(0, str.Length - subsFrom + 1);
                        }
                        else
                        {
                            str = str.Substring(str.Length - subsTo, subsTo - subsFrom + 1);
                        }
                    }
                    else
                    {
                        if (subsTo > str.Length)
                            str = str.Substring(subsFrom - 1);
                        else
                            str = str.Substring(subsFrom - 1, subsTo - subsFrom + 1);
                    }
                }
            }
            return str;
        }
        /// <summary>
        /// Removes separators
        /// </summary>
        /// <param name="key">Key to correct</param>
        /// <returns>The corrected key</returns>
        private static string ProcessRepeaters(string key)
        {
            // Turns bracket repeaters into regular expression quantifiers: "[x,3]" becomes "x{3}"
            // and "[d,2,5]" becomes "d{2,5}", an empty bound reading as 1 or 999, so "[d,,5]"
            // becomes "d{1,5}". Literal braces are escaped first so that only the generated
            // quantifiers remain as bare braces.
            key = key.Replace("{", "\\{");
            key = key.Replace("}", "\\}");
            int curpos = 0;
            // Processing stops at the first bracket pair that is not a valid repeater, leaving it
            // and everything after it as written.
            while (curpos < key.Length)
            {
                int klet = key.IndexOf('[', curpos);
                if (klet < 0)
                {
                    break;
                }
                int krig = key.IndexOf(']', klet + 1);
                if (krig > klet)
                {
                    string k = key.Substring(klet + 1, krig - klet - 1);
                    string[] opts = k.Split(new char[] { ',' });
                    // The repeated item must be a single character, and bounds must satisfy 0 < to
                    // < 999 for a count, or from > 0, to < 1000 and from < to for a range.
                    if (opts.Length == 2 || opts.Length == 3)
                    {
                        if (opts[0].Length == 1)
                        {
                            int from = 1;
                            int to = 999;
                            if (opts.Length == 2)
                            {
                                if (opts[1].Length > 0)
                                {
                                    if (int.TryParse(opts[1], out to))
                                    {
                                        if (to > 0 && to < 999)
                                        {
                                            key = key.Substring(0, klet) + opts[0] + "{" + opts[1] + "}" + key.Substring(krig + 1);
                                            // curpos moves just past the closing brace: the
                                            // character, '{' and '}' make 3, plus the length of
                                            // the count.
                                            curpos = klet + 3 + opts[1].Length;
                                            continue;
                                        }
                                    }
                                }
                            }
                            else
                            {
                                if (opts[1].Length > 0 || opts[2].Length > 0)
                                {
                                    if (opts[1].Length == 0)
                                    {
                                        opts[1] = "1";
                                    }
                                    if (opts[2].Length == 0)
                                    {
                                        opts[2] = "999";
                                    }
                                    if (int.TryParse(opts[1], out from) && int.TryParse(opts[2], out to))
                                    {
                                        if (from > 0 && to < 1000 && from < to)
                                        {
                                            key = key.Substring(0, klet) + opts[0] + "{" + opts[1] + "," + opts[2] + "}" + key.Substring(krig + 1);
                                            // For a range the comma adds one more, giving 4 plus
                                            // both bound lengths.
                                            curpos = klet + 4 + opts[1].Length+opts[2].Length;
                                            continue;
                                        }
                                    }
                                }
                            }
                        }
                    }
                }
                break;
            }
            return key;
        }
        /// <summary>
        /// Match a wildcard text
        /// </summary>
        /// <param name="key">Text to match</param>
        /// <param name="text">Text to use</param>
        /// <returns>-1 if doesn't match, 0 if it matches but isn't zero-length, 1 if has zero-length.</returns>
        public static int MatchWild(string key, string text)
        {
            // Delegates entirely to VintaEngine.MatchWild.
            return VintaEngine.MatchWild(key, text);
        }
        /// <summary>
        /// Get the pages to delete
        /// </summary>
        /// <param name="brimelorText">The text recognizer to use</param>
        /// <param name="pageSizes">The pages sizes</param>
        /// <param name="rt">The runner template</param>
        /// <param name="before">Only process before begin</param>
        /// <param name="layouts"></param>
        /// <returns>The list of page indexes to remove</returns>
        public int[] DeletePages(List<RunnerArea> areaList, VintaEngine brimelorText, PageSize[] pageSizes, RunnerTemplate rt, bool before, string[] layouts)
        {
            // Tests each page against the template's Conditions tree with MatchDelete and returns
            // the zero-based indexes of matching pages in ascending order; an empty array means no
            // page is deleted.
            List<int> result = new List<int>();
            for (int i = 0; i < pageSizes.Length; i++)
            {
                if (MatchDelete(areaList, brimelorText, rt.Conditions, pageSizes[i], rt, i, before, layouts))
                {
                    result.Add(i);
                }
            }
            return result.ToArray();
        }
        /// <summary>
        /// Get the output folder of a template
        /// </summary>
        /// <param name="brimelorText">The text recognizer to use</param>
        /// <param name="pageSizes">The pages sizes</param>
        /// <param name="rt">The runner template</param>
        /// <param name="force">Force the first</param>
        /// <param name="includeHidden">Include hidden texts</param>
        /// <param name="minHeight">Minimum text height</param>
        /// <param name="error">The error encountered</param>
        /// <param name="redirectFolder">The redirect folder</param>
        /// <param name="page">This page</param>
        /// <param name="layout">The chosen layout</param>
        /// <param name="procId">ID of this process</param>
        /// <returns>The output folder to use</returns>
        public string MatchTemplate(VintaEngine brimelorText, PageSize[] pageSizes, RunnerTemplate rt, 
            bool force, bool includeHidden, float minHeight, ref string error, string redirectFolder, int page, string layout, int procId)
        {
            // Decides whether a document fits a template and returns the folder to write to, or an
            // empty string with error set. Every page, or only page when it is 0 or more, whose
            // size the template records must lie within Tolerance of it in width and height. With
            // force or no conditions the template matches without reading text; otherwise its
            // first condition is evaluated for kind D.
            for (int i = 0; i < pageSizes.Length; i++)
            {
                if (page >= 0 && i != page)
                    continue;
                if (rt.PageSizes.ContainsKey(i))
                {
                    SizeF sz = rt.PageSizes[i];
                    // Example: with Tolerance 2, a page 212 wide passes against a 210 wide
                    // template and one 213 wide fails.
                    if (Math.Abs(pageSizes[i].Size.Width - sz.Width) > rt.Tolerance ||
                        Math.Abs(pageSizes[i].Size.Height - sz.Height) > rt.Tolerance)
                    {
                        error = Resources.pageSize;
                        return "";
                    }
                }
            }
            if (force || rt.Conditions.Conditions.Length == 0)
            {
                // A redirect folder wins over the template's folder. An empty output folder is
                // returned as a single space, keeping success distinct from the empty string that
                // signals failure.
                if (redirectFolder.Length>0)
                    return redirectFolder;
                if (rt.OutputFolder.Length == 0)
                    return " ";
                return rt.OutputFolder;
            }
            if (rt.Conditions.Conditions.Length > 0)
            {
                // The first top-level condition is evaluated with no vertical slide, no forced
                // page, the given page as the only page when it is 0 or more, and the chosen
                // layout as the only layout name.
                if (MatchCondition(rt.AreaList, brimelorText, rt.Conditions.Conditions.Length == 0 ? null : rt.Conditions.Conditions[0], pageSizes, 
                    rt, includeHidden, minHeight, 0,-1, page, "D", new string[] {layout}, false, procId) == "")
                {
                    error = "";
                    if (redirectFolder.Length > 0)
                        return redirectFolder;
                    if (rt.OutputFolder.Length == 0)
                        return " ";
                    return rt.OutputFolder;
                }
            }
            // Reached when the condition does not hold: the condition's own message is discarded
            // and noMatch is reported instead.
            error = Resources.noMatch;
            return "";
        }
    }
}
