/*
 * Shows a progress window while a file is run through one of three paths: a given action
 * collection, a batch over a page range, or the application's client processing with stationery
 * settings. Every constructor chains to the first, which attaches the progress handlers to the
 * action and batch events; OnClosed detaches them. OnLoad starts a one-shot timer whose tick picks
 * the path from which fields are set, so the window appears before the blocking work begins. Each
 * path ends by filling the text box with either the collected errors or the per-action log kept in
 * b, then closes or waits for the button.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Text;
using System.Windows.Forms;
using System.IO;
using renteBex.Actions.Stationery;
using renteBex.Actions;
using System.ServiceProcess;

namespace renteBex.UI
{
    public class ProcessClientForm : Form
    {
        /// <summary>
        /// Only StartProcessing reads this. When it is non-empty, every client action named email
        /// uses it, with ".pdf" appended, as its attachment name for that one run.
        /// </summary>
        public String AttachmentName { get; set; }

        /// <summary>
        /// Passed on to the processing in every path, as the NumCopies context entry or as an
        /// argument to ProcessClient.
        /// </summary>
        public int NumCopies { get; set; }

        /// <summary>
        /// When false, OnLoad moves the window off-screen and every path also closes after errors.
        /// When true, a run with errors leaves the window open with the button enabled so the user
        /// can read the messages.
        /// </summary>
        public bool DisplayStatus { get; set; }

        #region Private Variables
        private string filePath = "";
        /// <summary>
        /// Only the stationery constructor sets these three fields. StartProcessing hands them
        /// unchanged to the application's ProcessClient.
        /// </summary>
        private string subtype = "";
        private Stationery stat = null;
        private bool[] enabled = null;
        /// <summary>
        /// A non-null batch selects StartProcessingBatch in timer_Tick, unless clientActions is
        /// also set.
        /// </summary>
        private Core.Batch batch = null;
        /// <summary>
        /// Page range passed to DeleteBatchPages when action pages are to be removed before the
        /// batch runs.
        /// </summary>
        private int startPage = 0;
        private int endPage = 0;
        // events from processing
        private System.Text.StringBuilder b = new StringBuilder();
        /// <summary>
        /// Size and position captured in OnLoad before HideFromUser changes them, so
        /// RestoreOrigPosSize can bring the window back.
        /// </summary>
        private System.Drawing.Size windowSize = Size.Empty;
        private Point windowPos = Point.Empty;
        #endregion Private Variables


        #region Constructors
        /// <summary>
        /// The other constructors chain here with a null collection, so the handlers are always
        /// attached to the application's client actions and its batch processor. A non-null
        /// clientActions is the only thing that later selects StartClientActions. The progress
        /// range gets two steps beyond the action count: for 3 actions, Maximum is 5.
        /// </summary>
        public ProcessClientForm(string filePath, Core.ActionCollection clientActions)
        {
            InitializeComponent();
            this.AttachmentName = "";
            this.clientActions = clientActions;
            this.labelFile.Text = Path.GetFileName(filePath);

            // Keeps the window in front while it waits for the timer; timer_Tick and the
            // processing paths clear this again.
            TopMost = true;
            progress.Minimum = 0;
            progress.Maximum = Core.Application.Current.ClientActions.Count + 2;
            progress.Value = 0;

            Core.Application.Current.ClientActions.BeforeRunAction += new EventHandler<Core.ActionCollectionEventArgs>(ClientActions_BeforeRunAction);
            Core.Application.Current.ClientActions.AfterRunAction += new EventHandler<Core.ActionCollectionEventArgs>(ClientActions_AfterRunAction);
            if (clientActions != null)
            {
                clientActions.BeforeRunAction += new EventHandler<Core.ActionCollectionEventArgs>(ClientActions_BeforeRunAction);
                clientActions.AfterRunAction += new EventHandler<Core.ActionCollectionEventArgs>(ClientActions_AfterRunAction);
                progress.Maximum = clientActions.Count + 2;
            }
            Core.Application.Current.BatchProcessor.BatchProcessorActionEvent += new EventHandler<Core.ActionCollectionEventArgs>(BatchProcessor_BatchProcessorActionEvent);
            this.Text = Properties.Resources.strApplyingStationery;
            // The close button stays disabled until a processing path has finished or failed.
            button1.Enabled = false;
            this.filePath = filePath;
        }

        public ProcessClientForm(string filePath, Core.Batch batch, int startPage, int endPage)
            : this(filePath, (Core.ActionCollection)null)
        {
            this.batch = batch;
            // Replaces the title set by the chained constructor.
            this.Text = Properties.Resources.strProcessing;
            this.startPage = startPage;
            this.endPage = endPage;
        }


        public ProcessClientForm(string filePath, Stationery stat, string subtype, bool[] enabled)
            : this(filePath, (Core.ActionCollection)null)
        {
            this.filePath = filePath;
            this.stat = stat;
            this.subtype = subtype;
            this.enabled = enabled;
        }
        #endregion Constructors

        #region Private Methods
        /// <summary>
        /// Advances the bar once per batch action and logs that action as skipped or done. When the
        /// bar is one step from full, Maximum grows first: with Maximum 5 and Value 4, Maximum
        /// becomes 6 and Value 5, so the bar never fills before the path sets it to Maximum. Any
        /// exception here is swallowed so a display problem cannot interrupt the batch. DoEvents
        /// around the update lets the window repaint while the work runs on the UI thread.
        /// </summary>
        private void BatchProcessor_BatchProcessorActionEvent(object sender, Core.ActionCollectionEventArgs e)
        {
            try
            {
                System.Windows.Forms.Application.DoEvents();
                if (progress.Value >= progress.Maximum - 1)
                    progress.Maximum += 1;
                progress.Value++;
                System.Windows.Forms.Application.DoEvents();

                b.AppendLine(String.Format("{0}: {1}", e.Action.Name, e.Skipped ? Properties.Resources.strSkipped : Properties.Resources.strDone));
            }
            catch
            {
            }
        }

        /// <summary>
        /// Steps the bar only while it stays below Maximum: with Maximum 5, Value stops at 4,
        /// leaving the last step to the finishing code. The log line is appended outside the try,
        /// so it is recorded even if the progress update throws.
        /// </summary>
        private void ClientActions_AfterRunAction(object sender, Core.ActionCollectionEventArgs e)
        {
            try
            {
                System.Windows.Forms.Application.DoEvents();
                if (progress.Value + 1 < progress.Maximum)
                {
                    progress.Value++;
                }
                System.Windows.Forms.Application.DoEvents();
            }
            catch
            {
            }
            b.AppendLine(String.Format("{0}: {1}", e.Action.Name, e.Skipped ? Properties.Resources.strSkipped : Properties.Resources.strDone));

        }

        /// <summary>
        /// Shows the running action's name in the title bar; DoEvents before and after lets the new
        /// title paint.
        /// </summary>
        private void ClientActions_BeforeRunAction(object sender, Core.ActionCollectionEventArgs e)
        {
            System.Windows.Forms.Application.DoEvents();
            this.Text = String.Format(Properties.Resources.strFmtExecutingAction, e.Action.Name);
            System.Windows.Forms.Application.DoEvents();
        }

        /// <summary>
        /// Runs once, 500 ms after OnLoad, so the form is shown before the blocking work starts.
        /// The timer is stopped and disposed first so a second tick cannot start the processing
        /// again during the DoEvents calls inside it. The path is chosen by priority:
        /// clientActions, then batch, then the stationery processing.
        /// </summary>
        private void timer_Tick(object sender, EventArgs e)
        {
            System.Windows.Forms.Timer timer = sender as System.Windows.Forms.Timer;
            timer.Stop();
            timer.Dispose();	// ONE TIME!
            TopMost = false;

            if (clientActions != null)
            {
                StartClientActions();
            }
            else
            {
                if (batch != null)
                {
                    StartProcessingBatch();
                }
                else
                {
                    StartProcessing();
                }
            }
        }



        /// <summary>
        /// Runs the given action collection on filePath with a non-batch context carrying the
        /// application's stationeries, the configured PDF/A level and NumCopies. When a level above
        /// zero is configured, an AfterLastModifyEvent handler converts the file named in the event
        /// arguments, passing true for level 3 only, and applies ZUGFeRD on success. Conversion
        /// failures become entries in context.Errors rather than exceptions.
        /// </summary>
        private void StartClientActions()
        {
            System.Windows.Forms.Application.DoEvents();
            try
            {
                Log.Information("StartClientActions()");

                progress.Minimum = 0;
                progress.Maximum = clientActions.Count + 2;
                progress.Value = 0;

                ActionContext context = new ActionContext();
                context.IsBatch = false;
                context.Stationeries = Core.Application.Current.Stationeries;
                context.PdfANeededLevel = Core.Application.Current.Config.PdfALevel;
                context.ContextData["NumCopies"] = NumCopies;

                // use after last mod... to do the PDF/A conversion 
                bool pdfaConversionDone = true;
                if (context.PdfANeededLevel > 0)
                {
                    pdfaConversionDone = false;
                    // The lambda shares pdfaConversionDone and context with this method and writes
                    // its outcome back into the event arguments' Result.
                    context.AfterLastModifyEvent += (x, y) =>
                    {
                        pdfaConversionDone = true;
                        List<string> errors = new List<string>();
                        y.Result = Core.renteBexPDFA.DoPDFA(
                            y.FilePath,
                            context.PdfANeededLevel == 3,
                            errors,
                            Core.Application.Current.Config.PdfAConvertToImage,
                            Core.Application.Current.Config.PdfAConvertImageRes);
                        if (!y.Result) context.Errors.Add(new Actions.ActionException("PDF/A conversion failed.\r\n" + string.Join("\r\n", errors.ToArray())));
                        else
                        {
                            if (!Core.Application.Zugferd(y.FilePath, null)) context.Errors.Add(new Actions.ActionException("ZUGFeRD conversion failed."));
                        }
                    };
                }

                if (!pdfaConversionDone)	    // if there were no AfterLastModifierEvent entries!
                {
                    List<string> errors = new List<string>();
                    if (!Core.renteBexPDFA.DoPDFA(
                        filePath,
                        context.PdfANeededLevel == 3,
                        errors,
                        Core.Application.Current.Config.PdfAConvertToImage,
                        Core.Application.Current.Config.PdfAConvertImageRes))
                        context.Errors.Add(new Actions.ActionException("PDF/A conversion failed.\r\n" + string.Join("\r\n", errors.ToArray())));
                    else
                    {
                        if (!Core.Application.Zugferd(filePath, null)) context.Errors.Add(new Actions.ActionException("ZUGFeRD conversion failed."));
                    }
                }

                // Blocks until the actions have run; the Before/After handlers update the title
                // and bar from inside this call.
                clientActions.Run(filePath, context, null);
                TopMost = false;

                this.Text = Properties.Resources.strProcessingFinished;
                progress.Value = progress.Maximum;
                // Brings the finished window to the front, since TopMost was already cleared in
                // timer_Tick.
                ForegroundWindow.SetForegroundWindow(this.Handle);
                this.button1.Enabled = true;

                // With errors, the text box lists each one separated by dashed lines, and the
                // window closes only when DisplayStatus is false. Without errors, it shows the
                // action log from b and always closes.
                if (context.Errors.Count > 0)
                {
                    StringBuilder errors = new System.Text.StringBuilder();
                    errors.AppendLine("One or more errors occured while processing the file");
                    foreach (var error in context.Errors)
                    {
                        errors.AppendLine("----------------------------------------------------");
                        errors.AppendLine(NETCommon.Utils.GetExceptionMessage(error));
                    }
                    txtErrors.Text = errors.ToString();
                    if (!DisplayStatus) Close();
                    // Returning here skips the closing log message.
                    return;
                }
                else
                {
                    System.Text.StringBuilder debug = new System.Text.StringBuilder();
                    debug.AppendLine("Processing finished");
                    debug.AppendLine("----------------------------------------------------");
                    debug.Append(b.ToString());
                    txtErrors.Text = debug.ToString();

                    Close();
                }
                Log.Information("End StartClientActions()");
            }
            catch (Exception exc)
            {
                // Any exception ends the run here: it is logged and shown in the text box, and the
                // button is enabled so a visible window can be closed.
                Log.Error(new Actions.renteBexLogEntry { Exception = exc, Format = "StartClientActions() general error" });
                txtErrors.Text = NETCommon.Utils.GetExceptionMessage(exc);
                button1.Enabled = true;
                if (!DisplayStatus) Close();
            }
        }


        /// <summary>
        /// Runs the batch on filePath with a batch context. Action pages in the start/end range are
        /// removed first when the batch settings ask for it or, if the settings leave the option
        /// undefined, when the global config does. The PDF/A level, image conversion and resolution
        /// come from the batch settings when present and from the global config otherwise. With
        /// level 0, no conversion happens.
        /// </summary>
        private void StartProcessingBatch()
        {
            try
            {
                Log.Information("StartBatchProcessing()");
                System.Windows.Forms.Application.DoEvents();

                // delete "This is an action page" pages!
                bool deletedPages = false;
                // Example: settings that define the option with DeleteActionPages false keep the
                // pages even when the global config would delete them.
                if (batch.Settings != null && batch.Settings.IsDeleteActionPagesDefined)
                {
                    if (batch.Settings.DeleteActionPages)
                    {
                        deletedPages = true;
                    }
                }
                else
                {
                    deletedPages = Core.Application.Current.Config.DeleteActionPages;
                }

                if (deletedPages)
                {
                    Core.Application.DeleteBatchPages(filePath, startPage, endPage);
                }

                ActionContext context = new ActionContext();
                context.IsBatch = true;
                context.Stationeries = Core.Application.Current.Stationeries;
                context.PdfANeededLevel = Core.Application.Current.Config.PdfALevel; // 0: no pdfA 3: pdfA3
                context.ContextData["NumCopies"] = NumCopies;
                if (batch.Settings != null)
                {
                    // Present batch settings replace the configured level completely, including
                    // setting it back to 0.
                    context.PdfANeededLevel = batch.Settings.PdfALevel;
                }
                var pdfa_convertImage = batch.Settings != null ? batch.Settings.PdfAConvertToImage : Core.Application.Current.Config.PdfAConvertToImage;
                var pdfa_imageRes = batch.Settings != null ? batch.Settings.PdfAConvertToImageRes : Core.Application.Current.Config.PdfAConvertImageRes;

                // use after last mod... to do the PDF/A conversion 
                bool pdfaConversionDone = true;
                if (context.PdfANeededLevel > 0)
                {
                    pdfaConversionDone = false;
                    // Converts the file named by the event arguments after the last modifying
                    // action and records the result. It also sets pdfaConversionDone so the
                    // conversion after batch.Run is skipped.
                    context.AfterLastModifyEvent += (x, y) =>
                    {
                        pdfaConversionDone = true;
                        List<string> errors = new List<string>();
                        y.Result = Core.renteBexPDFA.DoPDFA(
                            y.FilePath, context.PdfANeededLevel == 3,
                            errors,
                            pdfa_convertImage,
                            pdfa_imageRes);
                        if (!y.Result) context.Errors.Add(new Actions.ActionException("PDF/A conversion failed.\r\n" + string.Join("\r\n", errors.ToArray())));
                        else
                        {
                            // Passes the batch settings to the ZUGFeRD step, where the client path
                            // passes null.
                            if (!Core.Application.Zugferd(y.FilePath, this.batch.Settings)) context.Errors.Add(new Actions.ActionException("ZUGFeRD conversion failed."));
                        }
                    };
                }

                // AfterLastModifyEvent, if raised, fires during this call.
                batch.Run(filePath, context);

                // After the batch: converts the file when no modifying action ran the conversion
                // through the AfterLastModifyEvent.
                if (!pdfaConversionDone && context.PdfANeededLevel > 0)
                {
                    List<string> errors = new List<string>();
                    if (!Core.renteBexPDFA.DoPDFA(
                        filePath, context.PdfANeededLevel == 3,
                        errors,
                        pdfa_convertImage,
                        pdfa_imageRes))
                        context.Errors.Add(new Actions.ActionException("PDF/A conversion failed.\r\n" + string.Join("\r\n", errors.ToArray())));
                    else
                    {
                        if (!Core.Application.Zugferd(filePath, this.batch.Settings)) context.Errors.Add(new Actions.ActionException("ZUGFeRD conversion failed."));
                    }
                }


                this.Text = Properties.Resources.strProcessingFinished;
                // Fills the bar regardless of how many steps the events counted.
                progress.Value = progress.Maximum;

                System.Text.StringBuilder debug = new System.Text.StringBuilder();

                if (context.Errors.Count > 0)
                {
                    debug.AppendLine("One or more errors occured while processing the file");
                    foreach (var error in context.Errors)
                    {
                        debug.AppendLine("----------------------------------------------------");
                        debug.AppendLine(NETCommon.Utils.GetExceptionMessage(error));
                    }
                    txtErrors.Text = debug.ToString();
                    if (!DisplayStatus) Close();
                }
                else
                {
                    debug.AppendLine("Processing finished");
                    debug.AppendLine("----------------------------------------------------");
                    debug.Append(b.ToString());
                    txtErrors.Text = debug.ToString();

                    Close();
                }
                // Enabled after the close decision, which matters for a window left open by an
                // error run with DisplayStatus true.
                button1.Enabled = true;

                Log.Information("End StartBatchProcessing()");
            }
            catch (Exception exc)
            {
                Log.Error(new Actions.renteBexLogEntry { Exception = exc, Format = "StartBatchProcessing general error" });
                txtErrors.Text = NETCommon.Utils.GetExceptionMessage(exc);
                button1.Enabled = true;
                if (!DisplayStatus) Close();
            }
        }


        /// <summary>
        /// Runs the application's ProcessClient with the stationery, subtype and enabled flags from
        /// the constructor; it returns the context whose Errors decide the outcome. The progress
        /// range is sized from the application's client actions, whose events drive the bar.
        /// </summary>
        private void StartProcessing()
        {
            try
            {
                Log.Information("StartProcessing()");
                System.Windows.Forms.Application.DoEvents();

                progress.Minimum = 0;
                progress.Maximum = Core.Application.Current.ClientActions.Count + 2;
                progress.Value = 0;

                Dictionary<IAction, string> old = new Dictionary<IAction, string>();

                // Overrides the AttName property of each action whose name is email, compared
                // case-insensitively through ToLower, and saves the old value per action. With
                // AttachmentName "Invoice", the attachment becomes "Invoice.pdf".
                if (!String.IsNullOrEmpty(AttachmentName))
                {
                    foreach (IAction action in Core.Application.Current.ClientActions)
                    {
                        if (action.Name.ToLower() == "email")
                        {
                            old[action] = (String)action.GetProperty("AttName");
                            action.SetProperty("AttName", AttachmentName + ".pdf");
                        }
                    }
                }

                ActionContext context = null;
                try
                {
                    context = Core.Application.Current.ProcessClient(filePath, stat, subtype, enabled, this.NumCopies);
                }
                finally
                {
                    // The finally block puts the saved names back even when ProcessClient throws,
                    // so the override lasts for this one call only.
                    if (!String.IsNullOrEmpty(AttachmentName))
                    {
                        foreach (var kvp in old)
                            kvp.Key.SetProperty("AttName", kvp.Value);
                    }
                }

                TopMost = false;

                this.Text = "Processing finished";
                progress.Value = progress.Maximum;
                ForegroundWindow.SetForegroundWindow(this.Handle);
                this.button1.Enabled = true;

                // Same outcome handling as the other paths: errors are listed and the window
                // closes only without DisplayStatus, while success shows the log from b and
                // closes.
                if (context.Errors.Count > 0)
                {
                    StringBuilder errors = new System.Text.StringBuilder();
                    errors.AppendLine("One or more errors occured while processing the file");
                    foreach (var error in context.Errors)
                    {
                        errors.AppendLine("----------------------------------------------------");
                        errors.AppendLine(NETCommon.Utils.GetExceptionMessage(error));
                    }
                    txtErrors.Text = errors.ToString();
                    if (!DisplayStatus) Close();
                    return;
                }
                else
                {
                    System.Text.StringBuilder debug = new System.Text.StringBuilder();
                    debug.AppendLine("Processing finished");
                    debug.AppendLine("----------------------------------------------------");
                    debug.Append(b.ToString());
                    txtErrors.Text = debug.ToString();

                    Close();
                }
                Log.Information("End StartProcessing()");
            }
            catch (Exception exc)
            {
                Log.Error(new Actions.renteBexLogEntry { Exception = exc, Format = "StartProcessing() general error" });
                txtErrors.Text = NETCommon.Utils.GetExceptionMessage(exc);
                button1.Enabled = true;
                if (!DisplayStatus) Close();
            }
        }

        /// <summary>
        /// Puts back the size and location captured in OnLoad. The Manual start position makes
        /// Windows use that Location instead of placing the form itself.
        /// </summary>
        private void RestoreOrigPosSize()
        {
            Location = windowPos;
            Size = windowSize;
            StartPosition = FormStartPosition.Manual;
        }

        /// <summary>
        /// Keeps the form running but out of sight: zero size and a position beyond the screen's
        /// top-left corner.
        /// </summary>
        private void HideFromUser()
        {
            Size = new System.Drawing.Size(0, 0);
            Location = new Point(-500, -500);
        }
        #endregion Private Methods

        #region Protected Methods

        /// <summary>
        /// Records the designer size and location before any hiding, then starts the 500 ms timer
        /// that triggers processing.
        /// </summary>
        protected override void OnLoad(EventArgs e)
        {
            base.OnLoad(e);

            windowSize = Size;
            windowPos = Location;
            if (!DisplayStatus)
            {
                HideFromUser();
            }

            System.Windows.Forms.Timer timer = new System.Windows.Forms.Timer();
            timer.Tick += new EventHandler(timer_Tick);
            timer.Interval = 500;
            timer.Start();
        }

        /// <summary>
        /// The only way to close the window by hand, since the designer turns off the control box.
        /// </summary>
        private void button1_Click(object sender, EventArgs e)
        {
            Close();
        }

        #endregion Protected Methods

        #region Protected Closed

        /// <summary>
        /// Detaches every handler the constructor attached. Removing with new delegate instances
        /// works because delegates compare equal when target and method match. After this, the
        /// application-wide event lists no longer call or reference this form.
        /// </summary>
        protected override void OnClosed(EventArgs e)
        {
            Core.Application.Current.ClientActions.BeforeRunAction -= new EventHandler<Core.ActionCollectionEventArgs>(ClientActions_BeforeRunAction);
            Core.Application.Current.ClientActions.AfterRunAction -= new EventHandler<Core.ActionCollectionEventArgs>(ClientActions_AfterRunAction);
            if (clientActions != null)
            {
                clientActions.BeforeRunAction -= new EventHandler<Core.ActionCollectionEventArgs>(ClientActions_BeforeRunAction);
                clientActions.AfterRunAction -= new EventHandler<Core.ActionCollectionEventArgs>(ClientActions_AfterRunAction);
            }

            Core.Application.Current.BatchProcessor.BatchProcessorActionEvent -= new EventHandler<Core.ActionCollectionEventArgs>(BatchProcessor_BatchProcessorActionEvent);
            base.OnClosed(e);
        }
        #endregion Protected Closed

        #region Container
        /// <summary>
        /// Required designer variable.
        /// </summary>
        private System.ComponentModel.IContainer components = null;

        /// <summary>
        /// Clean up any resources being used.
        /// </summary>
        /// <param name="disposing">true if managed resources should be disposed; otherwise, false.</param>
        protected override void Dispose(bool disposing)
        {
            if (disposing && components != null)
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }
        #endregion Container

        #region Designer
        private Core.ActionCollection clientActions;
        private System.Windows.Forms.Label labelFile;
        private System.Windows.Forms.ProgressBar progress;
        private System.Windows.Forms.TextBox txtErrors;
        private System.Windows.Forms.Button button1;

        /// <summary>
        /// Required method for Designer support - do not modify
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(ProcessClientForm));
            this.labelFile = new System.Windows.Forms.Label();
            this.progress = new System.Windows.Forms.ProgressBar();
            this.txtErrors = new System.Windows.Forms.TextBox();
            this.button1 = new System.Windows.Forms.Button();
            this.SuspendLayout();
            // 
            // labelFile
            // 
            resources.ApplyResources(this.labelFile, "labelFile");
            this.labelFile.AutoEllipsis = true;
            this.labelFile.Name = "labelFile";
            // 
            // progress
            // 
            resources.ApplyResources(this.progress, "progress");
            this.progress.Name = "progress";
            // 
            // txtErrors
            // 
            resources.ApplyResources(this.txtErrors, "txtErrors");
            this.txtErrors.Name = "txtErrors";
            this.txtErrors.ReadOnly = true;
            // 
            // button1
            // 
            resources.ApplyResources(this.button1, "button1");
            this.button1.Name = "button1";
            this.button1.UseVisualStyleBackColor = true;
            this.button1.Click += new System.EventHandler(this.button1_Click);
            // 
            // ProcessClientForm
            // 
            resources.ApplyResources(this, "$this");
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ControlBox = false;
            this.Controls.Add(this.button1);
            this.Controls.Add(this.txtErrors);
            this.Controls.Add(this.progress);
            this.Controls.Add(this.labelFile);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "ProcessClientForm";
            this.ShowIcon = false;
            this.ShowInTaskbar = false;
            this.ResumeLayout(false);
            this.PerformLayout();

        }
        #endregion Designer
    }
}
