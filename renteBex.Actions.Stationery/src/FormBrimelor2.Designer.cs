using System;
using System.Collections.Generic;
using System.Drawing;
using System.Windows.Forms;
using renteBex.Core;
using NETCommon.Shell;
using Application = renteBex.Core.Application;


namespace renteBex.Actions.Stationery
{
    public partial class FormBrimelor2 : Form
    {        
        private RalveLia.BrimelorControl brimelorControl;

        /// <summary>
        /// Required designer variable.
        /// </summary>
        private System.ComponentModel.IContainer components = null;

        public FormBrimelor2()
        {
            //
            // The InitializeComponent() call is required for Windows Forms designer support.
            //
            InitializeComponent();

            this.brimelorControl = new RalveLia.BrimelorControl();
            this.brimelorControl.AccessibleDescription = null;
            this.brimelorControl.AccessibleName = null;
            System.ComponentModel.ComponentResourceManager resources =
                new System.ComponentModel.ComponentResourceManager(typeof(BrimelorForm));
            resources.ApplyResources(this.brimelorControl, "brimelorControl");
            this.brimelorControl.BackgroundImage = null;
            this.brimelorControl.Font = null;
            this.brimelorControl.Name = "brimelorControl";
            this.brimelorControl.OcrVisible = false;
            this.brimelorControl.Dock = DockStyle.Fill;
            this.Controls.Add(this.brimelorControl);

            string stationeryPath = Application.Current.Config.GetSolvedStationeryFolder();
            List<string> names = new List<string>();
            foreach (Stationery stationery in Application.Current.Stationeries)
            {
                names.Add(stationery.FormName);
            }
            this.brimelorControl.SetNames(stationeryPath, names.ToArray());

            string enginesFolder = Folders.GetCurrentProcessFolder();
            enginesFolder = System.IO.Path.Combine(enginesFolder, @"Engines\Languages");
            
            this.brimelorControl.OcrVisible = FileName.SafeFolderExists(enginesFolder);
            

            if (!DesignMode && Application.Current != null)
            {
                //
                // Size/Bounds
                //
                Rectangle bounds = Application.Current.Config.PdfBrimelorRect;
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


        protected override void OnLoad(EventArgs e)
        {
            base.OnLoad(e);
            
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
           
            this.SuspendLayout();
            // 
            // FormBrimelor2
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(931, 614);
            this.Name = "FormBrimelor2";
            this.Text = "FormBrimelor2";
            this.ResumeLayout(false);

        }

        #endregion
    }
}
