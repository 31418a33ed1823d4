/*
 * Shows each field of a layout as a colored label in a scrolling panel and lets the user place,
 * anchor and tune those fields. SetAreas builds one label per entry of Areas from the given
 * layout. Placed fields get Tag "1" and a faded color. Unplaced fields get Tag "0" and drag
 * handlers that raise LabelMoved, so the host can put them on the page. Per-field settings live in
 * the BrimelorFieldLayout that layout.GetArea returns for a label's text, and the editors write
 * into it for the selected label and raise SetDirty; allowEvent is cleared while code fills the
 * editors so their handlers skip those writes. ArrangeLabels re-stacks the labels after placement
 * and anchor changes: page anchors first, then each search anchor with its linked areas indented
 * beneath it, then the rest.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using System.Drawing.Imaging;

using PDFCompress;
using PDFmdxCore;
using PDFmdxHelper;
using RalveLia;
using Properties = RalveLia.Properties;

namespace PDFmdx
{
    public partial class AreasControl : UserControl
    {
        /// <summary>
        /// No labels exist after construction; SetAreas must run with a layout before any mouse or
        /// editor handler, because they all read the layout field.
        /// </summary>
        public AreasControl()
        {
            InitializeComponent();
        }

        /// <summary>
        /// Base colors per field kind; placed labels reuse the same RGB at alpha 128, unplaced ones
        /// show it fully opaque.
        /// </summary>
        Color colorGroup = Color.FromArgb(255, 160, 160);
        Color colorData = Color.FromArgb(96, 212, 128);
        Color colorNormal = Color.FromArgb(180, 210, 255);
        Color colorStamp = Color.FromArgb(212, 212, 80);
        Color colorMap = Color.FromArgb(180, 212, 180);

        // get the color of an area
        public Color GetColor(SlidingType sliding, bool stamp, bool map)
        {
            // Precedence is stamp, then Sliding, then Data, then map, then normal. For example, a
            // stamp field that is also Sliding returns colorStamp, and a map field with
            // SlidingType.Data returns colorData.
            if (stamp)
                return colorStamp;
            else if (sliding == SlidingType.Sliding)
                return colorGroup;
            else if (sliding == SlidingType.Data)
                return colorData;
            else if (map)
                return colorMap;
            else
                return colorNormal;
        }

        /// <summary>
        /// Callers fill this through Areas before calling SetAreas. Label text equals the field
        /// name, and that name is the key used everywhere to reach both the field and its layout
        /// record.
        /// </summary>
        List<BrimelorField> areas = new List<BrimelorField>();
        public List<BrimelorField> Areas { get { return areas; } }

        /// <summary>
        /// Carries no arguments, so the subscriber must act on the current selection. It is raised
        /// by RemoveSelected and by the Remove menu item.
        /// </summary>
        public delegate void RemoveAreaDelegate();
        public event RemoveAreaDelegate RemoveArea = null;

        // find an area by name
        private BrimelorField GetArea(string name)
        {
            // Linear search by exact name; with duplicate names the first entry wins, and an
            // unknown name gives null.
            foreach (BrimelorField f in areas)
                if (f.Name == name)
                    return f;

            return null;
        }

        // find a control by point
        private BrimelorLabel GetControl(Point p)
        {
            // The point must be in panel1 client coordinates, because it is compared with label
            // Location and Size rather than with screen rectangles.
            foreach (BrimelorLabel l in panel1.Controls)
            {
                Rectangle rect = new Rectangle(l.Location, l.Size);
                if (rect.Contains(p))
                {
                    return l;
                }
            }
            return null;
        }

        /// <summary>
        /// Assigned only by SetAreas; every handler dereferences it without a null check.
        /// </summary>
        BrimelorLayout layout = null;

        /// <summary>
        /// Subscribers are told that a layout value changed, so the document can be marked as
        /// modified.
        /// </summary>
        public delegate void SetDirtyDelegate();
        public event SetDirtyDelegate SetDirty = null;

        // set areas
        public BrimelorFieldLayout[] SetAreas( BrimelorLayout layout )
        {
            // Collects the layout records of fields that already have a page and a non-empty
            // rectangle; these are returned to the caller.
            List<BrimelorFieldLayout> found = new List<BrimelorFieldLayout>();

            this.layout = layout;
            // Existing labels are copied out first, so they can be disposed after Clear without
            // changing the collection being enumerated.
            List<Control> ctrls = new List<Control>();

            // remove existing controls
            foreach (Control ctl in panel1.Controls)
                ctrls.Add(ctl);

            panel1.Controls.Clear();

            foreach (Control ctl in ctrls)
                ctl.Dispose();

            // create controls
            int top = 0;
            // Labels are stacked 24 pixels apart in the order of the areas list; ArrangeLabels
            // later reorders them by anchor role.
            foreach( BrimelorField f in areas )
            {
                // skip page areas
                if (f.Type == BrimelorFieldType.OutputPageDate || f.Type == BrimelorFieldType.OutputPageNumber)
                    continue;

                // Every remaining field is expected to have a layout record, since p is used
                // without a null check.
                BrimelorFieldLayout p = layout.GetArea(f.Name);

                BrimelorLabel l = new BrimelorLabel();
                l.Location = new Point(4, top);
                l.Text = f.Name;
                // A field counts as placed only with a page above zero and a rectangle of positive
                // width and height. For example, page 2 with a 0×15 rectangle is still unplaced
                // and gets drag handlers.
                if (p.Page > 0 && p.Rect.Width > 0 && p.Rect.Height > 0)
                {
                    // Placed labels are not given the drag handlers, so they cannot be dropped on
                    // the page a second time.
                    l.Tag = "1";
                    if (f.StampType)
                        l.BackColor = Color.FromArgb(128, colorStamp);
                    else if (f.MapType)
                        l.BackColor = Color.FromArgb(128, colorMap);
                    else
                    {
                        // These are three independent checks; a Sliding value other than None,
                        // Sliding or Data leaves the label's default BackColor.
                        if (f.Sliding == SlidingType.None)
                            l.BackColor = Color.FromArgb(128, colorNormal);
                        if (f.Sliding == SlidingType.Sliding)
                            l.BackColor = Color.FromArgb(128, colorGroup);
                        if (f.Sliding == SlidingType.Data)
                            l.BackColor = Color.FromArgb(128, colorData);
                    }
                    l.ForeColor = Color.DimGray;
                    
                    // Only placed fields are reported back to the caller.
                    found.Add(p);
                }
                else
                {
                    if (f.StampType)
                        l.BackColor = colorStamp;
                    else if (f.MapType)
                        l.BackColor = colorMap;
                    else
                    {
                        if (f.Sliding == SlidingType.None)
                            l.BackColor = colorNormal;
                        if (f.Sliding == SlidingType.Sliding)
                            l.BackColor = colorGroup;
                        if (f.Sliding == SlidingType.Data)
                            l.BackColor = colorData;
                    }
                    // Unplaced labels carry the drag-to-page handlers. The Tag "0" marks them for
                    // l_MouseDown, which starts a drag with them.
                    l.MouseMove += new MouseEventHandler(l_MouseMove);
                    l.MouseUp += new MouseEventHandler(l_MouseUp);
                    l.Cursor = Cursors.Hand;
                    l.Tag = "0";
                }
                // The width leaves room for a vertical scrollbar plus an 8 pixel margin; the 20
                // pixel height sits on the 24 pixel pitch used in every layout pass.
                l.Size = new Size(panel1.ClientRectangle.Size.Width - SystemInformation.VerticalScrollBarWidth - 8, 20);
                l.Anchor = (AnchorStyles)((int)(AnchorStyles.Top | AnchorStyles.Left | AnchorStyles.Right));
                // Every label, placed or not, gets MouseDown, because selection and the context
                // menu work for both kinds.
                l.MouseDown += new MouseEventHandler(l_MouseDown);

                top += 24;

                panel1.Controls.Add(l);

                // The tooltip starts with the field name, and a line is added for each role the
                // field has.
                string text = f.Name;
                if (f.Sliding == SlidingType.Sliding)
                    text += "\n" + Properties.Resources.sliding;
                if (f.Sliding == SlidingType.Data)
                    text += "\n" + Properties.Resources.data;

                // Only one icon is shown, chosen in the order page anchor, search anchor, then
                // linked to an anchor.
                if (p.PageAnchor)
                {
                    l.Image = Properties.Resources.anchor_page;
                    text += "\n" + Properties.Resources.pageAnchor;
                }
                else if (p.SearchAnchor)
                {
                    text += "\n" + Properties.Resources.fieldAnchor;
                    l.Image = Properties.Resources.anchor;
                }
                else if (p.Anchor.Length > 0)
                {
                    l.Image = Properties.Resources.anchor10;
                    text += "\n" + Properties.Resources.anchored;
                }

                toolTip1.SetToolTip(l, text);
            }

            // Passing false re-stacks the labels without raising SetDirty, because rebuilding the
            // list is not an edit.
            ArrangeLabels(false);

            return found.ToArray();
        }

        // enable controls
        private void EnableControls()
        {
            // Loads the editors from the selected area's layout record while allowEvent is false,
            // so the change handlers triggered by these assignments do not write the values back.
            allowEvent = false;
            
            BrimelorField a = GetSelectedArea();
            // Checkbox fields and an empty selection take the last branch, which disables all
            // anchor editing.
            if (a != null && a.Type != BrimelorFieldType.InputCheckbox)
            {
                // possible becomes false when some field already holds the page anchor. The scan
                // is skipped when the selected field is that anchor itself, so it can still
                // uncheck the box.
                bool possible = true;

                BrimelorFieldLayout l = layout.GetArea(a.Name);
                // enable page anchor, only if no other anchors have been set
                if (l.PageAnchor == false)
                {
                    foreach (BrimelorField f in Areas)
                    {
                        BrimelorFieldLayout p = layout.GetArea(f.Name);
                        if (p.PageAnchor == true)
                        {
                            possible = false;
                            break;
                        }
                    }
                }
                checkBoxPage.Enabled = possible;
                checkBoxSearch.Enabled = true;
                // An area that is already linked to an anchor cannot become an anchor itself.
                // The page anchor box also keeps the one-page-anchor rule computed above.
                checkBoxSearch.Enabled = l.Anchor.Length == 0;
                // Example: an area with Anchor "Total" gets both boxes disabled. An unlinked area,
                // while another field is the page anchor, gets only the search box enabled.
                checkBoxPage.Enabled = possible && checkBoxSearch.Enabled;

                // Only anchors carry search settings, so only they load text, wildcard, zoom,
                // tolerance and instance values.
                if (l.PageAnchor == true || l.SearchAnchor == true)
                {
                    panelText.Enabled = true;
                    panelPages.Enabled = l.SearchAnchor;
                    checkBoxWild.Enabled = true;
                    checkBoxZoom.Enabled = true;
                    checkBoxToler.Enabled = true;
                    
                    textBoxText.Text = l.AnchorText;
                    checkBoxWild.Checked = l.AnchorWild;
                    checkBoxZoom.Checked = l.AnchorZoom;
                    checkBoxToler.Checked = l.AnchorToler;
                    // Stored values must lie inside the spinner ranges set in the designer (scale
                    // -20 to 20, distance 0 to 10, instance 1 to 10), because assigning outside
                    // Minimum and Maximum makes NumericUpDown throw.
                    numericUpDownScale.Value = l.AnchorPerc;
                    numericUpDownToler.Value = l.AnchorDistance;
                    
                    // An AnchorInst of 0 means no instance is chosen. The spinner is then parked
                    // at its minimum of 1 and disabled.
                    if (l.AnchorInst == 0)
                    {
                        numericUpDownInst.Enabled = false;
                        numericUpDownInst.Value = 1;
                        checkBoxInst.Checked = false;
                    }
                    else
                    {
                        numericUpDownInst.Enabled = true;
                        numericUpDownInst.Value = l.AnchorInst;
                        checkBoxInst.Checked = true;
                    }
                    
                    checkBoxPage.Checked = l.PageAnchor;
                    checkBoxSearch.Checked = l.SearchAnchor;
                    textBoxDefault.Text = l.Value;

                    // An empty page range on a search anchor is replaced by "1-$" and written into
                    // the layout record, so the record itself changes here. Page anchors show no
                    // range.
                    if (l.SearchAnchor)
                    {
                        if (l.Pages.Length == 0)
                            l.Pages = "1-$";
                        textBoxPages.Text = l.Pages;
                    }
                    else
                    {
                        textBoxPages.Text = "";
                    }
                }
                else
                {
                    // A non-anchor area is cleared and disabled here, but panelValue is left as
                    // l_MouseDown set it.
                    panelText.Enabled = false;
                    panelPages.Enabled = false;
                    checkBoxWild.Enabled = false;
                    checkBoxZoom.Enabled = false;
                    checkBoxToler.Enabled = false;
                    textBoxText.Text = "";
                    textBoxDefault.Text = "";
                    textBoxPages.Text = "";
                    checkBoxWild.Checked = false;
                    checkBoxZoom.Checked = false;
                    checkBoxToler.Checked = false;
                    checkBoxPage.Checked = false;
                    checkBoxSearch.Checked = false;
                    numericUpDownInst.Value = 1;
                }

                allowEvent = true;
            }
            else
            {
                // No usable selection: every anchor editor is reset and disabled, including both
                // anchor boxes.
                panelText.Enabled = false;
                panelPages.Enabled = false;
                checkBoxWild.Enabled = false;
                checkBoxZoom.Enabled = false;
                checkBoxToler.Enabled = false;
                checkBoxWild.Checked = false;
                checkBoxZoom.Checked = false;
                checkBoxToler.Checked = false;
                textBoxText.Text = "";
                checkBoxPage.Checked = false;
                checkBoxSearch.Checked = false;
                checkBoxPage.Enabled = false;
                checkBoxSearch.Enabled = false;
                numericUpDownInst.Value = 1;
                checkBoxInst.Checked = false;
                numericUpDownInst.Enabled = false;
                allowEvent = true;
            }
        }

        /// <summary>
        /// Resets like the no-selection branch of EnableControls and also disables the default
        /// value editors. allowEvent is not cleared here, so change handlers run for each reset
        /// value.
        /// </summary>
        public void ClearContent()
        {
            panelText.Enabled = false;
            panelPages.Enabled = false;
            panelValue.Enabled = false;
            checkBoxWild.Enabled = false;
            checkBoxWild.Checked = false;
            checkBoxZoom.Enabled = false;
            checkBoxZoom.Checked = false;
            checkBoxToler.Enabled = false;
            checkBoxToler.Checked = false;
            textBoxText.Text = "";
            textBoxDefault.Text = "";
            textBoxPages.Text = "";
            checkBoxPage.Checked = false;
            checkBoxSearch.Checked = false;
            checkBoxPage.Enabled = false;
            checkBoxSearch.Enabled = false;
            labelDefault.Enabled = false;
            textBoxDefault.Enabled = false;
            numericUpDownInst.Value = 1;
            checkBoxInst.Checked = false;
            numericUpDownInst.Enabled = false;
        }

        // get the current area
        public string CurrentArea
        {
            // currentLabel is set only when an unplaced label is clicked while LabelMoved has a
            // subscriber, so this returns "" in every other case.
            get
            {
                if (currentLabel == null)
                    return "";
                return currentLabel.Text;
            }
        }

        /// <summary>
        /// Ends a drag to the page that the host did not accept. ArrangeLabels puts the label back
        /// into its slot and raises SetDirty.
        /// </summary>
        void l_MouseUp(object sender, MouseEventArgs e)
        {
            if (currentLabel != null)
            {
                ArrangeLabels(true);
                currentLabel = null;
            }
        }

        /// <summary>
        /// currentLabel is the unplaced label being dragged. currentPoint is the last cursor
        /// position used for drag deltas; it is in screen coordinates, except after
        /// panel1_MouseMove stores client coordinates.
        /// </summary>
        BrimelorLabel currentLabel = null;
        Point currentPoint = Point.Empty;

        /// <summary>
        /// The host receives a screen point and the area name, and returns true when it placed the
        /// area; the Add menu item passes Point.Empty instead of a drop point.
        /// </summary>
        public delegate bool LabelMovedDelegate(Point currentPoint, string area);
        public event LabelMovedDelegate LabelMoved = null;

        /// <summary>
        /// The label follows the cursor by the screen delta since the last event. For example,
        /// currentPoint (100,200) with the cursor now at (110,195) moves the label 10 right and 5
        /// up.
        /// </summary>
        void l_MouseMove(object sender, MouseEventArgs e)
        {
            if (e.Button == MouseButtons.Left)
            {
                if (LabelMoved != null && currentLabel != null)
                {
                    currentLabel.Location = new System.Drawing.Point(
                        currentLabel.Location.X + Cursor.Position.X - currentPoint.X,
                        currentLabel.Location.Y + Cursor.Position.Y - currentPoint.Y
                        );
                    currentPoint = Cursor.Position;

                    if (LabelMoved != null)
                    {
                        BrimelorLabel l = currentLabel;

                        // The host is asked on every move; as soon as it returns true, the label
                        // switches to the placed state.
                        if (LabelMoved(currentPoint, currentLabel.Text))
                        {
                            // The label is taken from the copy made before the callback, so the
                            // conversion applies to the dragged label even if currentLabel changed
                            // during LabelMoved.
                            currentLabel = l;

                            currentLabel.MouseMove -= new MouseEventHandler(l_MouseMove);
                            currentLabel.MouseUp -= new MouseEventHandler(l_MouseUp);
                            // FromArgb with alpha 128 keeps the RGB, which gives the same faded
                            // look SetAreas uses for placed fields.
                            currentLabel.BackColor = Color.FromArgb(128, currentLabel.BackColor);
                            currentLabel.ForeColor = Color.DimGray;
                            currentLabel.Cursor = Cursors.Default;
                            currentLabel.Tag = "1";

                            // Clearing currentLabel ends the drag, so later move events on this
                            // label do nothing. ArrangeLabels then moves it back into the stack
                            // and raises SetDirty.
                            currentLabel = null;

                            ArrangeLabels(true);
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Raised with the clicked area's name, or with "" to clear the host's selection.
        /// </summary>
        public delegate void SelectAreaDelegate(string name);
        public event SelectAreaDelegate SelectArea = null;

        // mouse down on a label
        void l_MouseDown(object sender, MouseEventArgs e)
        {
            // The screen position is recorded for the delta arithmetic in l_MouseMove and
            // lb_MouseMove.
            currentPoint = Cursor.Position;

            BrimelorLabel l = sender as BrimelorLabel;
            BrimelorFieldLayout p = layout.GetArea((sender as BrimelorLabel).Text);
            BrimelorField f = GetArea((sender as BrimelorLabel).Text);

            if (e.Button == MouseButtons.Left)
            {
                // Labels built by this control always carry "1" or "0", so every click reaches
                // this block.
                if (l.Tag.ToString() == "1" || l.Tag.ToString() == "0")
                {
                    if (SelectArea != null)
                        SelectArea((sender as BrimelorLabel).Text);

                    // Only labels that are not anchors can be dragged vertically onto a search
                    // anchor to link them. lb_MouseUp removes these handlers again when the button
                    // is released.
                    if (p.PageAnchor == false && p.SearchAnchor == false)
                    {
                        l.MouseMove += new MouseEventHandler(lb_MouseMove);
                        l.MouseUp += new MouseEventHandler(lb_MouseUp);
                        l.BringToFront();
                    }

                    // Events are suppressed for the page range and the default value, so the
                    // selected area's stored values are not overwritten.
                    allowEvent = false;
                    textBoxPages.Text = p.Pages;
                    textBoxDefault.Text = "";
                    allowEvent = true;
                    panelValue.Enabled = false;
                    // Exactly the clicked label becomes Selected, and only labels whose state
                    // changed are repainted.
                    foreach (BrimelorLabel ctl in panel1.Controls)
                    {
                        bool oldv = ctl.Selected;
                        ctl.Selected = (ctl == l);
                        if (oldv != ctl.Selected)
                            ctl.Invalidate();
                    }
                    EnableControls();
                }

                // For an unplaced label with a LabelMoved subscriber this starts a drag to the
                // page, clears the host selection, and shows the field's default value. The value
                // editor is enabled unless the field is a stamp.
                if (LabelMoved != null && l.Tag.ToString() == "0")
                {
                    if (currentLabel != null)
                        currentLabel.Selected = false;
                    SelectArea("");
                    currentLabel = (sender as BrimelorLabel);
                    currentLabel.Selected = true;
                    panelValue.Enabled = !f.StampType;
                    allowEvent = false;
                    textBoxPages.Text = "";
                    textBoxDefault.Text = p.Value;
                    allowEvent = true;
                }
            }

            // A right-click selects the label and then works out which menu items fit its state.
            if (e.Button == MouseButtons.Right)
            {
                if (l.Tag.ToString() == "1" || l.Tag.ToString() == "0")
                {
                    if (SelectArea != null)
                    {
                        SelectArea((sender as BrimelorLabel).Text);
                        l.Selected = true;
                    }
                }

                // Placed areas offer Remove, unplaced ones offer Add.
                if (p.Page > 0)
                {
                    removeAreaToolStripMenuItem.Visible = true;
                    addAreaToolStripMenuItem.Visible = false;
                }
                else
                {
                    removeAreaToolStripMenuItem.Visible = false;
                    addAreaToolStripMenuItem.Visible = true;
                }

                if (p.PageAnchor)
                {
                    setAsPageAnchorToolStripMenuItem.Visible = false;
                    setAsSearchAnchorToolStripMenuItem.Visible = true;
                    resetPageAnchorToolStripMenuItem.Visible = true;
                    resetSearchAnchorToolStripMenuItem.Visible = false;
                    anchorToToolStripMenuItem.Visible = false;
                }
                else
                {
                    // "Set as page anchor" is hidden while any label already holds the page
                    // anchor, which keeps the page anchor to one field through the menu.
                    bool hidepage = false;
                    foreach (BrimelorLabel lb in panel1.Controls)
                    {
                        BrimelorFieldLayout q = layout.GetArea(lb.Text);
                        if (q.PageAnchor == true)
                        {
                            hidepage = true;
                            break;
                        }
                    }
                    setAsPageAnchorToolStripMenuItem.Visible = !hidepage;
                }
                if (p.SearchAnchor)
                {
                    setAsSearchAnchorToolStripMenuItem.Visible = false;
                    resetPageAnchorToolStripMenuItem.Visible = false;
                    resetSearchAnchorToolStripMenuItem.Visible = true;
                    anchorToToolStripMenuItem.Visible = false;
                }
                // For a plain area, each search anchor other than its current one is offered as an
                // item in the form anchorTo "Name". anchorToToolStripMenuItem_DropDownItemClicked
                // reads the name back from between the quotes. A clear item is added when the area
                // is already linked.
                if (p.PageAnchor == false && p.SearchAnchor == false)
                {
                    setAsSearchAnchorToolStripMenuItem.Visible = true;
                    resetPageAnchorToolStripMenuItem.Visible = false;
                    resetSearchAnchorToolStripMenuItem.Visible = false;
                    anchorToToolStripMenuItem.Visible = true;

                    anchorToToolStripMenuItem.DropDownItems.Clear();
                    foreach (BrimelorLabel lb in panel1.Controls)
                    {
                        BrimelorFieldLayout q = layout.GetArea(lb.Text);
                        if (q.SearchAnchor == true)
                        {
                            // not the current anchor
                            if (q.Name != p.Anchor)
                                anchorToToolStripMenuItem.DropDownItems.Add(Properties.Resources.anchorTo + " \"" + lb.Text + "\"");
                        }
                    }
                    anchorToToolStripMenuItem.Visible = (anchorToToolStripMenuItem.DropDownItems.Count > 0);
                    if (p.Anchor.Length > 0)
                    {
                        anchorToToolStripMenuItem.Visible = true;
                        if (anchorToToolStripMenuItem.DropDownItems.Count > 0)
                            anchorToToolStripMenuItem.DropDownItems.Add("-");
                        anchorToToolStripMenuItem.DropDownItems.Add(Properties.Resources.anchorClear);
                    }
                }

                // Stores the area name for addAreaToolStripMenuItem_Click, which cannot rely on
                // the selection.
                contextMenuStripArea.Tag = l.Text;

                // Stamps cannot become anchors of either kind.
                if (f.StampType)
                {
                    setAsPageAnchorToolStripMenuItem.Visible = false;
                    setAsSearchAnchorToolStripMenuItem.Visible = false;
                }

                // The separator before the anchor items is hidden for stamps.
                toolStripMenuItem1.Visible = f.StampType == false; // sep

                // An area linked to an anchor cannot become an anchor itself, which matches the
                // rule in EnableControls.
                if (p.Anchor.Length > 0)
                {
                    setAsPageAnchorToolStripMenuItem.Enabled = false;
                    setAsSearchAnchorToolStripMenuItem.Enabled = false;
                }

                contextMenuStripArea.Show(Cursor.Position);
            }
        }

        // get anchor under cursor
        string GetAnchor( BrimelorLabel l )
        {
            // Hit-tests in screen coordinates and returns the name of the search anchor under the
            // cursor, or "" when there is none. The dragged label is never a search anchor,
            // because only non-anchor labels get the link-drag handlers, so it cannot match
            // itself.
            BrimelorFieldLayout p = layout.GetArea(l.Text);

            // do a hit test
            foreach (BrimelorLabel lb in panel1.Controls)
            {
                Rectangle rect = lb.RectangleToScreen(lb.ClientRectangle);
                if (rect.Contains(Cursor.Position))
                {
                    BrimelorFieldLayout q = layout.GetArea(lb.Text);
                    if (q.SearchAnchor == true)
                        return lb.Text;
                }
            }

            return "";
        }

        /// <summary>
        /// Ends a link drag, using the icon that lb_MouseMove left on the label. With no icon the
        /// link is removed; with an icon, a release over a search anchor links to it. Example: a
        /// label linked to "A" and dropped on "A" has lost its icon, so it is unlinked; dropped on
        /// "B" it becomes linked to "B"; released elsewhere with the icon, its link stays
        /// unchanged.
        /// </summary>
        void lb_MouseUp(object sender, MouseEventArgs e)
        {
            BrimelorLabel l = sender as BrimelorLabel;

            l.MouseMove -= new MouseEventHandler(lb_MouseMove);
            l.MouseUp -= new MouseEventHandler(lb_MouseUp);

            string anchor = GetAnchor(sender as BrimelorLabel);

            BrimelorFieldLayout p = layout.GetArea(l.Text);

            // update anchor link
            if (l.Image == null)
            {
                p.Anchor = "";
                toolTip1.SetToolTip(l, l.Text);
            }
            else
            {
                if (anchor.Length > 0)
                {
                    p.Anchor = anchor;
                    toolTip1.SetToolTip(l, l.Text + "\n" + Properties.Resources.anchored);
                }
            }

            ArrangeLabels(true);
        }

        /// <summary>
        /// Orders labels by their bottom edge, so a label's current vertical position, including
        /// after a drag, decides its place within its group.
        /// </summary>
        public class LabelsComparer : IComparer<BrimelorLabel>
        {
            public int Compare(BrimelorLabel x, BrimelorLabel y)
            {
                return x.Bottom - y.Bottom;
            }
        }

        // arrange the labels
        void ArrangeLabels( bool dirty)
        {
            // Scrolling is reset to zero so that locations are set in unscrolled coordinates.
            // AutoScrollPosition reads back as negative and is set with positive values, so 48
            // pixels down reads -48 and is restored with (0, 48).
            int offset = panel1.AutoScrollPosition.Y;
            panel1.AutoScrollPosition = new Point(0, 0);
            List<BrimelorLabel> l1 = new List<BrimelorLabel>();

            foreach (BrimelorLabel l in panel1.Controls)
            {
                // Widths are recomputed on each pass, so the labels follow changes in the panel's
                // size.
                l.Size = new Size(panel1.Width - SystemInformation.VerticalScrollBarWidth - 8, l.Size.Height);
                l1.Add(l);
            }

            l1.Sort(new LabelsComparer());

            int top = 0;

            List<BrimelorLabel> done = new List<BrimelorLabel>();

            // page anchors get to the top
            foreach (BrimelorLabel l in l1)
            {
                BrimelorFieldLayout p = layout.GetArea(l.Text);
                if (p.PageAnchor)
                {
                    l.Location = new Point(4, top);
                    top += 24;
                    done.Add(l);
                }
            }

            // search anchors come next
            foreach (BrimelorLabel l in l1)
            {
                BrimelorFieldLayout p = layout.GetArea(l.Text);
                if (p.SearchAnchor)
                {
                    l.Location = new Point(4, top);
                    top += 24;
                    done.Add(l);
                    // append linked areas
                    foreach (BrimelorLabel lb in l1)
                    {
                        int w = panel1.ClientRectangle.Width - SystemInformation.VerticalScrollBarWidth - 8;
                        BrimelorFieldLayout q = layout.GetArea(lb.Text);
                        if (q.Anchor == l.Text)
                        {
                            lb.Location = new Point(4+8, top);
                            lb.Size = new Size(l.Size.Width - 8, l.Size.Height);
                            top += 24;
                            done.Add(lb);
                        }
                    }
                }
            }

            // Removing the labels already placed keeps every label in exactly one slot.
            foreach (BrimelorLabel l in done)
                l1.Remove(l);

            // the rest last
            foreach (BrimelorLabel l in l1)
            {
                l.Location = new Point(4, top);
                top += 24;
            }

            panel1.AutoScrollPosition = new Point(0, -offset);

            if (dirty)
                SetDirty();
        }

        /// <summary>
        /// Moves the label vertically only. It shows the link icon over a different search anchor
        /// and removes it over the label's current anchor; moving off an anchor keeps the last
        /// icon, which lb_MouseUp then reads.
        /// </summary>
        void lb_MouseMove(object sender, MouseEventArgs e)
        {
            Point p = Cursor.Position;

            if (e.Button == MouseButtons.Left)
            {
                BrimelorLabel l = sender as BrimelorLabel;
                BrimelorFieldLayout q = layout.GetArea(l.Text);

                l.Location = new Point(l.Location.X, l.Location.Y + p.Y - currentPoint.Y);
                currentPoint = p;

                string anchor = GetAnchor(l);

                if (anchor.Length > 0)
                {
                    if (q.Anchor == anchor)
                        l.Image = null;
                    else
                        l.Image = Properties.Resources.anchor10;
                }
            }
        }

        /// <summary>
        /// Selects the label with the given name, deselects the rest, and scrolls the selected
        /// label into view. Example: a label at Top -30 with the panel scrolled 100 pixels down
        /// sets the scroll to 70; a label running past the bottom scrolls down by the overhang.
        /// </summary>
        public void SelectAnnotation(string name)
        {
            foreach (BrimelorLabel l in panel1.Controls)
            {
                l.Selected = l.Text == name;
                if ( l.Text == name )
                {
                    if (l.Top < 0)
                        panel1.AutoScrollPosition = new Point(0, -panel1.AutoScrollPosition.Y + l.Top);
                    else if (l.Top + l.Height > panel1.ClientRectangle.Height)
                        panel1.AutoScrollPosition = new Point(0, -panel1.AutoScrollPosition.Y + l.Top + l.Height - panel1.ClientRectangle.Height );
                }
            }
            EnableControls();
        }

        /// <summary>
        /// Takes a screen point. The reset menu items pass the context menu's own screen origin,
        /// which is where the menu opened over the clicked label.
        /// </summary>
        public BrimelorField GetSelectedArea( Point p )
        {
            foreach (BrimelorLabel l in panel1.Controls)
            {
                Rectangle rect = l.RectangleToScreen(l.ClientRectangle);
                if (rect.Contains(p))
                {
                    return GetArea(l.Text);
                }
            }
            return null;
        }

        /// <summary>
        /// Returns the first label flagged Selected, or null when none is selected.
        /// </summary>
        public BrimelorField GetSelectedArea()
        {
            foreach (BrimelorLabel l in panel1.Controls)
            {
                if (l.Selected)
                    return GetArea(l.Text);
            }

            return null;
        }

        /// <summary>
        /// Public, so the host can also suppress the editor handlers while it changes these
        /// controls.
        /// </summary>
        public bool allowEvent = true;

        /// <summary>
        /// Returns true only when an area is selected; the RemoveArea subscriber does the actual
        /// removal.
        /// </summary>
        public bool RemoveSelected()
        {
            BrimelorField field = GetSelectedArea();
            if (field == null)
                return false;
            if (RemoveArea != null)
                RemoveArea();
            return true;
        }

        /// <summary>
        /// Turns a placed label back into an unplaced one: opaque color, drag handlers, Tag "0",
        /// and the control's own text color. The layout record gets page 0 and an empty rectangle,
        /// so SetAreas would also treat it as unplaced.
        /// </summary>
        public void RestoreArea(string name)
        {
            foreach (BrimelorLabel l in panel1.Controls)
            {
                if (l.Text == name)
                {
                    BrimelorField f = GetArea(name);
                    if (f.StampType)
                        l.BackColor = colorStamp;
                    else if (f.MapType)
                        l.BackColor = colorMap;
                    else
                    {
                        if (f.Sliding == SlidingType.None)
                            l.BackColor = colorNormal;
                        if (f.Sliding == SlidingType.Sliding)
                            l.BackColor = colorGroup;
                        if (f.Sliding == SlidingType.Data)
                            l.BackColor = colorData;
                    }
                    l.MouseMove += new MouseEventHandler(l_MouseMove);
                    l.MouseUp += new MouseEventHandler(l_MouseUp);
                    l.Cursor = Cursors.Hand;
                    l.Tag = "0";
                    l.Selected = false;
                    l.ForeColor = ForeColor;
                    BrimelorFieldLayout p = layout.GetArea(name);
                    p.Page = 0;
                    p.Rect = RectangleF.Empty;
                }
            }
            EnableControls();
        }

        /// <summary>
        /// Page and search anchor exclude each other. checkBoxSearch is unchecked while allowEvent
        /// is false, so its own handler does not unlink the areas attached to this field.
        /// EnableInst runs on every change, including changes made by EnableControls.
        /// </summary>
        private void checkBoxPage_CheckedChanged(object sender, EventArgs e)
        {
            if (allowEvent)
            {
                BrimelorField a = GetSelectedArea();
                if (a != null)
                {
                    allowEvent = false;
                    BrimelorFieldLayout l = layout.GetArea(a.Name);

                    if (checkBoxPage.Checked == true)
                    {
                        l.PageAnchor = true;
                        l.SearchAnchor = false;
                        checkBoxSearch.Checked = false;
                    }
                    else
                    {
                        l.PageAnchor = false;
                    }

                    if (SetDirty != null)
                        SetDirty();

                    // UpdateLabel refreshes the icon and tooltip. EnableControls reloads the
                    // editors and sets allowEvent back to true itself, before the stack is
                    // rearranged.
                    UpdateLabel(a.Name);

                    EnableControls();
                    allowEvent = true;

                    ArrangeLabels(true);
                }
            }
            EnableInst();
        }

        // enable inst
        private void EnableInst()
        {
            // Instance settings apply only while the selected area is checked as an anchor.
            panelInst.Enabled = checkBoxPage.Checked || checkBoxSearch.Checked;
        }

        // update a label
        private void UpdateLabel(string text)
        {
            // Updates the first label with this text only.
            foreach (BrimelorLabel l in panel1.Controls)
            {
                if (l.Text == text)
                {
                    BrimelorFieldLayout p = layout.GetArea(text);
                    string r = text;
                    if (p.PageAnchor == true)
                    {
                        l.Image = Properties.Resources.anchor_page;
                        r += "\n" + Properties.Resources.pageAnchor;
                    }
                    else if (p.SearchAnchor == true)
                    {
                        l.Image = Properties.Resources.anchor;
                        r += "\n" + Properties.Resources.fieldAnchor;
                    }
                    else if (p.Anchor.Length > 0)
                    {
                        l.Image = Properties.Resources.anchor10;
                        r += "\n" + Properties.Resources.anchored;
                    }
                    else
                    {
                        l.Image = null;
                    }
                    toolTip1.SetToolTip(l, r);
                    l.Refresh();
                    break;
                }
            }
        }

        /// <summary>
        /// Besides the flags, turning the search anchor off clears Anchor on every area linked to
        /// it, so no area points to a name that is no longer an anchor.
        /// </summary>
        private void checkBoxSearch_CheckedChanged(object sender, EventArgs e)
        {
            if (allowEvent)
            if (allowEvent)
            {
                BrimelorField a = GetSelectedArea();
                if (a != null)
                {
                    allowEvent = false;
                    BrimelorFieldLayout l = layout.GetArea(a.Name);

                    if (checkBoxSearch.Checked == true)
                    {
                        l.PageAnchor = false;
                        l.SearchAnchor = true;
                        checkBoxPage.Checked = false;
                    }
                    else
                    {
                        l.SearchAnchor = false;
                    }

                    if (SetDirty != null)
                        SetDirty();

                    UpdateLabel(a.Name);

                    if (checkBoxSearch.Checked == false)
                    {
                        foreach (BrimelorLabel lb in panel1.Controls)
                        {
                            BrimelorFieldLayout q = layout.GetArea(lb.Text);
                            if (q.Anchor == a.Name)
                            {
                                q.Anchor = "";
                                UpdateLabel(q.Name);
                            }
                        }
                    }

                    EnableControls();
                    allowEvent = true;

                    ArrangeLabels(true);
                }
            }
            EnableInst();
        }

        /// <summary>
        /// The text is stored only for anchors, but SetDirty is raised for any selected area. The
        /// tooltip mirrors the full text, so long entries can be read.
        /// </summary>
        private void textBoxText_TextChanged(object sender, EventArgs e)
        {
            if (allowEvent)
            if (allowEvent)
            {
                BrimelorField a = GetSelectedArea();
                if (a != null)
                {
                    allowEvent = false;
                    BrimelorFieldLayout l = layout.GetArea(a.Name);
                    if (l.SearchAnchor || l.PageAnchor)
                        l.AnchorText = textBoxText.Text;
                    if (SetDirty != null)
                        SetDirty();
                    allowEvent = true;
                }
            }
            toolTip1.SetToolTip(textBoxText, textBoxText.Text);
        }

        /// <summary>
        /// Wildcard excludes zoom and tolerance. Those boxes are cleared while allowEvent is false,
        /// so their handlers only reset their spinners, and the three flags are then written
        /// together.
        /// </summary>
        private void checkBoxWild_CheckedChanged(object sender, EventArgs e)
        {
            if (allowEvent)
            if (allowEvent)
            {
                BrimelorField a = GetSelectedArea();
                if (a != null)
                {
                    allowEvent = false;
                    if (checkBoxWild.Checked == true)
                    {
                        checkBoxZoom.Checked = false;
                        checkBoxToler.Checked = false;
                    }
                    BrimelorFieldLayout l = layout.GetArea(a.Name);
                    if (l.SearchAnchor || l.PageAnchor)
                    {
                        l.AnchorWild = checkBoxWild.Checked;
                        l.AnchorZoom = checkBoxZoom.Checked;
                        l.AnchorToler = checkBoxToler.Checked;
                    }
                    if (SetDirty != null)
                        SetDirty();
                    allowEvent = true;
                }
            }
        }

        /// <summary>
        /// Moves the dragged label vertically using panel client coordinates and stores those in
        /// currentPoint, so this path and l_MouseMove each compute deltas in their own coordinate
        /// space.
        /// </summary>
        private void panel1_MouseMove(object sender, MouseEventArgs e)
        {
            if (currentLabel != null)
            {
                if (e.Button == MouseButtons.Left)
                {
                    currentLabel.Location = new System.Drawing.Point(
                        currentLabel.Location.X,
                        currentLabel.Location.Y + e.Y - currentPoint.Y
                        );
                    currentPoint = new Point(e.X, e.Y);
                }
            }
        }

        /// <summary>
        /// Asks the host to place the area without a drop point. On success the label gets the same
        /// placed state that a successful drag gives it.
        /// </summary>
        private void addAreaToolStripMenuItem_Click(object sender, EventArgs e)
        {
            if (LabelMoved != null)
            {
                string area = contextMenuStripArea.Tag.ToString();

                if (LabelMoved(Point.Empty, area))
                {
                    foreach (BrimelorLabel l in panel1.Controls)
                    {
                        if (l.Text == area)
                        {
                            l.MouseMove -= new MouseEventHandler(l_MouseMove);
                            l.MouseUp -= new MouseEventHandler(l_MouseUp);
                            l.BackColor = Color.FromArgb(128, l.BackColor);
                            l.ForeColor = Color.DimGray;
                            l.Cursor = Cursors.Default;
                            l.Tag = "1";
                            ArrangeLabels(true);
                        }
                    }
                }
            }
        }

        private void removeAreaToolStripMenuItem_Click(object sender, EventArgs e)
        {
            if (RemoveArea != null)
                RemoveArea();
        }

        /// <summary>
        /// Checking the box lets checkBoxPage_CheckedChanged do the work, so the right-clicked
        /// label must be the selected one.
        /// </summary>
        private void setAsPageAnchorToolStripMenuItem_Click(object sender, EventArgs e)
        {
            BrimelorField a = GetSelectedArea();
            if (a != null)
                checkBoxPage.Checked = true;
        }

        /// <summary>
        /// Clears the page anchor on the area under the menu origin and unlinks every area whose
        /// Anchor names it. The layout is changed directly here as well, because the checkbox
        /// handler acts on the selected area, not on the area that was hit-tested.
        /// </summary>
        private void resetPageAnchorToolStripMenuItem_Click(object sender, EventArgs e)
        {
            BrimelorField a = GetSelectedArea(contextMenuStripArea.PointToScreen(new Point(0, 0)));
            if (a != null)
            {
                checkBoxPage.Checked = false;
                BrimelorFieldLayout l = layout.GetArea(a.Name);
                l.PageAnchor = false;
                UpdateLabel(a.Name);
                foreach (BrimelorField f in areas)
                {
                    l = layout.GetArea(f.Name);
                    if (l.Anchor == a.Name)
                    {
                        l.Anchor = "";
                        UpdateLabel(f.Name);
                    }
                }
                ArrangeLabels(true);
            }
        }

        /// <summary>
        /// Checking the box hands the change to checkBoxSearch_CheckedChanged for the selected
        /// area.
        /// </summary>
        private void setAsSearchAnchorToolStripMenuItem_Click(object sender, EventArgs e)
        {
            BrimelorField a = GetSelectedArea();
            if (a != null)
            {
                checkBoxSearch.Checked = true;
            }
        }

        /// <summary>
        /// Does the same as the page anchor reset, for a search anchor, including unlinking every
        /// area that points to it.
        /// </summary>
        private void resetSearchAnchorToolStripMenuItem_Click(object sender, EventArgs e)
        {
            BrimelorField a = GetSelectedArea(contextMenuStripArea.PointToScreen(new Point(0, 0)));
            if (a != null)
            {
                checkBoxSearch.Checked = false;
                BrimelorFieldLayout l = layout.GetArea(a.Name);
                l.SearchAnchor = false;
                UpdateLabel(a.Name);
                foreach (BrimelorField f in areas)
                {
                    l = layout.GetArea(f.Name);
                    if (l.Anchor == a.Name)
                    {
                        l.Anchor = "";
                        UpdateLabel(f.Name);
                    }
                }
                ArrangeLabels(true);
            }
        }

        /// <summary>
        /// Reads the anchor name from the item text. For 'Anchor to "Total"', pos is at the first
        /// quote, Substring gives "\"Total\"", and Trim leaves Total. The space inserted before the
        /// quote keeps pos above zero, while the clear item has no quote and takes the unlink
        /// branch.
        /// </summary>
        private void anchorToToolStripMenuItem_DropDownItemClicked(object sender, ToolStripItemClickedEventArgs e)
        {
            BrimelorField a = GetSelectedArea();
            if (a != null)
            {
                BrimelorFieldLayout l = layout.GetArea(a.Name);
                string anchor = e.ClickedItem.Text;
                int pos = anchor.IndexOf('"');
                if (pos > 0)
                {
                    anchor = anchor.Substring(pos).Trim(new char[] { '\"' });
                    l.Anchor = anchor;
                    // show icon
                    foreach (BrimelorLabel lb in panel1.Controls)
                    {
                        if (lb.Text == a.Name)
                            lb.Image = Properties.Resources.anchor10;
                    }
                }
                else
                {
                    l.Anchor = "";
                    // hide icon
                    foreach (BrimelorLabel lb in panel1.Controls)
                    {
                        if (lb.Text == a.Name)
                            lb.Image = null;
                    }
                }

                ArrangeLabels(true);
            }
        }

        /// <summary>
        /// Returns the records in the panel's control order, which is not the display order
        /// produced by ArrangeLabels.
        /// </summary>
        public List<BrimelorFieldLayout> GetFieldLayouts()
        {
            List<BrimelorFieldLayout> ret = new List<BrimelorFieldLayout>();

            foreach (BrimelorLabel lb in panel1.Controls)
            {
                ret.Add(layout.GetArea(lb.Text));
            }

            return ret;
        }

        public BrimelorLabel GetLabel(string text)
        {
            foreach (BrimelorLabel lb in panel1.Controls)
            {
                if (lb.Text == text)
                    return lb;
            }
            return null;
        }

        /// <summary>
        /// A left click on empty panel space deselects every label, tells the host, and empties the
        /// value and page editors.
        /// </summary>
        private void panel1_MouseDown(object sender, MouseEventArgs e)
        {
            if (e.Button == MouseButtons.Left)
            {
                foreach (BrimelorLabel ctl in panel1.Controls)
                {
                    ctl.Selected = false;
                }
                if (SelectArea != null)
                    SelectArea("");
                panelValue.Enabled = false;
                textBoxDefault.Text = "";
                textBoxPages.Text = "";
            }
        }

        /// <summary>
        /// Writes the default value of the selected area whether or not it is an anchor; the
        /// tooltip shows the full text.
        /// </summary>
        private void textBoxDefault_TextChanged(object sender, EventArgs e)
        {
            if (allowEvent)
            {
                if (allowEvent)
                {
                    BrimelorField a = GetSelectedArea();
                    if (a != null)
                    {
                        allowEvent = false;
                        BrimelorFieldLayout l = layout.GetArea(a.Name);
                        l.Value = textBoxDefault.Text;
                        if (SetDirty != null)
                            SetDirty();
                        allowEvent = true;
                    }
                }
            }
            toolTip1.SetToolTip(textBoxDefault, textBoxDefault.Text);
        }

        /// <summary>
        /// Stores the page range text as typed, for example the "1-$" that EnableControls supplies.
        /// </summary>
        private void textBoxPages_TextChanged(object sender, EventArgs e)
        {
            if (allowEvent)
            if (allowEvent)
            {
                BrimelorField a = GetSelectedArea();
                if (a != null)
                {
                    allowEvent = false;
                    BrimelorFieldLayout l = layout.GetArea(a.Name);
                    l.Pages = textBoxPages.Text;
                    if (SetDirty != null)
                        SetDirty();
                    allowEvent = true;
                }
            }
        }

        /// <summary>
        /// The instance number is stored only while checkBoxInst is checked; otherwise 0 is stored,
        /// meaning no instance.
        /// </summary>
        private void numericUpDownInst_ValueChanged(object sender, EventArgs e)
        {
            if (allowEvent)
            if (allowEvent)
            {
                BrimelorField a = GetSelectedArea();
                if (a != null)
                {
                    allowEvent = false;
                    BrimelorFieldLayout l = layout.GetArea(a.Name);
                    if (l.SearchAnchor || l.PageAnchor)
                    {
                        if (checkBoxInst.Checked)
                            l.AnchorInst = (int)numericUpDownInst.Value;
                        else
                            l.AnchorInst = 0;
                    }
                    if (SetDirty != null)
                        SetDirty();
                    allowEvent = true;
                }
            }
        }

        /// <summary>
        /// The spinner state is updated before the allowEvent check, so changes made by
        /// EnableControls still enable or disable it. Unchecking resets the spinner to 1, and the
        /// layout stores 0. Checking clears tolerance, which runs checkBoxToler's handler when
        /// events are allowed.
        /// </summary>
        private void checkBoxInst_CheckedChanged(object sender, EventArgs e)
        {
            if (checkBoxInst.Checked)
            {
                checkBoxToler.Checked = false;
                numericUpDownInst.Enabled = true;
            }
            else
            {
                numericUpDownInst.Enabled = false;
                numericUpDownInst.Value = 1;
            }

            if (allowEvent)
            if (allowEvent)
            {
                BrimelorField a = GetSelectedArea();
                if (a != null)
                {
                    allowEvent = false;
                    BrimelorFieldLayout l = layout.GetArea(a.Name);
                    if (l.SearchAnchor || l.PageAnchor)
                    {
                        if (checkBoxInst.Checked)
                            l.AnchorInst = (int)numericUpDownInst.Value;
                        else
                            l.AnchorInst = 0;
                    }
                    if (SetDirty != null)
                        SetDirty();
                    allowEvent = true;
                }
            }
        }

        /// <summary>
        /// Zoom excludes wildcard. The scale spinner is usable only while zoom is on, and turning
        /// zoom off resets it to 10.
        /// </summary>
        private void checkBoxZoom_CheckedChanged(object sender, EventArgs e)
        {
            if (allowEvent)
            {
                BrimelorField a = GetSelectedArea();
                if (a != null)
                {
                    allowEvent = false;

                    if (checkBoxZoom.Checked == true)
                    {
                        checkBoxWild.Checked = false;
                    }

                    BrimelorFieldLayout l = layout.GetArea(a.Name);
                    if (l.SearchAnchor || l.PageAnchor)
                    {
                        l.AnchorZoom = checkBoxZoom.Checked;
                        l.AnchorToler = checkBoxToler.Checked;
                        l.AnchorWild = checkBoxWild.Checked;
                    }
                    if (SetDirty != null)
                        SetDirty();
                    allowEvent = true;
                }
            }

            numericUpDownScale.Enabled = checkBoxZoom.Checked;
            if (checkBoxZoom.Checked == false)
                numericUpDownScale.Value = 10;
        }

        /// <summary>
        /// Stores the scale value, -20 to 20 with a default of 10, on anchors only.
        /// </summary>
        private void numericUpDownScale_ValueChanged(object sender, EventArgs e)
        {
            if (allowEvent)
            {
                BrimelorField a = GetSelectedArea();
                if (a != null)
                {
                    BrimelorFieldLayout l = layout.GetArea(a.Name);
                    if (l.SearchAnchor || l.PageAnchor)
                    {
                        l.AnchorPerc = (int)numericUpDownScale.Value;
                        l.AnchorWild = checkBoxWild.Checked;
                    }
                    if (SetDirty != null)
                        SetDirty();
                    allowEvent = true;
                }
            }
        }

        /// <summary>
        /// Tolerance excludes wildcard and instance. The distance spinner is usable only while
        /// tolerance is on, and turning it off resets it to 2.
        /// </summary>
        private void checkBoxToler_CheckedChanged(object sender, EventArgs e)
        {
            if (allowEvent)
            {
                BrimelorField a = GetSelectedArea();
                if (a != null)
                {
                    allowEvent = false;

                    if (checkBoxToler.Checked == true)
                    {
                        checkBoxWild.Checked = false;
                        checkBoxInst.Checked = false;
                    }

                    BrimelorFieldLayout l = layout.GetArea(a.Name);
                    if (l.SearchAnchor || l.PageAnchor)
                    {
                        l.AnchorToler = checkBoxToler.Checked;
                        l.AnchorWild = checkBoxWild.Checked;
                    }
                    if (SetDirty != null)
                        SetDirty();
                    allowEvent = true;
                }
            }

            numericUpDownToler.Enabled = checkBoxToler.Checked;
            if (checkBoxToler.Checked == false)
                numericUpDownToler.Value = 2;
        }

        /// <summary>
        /// Stores the tolerance distance, 0 to 10, on anchors only.
        /// </summary>
        private void numericUpDownToler_ValueChanged(object sender, EventArgs e)
        {
            if (allowEvent)
            {
                BrimelorField a = GetSelectedArea();
                if (a != null)
                {
                    BrimelorFieldLayout l = layout.GetArea(a.Name);
                    if (l.SearchAnchor || l.PageAnchor)
                    {
                        l.AnchorDistance = (int)numericUpDownToler.Value;
                    }
                    if (SetDirty != null)
                        SetDirty();
                    allowEvent = true;
                }
            }
        }

        /// <summary>
        /// Edits a default value that the field keeps per layout name, using the DefVal dialog. The
        /// value is written only when the dialog returns OK.
        /// </summary>
        private void setLayoutDefaultValueToolStripMenuItem_Click(object sender, EventArgs e)
        {
            BrimelorField a = GetSelectedArea();
            using (DefVal dv = new DefVal(a.Name, a.GetLayoutValue(layout.Name)))
            {
                if (dv.ShowDialog() == DialogResult.OK)
                {
                    a.SetLayoutValue(layout.Name, dv.GetValue());
                    if (SetDirty != null)
                        SetDirty();
                }
            }
        }

        /// <summary>
        /// Toggles forced OCR on the selected area and then clears the host's selection.
        /// </summary>
        private void forceOCRToolStripMenuItem_Click(object sender, EventArgs e)
        {
            BrimelorField a = GetSelectedArea();
            a.ForceOCR = !a.ForceOCR;
            SelectArea("");
        }

        /// <summary>
        /// The check icon shows the selected area's forced OCR state. A right-click selects the
        /// label before the menu is shown whenever a SelectArea handler is attached.
        /// </summary>
        private void contextMenuStripArea_Opening(object sender, CancelEventArgs e)
        {
            BrimelorField a = GetSelectedArea();
            forceOCRToolStripMenuItem.Image = a.ForceOCR ? Properties.Resources.check : null;
        }
    }
}
