/*
 * Hosts a template manager that keeps a folder of .pmdx templates in step with two views: a
 * condition editor on the first tab and a layout editor on the second. SetNames must run first; it
 * loads every template file, trims each one's layouts to the allowed stationery names and selects
 * a template, which fills the layout list through the selection handlers. The field
 * currentTemplate is shared by all handlers, and Save writes it back to disk before any switch of
 * template or tab, rename, copy or new template. Toolbar state, the last template and layout,
 * zoom, splitter and tab are kept in the current user's registry between sessions.
 */
namespace RalveLia
{
    using System;
    using System.Collections.Generic;
    using System.Drawing.Imaging;
    using System.IO;
    using System.IO.Compression;
    using System.Threading;
    using System.Windows.Forms;
    using Microsoft.Win32;

    using PDFmdx;
    
    using VintaPlugin;

    public partial class BrimelorControl : UserControl
    {
        /// <summary>
        /// One text engine is created with the control and handed to the layout editor on every
        /// SetContext call.
        /// </summary>
        VintaEngine       textEngine = null;
        /// <summary>
        /// Set by SetNames; every template path is built as this folder plus the template name plus
        /// ".pmdx".
        /// </summary>
        string            folderPath = "";
        /// <summary>
        /// The template whose edits Save writes; null when nothing is selected, which turns Save
        /// into a no-op.
        /// </summary>
        BrimelorTemplate       currentTemplate = null;
        bool              ocrVisible = false;

        public bool OcrVisible
        {
             get { return ocrVisible; } 
             // HideOcr takes the opposite flag, so setting true shows the OCR part of the
             // condition control.
             set { ocrVisible = value; templateControl1.HideOcr(!value); } 
        }

        /// <summary>
        /// These four values come from the registry in the constructor; SetNames and the template
        /// handler use them once to restore the previous session.
        /// </summary>
        string            lastTemplate = "";
        string            lastLayout = "";
        int               sDist = 0;
        int               index = 0;

        /// <summary>
        /// Allowed stationery names; SetNames keeps only template layouts whose names match one of
        /// these, ignoring case.
        /// </summary>
        string[]          layouts = new string[0];

        /// <summary>
        /// True while the template handler fills the layout list, so the layout handler does not
        /// switch to the editor tab during that fill.
        /// </summary>
        Boolean           loading = false;

        public BrimelorControl()
        {
            textEngine = new VintaEngine();

            InitializeComponent();
            if (!DesignMode)
            {
                // The add-layout menu holds plain names only, so both the check and image margins
                // are hidden.
                templateControl1.HideControls(); 
                (toolStripDropDownButtonAddLayout.DropDown as ToolStripDropDownMenu).ShowCheckMargin =
                (toolStripDropDownButtonAddLayout.DropDown as ToolStripDropDownMenu).ShowImageMargin = false;
                // Any failure while reading the key is swallowed and the defaults set above stay
                // in place.
                try
                {
                    using (var rk = Registry.CurrentUser.CreateSubKey("Software\\Northwind Labs\\BrimelorControl"))
                    {
                        lastTemplate = (string)rk.GetValue("template", "");
                        lastLayout = (string)rk.GetValue("layout", "");
                        String zoom = (string)rk.GetValue("zoom", "");
                        sDist = (int)rk.GetValue("splitter", 0);
                        index = (int)rk.GetValue("selection", 0);
                        // An empty zoom string leaves the editor's own zoom setting untouched.
                        if (zoom.Length > 0) { pdFmdxEditor1.ZoomText = zoom; }
                    }
                }
                catch { }
            }
        }

        /// <summary>
        /// Rebuilds the template list from disk and restores the previous selection; a null
        /// stationery array counts as no allowed layouts, so every layout is dropped from each
        /// loaded template.
        /// </summary>
        public void SetNames(string templatesFolderPath, string[] stationeries) 
        {
            folderPath = templatesFolderPath;
            pdFmdxEditor1.TemplatesFolder = templatesFolderPath;
            if (stationeries == null) 
            { 
                layouts = new string[0]; 
            }
            else 
            {
                layouts = stationeries;
            }

            toolStripComboBoxTemplates.Items.Clear();

            if (Directory.Exists(templatesFolderPath))
            {
                foreach (string templateFile in Directory.GetFiles(templatesFolderPath, "*.pmdx"))
                {
                    BrimelorTemplate tpl = new BrimelorTemplate();
                    tpl.Load(Path.GetFileNameWithoutExtension(templateFile), templateFile);

                    // Layouts to drop are collected first and removed afterwards, since removing
                    // from tpl.Layouts inside its own foreach would break the enumeration. The
                    // removal affects only the loaded object; a file changes only when that
                    // template is later saved.
                    List<BrimelorLayout> removeList = new List<BrimelorLayout>();
                    foreach (BrimelorLayout item in tpl.Layouts)
                    {
                        bool keep = true;
                        foreach (string lyt in layouts)
                        {
                            if (lyt.ToLower() == item.Name.ToLower()) { keep = false;  break; }
                        }
                        if (keep) { removeList.Add(item); }
                    }
                    foreach (BrimelorLayout item in removeList) { tpl.Layouts.Remove(item); }

                    toolStripComboBoxTemplates.Items.Add(tpl);
                }
            }
            // select template
            for (int i = 0; i < toolStripComboBoxTemplates.Items.Count; ++i)
            {
                // Matching uses each item's display text, ignoring case. Setting SelectedIndex
                // fires the template handler, which fills the layout list, so the inner loop below
                // already sees that template's layouts.
                if (toolStripComboBoxTemplates.Items[i].ToString().ToLower() == lastTemplate.ToLower())
                {
                    toolStripComboBoxTemplates.SelectedIndex = i;
                    // select layout
                    for (int k = 0; k < toolStripComboBoxLayouts.Items.Count; ++k)
                    {
                        if (toolStripComboBoxLayouts.Items[k].ToString().ToLower() == lastLayout.ToLower())
                        {
                            toolStripComboBoxLayouts.SelectedIndex = k;
                            break;
                        }
                    }
                    break;
                }
            }
            // When the stored name is not found, the first template in the sorted list is picked
            // instead.
            if (toolStripComboBoxTemplates.Items.Count > 0 && toolStripComboBoxTemplates.SelectedIndex < 0) { toolStripComboBoxTemplates.SelectedIndex = 0; }
            // Without a template the editor stays disabled, as it does when the last one is deleted.
            pdFmdxEditor1.Enabled = toolStripComboBoxTemplates.SelectedIndex >= 0;

            // UpdateExport runs after UpdateButtons, so its template-count rule sets the final
            // state of the delete button.
            UpdateButtons();
            UpdateExport();
            tabControl1.SelectedIndex = index;
        }

        /// <summary>
        /// Reads the folder on disk, so the result lists files by name whether or not they are
        /// loaded in the list.
        /// </summary>
        public String[] GetTemplates()
        {
            var lst = new List<String>();
            foreach (string templateFile in Directory.GetFiles(folderPath, "*.pmdx"))
                lst.Add(Path.GetFileNameWithoutExtension(templateFile));
            return lst.ToArray();
        }

        /// <summary>
        /// Finds matching template for the provided PDF file.
        /// </summary>
        /// <param name="templatesFolder">Full path to directory where templates are located.</param>
        /// <param name="pdfFile">Content of source file.</param>
        /// <param name="stationeries">Names of layouts.</param>
        /// <param name="procId">Process ID.</param>
        /// <param name="timeout">Timeout in ms.</param>
        /// <param name="retries">Number of retries.</param>
        /// <returns>Result of the template matching.</returns>
        public static MatchingResult GetMatchingTemplate(string templatesFolder, FileContent pdfFile, string[] stationeries, int procId, int timeout = 0, int retries = 1)
        {
            // Passes an empty string and a new empty dictionary to the helper; all matching work
            // happens there.
            return PDFmdxHelper.GetMatchingTemplate(templatesFolder, pdfFile, stationeries, procId, "", new Dictionary<string, BrimelorTemplate>(), timeout, retries);
        }

        /// <summary>
        /// The layout list holds the default layout plus the template's layouts, so adding stays
        /// possible while the template has fewer layouts than allowed names. Example with three
        /// stationeries: two layouts give 3 items, 3 &lt;= 3, enabled; three layouts give 4 items,
        /// disabled.
        /// </summary>
        private void UpdateButtons()
        {
            toolStripButtonRenameTemplate.Enabled = currentTemplate != null;
            toolStripButtonCopyTemplate.Enabled = currentTemplate != null;
            toolStripButtonDeleteTemplate.Enabled = currentTemplate != null;
            toolStripDropDownButtonAddLayout.Enabled = toolStripComboBoxLayouts.Items.Count <= this.layouts.Length;
            // The entry whose text is "<DEFAULT>" cannot be deleted.
            toolStripButtonDeleteLayout.Enabled = (toolStripComboBoxLayouts.Items.Count > 0) && (toolStripComboBoxLayouts.Text != "<DEFAULT>");
        }

        /// <summary>
        /// Only acts while the condition control is visible, and then swaps it for the editor.
        /// </summary>
        private void buttonExchange_Click(object sender, EventArgs e)
        {
            if (templateControl1.Visible)
            {
                templateControl1.Visible = false;
                pdFmdxEditor1.Visible = true;
            }
        }

        /// <summary>
        /// Adds a new condition built from the editor's name, value and layout to the current
        /// template's condition tree. Three cases: an empty tree takes it as the first entry; an OR
        /// or AND root takes it as one more child; any other root is wrapped, so a single condition
        /// A becomes OR(A, new). Each case marks the template dirty and reloads the condition
        /// control so it shows the change.
        /// </summary>
        private void pdFmdxEditor1_AddEmpty(string name, string value, string layout)
        {
            var condition = currentTemplate.Condition;
            var empty = new BrimelorCondition(false, "D", name, value, "1-$", name, false, layout, false, 2);
            if (condition.Conditions.Length == 0)
            {
                condition.AddCondition(empty);
                currentTemplate.SetDirty(); templateControl1.FromTemplate(currentTemplate);
            }
            else
            {
                var root = condition.Conditions[0];
                if (root.Name == "OR" || root.Name == "AND")
                {
                    root.AddCondition(empty);
                    currentTemplate.SetDirty(); templateControl1.FromTemplate(currentTemplate);
                }
                // wrap root and empty in a new OR condition
                else 
                { 
                    // The old root is held in root before Clear, so it can be put back as the
                    // first child of the new OR.
                    condition.Clear(); condition.AddCondition(new BrimelorCondition(false, "", "OR", "", "", "", false, layout, false, 2));
                    condition.Conditions[0].AddCondition(root);
                    condition.Conditions[0].AddCondition(empty);
                    currentTemplate.SetDirty(); templateControl1.FromTemplate(currentTemplate); 
                }
            }
        }

        private BrimelorTemplate pdFmdxEditor1_GetTemplate()
        {
            return currentTemplate;
        }

        private void pdFmdxEditor1_SaveTemplate()
        {
            Save();
        }

        /// <summary>
        /// ComputeShiftPages runs first, then ToTemplate copies the condition control's state into
        /// the template, and only then is the file written, so the file holds both sets of edits.
        /// </summary>
        public void Save()
        {
            if (currentTemplate != null)
            {
                pdFmdxEditor1.ComputeShiftPages();
                templateControl1.ToTemplate(currentTemplate, null);
                currentTemplate.Save(folderPath + "\\" + currentTemplate.Name + ".pmdx", false);
            }
        }

        private void toolStripButtonNewTemplate_Click(object sender, EventArgs e)
        {
            var names = new List<string>();
            // Names of all loaded templates are handed to the name dialog along with the start
            // text and title.
            foreach (BrimelorTemplate tpl in toolStripComboBoxTemplates.Items)
            {
                names.Add(tpl.Name);
            }
            using (Name dialog = new Name(names.ToArray(), "", Properties.Resources.newTemplate))
            {
                if (dialog.ShowDialog() == DialogResult.OK)
                {
                    Save();
                    currentTemplate = new BrimelorTemplate();
                    currentTemplate.Name = dialog.NewName;
                    // The first Save writes pending edits of the previous template. FromTemplate then
                    // loads the new template into the condition control, and the second Save reads
                    // that control back through ToTemplate and writes the new file.
                    templateControl1.FromTemplate(currentTemplate);
                    Save();
                    // Items.Add on the sorted list returns the position where the item landed, so
                    // selecting idx selects the new template and fires the template handler.
                    int idx = toolStripComboBoxTemplates.Items.Add(currentTemplate);
                    toolStripComboBoxTemplates.SelectedIndex = idx;
                }
            }
            UpdateExport();
        }

        private void toolStripButtonRenameTemplate_Click(object sender, EventArgs e)
        {
            var names = new List<string>();
            foreach (BrimelorTemplate tpl in toolStripComboBoxTemplates.Items)
            {
                names.Add(tpl.Name);
            }
            // The dialog starts with the current name.
            using (Name dialog = new Name(names.ToArray(), currentTemplate.Name, Properties.Resources.renameTemplate))
            {
                if (dialog.ShowDialog() == DialogResult.OK)
                {
                    // Saving before the move makes sure the renamed file carries the latest edits.
                    Save();
                    File.Move(folderPath + "\\" + currentTemplate.Name + ".pmdx", folderPath + "\\" + dialog.NewName + ".pmdx");
                    // Removing and adding again lets the sorted list place the template by its new
                    // name; selecting it afterwards fires the template handler, which saves under
                    // the new name.
                    toolStripComboBoxTemplates.Items.Remove(currentTemplate);
                    currentTemplate.Name = dialog.NewName;
                    toolStripComboBoxTemplates.Items.Add(currentTemplate);
                    toolStripComboBoxTemplates.SelectedItem = currentTemplate;
                }
            }
            UpdateExport();
        }

        private void toolStripButtonCopyTemplate_Click(object sender, EventArgs e)
        {
            var names = new List<string>();
            foreach (BrimelorTemplate tpl in toolStripComboBoxTemplates.Items)
            {
                names.Add(tpl.Name);
            }
            using (Name dialog = new Name(names.ToArray(), "", Properties.Resources.copyTemplate))
            {
                if (dialog.ShowDialog() == DialogResult.OK)
                {
                    // Saves under the old name, then copies that file under the new name and
                    // loads the copy as a separate template.
                    Save();
                    // With overwrite set to false, File.Copy throws if a file of the new name
                    // already exists.
                    File.Copy(folderPath + "\\" + currentTemplate.Name + ".pmdx", folderPath + "\\" + dialog.NewName + ".pmdx", false);
                    BrimelorTemplate copy = new BrimelorTemplate();
                    copy.Load(dialog.NewName, folderPath + "\\" + dialog.NewName + ".pmdx");
                    toolStripComboBoxTemplates.Items.Add(copy);
                    // Selecting the copy runs the template handler, which saves the old template
                    // again and loads the copy into both views.
                    toolStripComboBoxTemplates.SelectedItem = copy;
                }
            }
            UpdateExport();
        }

        private void toolStripButtonDeleteTemplate_Click(object sender, EventArgs e)
        {
            // The dialog's default button is No, so Enter does not delete.
            if (MessageBox.Show(this, Properties.Resources.delTemplate, Properties.Resources.warning,
                MessageBoxButtons.YesNo, MessageBoxIcon.Warning, MessageBoxDefaultButton.Button2) == DialogResult.Yes)
            {
                File.Delete(folderPath + "\\" + currentTemplate.Name + ".pmdx");
                toolStripComboBoxTemplates.Items.Remove(currentTemplate);
                // currentTemplate is cleared before index 0 is selected, so the Save inside the
                // template handler cannot write the deleted template back to disk.
                currentTemplate = null;
                if (toolStripComboBoxTemplates.Items.Count > 0) { toolStripComboBoxTemplates.SelectedIndex = 0; }
                else { templateControl1.Enabled = false; }
                UpdateExport();
            }
        }

        /// <summary>
        /// Only needs a template and a selected layout. Removes the layout from the template, the
        /// list and the condition control's layout names, then falls back to the first entry or,
        /// with nothing left, clears the editor. The change reaches disk on the next Save.
        /// </summary>
        private void toolStripButtonDeleteLayout_Click(object sender, EventArgs e)
        {
            if (currentTemplate != null && toolStripComboBoxLayouts.SelectedItem != null)
            {
                if (MessageBox.Show(this, Properties.Resources.delLayout, Properties.Resources.warning,
                    MessageBoxButtons.YesNo, MessageBoxIcon.Warning, MessageBoxDefaultButton.Button2) == DialogResult.Yes)
                {
                    BrimelorLayout del = (BrimelorLayout)toolStripComboBoxLayouts.SelectedItem;
                    currentTemplate.Layouts.Remove(del);
                    toolStripComboBoxLayouts.Items.Remove(del);
                    templateControl1.DeleteLayout(del.Name);
                    if (toolStripComboBoxLayouts.Items.Count > 0) { toolStripComboBoxLayouts.SelectedIndex = 0; }
                    else { pdFmdxEditor1.ClearPrototype(); }
                    UpdateButtons();
                }
            }
        }

        /// <summary>
        /// Switching templates first saves the old one through Save, then loads the new one into
        /// the condition control and the layout list. Index 0 of the layout list is the default
        /// layout and the template's layouts follow, so index 1 is Layouts[0].
        /// </summary>
        private void toolStripComboBoxTemplates_SelectedIndexChanged(object sender, EventArgs e)
        {
            loading = true;
            if (toolStripComboBoxTemplates.SelectedIndex >= 0)
            {
                Save();
                currentTemplate = (BrimelorTemplate)toolStripComboBoxTemplates.SelectedItem;
                templateControl1.Enabled = true;
            }
            else
            {
                currentTemplate = null;
                templateControl1.FromTemplate(new BrimelorTemplate());
                toolStripComboBoxLayouts.Items.Clear();
                pdFmdxEditor1.ClearPrototype();
                templateControl1.SetLayouts(new string[0]);
                templateControl1.Enabled = false;
            }

            if (currentTemplate != null)
            {
                templateControl1.FromTemplate(currentTemplate);

                toolStripComboBoxLayouts.Items.Clear();
                toolStripComboBoxLayouts.Items.Add(currentTemplate.DefaultLayout);
                foreach (BrimelorLayout layout in currentTemplate.Layouts) { toolStripComboBoxLayouts.Items.Add(layout); }

                if (currentTemplate.Layouts.Count > 0)
                {
                    // Setting SelectedIndex below fires the layout handler, which calls SetContext
                    // again for the chosen layout.
                    pdFmdxEditor1.SetContext(currentTemplate, currentTemplate.Layouts[0], currentTemplate.GetFields(true, true), textEngine);
                    toolStripComboBoxLayouts.SelectedIndex = 1;
                }
                else
                {
                    toolStripComboBoxLayouts.SelectedIndex = 0;
                }

                var lst = new List<string>();
                foreach (BrimelorLayout item in currentTemplate.Layouts) { lst.Add(item.Name); }
                templateControl1.SetLayouts(lst.ToArray());
                templateControl1.Enabled = true;
            }
            else
            {
                templateControl1.FromTemplate(new BrimelorTemplate());
                toolStripComboBoxLayouts.Items.Clear();
                pdFmdxEditor1.ClearPrototype();
                templateControl1.SetLayouts(new string[0]);
                templateControl1.Enabled = false;
            }

            UpdateButtons();
            // The splitter distance from the registry is applied only once, then reset to 0 so
            // later switches keep the user's current setting.
            if (sDist > 0) { pdFmdxEditor1.SetSplitterDistance(sDist); sDist = 0; }
            loading = false;
            pdFmdxEditor1.Enabled = toolStripComboBoxTemplates.SelectedIndex >= 0;
        }

        /// <summary>
        /// ParentForm is null until the control sits on a form. Removing the handler before adding
        /// it keeps one subscription when the parent changes more than once.
        /// </summary>
        protected override void OnParentChanged(EventArgs e)
        {
            Form form = ParentForm;
            if (form != null)
            {
                form.FormClosing -= new FormClosingEventHandler(ParentForm_FormClosing);
                form.FormClosing += new FormClosingEventHandler(ParentForm_FormClosing);
            }
            base.OnParentChanged(e);
        }

        /// <summary>
        /// Saves the open template, then stores the state the constructor reads back on the next
        /// start. Splitter and tab index are written as integers, matching the int casts used when
        /// reading.
        /// </summary>
        void ParentForm_FormClosing(object sender, FormClosingEventArgs e)
        {
            Save();
            using (var rk = Registry.CurrentUser.CreateSubKey("Software\\Northwind Labs\\BrimelorControl"))
            {
                rk.SetValue("template", toolStripComboBoxTemplates.Text);
                rk.SetValue("layout", toolStripComboBoxLayouts.Text);
                rk.SetValue("zoom", pdFmdxEditor1.ZoomText);
                rk.SetValue("splitter", pdFmdxEditor1.GetSplitterDistance());
                rk.SetValue("selection", tabControl1.SelectedIndex);
            }
        }

        /// <summary>
        /// The menu is rebuilt on each opening and lists only allowed names not yet used by the
        /// current template, compared without regard to case.
        /// </summary>
        private void toolStripDropDownButtonAddLayout_DropDownOpening(object sender, EventArgs e)
        {
            toolStripDropDownButtonAddLayout.DropDownItems.Clear();
            if (currentTemplate != null)
            {
                foreach (string name in this.layouts)
                {
                    bool present = false;
                    foreach (BrimelorLayout item in currentTemplate.Layouts)
                    {
                        if (name.ToLower() == item.Name.ToLower()) { present = true; break; }
                    }
                    if (!present) { toolStripDropDownButtonAddLayout.DropDownItems.Add(name); }
                }
            }
        }

        /// <summary>
        /// Selecting the new entry fires the layout handler, which sets up the editor for it; the
        /// tab then switches to the editor page.
        /// </summary>
        private void toolStripDropDownButtonAddLayout_DropDownItemClicked(object sender, ToolStripItemClickedEventArgs e)
        {
            BrimelorLayout layout = new BrimelorLayout(e.ClickedItem.Text);
            currentTemplate.Layouts.Add(layout);
            templateControl1.AddLayout(layout.Name);
            toolStripComboBoxLayouts.SelectedIndex = (toolStripComboBoxLayouts.Items.Add(layout));
            tabControl1.SelectedIndex = 1;
        }

        /// <summary>
        /// Copies the template's OCR settings into the editor before SetContext. Languages are
        /// split on ';' with empty parts dropped, so "eng;deu;" becomes two entries.
        /// </summary>
        private void toolStripComboBoxLayouts_SelectedIndexChanged(object sender, EventArgs e)
        {
            if (currentTemplate != null && toolStripComboBoxLayouts.SelectedItem != null)
            {
                pdFmdxEditor1.OcrSettings = currentTemplate.OcrSettings;
                pdFmdxEditor1.OcrResolution = currentTemplate.OcrResolution;
                pdFmdxEditor1.OcrQuality = currentTemplate.OcrQuality;
                pdFmdxEditor1.OcrLanguages = currentTemplate.OcrLanguages.Split(new char[] { ';' }, StringSplitOptions.RemoveEmptyEntries);
                BrimelorLayout layout = (BrimelorLayout)toolStripComboBoxLayouts.SelectedItem;
                // Any exception from SetContext leads to one retry after 100 ms; if the retry
                // fails as well, the exception goes up to the caller.
                try { pdFmdxEditor1.SetContext(currentTemplate, layout, currentTemplate.GetFields(true, true), textEngine); }
                catch { Thread.Sleep(100); pdFmdxEditor1.SetContext(currentTemplate, layout, currentTemplate.GetFields(true, true), textEngine); }
                // The chosen layout is moved to the front of Layouts. The template handler opens
                // Layouts[0] and selects index 1, so the same layout comes up the next time this
                // template is selected. Names starting with "<" stay where they are.
                if (layout != null && !layout.Name.StartsWith("<")) { currentTemplate.Layouts.Remove(layout); currentTemplate.Layouts.Insert(0, layout); }
                if (!loading) { tabControl1.SelectedIndex = 1; }
                UpdateButtons();
            }
        }       

        /// <summary>
        /// Each tab switch saves the template. Index 1 is the page that holds the layout editor.
        /// </summary>
        private void tabControl1_SelectedIndexChanged(object sender, EventArgs e)
        {
            Save();
            if (tabControl1.SelectedIndex == 1)
            {
                if (currentTemplate != null)
                {
                    pdFmdxEditor1.SetContext(currentTemplate, (BrimelorLayout)toolStripComboBoxLayouts.SelectedItem, currentTemplate.GetFields(true, true), textEngine);
                    // when a new layout was added while the editor was not active, the layout name completion list is outdated
                    var lst = new List<string>();
                    foreach (BrimelorLayout item in currentTemplate.Layouts) { lst.Add(item.Name); }
                    templateControl1.SetLayouts(lst.ToArray());
                }
                else
                {
                    templateControl1.FromTemplate(new BrimelorTemplate());
                    toolStripComboBoxLayouts.Items.Clear();
                    pdFmdxEditor1.ClearPrototype();
                    templateControl1.SetLayouts(new string[0]);
                }
            }
        }

        /// <summary>
        /// Pending edits are written first so the file on disk matches the editor before new
        /// templates are added to the list.
        /// </summary>
        private void toolStripButtonImport_Click(object sender, EventArgs e)
        {
            if (currentTemplate != null && currentTemplate.IsDirty())
            {
                templateControl1.ToTemplate(currentTemplate, null);
                currentTemplate.Save(false);
            }
            Import();
        }

        private void Import()
        {
            using (OpenFileDialog dialog = new OpenFileDialog())
            {
                dialog.Filter = Properties.Resources.templates + " (*.pmdx)|*.pmdx";
                if (dialog.ShowDialog() == System.Windows.Forms.DialogResult.OK)
                { 
                    Import(dialog.FileName); 
                }
            }
        }

        /// <summary>
        /// Returns the path itself if no such file exists; otherwise it appends 1, 2, 3 and so on
        /// to the base name. Example: with "Invoice.pmdx" and "Invoice1.pmdx" taken, it returns the
        /// path ending in "Invoice2.pmdx".
        /// </summary>
        string MakeUnique(string path)
        {
            if (!File.Exists(path))
            {
                return path;
            }

            string path1 = Path.GetFileNameWithoutExtension(path);
            for (int i = 1; ; ++i)
            {
                string path2 = Path.GetDirectoryName(path) + "\\" + path1 + i.ToString() + Path.GetExtension(path);
                if (!File.Exists(path2))
                {
                    return path2;
                }
            }
        }

        private void Import(string filePath)
        {
            using (FileStream fs = new FileStream(filePath, FileMode.Open, FileAccess.Read))
            using (BinaryReader br = new BinaryReader(fs))
            {
                // The file must be at least 14 bytes long, because the read starts 14 bytes before
                // its end. ExportAll gives its archive the comment "PDFmdx multitemplate", and in
                // a ZIP file that comment is the last field, so an exported bundle ends with "
                // multitemplate".
                br.BaseStream.Position = fs.Length - 14;
                byte[] suffix = br.ReadBytes(14);
                bool multi = true;
                string teststr = " multitemplate";
                for (int i = 0; i < 14; ++i)
                {
                    // Each character is compared with the raw byte at the same position.
                    if (teststr[i] != suffix[i]) { multi = false; break; }
                }
                if (multi)
                {
                    using (ZipStorer zip = ZipStorer.Open(fs, FileAccess.Read))
                    {
                        // Each entry is extracted under a unique name in the templates folder and
                        // added to the list; none of them becomes the selected template.
                        foreach (ZipStorer.ZipFileEntry entry in zip.ReadCentralDir())
                        {
                            string name = Path.GetFileNameWithoutExtension(entry.FilenameInZip);
                            string uniq = MakeUnique(folderPath.TrimEnd('\\') + "\\" + name + ".pmdx");
                            zip.ExtractFile(entry, uniq);
                            BrimelorTemplate tpl = new BrimelorTemplate();
                            tpl.Load(Path.GetFileNameWithoutExtension(uniq), uniq);
                            toolStripComboBoxTemplates.Items.Add(tpl);
                        }
                    }
                }
                else
                {
                    string name = Path.GetFileNameWithoutExtension(filePath);
                    string uniq = MakeUnique(folderPath.TrimEnd('\\') + "\\" + name + ".pmdx");
                    File.Copy(filePath, uniq, false);
                    BrimelorTemplate tpl = new BrimelorTemplate();
                    tpl.Load(Path.GetFileNameWithoutExtension(uniq), uniq);
                    // A single template is copied under a unique name and then selected, which
                    // runs the template handler.
                    toolStripComboBoxTemplates.SelectedIndex = toolStripComboBoxTemplates.Items.Add(tpl);
                }
                br.Close();
                fs.Close();
            }
            UpdateExport();
        }

        private void toolStripButtonExport_Click(object sender, EventArgs e)
        {
            // Edits are flushed first because the export copies the file from disk, not from
            // memory.
            if (currentTemplate.IsDirty())
            {
                templateControl1.ToTemplate(currentTemplate, null);
                currentTemplate.Save(false);
            }
            using (SaveFileDialog dialog = new SaveFileDialog())
            {
                dialog.Filter = Properties.Resources.templates + " (*.pmdx)|*.pmdx";
                dialog.FileName = currentTemplate.Name;
                if (dialog.ShowDialog() == System.Windows.Forms.DialogResult.OK)
                {
                    string srcName = folderPath.TrimEnd('\\') + "\\" + currentTemplate.Name + ".pmdx";
                    // Overwrite is true, so the chosen target file is replaced.
                    File.Copy(srcName, dialog.FileName, true);
                }
            }
        }

        private void toolStripButtonExportAll_Click(object sender, EventArgs e)
        {
            if (currentTemplate.IsDirty())
            {
                templateControl1.ToTemplate(currentTemplate, null);
                currentTemplate.Save(false);
            }
            ExportAll();
        }

        private void ExportAll()
        {
            using (SaveFileDialog dialog = new SaveFileDialog())
            {
                dialog.Filter = Properties.Resources.templates + " (*.pmdx)|*.pmdx";
                if (dialog.ShowDialog() == System.Windows.Forms.DialogResult.OK)
                {
                    // Each .pmdx file in the folder becomes a deflated entry named by its file
                    // name without extension. The archive comment is the marker that Import looks
                    // for.
                    using (ZipStorer zip = ZipStorer.Create(dialog.FileName, "PDFmdx multitemplate"))
                    {
                        foreach (string srcName in Directory.GetFiles(folderPath, "*.pmdx"))
                        {
                            zip.AddFile(ZipStorer.Compression.Deflate, srcName, Path.GetFileNameWithoutExtension(srcName), "PDFmdx template");
                        }
                    }
                }

            }
        }

        /// <summary>
        /// Export needs a selected template, while Export All and Delete need only one template in
        /// the list.
        /// </summary>
        private void UpdateExport()
        {
            toolStripButtonExport.Enabled = toolStripComboBoxTemplates.SelectedIndex >= 0;
            toolStripButtonExportAll.Enabled = toolStripComboBoxTemplates.Items.Count > 0;
            toolStripButtonDeleteTemplate.Enabled = toolStripComboBoxTemplates.Items.Count > 0;
        }
    }
}
