/*
 * Compose dialog built in code: four labelled rows for To, Cc, Bcc and Subject, a body box, an
 * HTML flag, an optional sending choice and Send and Cancel buttons. The address boxes are filled
 * from the caller's recipient collection, and Send rewrites that same collection in place, while
 * Cancel leaves it untouched. The caller sets and reads body, subject and HTML through the
 * properties and reads the chosen sending option after the dialog closes.
 */
using System;
using System.Drawing;
using System.Windows.Forms;

namespace renteBex.Actions.Email
{
	/// <summary>
	/// The compose dialog of an interactive send: the user checks the addresses, subject and body
	/// before the message goes out. The To, Cc and Bcc boxes replace those recipients of the
	/// collection on OK; From recipients stay. A Notes sending option of -1 hides its list.
	/// </summary>
	public class MailForm : Form
	{
		RecipientCollection recipients;
		TextBox txtTo = new TextBox(), txtCc = new TextBox(), txtBcc = new TextBox(), txtSubject = new TextBox();
		TextBox txtBody = new TextBox { Multiline = true, ScrollBars = ScrollBars.Both, AcceptsReturn = true };
		CheckBox chkHtml = new CheckBox { Text = "HTML" };
		ComboBox cmbSending = new ComboBox { DropDownStyle = ComboBoxStyle.DropDownList };

		public MailForm(RecipientCollection recipients, int notesSendingOption)
		{
			this.recipients = recipients;
			Text = "E-Mail";
			ClientSize = new Size(480, 400);
			ShowIcon = ShowInTaskbar = false;

			TextBox[] boxes = { txtTo, txtCc, txtBcc, txtSubject };
			string[] labels = { "To:", "CC:", "BCC:", "Subject:" };
			RecipientType[] types = { RecipientType.To, RecipientType.Cc, RecipientType.Bcc };
			// Row i sits 26 pixels below row i-1. Only the first three rows map to a recipient
			// type, so Subject starts empty. For example, To recipients a@x and b@y give the To
			// box "a@x;b@y".
			for (int i = 0; i < boxes.Length; i++)
			{
				Controls.Add(new Label { Text = labels[i], Location = new Point(8, 11 + i * 26), Size = new Size(60, 15) });
				boxes[i].Location = new Point(72, 8 + i * 26);
				boxes[i].Size = new Size(400, 20);
				boxes[i].Anchor = AnchorStyles.Left | AnchorStyles.Right | AnchorStyles.Top;
				Controls.Add(boxes[i]);
				if (i < types.Length)
					foreach (Recipient rec in recipients)
						if (rec.Type == types[i])
							boxes[i].Text += (boxes[i].Text.Length > 0 ? ";" : "") + rec.Address;
			}
			txtBody.Location = new Point(8, 112);
			txtBody.Size = new Size(464, 244);
			txtBody.Anchor = AnchorStyles.Left | AnchorStyles.Right | AnchorStyles.Top | AnchorStyles.Bottom;
			chkHtml.Location = new Point(8, 366);
			chkHtml.Anchor = AnchorStyles.Left | AnchorStyles.Bottom;
			cmbSending.Items.AddRange(new object[] { "Send and keep a copy", "Save only", "Save and mark as read" });
			cmbSending.Location = new Point(120, 366);
			cmbSending.Width = 170;
			cmbSending.Anchor = AnchorStyles.Left | AnchorStyles.Bottom;
			cmbSending.Visible = notesSendingOption >= 0;
			// An out-of-range option falls back to the first entry; with -1 the list is hidden and
			// SendingOption then reports 0.
			cmbSending.SelectedIndex = notesSendingOption >= 0 && notesSendingOption < cmbSending.Items.Count ? notesSendingOption : 0;
			Button btnOK = new Button { Text = "Send", Location = new Point(316, 366), Anchor = AnchorStyles.Right | AnchorStyles.Bottom };
			Button btnCancel = new Button { Text = "Cancel", Location = new Point(397, 366), Anchor = AnchorStyles.Right | AnchorStyles.Bottom, DialogResult = DialogResult.Cancel };
			btnOK.Click += btnOK_Click;
			Controls.AddRange(new Control[] { txtBody, chkHtml, cmbSending, btnOK, btnCancel });
			// No button is triggered by Enter, so pressing it in a single-line box does not send.
			AcceptButton = null;
			CancelButton = btnCancel;
		}

		public bool IsHtml
		{
			get { return chkHtml.Checked; }
			set { chkHtml.Checked = value; }
		}

		public string BodyText
		{
			get { return txtBody.Text; }
			set { txtBody.Text = value; }
		}

		public string Subject
		{
			get { return txtSubject.Text; }
			set { txtSubject.Text = value; }
		}

		public int SendingOption
		{
			get { return cmbSending.SelectedIndex; }
		}

		void btnOK_Click(object sender, EventArgs e)
		{
			// Walks backwards so RemoveAt does not shift entries not yet visited. From recipients
			// are kept because the form never shows them and so cannot re-add them.
			for (int i = recipients.Count - 1; i >= 0; i--)
				if (recipients[i].Type != RecipientType.From)
					recipients.RemoveAt(i);
			AddRecipients(txtTo, RecipientType.To);
			AddRecipients(txtCc, RecipientType.Cc);
			AddRecipients(txtBcc, RecipientType.Bcc);
			DialogResult = DialogResult.OK;
		}

		void AddRecipients(TextBox box, RecipientType type)
		{
			// Commas and semicolons both separate addresses, and each piece is trimmed; "a@x;
			// b@y,,c@z" adds three recipients, and blank or all-space pieces add none.
			foreach (string addr in box.Text.Split(new char[] { ',', ';' }, StringSplitOptions.RemoveEmptyEntries))
				if (addr.Trim().Length > 0)
					recipients.Add(new Recipient { Address = addr.Trim(), Type = type });
		}
	}
}
