/*
 * Keeps one checkbox in step with converter profile files. Choosing a name in the combo box loads
 * that file into a fresh Converter and copies its PageBreaks into the checkbox, while SaveProfile
 * writes the checkbox state back through a new Converter. ProfilePath joins folder, name and
 * extension. RefreshProfiles rebuilds the list from the folder after a save, a delete, or a change
 * of folder or extension.
 */
using System;
using System.IO;
using System.Linq;
using System.Windows.Forms;

namespace PDF2DOCXConverter
{
    /// <summary>
    /// Picks, edits and saves converter profiles: a profile is a file in ProfilesFolder with
    /// ProfilesExtension. Typing a new name and saving creates it. The drop zone, results,
    /// selection and about parts of the other profile controls have no counterpart here; their
    /// switches are kept for the forms that set them.
    /// </summary>
    public class ProfilesControl : UserControl
    {
        readonly ToolStrip toolStrip = new ToolStrip();
        readonly ComboBox comboBoxProfiles = new ComboBox();
        readonly CheckBox checkBoxPageBreaks = new CheckBox();
        /// <summary>
        /// These start from the Converter defaults, and the constructor never calls
        /// RefreshProfiles, so the list stays empty until a folder or extension is set or a profile
        /// is saved or deleted.
        /// </summary>
        string profilesFolder = Converter.ProfilesFolder;
        string profilesExtension = Converter.ProfilesExtension;

        public ProfilesControl()
        {
            ToolStripButton delete = new ToolStripButton("Delete");
            delete.Click += delegate
            {
                // Works on whatever text the combo box shows, typed or chosen; if no file has that
                // name, only the list is refreshed.
                string path = ProfilePath(CurrentProfile);
                if (File.Exists(path))
                    File.Delete(path);
                RefreshProfiles();
            };
            toolStrip.Items.Add(delete);
            toolStrip.Dock = DockStyle.Top;
            comboBoxProfiles.SetBounds(3, 30, 240, 21);
            // Only a change of selection loads a profile; typing a name loads nothing until
            // CurrentProfile is set.
            comboBoxProfiles.SelectedIndexChanged += delegate { LoadProfile(comboBoxProfiles.Text); };
            checkBoxPageBreaks.SetBounds(3, 57, 240, 21);
            checkBoxPageBreaks.Text = "New page for each PDF page";
            checkBoxPageBreaks.Checked = true;
            Controls.Add(checkBoxPageBreaks);
            Controls.Add(comboBoxProfiles);
            Controls.Add(toolStrip);
        }

        public string Application { get; set; } = "";
        public bool AboutVisible { get; set; }
        public bool CreateDefaultProfile { get; set; }
        public bool DropZoneVisible { get; set; }
        public bool ResultsVisible { get; set; }
        public bool SelectionVisible { get; set; }

        public bool ToolstripVisible
        {
            get { return toolStrip.Visible; }
            set { toolStrip.Visible = value; }
        }

        public string ProfilesFolder
        {
            get { return profilesFolder; }
            set { profilesFolder = value; RefreshProfiles(); }
        }

        public string ProfilesExtension
        {
            get { return profilesExtension; }
            set { profilesExtension = value; RefreshProfiles(); }
        }

        public string CurrentProfile
        {
            get { return comboBoxProfiles.Text; }
            set
            {
                comboBoxProfiles.Text = value;
                // Called directly so the checkbox follows the name even when the text matches no
                // list item.
                LoadProfile(value);
            }
        }

        public void SaveProfile(string name)
        {
            if (string.IsNullOrEmpty(name))
                return;
            // Does nothing when the folder exists, and lets the first save succeed when it does
            // not.
            Directory.CreateDirectory(profilesFolder);
            Converter conv = new Converter();
            conv.PageBreaks = checkBoxPageBreaks.Checked;
            conv.SaveProfile(ProfilePath(name));
            RefreshProfiles();
        }

        void LoadProfile(string name)
        {
            // With an empty name the checkbox takes the PageBreaks default of a new Converter.
            Converter conv = new Converter();
            if (!string.IsNullOrEmpty(name))
                conv.LoadProfile(ProfilePath(name));
            checkBoxPageBreaks.Checked = conv.PageBreaks;
        }

        string ProfilePath(string name)
        {
            // The extension is appended as is, e.g. folder C:\P, name Fast and extension .p2d give
            // C:\P\Fast.p2d.
            return Path.Combine(profilesFolder, name + profilesExtension);
        }

        void RefreshProfiles()
        {
            // Kept and put back so the name shown before the rebuild is still shown afterwards,
            // even if its file is gone.
            string current = comboBoxProfiles.Text;
            comboBoxProfiles.Items.Clear();
            // A missing folder leaves the list empty instead of failing in GetFiles.
            if (Directory.Exists(profilesFolder))
                comboBoxProfiles.Items.AddRange(Directory.GetFiles(profilesFolder, "*" + profilesExtension)
                    .Select(f => (object)Path.GetFileNameWithoutExtension(f)).ToArray());
            comboBoxProfiles.Text = current;
        }
    }
}
