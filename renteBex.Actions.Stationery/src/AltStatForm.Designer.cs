using System;
using System.ComponentModel;
using System.Windows.Forms;

namespace renteBex.Actions.Stationery
{
    partial class AltStatForm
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

        #region Windows Form Designer generated code

        /// <summary>
        /// Required method for Designer support - do not modify
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(AltStatForm));
            this.groupHeaderControl1 = new NETCommon.UI.Controls.GroupHeaderControl();
            this.fileFolderBrowserExtension1 = new NETCommon.FileFolderBrowserExtension();
            this.btnBrowse = new System.Windows.Forms.Button();
            this.txtAltFilePath = new System.Windows.Forms.TextBox();
            this.btnOK = new System.Windows.Forms.Button();
            this.btnCancel = new System.Windows.Forms.Button();
            this.panelCont = new System.Windows.Forms.Panel();
            this.btnClear = new System.Windows.Forms.Button();
            this.error = new System.Windows.Forms.ErrorProvider(this.components);
            ((System.ComponentModel.ISupportInitialize)(this.error)).BeginInit();
            this.SuspendLayout();
            // 
            // groupHeaderControl1
            // 
            resources.ApplyResources(this.groupHeaderControl1, "groupHeaderControl1");
            this.groupHeaderControl1.Name = "groupHeaderControl1";
            // 
            // fileFolderBrowserExtension1
            // 
            this.fileFolderBrowserExtension1.Button = this.btnBrowse;
            this.fileFolderBrowserExtension1.Filter = "PDF (*.PDF) |*.PDF";
            this.fileFolderBrowserExtension1.TextBox = this.txtAltFilePath;
            this.fileFolderBrowserExtension1.Type = NETCommon.FileFolderBrowserExtensionType.OpenFile;
            this.fileFolderBrowserExtension1.FileFolderSelected += new System.EventHandler(this.fileFolderBrowserExtension1_FileFolderSelected);
            // 
            // btnBrowse
            // 
            resources.ApplyResources(this.btnBrowse, "btnBrowse");
            this.btnBrowse.Name = "btnBrowse";
            this.btnBrowse.UseVisualStyleBackColor = true;
            // 
            // txtAltFilePath
            // 
            resources.ApplyResources(this.txtAltFilePath, "txtAltFilePath");
            this.txtAltFilePath.Name = "txtAltFilePath";
            this.txtAltFilePath.ReadOnly = true;
            // 
            // btnOK
            // 
            resources.ApplyResources(this.btnOK, "btnOK");
            this.btnOK.Name = "btnOK";
            this.btnOK.UseVisualStyleBackColor = true;
            this.btnOK.Click += new System.EventHandler(this.btnOK_Click);
            // 
            // btnCancel
            // 
            resources.ApplyResources(this.btnCancel, "btnCancel");
            this.btnCancel.Name = "btnCancel";
            this.btnCancel.UseVisualStyleBackColor = true;
            // 
            // panelCont
            // 
            resources.ApplyResources(this.panelCont, "panelCont");
            this.panelCont.Name = "panelCont";
            // 
            // btnClear
            // 
            resources.ApplyResources(this.btnClear, "btnClear");
            this.btnClear.Name = "btnClear";
            this.btnClear.UseVisualStyleBackColor = true;
            this.btnClear.Click += new System.EventHandler(this.btnClear_Click);
            // 
            // error
            // 
            this.error.ContainerControl = this;
            // 
            // AltStatForm
            // 
            resources.ApplyResources(this, "$this");
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Controls.Add(this.btnClear);
            this.Controls.Add(this.panelCont);
            this.Controls.Add(this.btnCancel);
            this.Controls.Add(this.btnOK);
            this.Controls.Add(this.btnBrowse);
            this.Controls.Add(this.txtAltFilePath);
            this.Controls.Add(this.groupHeaderControl1);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "AltStatForm";
            this.ShowIcon = false;
            this.ShowInTaskbar = false;
            ((System.ComponentModel.ISupportInitialize)(this.error)).EndInit();
            this.ResumeLayout(false);
            this.PerformLayout();

        }

        #endregion

        private NETCommon.UI.Controls.GroupHeaderControl groupHeaderControl1;
        private NETCommon.FileFolderBrowserExtension fileFolderBrowserExtension1;
        private System.Windows.Forms.TextBox txtAltFilePath;
        private System.Windows.Forms.Button btnBrowse;
        private System.Windows.Forms.Button btnOK;
        private System.Windows.Forms.Button btnCancel;
        private System.Windows.Forms.Panel panelCont;
        private Button btnClear;
        private ErrorProvider error;
    }
}
