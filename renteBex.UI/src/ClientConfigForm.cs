/*
 * Builds the client's configuration dialog in code and moves values between it and the current
 * application's Config. The folder box and the check boxes are filled from Config when the form is
 * created. NotifyRefreshStats then fills the stationery list and, through FillSubtypes, the
 * subtypes of the selected stationery. OK and Apply both call Store, which writes the check boxes,
 * the chosen subtype and the selected stationery back and saves the configuration. Cancel closes
 * without storing, but anything saved by an earlier Apply stays saved.
 */
using System;
using System.Drawing;
using System.Windows.Forms;
using renteBex.Actions.Stationery;
using NETCommon.UI.Utils;

namespace renteBex.UI
{
	/// <summary>
	/// The client's configuration: stationery folder and selection, the ask-options, queue and
	/// last-used settings, and the editors of the action list, the PDF/A attachments and the
	/// general settings. OK and Apply store the values and save the configuration.
	/// </summary>
	public class ClientConfigForm : Form
	{
		/// <summary>
		/// Set by Apply, so a caller can tell that values were stored and saved even when the
		/// dialog later ends with Cancel.
		/// </summary>
		public bool applyPressed = false;

		private TextBox txtStationeryFolder;
		private ComboBox cmbStationery;
		private ComboBox cmbSubtype;
		private CheckBox chkAskOptions;
		private CheckBox chkEnableFileQueue;
		private CheckBox chkSaveLastUsedStat;

		/// <summary>
		/// Reads Core.Application.Current on every access, so the form always works on the current
		/// application instance.
		/// </summary>
		private Core.Application App
		{
			get { return Core.Application.Current; }
		}

		public ClientConfigForm()
		{
			Text = "renteBex.NET";
			FormBorderStyle = FormBorderStyle.FixedDialog;
			MaximizeBox = MinimizeBox = false;
			StartPosition = FormStartPosition.CenterScreen;
			ClientSize = new Size(460, 260);

			Button btnBrowse = new Button { Text = "...", Location = new Point(420, 10), Size = new Size(28, 23) };
			// Filled from Config; a new folder takes effect through Browse, which reloads the
			// stationeries from it.
			txtStationeryFolder = new TextBox { Location = new Point(120, 12), Width = 294, Text = App.Config.StationeryFolder };
			cmbStationery = new ComboBox { Location = new Point(120, 42), Width = 200, DropDownStyle = ComboBoxStyle.DropDownList };
			cmbSubtype = new ComboBox { Location = new Point(328, 42), Width = 120, DropDownStyle = ComboBoxStyle.DropDownList };
			chkAskOptions = new CheckBox { Text = "Ask for options", Location = new Point(12, 78), AutoSize = true, Checked = App.Config.AskOptions };
			chkEnableFileQueue = new CheckBox { Text = "Enable the file queue", Location = new Point(12, 102), AutoSize = true, Checked = App.Config.EnableFileQueue };
			chkSaveLastUsedStat = new CheckBox { Text = "Keep the last used stationery", Location = new Point(12, 126), AutoSize = true, Checked = App.Config.SaveLastUsedStat };
			Button btnActions = new Button { Text = "Actions...", Location = new Point(12, 162), Size = new Size(130, 25) };
			Button btnAttachments = new Button { Text = "Attachments...", Location = new Point(150, 162), Size = new Size(130, 25) };
			Button btnGeneral = new Button { Text = "Settings...", Location = new Point(288, 162), Size = new Size(130, 25) };
			Button btnOK = new Button { Text = "OK", Location = new Point(212, 224) };
			Button btnCancel = new Button { Text = "Cancel", DialogResult = DialogResult.Cancel, Location = new Point(293, 224) };
			Button btnApply = new Button { Text = "Apply", Location = new Point(374, 224) };
			Controls.AddRange(new Control[] {
				new Label { Text = "Stationery folder", Location = new Point(12, 15), AutoSize = true },
				new Label { Text = "Stationery", Location = new Point(12, 45), AutoSize = true },
				txtStationeryFolder, btnBrowse, cmbStationery, cmbSubtype, chkAskOptions, chkEnableFileQueue, chkSaveLastUsedStat,
				btnActions, btnAttachments, btnGeneral, btnOK, btnCancel, btnApply });
			// Enter triggers OK, whose handler stores before closing; Escape triggers Cancel.
			AcceptButton = btnOK;
			CancelButton = btnCancel;

			btnBrowse.Click += (s, e) =>
			{
				string folder = FileFolderSelection.SelectFolder(txtStationeryFolder.Text);
				// An empty result, as from a cancelled folder dialog, leaves the folder and both
				// lists as they are.
				if (!string.IsNullOrEmpty(folder))
				{
					txtStationeryFolder.Text = folder;
					// Reloads before refreshing, so the list shows the stationeries from the new
					// folder.
					App.ReloadStationeries(folder);
					NotifyRefreshStats();
				}
			};
			cmbStationery.SelectedIndexChanged += (s, e) => FillSubtypes();
			btnActions.Click += (s, e) =>
			{
				using (ActionListEditorFrm frm = new ActionListEditorFrm(App.ClientActions, App.Config.AllowAddRemove, App.Config.AllowChangeOrder, App.Config.AllowImport))
				{
					// In the client application, the action editor is told to ignore the
					// stationery action.
					frm.IgnoreStationeryAction = Core.Application.IsClient;
					frm.ShowDialog(this);
				}
			};
			btnAttachments.Click += (s, e) => { using (AttsForm frm = new AttsForm()) frm.ShowDialog(this); };
			btnGeneral.Click += (s, e) => { using (var frm = new Core.UI.GeneralSettingsForm(false)) frm.ShowDialog(this); };
			// Store runs before DialogResult is set, so the configuration is already saved when
			// the dialog closes.
			btnOK.Click += (s, e) => { Store(); DialogResult = DialogResult.OK; };
			btnApply.Click += (s, e) => { Store(); applyPressed = true; };

			// Fills both lists once at construction, so the current selection shows right away.
			NotifyRefreshStats();
		}

		/// <summary>
		/// Fills the stationery list anew, keeping the selection.
		/// </summary>
		public void NotifyRefreshStats()
		{
			// Keeps the combo's current choice; on the first fill, when the combo has none, it
			// uses the application's selected stationery.
			Stationery selected = cmbStationery.SelectedItem as Stationery ?? App.SelectedStationery;
			cmbStationery.Items.Clear();
			cmbStationery.DisplayMember = "FormName";
			foreach (Stationery stat in App.Stationeries)
				cmbStationery.Items.Add(stat);
			if (selected != null)
				cmbStationery.SelectedItem = App.Stationeries.FindByName(selected.FormName);
			FillSubtypes();
		}

		private void FillSubtypes()
		{
			// Cleared first, so with no stationery selected, or one without subtypes, the box
			// stays empty.
			cmbSubtype.Items.Clear();
			Stationery stat = GetSelectedStationery();
			if (stat == null)
				return;
			foreach (StationerySubtype subtype in stat.GetSubtypesEx())
			{
				cmbSubtype.Items.Add(subtype);
				// Preselects the subtype whose name equals the stationery's current Subtype; when
				// none matches, nothing is selected.
				if (subtype.Name == stat.Subtype)
					cmbSubtype.SelectedItem = subtype;
			}
		}

		public Stationery GetSelectedStationery()
		{
			return cmbStationery.SelectedItem as Stationery;
		}

		private void Store()
		{
			App.Config.AskOptions = chkAskOptions.Checked;
			App.Config.EnableFileQueue = chkEnableFileQueue.Checked;
			App.Config.SaveLastUsedStat = chkSaveLastUsedStat.Checked;
			Stationery stat = GetSelectedStationery();
			StationerySubtype subtype = cmbSubtype.SelectedItem as StationerySubtype;
			// The stationery's Subtype changes only when both a stationery and a subtype are
			// chosen.
			if (stat != null && subtype != null)
				stat.Subtype = subtype.Name;
			// Assigned even when no stationery is chosen, in which case null is passed to the
			// application.
			App.SelectedStationery = stat;
			// Saved once, after every value has been written.
			App.SaveConfig();
		}
	}
}
