/*
 * Hosts a RalveLia.BrimelorControl that fills the window and gives it the stationery folder and
 * the form name of each stationery in the running application. OCR is offered only when a language
 * folder exists, and the export buttons are hidden. Window bounds are restored from
 * Config.PdfBrimelorRect and saved back to it, and the control's own Save runs when the form
 * closes.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Windows.Forms;
using renteBex.Core;
using NETCommon.Shell;
using System.Windows.Forms.PropertyGridInternal;
using System.ComponentModel;
using Application = renteBex.Core.Application;


namespace renteBex.Actions.Stationery
{
    public partial class BrimelorForm : Form
    {       
        private RalveLia.BrimelorControl brimelorControl;

        private System.ComponentModel.IContainer components = null;

        public BrimelorForm()
        {
            //
            // The InitializeComponent() call is required for Windows Forms designer support.
            //
            InitializeComponent();
        }

        

        protected override void OnLoad(EventArgs e)
        {
            base.OnLoad(e);

            // Building the control in OnLoad means the application and its config are read only
            // when the form is shown, not when it is constructed.
            this.brimelorControl = new RalveLia.BrimelorControl();
            this.brimelorControl.AccessibleDescription = null;
            this.brimelorControl.AccessibleName = null;
            this.brimelorControl.BackgroundImage = null;
            this.brimelorControl.Font = null;
            this.brimelorControl.OcrVisible = false;
            this.brimelorControl.Dock = DockStyle.Fill;
            this.Controls.Add(this.brimelorControl);

            string stationeryPath = Application.Current.Config.GetSolvedStationeryFolder();
            List<string> names = new List<string>();
            foreach (Stationery stationery in Application.Current.Stationeries)
            {
                names.Add(stationery.FormName);
            }
            // Names follow the order of Application.Current.Stationeries, one per stationery,
            // duplicates included.
            this.brimelorControl.SetNames(stationeryPath, names.ToArray());

            string enginesFolder = Folders.GetCurrentProcessFolder();
            // The folder is looked up as Engines\Languages beside the running process. If it is
            // missing, OCR stays hidden.
            enginesFolder = System.IO.Path.Combine(enginesFolder, @"Engines\Languages");

            this.brimelorControl.OcrVisible = FileName.SafeFolderExists(enginesFolder);

            //
            // Remove toolbar buttons
            //
            foreach (Control control in this.brimelorControl.Controls.Find("buttonExports", true))
            {
                // Find with true searches all nested controls, so every control named
                // buttonExports is hidden wherever it sits.
                control.Visible = false;
            }


            if (!DesignMode && Application.Current != null)
            {
                //
                // Size/Bounds
                //
                Rectangle bounds = Application.Current.Config.PdfBrimelorRect;
                // Saved bounds are used only when they are non-empty, have a non-negative
                // top-left, and are no larger than the primary screen's working area. For example,
                // 1200 x 800 at (40, 30) on a 1920 x 1040 area is applied, while a left of -8
                // keeps the default placement.
                if (!bounds.IsEmpty)
                {
                    if (bounds.Left >= 0 && bounds.Top >= 0)
                    {
                        if (bounds.Width <= Screen.PrimaryScreen.WorkingArea.Width)
                        {
                            //
                            // not bigger than primary screen
                            //
                            if (bounds.Height <= Screen.PrimaryScreen.WorkingArea.Height)
                            {
                                //
                                // not bigger than primary screen
                                //
                                this.Bounds = bounds;
                            }
                        }
                    }
                }
            }
        }

        protected override void OnClosing(CancelEventArgs e)
        {
            base.OnClosing(e);

            // Save runs after the Closing handlers, even when one of them cancels the close.
            this.brimelorControl.Save();
        }

        protected override void OnClosed(EventArgs e)
        {
            base.OnClosed(e);
            if (!DesignMode)
            {
                // Stores the final bounds so that OnLoad can restore them next time.
                Application.Current.Config.PdfBrimelorRect = this.Bounds;
            }
        }
        

        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        #region Windows Form Designer generated code

        /// <summary>
        /// Required method for Designer support - do not modify
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(BrimelorForm));
            this.SuspendLayout();
            // 
            // BrimelorForm
            // 
            resources.ApplyResources(this, "$this");
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "BrimelorForm";
            this.ShowIcon = false;
            this.ShowInTaskbar = false;
            this.ResumeLayout(false);
        }

        #endregion        
    }
}
