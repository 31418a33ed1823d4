/*
 * Provides a WinForms user control for editing a template's settings, spread over tab pages that
 * cover output naming, fields, OCR, barcodes, stationery, metadata, e-mail, compression, signing,
 * conditions and filters. The constructor fills the OCR language list, the barcode type list and,
 * when database use is configured, the list of database tables, and it enables the database
 * checkbox only if that connection succeeds. Layout additions, renames and deletions are passed to
 * both the conditions editor and the filters editor so that both keep the same set of layout
 * names. The conditions editor asks back for the current template's name through a delegate that
 * the constructor attaches. GetTabs gives the host the control's tab pages in their current order.
 */
using System;
using System.Collections.Generic;
using System.Windows.Forms;
using Vintasoft.Barcode;
using System.Xml;
using Vintasoft.Imaging.Pdf;
using PDFmdx;
using PDFmdxHelper;
using PDFmdxCore;
using VintaPlugin;


namespace PDFmdx
{
    /// <summary>
    /// Documents the template control
    /// </summary>
    public partial class TemplateControl : UserControl
    {
        /// <summary>
        /// Original width of checkBoxBulk, read in the constructor right after InitializeComponent,
        /// so it holds the width set in the designer rather than any later size.
        /// </summary>
        int bulkWidth = 0;

        private TabControl tabControl1;
        private TabPage tabPage1;
        private TextBox textBoxName;
        private Label labelName;
        private CheckBox checkBoxSingle;
        private CheckBox checkBoxXml;
        private Label labelOutput;
        private Label labelFolder;
        private TextBox textBoxFolder;
        private CheckBox checkBoxHeader;
        private Button buttonFolder;
        private TextBox textBoxSep;
        private Button buttonFolderPerc;
        private Label labelSep;
        private Label labelIdx;
        private TextBox textBoxString;
        private TextBox textBoxFile;
        private Label labelString;
        private Button buttonFilePerc;
        private TextBox textBoxExt;
        private TextBox textBoxData;
        private Label labelExt;
        private Button buttonData;
        private Button buttonDataPerc;
        private Label labelFile;
        private TextBox textBoxIdx;
        private Button buttonIdx;
        private Label labelCounter;
        private NumericUpDown numericUpDownCounter;
        private TabPage tabPage2;
        private Label labelFields;
        private ListBox listBoxFields;
        private TextBox textBoxField;
        private Label labelField;
        private ComboBox comboBoxOCRRes;
        private ComboBox comboBoxOCRLanguage;
        private Label labelOcrLang;
        private Label labelOcrRes;
        private ToolTip toolTip1;
        private Button buttonMoveFieldDown;
        private Button buttonMoveFieldUp;
        private Button buttonDeleteField;
        private Button buttonAddField;
        private ContextMenuStrip contextMenuStripDest;
        private ToolStripMenuItem dATEToolStripMenuItem;
        private ToolStripMenuItem tIMEToolStripMenuItem;
        private ToolStripMenuItem wSNAMEToolStripMenuItem;
        private ToolStripMenuItem uSERNAMEToolStripMenuItem;
        private ToolStripMenuItem pROFILECATEGORYToolStripMenuItem;
        private ToolStripMenuItem tEMPLATEToolStripMenuItem;
        private ToolStripSeparator toolStripMenuItem1;
        private ContextMenuStrip contextMenuStripFile;
        private ToolStripMenuItem dATEToolStripMenuItem1;
        private ToolStripMenuItem tIMEToolStripMenuItem1;
        private ToolStripMenuItem wSNAMEToolStripMenuItem1;
        private ToolStripMenuItem uSERNAMEToolStripMenuItem1;
        private ToolStripMenuItem fILENAMEToolStripMenuItem;
        private ToolStripMenuItem fILEFOLDERToolStripMenuItem;
        private ToolStripMenuItem fULLPATHToolStripMenuItem;
        private ToolStripMenuItem pROFILECATEGORYToolStripMenuItem1;
        private ToolStripMenuItem tEMPLATEToolStripMenuItem1;
        private ToolStripMenuItem oUTFILENAMEToolStripMenuItem;
        private ToolStripMenuItem oUTFOLDERToolStripMenuItem;
        private ToolStripMenuItem oUTPATHToolStripMenuItem;
        private ToolStripSeparator toolStripMenuItem2;
        private Label label2;
        private Label labelDec;
        private ComboBox comboBoxDecimal;
        private Label labelTh;
        private ComboBox comboBoxTh;
        private ComboBox comboBoxOcr;
        private Label label1;
        private TabPage tabPage4;
        private TabPage tabPage5;
        private TextBox textBoxUnder;
        private CheckBox checkBoxUnder;
        private Button buttonUnder;
        private ComboBox comboBoxMethod;
        private CheckBox checkBoxOver;
        private Label labelMethod;
        private TextBox textBoxOver;
        private Button buttonOver;
        private TabPage tabPage6;
        private CheckBox checkBoxSign;
        private TabPage tabPage7;
        private Panel panel1;
        private TextBox textBoxCreator;
        private Label label6;
        private Button buttonTitle;
        private TextBox textBoxTitle;
        private Label label17;
        private Button buttonSubject;
        private Label label16;
        private Button buttonKeywords;
        private TextBox textBoxKeywords;
        private Label label14;
        private Button buttonCreator;
        private Label label10;
        private Button buttonAuthor;
        private TextBox textBoxAuthor;
        private Label label7;
        private ContextMenuStrip contextMenuStripPerc;
        private ToolStripMenuItem sOURCEMETADATAToolStripMenuItem;
        private ToolStripSeparator toolStripSeparator1;
        private ToolStripMenuItem toolStripMenuItem3;
        private ToolStripMenuItem toolStripMenuItem4;
        private ToolStripMenuItem toolStripMenuItem5;
        private ToolStripMenuItem toolStripMenuItem6;
        private ToolStripMenuItem toolStripMenuItem7;
        private ToolStripMenuItem toolStripMenuItem8;
        private ToolStripSeparator toolStripSeparator2;
        private Label label9;
        private NumericUpDown numericUpDownTolerance;
        private Label label5;
        private Label labelToler;
        private NumericUpDown numericUpDownMinHeight;
        private ComboBox comboBoxVert;
        private Label label20;
        private ComboBox comboBoxHorz;
        private Label label21;
        private ToolStripMenuItem toolStripMenuItem9;
        private ToolStripMenuItem toolStripMenuItem10;
        private ToolStripMenuItem toolStripMenuItem11;
        private ToolStripMenuItem oUTPUTPATHToolStripMenuItem;
        private ToolStripMenuItem toolStripMenuItem12;
        private ToolStripMenuItem toolStripMenuItem13;
        private ToolStripSeparator toolStripSeparator3;
        private ToolStripMenuItem toolStripMenuItem14;
        private Button buttonRem;
        private ContextMenuStrip contextMenuStripArea;
        private CheckBox checkBoxSend;
        private Button buttonAdd;
        private Label label23;
        private ToolStripMenuItem toolStripMenuItem15;
        private TabPage tabPage9;
        private TextBox textBoxFrom;
        private CheckBox checkBoxFrom;
        private Button buttonDoc;
        private Button buttonSubj;
        private Button buttonBcc;
        private Button buttonCc;
        private Button buttonTo;
        private Label label24;
        private TextBox textBoxBcc;
        private Label label25;
        private TextBox textBoxCc;
        private Label label26;
        private TextBox textBoxTo;
        private Label label27;
        private TextBox textBoxEmailSubj;
        private CheckBox checkBoxSendEmail;
        private ListBox listBoxAtt;
        private Label label28;
        private Button buttonAttDel;
        private Button buttonAttAdd;
        private Button buttonBody;
        private Panel panel2;
        private Label label29;
        private CheckBox checkBoxSkip;
        private TextBox textBoxSubject;
        private CheckBox checkBoxToler;
        private Label label19;
        private Button buttonMerge;
        private CheckBox checkBoxMerge;
        private Panel panel3;
        private CheckBox checkBoxStop;
        private Panel panel4;
        private Panel panelSize;
        private ComboBox comboBoxStationeryMode;
        private Label label36;
        private TextBox textBoxStationeryValue;
        private Label label35;
        private ComboBox comboBoxStationeryField;
        private Label label34;
        private Label label33;
        private Button buttonMultiPerc;
        private Label label32;
        private TextBox textBoxMultiPath;
        private Button buttonMultiSta;
        private Button buttonDeleteStationery;
        private Button buttonAddStationery;
        private DataGridView dataGridViewStationeries;
        private Label label31;
        private RadioButton radioButtonMultiStationery;
        private RadioButton radioButtonSingleStationery;
        private Panel panelMulti;
        private RadioButton radioButtonTypeOverlay;
        private RadioButton radioButtonTypeUnderlay;
        private DataGridViewTextBoxColumn ColumnFile;
        private Label label37;
        private Panel panelSingle;
        private Panel panelRow;
        private ContextMenuStrip contextMenuStripSta;
        private Button buttonMultiError;
        private TextBox textBoxMultiError;
        private Label label38;
        private NumericUpDown numericUpDownPages;
        private RalveLia.FieldProps fieldProps1;
        private Panel panel5;
        private CheckBox checkBoxStamp;
        private RalveLia.StampProps stampProps1;
        private TabPage tabPage3;
        private Label label3;
        private Button buttonClear;
        private Button buttonAll;
        private CheckedListBox checkedListBoxTypes;
        public PDFmdxCore.ConditionsEditor conditionsEditor1;
        private TextBox textBoxTime;
        private Label label18;
        private TextBox textBoxDate;
        private Label label15;
        private CheckBox checkBoxKeepDate;
        private CheckBox checkBoxKeepInfo;
        private CheckBox checkBoxMap;
        private ComboBox comboBoxBc;
        private Label labelBc;
        private Button buttonNegative;
        private TextBox textBoxNegative;
        private Label labelNegative;
        private CheckBox checkBoxNegative;
        private Button buttonReplacement;
        private TextBox textBoxReplacement;
        private Label labelReplacement;
        private CheckBox checkBoxReplacement;
        private CheckBox checkBoxRemove;
        private NumericUpDown numericUpDownRemove;
        private CheckBox checkBoxBlankText;
        private ToolStripMenuItem creationDateCREATIONDATEToolStripMenuItem;
        private ToolStripMenuItem creationTimeCREATIONTIMEToolStripMenuItem;
        private ToolStripMenuItem creationDateCREATIONDATEToolStripMenuItem1;
        private ToolStripMenuItem creationTimeCREATIONTIMEToolStripMenuItem1;
        private ToolStripMenuItem creationDateCREATIONDATEToolStripMenuItem2;
        private ToolStripMenuItem creationTimeCREATIONTIMEToolStripMenuItem2;
        private CheckBox checkBoxIgnore;
        private ComboBox comboBoxConvert;
        private CheckBox checkBoxConvert;
        private Label label39;
        private HTMLEditor.WinHTMLEditor.WinForm.WinFormHtmlEditor winFormHtmlEditorBody;
        private RadioButton radioButtonEmbedAll;
        private RadioButton radioButtonEmbedLocal;
        private CheckBox checkBoxBulk;
        private TextBox textBoxSheet;
        private Label labelSheet;
        private CheckBox checkBoxRotate;
        private Button buttonExports;
        private CheckBox checkBoxOverwrite;
        private ComboBox comboBoxTable;
        private Label labelTable;
        private CheckBox checkBoxDb;
        private Label labelRef;
        private CheckBox checkBoxSplitError;
        private Button buttonColumns;
        private ComboBox comboBoxOutput;
        private Label label4;
        private ComboBox comboBoxQuality;
        private Button buttonLanguages;
        private CheckBox checkBoxSSkip;
        private Label label30;
        private ToolStripMenuItem processIDPROCESSIDToolStripMenuItem;
        private ToolStripMenuItem processIDPROCESSIDToolStripMenuItem1;
        private ToolStripMenuItem processIDPROCESSIDToolStripMenuItem2;
        private TabPage tabPage8;
        private PDFCompress.ProfilesControl profilesControlCompress;
        private Panel panel6;
        private CheckBox checkBoxCompress;
        private Panel panel7;
        private PDFSign.PDFSignUI pdfSignUI1;
        private Panel panel8;
        private ToolStripMenuItem jobNameJOBNAMEToolStripMenuItem;
        private ToolStripMenuItem jobIDJOBIDToolStripMenuItem;
        private ToolStripMenuItem jobDescriptionJOBDESCToolStripMenuItem;
        private ToolStripMenuItem jobIDJOBIDToolStripMenuItem1;
        private ToolStripMenuItem jobNameJOBNAMEToolStripMenuItem1;
        private ToolStripMenuItem jobDescriptionJOBDESCToolStripMenuItem1;
        private ToolStripMenuItem jobIDJOBIDToolStripMenuItem2;
        private ToolStripMenuItem jobNameJOBNAMEToolStripMenuItem2;
        private ToolStripMenuItem jobDescriptionJOBDESCToolStripMenuItem2;
        private CheckBox checkBoxSSSkip;
        private TabPage tabPage10;
        private PDFmdxCore.FiltersEditor filtersEditor1;
        private CheckBox checkBoxFilters;
        private Button buttonDataName;

        /// <summary>
        /// Flag that starts false; together with the flags below, it is kept for the control's
        /// event handlers.
        /// </summary>
        private bool disableListEvent = false;
        /// <summary>
        /// Number of items in contextMenuStripPerc as they stand right after InitializeComponent;
        /// the constructor sets it once.
        /// </summary>
        private int menuItemsCount = 0;
        private MergeSettings mergeResult = new MergeSettings();
        /// <summary>
        /// Original caption of checkBoxBulk, captured together with bulkWidth in the constructor;
        /// it starts as an empty string until then.
        /// </summary>
        private string bulkText = "";
        private PDFExport pdfExport = new PDFExport();
        private bool disableCheckEvent = false;
        private bool keyPressed = false;
        private bool allowMultiUpdate = true;
        private bool skipCheckEvent = false;
        /// <summary>
        /// Raised with the OpenLayoutDelegate signature; it has no subscribers until a host
        /// attaches one.
        /// </summary>
        public event OpenLayoutDelegate OpenLayout = null;
        /// <summary>
        /// Container for designer-created components, in the usual WinForms designer pattern.
        /// </summary>
        private System.ComponentModel.IContainer components = null;

        /// <summary>
        /// Initializes a new instance of the TemplateControl class 
        /// </summary>
        public TemplateControl()
        {
            // Initialize the components
            InitializeComponent();
            // store the checkbox text
            bulkText = checkBoxBulk.Text;
            // The width is read in the same step as the text, so both values describe the checkbox
            // as the designer built it.
            bulkWidth = checkBoxBulk.Size.Width;
            // unlock the editor
            try
            {
                // Any exception thrown by Unlock is caught and ignored, so the control is still
                // constructed when the editor cannot be unlocked.
                winFormHtmlEditorBody.Unlock(true, "<html-editor-license-key>");
            }
            catch
            {
            }

            // set the local controls
            fieldProps1.SetParent(this);
            // Both property panels get a reference to this control before the lists below are
            // filled.
            stampProps1.SetParent(this);
            //
            comboBoxOCRLanguage.Items.Add(new VintaPlugin.Language("all", "<multiple>", "<Mehrere Sprachen>"));
            // The combined "all" entry was added first, so it stays at index 0 and the engine's
            // languages follow from index 1 in the order GetLanguages returns them.
            foreach (VintaPlugin.Language lang in VintaPlugin.VintaEngine.GetLanguages())
            {
                comboBoxOCRLanguage.Items.Add(lang);
            }
            // The count is taken before the constructor does anything else with the menu, so it
            // reflects only the items InitializeComponent created.
            menuItemsCount = contextMenuStripPerc.Items.Count;
            //
            panel3.Size = new System.Drawing.Size(panel3.Size.Width, panelSize.Size.Height);
            // The default stationery choice is single stationery.
            radioButtonSingleStationery.Checked = true;
            // SelectedIndex 0 picks the first stationery mode; this needs the combo box to already
            // have at least one item from InitializeComponent, otherwise WinForms throws
            // ArgumentOutOfRangeException.
            comboBoxStationeryMode.SelectedIndex = 0;
            // barcodes
            foreach (BarcodeType bt in VintaPlugin.VintaEngine.GetBarcodes(true, true))
            {
                // BarcodeType.None is skipped, so it never appears as a selectable barcode type
                // even if GetBarcodes returns it.
                if (bt == BarcodeType.None)
                {
                    continue;
                }
                // Types are added in the order GetBarcodes returns them, with none checked at
                // first.
                checkedListBoxTypes.Items.Add(bt);
            }
            //
            EnableControls();
            //
            conditionsEditor1.GetTemplate += new ConditionsEditor.GetTemplateDelegate(ConditionsEditor1_GetTemplate);
            // database support
            bool dbConnects = false;
            // Database settings are read from a fixed file under the common application data
            // folder, for example C:\ProgramData\PDFmdx\DbParams.xml on a typical Windows install.
            DBParams dbp = new DBParams();
            dbp.LoadFromXml(Environment.GetFolderPath(Environment.SpecialFolder.CommonApplicationData) + "\\PDFmdx\\DbParams.xml");
            // The database is contacted only when the settings turn on database use; otherwise
            // dbConnects stays false and the table list stays empty.
            if (dbp.useDb)
            {
                // The using block disposes the helper on every path, including when Connect or
                // GetTables throws.
                using (DBHelper helper = new DBHelper())
                {
                    // Any failure while connecting or listing tables is caught and ignored;
                    // dbConnects is then left false, so the database checkbox ends up disabled.
                    try
                    {
                        // Connect gets the source, database name, integrated-security flag and
                        // user credentials from the settings file; a false result skips the table
                        // listing.
                        if (helper.Connect(dbp.dbSource, dbp.dbName, dbp.integrated, dbp.dbUser, dbp.dbPassword))
                        {
                            foreach (string s in helper.GetTables())
                            {
                                // The comparison lowercases both sides, so the table named by
                                // errName is left out whatever its casing; with errName "Errors",
                                // a table called "ERRORS" is skipped.
                                if (s.ToLower() == dbp.errName.ToLower())
                                {
                                    continue;
                                }
                                // Every other table is offered in the order GetTables returns
                                // them.
                                comboBoxTable.Items.Add(s);
                            }
                            // The configured table name is shown as the current choice after the
                            // list is filled.
                            comboBoxTable.Text = dbp.tbName;
                            // This is set only after the connection worked and all tables were
                            // listed, so an exception partway through leaves it false.
                            dbConnects = true;
                        }
                    }
                    catch
                    {
                    }
                }
            }
            // The database option can be used only when the connection and table listing above
            // both succeeded.
            checkBoxDb.Enabled = dbConnects;
            // Turn on the profile toolbar in the compression panel and the profile and self-signed
            // certificate options in the signing panel.
            profilesControlCompress.ToolstripVisible = true;
            pdfSignUI1.ShowProfiles = true;
            pdfSignUI1.ShowCreateSelfSigned = true;
        }

        /// <summary>
        /// Documents the Dirty Delegate delegate and event
        /// </summary>
        public delegate void DirtyDelegate();
        /// <summary>
        /// Event of type DirtyDelegate; it has no subscribers until a host attaches one.
        /// </summary>
        public event DirtyDelegate Dirty = null;
        /// <summary>
        /// Documents the GetTabs method
        /// </summary>
        /// <returns>The available tab pages</returns>
        public TabPage[] GetTabs()
        {
            // The pages are copied into a new list, so the returned array is separate from
            // tabControl1.TabPages: reordering or resizing the array does not change the control,
            // though each page object is the same one the tab control shows.
            List<TabPage> lt = new List<TabPage>();
            foreach (TabPage tp in tabControl1.TabPages)
            {
                lt.Add(tp);
            }
            // The array follows the tab control's current page order and is empty if the control
            // has no pages.
            return lt.ToArray();
        }
        /// <summary>
        /// Documents the ReplicateValues method
        /// </summary>
        /// <param name="tabPages">The tab pages to replicate the values for</param>
        /// <param name="xe">The XmlElement that contains the values to use</param>
        public void ReplicateValues(string[] tabPages, XmlElement xe)
        {
            // The collected pages keep the tab control's order, not the order of the tabPages
            // names.
            List<TabPage> lt = new List<TabPage>();
            foreach (TabPage tp in tabControl1.TabPages)
            {
                foreach (string name in tabPages)
                {
                    // The match is on the visible page caption, exact and case-sensitive; a name
                    // that matches no caption adds nothing.
                    if (tp.Text == name)
                    {
                        lt.Add(tp);
                        // Stopping at the first matching name adds each page at most once, even if
                        // the same name appears twice in tabPages.
                        break;
                    }
                }
            }
        }
        /// <summary>
        /// Template currently being edited; it starts as null.
        /// </summary>
        BrimelorTemplate crtTemplate = null;

        /// <summary>
        /// Documents the ConditionsEditor1_GetTemplate method
        /// </summary>
        /// <returns>The current template name</returns>
        private string ConditionsEditor1_GetTemplate()
        {
            // Called by the conditions editor through the delegate attached in the constructor;
            // crtTemplate must have been set by then, because reading Name through a null
            // reference throws NullReferenceException.
            return crtTemplate.Name;
        }

        /// <summary>
        /// Documents the RenameLayout method
        /// </summary>
        /// <param name="oldName">Original name of the layout</param>
        /// <param name="newName">New name of the layout</param>
        public void RenameLayout(string oldName, string newName)
        {
            // The same rename goes to both editors, conditions first and then filters, so both
            // keep the same layout names.
            conditionsEditor1.RenameLayout(oldName, newName);
            filtersEditor1.RenameLayout(oldName, newName);
        }
        /// <summary>
        /// Documents the DeleteLayout method
        /// </summary>
        /// <param name="name">Name of the layout</param>
        public void DeleteLayout(string name)
        {
            // Both editors drop the layout, so neither keeps a reference to a name that the other
            // has removed.
            conditionsEditor1.DeleteLayout(name);
            filtersEditor1.DeleteLayout(name);
        }
        /// <summary>
        /// Documents the AddLayout method
        /// </summary>
        /// <param name="name">Name of the layout</param>
        public void AddLayout(string name)
        {
            // The new layout is registered in both editors, in the same order as in RenameLayout
            // and DeleteLayout.
            conditionsEditor1.AddLayout(name);
            filtersEditor1.AddLayout(name);
        }

    }
}
