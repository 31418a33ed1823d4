/*
 * Hosts a tool window that runs a template test on a sample PDF and shows the result in one of two
 * views: the values extracted per page, or the pages split into merges. ShowTest loads the sample
 * stream and the layout list. buttonTest_Click saves the parent editor, runs parent.Test and keeps
 * testResult, then sizes both result panels by calling DrawPages and DrawSplits with measure set
 * to true. The panels' Paint handlers later call the same methods with measure set to false.
 * Because one layout path serves both passes, the measured height equals the drawn height. A user
 * close only hides the form and tells the parent.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Windows.Forms;
using System.IO;
using VintaPlugin;

namespace PDFmdx
{
    public partial class TestForm : Form
    {
        /// <summary>
        /// The editor that owns this window. It supplies the current template, the layout names,
        /// the test run and the coverage data, and it is told when the user closes the window.
        /// </summary>
        PDFmdxEditor parent = null;
        /// <summary>
        /// Result of the last test run. While it is null, both draw methods return 0 and paint
        /// nothing. It is cleared whenever the file text changes.
        /// </summary>
        TestResult testResult = null;
        MemoryStream pdfStream = null;
        /// <summary>
        /// Path passed to ShowTest. Its name without extension is what Reset restores and what
        /// TextChanged compares against to decide whether Reset is enabled.
        /// </summary>
        string pdfPath = "";
        /// <summary>
        /// Designer text of labelMatch, captured once. Each match rebuilds the label from this
        /// text, so layout suffixes from earlier runs do not pile up.
        /// </summary>
        string matchText = "";
        string templatesFolder = "";
        /// <summary>
        /// tab1 holds the widest field name and tab2 the widest sample text measured on page-level
        /// triades in a test run. tab1 is reset before each run, while tab2 only ever grows.
        /// </summary>
        int tab1 = 0;
        int tab2 = 0;

        /// <summary>
        /// InitializeComponent must run first, because labelMatch has to exist before its text can
        /// be captured.
        /// </summary>
        public TestForm(PDFmdxEditor parent)
        {
            InitializeComponent();
            this.parent = parent;
            matchText = labelMatch.Text;
        }

        /// <summary>
        /// Write-only. The value is passed to parent.Test on every run.
        /// </summary>
        public string TemplatesFolder {
            set { templatesFolder = value; }
        }

        /// <summary>
        /// Shows the window for a sample held in memory. The text box gets only the bare file name,
        /// old results and match labels are hidden, and the layout list is rebuilt with the
        /// all-layouts entry at index 0, followed by each layout name of the current template.
        /// </summary>
        public void ShowTest(string pdfPath, MemoryStream ms)
        {
            textBoxPdf.Text = Path.GetFileNameWithoutExtension(pdfPath);
            // The stream is kept and not copied. Later runs write it to a temp file when the text
            // box holds only a name with no directory separator.
            pdfStream = ms;
            this.pdfPath = pdfPath;
            testResult = null;
            labelNoMatch.Visible = false;
            labelMatch.Visible = false;
            Show();
            comboBoxLayout.Items.Clear();
            // buttonTest_Click treats index 0 as all layouts, and skips entries that start with
            // '<' when it collects layout names.
            comboBoxLayout.Items.Add(RalveLia.Properties.Resources.all);
            BrimelorTemplate template = parent.GetCurrentTemplate();
            if (template != null)
            {
                foreach (BrimelorLayout l in template.Layouts) {
                    comboBoxLayout.Items.Add(l.Name);
                }
                // The entry added above makes Count at least 1, so the editor's current layout
                // name is always applied whenever a template exists.
                if (comboBoxLayout.Items.Count > 0) {
                    comboBoxLayout.Text = parent.GetLayoutName();
                }
            }
        }

        /// <summary>
        /// A user close, from the title bar or the system menu, is cancelled and turned into a hide
        /// plus a call to parent.CloseTest, so the form keeps its state for the next ShowTest. Any
        /// other close reason goes to the base class as normal.
        /// </summary>
        protected override void OnFormClosing(FormClosingEventArgs e)
        {
            if(e.CloseReason == CloseReason.UserClosing)
            {
                e.Cancel = true;
                this.Hide();
                parent.CloseTest();
            }
            else
            {
                base.OnFormClosing(e);
            }
        }

        public void HideTest()
        {
            this.Hide();
        }

        /// <summary>
        /// Lets the user pick a PDF on disk. The dialog opens on the current text only if that text
        /// names an existing file. The chosen full path contains a directory separator, so later
        /// runs read the file from disk rather than from the memory stream.
        /// </summary>
        private void buttonPdf_Click(object sender, EventArgs e)
        {
            using (OpenFileDialog dialog = new OpenFileDialog())
            {
				if(textBoxPdf.Text.Length > 0)
					if(File.Exists(textBoxPdf.Text))
						dialog.FileName = textBoxPdf.Text;
                dialog.Filter = RalveLia.Properties.Resources.pdf + @"|*.pdf";
                if (dialog.ShowDialog() == DialogResult.OK)
                {
                    textBoxPdf.Text = dialog.FileName;
                    // Setting Text above already fires TextChanged, which calls Clear. labelMatch
                    // is hidden here because Clear hides only labelNoMatch.
                    Clear();
                    buttonReset.Enabled = true;
                    labelNoMatch.Visible = false;
                    labelMatch.Visible = false;
                }
            }
        }

        /// <summary>
        /// Makes exactly one result view visible, according to the radio buttons. That view is
        /// moved to the origin of panel1 and repainted at once, while the other view is hidden.
        /// </summary>
        private void ShowPanel()
        {
            if (radioButtonExtraction.Checked)
            {
                panelSplit.Visible = false;
                panelTexts.Visible = true;
                panelTexts.Location = new Point(0, 0);
                panelTexts.Refresh();
            }
            else
            {
                panelTexts.Visible = false;
                panelSplit.Visible = true;
                panelSplit.Location = new Point(0, 0);
                panelSplit.Refresh();
            }
        }

        /// <summary>
        /// Lays out one page of the extraction view, starting at y, and returns the y below it.
        /// With measure set to true nothing is drawn, but y advances exactly as when drawing, which
        /// is how buttonTest_Click sizes panelTexts. Each triade takes two rows: the field and its
        /// value, with the sample text in gray beneath. Filtered triades are drawn in red.
        /// </summary>
        private int DrawPage(Graphics g, int page, int y, int dy, bool measure)
        {
            // page
            TestPage p = testResult.GetPage(page);
            // Top edge of the page frame. The page-number badge is later centred on this line.
            int page_y = y;
            y += dy;
            StringFormat fmt = new StringFormat();
            fmt.Alignment = StringAlignment.Near;
            fmt.LineAlignment = StringAlignment.Near;
            fmt.Trimming = StringTrimming.None;
            fmt.FormatFlags = StringFormatFlags.NoWrap;

            // own triades
            foreach (TestTriade t in p.GetTriades())
            {
                if (!measure)
                {
                    // The value column starts right after this triade's own label, so values of
                    // different triades do not line up in one column.
                    int x = dy + 16;
                    g.DrawString(t.TestField + ":", Font, t.Filtered ? Brushes.IndianRed : Brushes.Black, new Point(x, y + 2));
                    x += (int)g.MeasureString(t.TestField + ": ", Font).Width + 4;
                    Rectangle r = new Rectangle(x, y - 7 + 4, panelTexts.Width - 20 - x, 20);
                    g.DrawString(t.TestValue, Font, t.Filtered ? Brushes.IndianRed : Brushes.Black, r, fmt);
                    r = new Rectangle(x, y + 7 + 4, panelTexts.Width - 20 - x, 20);
                    g.DrawString(t.TestText, Font, t.Filtered ? Brushes.LightCoral : Brushes.Gray, r, fmt);
                }
                // Example: with a font height dy of 15, each triade moves y down by 2*15+6 = 36
                // pixels.
                y += 2 * dy + 6;
            }

            // child triades
            TestGroup[] groups = p.GetGroups();

            // Collects subgroups of groups on earlier pages whose Page equals this page. Their
            // triades on this page are drawn first, indented by 40 and boxed, before this page's
            // own groups.
            List<TestGroup> prevGroups = new List<TestGroup>(); // subgroups of predecessor pages
            // Pages are numbered from 1 here. Deleted and blank pages are handled elsewhere as
            // 0-based indexes, which is why the code adds or subtracts 1 there.
            for (int i = 1; i < page; i++)
            {
                TestPage p0 = testResult.GetPage(i);
                foreach (TestGroup pg in p0.GetGroups())
                {
                    foreach (TestGroup sg in pg.GetGroups())
                        if (sg.Page == page)
                            prevGroups.Add(sg); // subgroup triples from another page
                }
            }

            if (prevGroups.Count > 0)
            {
                foreach (TestGroup pg in prevGroups)
                {
                    TestTriade[] tt = pg.GetTriades(page);
                    if (tt.Length == 0)
                        continue;
                    float main_y = y;
                    foreach (TestTriade t in tt) // group triades
                    {
                        // The triades from GetTriades(page) are filtered again by t.Page, so only
                        // this page's part of a continued group is drawn.
                        if (t.Page != page)
                            continue;
                        y += 8;
                        if (!measure)
                        {
                            int x = dy + 16;
                            g.DrawString(t.TestField + ":", Font, t.Filtered ? Brushes.IndianRed : Brushes.Black, new Point(x + 40, y + 2));
                            x += (int)g.MeasureString(t.TestField + ": ", Font).Width + 4;
                            Rectangle r = new Rectangle(x + 40, y - 7 + 4, panelTexts.Width - 20 - x, 20);
                            g.DrawString(t.TestValue, Font, t.Filtered ? Brushes.IndianRed : Brushes.Black, r, fmt);
                            r = new Rectangle(x + 40, y + 7 + 4, panelTexts.Width - 20 - x, 20);
                            g.DrawString(t.TestText, Font, t.Filtered ? Brushes.LightCoral : Brushes.Gray, r, fmt);
                        }
                        y += 2 * dy + 6;
                    }
                    // The light box runs from main_y to below the last triade and is inset by 48
                    // on the left.
                    if (!measure)
                        g.DrawRectangle(Pens.LightGray, dy + 48, main_y, panelTexts.Width - dy - 80, y - main_y);
                    y += 8;
                }
            }

            // Groups section: a horizontal rule with a centred caption box, then each group boxed
            // at indent dy+16. Each group is followed by its subgroups, boxed at the deeper
            // indent; subgroups with no triades on this page are skipped.
            if (groups.Length > 0)
            {
                // group
                y += 16;
                if (!measure) g.DrawLine(Pens.DarkGray, 32, y, panelTexts.Width - 33, y);
                Rectangle hdrect = new Rectangle((panelTexts.Width - 33) / 2 - 48, y - 8, 104, 16);
                // The box is filled before its border and caption are drawn, so it hides the part
                // of the rule that runs through it.
                if (!measure) g.FillRectangle(SystemBrushes.Window, hdrect);
                if (!measure) g.DrawRectangle(Pens.DarkGray, hdrect);
                StringFormat fmt0 = new StringFormat();
                fmt0.Alignment = StringAlignment.Center;
                fmt0.LineAlignment = StringAlignment.Center;
                if (!measure) g.DrawString(RalveLia.Properties.Resources.sliding1, Font, Brushes.Black, hdrect, fmt0);
                y += 8;
                for (int i = 0; i < groups.Length; i++)
                {
                    TestGroup g0 = groups[i];
                    TestGroup[] sub_groups = g0.GetGroups();
                    // group triades
                    y += 8;
                    float gr_y = y;
                    y += 8;
                    foreach (TestTriade t in g0.GetTriades(page))
                    {
                        if (!measure)
                        {
                            int x = dy + 24;
                            g.DrawString(t.TestField + ":", Font, t.Filtered ? Brushes.IndianRed : Brushes.Black, new Point(x, y + 2));
                            x += (int)g.MeasureString(t.TestField + ": ", Font).Width + 4;
                            Rectangle r = new Rectangle(x, y - 7 + 4, panelTexts.Width - 20 - x, 20);
                            g.DrawString(t.TestValue, Font, t.Filtered ? Brushes.IndianRed : Brushes.Black, r, fmt);
                            r = new Rectangle(x, y + 7 + 4, panelTexts.Width - 20 - x, 20);
                            g.DrawString(t.TestText, Font, t.Filtered ? Brushes.LightCoral : Brushes.Gray, r, fmt);
                        }
                        y += 2 * dy + 6;
                    }
                    if (!measure) g.DrawRectangle(Pens.LightGray, dy + 16, gr_y, panelTexts.Width - dy - 48, y - gr_y);
                    y += 16;

                    for (int k = 0; k < sub_groups.Length; k++)
                    {
                        TestGroup g1 = sub_groups[k];
                        TestTriade[] tt = g1.GetTriades(page);
                        if (tt.Length == 0)
                            continue;
                        float gr1_y = y;
                        y += 8;
                        // sub groups & group triades
                        foreach (TestTriade t in tt)
                        {
                            if (!measure)
                            {
                                int x = dy + 16;
                                g.DrawString(t.TestField + ":", Font, t.Filtered ? Brushes.IndianRed : Brushes.Black, new Point(x + 40, y + 2));
                                x += (int)g.MeasureString(t.TestField + ": ", Font).Width + 4;
                                Rectangle r = new Rectangle(x + 40, y - 7 + 4, panelTexts.Width - 20 - x, 20);
                                g.DrawString(t.TestValue, Font, t.Filtered ? Brushes.IndianRed : Brushes.Black, r, fmt);
                                r = new Rectangle(x + 40, y + 7 + 4, panelTexts.Width - 20 - x, 20);
                                g.DrawString(t.TestText, Font, t.Filtered ? Brushes.LightCoral : Brushes.Gray, r, fmt);
                            }
                            y += 2 * dy + 6;
                        }
                        if (!measure) g.DrawRectangle(Pens.LightGray, dy + 48, gr1_y, panelTexts.Width - dy - 80, y - gr1_y);
                        y += 8;
                    }
                }
                // Pulls y back so the outer frame closes nearer the last group box. The 5 pixels
                // added after the frame is sized keep the next element clear of it.
                y -= 7 + dy / 2;
            }
            // The frame height is y - page_y + 20. It is fixed before the NotPlaced lines are
            // added, so those lines fall below the frame.
            Rectangle outerrect = new Rectangle(16, page_y, panelTexts.Width - 33, y - page_y + 20);
            if (groups.Length > 0) y += 5;
            if (!measure) g.DrawRectangle(Pens.DarkGray, outerrect);

            // Page-number badge, 32 by 14 pixels, centred horizontally on the frame's top edge. It
            // is filled so the frame line does not show through. rpg moves down 1 pixel for the
            // text only after the box is drawn.
            int x0 = 16 + (panelTexts.Width - 32) / 2;
            Rectangle rpg = new Rectangle(x0 - 16, page_y - 7, 32, 14);
            if (!measure) g.FillRectangle(SystemBrushes.Window, rpg);
            if (!measure) g.DrawRectangle(Pens.DarkGray, rpg);
            StringFormat fmt2 = new StringFormat();
            fmt2.Alignment = StringAlignment.Center;
            fmt2.LineAlignment = StringAlignment.Center;
            rpg.Offset(0, 1);
            if (!measure) g.DrawString(page.ToString(), Font, Brushes.Black, rpg, fmt2);

            // NotPlaced belongs to the whole result and is not filtered by page, so its entries
            // are listed after every page frame. Each key takes a 16-pixel line, with its value in
            // parentheses.
            if (testResult.NotPlaced.Count > 0)
            {
                y += 26;
                if (!measure) g.DrawString(RalveLia.Properties.Resources.fixedText, Font, Brushes.Black, new Point(16, y));
                y += 4;
                foreach (string tf in testResult.NotPlaced.Keys)
                {
                    y += 16;
                    if (!measure) g.DrawString(tf + ":  (" + testResult.NotPlaced[tf] + ")", Font, Brushes.Black, new Point(16 + 16, y));
                }
            }
            return y + 20;
        }

        /// <summary>
        /// Lays out the whole extraction view and returns its height. dy is the height of a sample
        /// string with ascender and descender, and it serves as the row unit for every page. An
        /// optional line of deleted pages comes first, then each page in GetPages order.
        /// </summary>
        private int DrawPages(Graphics g, bool measure)
        {
            if (testResult == null) return 0;
            int dy = (int)g.MeasureString("gMy", Font).Height;
            int first_y = dy + 3;
            // Deleted pages are shown as two comma lists, GetDeletedPages(true) and then
            // GetDeletedPages(false), separated by ' / '. The indexes are 0-based, so 1 is added
            // for display. Example: if true gives 0 and 2 and false gives 4, the line reads
            // 'label: 1,3 / 5'.
            int[] del_pages = testResult.GetDeletedPages();
            if (del_pages.Length != 0)
            {
                string d = RalveLia.Properties.Resources.deleted + ": ";
                foreach (int p in testResult.GetDeletedPages(true))
                    d += (p + 1).ToString() + ",";
                if (d.EndsWith(","))
                {
                    d = d.TrimEnd(',');
                    d += " / ";
                }
                foreach (int p in testResult.GetDeletedPages(false))
                    d += (p + 1).ToString() + ",";
                // Drops the trailing comma, and also the ' / ' left behind when the second list is
                // empty. Example: 'label: 1,3 / ' becomes 'label: 1,3'.
                d = d.TrimEnd(new char[] { ',', ' ', '/' });
                if (!measure) g.DrawString(d, Font, Brushes.Black, 29, first_y);
                first_y += dy * 2;
            }
            foreach (int p in testResult.GetPages())
            {
                // DrawPage returns the y below its page, and 16 more pixels separate one page
                // frame from the next.
                first_y = DrawPage(g, p, first_y, dy, measure);
                first_y += 16;
            }
            return first_y + 1;
        }

        /// <summary>
        /// Lays out one merge of the split view. Each split is a light box, 16 pixels taller than
        /// one row, that lists its page numbers, and y advances by 16+2*dy per split. When alone is
        /// false, the splits are indented by 16 and framed together in a dark outer box with 18
        /// pixels after it.
        /// </summary>
        private int DrawMerge(Graphics g, TestMerge merge, bool alone, 
            int y, int dy, bool measure)
        {
            int top = y;

            int x = 16;
            if (alone == false)
            {
                y += 16;
                x += 16;
            }

            // splits
            TestSplit[] splits = merge.GetSplits();
            for (int i = 0; i < splits.Length; i++)
            {
                if(!measure)g.DrawRectangle(Pens.LightGray, new Rectangle(x, y, panelTexts.Width - x - 33, dy + 16));
                string text = RalveLia.Properties.Resources.pages + "   ";
                foreach (int page in splits[i].GetPages())
                {
                    // Split pages are 1-based, but IsBlank takes a 0-based index. Blank pages are
                    // shown in parentheses: pages 3, 4 and 5 with page 4 blank read '3,(4),5'.
                    if (testResult.IsBlank(page - 1))
                        text += "(" + page + "),";
                    else
                        text += page + ",";
                }
                text = text.TrimEnd(',');
                if (!measure) g.DrawString(text, Font, Brushes.Black, new Point(dy + x, y + 8));
                y += 16 + 2 * dy;
            }
            if (!alone)
            {
                if(!measure)g.DrawRectangle(Pens.DarkGray, new Rectangle(16, top, panelTexts.Width - 33, y - top + 2)); // outer
                y += 18;
            }
            return y;
        }

        /// <summary>
        /// Lays out the split view as one framed block per merge, in GetMerges order, and returns
        /// its height. It uses the same dy row unit as DrawPages, and DrawMerge is always called
        /// with alone set to false.
        /// </summary>
        private int DrawSplits(Graphics g, bool measure)
        {
            if (testResult == null) return 0;
            int dy = (int)g.MeasureString("gMy", Font).Height;
            int first_y = dy + 3;
            TestMerge[] merges = testResult.GetMerges();
            for (int i = 0; i < merges.Length; i++)
                first_y = DrawMerge(g, merges[i], false, first_y, dy, measure);
            return first_y + 1;
        }

        /// <summary>
        /// Runs the test on the current sample and rebuilds both views. The controls go into a busy
        /// state, and DoEvents lets the wheel image and the hidden panels repaint before the
        /// blocking work starts. The editor is saved before the test runs.
        /// </summary>
        private void buttonTest_Click(object sender, EventArgs e)
        {
            // Recorded before the run, so the all-layouts entry can be selected again once the run
            // ends.
            bool layout_all = comboBoxLayout.SelectedIndex == 0;
            Cursor = Cursors.WaitCursor;
            // Scrolls the host panel back to the top, so the new result is shown from its start.
            panel1.AutoScrollPosition = new Point(0, 0);
            buttonTest.Enabled = false;
            panelSplit.Visible = false;
            panelTexts.Visible = false;
            pictureBoxWheel.Visible = true;
            labelMatch.Visible = false;
            labelNoMatch.Visible = false;
            Application.DoEvents();
            parent.Save();
            string alpha_path = textBoxPdf.Text;
            string tmpPath = "";
            // A text box value with no directory separator means the in-memory sample from ShowTest.
            // It is written to the temp folder under that name and deleted after the test.
            if (!alpha_path.Contains(Path.DirectorySeparatorChar.ToString()))
            {
                // The temp file takes the text-box name plus .pdf. Any older file with that name
                // is deleted before the stream bytes are written.
                tmpPath = Path.GetTempPath() + textBoxPdf.Text + ".pdf";
                if (File.Exists(tmpPath))
                    File.Delete(tmpPath);
                File.WriteAllBytes(tmpPath, pdfStream.ToArray());
            }
            // pdfStream is dereferenced above when no directory separator is present, so the tmpPath
            // branch is reached only when a full path was typed. For a full path, fileData is
            // cleared so the file on disk is read.
            FileContent fileContent = new FileContent((pdfStream == null) ? tmpPath : textBoxPdf.Text, pdfStream);
            if (textBoxPdf.Text.Contains(Path.DirectorySeparatorChar.ToString()))
                fileContent.fileData = null;

            // An entry that starts with '<' stands for all layouts, so every other name in the
            // list is tested. Otherwise only the chosen layout is tested. The templates folder and
            // checkBoxSkip.Checked are passed in both cases.
            string layout = comboBoxLayout.Text;
            if(layout.StartsWith("<"))
            {
                List<string> names = new List<string>();
                foreach (object obj in comboBoxLayout.Items)
                {
                    string name = obj.ToString();
                    if (name.StartsWith("<"))
                        continue;
                    names.Add(name);
                }
                testResult = parent.Test(fileContent, templatesFolder, false, 
                    names.ToArray(), ParentForm, checkBoxSkip.Checked);
            }
            else
                testResult = parent.Test(fileContent, templatesFolder, false, new string[] {layout}, ParentForm, checkBoxSkip.Checked);
            // The temp copy is deleted as soon as parent.Test returns.
            if (tmpPath.Length > 0)
                File.Delete(tmpPath);

            // panel size
            tab1 = 0;
            // Measure pass: the draw methods run with measure set to true on the form's Graphics.
            // The heights they return become the new heights of the result panels, so the later
            // Paint handlers draw into panels tall enough for all the content.
            using (Graphics g = CreateGraphics())
            {
                foreach (int p in testResult.GetPages())
                {
                    TestPage p0 = testResult.GetPage(p);
                    foreach (TestTriade t in p0.GetTriades())
                    {
                        int w = (int)g.MeasureString(t.TestField, Font).Width;
                        if (w > tab1)
                            tab1 = w;
                        w = (int)g.MeasureString(t.TestText, Font).Width;
                        if (w > tab2)
                            tab2 = w;
                    }
                }
                int projected_height = DrawPages(g, true);
                panelTexts.Size = new Size(panelTexts.Size.Width, projected_height);
                projected_height = DrawSplits(g, true);
                panelSplit.Size = new Size(panelSplit.Size.Width, projected_height);
            }

            pictureBoxWheel.Visible = false;
            ShowPanel();
            // On a match, the label shows its designer text plus the layout named in the result.
            // Otherwise only the no-match label is shown.
            if(testResult.Match)
            {
                labelMatch.Visible = true;
                labelNoMatch.Visible = false;
                labelMatch.Text = matchText + ". Layout: \"" + testResult.Layout + "\"";
            }
            else
            {
                labelMatch.Visible = false;
                labelNoMatch.Visible = true;
            }
            if (layout_all) 
                comboBoxLayout.SelectedIndex = 0;
            buttonTest.Enabled = true;
            Cursor = Cursors.Default;
        }

        /// <summary>
        /// Switching options fires CheckedChanged on both radio buttons, so ShowPanel runs twice,
        /// and both calls produce the same state.
        /// </summary>
        private void radioButtonExtraction_CheckedChanged(object sender, EventArgs e)
        {
            ShowPanel();
        }

        private void radioButtonSplit_CheckedChanged(object sender, EventArgs e)
        {
            ShowPanel();
        }

        /// <summary>
        /// Draw pass. While testResult is null nothing is painted, which leaves the panel blank
        /// after Clear.
        /// </summary>
        private void panelTexts_Paint(object sender, PaintEventArgs e)
        {
            DrawPages(e.Graphics, false);
        }

        private void panelSplit_Paint(object sender, PaintEventArgs e)
        {
            DrawSplits(e.Graphics, false);
        }

        /// <summary>
        /// Hides the window without calling parent.CloseTest. A close from the title bar, handled
        /// in OnFormClosing, does call it.
        /// </summary>
        private void buttonClose_Click(object sender, EventArgs e)
        {
            Hide();
        }

        /// <summary>
        /// Any edit drops the old result. Reset is enabled only while the text differs from the
        /// name of the sample given to ShowTest.
        /// </summary>
        private void textBoxPdf_TextChanged(object sender, EventArgs e)
        {
            Clear();
            buttonReset.Enabled = Path.GetFileNameWithoutExtension(pdfPath) != textBoxPdf.Text;
        }

        /// <summary>
        /// Setting testResult to null makes both Paint handlers draw nothing, and Refresh repaints
        /// the panels at once. labelMatch is left as it is, so callers hide it themselves.
        /// </summary>
        private void Clear()
        {
            testResult = null;
            panelSplit.Refresh();
            panelTexts.Refresh();
            labelNoMatch.Visible = false;
        }

        /// <summary>
        /// Restores the name of the in-memory sample. The TextChanged handler then clears the
        /// result.
        /// </summary>
        private void buttonReset_Click(object sender, EventArgs e)
        {
            textBoxPdf.Text = Path.GetFileNameWithoutExtension(pdfPath);
            buttonReset.Enabled = false;
        }

        /// <summary>
        /// Opens the coverage dialog for the current sample. The PDF is resolved the same way as in
        /// buttonTest_Click. It is opened in a VintaEngine with the current template's Autorotate
        /// setting, from bytes when fileData is set and from the file path otherwise. After the
        /// modal dialog returns, the engine is closed and any temp copy is deleted.
        /// </summary>
        private void buttonCoverage_Click(object sender, EventArgs e)
        {
            Cursor = Cursors.WaitCursor;
            buttonCoverage.Enabled = false;
            string alpha_path = textBoxPdf.Text;
            string tmpPath = "";
            if (!alpha_path.Contains(Path.DirectorySeparatorChar.ToString()))
            {
                tmpPath = Path.GetTempPath() + textBoxPdf.Text + ".pdf";
                if (File.Exists(tmpPath))
                    File.Delete(tmpPath);
                File.WriteAllBytes(tmpPath, pdfStream.ToArray());
            }
            FileContent fileContent = new FileContent((pdfStream == null) ? tmpPath : textBoxPdf.Text, pdfStream);
            if (textBoxPdf.Text.Contains(Path.DirectorySeparatorChar.ToString()))
                fileContent.fileData = null;

            // Unlike a test run, this does not save the editor first. The coverage data comes from
            // parent.PrepareCoverage.
            VintaEngine dlg = new VintaEngine();
            if (fileContent.fileData != null)
                dlg.Open(fileContent.fileData, parent.GetCurrentTemplate().Autorotate);
            else
                dlg.Open(fileContent.fileName, parent.GetCurrentTemplate().Autorotate, 0, 1);
            using (RalveLia.Coverage frm = new RalveLia.Coverage(dlg, parent.PrepareCoverage()))
            {
                frm.ShowDialog();
            }
            dlg.Close();
            if (tmpPath.Length > 0)
                File.Delete(tmpPath);
            buttonCoverage.Enabled = true;
            Cursor = Cursors.Default;
        }
    }
}
