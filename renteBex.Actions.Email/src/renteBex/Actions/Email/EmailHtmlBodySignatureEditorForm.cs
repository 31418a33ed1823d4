/*
 * Dialog that lets the user edit the HTML body and the HTML signature in two plain multi-line text
 * boxes, with a check box that turns the signature on. The constructor stores the given values in
 * the three properties, OnLoad copies them into the controls, and OK copies the controls back.
 * After Cancel the properties therefore still hold the values that were passed in.
 */
using System;
using System.Drawing;
using System.Windows.Forms;
using NETCommon.UI.Controls;

namespace renteBex.Actions.Email
{
	/// <summary>
	/// Edits the HTML source of the body and of the signature; the counterpart of
	/// EmailTextSignatureEditorForm for HTML messages.
	/// </summary>
	public class EmailHtmlBodySignatureEditorForm : Form
	{
		TextBox bodyEditor = new TextBox(), signatureEditor = new TextBox();
		CheckBox chkSignature = new CheckBox { Text = "Signature", Location = new Point(8, 8) };

		public string BodyText { get; private set; }
		public string SignatureText { get; private set; }
		public bool EnableSignature { get; private set; }

		public EmailHtmlBodySignatureEditorForm(string bodyHtml, string signatureHtml, bool enableSignature)
		{
			BodyText = bodyHtml;
			SignatureText = signatureHtml;
			EnableSignature = enableSignature;

			Text = "E-mail HTML";
			ClientSize = new Size(480, 360);
			ShowIcon = ShowInTaskbar = false;
			CustomTabControl tabs = new CustomTabControl { Location = new Point(8, 8), Size = new Size(464, 310), Anchor = AnchorStyles.Left | AnchorStyles.Right | AnchorStyles.Top | AnchorStyles.Bottom };
			TabPage tabBody = new TabPage("Body editor"), tabSignature = new TabPage("Signature");
			// Both editors take Enter and Tab as text instead of moving focus, scroll both ways
			// and fill their tab page.
			foreach (TextBox editor in new[] { bodyEditor, signatureEditor })
			{
				editor.Multiline = editor.AcceptsReturn = editor.AcceptsTab = true;
				editor.ScrollBars = ScrollBars.Both;
				editor.Dock = DockStyle.Fill;
			}
			Panel sigPanel = new Panel { Dock = DockStyle.Top, Height = 32 };
			sigPanel.Controls.Add(chkSignature);
			tabBody.Controls.Add(bodyEditor);
			// The editor is added before the panel so that docking places the panel at the top
			// first and the filling editor takes only the space below it.
			tabSignature.Controls.Add(signatureEditor);
			tabSignature.Controls.Add(sigPanel);
			tabs.TabPages.Add(tabBody);
			tabs.TabPages.Add(tabSignature);
			Button btnOK = new Button { Text = "OK", Location = new Point(8, 328), Anchor = AnchorStyles.Left | AnchorStyles.Bottom };
			Button btnCancel = new Button { Text = "Cancel", Location = new Point(89, 328), Anchor = AnchorStyles.Left | AnchorStyles.Bottom, DialogResult = DialogResult.Cancel };
			// OK carries no DialogResult of its own; its handler sets one after copying the edits,
			// which closes the dialog.
			btnOK.Click += btnOK_Click;
			Controls.AddRange(new Control[] { tabs, btnOK, btnCancel });
			CancelButton = btnCancel;
		}

		protected override void OnLoad(EventArgs e)
		{
			base.OnLoad(e);
			bodyEditor.Text = BodyText;
			signatureEditor.Text = SignatureText;
			chkSignature.Checked = EnableSignature;
		}

		void btnOK_Click(object sender, EventArgs e)
		{
			BodyText = bodyEditor.Text;
			SignatureText = signatureEditor.Text;
			EnableSignature = chkSignature.Checked;
			DialogResult = DialogResult.OK;
		}
	}
}
