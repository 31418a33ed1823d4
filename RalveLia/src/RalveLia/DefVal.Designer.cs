namespace RalveLia
{
    partial class DefVal
    {
        private System.ComponentModel.IContainer components = null;

        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(DefVal));
            this.label1 = new System.Windows.Forms.Label();
            this.textBoxVal = new System.Windows.Forms.TextBox();
            this.buttonPerc = new System.Windows.Forms.Button();
            this.buttonCancel = new System.Windows.Forms.Button();
            this.buttonOk = new System.Windows.Forms.Button();
            this.contextMenuStripPerc = new System.Windows.Forms.ContextMenuStrip(this.components);
            this.dATEToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.tIMEToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.fILENAMEToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.iNPUTFOLDERToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.iNPUTPATHToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.tEMPLATEToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.toolStripMenuItem2 = new System.Windows.Forms.ToolStripMenuItem();
            this.processIDPROCESSIDToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.toolStripMenuItem1 = new System.Windows.Forms.ToolStripSeparator();
            this.jobIDJOBIDToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.jobNameJOBNAMEToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.jobDescriptionJOBDESCToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.contextMenuStripPerc.SuspendLayout();
            this.SuspendLayout();
            // 
            // label1
            // 
            resources.ApplyResources(this.label1, "label1");
            this.label1.Name = "label1";
            // 
            // textBoxVal
            // 
            resources.ApplyResources(this.textBoxVal, "textBoxVal");
            this.textBoxVal.Name = "textBoxVal";
            // 
            // buttonPerc
            // 
            resources.ApplyResources(this.buttonPerc, "buttonPerc");
            this.buttonPerc.Name = "buttonPerc";
            this.buttonPerc.UseVisualStyleBackColor = true;
            this.buttonPerc.Click += new System.EventHandler(this.buttonPerc_Click);
            // 
            // buttonCancel
            // 
            this.buttonCancel.DialogResult = System.Windows.Forms.DialogResult.Cancel;
            resources.ApplyResources(this.buttonCancel, "buttonCancel");
            this.buttonCancel.Name = "buttonCancel";
            this.buttonCancel.UseVisualStyleBackColor = true;
            // 
            // buttonOk
            // 
            this.buttonOk.DialogResult = System.Windows.Forms.DialogResult.OK;
            resources.ApplyResources(this.buttonOk, "buttonOk");
            this.buttonOk.Name = "buttonOk";
            this.buttonOk.UseVisualStyleBackColor = true;
            // 
            // contextMenuStripPerc
            // 
            this.contextMenuStripPerc.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.dATEToolStripMenuItem,
            this.tIMEToolStripMenuItem,
            this.fILENAMEToolStripMenuItem,
            this.iNPUTFOLDERToolStripMenuItem,
            this.iNPUTPATHToolStripMenuItem,
            this.tEMPLATEToolStripMenuItem,
            this.toolStripMenuItem2,
            this.processIDPROCESSIDToolStripMenuItem,
            this.toolStripMenuItem1,
            this.jobNameJOBNAMEToolStripMenuItem,
            this.jobIDJOBIDToolStripMenuItem,
            this.jobDescriptionJOBDESCToolStripMenuItem});
            this.contextMenuStripPerc.Name = "contextMenuStripPerc";
            resources.ApplyResources(this.contextMenuStripPerc, "contextMenuStripPerc");
            this.contextMenuStripPerc.ItemClicked += new System.Windows.Forms.ToolStripItemClickedEventHandler(this.contextMenuStripPerc_ItemClicked);
            // 
            // dATEToolStripMenuItem
            // 
            this.dATEToolStripMenuItem.Name = "dATEToolStripMenuItem";
            resources.ApplyResources(this.dATEToolStripMenuItem, "dATEToolStripMenuItem");
            // 
            // tIMEToolStripMenuItem
            // 
            this.tIMEToolStripMenuItem.Name = "tIMEToolStripMenuItem";
            resources.ApplyResources(this.tIMEToolStripMenuItem, "tIMEToolStripMenuItem");
            // 
            // fILENAMEToolStripMenuItem
            // 
            this.fILENAMEToolStripMenuItem.Name = "fILENAMEToolStripMenuItem";
            resources.ApplyResources(this.fILENAMEToolStripMenuItem, "fILENAMEToolStripMenuItem");
            // 
            // iNPUTFOLDERToolStripMenuItem
            // 
            this.iNPUTFOLDERToolStripMenuItem.Name = "iNPUTFOLDERToolStripMenuItem";
            resources.ApplyResources(this.iNPUTFOLDERToolStripMenuItem, "iNPUTFOLDERToolStripMenuItem");
            // 
            // iNPUTPATHToolStripMenuItem
            // 
            this.iNPUTPATHToolStripMenuItem.Name = "iNPUTPATHToolStripMenuItem";
            resources.ApplyResources(this.iNPUTPATHToolStripMenuItem, "iNPUTPATHToolStripMenuItem");
            // 
            // tEMPLATEToolStripMenuItem
            // 
            this.tEMPLATEToolStripMenuItem.Name = "tEMPLATEToolStripMenuItem";
            resources.ApplyResources(this.tEMPLATEToolStripMenuItem, "tEMPLATEToolStripMenuItem");
            // 
            // toolStripMenuItem2
            // 
            this.toolStripMenuItem2.Name = "toolStripMenuItem2";
            resources.ApplyResources(this.toolStripMenuItem2, "toolStripMenuItem2");
            // 
            // processIDPROCESSIDToolStripMenuItem
            // 
            this.processIDPROCESSIDToolStripMenuItem.Name = "processIDPROCESSIDToolStripMenuItem";
            resources.ApplyResources(this.processIDPROCESSIDToolStripMenuItem, "processIDPROCESSIDToolStripMenuItem");
            // 
            // toolStripMenuItem1
            // 
            this.toolStripMenuItem1.Name = "toolStripMenuItem1";
            resources.ApplyResources(this.toolStripMenuItem1, "toolStripMenuItem1");
            // 
            // jobIDJOBIDToolStripMenuItem
            // 
            this.jobIDJOBIDToolStripMenuItem.Name = "jobIDJOBIDToolStripMenuItem";
            resources.ApplyResources(this.jobIDJOBIDToolStripMenuItem, "jobIDJOBIDToolStripMenuItem");
            // 
            // jobNameJOBNAMEToolStripMenuItem
            // 
            this.jobNameJOBNAMEToolStripMenuItem.Name = "jobNameJOBNAMEToolStripMenuItem";
            resources.ApplyResources(this.jobNameJOBNAMEToolStripMenuItem, "jobNameJOBNAMEToolStripMenuItem");
            // 
            // jobDescriptionJOBDESCToolStripMenuItem
            // 
            this.jobDescriptionJOBDESCToolStripMenuItem.Name = "jobDescriptionJOBDESCToolStripMenuItem";
            resources.ApplyResources(this.jobDescriptionJOBDESCToolStripMenuItem, "jobDescriptionJOBDESCToolStripMenuItem");
            // 
            // DefVal
            // 
            resources.ApplyResources(this, "$this");
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Controls.Add(this.buttonCancel);
            this.Controls.Add(this.buttonOk);
            this.Controls.Add(this.buttonPerc);
            this.Controls.Add(this.textBoxVal);
            this.Controls.Add(this.label1);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "DefVal";
            this.ShowIcon = false;
            this.ShowInTaskbar = false;
            this.contextMenuStripPerc.ResumeLayout(false);
            this.ResumeLayout(false);
            this.PerformLayout();
        }

        private System.Windows.Forms.Label label1;
        private System.Windows.Forms.TextBox textBoxVal;
        private System.Windows.Forms.Button buttonPerc;
        private System.Windows.Forms.Button buttonCancel;
        private System.Windows.Forms.Button buttonOk;
        private System.Windows.Forms.ContextMenuStrip contextMenuStripPerc;
        private System.Windows.Forms.ToolStripMenuItem dATEToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem tIMEToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem fILENAMEToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem iNPUTFOLDERToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem iNPUTPATHToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem tEMPLATEToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem toolStripMenuItem2;
        private System.Windows.Forms.ToolStripMenuItem processIDPROCESSIDToolStripMenuItem;
        private System.Windows.Forms.ToolStripSeparator toolStripMenuItem1;
        private System.Windows.Forms.ToolStripMenuItem jobIDJOBIDToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem jobNameJOBNAMEToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem jobDescriptionJOBDESCToolStripMenuItem;
    }
}
