namespace renteBex.Actions.Sign2
{
    partial class SettingsControl
    {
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
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        #region Component Designer generated code

        /// <summary> 
        /// Required method for Designer support - do not modify 
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
			System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(SettingsControl));
			this.panelContainer = new System.Windows.Forms.Panel();
			this.label1 = new System.Windows.Forms.Label();
			this.txtProfilesFolder = new System.Windows.Forms.TextBox();
			this.btnSignProfiles = new System.Windows.Forms.Button();
			this.fileFolderBrowserExtension1 = new NETCommon.FileFolderBrowserExtension();
			this.SuspendLayout();
			// 
			// panelContainer
			// 
			resources.ApplyResources(this.panelContainer, "panelContainer");
			this.panelContainer.Name = "panelContainer";
			// 
			// label1
			// 
			resources.ApplyResources(this.label1, "label1");
			this.label1.Name = "label1";
			// 
			// txtProfilesFolder
			// 
			resources.ApplyResources(this.txtProfilesFolder, "txtProfilesFolder");
			this.txtProfilesFolder.Name = "txtProfilesFolder";
			this.txtProfilesFolder.TextChanged += new System.EventHandler(this.txtProfilesFolder_TextChanged);
			this.txtProfilesFolder.Validating += new System.ComponentModel.CancelEventHandler(this.txtProfilesFolder_Validating);
			// 
			// btnSignProfiles
			// 
			resources.ApplyResources(this.btnSignProfiles, "btnSignProfiles");
			this.btnSignProfiles.Name = "btnSignProfiles";
			this.btnSignProfiles.UseVisualStyleBackColor = true;
			// 
			// fileFolderBrowserExtension1
			// 
			this.fileFolderBrowserExtension1.Button = this.btnSignProfiles;
			this.fileFolderBrowserExtension1.Filter = "";
			this.fileFolderBrowserExtension1.TextBox = this.txtProfilesFolder;
			this.fileFolderBrowserExtension1.Type = NETCommon.FileFolderBrowserExtensionType.Folder;
			this.fileFolderBrowserExtension1.FileFolderSelected += new System.EventHandler(this.fileFolderBrowserExtension1_FileFolderSelected);
			// 
			// SettingsControl
			// 
			resources.ApplyResources(this, "$this");
			this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
			this.Controls.Add(this.txtProfilesFolder);
			this.Controls.Add(this.btnSignProfiles);
			this.Controls.Add(this.label1);
			this.Controls.Add(this.panelContainer);
			this.Name = "SettingsControl";
			this.ResumeLayout(false);
			this.PerformLayout();

        }

        #endregion
        private System.Windows.Forms.Panel panelContainer;
        private System.Windows.Forms.Label label1;
        private System.Windows.Forms.TextBox txtProfilesFolder;
        private System.Windows.Forms.Button btnSignProfiles;
        private NETCommon.FileFolderBrowserExtension fileFolderBrowserExtension1;
    }
}
