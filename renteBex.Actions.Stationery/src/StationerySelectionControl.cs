/*
 * Provides a user control for picking a stationery from the application's collection and editing
 * its page options, alignment and printer margins. LoadStationeries fills the form list once. Each
 * change of selection runs cmbForms_SelectedIndexChanged, which offers to save edits into the
 * previous stationery, copies the new one's values into the controls, reapplies the stored admin
 * locks and raises StationeryChanged. SaveStat copies control values back into a stationery, and
 * LoadFrom, Save and SaveTo connect this to a StationeryAction. The modified state is shared with
 * the embedded settings control, and Tag values set by ProcessRegLock keep controls disabled
 * across later selections.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Windows.Forms;
using NETCommon.UI.Utils;
using renteBex.Actions.Stationery.Properties;
using renteBex.SplitByText;
using System.Reflection;

namespace renteBex.Actions.Stationery
{
	public partial class StationerySelectionControl : UserControl
	{
		/// <summary>
		/// Local pending-edit flag; IsModified combines it with the settings control's own flag.
		/// </summary>
		private bool isModified = false;
		/// <summary>
		/// Set only in OnLoad outside design mode. Until then the split, auto-select, last-page and
		/// last-N-pages handlers return at once, so initial assignments to their controls write
		/// nothing back.
		/// </summary>
		private bool isloaded = false;
		/// <summary>
		/// Reads true if either flag is set. Setting writes both, so clearing it here also clears
		/// the settings control's flag.
		/// </summary>
		public bool IsModified
		{
			get { return isModified || settingsControl.IsModified; }
			private set
			{
				isModified = value;
				settingsControl.IsModified = value;
			}
		}

		/// <summary>
		/// Guards LoadStationeries so the list is filled only once; ReloadStationeries clears it to
		/// force a refill.
		/// </summary>
		private bool loaded = false;

		/// <summary>
		/// Stationery shown before the current selection; the selection handler may save pending
		/// edits into it.
		/// </summary>
		private Stationery prevStat = null;

		/// <summary>
		/// Raised by btnAlternateOrient_Click while it removes and reinserts a plugin item, so the
		/// selection handler does not reload values or offer a save during that.
		/// </summary>
		private bool suspendSelectedIndexChanged = false;

		/// <summary>
		/// Last admin locks passed to DisableOptionsFromRentebexXML, kept so they can be applied
		/// again after each stationery change re-enables the controls.
		/// </summary>
		private bool disableOverlay = false;
		private bool disableSettings = false;
		private bool disable2ndPage = false;
		private bool disablePageRange = false;
		private bool disableDifferentOrient = false;
		private bool disableUsePageMargins = false;
		private bool disablePosition = false;
		private bool disableMargins = false;
		private bool disableForm = false;

		/// <summary>
		/// Designer text of the alternate-orientation button, restored when a non-plugin stationery
		/// is selected after a plugin replaced it with the configure text.
		/// </summary>
		private string originalAlternate = "";

		TextSearchOptions textSearchOptions = new TextSearchOptions();

		private string autoSelectVar = "";
		private string stationeryID = "";
		private string splitVar = "";
		private string splitVarVal = "";

		public StationerySelectionControl()
		{
			InitializeComponent();

			// Captured after InitializeComponent, so it holds the text applied from resources.
			originalAlternate = btnAlternateOrient.Text;

			IsModified = false;
			// isloaded is still false here, so this handler returns immediately and changes
			// nothing.
			chkUseLastPage_CheckedChanged(null, null);
			// These three check boxes mark the control modified through OnSomethingChanged. The
			// skip-orientation box and the skip-range text reach it through their own
			// designer-wired handlers.
			chkOverlay.CheckedChanged += new EventHandler(OnSomethingChanged);
			chkUseSecondPage.CheckedChanged += new EventHandler(OnSomethingChanged);
			chkUsePageMarginsFile.CheckedChanged += new EventHandler(OnSomethingChanged);
			chkUseLastPage_CheckedChanged(chkUseLastPage, EventArgs.Empty);
		}

		void OnSomethingChanged(object sender, EventArgs e)
		{
			IsModified = true;
		}

		protected override void OnLoad(EventArgs e)
		{
			base.OnLoad(e);


			// Loading and config access run only at run time, not in the designer.
			if (!DesignMode)
			{
				LoadStationeries();
				// Checked is set while isloaded is still false, so the CheckedChanged handlers
				// return early and do not write the same value back into Config.
				chkSpitByText.Checked = renteBex.Core.Application.Current.Config.AutoDetectDocument;
				chkAutoSelect.Checked = renteBex.Core.Application.Current.Config.AutoSelectStationery;

				if (!renteBex.Core.Application.IsClient)
				{
					// The page-margins-file option is hidden unless the application runs as a
					// client.
					chkUsePageMarginsFile.Visible = false;
				}

				isloaded = true;

				// Now that isloaded is true, this enables or disables the last-N-pages controls to
				// match the check box and writes the flag into the selected stationery.
				chkUseLastPage_CheckedChanged(chkUseLastPage, EventArgs.Empty);
			}

			// Called outside the DesignMode check, so it runs in the designer as well.
			DisableTheControls8013();
		}

		public void LoadStationeries()
		{
			if (loaded)
				return;
			try
			{
				// The application object is reached by reflection: the renteBex assembly is loaded
				// by name, its static Current property is read, and Stationeries is read through
				// NETCommon.Reflection. If that is not a StationeryCollection, the list holds only
				// the placeholder.
				System.Reflection.Assembly assembly = System.Reflection.Assembly.Load("renteBex");
				Type appType = assembly.GetType("renteBex.Core.Application");
				object app = appType.InvokeMember("Current", BindingFlags.Public | BindingFlags.Static | BindingFlags.GetProperty, null, null, null);

				NETCommon.Reflection reflection = new NETCommon.Reflection(app);
				StationeryCollection stationeries = reflection["Stationeries"] as StationeryCollection;

				cmbForms.Items.Clear();
				cmbForms.Items.Add("<none>");
				if (stationeries != null)
				{
					foreach (Stationery stat in stationeries)
					{
						cmbForms.Items.Add(stat);
					}
				}
				// The placeholder makes Count at least 1, so index 0 is chosen here.
				if (cmbForms.Items.Count > 0)
					cmbForms.SelectedIndex = 0;
				else
					cmbForms.SelectedIndex = -1;
				// Called directly so the dependent controls match the selected item whether or not
				// setting SelectedIndex raised the event.
				cmbForms_SelectedIndexChanged(null, null);
			}
			finally
			{
				// Set in finally, so after a failure later calls skip loading until
				// ReloadStationeries; the exception still propagates and the flag reset below is
				// not reached.
				loaded = true;
			}

			// Filling the controls is not an edit, so both flags are cleared.
			settingsControl.IsModified = IsModified = false;
		}

		public void ReloadStationeries()
		{
			loaded = false;
			LoadStationeries();
		}


		private void UpdatePageSize()
		{
			if (GetSelectedStationery() == null)
			{
				txtSize.Text = "";
				return;
			}
			bool isInvalid;

			StationerySubtype subtype = cmbSubtype.SelectedItem as StationerySubtype;
			int pageCount;
			// Returns the page size for the chosen subtype, or for "" when there is none, and also
			// reports whether the size is invalid and how many pages there are.
			SizeF statpageSize = GetSelectedStationery().GetPageSize(subtype == null ? "" : subtype.Name,
				out isInvalid, out pageCount);
			// Nothing is subtracted, so both halves of the text show the same numbers. For
			// example, 210.4 x 297.0 gives "210 x 297 mm, 210 x 297 mm". Math.Round rounds halves
			// to even, so 210.5 shows as 210.
			SizeF pageSize = new SizeF(statpageSize.Width - 0,
					statpageSize.Height - 0);

			string strStatSize = string.Format("{0} x {1} mm", (int)Math.Round(statpageSize.Width), (int)Math.Round(statpageSize.Height));
			string strWorkSize = string.Format("{0} x {1} mm", (int)Math.Round(pageSize.Width),	(int)Math.Round(pageSize.Height));
			txtSize.Text = strStatSize + ", " + strWorkSize;

			// An invalid size turns the text red and attaches strErrOrient to the error provider;
			// setting an empty message removes the error icon.
			if (isInvalid)
			{
				txtSize.ForeColor = Color.Red;
				errorOrient.SetError(txtSize, Resources.strErrOrient);
			}
			else
			{
				errorOrient.SetError(txtSize, "");
				txtSize.ForeColor = SystemColors.WindowText;
			}

			// With fewer than two pages, repeating last pages is disabled. This method never
			// enables it again; the selection handler does that.
			if (pageCount < 2)
			{
				chkUseLastPage.Enabled = false;
			}
            // Maximum follows the page count and is at least 1, so 3 pages give the range 1..3.
            // Any exception from these setters is swallowed.
            try
            {
                updLastNPages.Minimum = 1;
                updLastNPages.Maximum = pageCount > 0 ? pageCount : 1;
            }
            catch { }
		}

		private void cmbForms_SelectedIndexChanged(object sender, EventArgs e)
		{
			// Skipped while btnAlternateOrient_Click reorders the list.
			if (suspendSelectedIndexChanged)
				return;

			Stationery selectedStat = cmbForms.SelectedItem as Stationery;

			// Pending edits to the previously shown stationery are offered for saving before the
			// switch. When running as a service there is no prompt and SaveStat is not called.
			if (!renteBex.Core.Application.IsService && prevStat != null && IsModified
				&& AppMessageBox.AskYesNo(Resources.strAskSave) == DialogResult.Yes)
			{
				SaveStat(prevStat);
			}

			// For plugin stationeries the alternate-orientation button acts as a configure button.
			if (selectedStat != null && selectedStat.IsPlugin)
			{
				btnAlternateOrient.Text = Resources.strConfigure;
			}
			else
			{
				btnAlternateOrient.Text = originalAlternate;
			}

			// With nothing selected, every stationery option is disabled and the last-N value is
			// reset to 1.
			if (selectedStat == null)
			{
				settingsControl.Enabled = false;
				labelSubtype.Enabled = false;
				cmbSubtype.Enabled = false;
				chkUseSecondPage.Enabled = false;
				chkUseLastPage.Enabled = false;
				chkOverlay.Enabled = false;
				chkSkipDifferentOrientation.Enabled = false;
				label1SkipPages.Enabled = label2SkipPages.Enabled = false;
				txtSkipRange.Enabled = false;
				chkUsePageMarginsFile.Enabled = false;
				textSearchOptions = null;
                updLastNPages.Value = 1;
                updLastNPages.Enabled = false;
                updLastNPages.Enabled = false;
                chkUseLastPage.Enabled = false;
                labelLastNPages.Enabled = false;
				textSearchOptions = new TextSearchOptions();
				btnAlternateOrient.Enabled = false;
				btnAlternateOrient.ForeColor = Color.Black;
				// Listeners are notified first; UpdatePageSize then clears the size text because
				// no stationery is selected.
				OnStationeryChanged(new EventArgs());
				UpdatePageSize();
			}
			else
			{
				// A non-null Tag marks a control locked by ProcessRegLock, so it stays disabled
				// across selections.
				chkOverlay.Enabled = (chkOverlay.Tag == null);
				chkSkipDifferentOrientation.Enabled = (chkSkipDifferentOrientation.Tag == null);
				label1SkipPages.Enabled = label2SkipPages.Enabled = (txtSkipRange.Tag == null);
				txtSkipRange.Enabled = (txtSkipRange.Tag == null);
				chkUsePageMarginsFile.Enabled = (chkUsePageMarginsFile.Tag == null);
				chkUseSecondPage.Enabled = true;
				chkUseLastPage.Enabled = (chkUseLastPage.Tag == null);
                labelLastNPages.Enabled =(chkUseLastPage.Tag == null);
                updLastNPages.Enabled = (chkUseLastPage.Tag == null);
				settingsControl.Enabled = (settingsControl.Tag == null);


				labelSubtype.Enabled = selectedStat.HasSubtypes();
				cmbSubtype.Enabled = selectedStat.HasSubtypes();
				// The subtype list is rebuilt, and the first subtype is chosen when there are
				// subtypes. FindCmbIndex then selects the saved subtype by name, falling back to
				// the first item when one exists. Each selection change runs
				// cmbSubtype_SelectedIndexChanged.
				cmbSubtype.SelectedIndex = -1;
				cmbSubtype.Items.Clear();
				cmbSubtype.Items.AddRange(selectedStat.GetSubtypesEx());
                if(selectedStat.HasSubtypes())
                    cmbSubtype.SelectedIndex = 0;
                else
					cmbSubtype.SelectedIndex = -1;
				FindCmbIndex(selectedStat.Subtype, cmbSubtype, true, true);
				chkUseSecondPage.Checked = selectedStat.GetUse2ndPage();
				chkUseLastPage.Checked = selectedStat.UseLastPage;
                // Value throws when UseLastNPages lies outside the range set by UpdatePageSize.
                // The fallback is Minimum, and any further failure is ignored.
                try
                {
                    updLastNPages.Value = selectedStat.UseLastNPages;
                }
                catch 
                {
                    try
                    {
                        updLastNPages.Value =  updLastNPages.Minimum;
                    }
                    catch { }
                }
				chkOverlay.Checked = selectedStat.Overlay;
				chkSkipDifferentOrientation.Checked = selectedStat.SkipDifferentOrientation;
				txtSkipRange.Text = selectedStat.SkipPageRange;
				chkUsePageMarginsFile.Checked = selectedStat.ForcePageMargins;
				settingsControl.HorzAlign = selectedStat.HAlign;
				settingsControl.VertAlign = selectedStat.VAlign;
				settingsControl.HorzOffset = selectedStat.OffsetX;
				settingsControl.VertOffset = selectedStat.OffsetY;
				settingsControl.LeftMargin = selectedStat.PrinterMargins.Left;
				settingsControl.TopMargin = selectedStat.PrinterMargins.Top;
				settingsControl.RightMargin = selectedStat.PrinterMargins.Right;
				settingsControl.BottomMargin = selectedStat.PrinterMargins.Bottom;
				OnStationeryChanged(new EventArgs());
				// When a subtype is selected, its handler has already refreshed the page size, so
				// only the no-subtype case calls it here.
				if (cmbSubtype.SelectedIndex == -1)
					UpdatePageSize();

				btnAlternateOrient.Enabled = true;
				// Green marks a stationery that has an alternate file path.
				if (selectedStat.HasAltFilePath())
					btnAlternateOrient.ForeColor = Color.ForestGreen;
				else
					btnAlternateOrient.ForeColor = Color.Black;

				// The enabling above may have undone the admin locks, so the last stored set is
				// applied again.
				DisableOptionsFromRentebexXML(disableSettings, disable2ndPage, disableOverlay,
													disableDifferentOrient, disablePageRange,
													disableUsePageMargins, disablePosition, disableMargins, disableForm);
				// Makes the last-N-pages controls follow the check box again after its Checked was
				// set above.
				chkUseLastPage_CheckedChanged(chkUseLastPage, EventArgs.Empty);
			}
			// Kept so the next selection change can offer to save into it.
			prevStat = selectedStat;

			// Filling the controls raised change handlers that mark edits, so both flags are
			// cleared last.
			IsModified = false;
		}

		internal int FindCmbIndex(string value, ComboBox cmb, bool select, bool selectFirstIfNotFound)
		{
			// Null is treated as "", which matches only an item whose text is empty.
			value = value == null ? "" : value;
			int retIndex = -1;
			// Subtype items are compared by StationerySubtype.Name and other items by ToString,
			// both case-insensitively through ToLower, and the first match wins. For example,
			// "Color" matches an item named "COLOR".
			if (cmb == cmbSubtype)
			{
				for (int i = 0; i < cmb.Items.Count; i++)
				{
					if (value.ToLower() == (((StationerySubtype)cmb.Items[i]).Name).ToLower())
					{
						retIndex = i;
						break;
					}
				}
			}
			else
			{ 
				for (int i = 0; i < cmb.Items.Count; i++)
				{
					if (value.ToLower() == cmb.Items[i].ToString().ToLower())
					{
						retIndex = i;
						break;
					}
				}
			}
			// A match is selected. Otherwise index 0 is selected when selectFirstIfNotFound is set
			// and items exist, and the selection is left as it was in every other case. The return
			// value is still -1 when nothing matched, even if index 0 was selected.
			if (select)
			{
				if (retIndex >= 0)
					cmb.SelectedIndex = retIndex;
				else if (selectFirstIfNotFound && cmb.Items.Count > 0)
					cmb.SelectedIndex = 0;
			}
			return retIndex;
		}

		public void LoadFrom(StationeryAction action)
		{
			// Does nothing after the first load.
			LoadStationeries();

			// Forms are matched by display text. Selecting one runs the selection handler, which
			// fills the controls from that list item; the lines below then overwrite them with
			// values from action.Stationery.
			FindCmbIndex(action.FormName, cmbForms, true, true);
			FindCmbIndex(action.Subtype, cmbSubtype, true, true);
			Stationery stat = action.Stationery;
			chkUseLastPage.Checked = stat.UseLastPage;
            try
            {
                updLastNPages.Value =  stat.UseLastNPages;
            }
            catch
            {
                try
                {
                    updLastNPages.Value =updLastNPages.Minimum;
                }
                catch { }
            }
			chkUseSecondPage.Checked = stat.GetUse2ndPageNoCheck();
			chkOverlay.Checked = stat.Overlay;
			chkSkipDifferentOrientation.Checked = stat.SkipDifferentOrientation;
			txtSkipRange.Text = stat.SkipPageRange;
			chkUsePageMarginsFile.Checked = stat.ForcePageMargins;
			settingsControl.HorzAlign = stat.HAlign;
			settingsControl.VertAlign = stat.VAlign;
			settingsControl.HorzOffset = stat.OffsetX;
			settingsControl.VertOffset = stat.OffsetY;
			settingsControl.LeftMargin = stat.PrinterMargins.Left;
			settingsControl.TopMargin = stat.PrinterMargins.Top;
			settingsControl.RightMargin = stat.PrinterMargins.Right;
			settingsControl.BottomMargin = stat.PrinterMargins.Bottom;

			// Filling the controls is not an edit, so both flags are cleared.
			IsModified = settingsControl.IsModified = false;

			if (stat.HasAltFilePath())
				btnAlternateOrient.ForeColor = Color.ForestGreen;
			else
				btnAlternateOrient.ForeColor = Color.Black;

			DisableTheControls8013();
		}

		void SaveStat(Stationery stat)
		{
			// Subtype is written first because SetUse2ndPage below takes stat.Subtype.
			stat.Subtype = cmbSubtype.SelectedItem != null? ((StationerySubtype)cmbSubtype.SelectedItem).Name : "";
			stat.HAlign = settingsControl.HorzAlign;
			stat.VAlign = settingsControl.VertAlign;
			stat.OffsetX = settingsControl.HorzOffset;
			stat.OffsetY = settingsControl.VertOffset;
			stat.PrinterMargins.Left = settingsControl.LeftMargin;
			stat.PrinterMargins.Top = settingsControl.TopMargin;
			stat.PrinterMargins.Right = settingsControl.RightMargin;
			stat.PrinterMargins.Bottom = settingsControl.BottomMargin;

            
            stat.UseLastPage = chkUseLastPage.Checked;
            // Any failure is swallowed so the remaining values are still written.
            try
            {
               stat.UseLastNPages = (int) updLastNPages.Value;
            }
            catch { }

			stat.SetUse2ndPage(chkUseSecondPage.Checked, stat.Subtype);
			stat.Overlay = chkOverlay.Checked;
			stat.SkipDifferentOrientation = chkSkipDifferentOrientation.Checked;
			stat.SkipPageRange = txtSkipRange.Text;
			stat.ForcePageMargins = chkUsePageMarginsFile.Checked;

			IsModified = settingsControl.IsModified = false;
		}

		public void Save()
		{
			Stationery stat = GetSelectedStationery();
			if (stat != null)
				SaveStat(stat);

			IsModified = settingsControl.IsModified = false;
		}

		public void SaveTo(StationeryAction action)
		{
			Stationery stat = action.Stationery;
			SaveStat(stat);

			Stationery newStat = cmbForms.SelectedItem as Stationery;
			if (newStat != null)
			{
				SaveStat(newStat);
				action.Stationery = newStat;
			}

			IsModified = settingsControl.IsModified = false;
		}

		public void SetSelectedStationery(Stationery stat)
		{
			if (stat == null)
			{
				cmbForms.SelectedIndex = 0;
				return;
			}
			// Items are compared by reference. The loop runs to the end, so the last match wins;
			// with no match the selection stays unchanged.
			for (int i = 0; i < cmbForms.Items.Count; i++)
			{
				Stationery item = cmbForms.Items[i] as Stationery;
				if (item != null )
					if (stat == item)
					{
						cmbForms.SelectedIndex = i;
					}
			}
			IsModified = settingsControl.IsModified = false;
		}

		public Stationery GetSelectedStationery()
		{
			return cmbForms.SelectedItem as Stationery;
		}

		public event EventHandler StationeryChanged;

		protected virtual void OnStationeryChanged(EventArgs e)
		{
			// Exceptions from listeners are swallowed and do not stop the calling handler.
			try
			{
				if (StationeryChanged != null)
					StationeryChanged(this, e);
			}
			catch { }
		}

		private void cmbSubtype_SelectedIndexChanged(object sender, EventArgs e)
		{
			Stationery selectedStat = GetSelectedStationery();
			if ( selectedStat != null)
			{
				StationerySubtype stSubtype = cmbSubtype.SelectedItem as StationerySubtype;
				// The second-page flag is held per subtype and read by the subtype name, or by ""
				// when none is selected.
				chkUseSecondPage.Checked = selectedStat.GetUse2ndPage(stSubtype == null ? "" : stSubtype.Name);
				chkUseLastPage.Checked = selectedStat.UseLastPage; 
			}
			UpdatePageSize();
			OnStationeryChanged(new EventArgs());
		}

		public string GetSelectedStationeryPath()
		{
			string statPath = "";

			Stationery selStat = GetSelectedStationery();
			if (selStat == null)
				return "";

			// The subtype name is compared with the resource strings for color, black-and-white
			// and logo. Each variant path is used only if the stationery has that variant,
			// otherwise NormalPath. For example, the strBw subtype on a stationery without BW
			// yields NormalPath.
			if (cmbSubtype.SelectedItem != null && cmbSubtype.SelectedItem.GetType() == typeof(StationerySubtype))
			{
				if ((((StationerySubtype)cmbSubtype.SelectedItem).Name == Resources.strColor)
					&& selStat.HasColor)
					statPath = selStat.ColorPath;
				else if ((((StationerySubtype)cmbSubtype.SelectedItem).Name == Resources.strBw)
					&& selStat.HasBW)
					statPath = selStat.BWPath;
				else if ((((StationerySubtype)cmbSubtype.SelectedItem).Name == Resources.strLogo)
					&& selStat.HasLogoOnly)
					statPath = selStat.LogoOnlyPath;
				else
					statPath = selStat.NormalPath;
			}
			else
				statPath = selStat.NormalPath;
			return statPath;
		}

		private void StationerySelectionControl_DragEnter(object sender, DragEventArgs e)
		{
			// Only file drops are accepted; any other data shows the no-drop cursor.
			if (!e.Data.GetDataPresent(DataFormats.FileDrop))
			{
				e.Effect = DragDropEffects.None;
				return;
			}

			e.Effect = DragDropEffects.All;
		}

		private void StationerySelectionControl_DragDrop(object sender, DragEventArgs e)
		{
			if (!e.Data.GetDataPresent(DataFormats.FileDrop))
				return;
			// When several files are dropped, only the first path is passed to FileDrop listeners.
			string[] files = e.Data.GetData(DataFormats.FileDrop) as string[];
			if (files == null || files.Length == 0)
				return;
			FireFileDrop(files[0]);
		}

		public event EventHandler<StationerySelectionControlEventArgs> FileDrop;

		protected virtual void OnFileDrop(StationerySelectionControlEventArgs e)
		{
			// Exceptions from listeners are swallowed.
			try
			{
				if (FileDrop != null)
					FileDrop(this, e);
			}
			catch { }
		}

		private void FireFileDrop(string filePath)
		{
			OnFileDrop(new StationerySelectionControlEventArgs(filePath));
		}

		private void chkUseSecondPage_CheckedChanged(object sender, EventArgs e)
		{
			// Writes the flag straight into the selected stationery for the current subtype, so it
			// takes effect without SaveStat. It also runs when the selection handler sets Checked.
			Stationery selStat = GetSelectedStationery();
			if (selStat != null)
			{
				StationerySubtype stSubtype = cmbSubtype.SelectedItem as StationerySubtype;
				selStat.SetUse2ndPage(chkUseSecondPage.Checked, stSubtype == null ? "" : stSubtype.Name);
			}
		}

		/// <summary>
		/// Option names are matched exactly as given. Position and margins use the flags saved by
		/// the last DisableOptionsFromRentebexXML call.
		/// </summary>
		public void DisableControls(DisabledOptions disabled)
		{
			// Each listed name disables its controls, and nothing here enables any control.
			if (disabled.Options.Contains("form"))
			{
				labelFormName.Enabled = cmbForms.Enabled = false;
				cmbSubtype.Enabled = labelSubtype.Enabled = false;
				labelPageSize.Enabled = false;
				txtSize.Enabled = false;
			}
			if (disabled.Options.Contains("use2ndpage"))
			{
				chkUseSecondPage.Enabled = false;
			}
			if (disabled.Options.Contains("overlay"))
			{
				chkOverlay.Enabled = false;
			}
			if (disabled.Options.Contains("differentorientation"))
			{
				chkSkipDifferentOrientation.Enabled = false;
			}
			if (disabled.Options.Contains("pagerange"))
			{
				label1SkipPages.Enabled = label2SkipPages.Enabled = false;
				txtSkipRange.Enabled = false;
			}
			// The settings control receives the same option list and then the stored position and
			// margin flags.
			settingsControl.DisableControls(disabled);
			//for 'Position & margins - Align, Margins and User Margins'
			settingsControl.DisableControls(disablePosition, disableMargins);

			DisableTheControls8013();
		}

		public void DisableClientFeatures()
		{
			DisableTheControls8013();
			settingsControl.DisableClientFeatures();
		}

		public void DisableOptionsFromRentebexXML(bool disableSettings, bool disable2ndPage,
								  bool disableOverlay, bool disableDifferentOrient, bool disablePageRange,
								  bool disableUsePageMargins, bool disablePosition, bool disableMargins, 
								  bool disableForm
								  )
		{
			// Each true flag disables its controls; a false flag enables nothing.
			if (disableOverlay)
				chkOverlay.Enabled = false;

			if (disableSettings)
				settingsControl.Enabled = false;

			if (disable2ndPage)
				chkUseSecondPage.Enabled = false;

			if (disableDifferentOrient)
				chkSkipDifferentOrientation.Enabled = false;

			if (disablePageRange)
			{
				label1SkipPages.Enabled = label2SkipPages.Enabled = false;
				txtSkipRange.Enabled = false;
			}

			if (disableForm)
				cmbForms.Enabled = false;

			// Stored so that the selection handler and DisableControls can apply the same locks
			// again later.
			this.disableOverlay = disableOverlay;
			this.disableSettings = disableSettings;
			this.disable2ndPage = disable2ndPage;
			this.disablePageRange = disablePageRange;
			this.disableDifferentOrient = disableDifferentOrient;
			this.disableUsePageMargins = disableUsePageMargins;
			this.disablePosition = disablePosition;
			this.disableMargins = disableMargins;
			this.disableForm = disableForm;

			if (disableUsePageMargins)
				chkUsePageMarginsFile.Enabled = false;

			//for 'Position & margins - Align, Margins and User Margins'
			settingsControl.DisableControls(disablePosition, disableMargins);
		}

		private void chkSkipDifferentOrientation_CheckedChanged(object sender, EventArgs e)
		{
			// Wired by the designer; marks the control modified.
			OnSomethingChanged(sender, e);
		}

		private void txtSkipRange_TextChanged(object sender, EventArgs e)
		{
			// Wired by the designer; each keystroke marks the control modified.
			OnSomethingChanged(sender, e);
		}

		private void chkSpitByText_CheckedChanged(object sender, EventArgs e)
		{
			// Ignored until OnLoad has copied the config value in, so only user changes are
			// written to Config.
			if (!isloaded)
				return;

			renteBex.Core.Application.Current.Config.AutoDetectDocument = chkSpitByText.Checked;
		}

		private void btnConfigureSplit_Click(object sender, EventArgs e)
		{
			using (BrimelorForm frm = new BrimelorForm())
			{
				frm.ShowDialog();
			}
			// Whatever the dialog result, the current variable names are then stored in AppDomain
			// data under "ExtrVar.Names".
			System.AppDomain.CurrentDomain.SetData("ExtrVar.Names",
			    renteBex.Core.Application.Current.GetVariableNames());
		}

		private void btnAlternateOrient_Click(object sender, EventArgs e)
		{
			Stationery stat = GetSelectedStationery();
			if (stat == null)
				return;

			int selIndex = cmbForms.Items.IndexOf(stat);
			// After a plugin is configured, its item is removed, reinserted at the same index and
			// selected again. The selection handler is suppressed meanwhile so controls are not
			// reloaded and no save is offered, and the page size and listeners are refreshed
			// directly.
			if (stat.IsPlugin)
			{
				stat.PluginConfigure();

				suspendSelectedIndexChanged = true;
				try
				{
					cmbForms.Items.Remove(stat);
					cmbForms.Items.Insert(selIndex, stat);
					cmbForms.SelectedIndex = selIndex;
				}
				finally
				{
					suspendSelectedIndexChanged = false;
				}

				UpdatePageSize();
				OnStationeryChanged(EventArgs.Empty);
				return;
			}

			// For other stationeries AltStatForm edits the alternate files. Cancel changes
			// nothing; OK recolours the button to show whether an alternate path now exists.
			using (AltStatForm frm = new AltStatForm())
			{
				frm.Stat = stat;
				if (frm.ShowDialog() != DialogResult.OK)
					return;
			}

			if (stat.HasAltFilePath())
				btnAlternateOrient.ForeColor = Color.ForestGreen;
			else
				btnAlternateOrient.ForeColor = Color.Black;
		}

		private void chkAutoSelect_CheckedChanged(object sender, EventArgs e)
		{
			// Ignored until OnLoad has copied the config value in, so only user changes are
			// written to Config.
			if (!isloaded)
				return;

			renteBex.Core.Application.Current.Config.AutoSelectStationery = chkAutoSelect.Checked;
		}

		private void btnConfigVar_Click(object sender, EventArgs e)
		{
			using (BrimelorForm frm = new BrimelorForm())
			{
				frm.ShowDialog();
			}
			// Whatever the dialog result, the current variable names are stored in AppDomain data,
			// as the split button does.
			System.AppDomain.CurrentDomain.SetData("ExtrVar.Names",
			    renteBex.Core.Application.Current.GetVariableNames());
		}

		private void chkOverlay_CheckedChanged(object sender, EventArgs e)
		{
		}

        private void chkUseLastPage_CheckedChanged(object sender, EventArgs e)
        {

			// Returns until OnLoad sets isloaded.
			if (!isloaded)
				return;

            // The page-count box and its label are enabled only while the check box is checked.
            updLastNPages.Enabled = chkUseLastPage.Checked;
            labelLastNPages.Enabled = chkUseLastPage.Checked;

            Stationery selStat = GetSelectedStationery();
            if (selStat != null)
            {
                selStat.UseLastPage = chkUseLastPage.Checked;
            }
            // Stationery flags are written straight into the selected object, so only the local
            // pending-edit flag is cleared, leaving the settings control's flag as it is.
            isModified = false;
        }

		internal void SetFirstStat()
		{
			try
			{
				// Index 1 is the first real stationery after the placeholder. With an empty
				// collection the out-of-range exception is swallowed and the selection stays
				// unchanged.
				cmbForms.SelectedIndex = 1;
			}
			catch { }
		}

		internal void DisableTheControls8013()
		{ 
			// With freeIn6X true, each call enables the split, auto-select and split-configure
			// controls. A later call therefore undoes ProcessRegLock's disabling of them, and
			// OnLoad, LoadFrom, DisableControls and DisableClientFeatures all make this call.
			bool freeIn6X = true; 
			chkSpitByText.Enabled = freeIn6X;
			chkAutoSelect.Enabled = freeIn6X;
			if (!freeIn6X)
			{
				chkAutoSelect.Checked = freeIn6X;
				chkSpitByText.Checked = freeIn6X;
			}
			btnConfigureSplit.Enabled = freeIn6X;

			// Only for a protected application, the whole group box is enabled or disabled by the
			// result of SysInfo.CheckInfoEx for this application's ID.
			if (renteBex.Core.Application.Current.IsProtected)
				groupBox1.Enabled = renteBex.Core.SysInfo.CheckInfoEx(renteBex.Core.Application.GetAppID(), 2, 4);

		}

        public void ProcessRegLock(bool disableSplit,
								 bool disableSplitConfigure,
								 bool disableAutoSelectStationery,
								 bool disableAutoSelectStationeryConfigure,
								 bool disableStationerySelect,
								 bool disableStationeryAlternateOrientation,
								 bool disableStationeryRepeatLast,
                                 bool disableStationeryOverlay,
                                 bool disableStationeryDifferentOrientation,
                                 bool disableStationerySkipPages,
                                 bool disableStationeryUseMargins,
								 bool disableStationeryAlign,
								 bool disableStationeryMargins)
									
        {
            // Each true flag disables its controls. Per-stationery locks also set Tag, which the
            // selection handler checks so those controls stay disabled after a change of
            // stationery. The select, alternate-orientation, split and auto-select locks set no
            // Tag, so later code can enable those controls again.
            if (disableSplit)
            {
                chkSpitByText.Enabled = false;
            }

            if (disableSplitConfigure)
            {
                btnConfigureSplit.Enabled = false;
            }

            if (disableAutoSelectStationery)
            {
                chkAutoSelect.Enabled = false;
            }

            if (disableStationerySelect)
            {
                cmbForms.Enabled = false;
                cmbSubtype.Enabled = false;
            }

            if (disableStationeryAlternateOrientation)
            {
                btnAlternateOrient.Enabled = false;
            }

            if (disableStationeryRepeatLast)
            {
                chkUseLastPage.Enabled = false;
                updLastNPages.Enabled = false;
                labelLastNPages.Enabled = false;
                chkUseLastPage.Tag = false;
            }

            if (disableStationeryOverlay)
            {
                chkOverlay.Enabled = false;
                chkOverlay.Tag = false;
            }

            if (disableStationeryDifferentOrientation)
            {
				chkSkipDifferentOrientation.Enabled = false;
				chkSkipDifferentOrientation.Tag = false;
            }

            if (disableStationerySkipPages)
            {
                txtSkipRange.Enabled = false;
                txtSkipRange.Tag = false;
            }

            if (disableStationeryUseMargins)
            {
                chkUsePageMarginsFile.Enabled = false;
                chkUsePageMarginsFile.Tag = false;
            }

			// Either the align lock or the margins lock disables the whole settings control.
			if (disableStationeryAlign | disableStationeryMargins)
			{
				settingsControl.Enabled = false;
				settingsControl.Tag = false; 
			}
        }

        private void updLastNPages_ValueChanged(object sender, EventArgs e)
        {
			// Returns until OnLoad sets isloaded.
			if (!isloaded)
				return;

            Stationery selStat = GetSelectedStationery();
            if (selStat != null)
            {
                // Written straight into the selected stationery. This also runs when the selection
                // handler or LoadFrom sets Value, which copies the same value back.
                selStat.UseLastNPages = (int)updLastNPages.Value;
            }
            isModified = false;
        }
    }
}
