/*
 * A WinForms user control that edits the print settings of an AutoPrintAction2. LoadFrom copies an
 * action's fields into the controls and SaveTo writes the control state back. For server printing,
 * the printer list is read from a printers.pnames file in the chosen folder. For local printing,
 * it comes from InstalledPrinter, which caches installed printers in AppDomain data for about a
 * minute, and each printer's paper sources fill the tray list. Change handlers keep the engine,
 * mode, scale and DPI controls consistent, and the action's DisabledOptions switch off individual
 * controls.
 */
using NETCommon;
using System;
using System.Collections.Generic;
using System.Data;
using System.Drawing.Printing;
using System.IO;
using System.Linq;
using System.Windows.Forms;
using NETCommon.UI.Utils;

namespace renteBex.Actions.AutoPrint2 {
    public partial class SettingsControl : UserControl {
        public const int IDOK = 1;
        public const int IDCANCEL = 2;

        /// <summary>
        /// Set by LoadFrom and SaveTo; while it is null, ProcessDisabledOptions() without an
        /// argument does nothing.
        /// </summary>
        AutoPrintAction2 action;
        /// <summary>
        /// True only while LoadFrom runs; the finally block resets it even if a step throws.
        /// </summary>
        bool isLoading;

        /// <summary>
        /// Defaults are local printing, orientation index 1, mode 0, scale 100 and engine 2. The
        /// handlers are called directly so the dependent Enabled states are set even when an index
        /// did not change.
        /// </summary>
        public SettingsControl() {
            InitializeComponent();
            LoadLocalPrinters();

			// Checking this fires rLocalPrinting_CheckedChanged, which enables the local panel and
			// disables the server panel.
			rLocalPrinting.Checked = true;

			cmbOrientation.SelectedIndex = 1;
            cmbMode.SelectedIndex = 0;
            updScale.Value = 100;
            cmbMode_SelectedIndexChanged(cmbMode, EventArgs.Empty);

			cmbEngine.SelectedIndex = 2;
            cmbEngine_SelectedIndexChanged(cmbEngine, EventArgs.Empty);
        }

        protected override void OnLoad(EventArgs e) {
            base.OnLoad(e);
        }

		/// <summary>
		/// Rebuilds the local printer list and selects the first entry, which fires
		/// cmbLocalPrinters_SelectedIndexChanged and refills the trays. Any exception leaves an
		/// empty list with no selection.
		/// </summary>
		private void LoadLocalPrinters() {
			try {
				cmbLocalPrinters.Items.Clear();
                foreach (var p in InstalledPrinter.GetInstalledPrinters())
					cmbLocalPrinters.Items.Add(p.PrinterName);
				if (cmbLocalPrinters.Items.Count > 0)
					cmbLocalPrinters.SelectedIndex = 0;
				else
					cmbLocalPrinters.SelectedIndex = -1;
			} catch {
				cmbLocalPrinters.Items.Clear();
				cmbLocalPrinters.SelectedIndex = -1;
			}
		}

        protected override void OnVisibleChanged(EventArgs e) {
            base.OnVisibleChanged(e);
        }

        public void RefreshPrinters() {
            foreach (var p in InstalledPrinter.GetInstalledPrinters()) {
                AddOrSelectPrinter(cmbLocalPrinters, p.PrinterName, false);
            }
        }

        /// <summary>
        /// Compares existing items case-insensitively and, when select is true, selects the first
        /// match. It never adds an item, so an unknown name leaves the selection unchanged.
        /// </summary>
        void AddOrSelectPrinter(ComboBox cmbPrinters, string printerName, bool select) {
            for (int i = 0; i < cmbPrinters.Items.Count; i++) {
                var pm = cmbPrinters.Items[i] as string;
                if (pm.ToLower() == printerName.ToLower()) {
                    if (select)
                        cmbPrinters.SelectedIndex = i;
                    return;
                }
            }
        }

        /// <summary>
        /// Reapplies the action's disabled options; any exception is swallowed.
        /// </summary>
        private void cmbPrinters_SelectedIndexChanged(object sender, EventArgs e) {
            try {
                ProcessDisabledOptions();
            } catch { }
        }

        void ProcessDisabledOptions() {
            if (action != null)
                ProcessDisabledOptions(action);
        }
        /// <summary>
        /// Each key found in DisabledOptions.Options only sets Enabled to false. The radio and
        /// checkbox handlers can set panels back to true, so this must run after them.
        /// </summary>
        void ProcessDisabledOptions(AutoPrintAction2 a) {
            if (a.DisabledOptions.Options.Contains("server-printing")) {
                rServerPrinting.Enabled = false;
                panelServerPrinting.Enabled = false;
            }
            if (a.DisabledOptions.Options.Contains("printer-selection")) {
                cmbPrinters.Enabled = false;
            }
            if (a.DisabledOptions.Options.Contains("folder-path")) {
                txtFolderPath.Enabled = btnFolder.Enabled = false;
            }
            if (a.DisabledOptions.Options.Contains("local-printer-name")) {
                cmbLocalPrinters.Enabled = false;
            }
            if (a.DisabledOptions.Options.Contains("is-local-printing")) {
                panelLocalPrinting.Enabled = false;
                rLocalPrinting.Enabled = false;
            }
            if (a.DisabledOptions.Options.Contains("def-nr-copies")) {
                updDefNumberCopies.Enabled = false;
            }

        }
        /// <summary>
        /// A null value counts as an empty string, and items are compared by ToString ignoring
        /// case. For items "A","B" and value "b" it returns 1; for "c" with selectFirstIfNotFound
        /// it selects index 0 but still returns -1.
        /// </summary>
        internal int FindCmbIndex(string value, ComboBox cmb, bool select, bool selectFirstIfNotFound) {
            value = value == null ? "" : value;
            int idx = -1;
            for (int i = 0; i < cmb.Items.Count; i++) {
                if (value.ToLower() == cmb.Items[i].ToString().ToLower()) {
                    idx = i;
                    break;
                }
            }
            if (select) {
                if (idx >= 0)
                    cmb.SelectedIndex = idx;
                else if (selectFirstIfNotFound && cmb.Items.Count > 0)
                    cmb.SelectedIndex = 0;
            }

            return idx;
        }
        /// <summary>
        /// True when the message box caption equals the server caption, ignoring case.
        /// </summary>
        internal bool IsServerInstallation {
            get {
                return AppMessageBox.Caption.ToLower() == "renteBex.NET Server".ToLower();
            }
        }

        /// <summary>
        /// Order matters here. The folder is set and its handler run first so cmbPrinters holds the
        /// names from printers.pnames before PrinterName is matched. The local printers are
        /// reloaded before LocalPrinterName is matched.
        /// </summary>
        internal void LoadFrom(AutoPrintAction2 a) {
            isLoading = true;
            try {
                action = a;
				LoadLocalPrinters();
				txtFolderPath.Text = a.FolderPath;
                fileFolderBrowserExtension1_FileFolderSelected(this, EventArgs.Empty);
				AddOrSelectPrinter(cmbPrinters, a.PrinterName, true);
				AddOrSelectPrinter(cmbLocalPrinters, a.LocalPrinterName, true);
				rServerPrinting.Checked = !a.IsLocalPrinting;
				rLocalPrinting.Checked = a.IsLocalPrinting;
                cmbOrientation.SelectedIndex = a.Orientation;
                // Setting the engine before the mode matters: a stored mode of 3 with an engine
                // other than 1 is reset to 0 by cmbMode_SelectedIndexChanged.
                cmbEngine.SelectedIndex = a.PrintEngine;
                cmbMode.SelectedIndex = a.PrintMode;
                chkDefaultPrinter.Checked = a.DefaultPrinter;
                updScale.Value = (decimal)a.Scale;
                chkPrintPreview.Checked = a.PrintPreview;
                // A count outside the 1 to 255 range makes NumericUpDown throw, so it falls back
                // to 1.
                try {
                    updDefNumberCopies.Value = a.DefNumberOfCopies;
                } catch {
                    updDefNumberCopies.Value = 1;
                }
                updMaxDPI.Value = (decimal)a.MaxDPI;
                updTimeout.Value = (decimal)a.TimeoutSec;

                // The handlers are invoked explicitly because assigning an unchanged index or
                // Checked value raises no event.
                cmbMode_SelectedIndexChanged(cmbMode, EventArgs.Empty);
                cmbPrinters_SelectedIndexChanged(null, null);
                chkDefaultPrinter_CheckedChanged(chkDefaultPrinter, EventArgs.Empty);
                cmbEngine_SelectedIndexChanged(cmbEngine, EventArgs.Empty);
                cmbLocalPrinters_SelectedIndexChanged(cmbLocalPrinters, EventArgs.Empty);
                // Runs after the tray list has been rebuilt for the selected local printer. It
                // matches by name (ignoring case) and kind, and the last match wins; with no
                // match, the printer's default or first tray stays selected.
                foreach (PS p in cmbTray.Items) {
                    if (p.Name.ToLower() == a.PaperSourceName.ToLower() && p.Kind == a.PaperSourceKind)
                        cmbTray.SelectedIndex = cmbTray.Items.IndexOf(p);
                }

                // Runs after every handler above, because they may have re-enabled controls that
                // the options disable.
                ProcessDisabledOptions(a);

                // On a server installation, print preview is forced off and locked.
                if (IsServerInstallation) {
                    chkPrintPreview.Checked = false;
                    chkPrintPreview.Enabled = false;
                }
            } finally {
                isLoading = false;
            }
        }
		
        /// <summary>
        /// Printer names come from the combo Text, which is empty when nothing is selected. Index
        /// fields receive -1 when a combo has no selection.
        /// </summary>
        internal void SaveTo(AutoPrintAction2 a) {
            action = a;
			a.PrinterName = cmbPrinters.Text;
            a.FolderPath = txtFolderPath.Text;
			if (rLocalPrinting.Checked)
				a.IsLocalPrinting = true;
			else
				a.IsLocalPrinting=false;
			a.LocalPrinterName = cmbLocalPrinters.Text;
			a.Orientation = cmbOrientation.SelectedIndex;
			a.PrintMode = cmbMode.SelectedIndex;
			a.Scale = (int)updScale.Value;
			a.DefaultPrinter = chkDefaultPrinter.Checked;
			a.PrintEngine = cmbEngine.SelectedIndex;
			a.MaxDPI = (int)updMaxDPI.Value;
            a.TimeoutSec = (int)updTimeout.Value;
            a.DefNumberOfCopies = (int)updDefNumberCopies.Value;
            a.PrintPreview = chkPrintPreview.Checked;


            // With no tray selected, the kind is stored as -1 with an empty name.
            var ps = cmbTray.SelectedItem as PS;
            if (ps != null) {
                a.PaperSourceName = ps.Name;
                a.PaperSourceKind = ps.Kind;
            } else {
                a.PaperSourceKind = -1;
                a.PaperSourceName = "";
            }
        }

        /// <summary>
        /// A tray entry pairing the source name with its RawKind; ToString supplies the text shown
        /// in cmbTray.
        /// </summary>
        class PS {
            public string Name {
                get;
                set;
            }
            public int Kind {
                get;
                set;
            }
            public PS() {
            }

            public override string ToString() {
                return Name;
            }
        }


        /// <summary>
        /// Reads printers.pnames in the folder, takes the first tab-separated field of each line
        /// and skips empty names; for example, "Printer A\tx" adds "Printer A". It selects the
        /// first entry, and any I/O error leaves the list empty.
        /// </summary>
        private void fileFolderBrowserExtension1_FileFolderSelected(object sender, EventArgs e) {
            try {
                cmbPrinters.Items.Clear();
                string fileName = Path.Combine(txtFolderPath.Text.Trim(), "printers.pnames");

                if (File.Exists(fileName)) {
                    foreach (var s in File.ReadAllLines(fileName)) {
                        var ls = s.Split('\t');
                        var printerName = ls.Length > 0 ? ls[0] : "";
                        if (!string.IsNullOrEmpty(printerName)) {
                            cmbPrinters.Items.Add(printerName);
                        }
                    }
                }

                if (cmbPrinters.Items.Count > 0)
                    cmbPrinters.SelectedIndex = 0;
                else
                    cmbPrinters.SelectedIndex = -1;

            } catch {
                cmbPrinters.Items.Clear();
                cmbPrinters.SelectedIndex = -1;
            }
        }

        /// <summary>
        /// Both radio handlers ignore the Checked value and set both panels outright.
        /// </summary>
        private void rServerPrinting_CheckedChanged(object sender, EventArgs e) {
            panelServerPrinting.Enabled = true;
            panelLocalPrinting.Enabled = false;
        }

        private void rLocalPrinting_CheckedChanged(object sender, EventArgs e) {
            panelServerPrinting.Enabled = false;
            panelLocalPrinting.Enabled = true;
        }

        /// <summary>
        /// Scale is enabled only for the last mode, index 3 of four. Mode 3 is allowed only with
        /// engine 1; otherwise it is reset to 0, which fires this handler again and disables scale.
        /// </summary>
        private void cmbMode_SelectedIndexChanged(object sender, EventArgs e) {
			labelPercent.Enabled = updScale.Enabled = (cmbMode.SelectedIndex == cmbMode.Items.Count - 1);
            if (cmbEngine.SelectedIndex != 1 && cmbMode.SelectedIndex == 3)
                cmbMode.SelectedIndex = 0;
        }

        /// <summary>
        /// Reapplying the disabled options keeps the local printer combo off when
        /// "local-printer-name" is disabled, even after unchecking.
        /// </summary>
        private void chkDefaultPrinter_CheckedChanged(object sender, EventArgs e) {
			cmbLocalPrinters.Enabled = labelPrinter.Enabled = !chkDefaultPrinter.Checked;
            ProcessDisabledOptions();
        }

        /// <summary>
        /// Max DPI applies only to engine 1, and leaving engine 1 drops mode 3 to 0. Print preview
        /// needs engine 2 and no server installation.
        /// </summary>
        private void cmbEngine_SelectedIndexChanged(object sender, EventArgs e) {
			if (cmbEngine.SelectedIndex == 1) {
				labelMaxDPI.Enabled = true;
				updMaxDPI.Enabled = true;
			} else {
				labelMaxDPI.Enabled = false;
				updMaxDPI.Enabled = false;
                if (cmbMode.SelectedIndex == 3)
                    cmbMode.SelectedIndex = 0;
            }
            chkPrintPreview.Enabled = cmbEngine.SelectedIndex == 2 && !IsServerInstallation;
        }

        /// <summary>
        /// Lists the selected printer's paper sources and selects the one whose RawKind matches the
        /// printer's default page settings, otherwise the first. Errors are swallowed, and the tray
        /// stays enabled only with more than one entry.
        /// </summary>
        private void cmbLocalPrinters_SelectedIndexChanged(object sender, EventArgs e) {
            try {
                cmbTray.Items.Clear();
                if (cmbLocalPrinters.SelectedIndex != -1) {

                    var p = InstalledPrinter.GetPrinter(cmbLocalPrinters.Text);
                    if (p != null) {
                        foreach (PaperSource i in p.PaperSources) {
                            PS ps = new PS() {
                                Name = i.SourceName,
                                Kind = i.RawKind
                            };
                            int idx = cmbTray.Items.Add(ps);
                            if (i.RawKind == p.PrinterSettings.DefaultPageSettings.PaperSource.RawKind) {
                                cmbTray.SelectedIndex = idx;
                            }
                        }
                        if (cmbTray.SelectedIndex < 0 && cmbTray.Items.Count > 0)
                            cmbTray.SelectedIndex = 0;
                    }
                }
            } catch { 
            } finally {
                cmbTray.Enabled = labelPaperTry.Enabled = cmbTray.Items.Count > 1;
            }
        }
    }

    /// <summary>
    /// Width and Height convert PaperSize hundredths of an inch to millimetres, truncated; for
    /// example, 850 becomes 8.5 × 25.4 = 215.9, giving 215.
    /// </summary>
    class MyPaperSize {
        public PaperSize PaperSize {
            get;
            private set;
        }
        public MyPaperSize(PaperSize paperSize) {
            this.PaperSize = paperSize;
        }
        public MyPaperSize(string name, int width, int height) {
            this.PaperSize = new PaperSize("Custom", width, height);
        }

        public override string ToString() {
            return PaperSize.PaperName;
        }

        public int Width {
            get {
                return (int)((float)PaperSize.Width / 100 * 25.4f);
            }
        }
        public int Height {
            get {
                return (int)((float)PaperSize.Height / 100 * 25.4f);
            }
        }
    }

    class InstalledPrinter {
        static DateTime? lastCache = null;
        public string PrinterName { get; set; }
        public bool WasAvailable { get; set; }
        public List<PaperSource> PaperSources { get; private set; }
        public PrinterSettings PrinterSettings { get; private set; }

        /// <summary>
        /// If reading the settings throws, the printer keeps no paper sources and a default
        /// PrinterSettings.
        /// </summary>
        public InstalledPrinter(string printerName, bool wasAvailable) {
            PrinterName = printerName;
            WasAvailable = wasAvailable;
            PaperSources = new List<PaperSource>();
            try {
                PrinterSettings = new PrinterSettings() { PrinterName = printerName };
                foreach (PaperSource pss in PrinterSettings.PaperSources)
                    this.PaperSources.Add(pss);
            } catch { 
                PaperSources.Clear();
                PrinterSettings = new PrinterSettings();
            } 
        }

        public override string ToString() {
            return PrinterName;
        }

        /// <summary>
        /// The list lives in AppDomain data under "PrintersCache", so every instance in the domain
        /// shares it; lastCache is the type's own static timestamp.
        /// </summary>
        private static List<InstalledPrinter> GetPrintersCache() {
            return AppDomain.CurrentDomain.GetData("PrintersCache") as List<InstalledPrinter>;
        }
        private static void SetPrintersCache(List<InstalledPrinter> cache) {
            AppDomain.CurrentDomain.SetData("PrintersCache", cache);
        }

        /// <summary>
        /// Rebuilds when the cache is missing, has no timestamp, or is more than one minute old.
        /// The returned array is new, but the InstalledPrinter objects in it are shared.
        /// </summary>
        public static InstalledPrinter[] GetInstalledPrinters() {
            var list = GetPrintersCache();
            if (list == null || lastCache == null || (DateTime.Now - lastCache.Value).TotalMinutes > 1) {
                list = new List<InstalledPrinter>();
                foreach (string p in PrinterSettings.InstalledPrinters)
                    list.Add(new InstalledPrinter(p, true));
                lastCache = DateTime.Now;
                SetPrintersCache(list);
            }
            return list.ToArray();
        }

        /// <summary>
        /// Looks up the printer ignoring case, which may trigger a cache rebuild, and returns null
        /// if no printer matches.
        /// </summary>
        public static InstalledPrinter GetPrinter(string printerName) {

            foreach (var p in GetInstalledPrinters()) {
                if (p.PrinterName.ToLower() == printerName.ToLower())
                    return p;
            }
            return null;
        }
    }

}
