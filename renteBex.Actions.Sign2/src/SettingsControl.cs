/*
 * Hosts a PDFSignUI signing panel inside a user control and keeps a folder text box in step with
 * the panel's profiles folder. The constructor sets the panel to show only profile management and
 * loads the folder from the global SignProfiles setting. SetCurrentProfileName later moves it to a
 * stored folder and profile. After that, the loaded flag lets edits in the text box reload
 * profiles. SignFile signs a PDF in place with the panel's current signer.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Linq;
using System.Text;
using System.Windows.Forms;
using PDFSign;
using NETCommon;
using NETCommon.Shell;
using NETCommon.DataAccessLayer;
using NETCommon.Variables;
using renteBex.Actions;

namespace renteBex.Actions.Sign2
{
	public partial class SettingsControl : UserControl
	{
		private PDFSignUI ui = new PDFSignUI();

		public SettingsControl()
		{
			InitializeComponent();

			Disposed += (o, e) => { try { if (ui != null) ui.Dispose(); } catch (Exception ex) { } finally { ui = null; } };

			ui.Dock = DockStyle.Fill;
			ui.ShowAction = false;
			ui.ShowDropZone = false;
			ui.ShowProfiles = true;
			ui.CacheRegistry = false;
			ui.ShowActivation = false;
			txtProfilesFolder.Text = ui.ProfilesFolder = GetProfilesFolder();
			panelContainer.Controls.Add(ui);

			// Within each ToolStrip directly under the panel, only the first right-aligned item is
			// hidden; the break stops there, so any later right-aligned items stay visible.
			foreach (Control c in ui.Controls)
			{
				if (c.GetType() == typeof(ToolStrip))
				{
					foreach (ToolStripItem tsitem in (c as ToolStrip).Items)
					{
						if (tsitem.Alignment == ToolStripItemAlignment.Right)
						{
							tsitem.Visible = false;
							break;
						}
					}
				}
			}
		}

		public void DisableClientFeatures()
		{
			DisableControls(disabledOptions);
			DisableControlsForServer();
		}

		/// <summary>
		/// Set only once SetCurrentProfileName has selected a named profile. Until then
		/// txtProfilesFolder_TextChanged ignores edits, so setting the text during construction
		/// does not reload profiles.
		/// </summary>
		bool loaded = false;

		internal static string GetProfilesFolder()
		{
			return GlobalProperties.GetString("SignProfiles", "");
		}

		internal string GetCurrentProfileName()
		{
			return ui.Selection;
		}

		internal void SetCurrentProfileName(string name, string folder)
		{
			// The folder is reloaded only when it differs, ignoring case, from the current one,
			// so the folder already loaded is not scanned again.
			if (ui.ProfilesFolder.ToLower() != folder.ToLower())
			{
				ui.ProfilesFolder = folder;
				ui.RefreshProfiles();
			}
			// When TextChanged fires here, loaded is still false or the folder already equals
			// ui.ProfilesFolder, so no second reload happens.
			txtProfilesFolder.Text = ui.ProfilesFolder;
			// An empty name keeps the folder change but leaves the selection and the loaded flag
			// untouched.
			if (string.IsNullOrEmpty(name)) return;
			ui.Selection = name;
			loaded = true;
		}

		internal void SaveThings()
		{
            ui.SaveProfile(ui.Selection);
        }

		internal string GetCurrentProfilesFolder()
		{
			return ui.ProfilesFolder;
		}

		protected override void OnLoad(EventArgs e)
		{
			base.OnLoad(e);

			if (DesignMode) return;

			DisableControlsForServer();
		}

		DisabledOptions disabledOptions;

		public void DisableControls(DisabledOptions disabled)
		{
			disabledOptions = disabled;
		}

		private void variableExtension1_AddingCustomVariables(object sender, CustomVariablesEventArgs e)
		{
			try
			{
				string[] extractVars = (string[])AppDomain.CurrentDomain.GetData("ExtrVar.Names");
				string[] vars = (string[])AppDomain.CurrentDomain.GetData("Var.Names");
				List<string> ret = new List<string>();
				if (extractVars != null) ret.AddRange(extractVars);
				if (vars != null) ret.AddRange(vars);
				e.Variables = ret.ToArray();
			}
			catch { }
		}

		private void DisableControlsForServer()
		{
		}

		/// <summary>
		/// Signs file in place: the signer writes to a temporary PDF, that file is copied over the
		/// original, and the temporary file is deleted whatever the outcome.
		/// </summary>
		internal void SignFile(string file, bool disableSecurity)
		{
			try
			{
				if (renteBex.Core.Application.Current.IsProtected)
					PDFSign.PDFSign.Unlock(renteBex.Core.SysInfo.CheckInfoEx(AppDomain.CurrentDomain.GetData("renteBex_APPID") as string, 4, 4));
				else
					PDFSign.PDFSign.Unlock(true);
			}
			catch (Exception ex)
			{
			}
			{
				//disable security for Sign
				PDFSign.PDFSign sign = ui.PDFSign;
				sign.SignedAction = PDFSign.PDFSign.Action.None;
				// The three current settings are captured so the finally block can put them back,
				// even after a failed sign or copy, leaving the panel's profile unchanged after a
				// PDF/A run.
				bool prevEncrypt = sign.SecuritySettings.Encrypt;
				bool prevEncryptDocument = sign.EncryptDocument;
				bool prevPdfa = sign.Pdfa;
				// A true disableSecurity switches off encryption and forces PDF/A output for this
				// single signing only.
				if (disableSecurity == true)
				{
					sign.SecuritySettings.Encrypt = false;
					sign.EncryptDocument = false;
					sign.Pdfa = true;
				}
				string tmpFile = FileName.GetTempFile("pdf");
				try
				{
					sign.Sign(file,
						tmpFile, "");
					if (!NETCommon.Shell.FileName.SafeCopyFile(tmpFile, file, true))
					{
						throw new Exception("Failed to copy file to the destination!");
					}
                }
				catch (Exception ex)
				{
					throw ex;
                }
				finally
				{
					FileName.SafeDeleteFile(tmpFile);
					if (disableSecurity == true)
					{
						sign.SecuritySettings.Encrypt = prevEncrypt;
						sign.EncryptDocument = prevEncryptDocument;
						sign.Pdfa = prevPdfa;
					}
				}
			}
		}

		private void RefreshProfiles()
		{
		}

		public bool IsSecurityEnabled { get { return ui.PDFSign.EncryptDocument; } }

		private void fileFolderBrowserExtension1_FileFolderSelected(object sender, EventArgs e)
		{
			ui.ProfilesFolder = fileFolderBrowserExtension1.TextBox.Text;
			ui.RefreshProfiles();
		}

		private void txtProfilesFolder_Validating(object sender, CancelEventArgs e)
		{
			// The trimmed text must name an existing folder; otherwise Cancel is set and
			// validation fails.
			e.Cancel = FileName.SafeFolderExists(txtProfilesFolder.Text.Trim()) == false;
		}

		private void txtProfilesFolder_TextChanged(object sender, EventArgs e)
		{
			// Returns early before a profile is loaded, for a missing folder, or for a folder
			// equal to the loaded one ignoring case, so typing C:\Profiles while C:\profiles is
			// loaded does not rescan.
			if (!loaded)
				return;
			string folder = txtProfilesFolder.Text.Trim();
			if (!FileName.SafeFolderExists(folder))
				return;
			if (ui.ProfilesFolder.ToLower() == folder.ToLower())
				return;
			ui.ProfilesFolder = folder;
			ui.RefreshProfiles();
		}
	}
}
