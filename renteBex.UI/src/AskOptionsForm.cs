/*
 * Shows a dialog for one PDF file where the user picks a stationery and subtype, sets page
 * options, chooses which client actions run and edits an attachment name; callers read the choices
 * back through the public accessors. Selecting a stationery loads its stored options into the
 * controls, and toggling an option writes it straight back into that Stationery object. With
 * automatic preview on, a temp copy of the file gets the stationery applied on a background task
 * and is shown in the embedded viewer. The dontUpdate, subtypeChanging and isChecking flags keep
 * handlers from reacting to changes the code makes itself.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Data;
using System.IO;
using System.Windows.Forms;
using NETCommon.UI.Utils;
using NETCommon;
using NETCommon.Shell;

namespace renteBex.UI
{
	/// <summary>
	/// Options dialog
	/// </summary>
	public class AskOptionsForm : Form
	{
		private NETCommon.UI.Controls.GroupHeaderControl hdrStationery;
		private System.Windows.Forms.ComboBox cmbFormName;
		private System.Windows.Forms.Label label1;
		private System.Windows.Forms.Label label2;
		private System.Windows.Forms.ComboBox cmbSubtype;
		private NETCommon.UI.Controls.GroupHeaderControl groupHeaderActions;
		private System.Windows.Forms.ListView listView1;
		private System.Windows.Forms.ColumnHeader colActionName;
		private System.Windows.Forms.Button btnOk;
		private System.Windows.Forms.Button btnCancel;
		private System.Windows.Forms.Label label3;
		private System.Windows.Forms.TextBox txtSize;
		private NETCommon.UI.Controls.GroupHeaderControl hdrPreview;
		private renteBex.Core.UI.PdfViewerControl pdfViewer;
		private System.Windows.Forms.CheckBox chkAutoPreview;
		private System.Windows.Forms.ColumnHeader colActionRel;
		private System.Windows.Forms.TextBox txtAttName;
		private System.Windows.Forms.Label label4;
		private System.Windows.Forms.Button btnAdvanced;
		private System.Windows.Forms.CheckBox chkOverlay;
		/// <summary>
		/// Required designer variable.
		/// </summary>
		private System.ComponentModel.IContainer components = null;
		private System.Windows.Forms.Label label2SkipPages;
		private System.Windows.Forms.Label label1SkipPages;
		private System.Windows.Forms.TextBox txtSkipRange;
		private System.Windows.Forms.CheckBox chkSkipDifferentOrientation;
		private System.Windows.Forms.CheckBox chkUse2ndPage;

		/// <summary>
		/// Created and started in OnLoad with a 300 ms interval; timer_Tick drives it, and OnClosed
		/// stops and disposes it.
		/// </summary>
		private System.Windows.Forms.Timer foreground = null;

		/// <summary>
		/// Path of the temp PDF open in the embedded viewer; ClosePreview deletes it and Preview
		/// replaces it with a fresh temp file.
		/// </summary>
		private string currentPreview = "";
		private string _origActionHeader = "";
		/// <summary>
		/// True while a child window (action editor, full viewer or error box) is up; timer_Tick
		/// checks it so it neither raises this form nor restarts itself.
		/// </summary>
		private bool modalForm = false;

		/// <summary>
		/// Set the first time timer_Tick has to pull the window forward; from then on each tick
		/// returns without restarting the timer, so the pull happens at most once per dialog.
		/// </summary>
		private bool topmostSet = false;

		/// <summary>
		/// When true, OnLoad disables the Advanced button regardless of configuration.
		/// </summary>
		public bool DisableAdvancedBatch { get; set; }

		/// <summary>
		/// Adds a separator and an open-in-viewer entry to the embedded viewer's context menu, and
		/// restores the window bounds that OnClosed saved last time; an empty rectangle keeps the
		/// default start position.
		/// </summary>
		public AskOptionsForm(bool disableAdvancedBatch)
		{
			InitializeComponent();

			this.pdfViewer.SetSimplePreview();
			this.pdfViewer.AddContextMenuItem(new ToolStripSeparator());
			this.pdfViewer.AddContextMenuItem(new ToolStripMenuItem(Properties.Resources.strOpenInViewer, global::renteBex.UI.Properties.Resources.document_orientation_portrait, (sender, args) =>
				{
					this.pdfViewer.ProcessOpenDoubleClick();
				}));
						

			DisableAdvancedBatch = disableAdvancedBatch;
			this.hdrStationery.Anchor = AnchorStyles.Top | AnchorStyles.Left | AnchorStyles.Right;
			this.hdrPreview.Anchor = AnchorStyles.Top | AnchorStyles.Right;

			Rectangle rect = renteBex.Core.Application.Current.Config.OptionsWndPos;
			if (!rect.IsEmpty)
			{
				this.StartPosition = FormStartPosition.Manual;
				this.DesktopBounds = rect;
			}
		}

		/// <summary>
		/// Setting false calls the change handler directly, so the preview is closed and the
		/// last-form cache reset even when the box was already unchecked and no CheckedChanged
		/// event fires.
		/// </summary>
		public bool AutomaticPreview
		{
			get { return this.chkAutoPreview.Checked; }
			set
			{
				this.chkAutoPreview.Checked = value;
				if (!value)
				{
					this.chkAutoPreview_CheckedChanged(null, null);
				}
			}
		}

		/// <summary>
		/// Drops the extension, everything up to and including the first configured separator, and
		/// a final parenthesized run of digits. With '_' as separator, 'ABC_Invoice (2).pdf' gives
		/// 'Invoice (2)', then '(2)' is cut and both sides trimmed to 'Invoice'. Empty parentheses
		/// are cut too, since the digit loop runs zero times; letters inside, or the last ')'
		/// before the last '(', return the name unchanged. Any exception falls back to the plain
		/// file name without extension.
		/// </summary>
		internal static string GetAttName(string filePath)
		{
			try
			{
				string fileName = Path.GetFileNameWithoutExtension(filePath);

				int idx = fileName.IndexOf(renteBex.Core.Application.Current.Config.FileNameSepChar);
				if (idx >= 0)
				{
					fileName = fileName.Substring(idx + 1);
				}
				
				int pos1 = fileName.LastIndexOf('(');
				if (pos1 < 0)
					return fileName;
				int pos2 = fileName.LastIndexOf(')');
				if (pos2 < 0)
					return fileName;
				if (pos1 > pos2)
					return fileName;
				for (int i = pos1 + 1; i < pos2; i++)
				{
					char ch = fileName[i];
					if (!char.IsDigit(ch))
						return fileName;	//not numeric
				}

				string part1 = fileName.Substring(0, pos1);
				string part2 = fileName.Substring(pos2 + 1);

				// Parts are trimmed and joined without a space: 'Report (3) final' becomes
				// 'Reportfinal'.
				string retVal = part1.Trim() + part2.Trim();
				return retVal;

			}
			catch
			{
				return Path.GetFileNameWithoutExtension(filePath);
			}
	}

		/// <summary>
		/// Stores the path that previews copy and pre-fills the attachment name from it; a null or
		/// empty path leaves the name box as designed.
		/// </summary>
		public AskOptionsForm(string filePath, bool disableAdvancedBatch)
			: this(disableAdvancedBatch)
		{
			this.FilePath = filePath;
			if (!string.IsNullOrEmpty(filePath))
			{
				this.txtAttName.Text = GetAttName(filePath);
			}
		}

		/// <summary>
		/// One ActionItem per client action in the application's order, which is the order
		/// GetEnabled reports. Email actions get their controls reinitialized, and an error there
		/// is ignored so the rest of the list still loads.
		/// </summary>
		private void LoadActionList()
		{
			this.listView1.Items.Clear();
			foreach (renteBex.Actions.IAction act in renteBex.Core.Application.Current.ClientActions)
			{
				ActionItem item = new ActionItem(act);
				this.listView1.Items.Add(item);
				try
				{
					if (act is renteBex.Actions.Email.EmailAction)
						(act as renteBex.Actions.Email.EmailAction).ReInitControls();
				}
				catch
				{ }
			}
			UpdateActionHeader();
		}

		private void UpdateActionHeader()
		{
			this.groupHeaderActions.Text = Properties.Resources.strActionProfile + " " + renteBex.Core.Application.Current.Config.CurrentActionProfile;
		}

		/// <summary>
		/// Order matters: fill the stationery list, apply the selection, load actions, size
		/// columns, start the foreground timer, disable controls by configuration, apply an
		/// auto-selected stationery, then registry locks last so their disabling holds over
		/// everything before.
		/// </summary>
		protected override void OnLoad(EventArgs e)
		{
			base.OnLoad(e);

			this._origActionHeader = this.groupHeaderActions.Text;
			// Cleared before the list is filled, so only a value stored after this point drives
			// the auto-selection further down and in Preview.
			System.AppDomain.CurrentDomain.SetData("AutoSelectStat", null);

			this.cmbFormName.SelectedIndex = this.cmbFormName.Items.Add("<none>"); 
			foreach (renteBex.Actions.Stationery.Stationery stat in renteBex.Core.Application.Current.Stationeries)
			{
				int pos = cmbFormName.Items.Add(stat);
				if (stat == renteBex.Core.Application.Current.SelectedStationery)
				{
					cmbFormName.SelectedIndex = pos;
				}
			}
			// Called explicitly so subtypes, option controls, page size and preview match the
			// final selection even if no change event fired for it.
			cmbFormName_SelectedIndexChanged(null, null);
			LoadActionList();

			// Splits the list width minus 30 pixels one third to two thirds: a 330-pixel list
			// gives columns of 100 and 200.
			this.listView1.Columns[0].Width = (this.listView1.Width - 30) / 3;
			this.listView1.Columns[1].Width = 2 * (this.listView1.Width - 30) / 3;

			foreground = new System.Windows.Forms.Timer();
			foreground.Tick += timer_Tick;
			foreground.Interval = 300;
			foreground.Start();
			// Configuration only disables here; cmbFormName_SelectedIndexChanged later re-enables
			// option controls only when the matching Disable flag is off.
			if (renteBex.Core.Application.Current.Config.DisableAdvanced) btnAdvanced.Enabled = false;
			if (this.DisableAdvancedBatch) btnAdvanced.Enabled = false;
			if (renteBex.Core.Application.Current.Config.DisablePageRange)
			{
				label1SkipPages.Enabled = this.txtSkipRange.Enabled = this.label2SkipPages.Enabled = false;
			}
			if (renteBex.Core.Application.Current.Config.DisableDifferentOrientation)
			{
				this.chkSkipDifferentOrientation.Enabled = false;
			}
			if (renteBex.Core.Application.Current.Config.DisableAutoPreview)
			{
				this.chkAutoPreview.Enabled = false;
			}
			if (renteBex.Core.Application.Current.Config.DisableOverlay)
			{
				this.chkOverlay.Enabled = false;
			}
			if (renteBex.Core.Application.Current.Config.DisableAttName)
			{
				this.txtAttName.Enabled = false;
				this.label4.Enabled = false;
			}
			if (renteBex.Core.Application.Current.Config.DisableForm)
			{
				this.cmbFormName.Enabled = false;
			}
			if (renteBex.Core.Application.Current.Config.Disable2ndPage)
			{
				this.chkUse2ndPage.Enabled = false;
			}

			// If a stationery name was stored under AutoSelectStat and matches an item exactly,
			// that item is selected and both combos are locked; dontUpdate suppresses the change
			// handler, so subtypes, options and preview are not reloaded for it here.
			string autoSelStat = AppDomain.CurrentDomain.GetData("AutoSelectStat") as string;
			if (autoSelStat != null)
			{
				int stat = this.cmbFormName.FindStringExact(autoSelStat); 
				if (stat >= 0)
				{
					this.dontUpdate = true;
					try
					{
						this.cmbFormName.Enabled = false;
						this.cmbSubtype.Enabled = false;
						this.cmbFormName.SelectedIndex = stat;
					}
					finally
					{
						this.dontUpdate = false;
					}
				}
			}
			// With AutoSelectStationery configured the current choice is frozen by disabling both
			// combos.
			if (renteBex.Core.Application.Current.Config.AutoSelectStationery)
			{
				this.dontUpdate = true;
				try
				{
					this.cmbFormName.Enabled = false;
					this.cmbSubtype.Enabled = false;
				}
				finally
				{
					this.dontUpdate = false;
				}
			}

			//close and disable some controls due to Locks
			try
			{
				// Locks only disable controls; a failure while reading them is ignored and leaves
				// the controls as set above.
				if (RegLock.IsLocked(RegLock.LockedControls.Options_StationerySelect))
				{
					this.cmbFormName.Enabled = false;
				}
				if (RegLock.IsLocked(RegLock.LockedControls.Options_SubtypeSelect))
				{
					this.cmbSubtype.Enabled = false;
				}
				if (RegLock.IsLocked(RegLock.LockedControls.Options_UseLastPage))
				{
					this.chkUse2ndPage.Enabled = false;
				}
				if (RegLock.IsLocked(RegLock.LockedControls.Options_AutoPreview))
				{
					this.chkAutoPreview.Enabled = false;
				}
				if (RegLock.IsLocked(RegLock.LockedControls.Options_Overlay))
				{
					this.chkOverlay.Enabled = false;
				}
				if (RegLock.IsLocked(RegLock.LockedControls.Options_SkipPages))
				{
					this.chkSkipDifferentOrientation.Enabled = false;
					this.txtSkipRange.Enabled = false;
				}
				if (RegLock.IsLocked(RegLock.LockedControls.Options_Actions))
				{
					this.listView1.Enabled = false;
				}
   			    if(RegLock.IsLocked(RegLock.LockedControls.Options_Advanced))
				{
					this.btnAdvanced.Enabled = false;
				}
				if (RegLock.IsLocked(RegLock.LockedControls.Options_AttName))
				{
					this.txtAttName.Enabled = false;
				}
			}
			catch
			{
			}
		}

		/// <summary>
		/// Saves the bounds for the next dialog's constructor before the timer is torn down.
		/// </summary>
		protected override void OnClosed(EventArgs e)
		{
			renteBex.Core.Application.Current.Config.OptionsWndPos = this.DesktopBounds;
			try
			{
				foreground.Stop();
				foreground.Dispose();
			}
			catch
			{}
			base.OnClosed(e);
		}

		/// <summary>
		/// Marks a child window as open, stops polling and drops TopMost so the child can appear
		/// above this form.
		/// </summary>
		private void SuspendForeground()
		{
			modalForm = true;
			try
			{
				foreground.Stop();
			}
			catch
			{ }
			this.TopMost = false;
		}

		/// <summary>
		/// Restarts polling; if the form was already pulled forward once, the next tick stops the
		/// timer again.
		/// </summary>
		private void ResumeForeground()
		{
			modalForm = false;
			try
			{
				foreground.Start();
			}
			catch
			{} 
		}
		/// <summary>
		/// Each tick stops the timer and restarts it only at the end. If another window is in
		/// front, this form is brought forward and made TopMost, and a callback handed to
		/// ABitLater.Execute with 400 clears TopMost again; if it is already in front, TopMost is
		/// cleared and polling continues.
		/// </summary>
		private void timer_Tick(object sender, EventArgs e)
		{
			System.Windows.Forms.Timer timer = sender as System.Windows.Forms.Timer;
			timer.Stop();

			if (topmostSet)
				return;
			if (modalForm)
				return;
			IntPtr ptr = ForegroundWindow.GetForegroundWindow();
			if (ptr != this.Handle)
			{
				ForegroundWindow.SetForegroundWindow(this.Handle);

				// Rechecked so a child window opened meanwhile is not covered by this form
				// becoming TopMost.
				if (modalForm)
					return;
				this.TopMost = true;
				this.topmostSet = true;

				ABitLater.Execute((s1, e1) =>
					{
						this.TopMost = false;
					}, 400);
			}
			else
				this.TopMost = false;

			if (modalForm)
				return;
			timer.Start();
		}

		/// <summary>
		/// Form and subtype texts of the last preview attempt; Preview skips work when both match
		/// the current texts ignoring case, unless forcePrev is set.
		/// </summary>
		string lastForm = "";
		string lastSubtype = "";

		/// <summary>
		/// The old temp file is closed and deleted, the source is copied to a new temp PDF, and
		/// AddStationery runs on it in a background task while the loop calls DoEvents so the
		/// window keeps painting, which also lets other handlers run before the task ends. Failures
		/// while applying or opening are swallowed, yet the cache is still updated in finally, so
		/// the same selection is not retried until it changes or forcePrev is set.
		/// </summary>
		private void Preview()
		{
			if (!this.chkAutoPreview.Checked)
				return;

			if (!forcePrev)
			{
				if (lastForm.ToLower() == this.cmbFormName.Text.ToLower() && lastSubtype.ToLower() == this.cmbSubtype.Text.ToLower())
				{
					return;
				}
			}
			try
			{
				ClosePreview();
				renteBex.Actions.Stationery.Stationery stat = this.cmbFormName.SelectedItem as renteBex.Actions.Stationery.Stationery;

				//process output with Stationery
				currentPreview = FileName.GetTempFile(@"pdf"); 
				FileName.SafeCopyFile(this.FilePath, currentPreview, true);
				try
				{
					using (new NETCommon.WaitCursor(Properties.Resources.strRenteBexProcessing))
					{
						// Read here on the UI thread; the background delegate only uses the
						// captured values.
						string subtype = GetSelectedSubtype(); 

						SimpleAsyncTask task = SimpleAsyncTask.Start(new NETCommon.SimpleAsyncTaskDelegate(state =>
							{
								renteBex.Core.Application.Current.AddStationery(currentPreview, stat, subtype);
							}));
						while (task.WaitForEnd(10) == false)
						{
							System.Windows.Forms.Application.DoEvents();
						}
					}
					this.pdfViewer.OpenDocument(currentPreview);

					// A stored AutoSelectStat name differing from the chosen form name wins: both
					// combos are locked even if the name is not found, and a matching item is
					// selected with the change handler suppressed.
					if (stat != null)
					{
						string d = System.AppDomain.CurrentDomain.GetData("AutoSelectStat") as string;
						if (d != null)
						{
							if (d.ToLower() != stat.FormName.ToLower())
							{

								cmbFormName.Enabled = false;
								cmbSubtype.Enabled = false;

								int df = this.cmbFormName.FindStringExact(d);
								if (df >= 0)
								{
									dontUpdate = true;
									try
									{
										cmbFormName.SelectedIndex = df;
									}
									finally
									{
										dontUpdate = false;
									}
								}
							}
						}
					}
				}
				catch (Exception)
				{
				}
			}
			finally
			{
				this.lastSubtype = cmbSubtype.Text;
				this.lastForm = cmbFormName.Text;
				forcePrev = false;
			}
		}

		private void ClosePreview()
		{

			// The viewer is closed before the temp file it shows is deleted.
			this.pdfViewer.CloseDocument();
			FileName.SafeDeleteFile(currentPreview);
		}

		/// <summary>
		/// Deletes the preview temp file however the dialog closes, including Cancel.
		/// </summary>
		protected override void OnClosing(CancelEventArgs e)
		{
			ClosePreview();
			base.OnClosing(e);
		}

		private void btnPreview_Click(object sender, EventArgs e)
		{}

		/// <summary>
		/// Opens the full viewer on a separate temp copy, independent of the embedded preview and
		/// the auto-preview setting; the stationery is applied only when one is selected. The
		/// foreground timer is suspended while the viewer or an error box is up, and the copy is
		/// deleted in finally.
		/// </summary>
		private void ProcessPreview()
		{
			renteBex.Actions.Stationery.Stationery stat = this.cmbFormName.SelectedItem as renteBex.Actions.Stationery.Stationery;

			//process output with Stationery
			string tmpFile = NETCommon.Shell.FileName.GetTempFile(@"pdf");
			FileName.SafeCopyFile(this.FilePath, tmpFile, true);
			try
			{
				if (stat != null)
				{
					using (new NETCommon.WaitCursor(Properties.Resources.strRenteBexProcessing))
					{
						string subtype = GetSelectedSubtype();

						SimpleAsyncTask task = SimpleAsyncTask.Start(new NETCommon.SimpleAsyncTaskDelegate(state =>
							{
								renteBex.Core.Application.Current.AddStationery(tmpFile, stat, subtype);
							}));
						while (task.WaitForEnd(10) == false)
						{
							System.Windows.Forms.Application.DoEvents();
						}
					}
				}

				modalForm = true;
				SuspendForeground();
				try
				{
					PdfViewerForm.ViewPdf(tmpFile, this.FilePath, stat != null ? stat.FormName : "", stat != null ? stat.Subtype : "");
				}
				finally
				{
					ResumeForeground();
				}
			}
			catch (Exception ex)
			{
				SuspendForeground();
				{
					try
					{
						AppMessageBox.DisplayError(ex);
					}
					finally
					{
						ResumeForeground();
					}
				}
			}
			finally
			{
				FileName.SafeDeleteFile(tmpFile);
			}
		}

		/// <summary>
		/// Closes the embedded preview and returns OK; the choices stay in the controls and
		/// stationery objects for the caller to read.
		/// </summary>
		private void btnOk_Click(object sender, EventArgs e)
		{
			ClosePreview();

			if (renteBex.Core.Application.Current.Config.SaveLastUsedStat)
			{
			}
			this.DialogResult = DialogResult.OK;
		}

		/// <summary>
		/// Set while code changes selections or loads option values, so the combo and option
		/// handlers do not re-enter or start previews for those changes.
		/// </summary>
		bool dontUpdate = false;

		private void cmbFormName_SelectedIndexChanged(object sender, EventArgs e)
		{
			if (this.dontUpdate)
				return;
			this.dontUpdate = true;
			try
			{
				renteBex.Actions.Stationery.Stationery stat = this.cmbFormName.SelectedItem as renteBex.Actions.Stationery.Stationery;
				if (stat == null)
				{
					this.cmbSubtype.Items.Clear();
					this.cmbSubtype.Enabled = false;
					// With no stationery, UpdatePageSize clears the size box; both run before the
					// controls are disabled.
					UpdatePageSize();
					Preview();

					this.chkOverlay.Enabled = false;
					this.label1SkipPages.Enabled = false;
					this.label2SkipPages.Enabled = false;
					this.txtSkipRange.Enabled = false;
					this.chkSkipDifferentOrientation.Enabled = false;
					this.chkUse2ndPage.Enabled = false;
					this.btnConfigure.Enabled = false;
					this.chkUseLastPage.Enabled = false;
					this.updLastNPages.Enabled = false;
					this.labelLastNPages.Enabled = false;
				}
				else
				{
					this.btnConfigure.Enabled = stat.IsPlugin;
					if (!renteBex.Core.Application.Current.Config.DisableOverlay)
					{
						this.chkOverlay.Enabled = true;
					}
					if (!renteBex.Core.Application.Current.Config.DisablePageRange)
					{
						this.label1SkipPages.Enabled = true;
						this.label2SkipPages.Enabled = true;
						this.txtSkipRange.Enabled = true;
					}
					if (!renteBex.Core.Application.Current.Config.DisableDifferentOrientation)
					{
						this.chkSkipDifferentOrientation.Enabled = true;
					}
					if (!renteBex.Core.Application.Current.Config.Disable2ndPage)
					{
						this.chkUse2ndPage.Enabled = true;
					}

					// Starting from -1 makes the later SelectedIndex assignment a change, so it
					// raises cmbSubtype_SelectedIndexChanged.
					this.cmbSubtype.SelectedIndex = -1;
					this.cmbSubtype.Items.Clear();
					this.cmbSubtype.Items.AddRange(stat.GetSubtypesEx());
					if (this.cmbSubtype.Items.Count > 0)
					{
						this.cmbSubtype.Enabled = true;
						int selIdx = 0;
						for (int i = 0; i < cmbSubtype.Items.Count; i++)
						{
							renteBex.Actions.Stationery.StationerySubtype stype = cmbSubtype.Items[i] as renteBex.Actions.Stationery.StationerySubtype;
							if (stype.Name == stat.Subtype)
							{
								selIdx = i;
								break;
							}

						}
						this.cmbSubtype.SelectedIndex = selIdx;   //this will trigger the preview

						// The direct call repeats the handler; its Preview finds the same form and
						// subtype texts and returns early unless forcePrev is set.
						this.cmbSubtype_SelectedIndexChanged(null, null);
					}
					else
					{
						// With no subtypes the handler runs with no selection, taking the
						// second-page state from UseLastPage, which is then set again before size
						// and preview are refreshed.
						this.cmbSubtype_SelectedIndexChanged(null, null);
						this.cmbSubtype.Enabled = false;
						
						this.chkUse2ndPage.Checked = stat.UseLastPage;
						UpdatePageSize();
						Preview();
					}
					this.chkOverlay.Checked = stat.Overlay;
					this.chkSkipDifferentOrientation.Checked = stat.SkipDifferentOrientation;
					this.txtSkipRange.Text = stat.SkipPageRange;
				}
			}
			finally
			{
				this.dontUpdate = false;
			}
		}

		/// <summary>
		/// Shows the page size and the size minus printer margins, rounded to whole millimetres:
		/// 210 x 297 with 5 on every side gives '210 x 297 mm, 200 x 287 mm'. It also sets up the
		/// last-pages controls from the page count the stationery reports for the subtype.
		/// </summary>
		public void UpdatePageSize()
		{
			renteBex.Actions.Stationery.Stationery stat = this.GetSelectedStationery();
			string subtype = this.GetSelectedSubtype();
			if (stat == null)
			{
				this.txtSize.Text = "";
			}
			else
			{
				int nPages = 0; 
				System.Drawing.SizeF size = stat.GetPageSize(subtype, out nPages);
				if (size.IsEmpty)
					this.txtSize.Text = "";
				else
				{
					SizeF size2 = new SizeF(size.Width - (stat.PrinterMargins.Left + stat.PrinterMargins.Right), size.Height - (stat.PrinterMargins.Top + stat.PrinterMargins.Bottom));
					string s1 = string.Format("{0} x {1} mm", (int)Math.Round(size.Width, 0), (int)Math.Round(size.Height, 0));
					string s2 = string.Format("{0} x {1} mm", (int)Math.Round(size2.Width), (int)Math.Round(size2.Height));
					this.txtSize.Text = s1 + ", " + s2;

					// Unchecking chkUseLastPage here, if it was checked and dontUpdate is off,
					// makes its handler write false into the stationery's UseLastPage.
					if (nPages < 2)
					{
						this.chkUse2ndPage.Enabled = false;
						
						this.chkUseLastPage.Enabled = false;
						this.updLastNPages.Enabled = false;
						this.labelLastNPages.Enabled = false;
						this.chkUseLastPage.Checked = false;
					}
					else
					{
						this.chkUseLastPage.Enabled = true;
						this.chkUseLastPage.Checked = stat.UseLastPage;
						this.updLastNPages.Enabled = stat.UseLastPage;
						this.labelLastNPages.Enabled = stat.UseLastPage;
						try
						{
							// The range becomes 1..nPages and a stored count outside it falls back
							// to 1: nPages 3 with UseLastNPages 5 shows 1. A value change is
							// written back to UseLastNPages unless dontUpdate is set.
							this.updLastNPages.Minimum = 1;
							this.updLastNPages.Maximum = nPages > 0 ? nPages : 1;
							this.updLastNPages.Value = stat.UseLastNPages >= this.updLastNPages.Minimum && stat.UseLastNPages <= this.updLastNPages.Maximum ? stat.UseLastNPages : this.updLastNPages.Minimum;
						}
						catch
						{}
					}
				}
			}
		}

		#region Acessors
		public renteBex.Actions.Stationery.Stationery GetSelectedStationery()
		{
			return this.cmbFormName.SelectedItem as renteBex.Actions.Stationery.Stationery;
		}

		/// <summary>
		/// Empty string when no subtype is selected or the list is empty.
		/// </summary>
		public string GetSelectedSubtype()
		{
			renteBex.Actions.Stationery.StationerySubtype tmp = this.cmbSubtype.SelectedItem as renteBex.Actions.Stationery.StationerySubtype;
			return tmp != null ? tmp.Name : "";
		}

		/// <summary>
		/// One flag per row in load order, matching the client actions' order at the last
		/// LoadActionList.
		/// </summary>
		public bool[] GetEnabled()
		{
			bool[] result = new bool[this.listView1.Items.Count];
			for (int i = 0; i < this.listView1.Items.Count; i++)
			{
				result[i] = this.listView1.Items[i].Checked;
			}
			return result;
		}

		public string FilePath { get; set; }
		#endregion

		/// <summary>
		/// Clean up any resources being used.
		/// </summary>
		protected override void Dispose( bool disposing )
		{
			if( disposing )
			{
				if (components != null) 
				{
					components.Dispose();
				}
			}
			base.Dispose( disposing );
		}

		#region Windows Form Designer generated code
		/// <summary>
		/// Required method for Designer support - do not modify
		/// the contents of this method with the code editor.
		/// </summary>
		private void InitializeComponent()
		{
			System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(AskOptionsForm));
			this.hdrStationery = new NETCommon.UI.Controls.GroupHeaderControl();
			this.cmbFormName = new System.Windows.Forms.ComboBox();
			this.label1 = new System.Windows.Forms.Label();
			this.label2 = new System.Windows.Forms.Label();
			this.cmbSubtype = new System.Windows.Forms.ComboBox();
			this.groupHeaderActions = new NETCommon.UI.Controls.GroupHeaderControl();
			this.listView1 = new System.Windows.Forms.ListView();
			this.colActionName = new System.Windows.Forms.ColumnHeader();
			this.colActionRel = new System.Windows.Forms.ColumnHeader();
			this.btnOk = new System.Windows.Forms.Button();
			this.btnCancel = new System.Windows.Forms.Button();
			this.label3 = new System.Windows.Forms.Label();
			this.txtSize = new System.Windows.Forms.TextBox();
			this.hdrPreview = new NETCommon.UI.Controls.GroupHeaderControl();
			this.chkAutoPreview = new System.Windows.Forms.CheckBox();
			this.txtAttName = new System.Windows.Forms.TextBox();
			this.label4 = new System.Windows.Forms.Label();
			this.btnAdvanced = new System.Windows.Forms.Button();
			this.chkOverlay = new System.Windows.Forms.CheckBox();
			this.label2SkipPages = new System.Windows.Forms.Label();
			this.label1SkipPages = new System.Windows.Forms.Label();
			this.txtSkipRange = new System.Windows.Forms.TextBox();
			this.chkSkipDifferentOrientation = new System.Windows.Forms.CheckBox();
			this.chkUse2ndPage = new System.Windows.Forms.CheckBox();
			this.btnConfigure = new System.Windows.Forms.Button();
			this.labelLastNPages = new System.Windows.Forms.Label();
			this.updLastNPages = new System.Windows.Forms.NumericUpDown();
			this.chkUseLastPage = new System.Windows.Forms.CheckBox();
			this.pdfViewer = new renteBex.Core.UI.PdfViewerControl();
			((System.ComponentModel.ISupportInitialize)(this.updLastNPages)).BeginInit();
			this.SuspendLayout();
			// 
			// hdrStationery
			// 
			resources.ApplyResources(this.hdrStationery, "hdrStationery");
			this.hdrStationery.Name = "hdrStationery";
			// 
			// cmbFormName
			// 
			resources.ApplyResources(this.cmbFormName, "cmbFormName");
			this.cmbFormName.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
			this.cmbFormName.FormattingEnabled = true;
			this.cmbFormName.Name = "cmbFormName";
			this.cmbFormName.SelectedIndexChanged += new System.EventHandler(this.cmbFormName_SelectedIndexChanged);
			// 
			// label1
			// 
			resources.ApplyResources(this.label1, "label1");
			this.label1.Name = "label1";
			// 
			// label2
			// 
			resources.ApplyResources(this.label2, "label2");
			this.label2.Name = "label2";
			// 
			// cmbSubtype
			// 
			this.cmbSubtype.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
			this.cmbSubtype.FormattingEnabled = true;
			this.cmbSubtype.Items.AddRange(new object[] {
            resources.GetString("cmbSubtype.Items"),
            resources.GetString("cmbSubtype.Items1"),
            resources.GetString("cmbSubtype.Items2")});
			resources.ApplyResources(this.cmbSubtype, "cmbSubtype");
			this.cmbSubtype.Name = "cmbSubtype";
			this.cmbSubtype.SelectedIndexChanged += new System.EventHandler(this.cmbSubtype_SelectedIndexChanged);
			// 
			// groupHeaderActions
			// 
			resources.ApplyResources(this.groupHeaderActions, "groupHeaderActions");
			this.groupHeaderActions.Name = "groupHeaderActions";
			// 
			// listView1
			// 
			resources.ApplyResources(this.listView1, "listView1");
			this.listView1.BorderStyle = System.Windows.Forms.BorderStyle.None;
			this.listView1.CheckBoxes = true;
			this.listView1.Columns.AddRange(new System.Windows.Forms.ColumnHeader[] {
            this.colActionName,
            this.colActionRel});
			this.listView1.FullRowSelect = true;
			this.listView1.Name = "listView1";
			this.listView1.ShowItemToolTips = true;
			this.listView1.UseCompatibleStateImageBehavior = false;
			this.listView1.View = System.Windows.Forms.View.Details;
			this.listView1.ItemChecked += new System.Windows.Forms.ItemCheckedEventHandler(this.listView1_ItemChecked);
			// 
			// colActionName
			// 
			resources.ApplyResources(this.colActionName, "colActionName");
			// 
			// colActionRel
			// 
			resources.ApplyResources(this.colActionRel, "colActionRel");
			// 
			// btnOk
			// 
			resources.ApplyResources(this.btnOk, "btnOk");
			this.btnOk.Name = "btnOk";
			this.btnOk.UseVisualStyleBackColor = true;
			this.btnOk.Click += new System.EventHandler(this.btnOk_Click);
			// 
			// btnCancel
			// 
			resources.ApplyResources(this.btnCancel, "btnCancel");
			this.btnCancel.DialogResult = System.Windows.Forms.DialogResult.Cancel;
			this.btnCancel.Name = "btnCancel";
			this.btnCancel.UseVisualStyleBackColor = true;
			// 
			// label3
			// 
			resources.ApplyResources(this.label3, "label3");
			this.label3.Name = "label3";
			// 
			// txtSize
			// 
			resources.ApplyResources(this.txtSize, "txtSize");
			this.txtSize.Name = "txtSize";
			this.txtSize.ReadOnly = true;
			// 
			// hdrPreview
			// 
			resources.ApplyResources(this.hdrPreview, "hdrPreview");
			this.hdrPreview.Name = "hdrPreview";
			// 
			// chkAutoPreview
			// 
			resources.ApplyResources(this.chkAutoPreview, "chkAutoPreview");
			this.chkAutoPreview.Name = "chkAutoPreview";
			this.chkAutoPreview.UseVisualStyleBackColor = true;
			this.chkAutoPreview.CheckedChanged += new System.EventHandler(this.chkAutoPreview_CheckedChanged);
			// 
			// txtAttName
			// 
			resources.ApplyResources(this.txtAttName, "txtAttName");
			this.txtAttName.Name = "txtAttName";
			this.txtAttName.MouseClick += new System.Windows.Forms.MouseEventHandler(this.txtAttName_MouseClick);
			// 
			// label4
			// 
			resources.ApplyResources(this.label4, "label4");
			this.label4.Name = "label4";
			// 
			// btnAdvanced
			// 
			resources.ApplyResources(this.btnAdvanced, "btnAdvanced");
			this.btnAdvanced.Name = "btnAdvanced";
			this.btnAdvanced.UseVisualStyleBackColor = true;
			this.btnAdvanced.Click += new System.EventHandler(this.btnAdvanced_Click);
			// 
			// chkOverlay
			// 
			resources.ApplyResources(this.chkOverlay, "chkOverlay");
			this.chkOverlay.Name = "chkOverlay";
			this.chkOverlay.UseVisualStyleBackColor = true;
			this.chkOverlay.CheckedChanged += new System.EventHandler(this.chkOverlay_CheckedChanged);
			// 
			// label2SkipPages
			// 
			resources.ApplyResources(this.label2SkipPages, "label2SkipPages");
			this.label2SkipPages.Name = "label2SkipPages";
			// 
			// label1SkipPages
			// 
			resources.ApplyResources(this.label1SkipPages, "label1SkipPages");
			this.label1SkipPages.Name = "label1SkipPages";
			// 
			// txtSkipRange
			// 
			resources.ApplyResources(this.txtSkipRange, "txtSkipRange");
			this.txtSkipRange.Name = "txtSkipRange";
			this.txtSkipRange.Validated += new System.EventHandler(this.txtSkipRange_Validated);
			// 
			// chkSkipDifferentOrientation
			// 
			resources.ApplyResources(this.chkSkipDifferentOrientation, "chkSkipDifferentOrientation");
			this.chkSkipDifferentOrientation.Name = "chkSkipDifferentOrientation";
			this.chkSkipDifferentOrientation.UseVisualStyleBackColor = true;
			this.chkSkipDifferentOrientation.CheckedChanged += new System.EventHandler(this.chkSkipDifferentOrientation_CheckedChanged);
			// 
			// chkUse2ndPage
			// 
			resources.ApplyResources(this.chkUse2ndPage, "chkUse2ndPage");
			this.chkUse2ndPage.Name = "chkUse2ndPage";
			this.chkUse2ndPage.UseVisualStyleBackColor = true;
			this.chkUse2ndPage.CheckedChanged += new System.EventHandler(this.chkUse2ndPage_CheckedChanged);
			// 
			// btnConfigure
			// 
			resources.ApplyResources(this.btnConfigure, "btnConfigure");
			this.btnConfigure.Name = "btnConfigure";
			this.btnConfigure.UseVisualStyleBackColor = true;
			this.btnConfigure.Click += new System.EventHandler(this.btnConfigure_Click);
			// 
			// labelLastNPages
			// 
			resources.ApplyResources(this.labelLastNPages, "labelLastNPages");
			this.labelLastNPages.Name = "labelLastNPages";
			// 
			// updLastNPages
			// 
			resources.ApplyResources(this.updLastNPages, "updLastNPages");
			this.updLastNPages.Maximum = new decimal(new int[] {
            99,
            0,
            0,
            0});
			this.updLastNPages.Minimum = new decimal(new int[] {
            1,
            0,
            0,
            0});
			this.updLastNPages.Name = "updLastNPages";
			this.updLastNPages.Value = new decimal(new int[] {
            1,
            0,
            0,
            0});
			this.updLastNPages.ValueChanged += new System.EventHandler(this.updLastNPages_ValueChanged);
			// 
			// chkUseLastPage
			// 
			resources.ApplyResources(this.chkUseLastPage, "chkUseLastPage");
			this.chkUseLastPage.Name = "chkUseLastPage";
			this.chkUseLastPage.UseVisualStyleBackColor = true;
			this.chkUseLastPage.CheckedChanged += new System.EventHandler(this.chkUseLastPage_CheckedChanged);
			// 
			// pdfViewer
			// 
			resources.ApplyResources(this.pdfViewer, "pdfViewer");
			this.pdfViewer.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
			this.pdfViewer.Name = "pdfViewer";
			this.pdfViewer.DoubleClick += new System.EventHandler(this.pdfViewer_DoubleClick);
			// 
			// AskOptionsForm
			// 
			this.AcceptButton = this.btnOk;
			resources.ApplyResources(this, "$this");
			this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
			this.CancelButton = this.btnCancel;
			this.Controls.Add(this.labelLastNPages);
			this.Controls.Add(this.updLastNPages);
			this.Controls.Add(this.chkUseLastPage);
			this.Controls.Add(this.btnConfigure);
			this.Controls.Add(this.chkUse2ndPage);
			this.Controls.Add(this.label2SkipPages);
			this.Controls.Add(this.label1SkipPages);
			this.Controls.Add(this.txtSkipRange);
			this.Controls.Add(this.chkSkipDifferentOrientation);
			this.Controls.Add(this.chkOverlay);
			this.Controls.Add(this.btnAdvanced);
			this.Controls.Add(this.label4);
			this.Controls.Add(this.txtAttName);
			this.Controls.Add(this.chkAutoPreview);
			this.Controls.Add(this.pdfViewer);
			this.Controls.Add(this.hdrPreview);
			this.Controls.Add(this.txtSize);
			this.Controls.Add(this.label3);
			this.Controls.Add(this.btnCancel);
			this.Controls.Add(this.btnOk);
			this.Controls.Add(this.listView1);
			this.Controls.Add(this.groupHeaderActions);
			this.Controls.Add(this.label2);
			this.Controls.Add(this.cmbSubtype);
			this.Controls.Add(this.label1);
			this.Controls.Add(this.cmbFormName);
			this.Controls.Add(this.hdrStationery);
			this.MaximizeBox = false;
			this.MinimizeBox = false;
			this.Name = "AskOptionsForm";
			this.ShowIcon = false;
			((System.ComponentModel.ISupportInitialize)(this.updLastNPages)).EndInit();
			this.ResumeLayout(false);
			this.PerformLayout();

		}

		#endregion

		/// <summary>
		/// Turning preview off also empties the cache, so turning it on again rebuilds even for the
		/// same selection.
		/// </summary>
		private void chkAutoPreview_CheckedChanged(object sender, EventArgs e)
		{
			if (this.chkAutoPreview.Checked)
			{
				this.Preview();
			}
			else
			{
				this.ClosePreview();

				this.lastForm = this.lastSubtype = "";
			}
		}

		/// <summary>
		/// subtypeChanging keeps chkUse2ndPage_CheckedChanged from writing the loaded flag back.
		/// Errors while reading it, including having no stationery, are ignored before size and
		/// preview are refreshed.
		/// </summary>
		private void cmbSubtype_SelectedIndexChanged(object sender, EventArgs e)
		{
			subtypeChanging = true;
			try
			{
				renteBex.Actions.Stationery.Stationery stationery = this.GetSelectedStationery();

				try
				{
					renteBex.Actions.Stationery.StationerySubtype st = cmbSubtype.SelectedItem as renteBex.Actions.Stationery.StationerySubtype;
					if (st != null)
					{
						this.chkUse2ndPage.Checked = stationery.GetUse2ndPage(st.Name);
					}
					else
					{
						this.chkUse2ndPage.Checked = stationery.UseLastPage;
					}
				}
				catch
				{}

				this.UpdatePageSize();
				this.Preview();
			}
			finally
			{
				subtypeChanging = false;
			}

		}

		private void pdfViewer_DoubleClick(object sender, EventArgs e)
		{
			this.ProcessPreview();
		}

		/// <summary>
		/// Assigning a path sets the name derived by GetAttName; reading returns the box text as
		/// edited.
		/// </summary>
		public string AttachmanetName { get { return this.txtAttName.Text; } set { this.txtAttName.Text = AskOptionsForm.GetAttName(value); } }

		private void txtAttName_MouseClick(object sender, MouseEventArgs e)
		{
			this.txtAttName.SelectAll();
		}

		/// <summary>
		/// The editor gets the add/remove, reorder and import permissions from configuration and
		/// runs with the foreground timer suspended; afterwards the action list and header are
		/// rebuilt from the client actions.
		/// </summary>
		private void btnAdvanced_Click(object sender, EventArgs e)
		{
			this.SuspendForeground();
			try
			{
				string prevProfile = renteBex.Core.Application.Current.Config.CurrentActionProfile;

				ActionListEditorFrm frm = new ActionListEditorFrm(renteBex.Core.Application.Current.ClientActions, renteBex.Core.Application.Current.Config.AllowAddRemove, renteBex.Core.Application.Current.Config.AllowChangeOrder, renteBex.Core.Application.Current.Config.AllowImport);
				frm.IgnoreStationeryAction = renteBex.Core.Application.IsClient;
				frm.ShowDialog();

				LoadActionList();

				Preview();
			}
			finally
			{
				this.ResumeForeground();
			}
		}

		/// <summary>
		/// Writes the flag into the stationery immediately; only user changes (dontUpdate off)
		/// force a fresh preview, and only with automatic preview on.
		/// </summary>
		private void chkOverlay_CheckedChanged(object sender, EventArgs e)
		{
			renteBex.Actions.Stationery.Stationery stat = this.GetSelectedStationery();
			if (stat == null)
				return;

			stat.Overlay = this.chkOverlay.Checked;

			if (dontUpdate)
				return;

			if (this.chkAutoPreview.Checked)
			{
				forcePrev = true;
				this.Preview();
			}

		}

		/// <summary>
		/// Runs after the box is validated on leaving it, not per keystroke; stores the text as
		/// typed.
		/// </summary>
		private void txtSkipRange_Validated(object sender, EventArgs e)
		{
			renteBex.Actions.Stationery.Stationery stat = this.GetSelectedStationery();
			if (stat == null)
				return;

			stat.SkipPageRange = this.txtSkipRange.Text;

			if (dontUpdate)
				return;

			if (this.chkAutoPreview.Checked)
			{
				forcePrev = true;
				this.Preview();
			}
		}

		private void chkSkipDifferentOrientation_CheckedChanged(object sender, EventArgs e)
		{
			renteBex.Actions.Stationery.Stationery stat = this.GetSelectedStationery();
			if (stat == null)
				return;
			stat.SkipDifferentOrientation = this.chkSkipDifferentOrientation.Checked;

			if (dontUpdate)
				return;

			if (this.chkAutoPreview.Checked)
			{
				forcePrev = true;
				this.Preview();
			}
		}

		/// <summary>
		/// With ExclusiveAct, checking one row unchecks and disables all others, while unchecking
		/// leaves none checked. isChecking ignores the ItemChecked events those programmatic
		/// changes raise.
		/// </summary>
		private void listView1_ItemChecked(object sender, ItemCheckedEventArgs e)
		{
			if (isChecking)
				return;
			isChecking = true;
			try
			{
				ActionItem item = e.Item as ActionItem;
				if (item != null)
				{
					item.Action.Enabled = item.Checked;
				}
				if (renteBex.Core.Application.Current.Config.ExclusiveAct)
				{
					//go thru all action, uncheck others if there is any checked
					if (item.Checked)
					{
						foreach (ActionItem otherItem in this.listView1.Items)
						{
							if (otherItem != item)
							{
								otherItem.Action.Enabled = false;
								otherItem.Checked = false;
							}
							else
							{
								otherItem.Action.Enabled = true;
								otherItem.Checked = true;
							}
						}
					}
				}
			}
			finally
			{
				isChecking = false;
			}
		}

		/// <summary>
		/// Stores the flag per subtype when one is selected, otherwise in both UseSecondPage and
		/// UseLastPage; errors such as having no stationery are ignored. With automatic preview
		/// off, Preview returns at once.
		/// </summary>
		private void chkUse2ndPage_CheckedChanged(object sender, EventArgs e)
		{
			if (dontUpdate)
				return;
			if (subtypeChanging)
				return;
			renteBex.Actions.Stationery.Stationery stat = this.GetSelectedStationery();
			try
			{
				renteBex.Actions.Stationery.StationerySubtype subtype = cmbSubtype.SelectedItem as renteBex.Actions.Stationery.StationerySubtype;
				if (subtype != null)
				{
					stat.SetUse2ndPage(chkUse2ndPage.Checked, subtype.Name);
				}
				else
				{
					stat.UseSecondPage = chkUse2ndPage.Checked;
					stat.UseLastPage = chkUse2ndPage.Checked;
				}
			}
			catch
			{ }

			this.UpdatePageSize();

			if (this.chkAutoPreview.Checked)
			{
				forcePrev = true;
				this.Preview();
			}
			else
				this.Preview();
		}

		bool isChecking = false;
		bool subtypeChanging = false;
		/// <summary>
		/// Makes the next Preview ignore the last-form cache; Preview clears it when done.
		/// </summary>
		bool forcePrev = false;

		/// <summary>
		/// After the plugin's configuration, the stationery is removed and reinserted at its old
		/// index so the combo re-reads its text, with dontUpdate keeping the selection change from
		/// reloading controls. UpdatePageSize runs after the flag is cleared, so its checkbox and
		/// spinner changes are written back.
		/// </summary>
		private void btnConfigure_Click(object sender, EventArgs e)
		{
			renteBex.Actions.Stationery.Stationery stat = GetSelectedStationery();
			if (stat == null)
				return;
			int idx = cmbFormName.Items.IndexOf(stat);
			stat.PluginConfigure();

			//refresh controls
			this.dontUpdate = true;
			try
			{
				cmbFormName.Items.Remove(stat);
				cmbFormName.Items.Insert(idx, stat);
				cmbFormName.SelectedIndex = idx;

				this.Preview(); 
			}
			finally
			{
				this.dontUpdate = false;
			}
			this.UpdatePageSize();
		}

		/// <summary>
		/// The page-count spinner and its label are enabled only while this is checked.
		/// </summary>
		private void chkUseLastPage_CheckedChanged(object sender, EventArgs e)
		{
			if (this.dontUpdate)
				return;
			renteBex.Actions.Stationery.Stationery stat = this.GetSelectedStationery();
			if (stat != null)
				stat.UseLastPage = chkUseLastPage.Checked;
			this.labelLastNPages.Enabled = chkUseLastPage.Checked;
			this.updLastNPages.Enabled = chkUseLastPage.Checked;
		}

		/// <summary>
		/// Skipped while a load is in progress, so only user edits change UseLastNPages here.
		/// </summary>
		private void updLastNPages_ValueChanged(object sender, EventArgs e)
		{
			if (this.dontUpdate)
				return;
			renteBex.Actions.Stationery.Stationery stat = this.GetSelectedStationery();
			if (stat != null)
				stat.UseLastNPages = (int)this.updLastNPages.Value;
		}

		private System.Windows.Forms.Button btnConfigure;
		private System.Windows.Forms.Label labelLastNPages;
		private System.Windows.Forms.NumericUpDown updLastNPages;
		private System.Windows.Forms.CheckBox chkUseLastPage;
	}
}
