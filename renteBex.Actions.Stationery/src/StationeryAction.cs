/*
 * Applies a stationery PDF to a document PDF as a printing action, and can choose the stationery
 * itself by matching templates and split the document into parts first. Run works out which
 * Stationery to use, from the XML action definition in batch mode or from the configured property
 * otherwise, then calls RealAddStationery. RealAddStationery measures page 1 of both files and
 * picks either OverlayWith, which adds the stationery over or under the document, or
 * DifferentOverlay, which builds the output page by page with stationery and document in swapped
 * roles. The Stationery property is state shared by all overlay helpers, so Run swaps it in before
 * each call and restores it in a finally block. Results are written back over the input path.
 */
using System;
using System.Collections.Generic;
using System.Windows.Forms;
using System.Xml;

using renteBex.Actions;
using NETCommon;
using NETCommon.Shell;
using NETCommon.DataAccessLayer;
using System.IO;
using System.Drawing;
using PdfNET;
using PDFmdx;
namespace renteBex.Actions.Stationery
{
	/// <summary>
	/// Action that holds one Stationery configuration, its settings panel and a set of disabled
	/// options. XML persistence and the panel both read and write the same Stationery instance.
	/// </summary>
	[ActionAttribute]
	public class StationeryAction : IAction, IDisposable
	{
		/// <summary>
		/// Settings panel created once in the constructor. It is returned as FullUI, filled from
		/// this action by ReadFromXml, read back by WriteToXml and disposed in Dispose.
		/// </summary>
		private StationerySelectionControl full;

		/// <summary>
		/// Constant ordering key of zero for this action.
		/// </summary>
		public int SortOrder { get { return 0; } }

		/// <summary>
		/// Stationery is created first because FormName, Subtype, RelevantInfo and ReadFromXml all
		/// read through it. DisabledOptions has a private setter, so this is the only place it is
		/// created; ReadFromXml later fills that same object.
		/// </summary>
		public StationeryAction()
		{
			Stationery = new Stationery();
			Enabled = true;
			DisplayName = Properties.Resources.strDisplayName;
			full = new StationerySelectionControl();
            DisabledOptions = new DisabledOptions();
		}

		/// <summary>
		/// Joins form name and subtype with a slash. Form "Letter" with subtype "Blue" gives
		/// "Letter/Blue"; an empty or null subtype gives just "Letter".
		/// </summary>
		public string RelevantInfo
		{
			get
			{
				string info = FormName;
				if (!String.IsNullOrEmpty(Subtype))
				{
					info += "/" + Subtype;
				}
				return info;
			}
		}

		#region IAction Members

		public bool Enabled
		{
			get;
			set;
		}

		/// <summary>
		/// A fixed identifier parsed on each call; every returned value compares equal to the
		/// others.
		/// </summary>
		public Guid Guid { get { return new Guid("{0E1364D3-33CB-4d1c-BB4F-D4B1EAE39DDA}"); } }
		public string Name { get { return "Stationery"; } }
		public string Description { get { return Properties.Resources.strDescr; } }
		/// <summary>
		/// There is no compact panel; only FullUI supplies a control.
		/// </summary>
		public Control ReducedUI { get { return null; } }
		public Control FullUI { get { return full; } }

		/// <summary>
		/// Needs no setup, since the constructor creates all state.
		/// </summary>
		public void Init()
		{
		}
        /// <summary>
        /// Stamps fields of one template/layout pair into the PDF at filePath through the PDFmdx
        /// runner, and moves the stamped copy back over filePath. It returns the result of that
        /// move, or false when the runner reports an error, no output file appears, or any
        /// exception is thrown. Run ignores the return value, so a failed stamp never stops the
        /// action.
        /// </summary>
        private bool ApplyBrimelorStampFields(string filePath,string templateName,string layoutName)
        {
            try
            {
                bool hasError = false;
                // Working folders live in a fixed ipmdx folder under the temp path, with err and
                // out subfolders and a log file. The finally block below removes the whole tree
                // whatever the outcome.
                string regFolder = System.IO.Path.GetTempPath();
                regFolder = System.IO.Path.Combine(regFolder, "ipmdx");
                FileName.SafeCreateFolder(regFolder);
                string errorFolder = System.IO.Path.Combine(regFolder, "err");
                FileName.SafeCreateFolder(errorFolder);
                string logFile = System.IO.Path.Combine(regFolder, @"brimelor.log");
                // The input file's own folder is passed to the runner as its temp-folder argument.
                string tempFolder = System.IO.Path.GetDirectoryName(filePath);
                string outputFolder = System.IO.Path.Combine(regFolder, "out");
                FileName.SafeCreateFolder(outputFolder);
                try
                {
                    // The input is read fully into memory before processing. File.ReadAllBytes
                    // closes the file, so the path is free to be replaced by the move afterwards.
                    using (var stream = new System.IO.MemoryStream(System.IO.File.ReadAllBytes(filePath)))
                    {
                        bool success = true;
                        PDFmdxRunner brimelor = new PDFmdxRunner();
                        // Exactly one stamp entry is passed, pairing the matched template name
                        // with its layout name.
                        KeyValuePair<string, string>[] stamps = new KeyValuePair<string, string>[] { new KeyValuePair<string, string>(templateName, layoutName) };
                        PDFmdx.TestResult testResult = null;
                        PDFmdx.FileContent file = new PDFmdx.FileContent(filePath, stream);
                        bool removeComments = false;
                        var left = 0;
                        var right = 0;
                        // Success is judged only by the returned error text being empty. The
                        // solved stationery folder from the configuration tells the runner where
                        // the templates live.
                        var errorText = PDFmdx.PDFmdxHelper.ProcessFile(brimelor, stamps, file, errorFolder, logFile, false,
                                                                 tempFolder, true, false, removeComments,
                                                                 filePath,
                                                                 null, null, outputFolder, "", "",
                                                                 PDFmdx.SplitOption.None, 1,
                                                                 false, "", null, false, false, "", false, true,
                                                                 false, true, ref success, hasError, testResult,
                                                                 null, false, Core.Application.Current.Config.GetSolvedStationeryFolder(),
                                                                 new FileData(), true, "", false, null,hasError,left,right,0);
                        if (string.IsNullOrEmpty(errorText))
                        {
                            // The stamped result is looked for in the out folder under the input's
                            // file name; input invoice.pdf gives out\invoice.pdf. If that file is
                            // missing, stamping counts as failed.
                            string outFile = System.IO.Path.Combine(outputFolder, System.IO.Path.GetFileName(filePath));
                            if (FileName.SafeFileExists(outFile))
                                return FileName.SafeMoveFile(outFile, filePath);
                            else
                                return false;
                        }
                        else
                            return false;
                    }
                }
                finally
                {
                    // Runs on every path out of the try, including the early returns above. The
                    // recursive flag also removes the err and out subfolders and the log file.
                    FileName.SafeDeleteFolder(regFolder, true);
                }
            }
            catch(Exception ex)
            {

                // Every failure, including one raised during cleanup, turns into false instead of
                // an exception.
                return false;
            }

        }
		/// <summary>
		/// Entry point for one document. It decides which stationery applies, optionally matches
		/// templates and splits the file into parts, then overlays each part or the whole file. Any
		/// exception is logged and rethrown.
		/// </summary>
		public void Run(string filePath, ActionContext context)
		{
			try
			{
                // On protected installs the CheckInfoEx result gates automatic selection and
                // document splitting. Unprotected installs get both without a check.
                bool softwareValid = false;
                if (Core.Application.Current.IsProtected)
                {
                    softwareValid = Core.SysInfo.CheckInfoEx(Core.Application.GetAppID(), 2, 4);
                }
                else softwareValid = true;
                var logEntry = new renteBexLogEntry { FilePath = filePath };
                logEntry.Format = "RunStationery";
                Log.Information(logEntry);
                // The AutoSelectStat slot of the AppDomain is cleared first, so a value from an
                // earlier run cannot survive. It is set again only when a whole, unsplit document
                // gets an automatically matched stationery.
                AppDomain.CurrentDomain.SetData("AutoSelectStat", null);
				// Batch runs that carry an action definition take their settings from that XML.
				// Every other run uses the Stationery already configured on this instance.
				if (context.IsBatch && !String.IsNullOrEmpty(context.ActionDefinition))
				{
					XmlElement actionDefinitionElement = context.CreateActionDefinitionElement();
					if (actionDefinitionElement == null)
					{
						throw new ActionException(Properties.Resources.strErrActionDefinition);
					}

					// Overwrites this action's settings, including the Stationery contents, before
					// FormName is read on the next line.
					ReadFromXml(actionDefinitionElement);

					// The custom form name, compared case-insensitively, applies the configured
					// Stationery as it is, with no lookup and no template matching.
					if (FormName.ToLower() == Properties.Resources.strCustom.ToLower())
					{
						AddStationery(filePath, context);
					}
					else
					{
                        // Any other form name must exist in the context's stationery list, or the
                        // run stops with an unknown-form error.
                        Stationery stationery = context.Stationeries.FindByName(FormName);
						if (stationery == null)
						{
							throw new Exception(Properties.Resources.strUnknownForm);
						}


                        // Every known form name becomes a candidate template for both the matcher
                        // and the splitter.
                        List<string> templates = new List<string>();
                        foreach (var stat in context.Stationeries)
                            templates.Add(stat.FormName);
                        PDFmdx.MatchingResult ms = null;
                        // Whole-document match, done only when automatic selection is on and
                        // allowed. The match's template and layout names and each extracted field
                        // are published as context variables; a field named Total becomes
                        // ExtrVar.Total. A variable collection is created first if the context has
                        // none.
                        if (Core.Application.Current.Config.AutoSelectStationery&softwareValid)
                        {
                            SplitByText.DocumentSplitter.InitLicense();
                            ms = RalveLia.BrimelorControl.GetMatchingTemplate(Core.Application.Current.Config.GetSolvedStationeryFolder(), new PDFmdx.FileContent(filePath, null), templates.ToArray(), 0, 0,1);
                            if (ms != null)
                            {
                                if (context.Variables == null)
                                    context.Variables = new VariableCollection();
                                context.Variables.Add(new Variable { Name = "template", Value = ms.TemplateName });
                                context.Variables.Add(new Variable { Name = "layout", Value = ms.LayoutName });
                                foreach (var val in ms.MatchingValues)
                                    context.Variables.Add(new Variable { Name = "ExtrVar." + val.FieldName, Value = val.ProcessedValue });
                            }
                            // Stamping needs both a template name and a layout name; its result is
                            // not checked.
                            if (ms != null && !string.IsNullOrEmpty(ms.TemplateName) && !string.IsNullOrEmpty(ms.LayoutName))
                            {
                                ApplyBrimelorStampFields(filePath, ms.TemplateName, ms.LayoutName);
                             }
                        }
                    
                       
                        // Same condition again, now choosing between splitting the document and
                        // applying one stationery to the whole file.
                        if (Core.Application.Current.Config.AutoSelectStationery & softwareValid)
                        {
                            int[] breakPoints = null;
                            // Break points are computed only when document detection is on.
                            // Otherwise breakPoints stays null and the file is treated as one
                            // document.
                            if (Core.Application.Current.Config.AutoDetectDocument)
                            {
                                string ErrorText = "";
                                breakPoints = PDFmdx.PDFmdxHelper.Split(Core.Application.Current.Config.GetSolvedStationeryFolder(), filePath, templates.ToArray(),
                                    ref ErrorText, 0, new Dictionary<string, BrimelorTemplate>(), 0,1);
                            }
                            // Splitting happens only when more than one break point comes back. A
                            // null result or a single entry keeps the file whole.
                            if (breakPoints != null && breakPoints.Length > 1)
                            {

                                // Parts are written to a folder in the temp path named DS_
                                // followed by the current user name. It is cleared in the finally
                                // block below.
                                string folder = System.IO.Path.GetTempPath();
                                folder = System.IO.Path.Combine(folder, "DS_" + Environment.UserName);
                                FileName.SafeCreateFolder(folder);
                            
                                try
                                {
                                    // Collects the processed parts in split order so that they can
                                    // be joined again into one file.
                                    PdfMerge merge = new PdfMerge();
                                    using (var document = new SplitByText.DocumentSplitter())
                                    {
                                        document.FilePath = filePath;
                                        document.OutputFolder = folder;
                                        document.SplitDocument(new List<int>(breakPoints));
                                        for (int i = 0; i < document.ResultFiles.Length; i++)
                                        {
                                            string sourceFile = document.ResultFiles[i];                                        
                                            // Each part is matched on its own, so different parts
                                            // of one file can get different stationeries.
                                            PDFmdx.MatchingResult mstat = RalveLia.BrimelorControl.GetMatchingTemplate(Core.Application.Current.Config.GetSolvedStationeryFolder(), new PDFmdx.FileContent(sourceFile, null), templates.ToArray(), 0, 0,1);
                                            // A part whose match has an empty layout name, or a
                                            // layout not found by id or name, keeps the stationery
                                            // this action currently holds.
                                            var selStat = string.IsNullOrEmpty(mstat.LayoutName) ? null : context.Stationeries.FindByIdOrName(mstat.LayoutName);
                                            if (selStat != null)
                                            {
                                                // Stationery is swapped only for this one call and
                                                // restored in finally. RealAddStationery and the
                                                // overlay helpers read the property, not a
                                                // parameter, so the swap is how the match takes
                                                // effect.
                                                Stationery old = Stationery;
                                                try
                                                {
                                                    Stationery = selStat;
                                                    RealAddStationery(sourceFile, context);
                                                }
                                                finally
                                                {
                                                    Stationery = old;
                                                }
                                            }
                                            else
                                                RealAddStationery(sourceFile, context);
                                            // Every part, with its stationery applied, is queued
                                            // with an empty bookmark.
                                            merge.Add(new PdfMergeFile(sourceFile) { Bookmark = "" });
                                        }

                                    }
                                    // Writes the joined parts over the original path, replacing
                                    // the unsplit input.
                                    merge.Process(filePath);
                                }
                                catch (Exception ee)
                                {
                                    throw ee;
                                }
                                finally
                                {
                                    // The part files are cleared whether merging succeeded or not.
                                    FileName.SafeClearFolder(folder);
                                }
                            }
                            else
                            {
                                // Without splitting, the whole-document match from above chooses
                                // the stationery. If it finds none, the form named in the
                                // definition stays in use.
                                var selStat = (ms != null && !string.IsNullOrEmpty(ms.LayoutName)) ? context.Stationeries.FindByIdOrName(ms.LayoutName) : null;
                               
                                if (selStat != null)
                                {
                                    stationery = selStat;
                                    // The chosen form name is stored under AutoSelectStat; null
                                    // there means no automatic choice was made.
                                    AppDomain.CurrentDomain.SetData("AutoSelectStat", stationery.FormName);
                                }
                                else
                                    AppDomain.CurrentDomain.SetData("AutoSelectStat", null);
                                // A missing stationery file stops the run before the document is
                                // changed.
                                string stationeryFile = stationery != null ? stationery.GetFilePath() : "";
                                
                                
                                if (!FileName.SafeFileExists(stationeryFile))
                                {
                                    throw new Exception(Properties.Resources.strErrLoadStatFile + ": " + stationeryFile);
                                }
                                // Same swap-and-restore as for parts, so the looked-up or matched
                                // stationery is the one RealAddStationery reads.
                                var old = Stationery;
                                try
                                {
                                    Stationery = stationery;
                                    AddStationery(filePath, context);
                                }
                                finally
                                {
                                    Stationery = old;
                                }
                            }
                        }
                        else
                        {
                            // Automatic selection is off or not allowed. Document detection can
                            // still split the file, but only when allowed.
                            int[] breakPoints = null;
                            if (Core.Application.Current.Config.AutoDetectDocument&softwareValid)
                            {
                                string ErrorText = "";
                                breakPoints = PDFmdx.PDFmdxHelper.Split(Core.Application.Current.Config.GetSolvedStationeryFolder(), filePath, templates.ToArray(),
                                    ref ErrorText, 0, new Dictionary<string, BrimelorTemplate>(), 0, 1);
                            }
                            if (breakPoints != null && breakPoints.Length > 1)
                            {

                                string folder = System.IO.Path.GetTempPath();
                                folder = System.IO.Path.Combine(folder, "DS_" + Environment.UserName);
                                FileName.SafeCreateFolder(folder);

                                try
                                {
                                    PdfMerge merge = new PdfMerge();
                                    using (var document = new SplitByText.DocumentSplitter())
                                    {
                                        document.FilePath = filePath;
                                        document.OutputFolder = folder;
                                        document.SplitDocument(new List<int>(breakPoints));
                                        for (int i = 0; i < document.ResultFiles.Length; i++)
                                        {
                                            string sourceFile = document.ResultFiles[i];
                                            // In this branch, matching each part depends only on
                                            // the configuration flag.
                                            if (Core.Application.Current.Config.AutoSelectStationery)
                                            {
                                                PDFmdx.MatchingResult mstat = RalveLia.BrimelorControl.GetMatchingTemplate(Core.Application.Current.Config.GetSolvedStationeryFolder(), new PDFmdx.FileContent(sourceFile, null), templates.ToArray(), 0, 0,1);
                                                Stationery selStat = context.Stationeries.FindByIdOrName(mstat.LayoutName);
                                                if (selStat != null)
                                                {
                                                    Stationery old = Stationery;
                                                    try
                                                    {
                                                        Stationery = selStat;
                                                        RealAddStationery(sourceFile, context);
                                                    }
                                                    finally
                                                    {
                                                        Stationery = old;
                                                    }
                                                }
                                                else // 2.01 handleing default page
                                                    RealAddStationery(sourceFile, context);
                                            }
                                            else
                                                RealAddStationery(sourceFile, context);
                                            merge.Add(new PdfMergeFile(sourceFile) { Bookmark = "" });
                                        }

                                    }
                                    merge.Process(filePath);
                                }
                                catch (Exception ee)
                                {
                                    throw ee;
                                }
                                finally
                                {
                                    FileName.SafeClearFolder(folder);
                                }
                            }
                            else
                            {
                                // Whole-document case without matching: the form named in the
                                // definition is applied after its file is found on disk.
                                string stationeryFile = stationery.GetFilePath();

                                if (!FileName.SafeFileExists(stationeryFile))
                                {
                                    throw new Exception(Properties.Resources.strErrLoadStatFile + ": " + stationeryFile);
                                }
                                var old = Stationery;
                                try
                                {
                                    Stationery = stationery;
                                    AddStationery(filePath, context);
                                }
                                finally
                                {
                                    Stationery = old;
                                }
                            }
                        }
					}

				}
				else
				{
					// The local choice starts as null and stays null when no Stationery is
					// configured. The final whole-document step below is then skipped.
					Stationery stationery = null;

					// A configured custom form is applied directly once its file exists. The null
					// check comes first, so FormName is never read from a missing Stationery.
					if (Stationery != null && FormName.ToLower() == Properties.Resources.strCustom.ToLower())
					{
						string stationeryFile = Stationery.GetFilePath();

						if (!FileName.SafeFileExists(stationeryFile))
						{
							throw new Exception(Properties.Resources.strErrLoadStatFile + ": " + stationeryFile);
						}

						AddStationery(filePath, context);
					}
					else
					{
						// A configured non-custom form is re-resolved by name from the context, so
						// the context's current version is used.
						if (Stationery != null)
						{
							stationery = context.Stationeries.FindByName(FormName);
							if (stationery == null)
							{
								throw new Exception(Properties.Resources.strUnknownForm);
							}
						}
                        // From here the steps repeat the batch path: a whole-document match, then
                        // either splitting or a single overlay.
                        List<string> templates = new List<string>();
                        foreach (var stat in context.Stationeries)
                            templates.Add(stat.FormName);

                        PDFmdx.MatchingResult ms = null;
                        if (Core.Application.Current.Config.AutoSelectStationery && softwareValid)
                        {
                            SplitByText.DocumentSplitter.InitLicense();
                            ms = RalveLia.BrimelorControl.GetMatchingTemplate(Core.Application.Current.Config.GetSolvedStationeryFolder(), new PDFmdx.FileContent(filePath, null), templates.ToArray(), 0, 0,1);
                            if (ms != null)
                            {
                                if (context.Variables == null)
                                    context.Variables = new VariableCollection();
                                context.Variables.Add(new Variable { Name = "template", Value = ms.TemplateName });
                                context.Variables.Add(new Variable { Name = "layout", Value = ms.LayoutName });
                                foreach (var val in ms.MatchingValues)
                                    context.Variables.Add(new Variable { Name = "ExtrVar." + val.FieldName, Value = val.ProcessedValue });
                            }
                            if (ms != null && !string.IsNullOrEmpty(ms.TemplateName) && !string.IsNullOrEmpty(ms.LayoutName))
                            {
                                ApplyBrimelorStampFields(filePath, ms.TemplateName, ms.LayoutName);
                            }
                        }

                        if (Core.Application.Current.Config.AutoSelectStationery && softwareValid)
                        {
                            int[] breakPoints = null;
                            if (Core.Application.Current.Config.AutoDetectDocument)
                            {
                                string ErrorText = "";
                                breakPoints = PDFmdx.PDFmdxHelper.Split(Core.Application.Current.Config.GetSolvedStationeryFolder(), filePath, templates.ToArray(),
                                    ref ErrorText, 0, new Dictionary<string, BrimelorTemplate>(), 0, 1);
                            }
                            if (breakPoints != null && breakPoints.Length > 1)
                            {

                                string folder = System.IO.Path.GetTempPath();
                                folder = System.IO.Path.Combine(folder, "DS_" + Environment.UserName);
                                FileName.SafeCreateFolder(folder);

                                try
                                {
                                    PdfMerge merge = new PdfMerge();
                                    using (var document = new SplitByText.DocumentSplitter())
                                    {
                                        document.FilePath = filePath;
                                        document.OutputFolder = folder;
                                        document.SplitDocument(new List<int>(breakPoints));
                                        for (int i = 0; i < document.ResultFiles.Length; i++)
                                        {
                                            string sourceFile = document.ResultFiles[i];                                        
                                            PDFmdx.MatchingResult mstat = RalveLia.BrimelorControl.GetMatchingTemplate(Core.Application.Current.Config.GetSolvedStationeryFolder(), new PDFmdx.FileContent(sourceFile, null), templates.ToArray(), 0, 0,1);
                                            var selStat = string.IsNullOrEmpty(mstat.LayoutName) ? null : context.Stationeries.FindByIdOrName(mstat.LayoutName);
                                            if (selStat != null)
                                            {
                                                Stationery old = Stationery;
                                                try
                                                {
                                                    Stationery = selStat;
                                                    RealAddStationery(sourceFile, context);
                                                }
                                                finally
                                                {
                                                    Stationery = old;
                                                }
                                            }
                                            else
                                                RealAddStationery(sourceFile, context);
                                            merge.Add(new PdfMergeFile(sourceFile) { Bookmark = "" });
                                        }

                                    }
                                    merge.Process(filePath);
                                }
                                catch (Exception ee)
                                {
                                    throw ee;
                                }
                                finally
                                {
                                    FileName.SafeClearFolder(folder);
                                }
                            }
                            else
                            {
                                // The matched layout, if any, replaces the configured choice for
                                // this whole-document overlay.
                                var selStat = (ms != null && !string.IsNullOrEmpty(ms.LayoutName)) ? context.Stationeries.FindByIdOrName(ms.LayoutName) : null;                                
                                if (selStat != null)
                                {
                                    stationery = selStat;
                                    AppDomain.CurrentDomain.SetData("AutoSelectStat", stationery.FormName);
                                }
                                else
                                    AppDomain.CurrentDomain.SetData("AutoSelectStat", null);
                                
                                // stationery can still be null here when nothing is configured and
                                // nothing matched. An empty path is then checked instead of
                                // dereferencing it.
                                string stationeryFile = stationery != null ? stationery.GetFilePath() : "";
                                
                                
                                
                                if (!FileName.SafeFileExists(stationeryFile))
                                {
                                    throw new Exception(Properties.Resources.strErrLoadStatFile + ": " + stationeryFile);
                                }
                                var old = Stationery;
                                try
                                {
                                    Stationery = stationery;
                                    AddStationery(filePath, context);
                                }
                                finally
                                {
                                    Stationery = old;
                                }
                            }
                        }
                        else
                        {
                            int[] breakPoints = null;
                            if (Core.Application.Current.Config.AutoDetectDocument&softwareValid)
                            {
                                string ErrorText = "";
                                breakPoints = PDFmdx.PDFmdxHelper.Split(Core.Application.Current.Config.GetSolvedStationeryFolder(), filePath, templates.ToArray(),
                                    ref ErrorText, 0, new Dictionary<string, BrimelorTemplate>(), 0, 1);
                            }
                            if (breakPoints != null && breakPoints.Length > 1)
                            {

                                string folder = System.IO.Path.GetTempPath();
                                folder = System.IO.Path.Combine(folder, "DS_" + Environment.UserName);
                                FileName.SafeCreateFolder(folder);

                                try
                                {
                                    PdfMerge merge = new PdfMerge();
                                    using (var document = new SplitByText.DocumentSplitter())
                                    {
                                        document.FilePath = filePath;
                                        document.OutputFolder = folder;
                                        document.SplitDocument(new List<int>(breakPoints));
                                        for (int i = 0; i < document.ResultFiles.Length; i++)
                                        {
                                            string sourceFile = document.ResultFiles[i];
                                            if (Core.Application.Current.Config.AutoSelectStationery)
                                            {
                                                PDFmdx.MatchingResult mstat = RalveLia.BrimelorControl.GetMatchingTemplate(Core.Application.Current.Config.GetSolvedStationeryFolder(), new PDFmdx.FileContent(sourceFile, null), templates.ToArray(), 0, 0,1);
                                                Stationery selStat = context.Stationeries.FindByIdOrName(mstat.LayoutName);
                                                if (selStat != null)
                                                {
                                                    Stationery old = Stationery;
                                                    try
                                                    {
                                                        Stationery = selStat;
                                                        RealAddStationery(sourceFile, context);
                                                    }
                                                    finally
                                                    {
                                                        Stationery = old;
                                                    }
                                                }
                                                else // 2.01 handleing default page
                                                    RealAddStationery(sourceFile, context);
                                            }
                                            else
                                                RealAddStationery(sourceFile, context);
                                            merge.Add(new PdfMergeFile(sourceFile) { Bookmark = "" });
                                        }

                                    }
                                    merge.Process(filePath);
                                }
                                catch (Exception ee)
                                {
                                    throw ee;
                                }
                                finally
                                {
                                    FileName.SafeClearFolder(folder);
                                }
                            }
                            else
                            {
                                // With neither a configured nor a matched stationery, nothing is
                                // applied and the input stays unchanged.
                                if (stationery != null)
                                {
                                    string stationeryFile = stationery.GetFilePath();

                                    if (!FileName.SafeFileExists(stationeryFile))
                                    {
                                        throw new Exception(Properties.Resources.strErrLoadStatFile + ": " + stationeryFile);
                                    }

                                    var old = Stationery;
                                    try
                                    {
                                        Stationery = stationery;
                                        AddStationery(filePath, context);
                                    }
                                    finally
                                    {
                                        Stationery = old;
                                    }
                                }
                            }
                        }
					}
				}
			}
			catch (Exception ex)
			{
			    // The failing file and the exception are logged before the exception goes back to
			    // the caller.
			    var logEntry = new renteBexLogEntry { FilePath = filePath, Exception = ex };
                logEntry.Format = "RunStationery failed";
			    Log.Error(logEntry);
				throw ex;
			}
		}

		/// <summary>
		/// Needs no teardown per run; the panel is released in Dispose.
		/// </summary>
		public void Done()
		{
		}

		/// <summary>
		/// Sets a property by name through a Reflection wrapper around this instance.
		/// </summary>
		public void SetProperty(string name, object value)
		{
			Reflection tmp = new Reflection(this);
			tmp[name] = value;
		}

		/// <summary>
		/// Reads a property by name through the same Reflection wrapper.
		/// </summary>
		public object GetProperty(string name)
		{
			Reflection tmp = new Reflection(this);
			return tmp[name];
		}

		/// <summary>
		/// Only recognises an element; it reads no settings. The check passes when a child "type"
		/// element exists and its text equals Name ignoring case, so "stationery" as written by
		/// WriteToXml matches "Stationery".
		/// </summary>
		public bool TryReadFromXml(XmlElement el)
		{
			if (el["type"] == null)
				return false;

			if (el["type"].InnerText.ToLower() != Name.ToLower())
				return false;

			return true;
		}

		public string DisplayName { get; set; }
		/// <summary>
		/// The action rewrites the input document in place.
		/// </summary>
		public bool ModifyDocument { get { return true; } }

		#endregion

		/// <summary>
		/// Drops the fractional part of both dimensions; 210.4 by 297.9 becomes 210 by 297.
		/// </summary>
		private SizeF Truncate(SizeF f)
		{
			return new SizeF((float)Math.Truncate(f.Width), (float)Math.Truncate(f.Height));
		}

		/// <summary>
		/// Returns the size GetPageSizeMM reports for page 1, or SizeF.Empty on any failure.
		/// </summary>
		private SizeF GetPageSize(string fp)
		{


			try
			{
				using (PdfDocument document = PdfDocument.Open(fp, true))
				{
					// Only page 1 is measured, so later pages of another size do not affect which
					// overlay method is chosen.
					return document.GetPageSizeMM(1, true);
				}
			}
			catch
			{
				// RealAddStationery turns this empty size into a page-size error.
				return SizeF.Empty;
			}
		}


		/// <summary>
		/// Applies the current Stationery to filePath. The output is built in a temporary file,
		/// which is then copied over filePath. Every failure is wrapped in an ActionException
		/// carrying the add-stationery message, and the temporary file is deleted on all paths.
		/// </summary>
		private void RealAddStationery(string filePath, ActionContext context)
		{
			string tempFile = FileName.GetTempFile("pdf");

			try
			{
				string stationeryFileName = Stationery.GetFilePath();
				// An empty string means there is no alternate-orientation stationery file.
				string alternateStationeryFileName = Stationery.HasAltFilePath() ? Stationery.AlternateFilePath : "";

                // When a PDF/A level is required, the stationery must come from a pdfa-{level}b
                // subfolder beside the normal file. Level 2 with forms\letter.pdf needs
                // forms\pdfa-2b\letter.pdf, and the run stops if that file is missing.
                if (context != null && context.PdfANeededLevel > 0)
                {
                    string fileName = Path.GetFileName(stationeryFileName);
                    string folder = Path.GetDirectoryName(stationeryFileName);
                    string root = folder;
                    folder = Path.Combine(folder, string.Format(@"pdfa-{0}b\{1}", context.PdfANeededLevel, fileName));
                    if (!File.Exists(folder))
                        throw new Exception("PDF/A stationery does not exists. " + folder);
                    stationeryFileName = folder;

                    if (Stationery.HasAltFilePath())
                    {
                        string altName = Path.GetFileNameWithoutExtension(alternateStationeryFileName);
                        // The alternate file is rebuilt from its name without extension plus
                        // "$alt.pdf". Alternate letter_l.pdf at level 2 becomes
                        // pdfa-2b\letter_l$alt.pdf under the same root folder.
                        alternateStationeryFileName = Path.Combine(root, string.Format(@"pdfa-{0}b\{1}$alt.pdf", context.PdfANeededLevel, altName));
                        if (!File.Exists(alternateStationeryFileName))
                            throw new Exception("PDF/A stationery for alternate orientation does not exists." + alternateStationeryFileName);
                    }
                    else alternateStationeryFileName = "";
                }

				// Both sizes must be readable, since they decide which overlay method runs.
				SizeF originalPageSize = GetPageSize(filePath);
				if (originalPageSize.IsEmpty)
					throw new Exception(Properties.Resources.strErrGetPageSize);

				SizeF stationeryPageSize = GetPageSize(stationeryFileName);
				if (stationeryPageSize.IsEmpty)
					throw new Exception(Properties.Resources.strErrGetPageSize);

				// Forced page margins always use the per-page build, which places pages by printer
				// margins.
				if (Stationery.ForcePageMargins)
				{
					DifferentOverlay(filePath, originalPageSize, stationeryFileName, stationeryPageSize, Stationery, tempFile, true,alternateStationeryFileName);
				}
				else if (originalPageSize.Width > stationeryPageSize.Width &&
						 originalPageSize.Height > stationeryPageSize.Height)
				{
				    var skipped = new List<int>();
					OverlayWith(filePath, originalPageSize, stationeryFileName, stationeryPageSize, Stationery, tempFile,
								false, true, skipped,alternateStationeryFileName);
				}
				else if (originalPageSize.Width < stationeryPageSize.Width &&
						 originalPageSize.Height < stationeryPageSize.Height)
				{
					DifferentOverlay(filePath, originalPageSize, stationeryFileName, stationeryPageSize, Stationery, tempFile, true,alternateStationeryFileName);
				}
				else if (originalPageSize.Width <= stationeryPageSize.Width &&
						 originalPageSize.Height < stationeryPageSize.Height ||
						 originalPageSize.Height <= stationeryPageSize.Height &&
						 originalPageSize.Width < stationeryPageSize.Width)
				{
					DifferentOverlay(filePath, originalPageSize, stationeryFileName, stationeryPageSize, Stationery, tempFile, true,alternateStationeryFileName);
				}
				else
				{
                    // All remaining cases, such as equal sizes or one dimension larger and the
                    // other smaller, use the direct overlay.
                    var skipped = new List<int>();
                    OverlayWith(filePath, originalPageSize, stationeryFileName, stationeryPageSize, Stationery, tempFile,
								false, true, skipped,alternateStationeryFileName);
				}

				// Overwrites the input with the result; a failed copy is reported as a write
				// error.
				if (!FileName.SafeCopyFile(tempFile, filePath, true))
					throw new Exception(Properties.Resources.strErrWriteFile);
			}
			catch (Exception ex)
			{
				throw new ActionException(Properties.Resources.strErrAddStat, ex);
			}
			finally
			{
				// The temporary result is removed whether the copy succeeded or not.
				FileName.SafeDeleteFile(tempFile);
			}
		}

		/// <summary>
		/// Single route by which Run applies a stationery to a whole document; parts from splitting
		/// call RealAddStationery directly.
		/// </summary>
		private void AddStationery(string filePath, ActionContext context)
		{
			RealAddStationery(filePath, context);
		}

		/// <summary>
		/// Turns the stationery's skip-page range into page numbers between 1 and max. A "$" stands
		/// for the last page, so "2-$" on a 5-page document becomes "2-5". An empty range or a
		/// parse failure yields an empty list, meaning no page is skipped.
		/// </summary>
		private List<int> GetSkipRange(int max)
		{
			string rng = Stationery.SkipPageRange.Trim().Replace("$", max.ToString());
			List<int> rset = new List<int>();
			if (String.IsNullOrEmpty(rng))
				return rset;
			try
			{
				RangeParser tmp = new RangeParser(rng);
				tmp.Min = 1;
				tmp.Max = max;
				rset.AddRange(tmp.Parse());
			}
			catch
			{
                rset.Clear();
			}
			return rset;
		}

		/// <summary>
		/// Builds the output one document page at a time. Each stationery page is the base, and the
		/// single document page is added onto it by OverlayWith with normalOverlay false. The
		/// processed pages are then merged into destinationFile, with skipped pages kept unchanged.
		/// </summary>
		private void DifferentOverlay(string sourceFile, SizeF sourceSize, string stationeryFile, SizeF stationerySize,
									  Stationery stationery, string destinationFile, bool usePageMargins,string alternateStatPath)
		{
			List<string> sl = new List<string>();
			String[] stationeryFiles = new string[0];
			String stationeryFile2 = "";
			// Both page counts decide how stationery pages are assigned to document pages.
			Int32 pgCountStat = PdfDocument.GetPageCount(stationeryFile);
			Int32 pgCount = PdfDocument.GetPageCount(sourceFile);
			bool wasCreated = false;
			// Multi-page stationery with last-page use: UseLastNPages is clamped to 1 when it is
			// not smaller than the stationery page count.
			if (this.Stationery.UseLastPage && pgCountStat > 1)
			{
				int last = stationery.UseLastNPages;
				if (last >= pgCountStat)
					last = 1;
				if (last > 1)
				{
					// A stationery longer than the document gives page p to document page p, one
					// extracted file each.
					if (pgCountStat > pgCount)
					{
						stationeryFiles = new String[pgCount];
						using (PdfDocument ds = PdfDocument.Open(stationeryFile, true))
						{

							for (int p = 1; p <= pgCount; p++)
							{
								stationeryFiles[p - 1] = FileName.GetTempFile("pdf");
								ds.ExtractPages(p, p, stationeryFiles[p - 1]);

							}
						}
					}
					else
					{
						stationeryFiles = new String[pgCount];
						using (PdfDocument ds = PdfDocument.Open(stationeryFile, true))
						{
							int p = 0;
							// The first pgCountStat − last pages map one to one. The last N pages
							// then repeat in a cycle; 5 stationery pages with last 2 on a 7-page
							// document gives stationery pages 1, 2, 3, 4, 5, 4, 5.
							for (p = 1; p <= pgCountStat - last; p++)
							{
								stationeryFiles[p - 1] = FileName.GetTempFile("pdf");
								ds.ExtractPages(p, p, stationeryFiles[p - 1]);
							}

							int startingIndex = p;
							int last2 = p;
							for (; p <= pgCount; p++)
							{
								stationeryFiles[p - 1] = FileName.GetTempFile("pdf");
								ds.ExtractPages(startingIndex, startingIndex, stationeryFiles[p - 1]);
								startingIndex++;
								if (startingIndex > pgCountStat)
									startingIndex = last2;
							}

						}

					}
					wasCreated = true;
				}
				else
				{
					// Single last-page case: pages before the last are extracted one per file, and
					// the last page goes to stationeryFile2. A 3-page stationery on a 5-page
					// document gives pages 1, 2, 3, 3, 3.
					stationeryFiles = new String[pgCountStat - 1];
					using (PdfDocument ds = PdfDocument.Open(stationeryFile, true))
					{

						for (int p = 1; p < pgCountStat; p++)
						{
							stationeryFiles[p - 1] = FileName.GetTempFile("pdf");
							ds.ExtractPages(p, p, stationeryFiles[p - 1]);

						}
						stationeryFile2 = FileName.GetTempFile("pdf");
						ds.ExtractPages(pgCountStat, pgCountStat, stationeryFile2);
						wasCreated = true;
					}

				}


			}
			else
			{
				// Otherwise only stationery page 1 is extracted and used for every document page.
				using (PdfDocument ds = PdfDocument.Open(stationeryFile, true))
				{
					stationeryFiles = new String[] { FileName.GetTempFile("pdf") };
					ds.ExtractPages(1, 1, stationeryFiles[0]);
				}
			}
			try
			{
				using (PdfDocument document = PdfDocument.Open(sourceFile, true))
				{
					// Skip ranges are resolved against the document's page count, so "$" means its
					// last page.
					List<int> sk = GetSkipRange(document.PageCount);
					for (int p = 1; p <= document.PageCount; p++)
					{
						string tempFile = FileName.GetTempFile("pdf");
						string tempFile2 = FileName.GetTempFile("pdf");
						try
						{
							// Skipped pages are queued as extracted, without stationery. Clearing
							// tempFile keeps the finally block from deleting them, because they
							// are deleted later with the whole list.
							document.ExtractPages(p, p, tempFile);
							if (sk.Count > 0 && sk.Contains(p))
							{
								sl.Add(tempFile);
								tempFile = "";
								continue;
							}
							List<int> skippedDiffOrient = new List<int>();
							// Pages beyond the extracted array fall back to stationeryFile2, the
							// repeating last page.
							if (wasCreated)
							{
								int index = p - 1;
								if (index >= 0 && index < stationeryFiles.Length)
									OverlayWith(stationeryFiles[index], stationerySize, tempFile, sourceSize, stationery,
										tempFile2, usePageMargins, false, skippedDiffOrient, alternateStatPath);
								else
									OverlayWith(stationeryFile2, stationerySize, tempFile, sourceSize,
										stationery, tempFile2, usePageMargins, false, skippedDiffOrient, alternateStatPath);

							}
							else if (this.Stationery.GetUse2ndPage() && p > 1 && !String.IsNullOrEmpty(stationeryFile2))
								OverlayWith(stationeryFile2, stationerySize, tempFile, sourceSize,
											stationery, tempFile2, usePageMargins, false, skippedDiffOrient, alternateStatPath);
							else if (!String.IsNullOrEmpty(stationeryFiles[0]))
							{
								OverlayWith(stationeryFiles[0], stationerySize, tempFile, sourceSize, stationery,
											tempFile2, usePageMargins, false, skippedDiffOrient, alternateStatPath);
							}
							else
							{
								OverlayWith(stationeryFile, stationerySize, tempFile, sourceSize, stationery,
											tempFile2, usePageMargins, false, skippedDiffOrient, alternateStatPath);
							}
							// When OverlayWith reports an orientation mismatch, the original page
							// is kept and the overlaid copy is not used.
							if (skippedDiffOrient.Count > 0)
							{
								sl.Add(tempFile);
								tempFile = "";
							}
							else
							{
								sl.Add(tempFile2);
							}
						}
						finally
						{
							FileName.SafeDeleteFile(tempFile);
						}
					}
				}
				// Joins the kept pages in document order without bookmarks.
				PdfMerge mm = new PdfMerge();
				foreach (string file in sl)
				{
					PdfMergeFile mf = new PdfMergeFile(file);
					mf.Bookmark = null;
					mm.Add(mf);
				}
				mm.Process(destinationFile);
			}
			finally
			{
				// Temporary per-page results and the extracted last stationery page are removed
				// even when merging fails.
				FileName.SafeDeleteFile(stationeryFile2);
				FileName.SafeDeleteFiles(sl.ToArray());
			}
		}

		/// <summary>
		/// Opens sourceFile as the base, adds pages of stationeryFile onto it and saves the result
		/// to destinationFile. In normal use the base is the document and the added file is the
		/// stationery. When called from DifferentOverlay the roles are swapped, a single page is
		/// used, and the underlay flag is inverted to match.
		/// </summary>
		private void OverlayWith(string sourceFile, SizeF sourceSize, string stationeryFile, SizeF stationerySize,
								 Stationery stationery, string destinationFile, bool usePageMargins, bool normalOverlay,
								 List<int> skippedDifferentOrient,string alternateStationeryPath)
		{
			using (PdfDocument dest = PdfDocument.Open(sourceFile, false))
			{
				float left = 0f;
				float top = 0f;

				// Without margins, the stationery is placed by alignment. Right alignment uses the
				// width difference, for example 210 − 200 = 10 mm; centre alignment half of it.
				if (!usePageMargins)
				{
					switch (Stationery.HAlign)
					{
						case HAlign.Left: left = 0; break;
						case HAlign.Center: left = (sourceSize.Width - stationerySize.Width) / 2; break;
						case HAlign.Right: left = sourceSize.Width - stationerySize.Width; break;
					}
					switch (Stationery.VAlign)
					{
						case VAlign.Top: top = 0; break;
						case VAlign.Center: top = (sourceSize.Height - stationerySize.Height) / 2; break;
						case VAlign.Bottom: top = sourceSize.Height - stationerySize.Height; break;
					}
				}
				else
				{
					// With margins, the stationery's printer margins set the position instead of
					// alignment.
					left = Stationery.PrinterMargins.Left;
					top = Stationery.PrinterMargins.Top;
				}
				// User offsets are added in both modes.
				left += Stationery.OffsetX;
				top += Stationery.OffsetY;
				// Opacity comes from the stationery. The alternate file and the orientation-skip
				// setting are handed to the overlay engine with the position.
				var ops = new OverlayOptions(true, Stationery.Opacity);
				ops.X = left;
				ops.Y = top;
				ops.SkipDifferentOrientation = Stationery.SkipDifferentOrientation;
                ops.AlternateStatFile = alternateStationeryPath;
				// The underlay flag is inverted for swapped roles, because the added file is then
				// the document page and not the stationery.
				if (normalOverlay)
					ops.Underlay = !Stationery.Overlay;
				else
					ops.Underlay = Stationery.Overlay;

				if (normalOverlay)
				{
					// The skip range uses the base document's page count.
					List<int> sk = GetSkipRange(dest.PageCount);
					int pgCount = PdfDocument.GetPageCount(stationeryFile);
					if (stationery.UseLastPage)
					{
						int last = stationery.UseLastNPages;
						if (last >= pgCount)
							last = 1;
						if (last > 1)
						{

							int p = 1;
							// The first pgCount − last stationery pages map one to one, stopping
							// early if the document is shorter.
							for (p = 1; p <= pgCount - last; p++)
							{
								if (p > dest.PageCount)
									break;
								ops.PageRange = new Int32[] { p };
								if (sk == null || !sk.Contains(p))
									dest.AddOverlay(stationeryFile, p, ops);
							}
							// The last N stationery pages then cycle; 4 stationery pages with last
							// 2 on a 6-page document gives 1, 2, 3, 4, 3, 4. A skipped page does
							// not advance the cycle.
							int startingIndex = pgCount - last + 1;
							for (; p <= dest.PageCount; p++)
							{
								ops.PageRange = new Int32[] { p };
								if (sk == null || !sk.Contains(p))
									dest.AddOverlay(stationeryFile, startingIndex++, ops);
								if (startingIndex > pgCount)
									startingIndex = pgCount - last + 1;
							}


						}
						else
						{
							List<int> rest = new List<int>();
							// Last-page use with a single repeating page: stationery pages map one
							// to one while both files have pages left.
							for (int p = 1; p <= pgCount; p++)
							{
								if (p > dest.PageCount)
									break;
								ops.PageRange = new Int32[] { p };
								if (sk == null || !sk.Contains(p))
									dest.AddOverlay(stationeryFile, p, ops);
							}
							// The pages collected here get the last stationery page in one overlay
							// call, so a short stationery's final page covers the rest of a longer
							// document.
							for (int p = pgCount; p <= dest.PageCount; p++)
							{
								if (sk == null || !sk.Contains(p))
									rest.Add(p);
							}
							if (rest.Count > 0)
							{
								ops.PageRange = rest.ToArray();
								dest.AddOverlay(stationeryFile, pgCount, ops);
							}
						}
					}
					else
					{
						// Without last-page use, stationery page 1 goes on every non-skipped page
						// in one call. If every page is skipped, no overlay is added and the
						// document is saved unchanged.
						List<int> all = new List<int>();
						for (int p = 1; p <= dest.PageCount; p++)
						{
							if (sk.Count == 0 || !sk.Contains(p))
								all.Add(p);
						}
						ops.PageRange = all.ToArray();
						if (ops.PageRange != null && ops.PageRange.Length != 0)
							dest.AddOverlay(stationeryFile, ops);
					}

				}
				else
				{
					// Swapped-role call from DifferentOverlay: the one-page document file goes
					// onto page 1 of the stationery page.
					ops.PageRange = new Int32[] { 1 };
					dest.AddOverlay(stationeryFile, ops);
				}
                // Pages left out because of a different orientation are reported back to the
                // caller's list.
                skippedDifferentOrient.AddRange(ops.GetSkippedDifferentOrientation());
				dest.Save(destinationFile);
			}
		}

		/// <summary>
		/// Reads through the current Stationery. While Run has swapped in another stationery, this
		/// reports that one.
		/// </summary>
		public string Subtype
		{
			get { return Stationery.Subtype; }
		}

		/// <summary>
		/// Same as Subtype: reflects whichever Stationery is currently set, including a temporary
		/// swap in Run.
		/// </summary>
		public string FormName
		{
			get { return Stationery.FormName; }
		}

		/// <summary>
		/// Shared state read by every overlay helper. Run replaces it temporarily for a call and
		/// restores it afterwards.
		/// </summary>
		public Stationery Stationery { get; set; }

		/// <summary>
		/// Fills this action from an action element. Missing enabled and displayname values default
		/// to true and the resource display name. Missing stationery or disabled-options elements
		/// leave those objects as they were. The panel is loaded afterwards so that it shows the
		/// values just read.
		/// </summary>
		public void ReadFromXml(XmlElement el)
		{
			ElementRW rw = new ElementRW(el);
			Enabled = rw.GetBool("enabled", true);
			DisplayName = rw.GetString("displayname", Properties.Resources.strDisplayName);

			if (el["stationery"] != null)
			{
				Stationery.ReadFromXml(el["stationery"]);
			}
			if (el["disabled-options"] != null)
			{
				DisabledOptions.ReadFromXml(el["disabled-options"]);
			}
			full.LoadFrom(this);
		    full.DisableControls(DisabledOptions);
		}

		public void WriteToXml(XmlWriter writer, bool writeElement)
		{
			// Pulls edits from the panel into this action before writing, so unsaved panel changes
			// are included.
			full.SaveTo(this);
			// With writeElement true the values go inside an "action" element; otherwise an empty
			// element name is passed.
			using (ElementRW rw = new ElementRW(writer, writeElement ? "action" : ""))
			{
				rw.WriteBool("enabled", Enabled);
				rw.WriteString("displayname", DisplayName);
				rw.WriteString("type", "stationery");
				Stationery.WriteToXml(writer, true);
                DisabledOptions.WriteToXml(writer, true);
			}
		}

		#region IDisposable Members

		/// <summary>
		/// Releases the panel and ignores any exception raised while disposing it.
		/// </summary>
		public void Dispose()
		{
		    try
		    {
		        if (full != null)
		        {
		            full.Dispose();
		        }
		    }
		    catch
		    {
		        
		    }
		}

		#endregion

	    /// <summary>
	    /// Options switched off for the panel. The constructor creates it and ReadFromXml fills it.
	    /// </summary>
	    public DisabledOptions DisabledOptions { get; private set; }
	    /// <summary>
	    /// Forwards to the panel, which applies the restriction to its own controls.
	    /// </summary>
	    public void DisableClientFeatures()
	    {
	        full.DisableClientFeatures();
	    }

        /// <summary>
        /// Reloads the panel's stationery list before selecting, so the selection is made against
        /// the current set.
        /// </summary>
        public void SetSelectedStationery(Stationery stat)
        {
            full.LoadStationeries();
            full.SetSelectedStationery(stat);
        }
    }
}
