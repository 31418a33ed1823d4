/*
 * User control showing the Notes fields as five labelled rows, with LoadFrom copying a
 * NotesSettings object into them and SaveTo copying them back.
 */
using System.Drawing;
using System.Windows.Forms;

namespace renteBex.Actions.Email
{
	/// <summary>
	/// The Notes fields of the engine settings: server, database, password, sender and what to do
	/// with the message (0 send and keep a copy, 1 save, 2 save marked as read).
	/// </summary>
	public class NotesSettingsControl : UserControl
	{
		TextBox txtServer = new TextBox(), txtDatabase = new TextBox(), txtPassword = new TextBox(), txtFrom = new TextBox();
		ComboBox cmbSending = new ComboBox();

		public NotesSettingsControl()
		{
			// The password is masked on screen only; SaveTo still copies its text unchanged into
			// the settings.
			txtPassword.UseSystemPasswordChar = true;
			cmbSending.DropDownStyle = ComboBoxStyle.DropDownList;
			cmbSending.Items.AddRange(new object[] { "Send and keep a copy", "Save only", "Save and mark as read" });
			cmbSending.SelectedIndex = 0;
			Control[] fields = { txtServer, txtDatabase, txtPassword, txtFrom, cmbSending };
			string[] labels = { "Server:", "Database:", "Password:", "From:", "Sending:" };
			for (int i = 0; i < fields.Length; i++)
			{
				Controls.Add(new Label { Text = labels[i], Location = new Point(0, 3 + i * 26), Size = new Size(75, 15) });
				fields[i].Location = new Point(80, i * 26);
				fields[i].Width = 220;
				Controls.Add(fields[i]);
			}
		}

		public void LoadFrom(NotesSettings settings)
		{
			txtServer.Text = settings.ServerName;
			txtDatabase.Text = settings.DatabaseFile;
			txtPassword.Text = settings.Password;
			txtFrom.Text = settings.From;
			// A stored option outside 0 to 2 shows as the first entry instead of throwing.
			cmbSending.SelectedIndex = settings.SendingOption >= 0 && settings.SendingOption < cmbSending.Items.Count ? settings.SendingOption : 0;
		}

		public void SaveTo(NotesSettings settings)
		{
			settings.ServerName = txtServer.Text;
			settings.DatabaseFile = txtDatabase.Text;
			settings.Password = txtPassword.Text;
			settings.From = txtFrom.Text;
			// The list is a drop-down list whose selection is set in the constructor and in
			// LoadFrom, so this control's code stores 0, 1 or 2 here.
			settings.SendingOption = cmbSending.SelectedIndex;
		}
	}
}
