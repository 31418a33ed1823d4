/*
 * Shows a stationery, or one of its subtypes, as an item in a two-level drop-down under a root
 * menu item, and keeps the check marks and root text in step with the application's selected
 * stationery. A top-level item builds one child for each subtype the stationery offers. Clicking a
 * leaf item stores its subtype on the stationery, makes that stationery the current selection and
 * relabels the root. CheckCurrent rebuilds the same state from a selection made elsewhere.
 */
using System;
using System.Windows.Forms;
using renteBex.Actions.Stationery;
using renteBex.Core;

namespace renteBex.UI
{
	internal class StationeryMenuItem : ToolStripMenuItem
	{
		public Stationery Stationery
		{
			get;
			private set;
		}

		public string Subtype
		{
			get;
			private set;
		}

		public StationeryMenuItem(Stationery stat)
			: this(stat, "")
		{
		}

		/// <summary>
		/// An empty subtype marks a top-level item: it takes the stationery's name and adds
		/// children for logo, color and black-and-white as the stationery supports them, checking
		/// the one that matches its current state.
		/// </summary>
		public StationeryMenuItem(Stationery stat, string subtype)
		{
			this.Stationery = stat;
			this.Subtype = subtype;
			if (String.IsNullOrEmpty(subtype))
			{
				Text = stat.FormName;
				if (stat == renteBex.Core.Application.Current.SelectedStationery)
				{
					Checked = true;
				}
				if (stat.HasLogoOnly)
				{
					StationeryMenuItem item = new StationeryMenuItem(stat, StationerySubtype.Logo.Name);
					if (stat.IsLogoOnly())
						item.Checked = true;
					DropDownItems.Add(item);
				}
				if (stat.HasColor)
				{
					StationeryMenuItem item = new StationeryMenuItem(stat, StationerySubtype.Color.Name);
					if (stat.IsColor())
						item.Checked = true;
					DropDownItems.Add(item);
				}
				if (stat.HasBW)
				{
					StationeryMenuItem item = new StationeryMenuItem(stat, StationerySubtype.Bw.Name);
					if (stat.IsBw())
						item.Checked = true;
					DropDownItems.Add(item);
				}
			}
			else
				Text = StationerySubtype.Name2DisplayName(subtype);
		}

		/// <summary>
		/// The plugin branch checks this item and its owner without clearing the other check marks,
		/// and configures the plugin before storing the subtype.
		/// </summary>
		protected override void OnClick(EventArgs e)
		{
			// plugin
			if (Stationery.IsPlugin)
			{
				Checked = true;
				(OwnerItem as ToolStripMenuItem).Checked = true;
				Stationery.PluginConfigure();
				Stationery.Subtype = Subtype;
				renteBex.Core.Application.Current.SelectedStationery = Stationery;
				try
				{
					if (GetRoot() != null)
						GetRoot().Text = Stationery.FormName;
				}
				catch
				{
					;
				}
			}
			else if (string.IsNullOrEmpty(Subtype))
			{
				// A top-level item that has subtype children ignores the click, so only leaf items
				// change the selection.
				if (DropDownItems.Count == 0)
				{
					// stationery name clicked
					UncheckAll();
					Checked = true;
					if (GetRoot() != null)
						GetRoot().Text = Text;
					Stationery.Subtype = "";
					renteBex.Core.Application.Current.SelectedStationery = Stationery;
				}
				else
				{
					// stationery name with subtypes clicked, do nothing
				}
			}
			else
			{
				// subtype clicked
				UncheckAll();
				Checked = true;
				(OwnerItem as ToolStripMenuItem).Checked = true;
				Stationery.Subtype = Subtype;
				renteBex.Core.Application.Current.SelectedStationery = Stationery;
				try
				{
					// For example, an owner titled "Letter" gives the root the text "Letter - "
					// followed by this item's display name.
					if (GetRoot() != null)
						GetRoot().Text = (OwnerItem as ToolStripMenuItem).Text + " - " + Text;
				}
				catch
				{
					;
				}
			}
		}

		/// <summary>
		/// Top-level items sit directly under the root, while subtype items sit one level lower, so
		/// their root is two owners up.
		/// </summary>
		private ToolStripItem GetRoot()
		{
			if (String.IsNullOrEmpty(Subtype))
			{
				return OwnerItem;
			}
			else
			{
				return OwnerItem.OwnerItem;
			}
		}

		private void UncheckAll()
		{
			ToolStripItem root = GetRoot();
			UncheckAll(root);
		}

		/// <summary>
		/// Clears checks on exactly two levels below the root, casting each child to
		/// ToolStripMenuItem.
		/// </summary>
		private static void UncheckAll(ToolStripItem root)
		{
			foreach (ToolStripMenuItem i in (root as ToolStripMenuItem).DropDownItems)
			{
				i.Checked = false;
				foreach (ToolStripMenuItem sub in i.DropDownItems)
					sub.Checked = false;
			}
		}

		/// <summary>
		/// A null stationery resets the root label and clears every check.
		/// </summary>
		public static void CheckCurrent(Stationery stat, ToolStripItem root)
		{
			if (stat == null)
			{
				root.Text = Properties.Resources.strStationeries;
				UncheckAll(root);
				return;
			}
			// The root text ends up from the last match, so a matching subtype overrides the
			// top-level name.
			foreach (StationeryMenuItem i in (root as ToolStripMenuItem).DropDownItems)
			{
				i.Checked = (i.Stationery == stat);
				if (i.Checked)
				{
					root.Text = i.Stationery.FormName;
				}
				foreach (StationeryMenuItem sub in i.DropDownItems)
				{
					sub.Checked = sub.Stationery == stat && sub.Subtype == stat.Subtype;
					if (sub.Checked)
					{
						root.Text = sub.Stationery.FormName + " - " + sub.Text;
					}
				}
			}
			try
			{
				MainFormClient.Current.UpdateIcon();
			}
			catch
			{
				; // Not in mainformclient mode
			}
		}
	}
}
