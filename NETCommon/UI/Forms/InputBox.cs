/*
 * Shows a modal one-line prompt built in code and titled with AppMessageBox.Caption.
 */
using System.Drawing;
using System.Windows.Forms;
using NETCommon.UI.Utils;

namespace NETCommon.UI.Forms
{
	public static class InputBox
	{
		/// <summary>
		/// Asks for one line of text; null when cancelled.
		/// </summary>
		public static string Ask(string prompt, string defaultValue)
		{
			using (Form form = new Form())
			{
				Label label = new Label { Text = prompt, Location = new Point(10, 10), AutoSize = true };
				TextBox text = new TextBox { Text = defaultValue, Location = new Point(10, 35), Width = 300 };
				Button ok = new Button { Text = "OK", DialogResult = DialogResult.OK, Location = new Point(154, 70) };
				Button cancel = new Button { Text = "Cancel", DialogResult = DialogResult.Cancel, Location = new Point(235, 70) };
				form.Text = AppMessageBox.Caption;
				form.ClientSize = new Size(320, 105);
				form.FormBorderStyle = FormBorderStyle.FixedDialog;
				form.StartPosition = FormStartPosition.CenterParent;
				form.MinimizeBox = form.MaximizeBox = form.ShowInTaskbar = false;
				// Enter and Escape act as OK and Cancel through AcceptButton and CancelButton.
				// Closing the window also yields Cancel, so Ask returns null.
				form.AcceptButton = ok;
				form.CancelButton = cancel;
				form.Controls.AddRange(new Control[] { label, text, ok, cancel });
				// The text is read here, before the using block disposes the form.
				return form.ShowDialog() == DialogResult.OK ? text.Text : null;
			}
		}
	}
}
