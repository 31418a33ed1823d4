/*
 * Edits one watched folder's settings in a modal dialog. The constructor copies a renteBexFolder
 * into the controls, or fills defaults when it gets null, and then calls the enable/disable
 * handlers directly so dependent panels match the loaded values. OnLoad may then switch PDF/A off
 * by a licence check. On OK, ProcesOK validates the folders, the uniqueness of the input path, the
 * actions, the stationery conversion and the action sort order; only then does it write every
 * field onto Folder and register it if it is new. ConvertStationeriesToPDA is the shared routine
 * that builds PDF/A copies of the stationery files in a level-specific subfolder.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Windows.Forms;
using System.IO;
using System.Diagnostics;

using NETCommon;
using Shell = NETCommon.Shell;
using WaitCursor = NETCommon.WaitCursor;
using NETCommon.UI.Forms;
using NETCommon.UI.Utils;

using renteBex.Core;
using renteBex.Core.UI;
using renteBex.Actions;
using System.Text;
using Application = renteBex.Core.Application;

namespace renteBex.UI
{
  public partial class FolderForm : Form
  {
    #region Properties

    /// <summary>
    /// Gets the <see cref="renteBexFolder"/> associated with this dialog form.
    /// </summary>
    public renteBexFolder Folder { get; private set; }

    /// <summary>
    /// Set to the folder's PdfALevel as loaded, or to 0 for a new folder; nothing in this form
    /// reads it afterwards.
    /// </summary>
    private int oldPdfaLevel = 0;

    #endregion
    
    #region Constructors

    /// <summary>
    /// Initializes a new instance of the <see cref="FolderForm"/> class.
    /// </summary>
    /// <param name="folder">The input folder.</param>
    public FolderForm(renteBexFolder folder)
    {
      // Must run first, because every control touched below is created here.
      InitializeComponent();

      this.btnCancel.DialogResult = DialogResult.Cancel;
      this.AcceptButton = this.btnOk;
      this.CancelButton = this.btnCancel;
      this.Folder = folder;

      // Index 0 means PDF files only, as the file-type switch in ProcesOK maps it.
      cmbFileTypes.SelectedIndex = 0;
      actionSettingsControl1.IgnoreStationeryAction = false;

      cmbPdfAImageRes.SelectedIndex = 1;
      cmbZugferdLevel.SelectedIndex = 0;
      // Passing null is fine because the handler ignores its arguments. It greys out the archive
      // controls while the box is still unchecked.
      chkArchiveFolder_CheckedChanged(null, null);

      rFixZugferd.Checked = true;

      if (folder != null)
      {
        oldPdfaLevel = folder.PdfALevel;
        this.txtFolderPath.Text = folder.FolderPath;
        this.txtArchiveFolder.Text = folder.ArchiveFolder;
        this.txtOutputFolder.Text = folder.GeneralOutputFolder;
        this.chkGeneralOutputFolder.Checked = folder.EnableGeneralOutput;

        this.txtErrorFolder.Text = folder.ErrorFolder;
        this.chkSubfolders.Checked = folder.ProcessSubfolders;
        this.chkArchiveFolder.Checked = folder.EnableArchive;
        // The combo index is the numeric value of the AfterFileProcessed enum, so the item order
        // must match the enum values in both directions.
        this.cmdErrorAction.SelectedIndex = (int)folder.ErrorAction;
        this.txtFolderName.Text = folder.Name;
        this.chkEnabled.Checked = folder.Enabled;
        this.chkDeleteBatchPages.Checked = folder.DeleteBatchPages;
        this.chkStopAfterFirstError.Checked = folder.StopOnFirstError;
        this.txtNrCopiesPrefix.Text = folder.NrCopiesPrefix;

        // Maps the two flags to the file-type index: both set gives 2, XML only gives 1, PDF only
        // gives 0. With neither flag set, the index 0 chosen above stays.
        if (folder.ProcessPdfFiles && folder.ProcessXmlFiles)
        {
          this.cmbFileTypes.SelectedIndex = 2;
        }
        else if (folder.ProcessXmlFiles)
        {
          this.cmbFileTypes.SelectedIndex = 1;
        }
        else if (folder.ProcessPdfFiles)
        {
          this.cmbFileTypes.SelectedIndex = 0;
        }
        //if were loading, from process we do not laod default actions
        actionSettingsControl1.LoadDefaultActions = false;
        // The control now works on the folder's action list; ProcesOK later returns the edited
        // list to Folder through XML.
        actionSettingsControl1.Actions = Folder.Actions;

        foreach (IAction act in actionSettingsControl1.Actions)
        {
          // Client-only features are switched off on each loaded action, since these actions run
          // as a folder process.
          act.DisableClientFeatures();
        }

        this.chkSendErrorEmail.Checked = folder.SendErrorEmail;
        this.txtEmailFrom.Text = folder.EmailFrom;
        this.txtEmailTo.Text = folder.EmailTo;
        this.txtSubject.Text = folder.EmailSubject;
        this.txtBody.Text = folder.EmailBody;
        this.chkAttachDocument.Checked = folder.AttachErrorFile;
        this.chkAttachLog.Checked = folder.AttachErrorLog;
        this.chkAttachXML.Checked = folder.AttachErrorXml;

        this.chkPdfAConvertToImageIfFail.Checked = folder.PdfAConvertToImageIfFail;
        // FindStringExact returns -1 when no item has exactly this text. In that case the value is
        // assigned through Text instead of by index.
        int ii = cmbPdfAImageRes.FindStringExact(folder.PdfAImageRes.ToString());
        if (ii >= 0)
        {
          cmbPdfAImageRes.SelectedIndex = ii;
        }
        else
        {
          cmbPdfAImageRes.Text = folder.PdfAImageRes.ToString();
        }

        // Stored levels map to the UI as follows: 0 means PDF/A off; 1 means on with the first
        // level item; 3 means on with the second. Any other value, such as 2, falls back to off
        // with the first item. ProcesOK applies the inverse mapping.
        switch (folder.PdfALevel)
        {
          case 0:
            chkPDFA.Checked = false;
            cmbPdfALevel.SelectedIndex = 0;
            break;

          case 1:
            chkPDFA.Checked = true;
            cmbPdfALevel.SelectedIndex = 0;
            break;

          case 3:
            chkPDFA.Checked = true;
            cmbPdfALevel.SelectedIndex = 1;
            break;

          default:
            cmbPdfALevel.SelectedIndex = 0;
            chkPDFA.Checked = false;
            break;
        }
        // If the stored level is not an item, the index becomes -1, and ProcesOK will then save
        // the empty Text.
        cmbZugferdLevel.SelectedIndex = cmbZugferdLevel.FindStringExact(folder.PdfAZugferdLevel);

        chkZugferd.Checked = Folder.PdfAZugferd;
        txtZugferdXML.Text = Folder.PdfAZugferdXML;
        chkDeleteZugferdFile.Checked = Folder.PdfAZugferdDelete;

        this.chkDeleteOldArchiveFiles.Checked = Folder.DeleteOldArchiveFiles;
        this.updDeleteOldArchiveFilesDays.Value = Folder.DeleteOldArchiveFilesDays;

        // CheckedChanged fires only when a value actually changes. A loaded value that equals the
        // designer default would leave the dependent panels out of step, so the handlers are
        // called explicitly.
        chkPDFA_CheckedChanged(chkPDFA, EventArgs.Empty);
        chkPdfAConvertToImageIfFail_CheckedChanged(chkPdfAConvertToImageIfFail, EventArgs.Empty);
        chkArchiveFolder_CheckedChanged(chkArchiveFolder, EventArgs.Empty);
        chkDeleteOldArchiveFiles_CheckedChanged(chkDeleteOldArchiveFiles, EventArgs.Empty);
      }
      else
      {
        // A new folder starts with server actions and default options. The archive age starts at
        // 30 days.
        oldPdfaLevel = 0;
        this.actionSettingsControl1.LoadDefaultActions = false;
        // The chained assignment sets both combos to their second item.
        this.cmbProcessAction.SelectedIndex 
          = this.cmdErrorAction.SelectedIndex = 1;
        this.chkEnabled.Checked = true;
        actionSettingsControl1.Actions.Clear();
        actionSettingsControl1.LoadServerActions();

        this.chkPDFA.Checked = false;
        txtNrCopiesPrefix.Text = "nrcopies_";
        cmbPdfALevel.SelectedIndex = 0;
        cmbZugferdLevel.SelectedIndex = 0;

        chkPDFA_CheckedChanged(chkPDFA, EventArgs.Empty);
        chkPdfAConvertToImageIfFail_CheckedChanged(chkPdfAConvertToImageIfFail, EventArgs.Empty);


        this.chkZugferd.Checked = false;
        this.txtZugferdXML.Text = "";
        this.chkDeleteZugferdFile.Checked = false;
        this.chkStopAfterFirstError.Checked = true;
        updDeleteOldArchiveFilesDays.Value = 30;
      }

      // The form edits server-side folder settings, so any action named exactly "Email" is
      // restricted to SMTP. It does this by calling its public EnableSmtpOnly method through
      // reflection. An "Email" action whose type lacks that method makes InvokeMember throw.
      actionSettingsControl1.IsServer = true;
      foreach (IAction act in actionSettingsControl1.Actions)
      {
        if (act.Name == "Email")
        {
          act.GetType().InvokeMember("EnableSmtpOnly", System.Reflection.BindingFlags.Instance | System.Reflection.BindingFlags.Public | System.Reflection.BindingFlags.InvokeMethod, null, act, null);
        }
      }
      // These run for both branches so that the Zugferd panels follow the final level and checkbox
      // state.
      cmbPdfALevel_SelectedIndexChanged(cmbPdfALevel, EventArgs.Empty);
      chkZugferd_CheckedChanged(chkZugferd, EventArgs.Empty);
    }

    #endregion

    #region Methods

    /// <summary>
    /// Returns false at the first failed check and shows a warning. Folder properties are written
    /// only after every check has passed. Before that, a null Folder is already replaced with a new
    /// element, and PDF/A stationery may already have been converted.
    /// </summary>
    private bool ProcesOK()
    {
      string inputFolder = txtFolderPath.Text.Trim();
      string archiveFolder = txtArchiveFolder.Text.Trim();
      string errorFolder = txtErrorFolder.Text.Trim();
      string outputFolder = txtOutputFolder.Text.Trim();

      // The input and error folders must always exist. The archive and general output folders are
      // checked only when their boxes are ticked.
      if (!Shell.FileName.SafeFolderExists(inputFolder))
      {
        AppMessageBox.DisplayWarning(Core.Properties.Resources.strInputFolderWasNotSpecified);
        return false;
      }

      if (chkArchiveFolder.Checked)
      {
        if (!Shell.FileName.SafeFolderExists(archiveFolder))
        {
          AppMessageBox.DisplayWarning(Core.Properties.Resources.strArchiveFolderWasNotSpecified);
          return false;
        }
      }
      if (!Shell.FileName.SafeFolderExists(errorFolder))
      {
        AppMessageBox.DisplayWarning(Core.Properties.Resources.strErrorFolderWasNotSpecified);
        return false;
      }
      if (chkGeneralOutputFolder.Checked)
      {
        if (!Shell.FileName.SafeFolderExists(outputFolder))
        {
          AppMessageBox.DisplayWarning(Core.Properties.Resources.strGeneralOutputFolderNotExists);
          return false;
        }
      }

      // This is computed before Folder is replaced, so an edited folder that is not yet in the
      // application's list counts as new.
      bool newFolder = !Application.Current.Folders.Contains(Folder);

      if (Folder == null)
      {
        Folder = Application.Current.Folders.CreateElement();
      }

      // A folder that already owns the input path blocks the save in two cases: when this folder
      // is new, or when the match is a different folder. Re-saving a folder with its own unchanged
      // path passes.
      renteBexFolder folderCheck = Application.Current.Folders.FindByPath(inputFolder);
      if (folderCheck != null)
      {
        if (newFolder)
        {
          AppMessageBox.DisplayWarning(Core.Properties.Resources.strFolderExists);
          return false;
        }
        else if (Folder != folderCheck)
        {
          AppMessageBox.DisplayWarning(Core.Properties.Resources.strFolderExists);
          return false;
        }

      }


      // The action control can veto the save, for example when its own validation fails.
      if (!actionSettingsControl1.NotifySave())
      {
        return false;
      }
      int pdfaLevel = 0;
      // When DisablePDFA has disabled the checkbox, the level is 0 whatever the checkbox shows.
      // The second level item maps to 3 and any other index to 1.
      if (chkPDFA.Enabled)
      {
        if (chkPDFA.Checked)
        {
          switch (cmbPdfALevel.SelectedIndex)
          {
            default:
              pdfaLevel = 1;
              break;
            case 1:
              pdfaLevel = 3;
              break;
          }
        }
        else
        {
          pdfaLevel = 0;
        }
      }
      else
      {
        pdfaLevel = 0;
      }
      int pdfaRes = 200;
      try
      {
        {
          // TryParse sets the output to 0 on failure, so the default of 200 has to be assigned
          // again.
          if (!int.TryParse(cmbPdfAImageRes.Text, out pdfaRes)) pdfaRes = 200;
        }
      }
      catch { }

      if (pdfaLevel > 0)
      {
        // Any stationery file that fails conversion blocks the save. Files already present in the
        // pdfa folder are skipped, so usually only new stationery is converted here.
        if (!ConvertStationeriesToPDA(pdfaLevel, false, false, 200))
        {
          return false;
        }
      }

      ActionSettingsControl ass = actionSettingsControl1;
      string sortWarning = renteBex.Core.Properties.Resources.strSortActionWarning;

      StringBuilder builder = new StringBuilder();

      // Each enabled action is compared with every enabled action before it, and a warning is
      // added for each earlier one with a higher SortOrder. For example, with A (SortOrder 2)
      // listed before B (SortOrder 1), at i=1, j=0 the check 2 > 1 holds, and the message is built
      // from B's then A's display names.
      for (int i = 0; i < ass.Actions.Count; i++)
      {
        var act = ass.Actions[i];
        if (!act.Enabled) continue;
        for (int j = i - 1; j >= 0; j--)
        {
          var act2 = ass.Actions[j];
          if (!act2.Enabled) continue;
          if (act2.SortOrder > act.SortOrder)
          {
            string w = string.Format(sortWarning, act.DisplayName, act2.DisplayName);
            builder.AppendLine(w);
          }
        }
      }

      // Any sort-order conflict rejects the whole save, before any folder property is written.
      if (builder.Length > 0)
      {
        AppMessageBox.DisplayWarning(builder.ToString());
        return false;
      }

      // All checks have passed; from here on the form's values are copied onto Folder.
      Folder.PdfAZugferdLevel = cmbZugferdLevel.Text;

      Folder.Name = this.txtFolderName.Text;
      Folder.FolderPath = inputFolder;
      Folder.ArchiveFolder = archiveFolder;
      Folder.GeneralOutputFolder = outputFolder;
      Folder.ErrorFolder = errorFolder;
      Folder.Enabled = chkEnabled.Checked;
      Folder.ProcessSubfolders = chkSubfolders.Checked;
      Folder.EnableGeneralOutput = chkGeneralOutputFolder.Checked;
      Folder.EnableArchive = chkArchiveFolder.Checked;

      Folder.ErrorAction = (AfterFileProcessed)(this.cmdErrorAction.SelectedIndex);
      Folder.DeleteBatchPages = chkDeleteBatchPages.Checked;
      // Both flags are cleared so that the file-type switch below sets exactly the chosen ones.
      Folder.ProcessPdfFiles = Folder.ProcessXmlFiles = false;
      Folder.SendErrorEmail = this.chkSendErrorEmail.Checked;
      Folder.EmailFrom = this.txtEmailFrom.Text;
      Folder.EmailTo = this.txtEmailTo.Text;
      Folder.EmailSubject = this.txtSubject.Text;
      Folder.EmailBody = this.txtBody.Text;
      Folder.AttachErrorFile = this.chkAttachDocument.Checked;
      Folder.AttachErrorLog = this.chkAttachLog.Checked;
      Folder.AttachErrorXml = this.chkAttachXML.Checked;
      Folder.StopOnFirstError = chkStopAfterFirstError.Checked;
      Folder.NrCopiesPrefix = txtNrCopiesPrefix.Text.Trim();

      Folder.PdfALevel = pdfaLevel;
      Folder.PdfAImageRes = pdfaRes;
      Folder.PdfAConvertToImageIfFail = chkPdfAConvertToImageIfFail.Checked;
      Folder.PdfASelectZugferd = false;
      Folder.PdfAZugferd = chkZugferd.Checked;
      Folder.PdfAZugferdXML = txtZugferdXML.Text;
      Folder.PdfAZugferdDelete = chkDeleteZugferdFile.Checked;

      Folder.DeleteOldArchiveFiles = this.chkDeleteOldArchiveFiles.Checked;
      Folder.DeleteOldArchiveFilesDays = (int)(this.updDeleteOldArchiveFilesDays.Value);

      // Zugferd is kept only for level 3 with PDF/A ticked. For example, level 1 with the Zugferd
      // box checked is saved as false.
      if (Folder.PdfALevel != 3 || !chkPDFA.Checked)
      {
        Folder.PdfAZugferd = false;
      }

      // This is the inverse of the constructor's mapping. An unexpected index, such as -1, leaves
      // both flags false.
      switch (cmbFileTypes.SelectedIndex)
      {
        case 0:
          Folder.ProcessPdfFiles = true;
          break;

        case 1:
          Folder.ProcessXmlFiles = true;
          break;

        case 2:
          Folder.ProcessXmlFiles = Folder.ProcessPdfFiles = true;
          break;

        default:
          break;
      }


      // This runs after the sort-order check, so a rejected save leaves these actions as they were.
      if (Folder.PdfALevel > 0)
      {
        //foreach action diable security, in pdfa we cannot have security
        //foreach action extract attachments, in pdfa level 1 we cannot have attachments

        bool security = false;
        bool attachments = false;
        // Loops over enabled actions, matching names case-insensitively through ToLower. A
        // "security" action is always disabled. A "sign2" action is disabled only when its
        // IsSecurityEnabled property is true. An "attachments" action is disabled only at PDF/A
        // level 1.
        for (int i = 0; i < ass.Actions.Count; i++)
        {
          var act = ass.Actions[i];
          if (!act.Enabled) continue;

          if (act.Name.ToLower() == "security")
          {
            security = true;
            act.Enabled = false;
            ass.DisableAction(act.Name);
          }
          if (act.Name.ToLower() == "sign2")
          {
            bool sec = (bool)act.GetProperty("IsSecurityEnabled");
            if (sec)
            {
              security = true;
              act.Enabled = false;
              ass.DisableAction(act.Name);
            }
          }
          if (act.Name.ToLower() == "attachments")
          {
            if (Folder.PdfALevel == 1)
            {
              attachments = true;
              act.Enabled = false;
              ass.DisableAction(act.Name);
            }
          }
        }

        // Each kind of disabled action gets its own warning, so the user may see two messages.
        if (security | attachments)
        {
          if (security)
          {
            AppMessageBox.DisplayWarning(Application.GetPDFASecurityWarning());
          }
          if (attachments)
          {
            AppMessageBox.DisplayWarning(Application.GetPDFAAttachWarning());
          }
        }
      }


      // The edited action list reaches Folder through an XML round trip rather than by assigning
      // the control's list.
      string xmlActions = actionSettingsControl1.Actions.ToXml();
      Folder.Actions.FromXml(xmlActions);

      // A new folder is registered only after all of its properties are set.
      if (newFolder)
      {
        Application.Current.Folders.Add(Folder);
      }

      return true;
    }
    #endregion

    #region Event Handlers

    private void btnOk_Click(object sender, EventArgs e)
    {
      // btnOk carries no DialogResult, so a failed save keeps the dialog open. Setting
      // DialogResult on success closes the modal form.
      if (!ProcesOK()) return;

      this.DialogResult = DialogResult.OK;
    }

    private void chkPDFA_CheckedChanged(object sender, EventArgs e)
    {
      panelPdfa.Enabled = chkPDFA.Checked;
    }

    protected override void OnLoad(EventArgs e)
    {
      base.OnLoad(e);
      // This runs after the constructor, so a failed licence check overrides whatever PDF/A
      // settings were loaded.
      DisablePDFA();
    }

    protected void DisablePDFA()
    {
      try
      {
        // The application id is read from AppDomain data. Any exception, such as a failed cast, is
        // swallowed, and the PDF/A controls are left unchanged.
        string ss = (string)AppDomain.CurrentDomain.GetData("renteBex_APPID");
        if (!SysInfo.CheckInfoEx(ss, 1, 4))
        {
          // Unchecking and disabling the checkbox makes ProcesOK save level 0.
          chkPDFA.Checked = false;
          chkPDFA.Enabled = false;
          cmbPdfALevel.Enabled = false;
        }
      }
      catch { }
    }

    private void btnOpenStatFolder_Click(object sender, EventArgs e)
    {
      string folder = Application.Current.Config.StationeryFolder;
      try
      {
        int level = 1;
        switch (cmbPdfALevel.SelectedIndex)
        {
          default:
            level = 1;
            break;
          case 1:
            level = 3;
            break;
        }

        // The folder name follows the level; for example, the second level item opens "pdfa-3b"
        // under the stationery folder. The folder is created first so that Process.Start has
        // something to open.
        folder = Path.Combine(folder, "pdfa-" + (level) + "b");
        NETCommon.Shell.FileName.SafeCreateFolder(folder);
        Process.Start(folder);
      }
      catch { }
    }

    /// <summary>
    /// Converts the stationery on demand, using the form's current image fallback and resolution.
    /// The save path always passes false and 200.
    /// </summary>
    private void btnConvertStatFiles_Click(object sender, EventArgs e)
    {
      int level = 1;
      switch (cmbPdfALevel.SelectedIndex)
      {
        default:
          level = 1;
          break;
        case 1:
          level = 3;
          break;
      }

      // int.Parse takes the resolution directly from the combo's text.
      ConvertStationeriesToPDA(level, false, chkPdfAConvertToImageIfFail.Checked, int.Parse(cmbPdfAImageRes.Text));
    }

    /// <summary>
    /// Builds PDF/A copies of the stationery files in a "pdfa-&lt;level&gt;b" subfolder. When ask
    /// is true, it first asks the user and returns false on anything but Yes. It returns true only
    /// when no file failed, which includes the case where there was nothing to convert.
    /// </summary>
    public static bool ConvertStationeriesToPDA(int level, bool ask, bool convertToImage, int res)
    {
      string strQ = string.Format(Core.Properties.Resources.strAskConvertPDFA, level);
      if (ask)
      {
        if (AppMessageBox.AskYesNo(strQ) != DialogResult.Yes) return false;
      }

      string stationeryFolder = Application.Current.Config.StationeryFolder;
      string pdfaFolder = Path.Combine(stationeryFolder, "pdfa-" + level + "b");
      // If the target folder cannot be created, an error is shown and nothing is converted.
      if (!Shell.FileName.SafeCreateFolder(pdfaFolder))
      {
        AppMessageBox.DisplayError(string.Format(Core.Properties.Resources.strFailedCreatePdfaFolder, level));
        return false;
      }

      int count = 0;
      int errorCount = 0;
      int existsCount = 0;
      string errors = "";
      int totalCount = 0;

      using (WaitCursor wCursor = new WaitCursor(Core.Properties.Resources.strConvertingToPDFA, false))
      {
        var files = new List<string>();
        // GetFiles with a pattern lists only the top level of the stationery folder.
        files.AddRange(Directory.GetFiles(stationeryFolder, "*.pdf"));

        // Alternate stationery paths are recorded with case-insensitive keys, so the loop can tell
        // them apart from the plain top-level files.
        var dicFiles = new Dictionary<string, string>(StringComparer.InvariantCultureIgnoreCase);

        foreach (renteBex.Actions.Stationery.Stationery s in Application.Current.Stationeries)
        {
          if (s.HasAltFilePath())
          {
            string path = s.AlternateFilePath;
            files.Add(path);
            dicFiles[path] = path;
          }
        }

        totalCount = files.Count;

        foreach (string file in files)
        {
          // An alternate file gets "$alt" inserted before its last dot, for example "letter.pdf"
          // becomes "letter$alt.pdf". This keeps it from colliding with a stationery file of the
          // same name.
          string newFile = NETCommon.Shell.FileName.ChangeFolderOfFile(file, pdfaFolder);
          if (dicFiles.ContainsKey(file))
          {
            int pos = newFile.LastIndexOf('.');
            newFile = newFile.Insert(pos, "$alt");
          }

          // An existing target is counted and skipped, so conversion is incremental. Deleting a
          // target forces it to be converted again.
          if (Shell.FileName.SafeFileExists(newFile))
          {
            existsCount++;
          }
          else
          {
            wCursor.SetStatus(Path.GetFileName(file));
            if (Shell.FileName.SafeCopyFile(file, newFile, true))
            {
              List <string> errors2 = new List<string>();
              // The copy is converted in place; the second argument selects level 3 over level 1.
              if (!renteBexPDFA.DoPDFA(newFile, level == 3, errors2, convertToImage, res))
              {
                errorCount++;
                // The failed copy is deleted so that the next run tries again instead of counting
                // it as existing.
                NETCommon.Shell.FileName.SafeDeleteFile(newFile);
                errors += string.Format(Core.Properties.Resources.strFailedConvertPDFA, level, file) + "\r\n";
                errors += string.Join("\r\n", errors2.ToArray()) + "\r\n";
              }
              else
              {
                count++;
              }
            }
            else
            {
              errorCount++;
              errors += string.Format(Core.Properties.Resources.strFailedToCopyPDFA, file, level) + "\r\n";
            }
            // Pumps the message queue between files so the wait-cursor status and the UI keep
            // updating.
            System.Windows.Forms.Application.DoEvents();
          }
        }
      }

      // The summary appears only when at least one file was attempted. For example, with 5 files
      // of which 5 already exist, the method shows nothing and returns true.
      if (existsCount != totalCount)
      {
        AppMessageBox.DisplayMessage(string.Format(Core.Properties.Resources.strConversionFinishedStatus, count, errorCount, existsCount) + "\r\n\r\n" + errors);
      }

      if (!string.IsNullOrEmpty(errors))
      {
        Log.Error(errors);
      }

      return errorCount == 0;



    }
    #endregion

    private void chkPdfAConvertToImageIfFail_CheckedChanged(object sender, EventArgs e)
    {
      // The resolution applies only to the image fallback, so its controls follow that checkbox.
      labelPdfAResolution.Enabled = chkPdfAConvertToImageIfFail.Checked;
      cmbPdfAImageRes.Enabled = chkPdfAConvertToImageIfFail.Checked;
    }

    private void cmbPdfALevel_SelectedIndexChanged(object sender, EventArgs e)
    {
      // Zugferd options are offered only for the second level item (level 3), which matches the
      // rule ProcesOK uses to keep PdfAZugferd.
      panelZugferd.Enabled = cmbPdfALevel.SelectedIndex == 1;

    }

    private void chkZugferd_CheckedChanged(object sender, EventArgs e)
    {
      panelZugferdOptions.Enabled = chkZugferd.Checked;
    }

    private void btnAttachments_Click(object sender, EventArgs e)
    {
      // AttsForm needs a folder, so a brand-new folder is first saved in full through ProcesOK. It
      // stays registered even if the main dialog is cancelled afterwards.
      if (this.Folder == null)
      {
        if (!ProcesOK())
        {
          return;
        }
      }
      using (AttsForm frm = new AttsForm(Folder))
      {
        if (frm.ShowDialog() != DialogResult.OK) return;
      }
    }

    private void chkGeneralOutputFolder_CheckedChanged(object sender, EventArgs e)
    {
      this.txtOutputFolder.Enabled = this.btnOutputFolder.Enabled = chkGeneralOutputFolder.Checked;
    }

    private void chkArchiveFolder_CheckedChanged(object sender, EventArgs e)
    {
      // The archive path, its browse button and the old-file cleanup panel are enabled only while
      // archiving is ticked. The handler ignores sender, so the constructor can call it with null.
      this.txtArchiveFolder.Enabled = this.btnArchiveFolder.Enabled = chkArchiveFolder.Checked;
      this.panelDeleteOldArchive.Enabled = chkArchiveFolder.Checked;
    }

    private void chkDeleteOldArchiveFiles_CheckedChanged(object sender, EventArgs e)
    {
      this.updDeleteOldArchiveFilesDays.Enabled = chkDeleteOldArchiveFiles.Checked;
    }
  }
}
