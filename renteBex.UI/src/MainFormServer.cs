/*
 * Main server window: it lists the configured folders in a grid and starts or stops batch
 * processing, either in-process or through SvcController when Program.IsService is set.
 * EnableButtons recomputes the toolbar and status bar from the processor or service state on every
 * Application.Idle and after start or stop. EnabledChanged handlers copy each toolbar button's
 * state onto the matching context-menu items. In-process, batch processor events go into a queue
 * from the event handler, and a background thread drains it, invoking onto the UI thread to update
 * the current-file label. Closing asks for confirmation, then stops processing on a pool thread
 * and exits the application.
 */
using System;
using System.Threading;
using System.ComponentModel;
using System.Diagnostics;
using System.Windows.Forms;

namespace renteBex.UI
{
    public partial class MainFormServer : Form
    {
        /// <summary>
        /// Shared between BatchProcessor_BatchProcessorEvent (producer) and the
        /// ProcessBatchProcessorEvents thread (consumer); a null from Dequeue is read as an empty
        /// queue.
        /// </summary>
        NETCommon.ThreadSafeQueue<renteBex.Core.BatchProcessorEventArgs> events = new NETCommon.ThreadSafeQueue<renteBex.Core.BatchProcessorEventArgs>();
        SvcController svc = null;
        /// <summary>
        /// Set in ProcessLoad's finally block, so it becomes true even if loading throws;
        /// ctxAppExit_Click uses it to choose between Close and a direct ScheduleExit.
        /// </summary>
        bool wasLoaded = false;
        /// <summary>
        /// Set once the user confirms exit, so a later OnClosing call goes straight to the base
        /// class without asking again.
        /// </summary>
        bool exitConfirmed = false;
        public MainFormServer()
        {
            InitializeComponent();

            gridFolders.Init(renteBex.Core.Application.Current.Folders);

            // These mirror handlers mean EnableButtons only has to set the toolbar buttons; the
            // edit button's state also drives the Open item, so Open needs the same single
            // selection as Edit.
            btnStart.EnabledChanged += (b, d) => {
                ctxAppStart.Enabled=btnStart.Enabled;
            };
            btnStop.EnabledChanged += (b, d) =>
            {
                ctxAppStop.Enabled = btnStop.Enabled;
            };
            btnAddFolder.EnabledChanged += (b, d) =>
            {
                ctxFoldersAdd.Enabled = btnAddFolder.Enabled;
            };
            btnEditFolder.EnabledChanged += (b, d) =>
            {
                ctxFoldersEdit.Enabled = btnEditFolder.Enabled;
                ctxFoldersOpen.Enabled = btnEditFolder.Enabled;
            };
            btnRemoveFolder.EnabledChanged += (b, d) =>
            {
                ctxFolderRemove.Enabled = btnRemoveFolder.Enabled;
            };
            labelCurrentFile.Text = "";

            // svc must exist before EnableButtons runs, because in service mode the status and
            // queue queries go through it.
            svc = new SvcController(this);
            try
            {
                // Any failure while querying state is swallowed, so the form still constructs; the
                // Idle handler retries later.
                EnableButtons();
            }
            catch
            {

            }
        }

        /// <summary>
        /// Does nothing when the tray icon has no Nif; otherwise shows the text with a fixed title
        /// and a 500 ms timeout.
        /// </summary>
        public void ShowBallon(String text, ToolTipIcon icon)
        {
            if (trayIcon1.Nif!=null)
            {
                trayIcon1.Nif.BalloonTipText = text;
                trayIcon1.Nif.BalloonTipTitle = "renteBex.NET-Server";
                trayIcon1.Nif.BalloonTipIcon = icon;
                trayIcon1.Nif.ShowBalloonTip(500);
            }
        }

        #region events
        //Events----------------------------------------------------------------
        protected override void OnLoad(EventArgs e)
        {
            base.OnLoad(e);
            ProcessLoad();
        }
        private void ProcessLoad()
        {

            try
            {
                // Re-running EnableButtons whenever the message loop goes idle keeps button state
                // in step with the processor or service without explicit notifications.
                Application.Idle += Application_Idle;
                //notify main application
                if (!Program.IsService)
                {
                    renteBex.Core.Application.Current.BatchProcessor.BatchProcessorEvent += BatchProcessor_BatchProcessorEvent;
                    // Background thread, so it does not keep the process alive after the message
                    // loop ends.
                    var t = new System.Threading.Thread(ProcessBatchProcessorEvents);
                    t.IsBackground = true;
                    t.Start();
                }

                // Auto-start applies only in-process and only with at least one folder;
                // btnStart_Click ignores its arguments, so nulls are passed.
                if (renteBex.Core.Application.Current.Config.AutoStartProcessing && !Program.IsService)
                {
                    if (renteBex.Core.Application.Current.Folders.Count > 0)
                    {
                        btnStart_Click(null, null);
                    }
                }

            }
            finally
            {
                wasLoaded = true;
            }
        }

        /// <summary>
        /// Runs on the UI thread via Invoke from GetHandle; any failure reading Handle yields a
        /// zero handle.
        /// </summary>
        private IntPtr GetHandleFunction()
        {
            try
            {
                return this.Handle;
            }
            catch
            {
                return new IntPtr(0);
            }
        }

        /// <summary>
        /// Returns IntPtr.Zero on any failure; the event loop treats zero as "form unusable" and
        /// drops the event it just dequeued.
        /// </summary>
        IntPtr GetHandle()
        {
            try
            {
                if (this.InvokeRequired)
                {
                    GetHandleDelegate m = new GetHandleDelegate(GetHandleFunction);
                    return (IntPtr)this.Invoke(m);
                }
                else
                {
                    return this.Handle;
                }
            }
            catch
            {
                return new IntPtr(0);
            }
        }
        private delegate void ProcessBatchProcessorEventsDelegate(renteBex.Core.BatchProcessorEventArgs e);
        public delegate void EnableButtonsDelegate();
        private delegate IntPtr GetHandleDelegate();
        /// <summary>
        /// Runs on the UI thread: BeginFileProcess shows the formatted file path, EndFileProcess
        /// clears it, and every other event type is ignored.
        /// </summary>
        void ProcessBatchProcessorEventsFunction(renteBex.Core.BatchProcessorEventArgs e)
        {
            switch (e.Type)
            {
                case renteBex.Core.BatchProcessorEventType.BeginFileProcess:
                    labelCurrentFile.Text = string.Format(global::renteBex.UI.Properties.Resources.strFmtCurrentFile, e.FilePath);
                    break;
                case renteBex.Core.BatchProcessorEventType.EndFileProcess:
                    labelCurrentFile.Text = "";
                    break;
            }
        }
        /// <summary>
        /// Polls every 100 ms while the queue is empty. Invoke is synchronous, so the thread waits
        /// for each label update before taking the next event. ThreadAbortException ends the loop;
        /// every other exception is swallowed and polling continues.
        /// </summary>
        void ProcessBatchProcessorEvents()
        {
            for (;;)
            {
                try
                {
                    var e = events.Dequeue();
                    if (e == null)
                    {
                        System.Threading.Thread.Sleep(100);
                        continue;
                    }            
                    if (GetHandle() == IntPtr.Zero)
                    {
                        continue;
                    }
                
                    #region read it
                    ProcessBatchProcessorEventsDelegate m = new ProcessBatchProcessorEventsDelegate(ProcessBatchProcessorEventsFunction);
                    this.Invoke(m, e);
                    #endregion
                }
                catch (ThreadAbortException)
                {
                    return;
                }
                catch
                {
                }
            }
        }
        private void BatchProcessor_BatchProcessorEvent(object sender, renteBex.Core.BatchProcessorEventArgs e)
        {
            events.Enqueue(e,true);
        }
        void Application_Idle(object sender, EventArgs e)
        {
            try
            {
                EnableButtons();
            }
            catch
            {

            }
        }

        #endregion
        // Methods----------------------------------------------------------------
                
        bool GetIsStarted()
        {
            // In service mode asks the controller, otherwise reads the in-process flag; any
            // exception reads as "not started", which lets EnableButtons enable Start.
            try
            {
                if (Program.IsService)
                {
                    return (svc.GetStatus()==SvcStatus.Started);
                }
                else
                {
                    return renteBex.Core.Application.Current.BatchProcessor.IsStarted;
                }
            }
            catch
            {
                return false;
            }
        }
        /// <summary>
        /// Returns 0 in service mode; EnableButtons then replaces the value through GetServiceInfo.
        /// </summary>
        int GetTotalFilesInQueue()
        {
            try
            {
                if (Program.IsService)
                {
                    return 0;
                }
                else
                {
                    return renteBex.Core.Application.Current.BatchProcessor.GetTotalFilesInQueue();
                }
            }
            catch
            {
                return 0;
            }
        }

        int GetErrorsCount()
        {
            try
            {
                if (Program.IsService)
                {
                    return 0;
                }
                else
                {
                    return renteBex.Core.Application.Current.BatchProcessor.ErrorCount;
                }
            }
            catch
            {
                return 0;
            }
        }
        /// <summary>
        /// Both outputs start at zero and are filled only when the service reports Started. If the
        /// errors call fails after the file count succeeded, totalFiles keeps its value and errors
        /// stays 0.
        /// </summary>
        private void GetServiceInfo(out int totalFiles, out int errors)
        {
            totalFiles = errors = 0;
            try
            {
                if (svc.GetStatus() == SvcStatus.Started)
                {
                    var c = renteBex.Core.Application.Current.GetRemotingClient();
                    totalFiles = c.GetTotalFilesInQueue();
                    errors = c.GetErrorsCount();
                }
            }
            catch
            {
            }
        }

        /// <summary>
        /// Shows the form, then minimizes it on the first 100 ms tick; the timer stops and disposes
        /// itself in that tick, so it fires only once.
        /// </summary>
        public void FirstStart()
        {
            this.Show();
            var ss = new System.Windows.Forms.Timer() {Interval = 100 };
            ss.Tick += (sender,e) => {
                (sender as System.Windows.Forms.Timer).Stop(); //stop it first            
                (sender as System.Windows.Forms.Timer).Dispose();
                WindowState = FormWindowState.Minimized;
            };
            ss.Start();
        }
        /// <summary>
        /// Must run on the UI thread; off-thread callers go through CallEnableButtons. Example:
        /// stopped, 2 folders, one row selected gives Start, Add, Edit and Remove enabled and Stop
        /// disabled; once started, Stop is enabled, Start, Add, Edit and Remove are disabled, and
        /// errors show in the status bar.
        /// </summary>
        internal void EnableButtons()
        {
            var isSvc = Program.IsService;
            var isStarted = GetIsStarted();
            var totalQueueFiles=GetTotalFilesInQueue();
            var errors = GetErrorsCount();
            if (isSvc)
            {
                GetServiceInfo(out totalQueueFiles, out errors);
            }            

            bool isFolders= renteBex.Core.Application.Current.Folders.Count > 0;
            
            btnStart.Enabled = !isStarted & isFolders;
            btnStop.Enabled = isStarted;
            btnAddFolder.Enabled = !isStarted;
            // Edit and remove need exactly one selected row; zero or several rows disable both.
            btnRemoveFolder.Enabled = !isStarted && (gridFolders.GetSelectedCount() == 1);
            btnEditFolder.Enabled = !isStarted && (gridFolders.GetSelectedCount() == 1);            
            labelFolders.Text = string.Format(global::renteBex.UI.Properties.Resources.strFmtFolders, renteBex.Core.Application.Current.Folders.Count);
            labelTotalFiles.Text = string.Format(global::renteBex.UI.Properties.Resources.strFmtFiles, totalQueueFiles);
            // While stopped, the current-file and error labels are blanked; the error count
            // appears only while running.
            if (!isStarted)
            {
                labelCurrentFile.Text = "";
            }
            if (!isStarted)
            {
                labelErrors.Text  = "";
            }
            else
            {
                labelErrors.Text = global::renteBex.UI.Properties.Resources.strErrors + ": " + errors.ToString();
            }
            if (!isStarted) { labelCurrentFile.Text = ""; }
            mnuClearLog.Enabled = !isStarted;
            
            // Settings are locked only while the service is running; a running in-process
            // processor still allows them.
            if (isSvc & isStarted)
            {
                btnSettings.Enabled = false;
            }
            else
            {
                btnSettings.Enabled = true;
            }
        }
        #region toolbar

        private void btnAddFolder_Click(object sender, EventArgs e)
        {
            // A null folder is passed to FolderForm; the configuration is saved only when the
            // dialog returns OK.
            renteBex.Core.renteBexFolder f = null;
            FolderForm frm = new FolderForm(f);
            if (frm.ShowDialog()!=DialogResult.OK)
            {
                return;
            }
            
            renteBex.Core.Application.Current.SaveConfig();
        }
        private void gridFolders_CellDoubleClick(object sender, DataGridViewCellEventArgs e)
        {
            // Double-click is ignored while running; ProcessEditFolder checks the in-process
            // BatchProcessor again, not the service status.
            if (GetIsStarted()) return;
            ProcessEditFolder();
        }
        private void ProcessEditFolder()
        {
            if (renteBex.Core.Application.Current.BatchProcessor.IsStarted)
            {
                return;
            }
            var f = gridFolders.GetSelectedObject() as renteBex.Core.renteBexFolder;
            if (f == null) return;
            FolderForm frm = new FolderForm(f);
            if (frm.ShowDialog() != DialogResult.OK)
            {
                return;
            }

            // The edited row is redrawn from the changed object before the configuration is
            // written.
            gridFolders.RefreshCurrentItem(f);
            renteBex.Core.Application.Current.SaveConfig();
        }
        private void btnEditFolder_Click(object sender, EventArgs e)
        {
            ProcessEditFolder();
        }

        private void gridFolders_SelectionChanged(object sender, EventArgs e)
        {
            
        }
        private void btnRemoveFolder_Click(object sender, EventArgs e)
        {
            ProcessRemoveFolder();
        }
        private void ProcessRemoveFolder()
        {
            var f = gridFolders.GetSelectedObject() as renteBex.Core.renteBexFolder;
            if (f == null) return;
            // Nothing is removed unless the user answers Yes; the current grid row is then removed
            // and the configuration saved.
            if (NETCommon.UI.Utils.AppMessageBox.AskYesNo(global::renteBex.UI.Properties.Resources.strAskRemoveFolder)!=DialogResult.Yes)
            {
                return;
            }

            gridFolders.RemoveCurrent();
            renteBex.Core.Application.Current.SaveConfig();
        }

        private void btnStart_Click(object sender, EventArgs e)
        {
            // Start is refused with no folders; the configuration is saved before either start
            // path.
            if (renteBex.Core.Application.Current.Folders.Count==0)
            {
                return;
            }
            renteBex.Core.Application.Current.SaveConfig();
            if (Program.IsService)
            {
                this.svc.Start();
            }
            else
            {
                renteBex.Core.Application.Current.BatchProcessor.Start();                       
                
                // In-process, the buttons are refreshed at once; in service mode the next Idle
                // pass picks up the new status.
                CallEnableButtons();
            }
        }

        private void btnStop_Click(object sender, EventArgs e)
        {
            renteBex.Core.Application.Current.SaveConfig();
            if (Program.IsService)
            {
                //service
                svc.Stop();
            }
            else
            {
                // Stopping runs on a pool thread so the UI stays responsive; CallEnableButtons
                // then marshals the refresh back to the UI thread.
                ThreadPool.QueueUserWorkItem((data) =>
                {
                    renteBex.Core.Application.Current.BatchProcessor.Stop(5);
                    CallEnableButtons();
                });
            }
        }
        /// <summary>
        /// Invokes EnableButtons synchronously on the UI thread when called from another thread, or
        /// directly otherwise; any exception is swallowed.
        /// </summary>
        public void CallEnableButtons()
        {
            
            try
            {
                EnableButtonsDelegate me = new EnableButtonsDelegate(EnableButtons);
                if (this.InvokeRequired ) this.Invoke(me); else me.Invoke();
            }
            catch
            {
            }
            
        }
        /// <summary>
        /// On a pool thread, stops the in-process processor (skipped in service mode) and only then
        /// calls Application.Exit.
        /// </summary>
        private void ScheduleExit()
        {
            //stop processor first --> it could be very slow
            ThreadPool.QueueUserWorkItem((data) =>
            {
                if (Program.IsService)
                {
                    //nothing
                }
                else
                {
                    renteBex.Core.Application.Current.BatchProcessor.Stop(5);
                }
                global::System.Windows.Forms.Application.Exit();
            });
        }

        protected override void OnClosing(CancelEventArgs e)
        {
            // Mono's Application.Exit calls OnClosing again: once confirmed, that close goes through.
            if (exitConfirmed) { base.OnClosing(e); return; }
            // On Yes: saves config (errors ignored), schedules the exit, cancels this close and
            // disposes the tray icon; the application then ends through Application.Exit. On No:
            // the close is cancelled and the form stays.
            if (NETCommon.UI.Utils.AppMessageBox.AskYesNo(global::renteBex.UI.Properties.Resources.strAskCloseServer) == DialogResult.Yes)
            {
                exitConfirmed = true;
                try
                {
                    renteBex.Core.Application.Current.SaveConfig();
                }
                catch
                {
                }
                ScheduleExit();

                // Cancelled because the actual exit happens later, after the processor has
                // stopped.
                e.Cancel = true;

                trayIcon1.Dispose();
            }
            else
            {
                e.Cancel = true;
                base.OnClosing(e);
            }
        }



        #endregion
        private void ctxAppStart_Click(object sender, EventArgs e)
        {
            btnStart.PerformClick();
        }

        private void ctxAppStop_Click(object sender, EventArgs e)
        {
            btnStop.PerformClick();
        }

        private void ctxAppExit_Click(object sender, EventArgs e)
        {
            // Before loading finished, Close and its confirmation are bypassed and the exit is
            // scheduled directly.
            if (wasLoaded)
            {
                this.Close();
            }
            else
            {
                ScheduleExit();
                trayIcon1.Dispose();
            }
        }

        
        private void ctxFoldersAdd_Click(object sender, EventArgs e)
        {
            btnAddFolder.PerformClick();
        }

        private void ctxFoldersEdit_Click(object sender, EventArgs e)
        {
            btnEditFolder.PerformClick();
        }

        private void ctxFolderRemove_Click(object sender, EventArgs e)
        {
            btnRemoveFolder.PerformClick();
        }

        private void ctxFoldersOpen_Click(object sender, EventArgs e)
        {
            var f = gridFolders.GetSelectedObject() as renteBex.Core.renteBexFolder;
            if (f == null) return;
            try
            {
                // Starts the shell on the folder path; the returned Process is disposed at once
                // and any failure is ignored.
                using (var p=Process.Start(f.FolderPath))
                { 
                }
            }
            catch
            {

            }
        }

        private void btnSettings_Click(object sender, EventArgs e)
        {
            // The configuration is saved whatever result the dialog returns.
            renteBex.Core.UI.GeneralSettingsForm frm = new Core.UI.GeneralSettingsForm(Program.IsService);
            frm.ShowDialog();
            renteBex.Core.Application.Current.SaveConfig();
        }

        private void mnuViewLog_Click(object sender, EventArgs e)
        {
            try
            {
                // Any failure opening the log file is ignored.
                NETCommon.Shell.FileName.SafeLaunchFile(global::Log.LogFilePath);
            }
            catch (Exception)
            {
                            }
        }

        private void mnuClearLog_Click(object sender, EventArgs e)
        {
            if (NETCommon.UI.Utils.AppMessageBox.AskYesNo(global::renteBex.UI.Properties.Resources.strAskClearLog) != DialogResult.Yes)
            {
                return;
            }
            Log.Clear();
        }

        private void mnuConfig_Click(object sender, EventArgs e)
        {
            trayIcon1.ProcessClick();
        }

        private void mnuInfo_Click(object sender, EventArgs e)
        {
            // Same settings form with ShowInfo set and centered on screen; the configuration is
            // saved afterwards as well.
            renteBex.Core.UI.GeneralSettingsForm frm = new Core.UI.GeneralSettingsForm(Program.IsService);
            frm.ShowInfo = true;
            frm.StartPosition = FormStartPosition.CenterScreen;
            frm.ShowDialog();
            renteBex.Core.Application.Current.SaveConfig();
        }
    }
}
