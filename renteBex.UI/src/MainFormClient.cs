/*
 * Runs a hidden tray window that receives PDF files from the port's EndDocPort event, a capture
 * folder, a drop zone, a monitored folder and web-service flags, and takes each file through
 * batch, options and processing dialogs. Incoming files go through ReceiveFileUI, which either
 * imports them into the file queue or calls ReceiveFile. ReceiveFile stages the file in a per-user
 * temp folder and hands it to a thread-pool worker. The worker waits on the static isProcessing
 * flag and then invokes ProcessFile on the UI thread. ProcessFile ends with MakeReady and
 * MarkEndProcessing, which free the sender and the next waiting worker. Timers poll for refresh
 * requests, captured files and web-service flags, and background threads prune old temp files.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.ComponentModel;
using System.Data;
using System.Diagnostics;
using System.Drawing;
using System.IO;
using System.Runtime.InteropServices;
using System.Threading;
using System.Windows.Forms;
using System.Xml;
using renteBex.Actions;
using renteBex.Actions.Stationery;
using renteBex.Core;
using renteBex.StationeryInterface;
using NETCommon.Shell;
using NETCommon.UI;
using NETCommon.UI.Utils;
using NETCommon.Variables;
using PdfNET;
using Application = renteBex.Core.Application;
using Timer = System.Windows.Forms.Timer;

namespace renteBex.UI
{
  /// <summary>
  /// Invoke from worker threads needs the window handle, which StartUp creates by showing and then
  /// hiding the form; the constructor stores the instance in Current, hooks application events and
  /// starts the timers.
  /// </summary>
  public class MainFormClient : System.Windows.Forms.Form
  {
    /// <summary>
    /// Set only while the config dialog is open. mnuConfig_Click uses it to refuse a second dialog,
    /// and refreshTimer_Tick uses it to forward refresh notices.
    /// </summary>
    private Form configForm = null;
    private Timer refreshTimer = null;
    /// <summary>
    /// Set by AutoRefreshStationery and consumed by refreshTimer_Tick, so any number of requests
    /// between two ticks produce a single refresh.
    /// </summary>
    private bool shouldRefresh = false;
    private System.ComponentModel.IContainer components = null;
    /// <summary>
    /// Work item passed through the ThreadPool from ReceiveFile to QueueFileProcessed; NumCopies
    /// starts at 1.
    /// </summary>
    private class QueueFileData
    {
      public string FilePath { get; set; }
      public bool FromQueue { get; set; }
      public bool FromPort { get; set; }
      public int NumCopies { get; set; }

      public QueueFileData()
      {
        FilePath = "";
        FromQueue = false;
        FromPort = false;
        NumCopies = 1;
      }
    }

    /// <summary>
    /// True while a file is being processed. Waiting workers poll it before invoking ProcessFile,
    /// and the capture timer skips its tick while it is set. Because it is internal, other classes
    /// in the assembly can read or set it too.
    /// </summary>
    internal static bool isProcessing = false;

    /// <summary>
    /// Makes the check-and-set in QueueFileProcessed atomic between worker threads; the Mark
    /// methods themselves write the flag without taking it.
    /// </summary>
    private static readonly object processingLock = new object();

    private DropZoneForm frmDropZone;
    private QueueForm frmQueue;
    private System.Windows.Forms.StatusStrip mainStatusStrip;
    private System.Windows.Forms.ToolStrip mainToolStrip;
    private System.Windows.Forms.ToolStripLabel toolStripLabel1;
    private System.Windows.Forms.ToolStripComboBox cmb;
    /// <summary>
    /// Assigned in the constructor to the most recently created instance.
    /// </summary>
    internal static MainFormClient Current { get; private set; }
    private NETCommon.UI.TrayIcon trayIcon;
    private System.Windows.Forms.ContextMenuStrip ctxTray;
    private System.Windows.Forms.ToolStripMenuItem mnuStationeries;
    private System.Windows.Forms.ToolStripSeparator aToolStripMenuItem;
    private System.Windows.Forms.ToolStripMenuItem mnuExit;
    private System.Windows.Forms.ToolStripMenuItem mnuConfig;
    private System.Windows.Forms.ToolStripSeparator toolStripSeparator2;
    private System.Windows.Forms.ToolStripMenuItem mnuAskForOptions;
    private System.Windows.Forms.ToolStripSeparator aToolStripMenuItem1;
    private System.Windows.Forms.ToolStripMenuItem mnuInfo;
    private System.Windows.Forms.ToolStripSeparator aToolStripMenuItem2;
    private System.Windows.Forms.ToolStripSeparator aToolStripMenuItem3;
    private System.Windows.Forms.ToolStripMenuItem mnuShowDropZone;
    private System.Windows.Forms.ToolStripMenuItem mnuEnableFileQueue;
    private System.Windows.Forms.ToolStripMenuItem mnuShowFileQueue;
    private System.Windows.Forms.ToolStripMenuItem mnuExportConfiguration;
    private System.Windows.Forms.ToolStripMenuItem mnuExportAllConfiguration;
    private System.Windows.Forms.ToolStripMenuItem mnuImportAllConfiguration;
    private System.Windows.Forms.ToolStripSeparator aToolStripMenuItem4;
    /// <summary>
    /// Thread started by PeriodicallyDeleteFiles; it loops for the life of the process.
    /// </summary>
    private Thread thDeleteTempFiles = null;

    /// <summary>
    /// Designer timer (1000 ms) that drives timerRestart_Tick; it is started at the end of the
    /// constructor.
    /// </summary>
    private System.Windows.Forms.Timer timerRestart;

    /// <summary>
    /// Order matters: InitializeComponent creates the menu items, combo box and tray icon that
    /// every later step touches.
    /// </summary>
    public MainFormClient()
    {
      InitializeComponent();

      Current = this;
      Log.Information("MainFormClient() 1");
      ShowStationeries();
      Log.Information("MainFormClient() 2");
      // The extension is only held in a local. GC.KeepAlive guarantees it stays reachable up to
      // that call; any longer lifetime depends on what it attaches to the combo box.
      StationeryComboBoxExtension comboBoxExtension = new StationeryComboBoxExtension(cmb.ComboBox);
      Log.Information("MainFormClient() 3");
      GC.KeepAlive(comboBoxExtension);
      Log.Information("MainFormClient() 4");
      // The handlers for these three events check InvokeRequired and marshal to the UI thread, so
      // the events may be raised from any thread.
      Application.Current.Port.EndDocPort += Port_EndDocPort;
      Log.Information("MainFormClient() 5");
      Application.Current.StationeryChanged += Current_StationeryChanged;
      Log.Information("MainFormClient() 6");
      Application.Current.AutoRefreshStationery += Current_AutoRefreshStationery;
      Log.Information("MainFormClient() 7");

      UpdateIcon();
      Log.Information("MainFormClient() 8");
      trayIcon.DoubleClick += trayIcon_DoubleClick;
      Log.Information("MainFormClient() 9");
      mnuAskForOptions.Checked = Application.Current.Config.AskOptions;
      Log.Information("MainFormClient() 10");      
      // One cleanup starts now on its own thread. PeriodicallyDeleteFiles starts a second loop
      // that also runs at once and then every ten minutes.
      DeleteTempFilesAsync();
      Log.Information("MainFormClient() 11");

      PeriodicallyDeleteFiles();

      // Polls shouldRefresh every 100 ms, so stationery refreshes run on the UI thread and bursts
      // of requests are coalesced.
      refreshTimer = new Timer();
      refreshTimer.Interval = 100;
      refreshTimer.Tick += refreshTimer_Tick;
      refreshTimer.Start();

      renteBexWebService.DropZoneDisplayed = Application.Current.Config.ShowDropZone;
      // Keeps the web-service flag in step with the menu check. ShowDropZone and HideDropZone set
      // Checked, so they update the flag through this handler as well.
      this.mnuShowDropZone.CheckedChanged += (b, d) =>
      {
        renteBexWebService.DropZoneDisplayed = this.mnuShowDropZone.Checked;
      };

      if (Application.Current.Config.ShowDropZone)
      {
        this.ShowDropZone();
        this.mnuShowDropZone.Checked = true;
      }
      mnuEnableFileQueue.Checked = Application.Current.Config.EnableFileQueue;
      Application.Current.MonitoredDropZoneEvent += Current_MonitoredDropZoneEvent;


      try
      {
        // Publishes the two rectangles process-wide through AppDomain data. ExitApplication reads
        // them back into the config, picking up any value stored under the same key in the
        // meantime. Errors are ignored and leave the data unset.
        AppDomain.CurrentDomain.SetData("HtmlBodyRect", Application.Current.Config.HtmlBodyRect);
        AppDomain.CurrentDomain.SetData("TextBodyRect", Application.Current.Config.TextBodyRect);

      }
      catch
      {
      }

      // Started last, after all the state that timerRestart_Tick touches has been set up.
      this.timerRestart.Start();

    }

    private void TestRotateCommand()
    {

    }

    /// <summary>
    /// Files from the monitored folder are received with the delete flag set.
    /// </summary>
    private void ReceiveFilesFromMonitoredDropZone(string[] files)
    {
      ReceiveFilesUI(files, true);
    }

    private delegate void ReceiveFilesFromMonitoredDropZoneDelegate(string[] files);
    /// <summary>
    /// Invoke runs the receive synchronously on the UI thread when the event comes from another
    /// thread. Any failure is swallowed.
    /// </summary>
    private void Current_MonitoredDropZoneEvent(object sender, MonitoredDropZoneEventArgs e)
    {
      try
      {
        ReceiveFilesFromMonitoredDropZoneDelegate d = new ReceiveFilesFromMonitoredDropZoneDelegate(ReceiveFilesFromMonitoredDropZone);
        if (this.InvokeRequired)
        {
          this.Invoke(d, new object[] { e.Files });
        }
        else
        {
          d(e.Files);
        }
      }
      catch
      {
      }
    }

    /// <summary>
    /// Keeps a single queue window. Its Disposed handler clears the field so the next call builds a
    /// new window; a repeat call while it is open refreshes it and raises it.
    /// </summary>
    private void ShowFileQueue()
    {
      if (frmQueue == null)
      {
        frmQueue = new QueueForm(this);
        frmQueue.Disposed += (b, d) =>
        {
          frmQueue = null;
        };
        frmQueue.Show();
      }
      else
      {
        frmQueue.ActualizeQueue();
        frmQueue.Activate();
        frmQueue.SetForeground();
      }
    }

    private void HideFileQueue()
    {
      if (frmQueue != null)
      {
        frmQueue.Close();
      }
    }

    /// <summary>
    /// Also persists ShowDropZone=true in the config. Setting the menu check fires its
    /// CheckedChanged handler, which updates the web-service flag.
    /// </summary>
    private void ShowDropZone()
    {
      if (frmDropZone == null)
      {
        frmDropZone = new DropZoneForm(this);
        frmDropZone.TopMost = true;
        frmDropZone.Disposed += (b, d) =>
        {
          frmDropZone = null;
        };
        frmDropZone.Show();
      }
      else
      {
        frmDropZone.Activate();
      }
      Application.Current.Config.ShowDropZone = true;
      mnuShowDropZone.Checked = true;
    }

    /// <summary>
    /// Closing the modeless form disposes it, and its Disposed handler then clears frmDropZone; the
    /// config and menu are updated even when no window was open.
    /// </summary>
    internal void HideDropZone()
    {
      if (frmDropZone != null)
      {
        frmDropZone.Close();
      }
      Application.Current.Config.ShowDropZone = false;
      mnuShowDropZone.Checked = false;
    }

    private delegate void AutoRefreshStationeryDelegate();

    /// <summary>
    /// Marshals to AutoRefreshStationery, which only raises a flag; the actual work waits for
    /// refreshTimer_Tick.
    /// </summary>
    private void Current_AutoRefreshStationery(object sender, EventArgs e)
    {
      try
      {
        if (this.InvokeRequired)
        {
          AutoRefreshStationeryDelegate d = new AutoRefreshStationeryDelegate(this.AutoRefreshStationery);
          this.Invoke(d);
        }
        else
        {
          AutoRefreshStationery();
        }
      }
      catch
      {
      }
    }

    /// <summary>
    /// A double-click acts as a click on the configuration menu item.
    /// </summary>
    private void trayIcon_DoubleClick(object sender, EventArgs e)
    {
      mnuConfig.PerformClick();
    }

    private void AutoRefreshStationery()
    {
      shouldRefresh = true;
    }

    /// <summary>
    /// The timer is stopped while menus and icon are rebuilt and restarted in the inner finally.
    /// The flag is cleared in the outer finally, so a failed refresh is not retried until a new
    /// request arrives.
    /// </summary>
    private void refreshTimer_Tick(object sender, EventArgs e)
    {
      if (!shouldRefresh)
        return;
      try
      {
        Timer timer = sender as Timer;
        timer.Stop();
        try
        {
          ShowStationeries();
          UpdateIcon();
          // configForm is non-null only while the config dialog is open, so the stats notice
          // reaches only a visible dialog.
          ClientConfigForm clientConfigForm = configForm as ClientConfigForm;
          if (clientConfigForm != null)
            clientConfigForm.NotifyRefreshStats();
        }
        catch
        {
        }
        finally
        {
          timer.Start();
        }
      }
      finally
      {
        shouldRefresh = false;
      }
    }

    private delegate void UpdateIconDelegate();


    /// <summary>
    /// A change of stationery selection only needs the tray tooltip rebuilt.
    /// </summary>
    private void Current_StationeryChanged(object sender, EventArgs e)
    {
      try
      {
        if (this.InvokeRequired)
        {
          UpdateIconDelegate d = new UpdateIconDelegate(this.UpdateIcon);
          this.Invoke(d);
        }
        else
        {
          UpdateIcon();
        }
      }
      catch
      {
      }
    }

    /// <summary>
    /// Rebuilds the tooltip from the fixed title, the selected stationery's form name and, when
    /// present, its subtype's display name. With nothing selected, only the title remains.
    /// </summary>
    internal void UpdateIcon()
    {
      trayIcon.Text = "renteBex.NET";
      if (Application.Current.SelectedStationery != null)
      {
        string stationeryName = Application.Current.SelectedStationery.FormName;
        string subtype = Application.Current.SelectedStationery.Subtype;
        trayIcon.Text += " " + stationeryName;
        if (!string.IsNullOrEmpty(subtype))
        {
          trayIcon.Text += " " + Actions.Stationery.StationerySubtype.Name2DisplayName(subtype);
        }
      }
    }

    /// <summary>
    /// Sends a file through the port handler directly, without going through the port.
    /// </summary>
    private void TestEndDocPort(string file)
    {
      Port_EndDocPort(this, new renteBexPortEventArgs() { FilePath = file });
    }

    private void TestEndDocPort()
    {
      string file = @"D:\Tests\rentebex.pdf";
      string file2 = @"d:\tests\rentebex2.pdf";

      FileName.SafeCopyFile(file, file2, true);

      TestEndDocPort(file2);
    }

    /// <summary>
    /// Copies a user-chosen PDF to a fixed path and sends that copy through the port handler. An
    /// empty selection does nothing.
    /// </summary>
    private void TestEndDocPortEx()
    {

      string file = FileFolderSelection.GetOpenFileName("*.pdf|*.pdf");

      if (string.IsNullOrEmpty(file))
        return;

      string file2 = @"d:\tests\rentebexInput.pdf";

      FileName.SafeCopyFile(file, file2, true);

      TestEndDocPort(file2);

    }

    /// <summary>
    /// Stages the file in a new folder under the per-user temp directory, derives a readable PDF
    /// name from the incoming name and schedules processing on a thread-pool worker. Every path
    /// that does not queue a worker calls MakeReady itself, because otherwise only ProcessFile's
    /// finally would signal readiness.
    /// </summary>
    public void ReceiveFile(string filePath, bool fromPort, bool fromQueue, int numCopies)
    {

      renteBexLogEntry le = new renteBexLogEntry() { Format = "ReceiveFile port: {0}, queue: {1}", Params = new object[] { fromPort, fromQueue }, FilePath = filePath };
      Log.Information(le);

      DateTime now = DateTime.Now;
      // The timestamp parts are joined without padding. GetUniquePath below keeps the file name
      // distinct inside whichever folder results.
      string folder = string.Format("tmp_{0}{1}{2}{3}{4}{5}{6}",
        now.Year, now.Month, now.Day, now.Hour, now.Minute, now.Second, now.Millisecond);
      string tempPath = System.IO.Path.GetTempPath();
      string destfolder = Path.Combine(tempPath, Environment.UserName);
      destfolder = Path.Combine(destfolder, folder);

      bool bfolderCreated = FileName.SafeCreateFolder(destfolder);
      Log.Information("Destination temp folder: {0}", destfolder);
      // A failed folder creation is only logged; processing continues with the same destination
      // path.
      if (!bfolderCreated)
      {
        Log.Error("Failed to create tmp folder: {0}", destfolder);
      }


      string bookmarkName = Path.GetFileNameWithoutExtension(filePath);

      // A name that contains FileNameSepChar is split into a prefix and the rest. Example with
      // separator '~': "2~Report_3" gives prefix "2", rest "Report_3" and page suffix "3". Because
      // 2 + 1 == 3 the suffix is dropped, which leaves "Report.pdf".
      int index = bookmarkName.IndexOf(Application.Current.Config.FileNameSepChar);

      if (index >= 0)
      {
        try
        {
          // The parsed prefix is used only for the page-suffix test; the numCopies argument is
          // left as given.
          string numCopiesTxt = bookmarkName.Substring(0, index);
          bookmarkName = bookmarkName.Substring(index + 1);
          index = bookmarkName.LastIndexOf('_');
          if (index > 0)
          {
            string originalPagesTxt = bookmarkName.Substring(index + 1);
            int numCopiesInFile = 0;
            int nPages = 0;
            if (int.TryParse(numCopiesTxt, out numCopiesInFile) && int.TryParse(originalPagesTxt, out nPages))
            {
              if (numCopiesInFile + 1 == nPages)
              {
                // Totalpages is encoded on the filename, let's remove it.
                bookmarkName = bookmarkName.Substring(0, index);
              }
            }
          }

          // Everything from the last remaining separator onward is cut, so "Report~A" becomes
          // "Report". A separator at position 0 is kept.
          index = bookmarkName.LastIndexOf(Application.Current.Config.FileNameSepChar);
          if (index > 0)
          {
            bookmarkName = bookmarkName.Substring(0, index);
          }
        }
        catch
        {
        }
      }

      // Any extension of the incoming file is replaced by .pdf.
      bookmarkName += ".pdf";

      string destfile = Path.Combine(destfolder, bookmarkName);

      Log.Information("Destination filepath: {0}", destfile);

      destfile = FileName.GetUniquePath(destfile, 2000);

      Log.Information("Destination unique filepath: {0}", destfile);

      // Port files are moved, so the captured copy is consumed. Files from other sources are
      // copied and the original stays in place.
      bool success = fromPort ? FileName.SafeMoveFile(filePath, destfile) : FileName.SafeCopyFile(filePath, destfile, true);

      if (success)
      {
        renteBexLogEntry le2 = new renteBexLogEntry() { Format = fromPort ? "File moved to new destination" : "File copied to new destination", FilePath = destfile };
        Log.Information(le2);
      }
      else
      {
        Log.Error("Failed to copy/move file from {0} to {1}", filePath, destfile);
      }

      // Fix document
      Core.Application.RepairPDF(destfile);

      if (success)
      {
        renteBexLogEntry le2 = new renteBexLogEntry() { Format = "Schedule file processing", FilePath = destfile };
        Log.Information(le2);
        try
        {
          QueueFileData d = new QueueFileData()
          {
            NumCopies = numCopies,
            FilePath = destfile,
            FromQueue = fromQueue,
            FromPort = fromPort
          };
          // QueueUserWorkItem returns false when the item cannot be queued. Readiness is then
          // signalled here, because no ProcessFile will run for this file.
          if (!ThreadPool.QueueUserWorkItem(new WaitCallback(QueueFileProcessed), d))
          {
            renteBexLogEntry le3 = new renteBexLogEntry() { Format = "Not queued", FilePath = destfile };
            Log.Error(le3);
            MakeReady();
          }
          else
          {
            renteBexLogEntry le3 = new renteBexLogEntry() { Format = "Queued", FilePath = destfile };
            Log.Information(le3);
          }
        }
        catch (Exception)
        {
          MakeReady();
        }
      }
      else
      {
        MakeReady();
      }

      Log.Information("ReceiveFile End");
    }

    internal delegate void ProcessFileDelegate(string file, bool fromQueue, bool fromPort, int numCopies);

    /// <summary>
    /// Runs on a thread-pool thread. It polls once a second until no file is being processed, sets
    /// the flag inside the lock so only one waiting worker wins, then runs ProcessFile
    /// synchronously on the UI thread through Invoke. Waiting workers are not served in arrival
    /// order: whichever wakes first after the flag clears goes next.
    /// </summary>
    internal void QueueFileProcessed(object data)
    {
      while (true)
      {
        lock (processingLock)
        {
          if (!IsProcessingStarted())
          {
            MarkStartProcessing();
            break;
          }
        }
        Thread.Sleep(1000);
      }
      QueueFileData qData = data as QueueFileData;
      string lpath = qData.FilePath;
      ProcessFileDelegate d = new ProcessFileDelegate(ProcessFile);
      try
      {
        // ProcessFile also marks the start and clears the flag in its finally. If Invoke itself
        // throws, for example after the form is disposed, the catch clears the flag so other
        // workers are not blocked forever.
        this.Invoke(d, new object[] { lpath, qData.FromQueue, qData.FromPort, qData.NumCopies });
      }
      catch
      {
        MarkEndProcessing();
      }
    }

    delegate void ReceiveFileUIDelegate(string filePath, bool fromPort, int numCopies);

    /// <summary>
    /// ServiceNotification shows the box on the active desktop without an owner window. Yes opens
    /// the queue window or raises it.
    /// </summary>
    public void AskReleaseQueue()
    {
      DialogResult result = MessageBox.Show(Properties.Resources.strAskReleaseQueue, this.Text,
          MessageBoxButtons.YesNo, MessageBoxIcon.Question, MessageBoxDefaultButton.Button1, MessageBoxOptions.ServiceNotification);
      if (result == DialogResult.Yes)
      {
        ShowFileQueue();
      }
    }


    public void ReceiveFilesUI(string[] filePaths)
    {
      ReceiveFilesUI(filePaths, false);
    }

    /// <summary>
    /// A single file goes straight to ReceiveFileUI with the delete flag passed as its fromPort
    /// argument, so a flagged single file is moved and handled like a port file. Several files are
    /// each imported into the queue with the flag, and the user is then asked once to release the
    /// queue. Null or empty input does nothing.
    /// </summary>
    public void ReceiveFilesUI(string[] filePaths, bool deleteImportedFile)
    {
      if (filePaths == null || filePaths.Length == 0)
        return;
      if (filePaths.Length == 1)
      {
        ReceiveFileUI(filePaths[0], deleteImportedFile, 1);
      }
      else
      {
        foreach (string filePath in filePaths)
        {
          Application.Current.Q.Import(filePath, deleteImportedFile);
        }
        AskReleaseQueue();
      }

    }

    /// <summary>
    /// Writes "ipaperhandler.rd" under CommonApplicationData\renteBex.NET\&lt;user&gt; to signal that
    /// the next document can be sent. The write is retried up to about 100 times, 10 ms apart,
    /// because the file may be briefly locked by its reader. After that it gives up silently.
    /// </summary>
    public void MakeReady()
    {
      int tryings = 100;
      while (true)
      {
        // The post-decrement lets attempts run while the counter goes from 100 down to 0, so at
        // most 101 writes are tried.
        if (tryings-- < 0)
          break;
        try
        {
          string ipaperhandler = Environment.GetFolderPath(System.Environment.SpecialFolder.CommonApplicationData);
          ipaperhandler = Path.Combine(ipaperhandler, "renteBex.NET");
          ipaperhandler = Path.Combine(ipaperhandler, Environment.UserName);

          try
          {
            // Errors creating the directory are ignored here; a failing write below is retried
            // instead.
            System.IO.Directory.CreateDirectory(ipaperhandler);
          }
          catch
          {
          }


          string readyFile = Path.Combine(ipaperhandler, "ipaperhandler.rd");

          File.WriteAllText(readyFile, "ready");

        }
        catch
        {
          Thread.Sleep(10);
          continue;
        }
        break;
      }
    }

    /// <summary>
    /// With the file queue enabled, FileQueueOptions 1 asks the user first and any other value
    /// imports without asking. When the queue is disabled, or the user answers No, the file goes to
    /// ReceiveFile with fromQueue false.
    /// </summary>
    public void ReceiveFileUI(string filePath, bool fromPort, int numCopies)
    {
      renteBexLogEntry log = new renteBexLogEntry() { FilePath = filePath, Format = "ReceiveFileUI, fromPort: {0}", Params = new object[] { fromPort } };
      Log.Information(log);
      if (Application.Current.Config.EnableFileQueue)
      {
        Log.Information("File queue enabled");
        bool addedToQueue = false;
        if (Application.Current.Config.FileQueueOptions == 1)
        {
          Log.Information("Before ask add file to queue");
          DialogResult result = MessageBox.Show(Properties.Resources.strAskAddToQueue, this.Text,
              MessageBoxButtons.YesNo, MessageBoxIcon.Question, MessageBoxDefaultButton.Button1, MessageBoxOptions.ServiceNotification);
          if (result == DialogResult.Yes)
          {
            Log.Information("User answered yes");
            // Import's second argument receives fromPort here, the same slot that ReceiveFilesUI
            // fills with its delete flag.
            Application.Current.Q.Import(filePath, fromPort);
            Log.Information("Afer import");
            addedToQueue = true;
          }
          else
          {
            Log.Information("User answered no");
            ReceiveFile(filePath, fromPort, false, numCopies);
            Log.Information("After receive file");
          }
        }
        else
        {
          Log.Information("Add file to queue, before import, without confirmation");
          Application.Current.Q.Import(filePath, fromPort);
          Log.Information("After import");
          addedToQueue = true;
        }
        // A queued port file does not reach ProcessFile now, so readiness is signalled here
        // instead.
        if (fromPort && addedToQueue)
        {
          MakeReady();
        }
        if (addedToQueue)
        {
          Log.Information("Ask release queue");
          AskReleaseQueue();
          Log.Information("After ask release queue");
        }
      }
      else
      {
        Log.Information("Before receive file");
        ReceiveFile(filePath, fromPort, false, numCopies);
        Log.Information("After receive file");
      }
      Log.Information("End ReceiveFileUI");
    }


    /// <summary>
    /// Invoke is synchronous, so the thread that raised the event waits until ReceiveFileUI
    /// returns, including any message box it shows.
    /// </summary>
    private void Port_EndDocPort(object sender, renteBexPortEventArgs e)
    {

      renteBexLogEntry le = new renteBexLogEntry() { FilePath = e.FilePath, Format = "Port_EndDocPort event" };
      Log.Information(le);

      if (this.InvokeRequired)
      {
        ReceiveFileUIDelegate d = new ReceiveFileUIDelegate(ReceiveFileUI);
        this.Invoke(d, new object[] { e.FilePath, true, e.NumCopies });
      }
      else
      {
        ReceiveFileUI(e.FilePath, true, e.NumCopies);
      }

    }


    internal static void MarkStartProcessing()
    {
      isProcessing = true;
    }

    internal static void MarkEndProcessing()
    {
      isProcessing = false;
    }

    private static bool IsProcessingStarted()
    {
      return isProcessing;
    }


    /// <summary>
    /// Runs on the UI thread and handles one staged PDF from start to finish. The steps are the
    /// stationery refresh and PDF/A checks, a search for batch XML or variables inside the PDF or
    /// in an action XML file, building a Batch, and then queueing files or showing the batch or
    /// plain options dialogs and running ProcessClientForm. Every exit, including cancellations and
    /// exceptions, passes through the last finally, which calls MakeReady and MarkEndProcessing.
    /// </summary>
    private void ProcessFile(string filePath, bool fromProcessQueue, bool fromPort, int numCopies)
    {
      MarkStartProcessing();
      try
      {
        renteBexLogEntry lei = new renteBexLogEntry() { FilePath = filePath, Format = "ProcessFile queue: {0}, port: {1}", Params = new object[] { fromProcessQueue, fromPort } };
        Log.Information(lei);

        // When the refresh check fails the user can still continue. The default button is No, and
        // any answer other than Yes returns through the finally.
        if (!Application.Current.ProcessRefreshStationeries())
        {
          DialogResult result = MessageBox.Show(Properties.Resources.strAskInvalidLicense, AppMessageBox.Caption,
              MessageBoxButtons.YesNo, MessageBoxIcon.Question, MessageBoxDefaultButton.Button2, MessageBoxOptions.ServiceNotification);
          if (result != DialogResult.Yes)
          {
            return;
          }
        }
        try
        {
          // A PDF/A level above zero requires the feature; when the check fails the user may
          // continue anyway. Exceptions from the check are ignored and processing goes on.
          if (Application.Current.Config.PdfALevel > 0)
          {
            if (!renteBexPDFA.CheckFeature())
            {
              if (AppMessageBox.AskYesNo(Properties.Resources.strPDFAWarning) != DialogResult.Yes)
              {
                return;
              }
            }
          }
        }
        catch
        {
        }

        lei = new renteBexLogEntry() { FilePath = filePath, Format = "Queue: {0}", Params = new object[] { fromProcessQueue } };
        Log.Information(lei);

        VariableCollection extractedVars = null;

        bool searchActions = Application.Current.Config.SearchActions;

        string batchXML = "";
        string batchXMLPath = "";

        // Filled by the extraction calls and passed unchanged to DeleteBatchPages and
        // AskBatchOptionsFrm.
        int firstPage = 0, firstPageOffSet = 0;

        // Files from the file queue skip both this in-PDF search and the action XML lookup below.
        // The single & on two bools gives the same result as &&, only without short-circuiting.
        if (!fromProcessQueue & searchActions)
        {
          Log.Information("Not from process queue, search for XML is checked, before extract batch from PDF");
          batchXML = Core.Application.ExtractBatchFromPdf(filePath, out firstPage, out firstPageOffSet);
          Log.Information("After extract batch from PDF");

          Log.Information("BatchXML: \r\n{0}\r\n", batchXML);

          if (!string.IsNullOrEmpty(batchXML))
          {
            Log.Information("batchXML is not empty, creating batch from XML");
            Batch tempBatch = Application.Current.CreateBatchFromXml(batchXML);
            Log.Information("After creating batch");
            // Batch XML that defines variables but no actions is used only as a variable source.
            // The variables are cloned and batchXML is cleared, so no batch is built from that XML
            // directly.
            if (tempBatch != null && !tempBatch.AreActions() && tempBatch.Variables.Count > 0)
            {
              Log.Information("Batch is not null, no actions and variables > 0");
              extractedVars = tempBatch.Variables.Clone();

              Log.Information("Cloning variables, setting batchXML=''");
              batchXML = "";
            }
          }
          else
          {
            Log.Information("BatchXML is empty, extracting variables...");

            // Each extracted pair becomes a variable wrapped in percent signs, so key NAME becomes
            // %NAME%, which is the form later given to Batch.ReplaceBatchVars.
            Dictionary<string, string> extVars = Core.Application.ExtractVariablesFromPdf(filePath, out firstPage, out firstPageOffSet);
            if (extVars != null)
            {
              extractedVars = new VariableCollection();
              foreach (KeyValuePair<string, string> p in extVars)
              {
                extractedVars.Add(new Variable() { Name = "%" + p.Key + "%", Value = p.Value });
              }
              batchXML = "";
            }

            Log.Information("After extracting variables");
          }
        }

        // An action XML file is looked for only when nothing usable came from the PDF itself.
        if (!fromProcessQueue && Application.Current.Config.EnableActionXml && string.IsNullOrEmpty(batchXML))
        {
          Log.Information("not from queue processing, EnableActionXML is on, and batchXML=''");
          string batchFilePath = "";
          if (extractedVars != null)
          {
            foreach (Variable v in extractedVars)
            {
              // The comparison is case-insensitive through ToUpper. The first match wins, and it
              // is used only if it names an existing file.
              if (v.Name.ToUpper() == "%BATCH_FILE%")
              {
                batchFilePath = v.Value;
                Log.Information("BATCH_FILE variable found: {0}", batchFilePath);
                break;
              }
            }
          }
          if (!string.IsNullOrEmpty(batchFilePath) && FileName.SafeFileExists(batchFilePath))
          {
            batchXMLPath = batchFilePath;
            renteBexLogEntry l = new renteBexLogEntry() { FilePath = batchXMLPath, Format = "BatchXMLPath" };
            Log.Information(l);
          }
          else
          {
            Log.Information("No batchXMLPath");
            string actionXmlFolder = FileName.ExpandENV(Application.Current.Config.ActionXmlFolder);
            lei = new renteBexLogEntry() { Format = "ActionXmlFolder: {0}", Params = new object[] { actionXmlFolder } };
            Log.Information(lei);

            VariableSolver solver = new VariableSolver(true);
            // The configured name may contain variables. It is solved, given a .xml suffix when
            // missing ("orders" becomes "orders.xml"), and combined with the folder after the
            // folder's environment variables are expanded. Only an existing file is used.
            string actionXmlFile = solver.Solve(Application.Current.Config.ActionXmlFileName, "", true);
            if (!actionXmlFile.ToLower().EndsWith(".xml"))
              actionXmlFile += ".xml";
            actionXmlFile = System.IO.Path.Combine(actionXmlFolder, actionXmlFile);
            renteBexLogEntry l = new renteBexLogEntry() { FilePath = actionXmlFile, Format = "ActionXmlFile" };
            Log.Information(l);

            if (FileName.SafeFileExists(actionXmlFile))
            {
              batchXMLPath = actionXmlFile;
              renteBexLogEntry la = new renteBexLogEntry() { FilePath = actionXmlFile, Format = "ActionXmlFile, batchXMLPath" };
              Log.Information(la);
            }
          }
        }

        Batch batch = null;

        // These are config defaults; the batch Settings below override each one only when the
        // batch defines it.
        bool autoPreview = Application.Current.Config.AutoPreview;
        bool askOptions = Application.Current.Config.AskOptions;
        bool deleteActionPages = Application.Current.Config.DeleteActionPages;
        bool displayStatus = Application.Current.Config.DisplayStatus;

        try
        {
          if (!string.IsNullOrEmpty(batchXML))
          {
            Log.Information("BatchXML not null \r\n{0}\r\n", batchXML);
            try
            {
              if (extractedVars != null)
              {
                // Variables are substituted into the XML text before parsing, so the batch is
                // built from the replaced string.
                batchXML = Batch.ReplaceBatchVars(batchXML, extractedVars);
              }
              batch = Application.Current.CreateBatchFromXml(batchXML);
            }
            catch
            {
              batch = null;
            }

            // Invalid embedded batch XML stops processing of this file. The user may save the XML
            // to inspect it, and the method then returns through the finally.
            if (batch == null)
            {
              Log.Information("failed to create batch, batch is null, asking user...");
              DialogResult result = MessageBox.Show(Properties.Resources.strInvalidBatchInFile,
                "renteBex.NET", MessageBoxButtons.YesNo, MessageBoxIcon.Exclamation,
                MessageBoxDefaultButton.Button1, MessageBoxOptions.DefaultDesktopOnly)
              ;
              if (result == DialogResult.Yes)
              {
                string fileName = "";

                SaveFileDialog saveFileDialog = new SaveFileDialog();
                saveFileDialog.Filter = "XML |*.xml";
                saveFileDialog.FileName = "batch";

                if (saveFileDialog.ShowDialog(ForegroundWindow.GetCurrent()) != DialogResult.OK)
                {
                  fileName = "";
                }
                else
                {
                  fileName = saveFileDialog.FileNames[0];
                }
                if (!string.IsNullOrEmpty(fileName))
                {
                  try
                  {
                    File.WriteAllText(fileName, batchXML);
                  }
                  catch
                  {
                  }
                }
              }
              Log.Information("End ProcesFile");
              return;
            }

          }
          else if (!string.IsNullOrEmpty(batchXMLPath))
          {
            Log.Information("BatchXMLPath is not empty, creating batch....");
            if (extractedVars != null)
            {
              XmlDocument xmlDoc = new XmlDocument();
              // With variables present, the file is loaded as XML and the variables are replaced
              // in the root element's markup before the batch is built; without them, the batch is
              // built straight from the file.
              xmlDoc.Load(batchXMLPath);
              string tempStringBatchXML = Batch.ReplaceBatchVars(xmlDoc.DocumentElement.OuterXml, extractedVars);
              batch = Application.Current.CreateBatchFromXml(tempStringBatchXML);
            }
            else
            {
              batch = Application.Current.CreateBatchFromFile(batchXMLPath);
            }
            if (batch != null)
              Log.Information("Batch created");
            else
              Log.Error("Batch not created");
          }
        }
        catch (Exception e)
        {
          // Any failure while building the batch leaves batch null, so the file continues through
          // plain processing below.
          renteBexLogEntry l = new renteBexLogEntry() { Exception = e, Format = "Processfile exception" };
          Log.Error(l);
        }

        // Paired with RestorePDFASettings in the finally below, so the restore follows on every
        // exit from this block.
        Application.Current.SavePDFASettings();
        try
        {


          if (batch != null)
          {
            Log.Information("Batch not null, created, reading options from batch and configuring processing");

            bool processQueue = false;
            bool addCurrentFileToQueue = false;
            bool enableQueue = false;
            bool clearQueue = false;
            bool deleteOriginalFiles = false;

            if (batch.Settings != null)
            {
              if (batch.Settings.IsAutoPreviewDefined)
                autoPreview = batch.Settings.AutoPreview;
              if (batch.Settings.IsAskOptionsDefined)
                askOptions = batch.Settings.AskOptions;
              if (batch.Settings.IsDeleteActionPagesDefined)
                deleteActionPages = batch.Settings.DeleteActionPages;
              if (batch.Settings.IsDisplayStatusDefined)
                displayStatus = batch.Settings.DisplayStatus;
            }

            // A Queue section turns this run into queue management. It may clear or enable the
            // queue, add the current file and the listed documents with their bookmarks, save the
            // queue and show it.
            if (batch.Queue != null)
            {

              Log.Information("Batch.Queue not null");

              bool emptyQueue = true;

              clearQueue = batch.Queue.ClearQueue;
              processQueue = batch.Queue.Process;
              addCurrentFileToQueue = batch.Queue.HasCurrentDocument && batch.Queue.CurrentDocument.AddCurrentDocument;
              enableQueue = batch.Queue.Enable;
              deleteOriginalFiles = batch.Queue.DeleteOriginalFiles;

              if (clearQueue)
              {
                Log.Information("Clear queue");
                Application.Current.Q.Clear();
              }

              if (enableQueue)
              {
                Log.Information("Enable queue");
                EnableFileQueue();
              }

              if (addCurrentFileToQueue)
              {
                renteBexLogEntry l1 = new renteBexLogEntry() { FilePath = filePath, Format = "addCurrentFile" };
                Log.Information(l1);

                batch.Queue.CurrentDocument.Path = filePath;
                FileQueueItem queueItem = Application.Current.Q.Import(filePath, deleteOriginalFiles);
                queueItem.DisplayName = batch.Queue.CurrentDocument.ComputedBookmark;

                // Action pages are removed from the queued copy at queueItem.FilePath, not from
                // filePath.
                if (deleteActionPages)
                {
                  Log.Information("deleting batch pages");
                  Application.DeleteBatchPages(queueItem.FilePath, firstPage, firstPageOffSet);
                  Log.Information("after deleting batch pages");
                }

                emptyQueue = false;
              }

              Log.Information("Before processing batch.Queue");

              foreach (BatchQueueFile f in batch.Queue.Documents)
              {
                FileQueueItem queueItem = Application.Current.Q.Import(f.Path, deleteOriginalFiles);
                queueItem.DisplayName = f.ComputedBookmark;
                emptyQueue = false;
              }

              Log.Information("After processing batch.Queue, saving queue");

              Application.Current.Q.Save();

              Log.Information("After saving queue");

              if (processQueue)
              {
                Log.Information("Processing queue, before show");
                emptyQueue = false;
                ShowFileQueue();
                Log.Information("After show file queue");
              }
              // If anything was queued or queue processing was requested, the current file is not
              // processed here. A Queue section that adds nothing falls through to normal batch
              // processing.
              if (!emptyQueue)
                return;
            }

            if (askOptions)
            {

              Log.Information("ask options");

              // When the refresh check fails, the PDF is stamped before the user sees it.
              if (!Application.Current.ProcessRefreshStationeries())
              {
                PdfDocument.Stamp(filePath);
              }

              Log.Information("Refresh, before AskBatchOptionsFrm");

              // The dialog receives the batch and the page positions and supplies the chosen
              // ClientActions. Action pages are deleted only after OK.
              AskBatchOptionsFrm frm = new AskBatchOptionsFrm(filePath, batch, deleteActionPages, autoPreview, firstPage, firstPageOffSet);
              DialogResult r = frm.ShowDialog();
              if (r != DialogResult.OK)
              {
                Log.Information("Cancelled");
                return;
              }

              if (deleteActionPages)
              {
                Log.Information("Deleting batch pages");
                Core.Application.DeleteBatchPages(filePath, firstPage, firstPageOffSet);
              }

              renteBexLogEntry le = new renteBexLogEntry() { Format = "Initializing PDF defaults", FilePath = filePath };
              Log.Information(le);

              PdfDocument.InitDefaults(filePath);

              renteBexLogEntry le2 = new renteBexLogEntry() { Format = "After initializing PDF defaults", FilePath = filePath };
              Log.Information(le2);

              Log.Information("Before show ProcessClientForm");

              ProcessClientForm process = new ProcessClientForm(filePath, frm.ClientActions);
              process.NumCopies = numCopies;
              process.DisplayStatus = displayStatus;
              process.ShowDialog();

              Log.Information("After show ProcessClientForm");

            }
            else
            {

              // Without the dialog, the batch's own actions run after action pages are removed and
              // the PDF is stamped when needed.
              Log.Information("AskOptions is false");

              if (deleteActionPages)
              {
                Log.Information("deleting batch pages");
                Core.Application.DeleteBatchPages(filePath, firstPage, firstPageOffSet);
                Log.Information("After deleting batch pages");
              }

              Log.Information("Refresh, before init PDF defaults");

              if (!Application.Current.ProcessRefreshStationeries())
              {
                PdfDocument.Stamp(filePath);
              }

              renteBexLogEntry le = new renteBexLogEntry() { Format = "Initializing PDF defaults", FilePath = filePath };
              Log.Information(le);

              PdfDocument.InitDefaults(filePath);

              renteBexLogEntry le2 = new renteBexLogEntry() { Format = "After Initializing PDF defaults", FilePath = filePath };
              Log.Information(le2);

              Log.Information("Before show ProcessClientForm");
              ProcessClientForm process = new ProcessClientForm(filePath, new ActionCollection(batch.CreateActions()));
              process.NumCopies = numCopies;
              process.DisplayStatus = displayStatus;
              process.ShowDialog();

              Log.Information("After show ProcessCLientForm");

            }
          }
          else
          {
            // With no batch, the selected stationery and an optional options plugin decide how the
            // file is processed.
            Log.Information("Batch is null, normal processing");
            if (!Application.Current.ProcessRefreshStationeries())
            {
              PdfDocument.Stamp(filePath);
            }
            Stationery stat = Application.Current.SelectedStationery;
            string stationerySubType = null;
            bool[] enabled = null;

            string clientActions = "";
            string stationeries = "";

            try
            {
              string attachmentName = "";
              // Client actions and stationeries are snapshotted only when a plugin exists. The
              // outer finally restores stationeries from that snapshot. The plugin may cancel,
              // change the attachment name and the selected stationery, and switch off the options
              // dialog.
              IOptionsPlugin optionsPlugin = Application.Current.GetOptionsPlugin();
              try
              {
                bool askOptions2 = Application.Current.Config.AskOptions;
                if (optionsPlugin != null)
                {
                  optionsPlugin.AskOptions = askOptions2;
                  clientActions = Application.Current.ClientActions.ToXml();
                  stationeries = Application.Current.Stationeries.ToXml(ConformanceLevel.Auto, true);
                  optionsPlugin.AttachmentName = AskOptionsForm.GetAttName(filePath);

                  ForegroundWindow foregroundWindow = ForegroundWindow.GetCurrent();
                  // With no foreground window, IntPtr.Zero is passed as the owner handle. A false
                  // result from Process cancels and returns.
                  if (!optionsPlugin.Process(filePath, foregroundWindow != null ? foregroundWindow.Handle : IntPtr.Zero))
                  {
                    Log.Information("Cancelled by plugin");
                    return;
                  }

                  attachmentName = optionsPlugin.AttachmentName;
                  stat = Application.Current.SelectedStationery;
                  askOptions2 = optionsPlugin.AskOptions;
                }

                if (askOptions2)
                {
                  Log.Information("AskOptions");

                  renteBexLogEntry le = new renteBexLogEntry() { FilePath = filePath, Format = "Before show AskOptionsForm" };
                  Log.Information(le);

                  //If plugin has changed main UI options, let's refresh
                  if (!string.IsNullOrEmpty(clientActions))
                  {
                    // UI config plugins have been executed, refresh
                    clientActions = Application.Current.ClientActions.ToXml();
                    // Taking the snapshot again after the plugin has run means the restore in the
                    // outer finally keeps the plugin's changes, while changes made in the dialog
                    // are still undone.
                    stationeries = Application.Current.Stationeries.ToXml(ConformanceLevel.Auto, true);

                  }

                  AskOptionsForm frm = new AskOptionsForm(filePath, false);
                  frm.AutomaticPreview = Application.Current.Config.AutoPreview;
                  // An attachment name supplied by the plugin is preset in the dialog.
                  if (optionsPlugin != null && !string.IsNullOrEmpty(optionsPlugin.AttachmentName))
                  {
                    frm.AttachmanetName = optionsPlugin.AttachmentName;
                  }
                  if (frm.ShowDialog(ForegroundWindow.GetCurrent()) != System.Windows.Forms.DialogResult.OK)
                  {
                    Log.Information("Cancelled");
                    return;
                  }

                  Log.Information("After show AskOptionsForm");
                  attachmentName = frm.AttachmanetName;
                  stat = frm.GetSelectedStationery();
                  stationerySubType = frm.GetSelectedSubtype();
                  enabled = frm.GetEnabled();
                  // The preview choice is written back to the config, so it carries over to later
                  // files.
                  Application.Current.Config.AutoPreview = frm.AutomaticPreview;

                  if (!string.IsNullOrEmpty(attachmentName))
                  {
                    Log.Information("Attachment is not empty: {0}", attachmentName);
                    // The attachment name becomes the new file name after disallowed characters
                    // are replaced with "_". A name equal to the current one, ignoring case,
                    // leaves the file alone, and a failed rename keeps the old path.
                    attachmentName = FileName.ReplaceNotAllowed(attachmentName, "_", true);

                    string nn = System.IO.Path.GetFileNameWithoutExtension(filePath);

                    string path = System.IO.Path.GetDirectoryName(filePath);
                    if (attachmentName.ToLower() != nn.ToLower())
                    {
                      renteBexLogEntry l2 = new renteBexLogEntry() { FilePath = filePath, Format = "file will be renamed" };
                      Log.Information(l2);

                      string newFilePath = Path.Combine(path, attachmentName + ".pdf");
                      newFilePath = FileName.GetUniquePath(newFilePath);

                      Log.Information("Newfile name: {0}", newFilePath);

                      if (FileName.SafeRenameFile(filePath, newFilePath))
                      {
                        filePath = newFilePath;
                        renteBexLogEntry l3 = new renteBexLogEntry() { FilePath = filePath, Format = "file renamed" };
                        Log.Information(l3);
                      }
                      else
                      {
                        Log.Information("File cannot be renamed");
                      }

                    }
                  }
                }

                Log.Information("Before show ProcessClientForm");

                // When the dialog was not shown, subtype and enabled stay null and stat is the
                // selected stationery, possibly changed by the plugin.
                ProcessClientForm process = new ProcessClientForm(filePath, stat, stationerySubType, enabled);

                process.NumCopies = numCopies;
                process.DisplayStatus = displayStatus;
                process.ShowDialog();

                Log.Information("After show ProcessClientForm");

              }
              finally
              {
                try
                {
                  if (optionsPlugin != null)
                  {
                    optionsPlugin.Dispose();
                  }
                }
                catch
                {
                }
              }
              // Reached only when processing was not cancelled, because cancellations return
              // earlier. When enabled, the stationery and subtype used here become the selection
              // and the menu check follows.
              if (Application.Current.Config.SaveLastUsedStat)
              {
                Application.Current.SelectedStationery = stat;
                Application.Current.SelectedStationery.Subtype = stationerySubType;
                StationeryMenuItem.CheckCurrent(Application.Current.SelectedStationery, mnuStationeries);
              }
            }
            finally
            {
              // stationeries is non-empty only when a plugin existed, so the restore happens only
              // in that case.
              if (!string.IsNullOrEmpty(stationeries))
              {
                Application.Current.Stationeries.FromXml(stationeries);
              }
            }
          }
        }
        finally
        {
          Application.Current.RestorePDFASettings();
        }
      }
      catch (Exception e)
      {
        renteBexLogEntry l = new renteBexLogEntry() { Exception = e, Format = "ProcessFile general exception" };
        Log.Error(l);
      }
      finally
      {
        // Runs on every exit. The sender is told the next document may come, and workers waiting
        // in QueueFileProcessed can go on.
        MakeReady();
        MarkEndProcessing();
      }
    }

    /// <summary>
    /// Copies the two AppDomain rectangles back into the config first, so that SaveConfig writes
    /// them; a missing entry makes the unboxing cast throw, which is ignored. The method then stops
    /// folder monitoring, removes the tray icon and asks WinForms to exit.
    /// </summary>
    public void ExitApplication(bool saveSettings)
    {


      try
      {
        Application.Current.Config.HtmlBodyRect = (Rectangle)AppDomain.CurrentDomain.GetData("HtmlBodyRect");
        Application.Current.Config.TextBodyRect = (Rectangle)AppDomain.CurrentDomain.GetData("TextBodyRect");
      }
      catch
      {
      }

      if (saveSettings)
      {
        try
        {
          Application.Current.SaveConfig();
        }
        catch
        {
        }
      }
      Application.Current.StopMonitorDropZone();

      Log.Information("ExitApplication() 1");

      try
      {
        this.trayIcon.Dispose();
      }
      catch
      {
        Log.Information("ExitApplication() 2");
      }

      Log.Information("ExitApplication() 3");

      try
      {
        System.Windows.Forms.Application.Exit();
      }
      catch
      {

        Log.Information("ExitApplication() 4");
      }
    }

    private StationeryMenuItem CreateStationeryMenuItem(Stationery stat)
    {
      StationeryMenuItem menuItem = new StationeryMenuItem(stat);
      return menuItem;
    }

    /// <summary>
    /// Rebuilds the stationery submenu from scratch and checks the selected entry. An error leaves
    /// the menu as far as it got.
    /// </summary>
    private void ShowStationeries()
    {
      try
      {
        mnuStationeries.DropDownItems.Clear();
        mnuStationeries.Text = Properties.Resources.strStationeries;
        foreach (Stationery stat in Core.Application.Current.Stationeries)
        {
          mnuStationeries.DropDownItems.Add(CreateStationeryMenuItem(stat));
        }
        StationeryMenuItem.CheckCurrent(Application.Current.SelectedStationery, mnuStationeries);
      }
      catch
      {
      }
    }

    private void mnuExit_Click(object sender, EventArgs e)
    {
      ExitApplication(true);
    }

    /// <summary>
    /// A second request while the dialog is open only activates it. Apply counts like OK, so the
    /// menus are refreshed even if the dialog was then closed another way.
    /// </summary>
    private void mnuConfig_Click(object sender, EventArgs e)
    {
      if (configForm != null)
      {
        try
        {
          configForm.Activate();
        }
        catch
        {
        }
        return;
      }
      try
      {
        ClientConfigForm frm = new ClientConfigForm();
        configForm = frm;
        if (frm.ShowDialog() == DialogResult.OK || frm.applyPressed)
        {
          ShowStationeries();
          mnuAskForOptions.Checked = Core.Application.Current.Config.AskOptions;
          mnuEnableFileQueue.Checked = Core.Application.Current.Config.EnableFileQueue;
          StationeryMenuItem.CheckCurrent(frm.GetSelectedStationery(), mnuStationeries);
        }
      }
      finally
      {
        configForm = null;
      }
    }

    private void mnuAskForOptions_Click(object sender, EventArgs e)
    {
      Core.Application.Current.Config.AskOptions = !Core.Application.Current.Config.AskOptions;
      mnuAskForOptions.Checked = Core.Application.Current.Config.AskOptions;
    }


    /// <summary>
    /// A background thread runs DeleteTempFiles at once and then every 600000 ms (ten minutes),
    /// with no end. IsBackground lets the process exit without stopping it.
    /// </summary>
    private void PeriodicallyDeleteFiles()
    {
      int tick = 1000;               // 1 second in ms
      int minute = tick * 60;        // 60 seconds in a minute
      int tenMinutes = minute * 10;  // 10 minutes

      thDeleteTempFiles = new Thread(() =>
      {
        while (true)
        {
          DeleteTempFiles();
          Thread.Sleep(tenMinutes);
        }
      });

      thDeleteTempFiles.IsBackground = true;
      thDeleteTempFiles.Start();
      Thread.Sleep(10);
    }

    /// <summary>
    /// A missing folder or an error counts as not empty, so such a folder is not deleted.
    /// </summary>
    private static bool IsDirEmpty(string dir)
    {
      try
      {
        if (Directory.Exists(dir))
        {
          return Directory.GetFileSystemEntries(dir).Length == 0;
        }
        return false;
      }
      catch
      {
        return false;
      }
    }

    /// <summary>
    /// Prunes the per-user temp root that ReceiveFile writes into. PDFs at any depth last written
    /// before the cut-off are deleted, then empty tmp_* folders directly under the root are
    /// removed. Errors are swallowed per file, per folder and overall.
    /// </summary>
    private void DeleteTempFiles()
    {
      try
      {
        string folder = Path.GetTempPath();
        folder = Path.Combine(folder, Environment.UserName);
        Log.Information("DeleteTempFiles: " + folder);

        DateTime olderThan;

        if (Core.Application.Current.Config.DeleteTmpFilesOlder > 0)
        {
          // DeleteTmpFilesOlder counts days, so a value of 3 removes files written more than three
          // days ago. Zero or less falls back to one hour.
          olderThan = DateTime.Now.Subtract(new TimeSpan(Core.Application.Current.Config.DeleteTmpFilesOlder, 0, 0, 0));
        }
        else
        {
          olderThan = DateTime.Now.Subtract(new TimeSpan(0, 1, 0, 0));
        }

        Log.Information("DeleteTemoFiles older than: {0}", olderThan);

        if (FileName.SafeFolderExists(folder))
        {
          foreach (String file in Directory.GetFiles(folder, "*.pdf", SearchOption.AllDirectories))
          {
            try
            {
              FileInfo info = new FileInfo(file);
              if (info.LastWriteTime < olderThan)
              {
                Log.Information("Deleting temp file: {0}", file);
                FileName.SafeDeleteFile(file);
              }
            }
            catch
            {
            }
          }

          // Delete all empty tmp_xx folders
          foreach (String dir in Directory.GetDirectories(folder, "tmp_*"))
          {
            try
            {
              if (IsDirEmpty(dir))
              {
                // The delete is non-recursive, so a folder that gained entries since the check
                // throws and is skipped.
                Directory.Delete(dir, false);
              }
            }
            catch
            {
            }
          }

        }
      }
      catch
      {
      }
    }

    /// <summary>
    /// Runs a one-shot cleanup on a background thread so that startup does not wait for it.
    /// </summary>
    private void DeleteTempFilesAsync()
    {
      try
      {
        Thread th = new Thread(() => { DeleteTempFiles(); });
        th.IsBackground = true;
        th.Start();
        Thread.Sleep(10);
      }
      catch
      {
      }
    }

    protected override void OnClosed(EventArgs e)
    {
      base.OnClosed(e);
    }

    /// <summary>
    /// A 200 ms one-shot timer handles files already in the drop zone once the form's message loop
    /// is running; InitCapture then starts watching the capture folder.
    /// </summary>
    protected override void OnLoad(EventArgs e)
    {
      base.OnLoad(e);
      Timer tt = new Timer();
      tt.Interval = 200;
      tt.Tick += new EventHandler(timerDrop_Tick);
      tt.Start();

      InitCapture();
    }

    private void InitCapture()
    {
      // The capture folder is emptied at start, so PDFs left from an earlier run are discarded.
      string folder = Core.Application.Current.Port.CaptureFolder;
      FileName.SafeClearFolder(folder);

      Timer t = new Timer();
      t.Interval = 1000;
      // Each tick takes the first PDF only while no file is being processed and the port action is
      // not enabled.
      t.Tick += (b, d) =>
        {
          try
          {
            if (!IsProcessingStarted() && !Core.Application.Current.Port.IsActionEnabled)
            {
              var files = System.IO.Directory.GetFiles(folder, "*.pdf");
              if (files.Length > 0)
              {
                // Example with separator '~': "Doc~A~3" has two separators and gives 3 copies,
                // while "Doc~A" has only one and stays at 1.
                string bookmarkName = Path.GetFileNameWithoutExtension(files[0]);
                int index = bookmarkName.IndexOf(Core.Application.Current.Config.FileNameSepChar);
                int lastIndex = bookmarkName.LastIndexOf(Core.Application.Current.Config.FileNameSepChar);
                int numCopies = 1;
                // When the name contains two or more separators, the text after the last one is
                // the copy count. Values outside 0–255 fall back to 1, and so does a non-numeric
                // value.
                if (index < lastIndex)
                {
                  if (!int.TryParse(bookmarkName.Substring(lastIndex + 1), out numCopies) || numCopies < 0 || numCopies > 255)
                  {
                    numCopies = 1;
                  }
                }
                ReceiveFileUI(files[0], true, numCopies);
                // The file is deleted after ReceiveFileUI returns, so a leftover is not picked up
                // again on the next tick.
                FileName.SafeDeleteFile(files[0]);
              }
            }
          }
          catch
          {
          }
        };
      t.Start();
    }

    /// <summary>
    /// One-shot: the timer disposes itself, then each drop-zone file is moved into the temp
    /// directory and processed directly on the UI thread, bypassing the worker queue and its wait
    /// on isProcessing. The moved copy is deleted afterwards.
    /// </summary>
    private void timerDrop_Tick(object sender, EventArgs e)
    {
      Timer t = sender as Timer;
      t.Stop();
      t.Dispose();

      foreach (string file in Core.Application.Current.GetFilesFromDropZone())
      {
        // tempFolder ends up holding a file path: the directory of a fresh temp file name joined
        // with the dropped file's name.
        string tempFolder = System.IO.Path.GetDirectoryName(FileName.GetTempFile("pdf"));
        string fileName = System.IO.Path.GetFileName(file);
        tempFolder = System.IO.Path.Combine(tempFolder, fileName);
        FileName.SafeMoveFile(file, tempFolder);

        ProcessFile(tempFolder, false, false, 1);
        FileName.SafeDeleteFile(tempFolder);
      }
    }

    private void mnuInfo_Click(object sender, EventArgs e)
    {
      AboutFrm frm = new AboutFrm();
      frm.ShowDialog();
      Core.Application.ResetRefreshStationeries();
    }

    /// <summary>
    /// The click flips the check, and ShowDropZone or HideDropZone then sets it again along with
    /// the config.
    /// </summary>
    private void mnuShowDropZone_Click(object sender, EventArgs e)
    {
      mnuShowDropZone.Checked = !mnuShowDropZone.Checked;
      if (mnuShowDropZone.Checked)
      {
        ShowDropZone();
      }
      else
      {
        HideDropZone();
      }
    }

    private void mnuEnableFileQueue_Click(object sender, EventArgs e)
    {
      mnuEnableFileQueue.Checked = !mnuEnableFileQueue.Checked;
      Core.Application.Current.Config.EnableFileQueue = mnuEnableFileQueue.Checked;
    }

    /// <summary>
    /// Called for batch Queue sections; also persists the setting in the config.
    /// </summary>
    private void EnableFileQueue()
    {
      mnuEnableFileQueue.Checked = true;
      Core.Application.Current.Config.EnableFileQueue = true;
    }

    private void mnuShowFileQueue_Click(object sender, EventArgs e)
    {
      ShowFileQueue();
    }


    internal void StartUp()
    {
      this.Location = new System.Drawing.Point(-100, -100); // just to be safe, hide the main form off-screen.
      this.Size = new System.Drawing.Size(0, 0); // makes the window very small. Just don't want to make it a problem for anyone with multiple monitors).  
      this.StartPosition = System.Windows.Forms.FormStartPosition.Manual; // prevents the OS from positioning it automatically 
      this.ShowInTaskbar = false; // So people don't right click and close our application 
      this.WindowState = System.Windows.Forms.FormWindowState.Minimized; // So no window flashing (can't have invisible child windows without this).  
      this.Show(); // You can't see it. 
      this.Visible = false; // It has to be shown to initialize, and then we disable after initializing so we can't even see it for an instant. 
    }

    /// <summary>
    /// Processes with fromQueue and fromPort false and one copy, without waiting for a file already
    /// running, and swallows exceptions.
    /// </summary>
    internal void ProcessFile(string processFilePath)
    {
      try
      {
        ProcessFile(processFilePath, false, false, 1);
      }
      catch
      {
      }
    }

    /// <summary>
    /// Saves the config so the file is current, copies it to a chosen path and rewrites the copy so
    /// that folder values under the listed element names use environment-variable macros.
    /// </summary>
    private void mnuExportConfiguration_Click(object sender, EventArgs e)
    {
      try
      {
        string filter = "xml";
        Core.Application.Current.SaveConfig();
        string sourceFile = Core.Application.Current.GetConfigFilePath();
        string outputFilePath = FileFolderSelection.GetSaveFileName("renteBex.NET Client|*." + filter);
        if (string.IsNullOrEmpty(outputFilePath))
          return;

        string[] pathOrFolderAttributes = new string[] {
        "stationeryfolder", "logfolder", "filecapturefolder", "actionxmlfolder", "monitored-folder",
        "filepath", "folder", "profiles-folder", "appendfile", "insertfile", "file" };

        if (FileName.SafeCopyFile(sourceFile, outputFilePath, true))
        {
          try
          {
            XmlDocument doc = new XmlDocument();
            doc.Load(outputFilePath);

            //Folder path macro replace
            foreach (string pathOrFolderAttribute in pathOrFolderAttributes)
            {
              // GetElementsByTagName finds these elements at any depth. Prefixes are tested in
              // order AppData, all-users and then Documents, and the first match wins; Replace
              // swaps every occurrence, not only the prefix. A value starting with
              // Folders.GetAppDataFolder() followed by \X\logs becomes %appdata%\X\logs.
              foreach (XmlElement t in doc.DocumentElement.GetElementsByTagName(pathOrFolderAttribute))
              {
                string varAllUsersPath = Folders.GetCommonAppDataFolder().TrimEnd('\\');
                string varAppDataPathPath = Folders.GetAppDataFolder().TrimEnd('\\');
                string varHomePath = Folders.GetMyDocumentsFolder().TrimEnd('\\');

                // A Value attribute takes precedence; otherwise the element's text is rewritten.
                if (t.Attributes["Value"] != null)
                {
                  XmlAttribute att = t.Attributes["Value"];
                  if (att.Value.StartsWith(varAppDataPathPath))
                  {
                    att.Value = att.Value.Replace(varAppDataPathPath, "%appdata%");
                  }
                  else if (att.Value.StartsWith(varAllUsersPath))
                  {
                    att.Value = att.Value.Replace(varAllUsersPath, "%allusersprofile%");
                  }
                  else if (att.Value.StartsWith(varHomePath))
                  {
                    att.Value = att.Value.Replace(varHomePath, "%homepath%");
                  }
                }
                else
                {
                  if (t.InnerText.StartsWith(varAppDataPathPath))
                  {
                    t.InnerText = t.InnerText.Replace(varAppDataPathPath, "%appdata%");
                  }
                  else if (t.InnerText.StartsWith(varAllUsersPath))
                  {
                    t.InnerText = t.InnerText.Replace(varAllUsersPath, "%allusersprofile%");
                  }
                  else if (t.InnerText.StartsWith(varHomePath))
                  {
                    t.InnerText = t.InnerText.Replace(varHomePath, "%homepath%");
                  }
                }

              }
            }

            doc.Save(outputFilePath);

          }
          catch
          {

          }

          // The file's location is opened even when the rewrite failed and the plain copy remains.
          FileName.SafeOpenFileLocation(outputFilePath);

        }
      }
      catch
      {
      }
    }

    /// <summary>
    /// SaveServerConfig writes the full settings package and returns its path; on failure its
    /// reason is shown. The package is then copied to a location the user chooses.
    /// </summary>
    private void mnuExportAllConfiguration_Click(object sender, EventArgs e)
    {
      try
      {
        string filter = "ipccx";
        string errorReason = "";
        string outputFilePath = "";
        if (!Core.Application.Current.SaveServerConfig(out outputFilePath, filter, out errorReason))
        {
          AppMessageBox.DisplayError(Properties.Resources.strErrorSaveSettings + "\r\n" + errorReason);
          return;
        }

        string file = outputFilePath;

        string outFile = FileFolderSelection.GetSaveFileName("renteBex.NET Client|*." + filter);
        if (string.IsNullOrEmpty(outFile))
          return;

        if (FileName.SafeCopyFile(file, outFile, true))
        {
          FileName.SafeOpenFileLocation(outFile);
        }
      }
      catch
      {
      }
    }

    /// <summary>
    /// After the import the process restarts: a new instance is started with /restart and this one
    /// is killed. Kill skips normal shutdown, so the tray icon is hidden and disposed first.
    /// </summary>
    private void mnuImportAllConfiguration_Click(object sender, EventArgs e)
    {
      string file = FileFolderSelection.GetOpenFileName("renteBex.NET-Client|*.ipccx");
      if (string.IsNullOrEmpty(file))
        return;

      Core.Application.Current.ImportServerConfig(file);

      try
      {
        trayIcon.Nif.Visible = false;
        trayIcon.Dispose();
      }
      catch
      {
      }

      string path = Folders.GetCurrentProcessPath();

      Process.Start(path, "/restart");
      Process.GetCurrentProcess().Kill();

    }

    /// <summary>
    /// Polls the flags set through renteBexWebService once a second. The timer is stopped while
    /// handling and restarted in finally, so a slow handler never overlaps the next tick.
    /// </summary>
    private void timerRestart_Tick(object sender, EventArgs e)
    {
      try
      {
        this.timerRestart.Stop();

        try
        {
          // A settings file present at ImportSettingsPath triggers the same import and restart as
          // the menu command.
          string importSettingsPath = renteBexWebService.ImportSettingsPath;

          if (FileName.SafeFileExists(importSettingsPath))
          {
            Core.Application.Current.ImportServerConfig(importSettingsPath);

            try
            {
              trayIcon.Nif.Visible = false;
              trayIcon.Dispose();
            }
            catch
            {
            }

            string path = Folders.GetCurrentProcessPath();

            Process.Start(path, "/restart");
            Process.GetCurrentProcess().Kill();

            return;
          }

          // An exit request kills the process without saving the config.
          if (renteBexWebService.IsExiting)
          {
            try
            {
              trayIcon.Nif.Visible = false;
              trayIcon.Dispose();
            }
            catch
            {
            }
            Process.GetCurrentProcess().Kill();
          }

          string stationName = renteBexWebService.SelectedStationeryName;
          if (!string.IsNullOrEmpty(stationName))
          {
            // The name is cleared before selecting, so the request runs once. Returning defers the
            // remaining flags to the next tick, which still comes because the finally restarts the
            // timer.
            renteBexWebService.SelectedStationeryName = "";
            Core.Application.Current.SelectStationeryByName(stationName);
            return;
          }

          if (renteBexWebService.DoProcessQueue)
          {
            renteBexWebService.DoProcessQueue = false;
            ShowFileQueue();
          }

          if (renteBexWebService.UpdateUI)
          {
            renteBexWebService.UpdateUI = false;
            ShowStationeries();
            mnuAskForOptions.Checked = Core.Application.Current.Config.AskOptions;
            mnuEnableFileQueue.Checked = Core.Application.Current.Config.EnableFileQueue;
          }

          // Nullable flag where null means no request. A value is consumed and cleared, then
          // drives both the menu check and the drop-zone window.
          if (renteBexWebService.DoShowDropZone != null)
          {
            bool show = (bool)renteBexWebService.DoShowDropZone;
            renteBexWebService.DoShowDropZone = null;
            mnuShowDropZone.Checked = show;
            renteBexWebService.DropZoneDisplayed = show;
            if (mnuShowDropZone.Checked)
            {
              ShowDropZone();
            }
            else
            {
              HideDropZone();
            }
          }
        }
        finally
        {
          this.timerRestart.Start();
        }
      }
      catch
      {
      }
    }

    /// <summary>
    /// Disposes the designer container, which owns ctxTray and timerRestart.
    /// </summary>
    protected override void Dispose(bool disposing)
    {
      if (disposing && (components != null))
      {
        components.Dispose();
      }
      base.Dispose(disposing);
    }

    /// <summary>
    /// Builds the tray icon and its context menu, wires each menu item's Click handler and sets
    /// timerRestart to 1000 ms. Labels and layout come from the form's resources.
    /// </summary>
    private void InitializeComponent()
    {
      this.components = new System.ComponentModel.Container();
      System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(MainFormClient));
      this.mainStatusStrip = new System.Windows.Forms.StatusStrip();
      this.mainToolStrip = new System.Windows.Forms.ToolStrip();
      this.toolStripLabel1 = new System.Windows.Forms.ToolStripLabel();
      this.cmb = new System.Windows.Forms.ToolStripComboBox();
      this.trayIcon = new NETCommon.UI.TrayIcon();
      this.ctxTray = new System.Windows.Forms.ContextMenuStrip(this.components);
      this.mnuAskForOptions = new System.Windows.Forms.ToolStripMenuItem();
      this.aToolStripMenuItem3 = new System.Windows.Forms.ToolStripSeparator();
      this.mnuShowDropZone = new System.Windows.Forms.ToolStripMenuItem();
      this.mnuEnableFileQueue = new System.Windows.Forms.ToolStripMenuItem();
      this.mnuShowFileQueue = new System.Windows.Forms.ToolStripMenuItem();
      this.aToolStripMenuItem1 = new System.Windows.Forms.ToolStripSeparator();
      this.mnuStationeries = new System.Windows.Forms.ToolStripMenuItem();
      this.aToolStripMenuItem = new System.Windows.Forms.ToolStripSeparator();
      this.mnuConfig = new System.Windows.Forms.ToolStripMenuItem();
      this.mnuExportConfiguration = new System.Windows.Forms.ToolStripMenuItem();
      this.aToolStripMenuItem4 = new System.Windows.Forms.ToolStripSeparator();
      this.mnuExportAllConfiguration = new System.Windows.Forms.ToolStripMenuItem();
      this.mnuImportAllConfiguration = new System.Windows.Forms.ToolStripMenuItem();
      this.toolStripSeparator2 = new System.Windows.Forms.ToolStripSeparator();
      this.mnuInfo = new System.Windows.Forms.ToolStripMenuItem();
      this.aToolStripMenuItem2 = new System.Windows.Forms.ToolStripSeparator();
      this.mnuExit = new System.Windows.Forms.ToolStripMenuItem();
      this.timerRestart = new System.Windows.Forms.Timer(this.components);
      this.mainToolStrip.SuspendLayout();
      this.ctxTray.SuspendLayout();
      this.SuspendLayout();
      // 
      // mainStatusStrip
      // 
      resources.ApplyResources(this.mainStatusStrip, "mainStatusStrip");
      this.mainStatusStrip.Name = "mainStatusStrip";
      // 
      // mainToolStrip
      // 
      resources.ApplyResources(this.mainToolStrip, "mainToolStrip");
      this.mainToolStrip.GripStyle = System.Windows.Forms.ToolStripGripStyle.Hidden;
      this.mainToolStrip.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.toolStripLabel1,
            this.cmb});
      this.mainToolStrip.Name = "mainToolStrip";
      // 
      // toolStripLabel1
      // 
      resources.ApplyResources(this.toolStripLabel1, "toolStripLabel1");
      this.toolStripLabel1.Name = "toolStripLabel1";
      // 
      // cmb
      // 
      resources.ApplyResources(this.cmb, "cmb");
      this.cmb.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
      this.cmb.Name = "cmb";
      // 
      // trayIcon
      // 
      this.trayIcon.ContextMenuStrip = this.ctxTray;
      this.trayIcon.Form = null;
      this.trayIcon.Icon = ((System.Drawing.Icon)(resources.GetObject("trayIcon.Icon")));
      this.trayIcon.Text = "";
      // 
      // ctxTray
      // 
      resources.ApplyResources(this.ctxTray, "ctxTray");
      this.ctxTray.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.mnuAskForOptions,
            this.aToolStripMenuItem3,
            this.mnuShowDropZone,
            this.mnuEnableFileQueue,
            this.mnuShowFileQueue,
            this.aToolStripMenuItem1,
            this.mnuStationeries,
            this.aToolStripMenuItem,
            this.mnuConfig,
            this.mnuExportConfiguration,
            this.aToolStripMenuItem4,
            this.mnuExportAllConfiguration,
            this.mnuImportAllConfiguration,
            this.toolStripSeparator2,
            this.mnuInfo,
            this.aToolStripMenuItem2,
            this.mnuExit});
      this.ctxTray.Name = "ctxTray";
      // 
      // mnuAskForOptions
      // 
      resources.ApplyResources(this.mnuAskForOptions, "mnuAskForOptions");
      this.mnuAskForOptions.Image = Properties.Resources.check;
      this.mnuAskForOptions.Name = "mnuAskForOptions";
      this.mnuAskForOptions.Click += new System.EventHandler(this.mnuAskForOptions_Click);
      // 
      // aToolStripMenuItem3
      // 
      resources.ApplyResources(this.aToolStripMenuItem3, "aToolStripMenuItem3");
      this.aToolStripMenuItem3.Name = "aToolStripMenuItem3";
      // 
      // mnuShowDropZone
      // 
      resources.ApplyResources(this.mnuShowDropZone, "mnuShowDropZone");
      this.mnuShowDropZone.Image = Properties.Resources.front;
      this.mnuShowDropZone.Name = "mnuShowDropZone";
      this.mnuShowDropZone.Click += new System.EventHandler(this.mnuShowDropZone_Click);
      // 
      // mnuEnableFileQueue
      // 
      resources.ApplyResources(this.mnuEnableFileQueue, "mnuEnableFileQueue");
      this.mnuEnableFileQueue.Image = Properties.Resources.document_pinned_checked;
      this.mnuEnableFileQueue.Name = "mnuEnableFileQueue";
      this.mnuEnableFileQueue.Click += new System.EventHandler(this.mnuEnableFileQueue_Click);
      // 
      // mnuShowFileQueue
      // 
      resources.ApplyResources(this.mnuShowFileQueue, "mnuShowFileQueue");
      this.mnuShowFileQueue.Image = Properties.Resources.document_pinned;
      this.mnuShowFileQueue.Name = "mnuShowFileQueue";
      this.mnuShowFileQueue.Click += new System.EventHandler(this.mnuShowFileQueue_Click);
      // 
      // aToolStripMenuItem1
      // 
      resources.ApplyResources(this.aToolStripMenuItem1, "aToolStripMenuItem1");
      this.aToolStripMenuItem1.Name = "aToolStripMenuItem1";
      // 
      // mnuStationeries
      // 
      resources.ApplyResources(this.mnuStationeries, "mnuStationeries");
      this.mnuStationeries.Image = Properties.Resources.rentebex_client_16;
      this.mnuStationeries.Name = "mnuStationeries";
      // 
      // aToolStripMenuItem
      // 
      resources.ApplyResources(this.aToolStripMenuItem, "aToolStripMenuItem");
      this.aToolStripMenuItem.Name = "aToolStripMenuItem";
      // 
      // mnuConfig
      // 
      resources.ApplyResources(this.mnuConfig, "mnuConfig");
      this.mnuConfig.Image = Properties.Resources.gearwheels;
      this.mnuConfig.Name = "mnuConfig";
      this.mnuConfig.Click += new System.EventHandler(this.mnuConfig_Click);
      // 
      // mnuExportConfiguration
      // 
      resources.ApplyResources(this.mnuExportConfiguration, "mnuExportConfiguration");
      this.mnuExportConfiguration.Image = Properties.Resources.gearwheels_export;
      this.mnuExportConfiguration.Name = "mnuExportConfiguration";
      this.mnuExportConfiguration.Click += new System.EventHandler(this.mnuExportConfiguration_Click);
      // 
      // aToolStripMenuItem4
      // 
      resources.ApplyResources(this.aToolStripMenuItem4, "aToolStripMenuItem4");
      this.aToolStripMenuItem4.Name = "aToolStripMenuItem4";
      // 
      // mnuExportAllConfiguration
      // 
      resources.ApplyResources(this.mnuExportAllConfiguration, "mnuExportAllConfiguration");
      this.mnuExportAllConfiguration.Image = Properties.Resources.export_settings_16;
      this.mnuExportAllConfiguration.Name = "mnuExportAllConfiguration";
      this.mnuExportAllConfiguration.Click += new System.EventHandler(this.mnuExportAllConfiguration_Click);
      // 
      // mnuImportAllConfiguration
      // 
      resources.ApplyResources(this.mnuImportAllConfiguration, "mnuImportAllConfiguration");
      this.mnuImportAllConfiguration.Image = Properties.Resources.import_settings_16;
      this.mnuImportAllConfiguration.Name = "mnuImportAllConfiguration";
      this.mnuImportAllConfiguration.Click += new System.EventHandler(this.mnuImportAllConfiguration_Click);
      // 
      // toolStripSeparator2
      // 
      resources.ApplyResources(this.toolStripSeparator2, "toolStripSeparator2");
      this.toolStripSeparator2.Name = "toolStripSeparator2";
      // 
      // mnuInfo
      // 
      resources.ApplyResources(this.mnuInfo, "mnuInfo");
      this.mnuInfo.Image = Properties.Resources.about;
      this.mnuInfo.Name = "mnuInfo";
      this.mnuInfo.Click += new System.EventHandler(this.mnuInfo_Click);
      // 
      // aToolStripMenuItem2
      // 
      resources.ApplyResources(this.aToolStripMenuItem2, "aToolStripMenuItem2");
      this.aToolStripMenuItem2.Name = "aToolStripMenuItem2";
      // 
      // mnuExit
      // 
      resources.ApplyResources(this.mnuExit, "mnuExit");
      this.mnuExit.Image = Properties.Resources.close;
      this.mnuExit.Name = "mnuExit";
      this.mnuExit.Click += new System.EventHandler(this.mnuExit_Click);
      // 
      // timerRestart
      // 
      this.timerRestart.Interval = 1000;
      this.timerRestart.Tick += new System.EventHandler(this.timerRestart_Tick);
      // 
      // MainFormClient
      // 
      resources.ApplyResources(this, "$this");
      this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
      this.Controls.Add(this.mainToolStrip);
      this.Controls.Add(this.mainStatusStrip);
      this.Name = "MainFormClient";
      this.mainToolStrip.ResumeLayout(false);
      this.mainToolStrip.PerformLayout();
      this.ctxTray.ResumeLayout(false);
      this.ResumeLayout(false);
      this.PerformLayout();
    }
  }
}
