using System.Collections.Generic;

namespace PDFmdx
{
    public class Copy : System.Windows.Forms.Form
    {
        /// <summary>
        /// Gets the currently selected job names.
        /// </summary>
        public string[] GetSelected()
        {
            List<string> list = new List<string>();
            for (int i = 0; i < checkedListBoxJobs.Items.Count; ++i)
            {
                if (checkedListBoxJobs.GetItemChecked(i))
                    list.Add(checkedListBoxJobs.Items[i].ToString());
            }

            return list.ToArray();
        }
        /// <summary>
        /// Lists all jobs except the current one.
        /// </summary>
        /// <param name="jobs">All job names.</param>
        /// <param name="selected">Previously selected job names.</param>
        /// <param name="crt">The current job name.</param>
        public Copy(string[] jobs, string[] selected, string crt)
        {
            InitializeComponent();

            // Check previously selected.
            foreach (string job in jobs)
            {
                if (job.ToLower() != crt.ToLower())
                {
                    int index = this.checkedListBoxJobs.Items.Add(job);
                    foreach (string sel in selected)
                    {
                        if (job.ToLower() == sel.ToLower())
                        {
                            this.checkedListBoxJobs.SetItemChecked(index, true);
                            break;
                        }
                    }
                }
            }
        }
        #region Framework

        /// <summary>
        /// Clean up any resources being used.
        /// </summary>
        /// <param name="disposing">true if managed resources should be disposed; otherwise, false.</param>
        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        /// <summary>
        /// Required method for Designer support - do not modify
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(Copy));
            this.checkedListBoxJobs = new System.Windows.Forms.CheckedListBox();
            this.buttonCancel = new System.Windows.Forms.Button();
            this.buttonOK = new System.Windows.Forms.Button();
            this.SuspendLayout();
            // 
            // checkedListBoxJobs
            // 
            this.checkedListBoxJobs.CheckOnClick = true;
            this.checkedListBoxJobs.FormattingEnabled = true;
            resources.ApplyResources(this.checkedListBoxJobs, "checkedListBoxJobs");
            this.checkedListBoxJobs.Name = "checkedListBoxJobs";
            // 
            // buttonCancel
            // 
            this.buttonCancel.DialogResult = System.Windows.Forms.DialogResult.Cancel;
            resources.ApplyResources(this.buttonCancel, "buttonCancel");
            this.buttonCancel.Name = "buttonCancel";
            this.buttonCancel.UseVisualStyleBackColor = true;
            // 
            // buttonOK
            // 
            this.buttonOK.DialogResult = System.Windows.Forms.DialogResult.OK;
            resources.ApplyResources(this.buttonOK, "buttonOK");
            this.buttonOK.Name = "buttonOK";
            this.buttonOK.UseVisualStyleBackColor = true;
            // 
            // Copy
            // 
            this.AcceptButton = this.buttonOK;
            resources.ApplyResources(this, "$this");
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.CancelButton = this.buttonCancel;
            this.Controls.Add(this.buttonCancel);
            this.Controls.Add(this.buttonOK);
            this.Controls.Add(this.checkedListBoxJobs);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "Copy";
            this.ShowIcon = false;
            this.ShowInTaskbar = false;
            this.ResumeLayout(false);
        }

        #endregion

        private System.ComponentModel.IContainer components = null;
        private System.Windows.Forms.CheckedListBox checkedListBoxJobs;
        private System.Windows.Forms.Button buttonCancel;
        private System.Windows.Forms.Button buttonOK;
    }
}
