using System;
using System.Collections.Generic;
using System.Data;
using System.Linq;
using System.Windows.Forms;
using System.IO;

using RalveLia;

using VerticalFlow;

using Vintasoft.Imaging.Pdf;

namespace PDFCompress
{
    /// <summary>
    /// Main user control integrating all the compression capabilities.
    /// </summary>
    public partial class ProfilesControl : UserControl
    {
        #region Delegates

        /// <summary>
        /// Delegate for Info event.
        /// </summary>
        public delegate void InfoDelegate(string text);

        /// <summary>
        /// Delegate for InfoPressed event.
        /// </summary>
        public delegate void InfoPressedDelegate();

        #endregion

        #region Fields

        // Status messages are displayed when this event is fired.
        public event InfoDelegate Info;

        // The "About" dialog is opened when this event is fired.
        public event InfoPressedDelegate InfoPressed;

        // Profile's name.
        string crtProfile = "";

        // The PDFCompressor instance.
        PDFCompressor compressor = null;

        /// <summary>
        /// Gates the save in the profile selection handler. It becomes true the first time
        /// RefreshProfiles selects an item, and nothing in this class sets it back. From then on,
        /// every selection change first writes the controls into the profile being left.
        /// </summary>
        bool loaded = false;

        // Count of parallel processes.
        int parallelCount = 0;

        #endregion

        #region Properties

        /// <summary>
        /// The profiles folder.
        /// </summary>
        public string ProfilesFolder
        {
            get { return compressor.ProfilesFolder; }
            set
            {
                // Setting the same folder again does nothing, not even a save. Otherwise the
                // current profile is saved while the old folder is still set, and then the list is
                // rebuilt from the new one.
                if (value != compressor.ProfilesFolder)
                {
                    // Get the values from controls.
                    FromControls();
                    // Save the current profile.
                    compressor.SaveProfile(crtProfile);
                    // Set the folder.
                    compressor.ProfilesFolder = value;
                    // Refresh the list control.
                    RefreshProfiles(false);
                }
            }
        }

        /// <summary>
        /// The profiles file extension.
        /// </summary>
        public string ProfilesExtension
        {
            get { return compressor.ProfilesExtension; }
            // Does not refresh the list. Set it before the control loads so the first fill lists
            // the right files.
            set { compressor.ProfilesExtension = value; }
        }

        /// <summary>
        /// Indicates if the drop zone is visible.
        /// </summary>
        public bool DropZoneVisible
        {
            get { return resizingPanelDrop.Visible; }
            set { resizingPanelDrop.Visible = value; }
        }

        /// <summary>
        /// The visibility of the profiles toolbar. 
        /// </summary>
        public bool ToolstripVisible
        {
            get { return resizingPanelToolstrip.Visible; }
            set { resizingPanelToolstrip.Visible = value; }
        }

        /// <summary>
        /// Indicates if results box is visible.
        /// </summary>
        public bool ResultsVisible
        {
            get { return resizingPanelResults.Visible; }
            set { resizingPanelResults.Visible = value; }
        }

        /// <summary>
        /// Indicates if the "About" button is visible.
        /// </summary>
        public bool AboutVisible
        {
            get { return toolStripButtonAbout.Visible; }
            set { toolStripButtonAbout.Visible = value; }
        }

        /// <summary>
        /// Gets or sets the name of the current compression profile.
        /// </summary>
        /// <value></value>
        /// <returns>The name of the current compression profile.</returns>
        public string CurrentProfile
        {
            get
            {
                // Returns the combo text, which can differ from crtProfile while a selection
                // change is being handled.
                return toolStripComboBoxProfiles.Text;
            }
            set
            {
                // crtProfile is set too, because RefreshProfiles(true) on load reselects by
                // crtProfile. Setting this before load chooses the first profile shown.
                crtProfile = value;
                toolStripComboBoxProfiles.Text = value;
            }
        }

        /// <summary>
        /// Gets or sets a value indicating whether the default profile is to be saved (created).
        /// </summary>
        /// <value></value>
        /// <returns>true if the default profile is to be saved, false otherwise.</returns>
        /// <remarks>
        /// Before saving the default profile, the method checks for the existence of a profile named "default".
        /// If such a profile exists, it will not be overwritten.
        /// </remarks>
        public bool CreateDefaultProfile { get; set; }

        #endregion

        /// <summary>
        /// Initializes a new instance of the <see cref="ProfilesControl"/> class.
        /// </summary>
        public ProfilesControl()
        {
            // The combo assignments below raise SelectedIndexChanged. Their handlers only touch
            // controls, so they can run before compressor exists.
            InitializeComponent();

            // Set the image scaling combo box to the first value.
            comboBoxCompressImages.SelectedIndex = 0;

            // Set the color depth combo box to the first value.
            comboBoxDepth.SelectedIndex = 0;

            // Create the compressor instance.
            compressor = new PDFCompressor();
        }

        /// <summary>
        /// Raises the <see cref="E:System.Windows.Forms.UserControl.Load"/> event.
        /// </summary>
        /// <param name="e">An <see cref="T:System.EventArgs"/> that contains the event data.</param>
        protected override void OnLoad(EventArgs e)
        {
            base.OnLoad(e);

            // Must be set before the control loads. The check ignores case, so an existing
            // "Default" counts. The profile is saved from the compressor's current settings; the
            // controls are not read first.
            if (CreateDefaultProfile)
            {
                // Check for the presence of a default profile.
                bool found = false;
                foreach (string profile in compressor.GetProfiles())
                {
                    if (profile.ToLower() == "default")
                    {
                        found = true;
                        break;
                    }
                }

                if (!found)
                {
                    // Create the default profile.
                    compressor.SaveProfile("default");
                }
            }

            // Refresh the profile list.
            RefreshProfiles(true);
        }

        /// <summary>
        /// Gets the names of saved profiles.
        /// </summary>
        /// <returns>
        /// An array of strings containing the names of the profiles from the profiles file.
        /// </returns>
        public string[] GetProfiles()
        {
            List<string> result = new List<string>();

            string folder = ProfilesFolder;
            folder = folder.TrimEnd(new char[] { '\\' });

            // Creates the folder when it is missing so GetFiles does not throw; an empty folder
            // gives an empty array.
            Directory.CreateDirectory(folder);
            // When the extension in a search pattern has exactly three letters, GetFiles also
            // matches longer extensions that start with it.
            foreach (string file in Directory.GetFiles(folder, "*" + ProfilesExtension))
            {
                result.Add(Path.GetFileNameWithoutExtension(file));
            }

            return (result.ToArray());
        }

        /// <summary>
        /// Handles the Click event of the toolStripButtonAbout control.
        /// </summary>
        /// <param name="sender">The source of the event.</param>
        /// <param name="e">The <see cref="System.EventArgs"/> instance containing the event data.</param>
        void toolStripButtonAbout_Click(object sender, EventArgs e)
        {
            // With no subscriber, the button does nothing.
            if (InfoPressed != null)
            {
                InfoPressed();
            }
        }

        /// <summary>
        /// Updates the list of profiles.
        /// </summary>
        private void UpdateProfiles()
        {
            // Get the values from controls.
            FromControls();
            compressor.SaveProfile(crtProfile);

            // Refresh the list control.
            RefreshProfiles(false);
        }

        /// <summary>
        /// Handles the Click event of the toolStripButtonRefresh control.
        /// </summary>
        /// <param name="sender">The source of the event.</param>
        /// <param name="e">The <see cref="System.EventArgs"/> instance containing the event data.</param>
        void toolStripButtonRefresh_Click(object sender, EventArgs e)
        {
            // Update the profile's list.
            UpdateProfiles();
        }

        /// <summary>
        /// Resets the profiles by clearing the profile name, and the profiles list.
        /// </summary>
        public void ResetProfiles()
        {
            crtProfile = "";
            toolStripComboBoxProfiles.Items.Clear();
        }

        /// <summary>
        /// Refreshes the list of profiles.
        /// </summary>
        public void RefreshProfiles(bool fromLoad)
        {
            // Get the current selected item.
            string currentItem = "";
            
            // Before load the combo is empty, so the name to reselect comes from crtProfile.
            // Afterwards it comes from the combo's selection.
            if (fromLoad)
            {
                currentItem = crtProfile;
            }
            else
            {
                if (toolStripComboBoxProfiles.SelectedIndex >= 0)
                {
                    currentItem = toolStripComboBoxProfiles.Text;
                }
            }
            // Clear the list.
            ResetProfiles();

            // Gather the available profiles.
            foreach (string profile in compressor.GetProfiles())
            {
                toolStripComboBoxProfiles.Items.Add(profile);
            }

            // Reselect the currently selected item, if any.
            if (currentItem.Length > 0)
            {
                // Restore the current selection.
                for (int i = 0; i < toolStripComboBoxProfiles.Items.Count; i++)
                {
                    // Case-sensitive here, unlike the name checks elsewhere in this class.
                    if (toolStripComboBoxProfiles.Items[i].ToString() == currentItem)
                    {
                        toolStripComboBoxProfiles.SelectedIndex = i;
                        // Set only after SelectedIndex, so the selection handler raised by the
                        // line above still sees the old flag. On the first fill it loads the
                        // profile without first saving under the empty crtProfile.
                        loaded = true;
                        break;
                    }
                }
            }
            // Select the first item if any.
            if (!loaded && toolStripComboBoxProfiles.Items.Count > 0)
            {
                // Applies only while loaded is false. Once it is true, a refresh that finds no
                // match leaves nothing selected.
                toolStripComboBoxProfiles.SelectedIndex = 0;
                loaded = true;
            }

            // If no profile, load default settings.
            if (!loaded)
            {
                // With no profiles at all, the controls show whatever compressor.LoadProfile("")
                // leaves.
                LoadProfile("");
                ToControls();
            }
        }

        /// <summary>
        /// Loads a profile.
        /// </summary>
        /// <param name="name">The name of the profile to be loaded.</param>
        public void LoadProfile(string name)
        {
            compressor.LoadProfile(name);

            // Place the values to controls.
            ToControls();
        }

        /// <summary>
        /// Updates the values from application data to the values displayed by the controls.
        /// </summary>
        private void ToControls()
        {
            // A key missing from the profile leaves the matching control as it was, so its value
            // carries over from the previously loaded profile.
            if (compressor.ApplicationData.ContainsKey("async"))
            {
                checkBoxParallel.Checked = (compressor.ApplicationData["async"] == "yes");
            }

            if (compressor.ApplicationData.ContainsKey("max-threads"))
            {
                // decimal.Parse uses the current culture, matching the ToString in FromControls,
                // so the value round-trips under the same culture settings. A non-numeric value
                // throws FormatException. A value outside the spinner's Minimum..Maximum range
                // (Maximum is 50) makes Value throw ArgumentOutOfRangeException.
                numericUpDownMemory.Value = decimal.Parse(compressor.ApplicationData["max-threads"]);
            }

            radioButtonOverwrite.Checked = (compressor.SaveMode == PDFCompressor.Savemode.overwrite);
            radioButtonSuffix.Checked = (compressor.SaveMode == PDFCompressor.Savemode.suffix);
            radioButtonFolder.Checked = (compressor.SaveMode == PDFCompressor.Savemode.outputFolder);
            textBoxOutput.Text = compressor.OutputFolder;
            textBoxSuffix.Text = compressor.Suffix;

            // Set the PDF format.
            comboBoxFormat.Text = compressor.CompressionData.PDFFormat;
            if (comboBoxFormat.SelectedIndex < 0)
            {
                comboBoxFormat.SelectedIndex = 0; // PDF version will be kept.
            }

            // Set the compression settings.
            checkBoxDefault.Checked = compressor.CompressionData.UseDefault;
            checkBoxXref.Checked = compressor.CompressionData.CompressXref;
            checkBoxBinary.Checked = compressor.CompressionData.Binary;
            checkBoxSubsetFonts.Checked = compressor.CompressionData.SubsetFonts;
            checkBoxInvalidBookmarks.Checked = compressor.CompressionData.RemoveInvalidBookmarks;
            checkBoxInvalidLinks.Checked = compressor.CompressionData.RemoveInvalidLinks;
            checkBoxUnusedNames.Checked = compressor.CompressionData.RemoveUnusedNames;
            checkBoxDuplicateResources.Checked = compressor.CompressionData.RemoveDuplicateResources;
            checkBoxEmbeddedThumbs.Checked = compressor.CompressionData.RemoveEmbeddedThumbnails;
            checkBoxUnusedResources.Checked = compressor.CompressionData.RemoveUnusedResources;
            checkBoxUnusedPages.Checked = compressor.CompressionData.RemoveUnusedPages;
            checkBoxDepth.Checked = compressor.CompressionData.OptimizeImagesColorDepth;
            // Index 0 stands for the default setting and index 1 for custom ones. FromControls and
            // UpdateControls use the same meaning.
            comboBoxDepth.SelectedIndex = compressor.CompressionData.DefaultImagesColorDepth ? 0 : 1;
            comboBoxCompressImages.SelectedIndex = compressor.CompressionData.DefaultCompressImages ? 0 : 1;
            checkBoxResourcesCompression.Checked = compressor.CompressionData.ChangeResourcesCompression;
            // Only the exact combination of all three flags maps to the "All" box. Otherwise the
            // LZW and uncompressed boxes are set from their own flags; when neither flag is
            // present, both keep their previous state.
            if (compressor.CompressionData.ResourcesCompression == (PDFOptimizerSettings.PDFCompressionTypes.lzw |
                        PDFOptimizerSettings.PDFCompressionTypes.none |
                        PDFOptimizerSettings.PDFCompressionTypes.zip))
            {
                checkBoxResourcesCompressionAll.Checked = true;
            }
            else
            {
                checkBoxResourcesCompressionAll.Checked = false;
                if ((compressor.CompressionData.ResourcesCompression & PDFOptimizerSettings.PDFCompressionTypes.lzw)
                    == PDFOptimizerSettings.PDFCompressionTypes.lzw)
                {
                    checkBoxResourcesCompressionLzw.Checked = true;
                    checkBoxResourcesCompressionUncompressed.Checked =
                        ((compressor.CompressionData.ResourcesCompression & PDFOptimizerSettings.PDFCompressionTypes.none)
                        == PDFOptimizerSettings.PDFCompressionTypes.none);
                }
                if ((compressor.CompressionData.ResourcesCompression & PDFOptimizerSettings.PDFCompressionTypes.none)
                    == PDFOptimizerSettings.PDFCompressionTypes.none)
                {
                    checkBoxResourcesCompressionUncompressed.Checked = true;
                    checkBoxResourcesCompressionLzw.Checked =
                       ((compressor.CompressionData.ResourcesCompression & PDFOptimizerSettings.PDFCompressionTypes.lzw)
                       == PDFOptimizerSettings.PDFCompressionTypes.lzw);

                }
            }
            checkBoxCompressImages.Checked = compressor.CompressionData.CompressImages;
            checkBoxRemoveBookmarks.Checked = compressor.CompressionData.RemoveBookmarks;
            checkBoxRemoveMetadata.Checked = compressor.CompressionData.RemoveMetadata;
            checkBoxRemoveAnnotations.Checked = compressor.CompressionData.RemoveAnnotations;
            checkBoxRemoveInfo.Checked = compressor.CompressionData.RemoveDocumentInformation;
            checkBoxRemoveAtts.Checked = compressor.CompressionData.RemoveFileAttachments;
        }

        /// <summary>
        /// Updates the application data and compressor properties from the users' choices..
        /// </summary>
        private void FromControls()
        {
            // Other application data.
            compressor.ApplicationData["async"] = (checkBoxParallel.Checked ? "yes" : "no");
            // Written with the current culture, which is how ToControls parses it.
            compressor.ApplicationData["max-threads"] = numericUpDownMemory.Value.ToString();

            // First tab page.
            if (radioButtonOverwrite.Checked)
                compressor.SaveMode = PDFCompressor.Savemode.overwrite;
            // If no button is checked, SaveMode keeps its previous value.
            if (radioButtonSuffix.Checked)
                compressor.SaveMode = PDFCompressor.Savemode.suffix;
            if (radioButtonFolder.Checked)
                compressor.SaveMode = PDFCompressor.Savemode.outputFolder;
            compressor.OutputFolder = textBoxOutput.Text;
            compressor.Suffix = textBoxSuffix.Text;
            compressor.CompressionData.PDFFormat = comboBoxFormat.Text;

            // Second tab page.
            compressor.CompressionData.UseDefault = checkBoxDefault.Checked;
            compressor.CompressionData.CompressXref = checkBoxXref.Checked;
            compressor.CompressionData.Binary = checkBoxBinary.Checked;
            compressor.CompressionData.SubsetFonts = checkBoxSubsetFonts.Checked;
            compressor.CompressionData.RemoveInvalidBookmarks = checkBoxInvalidBookmarks.Checked;
            compressor.CompressionData.RemoveInvalidLinks = checkBoxInvalidLinks.Checked;
            compressor.CompressionData.RemoveUnusedNames = checkBoxUnusedNames.Checked;
            compressor.CompressionData.RemoveDuplicateResources = checkBoxDuplicateResources.Checked;
            compressor.CompressionData.RemoveEmbeddedThumbnails = checkBoxEmbeddedThumbs.Checked;
            compressor.CompressionData.RemoveUnusedResources = checkBoxUnusedResources.Checked;
            compressor.CompressionData.RemoveUnusedPages = checkBoxUnusedPages.Checked;
            compressor.CompressionData.OptimizeImagesColorDepth = checkBoxDepth.Checked;
            compressor.CompressionData.DefaultImagesColorDepth = comboBoxDepth.SelectedIndex == 0;
            compressor.CompressionData.DefaultCompressImages = comboBoxCompressImages.SelectedIndex == 0;
            compressor.CompressionData.ChangeResourcesCompression = checkBoxResourcesCompression.Checked;
            if (checkBoxResourcesCompressionAll.Checked)
            {
                // Inverse of the mapping in ToControls. "All" gives lzw | deflate | none. The LZW
                // box gives lzw, plus none when Uncompressed is also checked. Anything else gives
                // none alone. Deflate is only reachable through "All".
                compressor.CompressionData.ResourcesCompression =
                    PDFOptimizerSettings.PDFCompressionTypes.lzw |
                    PDFOptimizerSettings.PDFCompressionTypes.zip |
                    PDFOptimizerSettings.PDFCompressionTypes.none;
            }
            else
            {
                if (checkBoxResourcesCompressionLzw.Checked)
                {
                    compressor.CompressionData.ResourcesCompression = PDFOptimizerSettings.PDFCompressionTypes.lzw;
                    if (checkBoxResourcesCompressionUncompressed.Checked)
                    {
                        compressor.CompressionData.ResourcesCompression |= PDFOptimizerSettings.PDFCompressionTypes.none;
                    }
                }
                else
                {
                    compressor.CompressionData.ResourcesCompression = PDFOptimizerSettings.PDFCompressionTypes.none;
                }
            }
            compressor.CompressionData.CompressImages = checkBoxCompressImages.Checked;

            // Third tab page.
            compressor.CompressionData.RemoveBookmarks = checkBoxRemoveBookmarks.Checked;
            compressor.CompressionData.RemoveMetadata = checkBoxRemoveMetadata.Checked;
            compressor.CompressionData.RemoveAnnotations = checkBoxRemoveAnnotations.Checked;
            compressor.CompressionData.RemoveDocumentInformation = checkBoxRemoveInfo.Checked;
            compressor.CompressionData.RemoveFileAttachments = checkBoxRemoveAtts.Checked;
        }

        /// <summary>
        /// Handles the Click event of the toolStripButtonNew control.
        /// </summary>
        /// <param name="sender">The source of the event.</param>
        /// <param name="e">The <see cref="System.EventArgs"/> instance containing the event data.</param>
        void toolStripButtonNew_Click(object sender, EventArgs e)
        {
            string[] profiles = compressor.GetProfiles();
            bool found = false;
            // Suggests the first free name, compared without case: first the resource name, then
            // the same name followed by " (1)", " (2)" and so on. The profile list is finite, so
            // the loop always ends.
            string name = Properties.Resource.newProfile;

            foreach (string profile in profiles)
            {
                if (profile.ToLower() == name.ToLower())
                {
                    found = true;
                    break;
                }
            }

            // Suggest a name.
            if (found)
            {
                int suffix = 1;
                while (true)
                {
                    found = false;
                    name = Properties.Resource.newProfile + " (" + suffix.ToString() +")";
                    foreach (string profile in profiles)
                    {
                        if (profile.ToLower() == name.ToLower())
                        {
                            found = true;
                            break;
                        }
                    }
                    if (!found)
                    {
                        break;
                    }
                    suffix++;
                }
            }

            // Ask for name; start by suggesting one
            using (Name nameFrm = new Name(compressor.GetProfiles(), name, 
                Properties.Resource.newCaption, Properties.Resource.newLabel))
            {
                // The current profile is saved under its own name before compressor is replaced;
                // otherwise unsaved edits would be lost with the old instance.
                if (nameFrm.ShowDialog() == DialogResult.OK)
                {
                    // Get the values from controls.
                    FromControls();
                    // Save the current profile.
                    compressor.SaveProfile(crtProfile);

                    // Get the current settings
                    string folder = compressor.ProfilesFolder;
                    string extension = compressor.ProfilesExtension;

                    // Re-create the compressor.
                    compressor = new PDFCompressor();

                    // Apply the current settings.
                    compressor.ProfilesFolder = folder;
                    compressor.ProfilesExtension = extension;
                    crtProfile = nameFrm.NewName;

                    // Set the values to the controls and save them.
                    ToControls();
                    compressor.SaveProfile(crtProfile);
                    // Items.Add returns the new item's index. Selecting it raises the handler,
                    // which saves the controls under crtProfile (already the new name) and loads
                    // it back.
                    toolStripComboBoxProfiles.SelectedIndex = toolStripComboBoxProfiles.Items.Add(crtProfile);
                }
            }
        }

        /// <summary>
        /// Handles the Click event of the toolStripButtonCopy control.
        /// </summary>
        /// <param name="sender">The source of the event.</param>
        /// <param name="e">The <see cref="System.EventArgs"/> instance containing the event data.</param>
        void toolStripButtonCopy_Click(object sender, EventArgs e)
        {
            string name = "";
            string[] profiles = compressor.GetProfiles();
            // With no profile shown, no name is suggested and the dialog opens with an empty name.
            if (toolStripComboBoxProfiles.Text.Length > 0)
            {
                // first, suggest a name.
                bool found = false;
                name = crtProfile;

                // Check for a suffix that looks like ' (Copy)' or ' (Copy) (n)'.
                int pos = name.LastIndexOf(" " + Properties.Resource.copyProfile + " (");
                if (pos < 0)
                {
                    // Check for a suffix that looks like ' (Copy)'.
                    if (name.EndsWith(Properties.Resource.copyProfile))
                    {
                        // The suffix is ' (Copy)'
                        pos = name.LastIndexOf(" " + Properties.Resource.copyProfile);
                    }
                }
                // Only positions above zero cut, so a name that begins with the marker is kept
                // whole and the base never becomes empty.
                if (pos > 0)
                {
                    // Found a suffix - cut it off.
                    name = name.Substring(0, pos);
                }
                // Add the 'copy' suffix.
                name = name + " " + Properties.Resource.copyProfile;
                foreach (string profile in profiles)
                {
                    if (profile.ToLower() == name.ToLower())
                    {
                        found = true;
                        break;
                    }
                }

                if (found)
                {
                    // The name already exists.
                    string baseName = name;
                    int suffix = 1;
                    while (true)
                    {
                        found = false;
                        name = baseName + " (" + suffix.ToString() +")";
                        foreach (string profile in profiles)
                        {
                            if (profile.ToLower() == name.ToLower())
                            {
                                found = true;
                                break;
                            }
                        }
                        if (!found)
                        {
                            break;
                        }
                        suffix++;
                    }
                }
            }
            // Ask for name.
            using (Name nameFrm = new Name(compressor.GetProfiles(), name,
                Properties.Resource.copyCaption, Properties.Resource.copyLabel))
            {
                // Both saves use the same compressor state. The current profile first gets its
                // on-screen values, then the same values are written under the new name, so the
                // copy includes edits not yet saved.
                if (nameFrm.ShowDialog() == DialogResult.OK)
                {
                    // Get the values from controls.
                    FromControls();
                    // Save the current profile.
                    compressor.SaveProfile(crtProfile);
                    // Get the new name.
                    crtProfile = nameFrm.NewName;
                    // Set the values to the controls and save them.
                    compressor.SaveProfile(crtProfile);
                    toolStripComboBoxProfiles.SelectedIndex = toolStripComboBoxProfiles.Items.Add(crtProfile);
                }
            }
        }

        /// <summary>
        /// Handles the Click event of the toolStripButtonRename control.
        /// </summary>
        /// <param name="sender">The source of the event.</param>
        /// <param name="e">The <see cref="System.EventArgs"/> instance containing the event data.</param>
        void toolStripButtonRename_Click(object sender, EventArgs e)
        {
            // Ask for name.
            using (Name nameFrm = new Name(compressor.GetProfiles(), crtProfile,
                Properties.Resource.rename, Properties.Resource.renameLabel))
            {
                if (nameFrm.ShowDialog() == DialogResult.OK)
                {
                    // Rename the profile.
                    compressor.RenameProfile(crtProfile, nameFrm.NewName);
                    // Remove the old profile from the combo.
                    for (int i = 0; i < toolStripComboBoxProfiles.Items.Count; i++)
                    {
                        // Exact match on the old name. The new name is then added and selected,
                        // which raises the handler; it saves the controls under the new name and
                        // reloads them.
                        if (toolStripComboBoxProfiles.Items[i].ToString() == crtProfile)
                        {
                            // Removing the selected item may raise the selection handler, which would
                            // save the old name again and clear the controls.
                            toolStripComboBoxProfiles.SelectedIndexChanged -= toolStripComboBoxProfiles_SelectedIndexChanged;
                            toolStripComboBoxProfiles.Items.RemoveAt(i);
                            toolStripComboBoxProfiles.SelectedIndexChanged += toolStripComboBoxProfiles_SelectedIndexChanged;
                            break;
                        }
                    }
                    // Set the values to the controls and save them.
                    crtProfile = nameFrm.NewName;
                    toolStripComboBoxProfiles.SelectedIndex = toolStripComboBoxProfiles.Items.Add(crtProfile);
                }
            }
        }

        /// <summary>
        /// Handles the Click event of the toolStripButtonDelete control.
        /// </summary>
        /// <param name="sender">The source of the event.</param>
        /// <param name="e">The <see cref="System.EventArgs"/> instance containing the event data.</param>
        void toolStripButtonDelete_Click(object sender, EventArgs e)
        {
            if (toolStripComboBoxProfiles.SelectedIndex >= 0)
            {
                if (MessageBox.Show(Properties.Resource.delPro, Properties.Resource.delTitle,
                    MessageBoxButtons.YesNo, MessageBoxIcon.Exclamation, MessageBoxDefaultButton.Button2) == DialogResult.Yes)
                {
                    // Deletes by the combo text, which is the selected profile's name.
                    compressor.DeleteProfile(toolStripComboBoxProfiles.Text);
                    // Cleared before the item goes and the reselect below, both of which may raise
                    // the selection handler, so it cannot save the current values back under the
                    // deleted name.
                    crtProfile = "";
                    toolStripComboBoxProfiles.Items.RemoveAt(toolStripComboBoxProfiles.SelectedIndex);
                    if (toolStripComboBoxProfiles.Items.Count > 0)
                    {
                        toolStripComboBoxProfiles.SelectedIndex = 0;
                    }
                    else
                    {
                        // Only the output options and results are reset; the compression boxes
                        // keep their values.
                        ClearFields();
                    }
                    UpdateControls();
                }
            }
        }

        /// <summary>
        /// Updates the controls' state.
        /// </summary>
        private void UpdateControls()
        {
            // "default", compared without case, can be copied and exported but not renamed or
            // deleted.
            toolStripButtonRename.Enabled = toolStripButtonDelete.Enabled =
                (toolStripComboBoxProfiles.SelectedIndex >= 0 && toolStripComboBoxProfiles.Text.ToLower() != "default");
            toolStripButtonCopy.Enabled = toolStripComboBoxProfiles.SelectedIndex >= 0;
            toolStripButtonExport.Enabled = toolStripComboBoxProfiles.SelectedIndex >= 0;
            toolStripButtonExportAll.Enabled = toolStripComboBoxProfiles.Items.Count > 0;
            // While the default box is checked, every individual option is disabled.
            checkBoxXref.Enabled = !checkBoxDefault.Checked;
            checkBoxBinary.Enabled = !checkBoxDefault.Checked;
            checkBoxSubsetFonts.Enabled = !checkBoxDefault.Checked;
            checkBoxInvalidBookmarks.Enabled = !checkBoxDefault.Checked;
            checkBoxInvalidLinks.Enabled = !checkBoxDefault.Checked;
            checkBoxUnusedNames.Enabled = !checkBoxDefault.Checked;
            checkBoxDuplicateResources.Enabled = !checkBoxDefault.Checked;
            checkBoxEmbeddedThumbs.Enabled = !checkBoxDefault.Checked;
            checkBoxUnusedResources.Enabled = !checkBoxDefault.Checked;
            checkBoxUnusedPages.Enabled = !checkBoxDefault.Checked;
            checkBoxResourcesCompression.Enabled = !checkBoxDefault.Checked;
            checkBoxDepth.Enabled = !checkBoxDefault.Checked;
            checkBoxResourcesCompression.Enabled = !checkBoxDefault.Checked;
            checkBoxCompressImages.Enabled = !checkBoxDefault.Checked;
            checkBoxRemoveBookmarks.Enabled = !checkBoxDefault.Checked;
            checkBoxRemoveMetadata.Enabled = !checkBoxDefault.Checked;
            checkBoxRemoveAnnotations.Enabled = !checkBoxDefault.Checked;
            checkBoxRemoveInfo.Enabled = !checkBoxDefault.Checked;
            checkBoxRemoveAtts.Enabled = !checkBoxDefault.Checked;

            comboBoxDepth.Enabled = !checkBoxDefault.Checked && checkBoxDepth.Checked;
            comboBoxCompressImages.Enabled = !checkBoxDefault.Checked && checkBoxCompressImages.Checked;
            // The detail buttons are enabled only for the custom entry (index 1), only while their
            // option is on, and only while the default box is off.
            buttonDepth.Enabled = !checkBoxDefault.Checked && checkBoxDepth.Checked && comboBoxDepth.SelectedIndex == 1;
            buttonCompressImages.Enabled = !checkBoxDefault.Checked && checkBoxCompressImages.Checked && comboBoxCompressImages.SelectedIndex == 1;
        }

        /// <summary>
        /// Clears the fields.
        /// </summary>
        private void ClearFields()
        {
            radioButtonSuffix.Checked = true;
            // Same default that ProcessFile puts back when the suffix is blank.
            textBoxSuffix.Text = "_compressed";
            textBoxOutput.Clear();
            textBoxResults.Clear();
        }

        /// <summary>
        /// Enables and disables certain controls.
        /// </summary>
        private void EnableControls()
        {
            textBoxSuffix.Enabled = radioButtonSuffix.Checked;
            textBoxOutput.Enabled = radioButtonFolder.Checked;
            buttonOutput.Enabled = radioButtonFolder.Checked;
            // The thread count can be edited only while parallel processing is checked.
            labelMemory.Enabled = numericUpDownMemory.Enabled = checkBoxParallel.Checked;
        }

        /// <summary>
        /// Handles the Click event of the toolStripButtonImport control.
        /// </summary>
        /// <param name="sender">The source of the event.</param>
        /// <param name="e">The <see cref="System.EventArgs"/> instance containing the event data.</param>
        void toolStripButtonImport_Click(object sender, EventArgs e)
        {
            toolStripComboBoxProfiles.ComboBox.SuspendLayout();

            using (OpenFileDialog ofd = new OpenFileDialog())
            {
                ofd.Filter = Properties.Resource.filter + "|*.ppcx";
                if (ofd.ShowDialog() == DialogResult.OK)
                {
                    // Get the profile names.
                    string[] tmpProfiles = compressor.GetProfilesFromPfx(ofd.FileName);

                    using (global::PDFCompressor.ProfilesForm frm = new global::PDFCompressor.ProfilesForm(compressor.GetProfiles()))
                    {
                        // Set the profiles to show.
                        frm.SetProfiles(tmpProfiles);
                        if (frm.ShowDialog() == DialogResult.OK)
                        {
                            // Check for selected profiles.
                            tmpProfiles = frm.GetProfiles();
                            // An empty selection leaves both the profiles and the combo unchanged.
                            if (tmpProfiles.Length > 0)
                            {
                                // Import profiles.
                                string currentProfile = toolStripComboBoxProfiles.Text;
                                // When a profile is selected, deselecting raises the selection
                                // handler. The handler saves pending edits under the current name
                                // and empties crtProfile before the import runs.
                                toolStripComboBoxProfiles.SelectedIndex = -1;
                                toolStripComboBoxProfiles.Items.Clear();
                                compressor.Import(ofd.FileName, tmpProfiles);
                                bool found = false;
                                foreach (string profile in compressor.GetProfiles())
                                {
                                    int ret = toolStripComboBoxProfiles.Items.Add(profile);
                                    // Matches without case. Selecting the entry raises the
                                    // handler, which loads the profile as it stands after the
                                    // import and sets crtProfile again.
                                    if (profile.ToLower() == currentProfile.ToLower())
                                    {
                                        found = true;
                                        toolStripComboBoxProfiles.SelectedIndex = ret;
                                    }
                                }
                                if (Path.GetFileNameWithoutExtension(ofd.FileName).ToLower() == this.crtProfile.ToLower())
                                {
                                    LoadProfile(crtProfile);
                                    ToControls();
                                }
                                if (!found)
                                {
                                    toolStripComboBoxProfiles.Text = currentProfile;
                                }
                                UpdateControls();
                            }
                        }
                    }
                }
            }

            toolStripComboBoxProfiles.ComboBox.ResumeLayout();
        }

        /// <summary>
        /// Handles the SelectedIndexChanged event of the toolStripComboBoxProfiles control.
        /// </summary>
        /// <param name="sender">The source of the event.</param>
        /// <param name="e">The <see cref="System.EventArgs"/> instance containing the event data.</param>
        void toolStripComboBoxProfiles_SelectedIndexChanged(object sender, EventArgs e)
        {
            // crtProfile still names the profile being left here and is only replaced below.
            // Saving must come first, or the edits would be written under the newly chosen name.
            if (loaded)
            {
                FromControls();
                compressor.SaveProfile(crtProfile);
            }
            if (toolStripComboBoxProfiles.SelectedIndex < 0)
            {
                crtProfile = "";
                // With nothing selected, no profile name is current and the compression data is
                // cleared before being shown.
                compressor.CompressionData.Clear();
                ToControls();
                UpdateControls();
            }
            else
            {
                // crtProfile follows the selection only after the save above.
                crtProfile = toolStripComboBoxProfiles.Text;
                compressor.LoadProfile(crtProfile);
                ToControls();
                UpdateControls();
            }
        }

        /// <summary>
        /// Handles the Click event of the buttonOutput control.
        /// </summary>
        /// <param name="sender">The source of the event.</param>
        /// <param name="e">The <see cref="System.EventArgs"/> instance containing the event data.</param>
        void buttonOutput_Click(object sender, EventArgs e)
        {
            using (FolderBrowserDialog fdb = new FolderBrowserDialog())
            {
                if (fdb.ShowDialog() == DialogResult.OK)
                {
                    textBoxOutput.Text = fdb.SelectedPath;
                }
            }
        }

        /// <summary>
        /// Handles the CheckedChanged event of the radioButtonOverwrite control.
        /// </summary>
        /// <param name="sender">The source of the event.</param>
        /// <param name="e">The <see cref="System.EventArgs"/> instance containing the event data.</param>
        void radioButtonOverwrite_CheckedChanged(object sender, EventArgs e)
        {
            EnableControls();
        }

        /// <summary>
        /// Handles the CheckedChanged event of the radioButtonSuffix control.
        /// </summary>
        /// <param name="sender">The source of the event.</param>
        /// <param name="e">The <see cref="System.EventArgs"/> instance containing the event data.</param>
        void radioButtonSuffix_CheckedChanged(object sender, EventArgs e)
        {
            EnableControls();
        }

        /// <summary>
        /// Handles the CheckedChanged event of the radioButtonFolder control.
        /// </summary>
        /// <param name="sender">The source of the event.</param>
        /// <param name="e">The <see cref="System.EventArgs"/> instance containing the event data.</param>
        void radioButtonFolder_CheckedChanged(object sender, EventArgs e)
        {
            EnableControls();
        }

        /// <summary>
        /// Gets the dropped files.
        /// </summary>
        /// <param name="e">The <see cref="System.Windows.Forms.DragEventArgs"/> instance containing the event data.</param>
        /// <returns>A list of the dropped files.</returns>
        private string[] DroppedFiles(DragEventArgs e)
        {
            // Start by collecting the dropped files from potential directories.
            List<string> droppedList = new List<string>();
            if (e.Data.GetDataPresent(DataFormats.FileDrop))
            {
                // For FileDrop, GetData returns the dropped paths as a string array.
                Array droppedItems = (Array)e.Data.GetData(DataFormats.FileDrop);
                if (droppedItems != null)
                {
                    string[] droppedFiles = (string[])e.Data.GetData(DataFormats.FileDrop, false);
                    foreach (string path in droppedFiles)
                    {
                        string extension = Path.GetExtension(path).ToLower();
                        // Only the extension decides, compared without case, so a folder is listed
                        // only when its name ends in one of these.
                        if (extension == ".pdf" || extension == ".zip")
                        {
                            droppedList.Add(path);
                        }
                    }
                }
            }

            return (droppedList.ToArray());
        }

        /// <summary>
        /// Handles the DragEnter event of the labelDrop control.
        /// </summary>
        /// <param name="sender">The source of the event.</param>
        /// <param name="e">The <see cref="System.Windows.Forms.DragEventArgs"/> instance containing the event data.</param>
        void labelDrop_DragEnter(object sender, DragEventArgs e)
        {
            // Shows the no-drop cursor unless the data holds at least one .pdf or .zip path.
            e.Effect = (DroppedFiles(e).Length == 0) ? DragDropEffects.None : DragDropEffects.Copy;
        }

        /// <summary>
        /// Handles the DragOver event of the labelDrop control.
        /// </summary>
        /// <param name="sender">The source of the event.</param>
        /// <param name="e">The <see cref="System.Windows.Forms.DragEventArgs"/> instance containing the event data.</param>
        void labelDrop_DragOver(object sender, DragEventArgs e)
        {
            e.Effect = (DroppedFiles(e).Length == 0) ? DragDropEffects.None : DragDropEffects.Copy;
        }

        /// <summary>
        /// Handles the DragDrop event of the labelDrop control.
        /// </summary>
        /// <param name="sender">The source of the event.</param>
        /// <param name="e">The <see cref="System.Windows.Forms.DragEventArgs"/> instance containing the event data.</param>
        void labelDrop_DragDrop(object sender, DragEventArgs e)
        {
            // Files are compressed one after another on the UI thread. The wait cursor and the
            // disabled drop zone stay until the loop ends.
            Cursor = Cursors.WaitCursor;
            try
            {

            // Reset the parallel count.            
            parallelCount = 0;

            // Set the parallel count.
            PDFCompressor.MaxThreads = (int)numericUpDownMemory.Value;

            // Disable the drop zone.
            labelDrop.Enabled = false;

            // Get the dropped files.
            string[] droppedList = DroppedFiles(e);
            e.Effect = (droppedList.Length == 0) ? DragDropEffects.None : DragDropEffects.Copy;

            // Store the start time.
            DateTime before = DateTime.Now;

            // Set the save options to the compressor.
            compressor.SaveMode = (radioButtonOverwrite.Checked
                    ? PDFCompressor.Savemode.overwrite
                    : (radioButtonSuffix.Checked
                    ? PDFCompressor.Savemode.suffix
                    : PDFCompressor.Savemode.outputFolder));
            compressor.Suffix = textBoxSuffix.Text;
            compressor.OutputFolder = textBoxOutput.Text;

            // Start compressing synchronously
            foreach (string path in droppedList)
            {
                if (Info != null)
                {
                    Info("Processing " + path);
                }
                ProcessFile(path);
            }

            if (Info != null)
            {
                // info2 is a template in which %n becomes the file count and %k the total seconds.
                // Example: 3 files in 12.345 s give "3" and "12.35", rounded and written with the
                // current culture's decimal separator.
                Info(Properties.Resource.info2.Replace("%n", droppedList.Length.ToString()).
                    Replace("%k", (DateTime.Now - before).TotalSeconds.ToString("0.00")));
            }
            }
            finally
            {
                labelDrop.Enabled = true;
                Cursor = Cursors.Default;
            }
        }

        /// <summary>
        /// Processes the file.
        /// </summary>
        /// <param name="filePath">The file path.</param>
        private void ProcessFile(string filePath)
        {
            DateTime before = DateTime.Now;

            // A blank suffix is replaced in the text box itself, so the FromControls call below
            // and later saves store the replacement.
            if (textBoxSuffix.Text.Trim().Length == 0)
            {
                textBoxSuffix.Text = "_compressed";
            }

            // Overwrite mode keeps output equal to the input path. In suffix mode, "C:\in\a.pdf"
            // with "_compressed" gives "C:\in\a_compressed.pdf". In folder mode, the same file
            // name is placed inside the chosen folder.
            string output = filePath;
            if (radioButtonSuffix.Checked)
            {
                output = Path.Combine(Path.GetDirectoryName(filePath),
                    Path.GetFileNameWithoutExtension(filePath) + textBoxSuffix.Text + Path.GetExtension(filePath));
            }
            if (radioButtonFolder.Checked)
            {
                // Creates the folder and any missing parents; does nothing when it already exists.
                Directory.CreateDirectory(textBoxOutput.Text);
                output = Path.Combine(textBoxOutput.Text, Path.GetFileName(filePath));
            }

            // Update the values from the GUI.
            FromControls();

            // Compress.
            float ratio = 0;
            ratio = compressor.Compress(filePath, output);

            string resultString = "";
            // Any entry in Errors counts as a failure, and no ratio is printed then.
            foreach (string result in compressor.Errors)
            {
                resultString += "    " + result + "\r\n";
            }
            if (resultString.Length > 0)
            {
                textBoxResults.AppendText(resultString);
            }

            if (resultString.Length == 0)
            {
                // ratio is a fraction, so 0.4235 shows as "42.35%". The seconds cover this file
                // only.
                textBoxResults.AppendText(filePath + " - compressed " + (ratio * 100.0f).ToString("0.00") +
                "%   (" + (DateTime.Now - before).TotalSeconds.ToString("0.00") + " sec.)" + "\r\n");
            }
            else
            {
                textBoxResults.AppendText(filePath + " - compression failed:" + "\r\n");
            }
        }

        /// <summary>
        /// Processes the file asynchronously.
        /// </summary>
        /// <param name="filePath">The file path.</param>
        /// <returns>
        /// The AsyncData instance containing asynchronous execution results.
        /// </returns>
        private AsyncData ProcessFileAsync(string filePath)
        {
            AsyncData asyncData = null;

            if (textBoxSuffix.Text.Trim().Length == 0)
            {
                textBoxSuffix.Text = "_compressed";
            }

            string output = filePath;
            if (radioButtonSuffix.Checked)
            {
                output = Path.Combine(Path.GetDirectoryName(filePath),
                    Path.GetFileNameWithoutExtension(filePath) + textBoxSuffix.Text + Path.GetExtension(filePath));
            }
            if (radioButtonFolder.Checked)
            {
                Directory.CreateDirectory(textBoxOutput.Text);
                output = Path.Combine(textBoxOutput.Text, Path.GetFileName(filePath));
            }

            // Compress.
            asyncData = compressor.CompressAsync(filePath, output);
            asyncData.Finished += new AsyncData.FinishedDelegate(AsyncData_Finished);
            return asyncData;
        }

        /// <summary>
        /// Handles the Finished event of the AsyncData instance.
        /// </summary>
        private void AsyncData_Finished()
        {
            parallelCount--;
        }


        /// <summary>
        /// Handles the Click event of the toolStripButtonExport control.
        /// </summary>
        /// <param name="sender">The source of the event.</param>
        /// <param name="e">The <see cref="System.EventArgs"/> instance containing the event data.</param>
        void toolStripButtonExport_Click(object sender, EventArgs e)
        {
            if (toolStripComboBoxProfiles.SelectedIndex >= 0)
            {
                using (SaveFileDialog sfd = new SaveFileDialog())
                {
                    sfd.Filter = Properties.Resource.filter + "|*.ppcx";
                    // Suggests the profile name with the .ppcx extension the filter expects.
                    sfd.FileName = crtProfile + ".ppcx";
                    if (sfd.ShowDialog() == DialogResult.OK)
                    {
                        // Saves first so the exported file holds the on-screen values.
                        SaveProfile("");
                        compressor.Export(new string[] { toolStripComboBoxProfiles.Text }, sfd.FileName);
                    }
                }
            }
        }

        /// <summary>
        /// Saves the current profile.
        /// </summary>
        /// <param name="name"></param>
        public void SaveProfile(string name)
        {
            // An empty name also saves under crtProfile, so passing "" means the current profile.
            // With both empty, only the empty-name save happens.
            FromControls();
            compressor.SaveProfile(name);
            if (name.Length == 0 && crtProfile.Length > 0)
            {
                compressor.SaveProfile(crtProfile);
            }
        }

        /// <summary>
        /// Handles the Click event of the toolStripButtonExportAll control.
        /// </summary>
        /// <param name="sender">The source of the event.</param>
        /// <param name="e">The <see cref="System.EventArgs"/> instance containing the event data.</param>
        void toolStripButtonExportAll_Click(object sender, EventArgs e)
        {
            if (toolStripComboBoxProfiles.Items.Count > 0)
            {
                using (SaveFileDialog sfd = new SaveFileDialog())
                {
                    sfd.Filter = Properties.Resource.filter + "|*.ppcx";
                    // The pattern gives year, month and day, then the 24-hour hour and minute, so
                    // exports made in different minutes get different default names.
                    sfd.FileName = Properties.Resource.all + " " +
                        DateTime.Now.ToString("yyyyMMdd HHmm") + ".ppcx";
                    if (sfd.ShowDialog() == DialogResult.OK)
                    {
                        SaveProfile("");
                        // Exports every name the compressor lists, not the combo's items.
                        compressor.Export(compressor.GetProfiles(), sfd.FileName);
                    }
                }
            }
        }

        /// <summary>
        /// Handles the Click event of the buttonClear control.
        /// </summary>
        /// <param name="sender">The source of the event.</param>
        /// <param name="e">The <see cref="System.EventArgs"/> instance containing the event data.</param>
        void buttonClear_Click(object sender, EventArgs e)
        {
            textBoxResults.Clear();
        }

        /// <summary>
        /// Handles the CheckedChanged event of the checkBoxParallel control.
        /// </summary>
        /// <param name="sender">The source of the event.</param>
        /// <param name="e">The <see cref="System.EventArgs"/> instance containing the event data.</param>
        void checkBoxParallel_CheckedChanged(object sender, EventArgs e)
        {
            EnableControls();
        }

        /// <summary>
        /// Handles the CheckedChanged event of the checkBoxDefault control.
        /// </summary>
        /// <param name="sender">The source of the event.</param>
        /// <param name="e">The <see cref="System.EventArgs"/> instance containing the event data.</param>
        void checkBoxDefault_CheckedChanged(object sender, EventArgs e)
        {
            // UpdateControls does not touch the three resource-type boxes, so EnableResources is
            // needed as well.
            UpdateControls();
            EnableResources();
        }

        /// <summary>
        /// Handles the CheckedChanged event of the checkBoxImagesResolution control.
        /// </summary>
        /// <param name="sender">The source of the event.</param>
        /// <param name="e">The <see cref="System.EventArgs"/> instance containing the event data.</param>
        void checkBoxImagesResolution_CheckedChanged(object sender, EventArgs e)
        {
            UpdateControls();
            EnableResources();
        }

        /// <summary>
        /// Handles the CheckedChanged event of the checkBoxResourcesCompression control.
        /// </summary>
        /// <param name="sender">The source of the event.</param>
        /// <param name="e">The <see cref="System.EventArgs"/> instance containing the event data.</param>
        void checkBoxResourcesCompression_CheckedChanged(object sender, EventArgs e)
        {
            UpdateControls();
            EnableResources();
        }

        /// <summary>
        /// Handles the CheckedChanged event of the checkBoxCompressImages control.
        /// </summary>
        /// <param name="sender">The source of the event.</param>
        /// <param name="e">The <see cref="System.EventArgs"/> instance containing the event data.</param>
        void checkBoxCompressImages_CheckedChanged(object sender, EventArgs e)
        {
            UpdateControls();
        }

        /// <summary>
        /// Handles the SelectedIndexChanged event of the comboBoxmagesResolution control.
        /// </summary>
        /// <param name="sender">The source of the event.</param>
        /// <param name="e">The <see cref="System.EventArgs"/> instance containing the event data.</param>
        void comboBoxmagesResolution_SelectedIndexChanged(object sender, EventArgs e)
        {
            UpdateControls();
        }

        /// <summary>
        /// Handles the SelectedIndexChanged event of the comboBoxResourcesCompression control.
        /// </summary>
        /// <param name="sender">The source of the event.</param>
        /// <param name="e">The <see cref="System.EventArgs"/> instance containing the event data.</param>
        void comboBoxResourcesCompression_SelectedIndexChanged(object sender, EventArgs e)
        {
            UpdateControls();
        }

        /// <summary>
        /// Handles the SelectedIndexChanged event of the comboBoxCompressImages control.
        /// </summary>
        /// <param name="sender">The source of the event.</param>
        /// <param name="e">The <see cref="System.EventArgs"/> instance containing the event data.</param>
        void comboBoxCompressImages_SelectedIndexChanged(object sender, EventArgs e)
        {
            UpdateControls();
        }

        /// <summary>
        /// Handles the SelectedIndexChanged event of the comboBoxDepth control.
        /// </summary>
        /// <param name="sender">The source of the event.</param>
        /// <param name="e">The <see cref="System.EventArgs"/> instance containing the event data.</param>
        void comboBoxDepth_SelectedIndexChanged(object sender, EventArgs e)
        {
            UpdateControls();
        }

        /// <summary>
        /// Handles the Click event of the buttonDepth control.
        /// </summary>
        /// <param name="sender">The source of the event.</param>
        /// <param name="e">The <see cref="System.EventArgs"/> instance containing the event data.</param>
        void buttonDepth_Click(object sender, EventArgs e)
        {
            using (ColorDepth frm = new ColorDepth())
            {
                // The dialog edits CompressionData directly, not controls. FromControls never
                // writes these fields, so they survive until the next save. Cancel leaves them
                // unchanged.
                frm.Distance = (int)compressor.CompressionData.DetectionInaccuracy;
                frm.ImageTypes = compressor.CompressionData.ResourcesCompressionImageDetection;
                if (frm.ShowDialog() == DialogResult.OK)
                {
                    compressor.CompressionData.DetectionInaccuracy = frm.Distance;
                    compressor.CompressionData.ResourcesCompressionImageDetection = frm.ImageTypes;
                }
            }
        }

        /// <summary>
        /// Handles the Click event of the buttonCompressImages control.
        /// </summary>
        /// <param name="sender">The source of the event.</param>
        /// <param name="e">The <see cref="System.EventArgs"/> instance containing the event data.</param>
        void buttonCompressImages_Click(object sender, EventArgs e)
        {
            using (ImageCompressionForm frm = new ImageCompressionForm())
            {
                frm.ColorSettings = compressor.CompressionData.ColorImageSettings;
                frm.GraySettings = compressor.CompressionData.GrayImageSettings;
                frm.BwSettings = compressor.CompressionData.BWImageSettings;

                // Set types to synchronize.
                frm.Types = compressor.CompressionData.OptimizeResolutionImageTypes;

                // Set experts if needed.
                frm.DefaultColorSettings = (compressor.CompressionData.OptimizeResolutionImageTypesDefault == ImageResourceType.all ||
                    (compressor.CompressionData.OptimizeResolutionImageTypesDefault & ImageResourceType.colorImage)
                    == ImageResourceType.colorImage);
                frm.DefaultGraySettings = (compressor.CompressionData.OptimizeResolutionImageTypesDefault == ImageResourceType.all ||
                    (compressor.CompressionData.OptimizeResolutionImageTypesDefault & ImageResourceType.grayImage)
                    == ImageResourceType.grayImage);
                frm.DefaultBwSettings = (compressor.CompressionData.OptimizeResolutionImageTypesDefault == ImageResourceType.all ||
                    (compressor.CompressionData.OptimizeResolutionImageTypesDefault & ImageResourceType.bwImage)
                    == ImageResourceType.bwImage);
                frm.ColorJpegSettings = compressor.CompressionData.CompressionSettings.ColorJPEGSettings;
                frm.GrayJpegSettings = compressor.CompressionData.CompressionSettings.GrayJPEGSettings;
                frm.ColorJpeg2000Settings = compressor.CompressionData.CompressionSettings.ColorJPEG2000Settings;
                frm.GrayJpeg2000Settings = compressor.CompressionData.CompressionSettings.GrayJPEG2000Settings;
                frm.Jbig2Settings = compressor.CompressionData.CompressionSettings.JBIG2Settings;

                // Only OK writes back. FromControls does not set these fields, so they are kept
                // through later saves of this profile.
                if (frm.ShowDialog() == DialogResult.OK)
                {
                    compressor.CompressionData.ColorImageSettings = frm.ColorSettings;
                    compressor.CompressionData.GrayImageSettings = frm.GraySettings;
                    compressor.CompressionData.BWImageSettings = frm.BwSettings;

                    compressor.CompressionData.CompressionSettings.ColorJPEGSettings = frm.ColorJpegSettings;
                    compressor.CompressionData.CompressionSettings.GrayJPEGSettings = frm.GrayJpegSettings;
                    compressor.CompressionData.CompressionSettings.ColorJPEG2000Settings = frm.ColorJpeg2000Settings;
                    compressor.CompressionData.CompressionSettings.GrayJPEG2000Settings = frm.GrayJpeg2000Settings;
                    compressor.CompressionData.CompressionSettings.JBIG2Settings = frm.Jbig2Settings;

                    compressor.CompressionData.ColorImageSettings = frm.ColorSettings;
                    compressor.CompressionData.GrayImageSettings = frm.GraySettings;
                    compressor.CompressionData.BWImageSettings = frm.BwSettings;

                    // Set types to synchronize.
                    compressor.CompressionData.OptimizeResolutionImageTypes = frm.Types;

                    // Set experts if needed.
                    if (frm.DefaultColorSettings && frm.DefaultGraySettings && frm.DefaultBwSettings)
                    {
                        // Nothing special, all defaults.
                        compressor.CompressionData.OptimizeResolutionImageTypesDefault = ImageResourceType.all;
                    }
                    else
                    {
                        // Builds the mask from bits 1, 2 and 4 for color, gray and
                        // black-and-white. The cast relies on colorImage, grayImage and bwImage
                        // holding those values, since the checks that fill the form read them back
                        // as flags. Example: color and black-and-white on default with gray custom
                        // gives 1 + 4 = 5. All three on default is stored as all above; none on
                        // default gives 0.
                        int ndef = 0;
                        if (frm.DefaultColorSettings)
                        {
                            ndef += 1;
                        }
                        if (frm.DefaultGraySettings)
                        {
                            ndef += 2;
                        }
                        if (frm.DefaultBwSettings)
                        {
                            ndef += 4;
                        }
                        compressor.CompressionData.OptimizeResolutionImageTypesDefault = (ImageResourceType)ndef;
                    }
                }
            }
        }

        /// <summary>
        /// Handles the CheckedChanged event for the checkBoxResourcesCompressionAll control.
        /// </summary>
        /// <param name="sender">The source of the event.</param>
        /// <param name="e">The <see cref="System.EventArgs"/> instance containing the event data.</param>
        void checkBoxResourcesCompressionAll_CheckedChanged(object sender, EventArgs e)
        {
            EnableResources();
        }

        /// <summary>
        /// Enables the resources compression controls.
        /// </summary>
        private void EnableResources()
        {
            // The per-type boxes are disabled while "All" is checked. All three depend on resource
            // compression being on and the default box being off.
            checkBoxResourcesCompressionAll.Enabled = checkBoxResourcesCompression.Checked && !checkBoxDefault.Checked;
            checkBoxResourcesCompressionUncompressed.Enabled = checkBoxResourcesCompression.Checked &&
                !checkBoxResourcesCompressionAll.Checked && !checkBoxDefault.Checked;
            checkBoxResourcesCompressionLzw.Enabled = checkBoxResourcesCompression.Checked &&
                !checkBoxResourcesCompressionAll.Checked && !checkBoxDefault.Checked;

            if (checkBoxResourcesCompression.Checked)
            {
                if (!checkBoxResourcesCompressionAll.Checked)
                {
                    // Keeps at least one per-type box checked. Setting Checked raises
                    // CheckedChanged, which calls this method again; the condition is then false,
                    // so the recursion stops.
                    if (!checkBoxResourcesCompressionUncompressed.Checked && !checkBoxResourcesCompressionLzw.Checked)
                    {
                        checkBoxResourcesCompressionUncompressed.Checked = true;
                    }
                }
            }
        }

        /// <summary>
        /// Handles the CheckedChanged event of the checkBoxResourcesCompressionUncompressed control.
        /// </summary>
        /// <param name="sender">The source of the event.</param>
        /// <param name="e">The <see cref="System.EventArgs"/> instance containing the event data.</param>
        void checkBoxResourcesCompressionUncompressed_CheckedChanged(object sender, EventArgs e)
        {
            EnableResources();
        }

        /// <summary>
        /// Handles the CheckedChanged event of the checkBoxResourcesCompressionLzw control.
        /// </summary>
        /// <param name="sender">The source of the event.</param>
        /// <param name="e">The <see cref="System.EventArgs"/> instance containing the event data.</param>
        void checkBoxResourcesCompressionLzw_CheckedChanged(object sender, EventArgs e)
        {
            EnableResources();
        }

        /// <summary>
        /// Handles the CheckedChanged event of the checkBoxDepth control.
        /// </summary>
        /// <param name="sender">The source of the event.</param>
        /// <param name="e">The <see cref="System.EventArgs"/> instance containing the event data.</param>
        void checkBoxDepth_CheckedChanged(object sender, EventArgs e)
        {
            UpdateControls();
        }
    }
}
