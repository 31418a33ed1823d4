/*
 * Asks for an account and password in a small modal dialog, then passes both to sc.exe config as
 * the logon of the named service and waits for it to finish. A nonzero exit code shows sc.exe's
 * output, and an exception while starting or reading the process shows its message, both in an
 * error box titled with the service name.
 */
using System;
using System.Diagnostics;
using System.Drawing;
using System.Windows.Forms;

namespace ProcessingFramework.Services
{
    /// <summary>
    /// Service control: sets the account a Windows service logs on with, through the system's
    /// service configuration tool (sc.exe).
    /// </summary>
    public static class SCM
    {
        public static void ConfigureServiceAccount(string serviceName)
        {
            using (Form frm = new Form { Text = serviceName, ClientSize = new Size(300, 100), FormBorderStyle = FormBorderStyle.FixedDialog, MaximizeBox = false, MinimizeBox = false, StartPosition = FormStartPosition.CenterParent })
            {
                TextBox txtAccount = new TextBox { Location = new Point(90, 10), Width = 200, Text = Environment.UserDomainName + "\\" + Environment.UserName };
                TextBox txtPassword = new TextBox { Location = new Point(90, 38), Width = 200, UseSystemPasswordChar = true };
                Button btnOK = new Button { Text = "OK", DialogResult = DialogResult.OK, Location = new Point(134, 68) };
                Button btnCancel = new Button { Text = "Cancel", DialogResult = DialogResult.Cancel, Location = new Point(215, 68) };
                frm.Controls.AddRange(new Control[] { new Label { Text = "Account", Location = new Point(10, 13), AutoSize = true }, new Label { Text = "Password", Location = new Point(10, 41), AutoSize = true }, txtAccount, txtPassword, btnOK, btnCancel });
                frm.AcceptButton = btnOK;
                frm.CancelButton = btnCancel;
                // Cancel or closing the dialog returns before sc.exe runs.
                if (frm.ShowDialog() != DialogResult.OK)
                    return;
                try
                {
                    ProcessStartInfo psi = new ProcessStartInfo("sc.exe", string.Format("config \"{0}\" obj= \"{1}\" password= \"{2}\"", serviceName, txtAccount.Text, txtPassword.Text)) { UseShellExecute = false, CreateNoWindow = true, RedirectStandardOutput = true };
                    using (Process p = Process.Start(psi))
                    {
                        // The output is read to its end before waiting, so a full redirected pipe
                        // cannot block sc.exe while this thread waits for it to exit.
                        string output = p.StandardOutput.ReadToEnd();
                        p.WaitForExit();
                        if (p.ExitCode != 0)
                            MessageBox.Show(output, serviceName, MessageBoxButtons.OK, MessageBoxIcon.Error);
                    }
                }
                catch (Exception ex)
                {
                    MessageBox.Show(ex.Message, serviceName, MessageBoxButtons.OK, MessageBoxIcon.Error);
                }
            }
        }
    }
}
