/*
 * Merges PDFs around the processed document: an optional file goes before it and an optional file
 * goes after it, and the result then overwrites the document. The insert and append flags and
 * paths are stored only in the SettingsControl, which is also the full UI. In batch runs, Run
 * first reloads those settings from the action definition through ReadFromXml. It then calls
 * ProcessMerge, which uses CheckMerge to test each side file. ReadFromXml and WriteToXml use the
 * same setting names, and both clear a flag whose expanded path names no existing file.
 */
using System;
using System.ComponentModel;
using System.Text;
using System.Windows.Forms;
using System.Xml;
using renteBex.Actions;
using NETCommon.DataAccessLayer;
using NETCommon.Shell;
using PdfNET;
using NETCommon;
using renteBex.Actions.Merge.Properties;
namespace renteBex.Actions.Merge
{
	[ActionAttribute]
	
	public class MergeAction : IAction, IDisposable
	{
		/// <summary>
		/// Holds the live merge configuration in its checkboxes and text boxes; FullUI returns this
		/// same instance.
		/// </summary>
		private SettingsControl full;

		public MergeAction()
		{
			this.full = new SettingsControl();
			this.Enabled = true;
			this.DisplayName = Resources.strDisplayName;
			this.DisabledOptions = new DisabledOptions();
		}

		public int SortOrder
		{
			get
			{
				return 10;
			}
		}
		
		public bool ModifyDocument
		{
			get
			{
				return true;
			}
		}

		public string RelevantInfo
		{
			get
			{
				return  "";
			}
		}

		public string DisplayName{get ; set;}

		public bool Enabled{get ; set;}

		public Guid Guid
		{
			get
			{
				return  new Guid("{DF75BA4F-69B9-464d-BFB3-05AFD218A80C}");
			}
		}

		public string Name
		{
			get
			{
				return  "Merge";
			}
		}

		public string Description
		{
			get
			{
				return  Resources.strDescr;
			}
		}
		
		public Control ReducedUI
		{
			get
			{
				return null;
			}
		}
		
		public Control FullUI
		{
			get
			{
				return this.full;
			}
		}
		
		public void Init()
		{
		}
		
		/// <summary>
		/// The merge list is built in the order insert file, current document, append file.
		/// Example: with only append qualifying, the list is [filePath, appendFile]. When neither
		/// side qualifies, the method returns before creating anything and filePath is left
		/// untouched.
		/// </summary>
		private void ProcessMerge(string filePath)
		{
			// return if false;
			bool bInsert = this.CheckMerge(true);
			bool bAppend = this.CheckMerge(false);
			if (!bInsert && !bAppend)
			{
				return;
			}

			PdfMerge pdfMerge = new PdfMerge();
			// insert
			if (bInsert)
			{
				pdfMerge.Add(new PdfMergeFile("", FileName.ExpandENV(this.full.InsertFilePath)));
			}
			// current file
			pdfMerge.Add(new PdfMergeFile("", filePath));
			// append
			if (bAppend)
			{
				pdfMerge.Add(new PdfMergeFile("", FileName.ExpandENV(this.full.AppendFilePath)));
			}
			
			// remove Bookmarks
			foreach (PdfMergeFile file in pdfMerge)
			{
				// Clears the bookmark text of every entry, the current document included, before
				// processing.
				file.Bookmark = "";
			}
			// The output goes to a fresh temp file because filePath is itself one of the merge
			// inputs; the result is then copied over filePath with overwrite enabled.
			string tempFile = FileName.GetTempFile("pdf");
			pdfMerge.Process(tempFile);
			// change file to new temp file
			System.IO.File.Copy(tempFile, filePath, true);
		}
		
		/// <summary>
		/// A side counts only when its checkbox is checked and its path, after environment
		/// expansion, names an existing file; a checked box with a missing file is skipped without
		/// error.
		/// </summary>
		private bool CheckMerge(bool insert)
		{
			if (insert)
			{
				if (!this.full.InsertEnabled)
				{
					return false;
				}
				
				if (!FileName.SafeFileExists(FileName.ExpandENV(this.full.InsertFilePath)))
				{
					return false;
				}
				
				return true;
			}
			else
			{
				if (!this.full.AppendEnabled)
				{
					return false;
				}
				
				if (!FileName.SafeFileExists(FileName.ExpandENV(this.full.AppendFilePath)))
				{
					return false;
				}
				
				return true;
			}
		}

		/// <summary>
		/// In batch mode with a non-empty definition, the settings are reloaded from XML before
		/// merging, replacing what the control held; a null definition element raises
		/// ActionException. Every exception is logged with the file path and then rethrown.
		/// </summary>
		public void Run(string filePath, ActionContext context)
		{
			try 
			{
				renteBexLogEntry entry = new renteBexLogEntry();
				entry.FilePath = filePath;
				entry.Format = "RunMergeAction";
				Log.Information(entry);
				if (context.IsBatch && !string.IsNullOrEmpty(context.ActionDefinition))
				{
					Log.Information("IsBatch");
					XmlElement el = context.CreateActionDefinitionElement();
					if (el == null)
					{
						throw new ActionException(Resources.strErrActionDef);
					}
					
					ReadFromXml(el);
					Log.Information("before ProcessMerge");
					ProcessMerge(filePath);
					renteBexLogEntry entry2 = new renteBexLogEntry();
					entry2.FilePath = filePath;
					entry2.Format = "After ProcessMerge";
					Log.Information(entry2);
				}
				else
				{
					Log.Information("Is not batch, normal action");
					Log.Information("before ProcessMerge");
					ProcessMerge(filePath);
					renteBexLogEntry entry3 = new renteBexLogEntry();
					entry3.FilePath = filePath;
					entry3.Format = "After ProcessMerge";
					Log.Information(entry3);
				}
			}
			catch (Exception ex)
			{
				renteBexLogEntry entry = new renteBexLogEntry();
				entry.Exception = ex;
				entry.FilePath = filePath;
				entry.Format = "RunMergeAction failed";
				Log.Error(entry);
				throw ex;
			}
		}
		
		public void Done()
		{
		}

		public void SetProperty(string name, object value)
		{
			NETCommon.Reflection ns = new NETCommon.Reflection(this);
			ns[name] = value;
		}

		public object GetProperty(string name)
		{
			NETCommon.Reflection ns = new NETCommon.Reflection(this);
			return ns[name];
		}

		/// <summary>
		/// This only checks the type child against Name, ignoring case, so the "merge" written by
		/// WriteToXml matches; it reads no settings.
		/// </summary>
		public bool TryReadFromXml(XmlElement el)
		{
			// check here for type before reading
			return (el["type"] != null) && (el["type"].InnerText.ToLower() == this.Name.ToLower());
		}

		/// <summary>
		/// Missing keys fall back to defaults: enabled is true, both sides are off with empty
		/// paths, and an empty display name becomes the resource string.
		/// </summary>
		public void ReadFromXml(XmlElement el)
		{
			ElementRW er = new ElementRW(el);
			this.Enabled = er.GetBool("enabled", true);
			this.DisplayName = er.GetString("displayname", Resources.strDisplayName);
			if (string.IsNullOrEmpty(this.DisplayName))
			{
				this.DisplayName = Resources.strDisplayName;
			}

            // A side flag read as true is cleared if its expanded path does not exist, so a loaded
            // configuration cannot enable a missing file.
            full.AppendEnabled = er.GetBool("enableappend", false);
            full.AppendFilePath = er.GetString("appendfile", "");
            // The existence check here uses the path after ExpandENV, matching the check made
            // at run time.
            if (!FileName.SafeFileExists(FileName.ExpandENV(full.AppendFilePath)))
            {
                full.AppendEnabled = false;
            }
            full.InsertEnabled = er.GetBool("enableinsert", false);
            full.InsertFilePath = er.GetString("insertfile", "");
            if (!FileName.SafeFileExists(FileName.ExpandENV(full.InsertFilePath)))
            {
                full.InsertEnabled = false;
            }
            if (el["disabled-options"] != null)
            {
                this.DisabledOptions.ReadFromXml(el["disabled-options"]);
            }

            // This runs last so the locks reflect what was just read; without a disabled-options
            // element, the DisabledOptions already held are reapplied.
            full.DisableControls(this.DisabledOptions);
		}

		/// <summary>
		/// Writing also changes state: a checked side whose expanded path is missing is unchecked
		/// in the control before its flag is written. ElementRW gets the name "action" only when
		/// writeElement is true.
		/// </summary>
		public void WriteToXml(XmlWriter writer, bool writeElement)
		{
			using (ElementRW er = new ElementRW(writer, writeElement ? "action" : ""))
			{
				er.WriteString("type", "merge");
				er.WriteBool("enabled", Enabled);
				er.WriteString("displayname", this.DisplayName);

                if (!FileName.SafeFileExists(FileName.ExpandENV(full.AppendFilePath)))
                {
                    full.AppendEnabled = false;
                }
                er.WriteBool("enableappend", full.AppendEnabled);
                er.WriteString("appendfile", full.AppendFilePath);
                if (!FileName.SafeFileExists(FileName.ExpandENV(full.InsertFilePath)))
                {
                    full.InsertEnabled = false;
                }
                er.WriteBool("enableinsert", full.InsertEnabled);
                er.WriteString("insertfile", full.InsertFilePath);
                this.DisabledOptions.WriteToXml(writer, true);
			}
		}

		public void Dispose()
		{
		}

        public DisabledOptions DisabledOptions { get; private set; }


        /// <summary>
        /// This does nothing until DisableControls has given the control a non-null
        /// DisabledOptions.
        /// </summary>
        public void DisableClientFeatures()
        {
            full.DisableClientActions();
        }
	}
}
