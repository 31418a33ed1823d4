/*
 * Fills the dialog from Application.Current.Config in the constructor and, when OK is pressed,
 * validates the folders, applies the Windows autostart setting, then writes the edited values back
 * to the config and pushes them into the live state: the stationery list, the Log flags and the
 * AppDomain date and time format data. The isService flag decides both whether the
 * auto-start-processing choice is loaded and whether it is saved. Export and import go through
 * Application.Current. After an import the application restarts itself instead of returning from
 * the dialog.
 */
using System;
using System.Windows.Forms;
using NETCommon;
using NETCommon.UI.Utils;
using NETCommon.Shell;
using ProcessingFramework.Services;
using renteBex.Core.Properties;
using NETCommon.App;

namespace renteBex.Core.UI
{
	public partial class GeneralSettingsForm : System.Windows.Forms.Form
	{
		private NETCommon.UI.Controls.CustomTabControl customTabControl1;
		private System.Windows.Forms.TabPage tabPage1;
		private System.Windows.Forms.Button btnOK;
		private System.Windows.Forms.Button btnCancel;
		private System.Windows.Forms.Button btnStationeryFolder;
		private System.Windows.Forms.TextBox txtStationeryFolder;
		private NETCommon.UI.Controls.GroupHeaderControl groupHeaderControl1;
		private FileFolderBrowserExtension fileFolderBrowserExtension1;
		private System.Windows.Forms.Button btnLogFolder;
		private System.Windows.Forms.TextBox txtLogFolder;
		private NETCommon.UI.Controls.GroupHeaderControl groupHeaderControl2;
		private FileFolderBrowserExtension fileFolderBrowserExtension2;
		private System.Windows.Forms.TabPage tabPage2;
		private System.Windows.Forms.CheckBox chkAutoStartApp;
		private System.Windows.Forms.CheckBox chkAutoStartProcessing;
		private NETCommon.UI.Controls.GroupHeaderControl groupHeaderControl3;
		private System.Windows.Forms.TabPage tabPage3;
		private NETCommon.UI.Controls.CommonAboutControl commonAboutControl1;
		private System.Windows.Forms.TabPage pageEmail;
		private System.Windows.Forms.Label label4;
		private System.Windows.Forms.TextBox txtSMTPPassword;
		private System.Windows.Forms.Label label3;
		private System.Windows.Forms.TextBox txtSMTPUser;
		private System.Windows.Forms.Label label2;
		private System.Windows.Forms.TextBox txtSMTPPort;
		private System.Windows.Forms.Label label1;
		private System.Windows.Forms.TextBox txtSMTPServer;
		private NETCommon.UI.Controls.GroupHeaderControl groupHeaderControl4;
		private System.Windows.Forms.Button btnOpenStat;
		private System.Windows.Forms.Button btnOpenLog;
		private System.Windows.Forms.Button btnTest;
		private System.Windows.Forms.Label label5;
		private NETCommon.UI.Controls.GroupHeaderControl groupHeaderControl5;
		private System.Windows.Forms.TextBox txtTestTo;
		private System.Windows.Forms.Label label6;
		private System.Windows.Forms.TextBox txtTestFrom;
		private System.Windows.Forms.Button btnServiceConfiguration;
		private System.Windows.Forms.CheckBox chkEnableLog;
		private System.Windows.Forms.Button btnExportSettings;
		private Button btnImportSettings;
		/// <summary>
		/// Set once by the constructor. When true, AutoStartProcessing is neither shown nor written
		/// back.
		/// </summary>
		private bool isService = false;
		private bool isTS = false;
		private CheckBox chkStopServiceOnError;
		private ComboBox cmbTimeFormat;
		private Label label7;
		private ComboBox cmbDateFormat;
		private Label label8;
		private NETCommon.UI.Controls.GroupHeaderControl groupHeaderControl9;
		private CheckBox chkDebugLog;
		
		/// <summary>
		/// When set before the form loads, OnLoad selects the last tab page, which holds the about
		/// control.
		/// </summary>
		public bool ShowInfo { get; set; }

		public GeneralSettingsForm(bool isService)
		{
			// Must run first, because every control used below is created here.
			InitializeComponent();
			this.ShowInfo = false;
			this.isService = isService;
			commonAboutControl1.Init("renteBex.NET-Server", "http://www.vendor.example", "mailto:support@vendor.example");
			commonAboutControl1.SetLogo(renteBex.Core.Properties.Resources.rentebex_server_logo_48);
			txtStationeryFolder.Text = Application.Current.Config.StationeryFolder;
			txtLogFolder.Text = Application.Current.Config.LogFolder;
			txtSMTPServer.Text = Application.Current.Config.SmtpServer;
			txtSMTPPort.Text = Application.Current.Config.SmtpPort.ToString();
			txtSMTPUser.Text = Application.Current.Config.SmtpUser;
			txtSMTPPassword.Text = Application.Current.Config.SmtpPassword;
			chkStopServiceOnError.Checked = Application.Current.Config.OnErrorStopService;
			cmbDateFormat.Text = Application.Current.Config.DateFormat;
			cmbTimeFormat.Text = Application.Current.Config.TimeFormat;

			// In service mode the checkbox stays disabled and unchecked, so the stored value is
			// not displayed.
			if (isService)
			{
				chkAutoStartProcessing.Enabled = false;
			}
			else
			{
				chkAutoStartProcessing.Checked = Application.Current.Config.AutoStartProcessing;
			}
			bool autoPath = false;
			// A false result disables the checkbox. Otherwise autoPath carries the current
			// autostart state into it.
			if (!NETApplication.GetAutoStart(true, ref autoPath))
			{
				chkAutoStartApp.Enabled = false;
			}
			else chkAutoStartApp.Checked = autoPath;

            if (DesignMode) return;
            if (!Application.Current.IsProtected)
            {
                commonAboutControl1.HideActivateButton(false);
            }
            chkEnableLog.Checked = Application.Current.Config.ErrorLog;
            chkDebugLog.Checked = Application.Current.Config.Debug;
			// Called directly because assigning Checked raises CheckedChanged only when the value
			// actually changes. Without this call the debug checkbox's Enabled state could stay
			// out of step with the loaded value.
			chkEnableLog_CheckedChanged(chkEnableLog, EventArgs.Empty);
		}


		private void fileFolderBrowserExtension1_FileFolderSelected(object sender, System.EventArgs e)
		{
		}

		protected override void OnLoad(System.EventArgs e)
		{
			base.OnLoad(e);
			btnServiceConfiguration.Visible = Application.InstalledAsService;
			if (this.ShowInfo)
			{
				// Tab pages were added in the order general, folders, email, about, so Count - 1
				// selects the about page.
				customTabControl1.SelectedIndex = customTabControl1.TabPages.Count - 1;
			}
		}

		private void btnOK_Click(object sender, System.EventArgs e)
		{
			string stFolder = txtStationeryFolder.Text.Trim();
			// The text keeps its environment variables when stored (see the StationeryFolder
			// assignment below). Only the expanded form is used for the existence check and for
			// reading files, so "%APPDATA%\X" is saved exactly as typed.
			string expFolder = Environment.ExpandEnvironmentVariables(stFolder);

			if (!FileName.SafeFolderExists(expFolder))
			{
				AppMessageBox.DisplayWarning(Resources.strAccessStationeryFolder);
				txtStationeryFolder.Focus();
				return;
			}
			string logFolder = txtLogFolder.Text.Trim();
			// Unlike the stationery folder, the log folder is checked exactly as typed, with no
			// expansion.
			if (!FileName.SafeFolderExists(logFolder))
			{
				AppMessageBox.DisplayWarning(Resources.strAccessLogFolder);
				txtLogFolder.Focus();
				return;
			}
			// Autostart is applied before any config value is written. If it fails, the config
			// stays untouched and the dialog stays open.
			if (!NETApplication.SetAutoStart(true, chkAutoStartApp.Checked, ""))
			{
				AppMessageBox.DisplayWarning(Resources.strFailedToChangeAutostart);
				return;
			}
			Application.Current.Config.SmtpServer = txtSMTPServer.Text;
			int tmp = 0;
			// Any text that does not parse, for example "" or "abc", is saved as port 25.
			if (!int.TryParse(txtSMTPPort.Text, out tmp)) tmp = 25;
			Application.Current.Config.SmtpPort = tmp;
			Application.Current.Config.SmtpUser = txtSMTPUser.Text;
			Application.Current.Config.SmtpPassword = txtSMTPPassword.Text;
			Application.Current.Config.OnErrorStopService = chkStopServiceOnError.Checked;
			Application.Current.Config.StationeryFolder = stFolder;
			// Reloads the stationeries at once from the expanded folder, so the new folder takes
			// effect without a restart.
			Application.Current.Stationeries.ReadFiles(expFolder, Application.Current.Config.CreateStationeryDefaults());

			if (!isService)
			{
				Application.Current.Config.AutoStartProcessing = chkAutoStartProcessing.Checked;
			}
            // Debug is stored as true only when logging is also enabled. Debug checked with
            // logging off stores false.
            Application.Current.Config.Debug = chkEnableLog.Checked && chkDebugLog.Checked;
			Application.Current.Config.ErrorLog = chkEnableLog.Checked;
			Log.LogErrors = Application.Current.Config.ErrorLog;
			Log.LogWarnings = Application.Current.Config.ErrorLog;
			// Since Debug already includes the logging check, this comes out equal to Debug.
			Log.LogInformation = Application.Current.Config.Debug && Log.LogErrors;
			Application.Current.Config.DateFormat = cmbDateFormat.Text;
			Application.Current.Config.TimeFormat = cmbTimeFormat.Text;
			AppDomain.CurrentDomain.SetData("DateFormat", cmbDateFormat.Text);
			AppDomain.CurrentDomain.SetData("TimeFormat", cmbTimeFormat.Text);
			// Setting DialogResult closes the modal dialog. The early returns above leave it open,
			// because btnOK has no DialogResult of its own.
			this.DialogResult = DialogResult.OK;
		}

		private void btnOpenStat_Click(object sender, System.EventArgs e)
		{
			OpenFolder(txtStationeryFolder.Text);
		}

		private void btnOpenLog_Click(object sender, System.EventArgs e)
		{
			OpenFolder(txtLogFolder.Text);
		}

		private void OpenFolder(string f)
		{
			try
			{
				// The using only disposes the returned Process handle. Any exception, such as a
				// missing folder, is swallowed, so the click then does nothing visible.
				using (System.Diagnostics.Process.Start(f))
				{
				}
			}
			catch
			{
			}
		}

		private void btnTest_Click(object sender, System.EventArgs e)
		{
			try
			{
				// int.Parse throws on a non-numeric port. The catch below reports that as a failed
				// test, unlike OK, which falls back to 25.
				System.Net.Mail.SmtpClient client = new System.Net.Mail.SmtpClient(txtSMTPServer.Text, int.Parse(txtSMTPPort.Text));
				// Credentials are attached only when a user name is entered. An empty user sends
				// without authentication.
				if (!string.IsNullOrEmpty(txtSMTPUser.Text))
				{
					client.Credentials = new System.Net.NetworkCredential(txtSMTPUser.Text, txtSMTPPassword.Text);
				}
				client.Send(txtTestFrom.Text, txtTestTo.Text, "Test", "test");
				AppMessageBox.DisplayMessage(Resources.strTestEmailSuccess);
			}
			catch (Exception ex)
			{
				AppMessageBox.DisplayError(Resources.strTestEmailFailed, ex);
			}
		}

		private void btnServiceConfiguration_Click(object sender, System.EventArgs e)
		{
			SCM.ConfigureServiceAccount("renteBexServer");
		}

		private void btnExportSettings_Click(object sender, System.EventArgs e)
		{
			string file;
			string error;
			// SaveServerConfig returns the path of the file it wrote. That file is moved only if
			// the user picks a target; a cancelled save dialog returns without moving it.
			if (!Application.Current.SaveServerConfig(out file, "ipscx", out error))
			{
				AppMessageBox.DisplayError(Resources.strErrorSaveSettings + "\r\n" + error);
			}
			else
			{
				string sf = FileFolderSelection.GetSaveFileName("renteBex.NET-Server|*.ipscx", "", "renteBex.NET-Server");
				if (string.IsNullOrEmpty(sf)) return;
				FileName.SafeMoveFile(file, sf);
			}
		}

		private void btnImportSettings_Click(object sender, EventArgs e)
		{
			string sf = FileFolderSelection.GetOpenFileName("renteBex.NET-Server|*.ipscx");
			if (string.IsNullOrEmpty(sf))
			{
			}
			else
			{
				Application.Current.ImportServerConfig(sf);
				string p = Folders.GetCurrentProcessPath();
				// Starts a new instance with "/restart" and then kills the current process, so the
				// imported settings take effect and this dialog never returns a result.
				System.Diagnostics.Process.Start(p, "/restart");
				System.Diagnostics.Process.GetCurrentProcess().Kill();
			}
		}

		private void chkEnableLog_CheckedChanged(object sender, EventArgs e)
		{
			// Debug logging can only be chosen while logging is enabled, which matches the rule
			// applied when saving.
			chkDebugLog.Enabled = chkEnableLog.Checked;
		}
	}
}
