using System;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using NETCommon.UI.Controls;
using System.Collections.Generic;

namespace renteBex.Actions.Email
{
	public class EmailTextSignatureEditorForm : Form
	{
		IContainer components;
		CustomTabControl customTabControl1;
		TabPage tabPage1, tabPage2;
		CheckBox chkSignature;
		Button btnOK, btnCancel;
		TextBox bodyEditor;
		TextBox signatureEditor;
		TextBox txtDummy;
		Button btnVariables;
		NETCommon.VariableExtension variableExtension1;

		public string BodyText
		{
			get;
			private set;
		}
		public string SignatureText
		{
			get;
			private set;
		}
		public bool EnableSignature
		{
			get;
			private set;
		}
		public EmailTextSignatureEditorForm(string bodyText, string signatureText, bool enableSignature)
		{
			InitializeComponent();

			btnCancel.DialogResult = DialogResult.Cancel;
			this.CancelButton = btnCancel;

			this.BodyText = bodyText;
			this.SignatureText = signatureText;
			this.EnableSignature = enableSignature;
		}
		protected override void OnLoad(EventArgs e)
		{
			base.OnLoad(e);

			bodyEditor.Text = this.BodyText;
			signatureEditor.Text = this.SignatureText;
			chkSignature.Checked = this.EnableSignature;

			try
			{
                Rectangle rect = AppDomain.CurrentDomain.GetData("TextBodyRect") as Rectangle? ?? Rectangle.Empty;
                if (!rect.IsEmpty)
                {
                    this.StartPosition = FormStartPosition.Manual;
                    this.Location = rect.Location;
                    this.Size = rect.Size;
                }

                this.LocationChanged += UpdateLocationSize;
				this.SizeChanged += UpdateLocationSize;
			}
			catch
			{
			}

			NETCommon.ABitLater.Execute((s, a) =>
			{
				bodyEditor.Focus();
			}, 200);
		}
		void UpdateLocationSize(object sender, EventArgs e)
		{
			try
			{
			    Rectangle rect = this.Bounds;
			    if (!rect.Location.IsEmpty && rect.Width > 0 && rect.Height > 0)
			    {
			        AppDomain.CurrentDomain.SetData("TextBodyRect", rect);
			    }
			}
			catch
			{
			}
		}

		void btnOK_Click(object sender, EventArgs e)
		{
			this.BodyText = bodyEditor.Text;
			this.SignatureText = signatureEditor.Text;
			this.EnableSignature = chkSignature.Checked;

			this.DialogResult = DialogResult.OK;
		}

		void variableExtension1_VariableSelected(object sender, NETCommon.VariableExtensionEventArgs e)
		{
			TextBox tbx = null;

			if (customTabControl1.SelectedIndex == 0)
			{
				tbx = bodyEditor;
			}
			else if (customTabControl1.SelectedIndex == 1)
			{
				tbx = signatureEditor;
			}

			if (tbx.SelectionLength > 0)
			{
				tbx.Paste(e.Value);
			}
			else
			{
				tbx.AppendText(e.Value);
			}
			tbx.Select(tbx.Text.Length, 0);
			tbx.Focus();
			e.Cancel = true;
		}

		void variableExtension1_AddingCustomVariables(object sender, NETCommon.CustomVariablesEventArgs e)
		{
			try
			{
			    string[] Var_Names = (string[])AppDomain.CurrentDomain.GetData("ExtrVar.Names");
			    string[] Var_Values = (string[])AppDomain.CurrentDomain.GetData("Var.Names");

			    List<string> vars = new List<string>();

			    if (Var_Names != null)
			    {
			        vars.AddRange(Var_Names);
			    }

			    if (Var_Values != null)
			    {
			        vars.AddRange(Var_Values);
			    }

			    e.Variables = vars.ToArray();
			}
			catch
			{
			}
		}

		void customTabControl1_SelectedIndexChanged(object sender, EventArgs e)
		{
			switch (customTabControl1.SelectedIndex)
			{
				case 0:
					bodyEditor.Focus();
					break;
				case 1:
					signatureEditor.Focus();
					break;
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

		void InitializeComponent()
		{
			System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(EmailTextSignatureEditorForm));
            this.customTabControl1 = new NETCommon.UI.Controls.CustomTabControl();
            this.tabPage1 = new System.Windows.Forms.TabPage();
            this.bodyEditor = new System.Windows.Forms.TextBox();
            this.tabPage2 = new System.Windows.Forms.TabPage();
            this.signatureEditor = new System.Windows.Forms.TextBox();
            this.chkSignature = new System.Windows.Forms.CheckBox();
            this.btnOK = new System.Windows.Forms.Button();
            this.btnCancel = new System.Windows.Forms.Button();
            this.txtDummy = new System.Windows.Forms.TextBox();
            this.btnVariables = new System.Windows.Forms.Button();
            this.variableExtension1 = new NETCommon.VariableExtension();
            this.customTabControl1.SuspendLayout();
            this.tabPage1.SuspendLayout();
            this.tabPage2.SuspendLayout();
            this.SuspendLayout();
            // 
            // customTabControl1
            // 
            resources.ApplyResources(this.customTabControl1, "customTabControl1");
            this.customTabControl1.Controls.Add(this.tabPage1);
            this.customTabControl1.Controls.Add(this.tabPage2);
            this.customTabControl1.Name = "customTabControl1";
            this.customTabControl1.SelectedIndex = 0;
            this.customTabControl1.SelectedIndexChanged += new System.EventHandler(this.customTabControl1_SelectedIndexChanged);
            // 
            // tabPage1
            // 
            resources.ApplyResources(this.tabPage1, "tabPage1");
            this.tabPage1.Controls.Add(this.bodyEditor);
            this.tabPage1.Name = "tabPage1";
            this.tabPage1.UseVisualStyleBackColor = true;
            // 
            // bodyEditor
            // 
            resources.ApplyResources(this.bodyEditor, "bodyEditor");
            this.bodyEditor.Name = "bodyEditor";
            // 
            // tabPage2
            // 
            resources.ApplyResources(this.tabPage2, "tabPage2");
            this.tabPage2.Controls.Add(this.signatureEditor);
            this.tabPage2.Controls.Add(this.chkSignature);
            this.tabPage2.Name = "tabPage2";
            this.tabPage2.UseVisualStyleBackColor = true;
            // 
            // signatureEditor
            // 
            resources.ApplyResources(this.signatureEditor, "signatureEditor");
            this.signatureEditor.Name = "signatureEditor";
            // 
            // chkSignature
            // 
            resources.ApplyResources(this.chkSignature, "chkSignature");
            this.chkSignature.Name = "chkSignature";
            this.chkSignature.UseVisualStyleBackColor = true;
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
            // txtDummy
            // 
            resources.ApplyResources(this.txtDummy, "txtDummy");
            this.txtDummy.Name = "txtDummy";
            // 
            // btnVariables
            // 
            resources.ApplyResources(this.btnVariables, "btnVariables");
            this.btnVariables.Name = "btnVariables";
            this.btnVariables.UseVisualStyleBackColor = true;
            // 
            // variableExtension1
            // 
            this.variableExtension1.Button = this.btnVariables;
            this.variableExtension1.TextBox = this.txtDummy;
            this.variableExtension1.Variables = new string[] {
        "DATE",
        "TIME",
        "WSNAME",
        "NTUSER",
        "FILENAME",
        "FILEEXT"};
            this.variableExtension1.VariableSeparator = '%';
            this.variableExtension1.VariableSelected += new System.EventHandler<NETCommon.VariableExtensionEventArgs>(this.variableExtension1_VariableSelected);
            this.variableExtension1.AddingCustomVariables += new System.EventHandler<NETCommon.CustomVariablesEventArgs>(this.variableExtension1_AddingCustomVariables);
            // 
            // $this
            // 
            resources.ApplyResources(this, "$this");
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Controls.Add(this.txtDummy);
            this.Controls.Add(this.btnVariables);
            this.Controls.Add(this.btnCancel);
            this.Controls.Add(this.btnOK);
            this.Controls.Add(this.customTabControl1);
            this.Name = "EmailTextSignatureEditorForm";
            this.ShowIcon = false;
            this.ShowInTaskbar = false;
            this.customTabControl1.ResumeLayout(false);
            this.tabPage1.ResumeLayout(false);
            this.tabPage1.PerformLayout();
            this.tabPage2.ResumeLayout(false);
            this.tabPage2.PerformLayout();
            this.ResumeLayout(false);
            this.PerformLayout();

		}
	}
}
