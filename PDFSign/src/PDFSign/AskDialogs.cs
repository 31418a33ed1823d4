using System;
using System.Drawing;
using System.Windows.Forms;

namespace PDFSign
{
    /// <summary>
    /// A small dialog of labelled fields with OK and Cancel that remembers where it was closed.
    /// </summary>
    internal class AskForm : Form
    {
        private int top = 12;

        /// <summary>
        /// The dialog position when it was closed, so the next dialog can open there.
        /// </summary>
        public Point FinalLocation { get; private set; }

        internal AskForm(string title)
        {
            Text = title;
            FormBorderStyle = FormBorderStyle.FixedDialog;
            MaximizeBox = MinimizeBox = false;
            ShowInTaskbar = false;
        }

        internal T AddField<T>(string label, T control) where T : Control
        {
            Controls.Add(new Label { Text = label, Location = new Point(12, top + 3), AutoSize = true });
            control.SetBounds(130, top, 198, control.Height);
            Controls.Add(control);
            top += 30;
            return control;
        }

        protected override void OnLoad(EventArgs e)
        {
            Button ok = new Button { Text = "OK", DialogResult = DialogResult.OK, Location = new Point(172, top + 8) };
            Button cancel = new Button { Text = "Cancel", DialogResult = DialogResult.Cancel, Location = new Point(253, top + 8) };
            Controls.Add(ok);
            Controls.Add(cancel);
            AcceptButton = ok;
            CancelButton = cancel;
            ClientSize = new Size(340, top + 44);
            base.OnLoad(e);
        }

        protected override void OnFormClosed(FormClosedEventArgs e)
        {
            FinalLocation = Location;
            base.OnFormClosed(e);
        }
    }

    /// <summary>
    /// Asks which security profile encrypts the document.
    /// </summary>
    internal class AskProfile : AskForm
    {
        private readonly ComboBox profiles;

        public AskProfile(string profile) : base("PDFSign")
        {
            profiles = AddField("Security profile:", new ComboBox { DropDownStyle = ComboBoxStyle.DropDownList });
            profiles.Items.AddRange(PDFSign.GetSecurityProfiles());
            profiles.SelectedItem = profile;
        }

        /// <summary>
        /// The chosen security profile; empty when none is chosen.
        /// </summary>
        public string CrtProfile { get { return profiles.SelectedItem as string ?? ""; } }
    }

    /// <summary>
    /// Asks for the open and master passwords the document is encrypted with.
    /// </summary>
    internal class AskPassword : AskForm
    {
        private readonly TextBox open;
        private readonly TextBox master;

        public AskPassword() : base("PDFSign")
        {
            open = AddField("Open password:", new TextBox { UseSystemPasswordChar = true });
            master = AddField("Master password:", new TextBox { UseSystemPasswordChar = true });
        }

        public string PasswordOpen { get { return open.Text; } set { open.Text = value; } }
        public string PasswordMaster { get { return master.Text; } set { master.Text = value; } }
    }

    /// <summary>
    /// Asks for the password of an encrypted input document.
    /// </summary>
    internal class AskMaster : AskForm
    {
        private readonly TextBox password;

        public AskMaster() : base("PDFSign")
        {
            password = AddField("Master password:", new TextBox { UseSystemPasswordChar = true });
        }

        public string Password { get { return password.Text; } }
    }
}
