/*
 * Lets the user edit the shared queue of PDF files that Core.Application.Current.Q holds, through
 * a grid bound to that queue. A toolbar and a mirrored context menu act on the grid. Delete,
 * Insert and F2 are caught by an application-wide message filter. PDFs can also be dropped onto
 * the grid. Each edit that changes the queue saves it. Process merges the queue into one file,
 * hands it to the main client window and closes this form. The window's bounds are kept in the
 * config so it reopens in the same place, and the filter is registered on load and removed on
 * close.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using renteBex.UI.Properties;
using System.Runtime.InteropServices;

using renteBex.Core;
using NETCommon.Shell;
using NETCommon.UI.Utils;
using Util = NETCommon.UI.Utils;

namespace renteBex.UI
{
    /// <summary>
    /// Implements IMessageFilter so PreFilterMessage sees keyboard messages before any control
    /// does; the form adds and removes itself as a filter in OnLoad and OnClosed.
    /// </summary>
    public class QueueForm : System.Windows.Forms.Form, IMessageFilter
    {
        /// <summary>
        /// Win32 message identifiers compared with Message.Msg in PreFilterMessage.
        /// </summary>
        const int WM_KEYDOWN = 0x0100;
        const int WM_KEYUP = 0x0101;
        const int WM_LBUTTONDOWN = 0x0201;

        /// <summary>
        /// Bound to Q in the constructor; its selection drives which buttons EnableButtons turns
        /// on.
        /// </summary>
        NETCommon.DataAccessLayer.BasicDbGrid gridFiles;
        private System.Windows.Forms.StatusStrip statusStrip;
        private System.Windows.Forms.ToolStripStatusLabel labelNrFilesLabel;
        private System.Windows.Forms.ToolStripStatusLabel labelNrFiles;
        private System.Windows.Forms.ToolStrip toolStrip;
        private System.Windows.Forms.ToolStripButton btnInsert;
        private System.Windows.Forms.ToolStripButton btnDelete;
        private System.Windows.Forms.ToolStripSeparator toolStripSeparator2;
        private System.Windows.Forms.ToolStripSeparator toolStripSeparator1;
        private System.Windows.Forms.ToolStripButton btnProcess;
        private System.Windows.Forms.ToolStripButton btnMoveDown;
        private System.Windows.Forms.ToolStripButton btnMoveUp;
        private System.Windows.Forms.ToolStripSeparator toolStripSeparator3;
        private System.Windows.Forms.ToolStripButton btnView;
        private System.Windows.Forms.ContextMenuStrip ctxGrid;
        private System.Windows.Forms.ToolStripMenuItem mnuInsert;
        private System.Windows.Forms.ToolStripMenuItem mnuRemove;
        private System.Windows.Forms.ToolStripMenuItem mnuRemoveAll;
        private System.Windows.Forms.ToolStripSeparator aToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem mnuMoveUp;
        private System.Windows.Forms.ToolStripMenuItem mnuMoveDown;
        private System.Windows.Forms.ToolStripSeparator aToolStripMenuItem1;
        private System.Windows.Forms.ToolStripMenuItem mnuView;
        private System.Windows.Forms.ToolStripSeparator aToolStripMenuItem2;
        private System.Windows.Forms.ToolStripMenuItem mnuProcessQueue;
        private System.Windows.Forms.ToolStripMenuItem mnuRename;
        private System.Windows.Forms.ToolStripSeparator aToolStripMenuItem3;
        private System.Windows.Forms.ToolStripSeparator toolStripSeparator4;
        private System.Windows.Forms.ToolStripMenuItem mnuSortByFileDate;

        /// <summary>
        /// Owns ctxGrid, which is created with this container, and is disposed in Dispose.
        /// </summary>
        private System.ComponentModel.IContainer components = null;

        #region Windows API calls

        /// <summary>
        /// Used once by timer_Tick to bring the window to the front.
        /// </summary>
        [DllImport("user32.dll")]
        static extern int SetForegroundWindow(IntPtr hWnd);

        /// <summary>
        /// Used by timer_Tick and by tsi_MouseEnter to make this window the active one.
        /// </summary>
        [DllImport("user32.dll")]
        static extern int SetActiveWindow(IntPtr hWnd);

        #endregion

        #region Private Members

        /// <summary>
        /// Watches gridFiles for dropped files with the pdf extension and raises Drop with their
        /// paths.
        /// </summary>
        NETCommon.DragDropHandler handler = null;

        #endregion

        #region Public methods, properties, events

        /// <summary>
        /// Receives the merged file in btnProcess_Click; it is set only after the grid, drop
        /// handler and buttons are wired.
        /// </summary>
        public MainFormClient frmClient;

        /// <summary>
        /// The same queue object as Core.Application.Current.Q, read once here; every import, move,
        /// removal and save in this form goes through it.
        /// </summary>
        public FileQueue Q { get; private set; }

        /// <summary>
        /// Form used to manipulate queued files.
        /// </summary>
        public QueueForm(MainFormClient frmClient)
        {
            // Must run first, because gridFiles, the buttons and the menu items used below are
            // created there.
            InitializeComponent();

            //Initialize
            this.Q = renteBex.Core.Application.Current.Q;

            //Bind grid to Q
            gridFiles.Init(this.Q);

            //Make grid editable for a few columns
            gridFiles.ReadOnly = false;
            // The grid as a whole is made editable, then every column except DisplayName is locked
            // again, so only the display name can be renamed in place.
            foreach (DataGridViewColumn c in gridFiles.Columns)
            {
                // The name must match the column created by Init; if no column is called
                // DisplayName, every column stays read-only and renaming does nothing.
                if (c.Name == "DisplayName")
                    c.ReadOnly = false;
                else
                    c.ReadOnly = true;
            }

            // Runs once the grid is bound, so the file count and the button states match the queue
            // as it was loaded.
            EnableButtons();

            handler = new NETCommon.DragDropHandler(gridFiles, new string[] { "pdf" });
            handler.Drop += new EventHandler<NETCommon.DragDropHandlerEventArgs>(handler_Drop);

            // Stored after EnableButtons and the drop handler are set up.
            this.frmClient = frmClient;

            // The context menu items mirror the enabled state of their toolbar buttons and forward
            // clicks to them. EnableButtons therefore only has to set the buttons.
            btnInsert.EnabledChanged += delegate(object b, EventArgs d) { mnuInsert.Enabled = btnInsert.Enabled; };
            btnDelete.EnabledChanged += delegate(object b, EventArgs d) { mnuRemove.Enabled = btnDelete.Enabled; };
            btnMoveDown.EnabledChanged += delegate(object b, EventArgs d) { mnuMoveDown.Enabled = btnMoveDown.Enabled; };
            btnMoveUp.EnabledChanged += delegate(object b, EventArgs d) { mnuMoveUp.Enabled = btnMoveUp.Enabled; };
            btnView.EnabledChanged += delegate(object b, EventArgs d) { mnuView.Enabled = btnView.Enabled; };
            btnProcess.EnabledChanged += delegate(object b, EventArgs d) { mnuProcessQueue.Enabled = btnProcess.Enabled; };

            // Only the items with a toolbar twin are forwarded here; Remove all, Rename and Sort
            // by file date have their own Click handlers set in InitializeComponent.
            mnuInsert.Click += delegate(object b, EventArgs d) { btnInsert.PerformClick(); };
            mnuRemove.Click += delegate(object b, EventArgs d) { btnDelete.PerformClick(); };
            mnuMoveUp.Click += delegate(object b, EventArgs d) { btnMoveUp.PerformClick(); };
            mnuMoveDown.Click += delegate(object b, EventArgs d) { btnMoveDown.PerformClick(); };
            mnuView.Click += delegate(object b, EventArgs d) { btnView.PerformClick(); };
            mnuProcessQueue.Click += delegate(object b, EventArgs d) { btnProcess.PerformClick(); };



        }

        /// <summary>
        /// Refreshes the queue through Q.ActualizeQueue; any exception is swallowed, so the caller
        /// carries on with the queue as it was.
        /// </summary>
        public void ActualizeQueue()
        {
            try
            {
                this.Q.ActualizeQueue();
            }
            catch
            {
            }
        }

        /// <summary>
        /// Imports each dropped path in turn and remembers the first non-null result. For example,
        /// if a, b and c are dropped and importing a returns null, b becomes the row that is
        /// selected.
        /// </summary>
        void handler_Drop(object sender, NETCommon.DragDropHandlerEventArgs e)
        {
            renteBex.Core.FileQueueItem x = null;

            foreach (string fn in e.Files)
            {
                // Import may return null for a file it did not take; the loop keeps going with the
                // next path.
                var item = Q.Import(fn, false);
                if (x == null)
                    x = item;
            }

            if (x != null)
            {
                // Selects the first imported file among those dropped. If none was imported, or it
                // is not in the binding list, the current selection is kept.
                int n = gridFiles.BindingSource.IndexOf(x);
                if (n >= 0)
                {
                    gridFiles.BindingSource.Position = n;
                }
            }
            // Saved even when no file was imported.
            this.Q.Save();

            EnableButtons();
        }

        #endregion

        #region Private methods
        /// <summary>
        /// Commits a rename still in progress before the queue is changed, so an open editor does
        /// not hold a row that is being moved or removed. A failed commit is ignored.
        /// </summary>
        private void EndRename()
        {
            try
            {
                gridFiles.EndEdit();
            }
            catch
            {
                // do nothing
            }

        }
        #endregion

        #region Button Events

        /// <summary>
        /// If the file dialog is cancelled or Import returns null, the method returns before
        /// saving, so the queue on disk is not written.
        /// </summary>
        private void btnInsert_Click(object sender, EventArgs e)
        {
            EndRename();

            //Open filedialog to select a file
            String fileName = FileFolderSelection.GetOpenFileName("PDF|*.pdf");

            if (String.IsNullOrEmpty(fileName))
                return;

            renteBex.Core.FileQueueItem x = this.Q.Import(fileName, false);
            if (x == null)
                return;

            this.Q.Save();

            EnableButtons();
        }

        /// <summary>
        /// Failures here are swallowed, so the buttons keep their previous state instead of raising
        /// an error.
        /// </summary>
        protected void EnableButtons()
        {
            try
            {
                // Number of selected rows; each enable rule below depends on it.
                int n = gridFiles.GetSelectedCount();

                // Shows the queue's own count, while Process and Remove all are enabled from the
                // grid's row count.
                labelNrFiles.Text = this.Q.Count.ToString();
                btnDelete.Enabled = (n > 0);
                btnView.Enabled = (n == 1);
                // Uses the first selected row's index. Move up needs a row above it and move down
                // needs a row below it, for example row 0 of 3 can only move down.
                int i = (gridFiles.SelectedRows.Count > 0 ? gridFiles.SelectedRows[0].Index : -1);
                btnMoveUp.Enabled = (n == 1 && i > 0);
                // The i >= 0 test keeps move down disabled when no row is selected, because -1
                // would otherwise pass the upper bound check.
                btnMoveDown.Enabled = (n == 1 && i >= 0 && i < gridFiles.Rows.Count - 1);

                btnProcess.Enabled = (gridFiles.Rows.Count > 0);
                mnuRemoveAll.Enabled = (gridFiles.Rows.Count > 0);
                mnuRename.Enabled = (n == 1);
            }
            catch
            {
                //Do nothing cause is not critical
            }
        }

        /// <summary>
        /// Asks for confirmation with the number of selected rows in the message; "No" leaves the
        /// queue untouched and unsaved.
        /// </summary>
        private void btnDelete_Click(object sender, EventArgs e)
        {
            EndRename();

            if (!(gridFiles.GetSelectedCount() > 0))
                return;

            if (Util.AppMessageBox.AskYesNo(string.Format(Resources.strAskRemoveFileQueue, gridFiles.GetSelectedCount())) != DialogResult.Yes)
                return;

            //Delete selected
            foreach (renteBex.Core.FileQueueItem x in gridFiles.GetSelectedObjects())
            {
                // Removing through the binding source also removes the item from the queue the
                // grid is bound to, which the Save below then persists.
                gridFiles.BindingSource.Remove(x);
            }

            // Buttons are refreshed before saving here, while insert and drop save first; the two
            // steps do not depend on each other.
            EnableButtons();

            this.Q.Save();
        }

        private void gridFiles_SelectionChanged(object sender, EventArgs e)
        {
            EnableButtons();
        }

        /// <summary>
        /// The selected item, which may be null if nothing is selected, is passed to MoveDown as it
        /// is; the returned index becomes the new grid position so the moved row stays selected.
        /// </summary>
        private void btnMoveDown_Click(object sender, EventArgs e)
        {
            EndRename();

            int n = this.Q.MoveDown(gridFiles.GetSelectedObject() as FileQueueItem);
            // MoveUp and MoveDown may return a position the binding source rejects. The error is
            // ignored, but the new order is still saved and the buttons refreshed.
            try
            {
                gridFiles.BindingSource.Position = n;
            }
            catch
            {
                // do nothing
            }
            finally
            {
                this.Q.Save();
                EnableButtons();
            }
        }

        /// <summary>
        /// Works like btnMoveDown_Click, with MoveUp giving the new index.
        /// </summary>
        private void btnMoveUp_Click(object sender, EventArgs e)
        {
            EndRename();
            int n = this.Q.MoveUp(gridFiles.GetSelectedObject() as FileQueueItem);
            try
            {
                gridFiles.BindingSource.Position = n;
            }
            catch
            {
                // do nothing
            }
            finally
            {
                this.Q.Save();
                EnableButtons();
            }
        }

        /// <summary>
        /// Opens the selected file with its associated program; if SafeLaunchFile returns false,
        /// the error names the path that failed.
        /// </summary>
        private void btnView_Click(object sender, EventArgs e)
        {
            EndRename();

            renteBex.Core.FileQueueItem x = gridFiles.GetSelectedObject() as FileQueueItem;
            if (x == null)
                return;

            if (!FileName.SafeLaunchFile(x.FilePath))
            {
                Util.AppMessageBox.DisplayError(string.Format(renteBex.UI.Properties.Resources.strErrViewFile, x.FilePath));
            }


        }

        private void btnProcess_Click(object sender, EventArgs e)
        {
            EndRename();

            // The queue is refreshed before its count is checked, so an empty result after
            // refreshing ends the click without merging.
            ActualizeQueue();
            if (this.Q.Count == 0)
                return;

            try
            {
                string errMsg = "";
                // Merges every queued file into one file and returns its path; an exception from
                // the merge skips ReceiveFile and Close and goes to the catch below.
                string fnProcessed = this.Q.MergeQueue("", true, out errMsg);

                // The form closes only after the merged file has been handed to the main window.
                // If the merge or the hand-off fails, an error is shown and the queue stays open.
                this.frmClient.ReceiveFile(fnProcessed, true, true, 1);

                this.Close();
            }
            catch (Exception)
            {
                Util.AppMessageBox.DisplayError(renteBex.UI.Properties.Resources.strErrMergeQueue);
            }
        }
        #endregion

        #region Form Events

        /// <summary>
        /// base.OnClosed runs first, then the filter is removed; see OnLoad for why it must be
        /// removed.
        /// </summary>
        protected override void OnClosed(EventArgs e)
        {
            base.OnClosed(e);
            System.Windows.Forms.Application.RemoveMessageFilter(this);
        }

        protected override void OnLoad(EventArgs e)
        {
            base.OnLoad(e);
            // The filter is registered on load and removed in OnClosed; without the removal, the
            // closed form would keep intercepting Delete, Insert and F2 for the rest of the
            // application.
            System.Windows.Forms.Application.AddMessageFilter(this);

            EnableButtons();

            // An empty location is the signal that no bounds were saved, so the designer's default
            // position and size are kept. A saved rectangle at the screen origin is therefore
            // never restored.
            Point pt = renteBex.Core.Application.Current.Config.QueueRectangle.Location;
            if (!pt.IsEmpty)
            {
                this.Location = pt;
                this.Size = renteBex.Core.Application.Current.Config.QueueRectangle.Size;
            }

            // Bounds are not saved while minimized, because they would record the minimized
            // placement and reopen the window there.
            this.LocationChanged += delegate(object b, EventArgs d)
            {
                if (this.WindowState != FormWindowState.Minimized)
                {
                    renteBex.Core.Application.Current.Config.QueueRectangle = this.Bounds;
                }
            };

            this.SizeChanged += delegate(object b, EventArgs d)
            {
                if (this.WindowState != FormWindowState.Minimized)
                {
                    renteBex.Core.Application.Current.Config.QueueRectangle = this.Bounds;
                }
            };

            // Saves after every finished cell edit. DisplayName is the only editable column, so
            // this persists renames.
            gridFiles.CellEndEdit += delegate(object b, DataGridViewCellEventArgs d) { this.Q.Save(); };
            // Called after the saved bounds are applied, so the window is brought forward at its
            // restored position.
            SetForeground();

            try
            {
                // Each toolbar item gets the hover handler; any failure while wiring is ignored,
                // and the toolbar then works without it.
                foreach (ToolStripItem tsi in toolStrip.Items)
                {
                    tsi.MouseEnter += new EventHandler(tsi_MouseEnter);
                }
            }
            catch
            {
            }
        }

        void tsi_MouseEnter(object sender, EventArgs e)
        {
            try
            {
                // Activates this window when the pointer enters a toolbar item, so the first click
                // acts on the button instead of only activating the form.
                SetActiveWindow(this.Handle);
            }
            catch
            {
            }
        }
        #endregion


        /// <summary>
        /// Asks for confirmation, then empties the queue and saves the empty state right away.
        /// </summary>
        private void mnuRemoveAll_Click(object sender, EventArgs e)
        {
            EndRename();

            if (Util.AppMessageBox.AskYesNo(Resources.strAskClearQueue) != DialogResult.Yes)
                return;

            this.Q.Clear();
            this.Q.Save();

            EnableButtons();
        }

        #region IMessageFilter Members

        public bool PreFilterMessage(ref Message m)
        {
            // A message filter sees keystrokes for the whole application, so keys are taken only
            // while this form has the focus and no cell is being renamed. Returning true swallows
            // the key, so the grid never receives Delete or Insert itself.
            if (!this.ContainsFocus || gridFiles.IsCurrentCellInEditMode)
                return false;
            // WParam holds the virtual-key code: 46 is Delete, 45 is Insert and 113 is F2, as the
            // inline notes say.
            if (m.Msg == WM_KEYDOWN && ((int)m.WParam == 46))
            { //DEL
                btnDelete.PerformClick();
                return true;
            }
            else if (m.Msg == WM_KEYDOWN && ((int)m.WParam == 45))
            { //INSERT
                btnInsert.PerformClick();
                return true;
            }
            else if (m.Msg == WM_KEYDOWN && ((int)m.WParam == 113))
            { //F2
                // F2 is only consumed when exactly one row is selected; otherwise it passes
                // through so the grid's own F2 handling still runs.
                if (StartEdit())
                    return true;
            }
            else if (m.Msg == WM_LBUTTONDOWN)
            {
                // Only writes to the console and returns false, so the click still reaches its
                // control.
                Console.WriteLine("left button down\r\n");
            }

            return false;
        }

        /// <summary>
        /// Makes the first cell of the single selected row the current cell and starts editing it
        /// with its text selected. It returns true whenever exactly one row is selected; with zero
        /// or several rows nothing changes and it returns false.
        /// </summary>
        bool StartEdit()
        {
            if (gridFiles.GetSelectedCount() == 1)
            {
                gridFiles.CurrentCell = gridFiles.SelectedRows[0].Cells[0];
                gridFiles.BeginEdit(true);
                return true;
            }
            return false;
        }
        #endregion

        /// <summary>
        /// The result of StartEdit is not needed here; the menu item is only enabled when exactly
        /// one row is selected.
        /// </summary>
        private void mnuRename_Click(object sender, EventArgs e)
        {
            StartEdit();
        }

        /// <summary>
        /// Sets TopMost and, after 200 ms, activates the window and clears TopMost again. The
        /// window is pulled in front of others once but does not stay on top.
        /// </summary>
        public void SetForeground()
        {
            // Each call creates its own timer, so two quick calls start two independent one-shot
            // ticks.
            this.TopMost = true;
            var timer = new Timer {Interval = 200};
            timer.Tick += timer_Tick;
            timer.Start();
        }

        /// <summary>
        /// Each timer ticks only once. It stops and disposes itself first, so a failure later in
        /// the method cannot leave it firing every 200 ms.
        /// </summary>
        void timer_Tick(object sender, EventArgs e)
        {
            try
            {
                var t = sender as Timer;
                t.Stop();
                t.Dispose();
                // Restores a minimized window to Normal before activating it, so a form opened
                // while minimized still comes forward.
                this.WindowState = FormWindowState.Normal;
                this.Activate();
                SetForegroundWindow(this.Handle);
                SetActiveWindow(this.Handle);
                // TopMost is cleared only after activation; without this the queue would stay
                // above all other windows.
                this.TopMost = false;
            }
            catch
            {
            }
        }

        /// <summary>
        /// Sorts the queue by file date in ascending order, then repaints the grid; the sorted
        /// order is not saved here.
        /// </summary>
        private void mnuSortByFileDate_Click(object sender, EventArgs e)
        {
            EndRename();

            // Sorting goes through the property descriptor named "FileDate". Renaming that
            // property makes Find return null.
            var _props = TypeDescriptor.GetProperties(typeof(FileQueueItem));
            var _sorter = _props.Find("FileDate", false);
            // Sorts the queue itself, and the grid follows because it is bound to Q.
            Q.ApplySort(_sorter, System.ComponentModel.ListSortDirection.Ascending);
            gridFiles.Refresh();
        }

        #region Designer

        /// <summary>
        /// Disposes the designer container, which also disposes ctxGrid, before the base form
        /// releases its own resources.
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
        /// Builds the controls and applies their texts and layout from the form's resources; it
        /// also wires the Click handlers for items that are not mirrored in the constructor, and
        /// SelectionChanged.
        /// </summary>
        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(QueueForm));
            this.gridFiles = new NETCommon.DataAccessLayer.BasicDbGrid();
            this.ctxGrid = new System.Windows.Forms.ContextMenuStrip(this.components);
            this.mnuInsert = new System.Windows.Forms.ToolStripMenuItem();
            this.mnuRemove = new System.Windows.Forms.ToolStripMenuItem();
            this.mnuRemoveAll = new System.Windows.Forms.ToolStripMenuItem();
            this.aToolStripMenuItem = new System.Windows.Forms.ToolStripSeparator();
            this.mnuRename = new System.Windows.Forms.ToolStripMenuItem();
            this.aToolStripMenuItem3 = new System.Windows.Forms.ToolStripSeparator();
            this.mnuMoveUp = new System.Windows.Forms.ToolStripMenuItem();
            this.mnuMoveDown = new System.Windows.Forms.ToolStripMenuItem();
            this.toolStripSeparator4 = new System.Windows.Forms.ToolStripSeparator();
            this.mnuSortByFileDate = new System.Windows.Forms.ToolStripMenuItem();
            this.aToolStripMenuItem1 = new System.Windows.Forms.ToolStripSeparator();
            this.mnuView = new System.Windows.Forms.ToolStripMenuItem();
            this.aToolStripMenuItem2 = new System.Windows.Forms.ToolStripSeparator();
            this.mnuProcessQueue = new System.Windows.Forms.ToolStripMenuItem();
            this.statusStrip = new System.Windows.Forms.StatusStrip();
            this.labelNrFilesLabel = new System.Windows.Forms.ToolStripStatusLabel();
            this.labelNrFiles = new System.Windows.Forms.ToolStripStatusLabel();
            this.toolStrip = new System.Windows.Forms.ToolStrip();
            this.btnInsert = new System.Windows.Forms.ToolStripButton();
            this.btnDelete = new System.Windows.Forms.ToolStripButton();
            this.toolStripSeparator2 = new System.Windows.Forms.ToolStripSeparator();
            this.btnMoveDown = new System.Windows.Forms.ToolStripButton();
            this.btnMoveUp = new System.Windows.Forms.ToolStripButton();
            this.toolStripSeparator3 = new System.Windows.Forms.ToolStripSeparator();
            this.btnView = new System.Windows.Forms.ToolStripButton();
            this.toolStripSeparator1 = new System.Windows.Forms.ToolStripSeparator();
            this.btnProcess = new System.Windows.Forms.ToolStripButton();
            ((System.ComponentModel.ISupportInitialize)(this.gridFiles)).BeginInit();
            this.ctxGrid.SuspendLayout();
            this.statusStrip.SuspendLayout();
            this.toolStrip.SuspendLayout();
            this.SuspendLayout();
            // 
            // gridFiles
            // 
            this.gridFiles.AccessibleDescription = null;
            this.gridFiles.AccessibleName = null;
            this.gridFiles.AllowUserToAddRows = false;
            this.gridFiles.AllowUserToDeleteRows = false;
            this.gridFiles.AllowUserToResizeRows = false;
            resources.ApplyResources(this.gridFiles, "gridFiles");
            this.gridFiles.BackgroundColor = System.Drawing.SystemColors.Window;
            this.gridFiles.BackgroundImage = null;
            this.gridFiles.BorderStyle = System.Windows.Forms.BorderStyle.None;
            this.gridFiles.ColumnHeadersHeightSizeMode = System.Windows.Forms.DataGridViewColumnHeadersHeightSizeMode.AutoSize;
            this.gridFiles.ContextMenuStrip = this.ctxGrid;
            this.gridFiles.Font = null;
            this.gridFiles.GridColor = System.Drawing.SystemColors.Control;
            this.gridFiles.Name = "gridFiles";
            this.gridFiles.ReadOnly = true;
            this.gridFiles.RowHeadersVisible = false;
            this.gridFiles.SelectionMode = System.Windows.Forms.DataGridViewSelectionMode.FullRowSelect;
            this.gridFiles.SelectionChanged += new System.EventHandler(this.gridFiles_SelectionChanged);
            // 
            // ctxGrid
            // 
            this.ctxGrid.AccessibleDescription = null;
            this.ctxGrid.AccessibleName = null;
            resources.ApplyResources(this.ctxGrid, "ctxGrid");
            this.ctxGrid.BackgroundImage = null;
            this.ctxGrid.Font = null;
            this.ctxGrid.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.mnuInsert,
            this.mnuRemove,
            this.mnuRemoveAll,
            this.aToolStripMenuItem,
            this.mnuRename,
            this.aToolStripMenuItem3,
            this.mnuMoveUp,
            this.mnuMoveDown,
            this.toolStripSeparator4,
            this.mnuSortByFileDate,
            this.aToolStripMenuItem1,
            this.mnuView,
            this.aToolStripMenuItem2,
            this.mnuProcessQueue});
            this.ctxGrid.Name = "ctxGrid";
            // 
            // mnuInsert
            // 
            this.mnuInsert.AccessibleDescription = null;
            this.mnuInsert.AccessibleName = null;
            resources.ApplyResources(this.mnuInsert, "mnuInsert");
            this.mnuInsert.BackgroundImage = null;
            this.mnuInsert.Image = global::renteBex.UI.Properties.Resources.document_add;
            this.mnuInsert.Name = "mnuInsert";
            // 
            // mnuRemove
            // 
            this.mnuRemove.AccessibleDescription = null;
            this.mnuRemove.AccessibleName = null;
            resources.ApplyResources(this.mnuRemove, "mnuRemove");
            this.mnuRemove.BackgroundImage = null;
            this.mnuRemove.Image = global::renteBex.UI.Properties.Resources.document_delete;
            this.mnuRemove.Name = "mnuRemove";
            // 
            // mnuRemoveAll
            // 
            this.mnuRemoveAll.AccessibleDescription = null;
            this.mnuRemoveAll.AccessibleName = null;
            resources.ApplyResources(this.mnuRemoveAll, "mnuRemoveAll");
            this.mnuRemoveAll.BackgroundImage = null;
            this.mnuRemoveAll.Name = "mnuRemoveAll";
            this.mnuRemoveAll.ShortcutKeyDisplayString = null;
            this.mnuRemoveAll.Click += new System.EventHandler(this.mnuRemoveAll_Click);
            // 
            // aToolStripMenuItem
            // 
            this.aToolStripMenuItem.AccessibleDescription = null;
            this.aToolStripMenuItem.AccessibleName = null;
            resources.ApplyResources(this.aToolStripMenuItem, "aToolStripMenuItem");
            this.aToolStripMenuItem.Name = "aToolStripMenuItem";
            // 
            // mnuRename
            // 
            this.mnuRename.AccessibleDescription = null;
            this.mnuRename.AccessibleName = null;
            resources.ApplyResources(this.mnuRename, "mnuRename");
            this.mnuRename.BackgroundImage = null;
            this.mnuRename.Name = "mnuRename";
            this.mnuRename.Click += new System.EventHandler(this.mnuRename_Click);
            // 
            // aToolStripMenuItem3
            // 
            this.aToolStripMenuItem3.AccessibleDescription = null;
            this.aToolStripMenuItem3.AccessibleName = null;
            resources.ApplyResources(this.aToolStripMenuItem3, "aToolStripMenuItem3");
            this.aToolStripMenuItem3.Name = "aToolStripMenuItem3";
            // 
            // mnuMoveUp
            // 
            this.mnuMoveUp.AccessibleDescription = null;
            this.mnuMoveUp.AccessibleName = null;
            resources.ApplyResources(this.mnuMoveUp, "mnuMoveUp");
            this.mnuMoveUp.BackgroundImage = null;
            this.mnuMoveUp.Image = global::renteBex.UI.Properties.Resources.arrow_up_green;
            this.mnuMoveUp.Name = "mnuMoveUp";
            this.mnuMoveUp.ShortcutKeyDisplayString = null;
            // 
            // mnuMoveDown
            // 
            this.mnuMoveDown.AccessibleDescription = null;
            this.mnuMoveDown.AccessibleName = null;
            resources.ApplyResources(this.mnuMoveDown, "mnuMoveDown");
            this.mnuMoveDown.BackgroundImage = null;
            this.mnuMoveDown.Image = global::renteBex.UI.Properties.Resources.arrow_down_green;
            this.mnuMoveDown.Name = "mnuMoveDown";
            this.mnuMoveDown.ShortcutKeyDisplayString = null;
            // 
            // toolStripSeparator4
            // 
            this.toolStripSeparator4.AccessibleDescription = null;
            this.toolStripSeparator4.AccessibleName = null;
            resources.ApplyResources(this.toolStripSeparator4, "toolStripSeparator4");
            this.toolStripSeparator4.Name = "toolStripSeparator4";
            // 
            // mnuSortByFileDate
            // 
            this.mnuSortByFileDate.AccessibleDescription = null;
            this.mnuSortByFileDate.AccessibleName = null;
            resources.ApplyResources(this.mnuSortByFileDate, "mnuSortByFileDate");
            this.mnuSortByFileDate.BackgroundImage = null;
            this.mnuSortByFileDate.Image = global::renteBex.UI.Properties.Resources.sort_ascending;
            this.mnuSortByFileDate.Name = "mnuSortByFileDate";
            this.mnuSortByFileDate.ShortcutKeyDisplayString = null;
            this.mnuSortByFileDate.Click += new System.EventHandler(this.mnuSortByFileDate_Click);
            // 
            // aToolStripMenuItem1
            // 
            this.aToolStripMenuItem1.AccessibleDescription = null;
            this.aToolStripMenuItem1.AccessibleName = null;
            resources.ApplyResources(this.aToolStripMenuItem1, "aToolStripMenuItem1");
            this.aToolStripMenuItem1.Name = "aToolStripMenuItem1";
            // 
            // mnuView
            // 
            this.mnuView.AccessibleDescription = null;
            this.mnuView.AccessibleName = null;
            resources.ApplyResources(this.mnuView, "mnuView");
            this.mnuView.BackgroundImage = null;
            this.mnuView.Image = global::renteBex.UI.Properties.Resources.view;
            this.mnuView.Name = "mnuView";
            this.mnuView.ShortcutKeyDisplayString = null;
            // 
            // aToolStripMenuItem2
            // 
            this.aToolStripMenuItem2.AccessibleDescription = null;
            this.aToolStripMenuItem2.AccessibleName = null;
            resources.ApplyResources(this.aToolStripMenuItem2, "aToolStripMenuItem2");
            this.aToolStripMenuItem2.Name = "aToolStripMenuItem2";
            // 
            // mnuProcessQueue
            // 
            this.mnuProcessQueue.AccessibleDescription = null;
            this.mnuProcessQueue.AccessibleName = null;
            resources.ApplyResources(this.mnuProcessQueue, "mnuProcessQueue");
            this.mnuProcessQueue.BackgroundImage = null;
            this.mnuProcessQueue.Image = global::renteBex.UI.Properties.Resources.document_out;
            this.mnuProcessQueue.Name = "mnuProcessQueue";
            this.mnuProcessQueue.ShortcutKeyDisplayString = null;
            // 
            // statusStrip
            // 
            this.statusStrip.AccessibleDescription = null;
            this.statusStrip.AccessibleName = null;
            resources.ApplyResources(this.statusStrip, "statusStrip");
            this.statusStrip.BackgroundImage = null;
            this.statusStrip.Font = null;
            this.statusStrip.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.labelNrFilesLabel,
            this.labelNrFiles});
            this.statusStrip.Name = "statusStrip";
            // 
            // labelNrFilesLabel
            // 
            this.labelNrFilesLabel.AccessibleDescription = null;
            this.labelNrFilesLabel.AccessibleName = null;
            resources.ApplyResources(this.labelNrFilesLabel, "labelNrFilesLabel");
            this.labelNrFilesLabel.BackgroundImage = null;
            this.labelNrFilesLabel.Name = "labelNrFilesLabel";
            // 
            // labelNrFiles
            // 
            this.labelNrFiles.AccessibleDescription = null;
            this.labelNrFiles.AccessibleName = null;
            resources.ApplyResources(this.labelNrFiles, "labelNrFiles");
            this.labelNrFiles.BackgroundImage = null;
            this.labelNrFiles.Name = "labelNrFiles";
            // 
            // toolStrip
            // 
            this.toolStrip.AccessibleDescription = null;
            this.toolStrip.AccessibleName = null;
            resources.ApplyResources(this.toolStrip, "toolStrip");
            this.toolStrip.BackgroundImage = null;
            this.toolStrip.Font = null;
            this.toolStrip.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.btnInsert,
            this.btnDelete,
            this.toolStripSeparator2,
            this.btnMoveDown,
            this.btnMoveUp,
            this.toolStripSeparator3,
            this.btnView,
            this.toolStripSeparator1,
            this.btnProcess});
            this.toolStrip.Name = "toolStrip";
            // 
            // btnInsert
            // 
            this.btnInsert.AccessibleDescription = null;
            this.btnInsert.AccessibleName = null;
            resources.ApplyResources(this.btnInsert, "btnInsert");
            this.btnInsert.BackgroundImage = null;
            this.btnInsert.Image = global::renteBex.UI.Properties.Resources.document_add;
            this.btnInsert.Name = "btnInsert";
            this.btnInsert.Click += new System.EventHandler(this.btnInsert_Click);
            // 
            // btnDelete
            // 
            this.btnDelete.AccessibleDescription = null;
            this.btnDelete.AccessibleName = null;
            resources.ApplyResources(this.btnDelete, "btnDelete");
            this.btnDelete.BackgroundImage = null;
            this.btnDelete.Image = global::renteBex.UI.Properties.Resources.document_delete;
            this.btnDelete.Name = "btnDelete";
            this.btnDelete.Click += new System.EventHandler(this.btnDelete_Click);
            // 
            // toolStripSeparator2
            // 
            this.toolStripSeparator2.AccessibleDescription = null;
            this.toolStripSeparator2.AccessibleName = null;
            resources.ApplyResources(this.toolStripSeparator2, "toolStripSeparator2");
            this.toolStripSeparator2.Name = "toolStripSeparator2";
            // 
            // btnMoveDown
            // 
            this.btnMoveDown.AccessibleDescription = null;
            this.btnMoveDown.AccessibleName = null;
            resources.ApplyResources(this.btnMoveDown, "btnMoveDown");
            this.btnMoveDown.BackgroundImage = null;
            this.btnMoveDown.Image = global::renteBex.UI.Properties.Resources.arrow_down_green;
            this.btnMoveDown.Name = "btnMoveDown";
            this.btnMoveDown.Click += new System.EventHandler(this.btnMoveDown_Click);
            // 
            // btnMoveUp
            // 
            this.btnMoveUp.AccessibleDescription = null;
            this.btnMoveUp.AccessibleName = null;
            resources.ApplyResources(this.btnMoveUp, "btnMoveUp");
            this.btnMoveUp.BackgroundImage = null;
            this.btnMoveUp.Image = global::renteBex.UI.Properties.Resources.arrow_up_green;
            this.btnMoveUp.Name = "btnMoveUp";
            this.btnMoveUp.Click += new System.EventHandler(this.btnMoveUp_Click);
            // 
            // toolStripSeparator3
            // 
            this.toolStripSeparator3.AccessibleDescription = null;
            this.toolStripSeparator3.AccessibleName = null;
            resources.ApplyResources(this.toolStripSeparator3, "toolStripSeparator3");
            this.toolStripSeparator3.Name = "toolStripSeparator3";
            // 
            // btnView
            // 
            this.btnView.AccessibleDescription = null;
            this.btnView.AccessibleName = null;
            resources.ApplyResources(this.btnView, "btnView");
            this.btnView.BackgroundImage = null;
            this.btnView.Image = global::renteBex.UI.Properties.Resources.view;
            this.btnView.Name = "btnView";
            this.btnView.Click += new System.EventHandler(this.btnView_Click);
            // 
            // toolStripSeparator1
            // 
            this.toolStripSeparator1.AccessibleDescription = null;
            this.toolStripSeparator1.AccessibleName = null;
            resources.ApplyResources(this.toolStripSeparator1, "toolStripSeparator1");
            this.toolStripSeparator1.Name = "toolStripSeparator1";
            // 
            // btnProcess
            // 
            this.btnProcess.AccessibleDescription = null;
            this.btnProcess.AccessibleName = null;
            resources.ApplyResources(this.btnProcess, "btnProcess");
            this.btnProcess.BackgroundImage = null;
            this.btnProcess.Image = global::renteBex.UI.Properties.Resources.document_out;
            this.btnProcess.Name = "btnProcess";
            this.btnProcess.Click += new System.EventHandler(this.btnProcess_Click);
            // 
            // QueueForm
            // 
            this.AccessibleDescription = null;
            this.AccessibleName = null;
            resources.ApplyResources(this, "$this");
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.BackgroundImage = null;
            this.Controls.Add(this.toolStrip);
            this.Controls.Add(this.statusStrip);
            this.Controls.Add(this.gridFiles);
            this.MaximizeBox = false;
            this.Name = "QueueForm";
            ((System.ComponentModel.ISupportInitialize)(this.gridFiles)).EndInit();
            this.ctxGrid.ResumeLayout(false);
            this.statusStrip.ResumeLayout(false);
            this.statusStrip.PerformLayout();
            this.toolStrip.ResumeLayout(false);
            this.toolStrip.PerformLayout();
            this.ResumeLayout(false);
            this.PerformLayout();
        }

        #endregion
    }
}
