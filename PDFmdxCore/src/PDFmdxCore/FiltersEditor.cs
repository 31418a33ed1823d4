/*
 * A user control for editing a tree of filter conditions. The tree has a fixed root node, OR and
 * AND group nodes, separator nodes, and leaf nodes named "Filter". Each leaf's Text holds one
 * condition as "NOT;TEXT=…;AREA=…;MODE=…;LAYOUT=…;LEVEL=…;IGNORECASE=…". Selecting a node runs
 * UpdateFields, which parses the text into the editing controls. Changing a control runs
 * ChangeCondition, which writes the node text back; the allowEvent flag stops that write while the
 * code itself is filling the controls. GetFilter and SetFilter convert between the tree and
 * BrimelorFilter objects, which the Save and Load buttons store as XML. The host gets the Dirty
 * event after edits, and supplies fields and layouts through SetFields, SetLayouts, AddLayout,
 * RenameLayout and DeleteLayout.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Windows.Forms;

namespace PDFmdxCore
{
    public partial class FiltersEditor : UserControl
    {

        /// <summary>
        /// Raised through SetDirty after nearly every change to the tree, to a condition or to the
        /// layout list.
        /// </summary>
        public delegate void DirtyDelegate();
        /// <summary>
        /// Returns the name that buttonSave_Click uses as the prefix of the suggested file name.
        /// </summary>
        public delegate string GetTemplateDelegate();
        public delegate void OpenLayoutDelegate(string layout);

        /// <summary>
        /// Stays null until the host subscribes, so SetDirty checks it before calling.
        /// </summary>
        public event DirtyDelegate Dirty = null;
        /// <summary>
        /// Read only when saving. When it is null, the suggested file name is just the timestamp.
        /// </summary>
        public event GetTemplateDelegate GetTemplate = null;
        public event OpenLayoutDelegate OpenLayout = null;

        /// <summary>
        /// Prefixes of the six condition fields, in the order SetFilter and ChangeCondition write
        /// them. The index passed to GetParam picks the field: 0 TEXT, 1 AREA, 2 MODE, 3 LAYOUT, 4
        /// LEVEL, 5 IGNORECASE. Only the first has no leading ';', because it starts the text.
        /// </summary>
        string[] keys = new string[] { "TEXT=", ";AREA=", ";MODE=", ";LAYOUT=", ";LEVEL=", ";IGNORECASE=" };
        /// <summary>
        /// The position in this array is both the Level number stored in BrimelorFilter and the
        /// index of comboBoxSliding. Entry 0 comes from a localized resource, so the LEVEL text
        /// written for level 0 depends on that resource.
        /// </summary>
        string[] levels = new string[] { PDFmdxCore.Properties.Resources.all, "DOCUMENT", "GROUP", "SUBGROUP" };
        /// <summary>
        /// The position is the Mode number. When a text is not recognised, parsing falls back to 1
        /// (CONTAINS). Index 4 (EMPTY) makes UpdateFields disable the text and case controls.
        /// </summary>
        string[] modes = new string[] { "MATCH", "CONTAINS", "WILDCARDS", "REGEX", "EMPTY" };
        /// <summary>
        /// False while UpdateFields or SetFilter set controls from code. The controls' change
        /// handlers still run, but ChangeCondition returns early, so a half-filled set of controls
        /// is never written into the node.
        /// </summary>
        bool allowEvent = true;
        /// <summary>
        /// The copied or cut subtree. A copy is a detached duplicate; a cut holds the removed node
        /// itself.
        /// </summary>
        TreeNode clipboardNode = null;

        /// <summary>
        /// Gives the mode and level combos a valid index, because ChangeCondition and
        /// buttonFilter_Click index modes and levels with them.
        /// </summary>
        public FiltersEditor()
        {
            InitializeComponent();
            comboBoxMode.SelectedIndex = 0;
            comboBoxSliding.SelectedIndex = 0;
        }

        /// <summary>
        /// Renames a layout in every condition text, then in comboBoxLayouts, and keeps the shown
        /// layout selected under its new name. Index 0 of the combo is never matched or removed
        /// here.
        /// </summary>
        public void RenameLayout(string oldName, string newName)
        {
            foreach (TreeNode node in treeViewFilters.Nodes)
            {
                RenameLayout(node, oldName, newName);
            }

            // The shown layout is read before the items change and is mapped to the new name if it
            // was the renamed one.
            string crtLayoutName = comboBoxLayouts.Text;

            if (crtLayoutName == oldName)
            {
                crtLayoutName = newName;
            }

            for (int i = 1; i < comboBoxLayouts.Items.Count; i++)
            {
                if (comboBoxLayouts.Items[i].ToString() == oldName)
                {
                    comboBoxLayouts.Items.RemoveAt(i);
                    break;
                }
            }

            // Added whether or not oldName was found. Because the combo is sorted, the item lands
            // in alphabetical order, so the selection is found again by name below.
            comboBoxLayouts.Items.Add(newName);

            // An empty shown layout selects item 0. Otherwise the item equal to crtLayoutName is
            // selected. If none matches, the selection is left as the removal left it.
            if (crtLayoutName.Length == 0)
            {
                comboBoxLayouts.SelectedIndex = 0;
            }
            else
            {
                for (int i = 1; i < comboBoxLayouts.Items.Count; i++)
                {
                    if (comboBoxLayouts.Items[i].ToString() == crtLayoutName)
                    {
                        comboBoxLayouts.SelectedIndex = i;
                        break;
                    }
                }
            }
        }

        private void RenameLayout(TreeNode tn, string oldName, string newName)
        {
            // A condition is renamed when this layout is followed by ';' or ends its text.
            // pos + 7 skips the seven characters of "LAYOUT=".
            int pos = tn.Text.IndexOf("LAYOUT=" + oldName + ";");
            if (pos < 0 && tn.Text.EndsWith("LAYOUT=" + oldName))
            {
                // Example: a 20-character text ending in "LAYOUT=Inv" with oldName "Inv" gives 20
                // − 3 − 7 = 10, the index of "LAYOUT=".
                pos = tn.Text.Length - oldName.Length - 7;
            }
            if (pos >= 0)
            {
                // Keeps everything up to and including "LAYOUT=", inserts the new name, and
                // resumes after the old name. "…LAYOUT=Inv;LEVEL=…" renamed to "Invoice" becomes
                // "…LAYOUT=Invoice;LEVEL=…". Only the first occurrence in each node is replaced,
                // and every replacement raises Dirty.
                tn.Text = tn.Text.Substring(0, pos + 7) + newName + tn.Text.Substring(pos + 7 + oldName.Length);
                SetDirty();
            }

            // The recursion reaches conditions inside nested OR and AND groups.
            foreach (TreeNode child in tn.Nodes)
            {
                RenameLayout(child, oldName, newName);
            }
        }

        /// <summary>
        /// Deletes every condition that uses the layout, including nested ones, and removes the
        /// layout from the combo. Dirty is raised even when nothing matched.
        /// </summary>
        public void DeleteLayout(string name)
        {
            List<TreeNode> forDel = new List<TreeNode>();

            // Matches are only collected during the recursive walk. Removing nodes while their
            // parent collections are being enumerated would change those collections mid-loop.
            foreach (TreeNode node in treeViewFilters.Nodes)
            {
                DeleteLayout(node, name, forDel);
            }

            foreach (TreeNode node in forDel)
            {
                // Matching conditions are deleted outright, not switched to "no layout".
                node.Parent.Nodes.Remove(node);
            }

            for (int i = 1; i < comboBoxLayouts.Items.Count; i++)
            {
                if (comboBoxLayouts.Items[i].ToString() == name)
                {
                    comboBoxLayouts.Items.RemoveAt(i);
                    treeViewFilters.SelectedNode = null;
                    break;
                }
            }

            SetDirty();
        }

        /// <summary>
        /// Appends without a duplicate check. The sorted combo places the name alphabetically.
        /// </summary>
        public void AddLayout(string name)
        {
            comboBoxLayouts.Items.Add(name);
        }

        private void DeleteLayout(TreeNode tn, string name, List<TreeNode> forDel)
        {
            // Uses the same test as RenameLayout: the layout is followed by ';' or ends the text.
            if (tn.Text.EndsWith("LAYOUT=" + name) || tn.Text.Contains("LAYOUT=" + name + ";"))
            {
                forDel.Add(tn);
            }

            foreach (TreeNode child in tn.Nodes)
            {
                DeleteLayout(child, name, forDel);
            }
            CheckTree();
        }

        /// <summary>
        /// Returns true when this subtree holds an OR or AND group with fewer than two children,
        /// which CompactTree would remove or flatten. The walk goes down only through group
        /// children, because Filter leaves hold no groups. Example: OR→[Filter] gives true;
        /// OR→[Filter, Filter] gives false.
        /// </summary>
        private bool Check(TreeNode tn)
        {
            if (tn.Text == "OR" || tn.Text == "AND")
            {
                if (tn.Nodes.Count < 2)
                {
                    return true;
                }
            }
            foreach (TreeNode child in tn.Nodes)
            {
                if (child.Text == "OR" || child.Text == "AND")
                {
                    if (Check(child))
                    {
                        return true;
                    }
                }
            }

            return false;
        }

        /// <summary>
        /// Checks each child of the root node, not the root itself, and shows labelOpt, a red
        /// notice, when any subtree has an under-filled group. The tree's first node must exist.
        /// </summary>
        private void CheckTree()
        {
            bool found = false;

            foreach (TreeNode node in treeViewFilters.Nodes[0].Nodes)
            {
                if (Check(node))
                {
                    found = true;
                    break;
                }
            }

            labelOpt.Visible = found;
        }

        /// <summary>
        /// One simplification pass over a subtree. It returns true when a node was removed or
        /// lifted, so CompactTree knows to run another pass. Which case applies depends on the
        /// number of children.
        /// </summary>
        private bool Compact(TreeNode tn)
        {
            bool updated = false;

            // A childless node that is not a Filter is deleted: an empty group, or a separator.
            // The name is compared in lower case.
            if (tn.Nodes.Count == 0)
            {
                if (tn.Name.ToLower() != "filter")
                {
                    updated = true;
                    tn.Remove();
                }
            }
            else if (tn.Nodes.Count == 1)
            {
                // A node with one child is replaced by that child, which is appended at the end of
                // the grandparent's children. Example: Root→[a, OR→[b], c] becomes Root→[a, c, b].
                updated = true;

                TreeNode child = tn.Nodes[0];
                child.Remove();
                tn.Parent.Nodes.Add(child);
                tn.Remove();
            }
            else
            {
                foreach (TreeNode child in tn.Nodes)
                {
                    if (child != null)
                    {
                        if (Compact(child))
                        {
                            updated = true;
                        }
                    }
                }
            }

            // Merges sibling groups of the same kind into the first one, with a parent test on
            // each. OR siblings are not merged under an AND, and AND siblings are not merged under
            // an OR. So AND→[OR→[a,b], OR→[c,d]], meaning (a|b)&(c|d), is not turned into a single
            // a|b|c|d. Under the root, [OR→[a,b], OR→[c]] becomes [OR→[a,b,c]].
            List<TreeNode> orNodes = new List<TreeNode>();
            List<TreeNode> andNodes = new List<TreeNode>();
            foreach (TreeNode node in tn.Nodes)
            {
                if (node.Text == "OR" && node.Parent.Text != "AND")
                {
                    orNodes.Add(node);
                }
                if (node.Text == "AND" && node.Parent.Text != "OR")
                {
                    andNodes.Add(node);
                }
            }

            if (orNodes.Count > 1)
            {
                TreeNode first = orNodes[0];
                for (int i = 1; i < orNodes.Count; i++)
                {
                    // The children are copied to a list first, because moving them out changes the
                    // collection being enumerated.
                    List<TreeNode> childs = new List<TreeNode>();
                    foreach (TreeNode child in orNodes[i].Nodes)
                    {
                        childs.Add(child);
                    }

                    foreach (TreeNode child in childs)
                    {
                        orNodes[i].Nodes.Remove(child);
                        first.Nodes.Add(child);
                    }
                }

                // The emptied groups are removed only after every merge into the first one is
                // done.
                for (int i = 1; i < orNodes.Count; i++)
                {
                    orNodes[i].Remove();
                }
            }

            if (andNodes.Count > 1)
            {
                TreeNode first = andNodes[0];
                for (int i = 1; i < andNodes.Count; i++)
                {
                    List<TreeNode> childs = new List<TreeNode>();
                    foreach (TreeNode child in andNodes[i].Nodes)
                    {
                        childs.Add(child);
                    }

                    foreach (TreeNode child in childs)
                    {
                        andNodes[i].Nodes.Remove(child);
                        first.Nodes.Add(child);
                    }
                }

                for (int i = 1; i < andNodes.Count; i++)
                {
                    andNodes[i].Remove();
                }
            }

            return updated;
        }

        /// <summary>
        /// Runs Compact over the root's children until a pass reports no change, because one
        /// removal can leave a parent with one child or none. Example: Root→[OR→[AND→[x]]]. Pass 1
        /// lifts AND to the root, pass 2 lifts x, and pass 3 finds nothing.
        /// </summary>
        public void CompactTree()
        {
            bool updated = true;

            do
            {
                updated = false;

                foreach (TreeNode node in treeViewFilters.Nodes[0].Nodes)
                {
                    if (node != null)
                    {
                        if (Compact(node))
                        {
                            updated = true;
                        }
                    }
                }
            } while (updated);

            // The notice is hidden without running CheckTree again.
            labelOpt.Visible = false;

        }

        /// <summary>
        /// Selects the first child of the root node, not the root itself. The root must have at
        /// least one child.
        /// </summary>
        public void SelectRoot()
        {
            treeViewFilters.SelectedNode = treeViewFilters.Nodes[0].Nodes[0];
        }

        /// <summary>
        /// Builds BrimelorFilter objects from the tree, starting at the root node when tn is null. Any
        /// node not named "Filter" becomes a group carrying only its Name, so separators are saved
        /// as groups too.
        /// </summary>
        public void GetFilter(PDFmdx.BrimelorFilter filter, TreeNode tn)
        {
            if (tn == null)
            {
                tn = treeViewFilters.Nodes[0];
            }

            foreach (TreeNode node in tn.Nodes)
            {
                string match = node.Text;
                if (node.Name == "Filter")
                {
                    bool not = false;
                    // The NOT; prefix is removed first, so the text handed to GetParam starts with
                    // "TEXT=".
                    if (match.StartsWith("NOT;"))
                    {
                        not = true;
                        match = match.Substring(4);
                    }

                    // Example: "MODE=REGEX" finds index 3. An unknown or missing mode keeps 1.
                    int mode = 1;
                    string modeValue = PDFmdx.BrimelorFilter.GetParam(match, keys, 2);
                    for (int i = 0; i < modes.Length; i++)
                    {
                        if (modes[i] == modeValue)
                        {
                            mode = i;
                            break;
                        }
                    }

                    // An unknown level text keeps 0, the first entry in levels.
                    int level = 0;
                    string levelValue = PDFmdx.BrimelorFilter.GetParam(match, keys, 4);
                    for (int i = 0; i < levels.Length; i++)
                    {
                        if (levels[i] == levelValue)
                        {
                            level = i;
                            break;
                        }
                    }

                    // The values at key indices 0, 1 and 3 become the text, the field and the
                    // layout. IgnoreCase is true only when the IGNORECASE value is exactly "YES".
                    filter.AddFilter(new PDFmdx.BrimelorFilter(not, "Filter",
                    PDFmdx.BrimelorFilter.GetParam(match, keys, 0),
                    PDFmdx.BrimelorFilter.GetParam(match, keys, 1),
                    mode, PDFmdx.BrimelorFilter.GetParam(match, keys, 3),
                    level, PDFmdx.BrimelorFilter.GetParam(match, keys, 5) == "YES"));
                }
                else
                {
                    // A group placeholder gets empty text, mode 1, level 0 and IgnoreCase true;
                    // the recursive call then fills its child filters.
                    PDFmdx.BrimelorFilter newfilter = new PDFmdx.BrimelorFilter(false, node.Name, "", "", 1, "", 0, true);
                    filter.AddFilter(newfilter);
                    GetFilter(newfilter, node);
                }
            }
        }

        /// <summary>
        /// Sets the enabled state of the buttons and editing controls from the selected node, and
        /// loads a Filter's values into the controls. allowEvent is false throughout, so these
        /// writes are not fed back into the node by ChangeCondition.
        /// </summary>
        public void UpdateFields()
        {
            allowEvent = false;

            // A separator can only be deleted: it cannot take a new filter or become a group.
            if (treeViewFilters.SelectedNode != null && treeViewFilters.SelectedNode.Name.ToLower() == "separator")
            {
                buttonFilter.Enabled = false;
                buttonDelete.Enabled = true;
                buttonOr.Enabled = false;
                buttonAnd.Enabled = false;
            }
            else
            {
                buttonOr.Enabled = treeViewFilters.SelectedNode != null;
                buttonAnd.Enabled = treeViewFilters.SelectedNode != null;
                // The root can never be deleted, and it takes a Filter directly only while it has
                // no children.
                if (treeViewFilters.SelectedNode == treeViewFilters.Nodes[0])
                {
                    buttonDelete.Enabled = false;
                    if (treeViewFilters.SelectedNode.Nodes.Count > 0)
                    {
                        buttonFilter.Enabled = false;
                    }
                    else
                    {
                        buttonFilter.Enabled = true;
                    }
                }
                else
                {
                    buttonDelete.Enabled = true;
                }
            }

            // A Filter node never gets the Filter button, because a condition cannot hold child
            // conditions.
            if (treeViewFilters.SelectedNode != null && treeViewFilters.SelectedNode.Name == "Filter")
            {
                buttonFilter.Enabled = false;
            }
            else if (treeViewFilters.SelectedNode != treeViewFilters.Nodes[0])
            {
                buttonFilter.Enabled = true;
            }


            // Parses the selected condition with the same key indices as GetFilter, using
            // BrimelorCondition.GetParam.
            if (treeViewFilters.SelectedNode != null && treeViewFilters.SelectedNode.Name == "Filter")
            {
                string match = treeViewFilters.SelectedNode.Text;

                bool not = false;
                if (match.StartsWith("NOT;"))
                {
                    not = true;
                    match = match.Substring(4);
                }

                string text = PDFmdx.BrimelorCondition.GetParam(match, keys, 0);
                string area = PDFmdx.BrimelorCondition.GetParam(match, keys, 1);
                string modeValue = PDFmdx.BrimelorCondition.GetParam(match, keys, 2);
                string layout = PDFmdx.BrimelorCondition.GetParam(match, keys, 3);
                string levelValue = PDFmdx.BrimelorCondition.GetParam(match, keys, 4);
                string matchCase = PDFmdx.BrimelorCondition.GetParam(match, keys, 5);

                int mode = 1;
                for (int i = 0; i < modes.Length; i++)
                {
                    if (modeValue == modes[i])
                    {
                        mode = i;
                        break;
                    }
                }

                int level = 0;
                for (int i = 0; i < levels.Length; i++)
                {
                    if (levelValue == levels[i])
                    {
                        level = i;
                        break;
                    }
                }

                // Setting these controls runs their change handlers. ChangeCondition returns early
                // because allowEvent is false.
                comboBoxMode.SelectedIndex = mode;
                comboBoxSliding.SelectedIndex = level;
                textBoxText.Text = text;
                // The area is matched by display text. When no item matches, item 0 is selected.
                bool found = false;
                foreach (object obj in comboBoxArea.Items)
                {
                    if (obj.ToString() == area)
                    {
                        comboBoxArea.SelectedItem = obj;
                        found = true;
                        break;
                    }
                }
                if (!found)
                {
                    comboBoxArea.SelectedIndex = 0;
                }

                found = false;
                // The layout is found the same way, falling back to item 0, which ChangeCondition
                // writes as an empty layout.
                foreach (object obj in comboBoxLayouts.Items)
                {
                    if (obj.ToString() == layout)
                    {
                        comboBoxLayouts.SelectedItem = obj;
                        found = true;
                        break;
                    }
                }

                if (!found)
                {
                    comboBoxLayouts.SelectedIndex = 0;
                }

                // The box is checked only for the exact value "YES".
                checkBoxCase.Checked = matchCase == "YES";

                // Mode index 4 (EMPTY) disables the text box, its label and the case checkbox.
                // Every other mode enables them.
                checkBoxCase.Enabled = labelText.Enabled = textBoxText.Enabled = comboBoxMode.SelectedIndex == 4 ? false : true;
                labelArea.Enabled = comboBoxArea.Enabled = true;
                labelLayout.Enabled = comboBoxLayouts.Enabled = true;
                labelMode.Enabled = comboBoxMode.Enabled = true;
                labelSliding.Enabled = comboBoxSliding.Enabled = true;

                checkBoxNot.Enabled = true;
                checkBoxNot.Checked = not;
            }
            else
            {
                // Any node that is not a Filter clears and disables the editing controls. The mode
                // and level combos keep their previous index.
                textBoxText.Text = "";
                if (comboBoxArea.Items.Count > 0)
                {
                    comboBoxArea.SelectedIndex = 0;
                }
                checkBoxCase.Checked = false;

                checkBoxCase.Enabled = textBoxText.Enabled = labelText.Enabled = false;
                labelArea.Enabled = comboBoxArea.Enabled = false;
                labelSliding.Enabled = comboBoxSliding.Enabled = false;
                labelLayout.Enabled = comboBoxLayouts.Enabled = false;
                labelMode.Enabled = comboBoxMode.Enabled = false;

                checkBoxNot.Enabled = false;
                checkBoxNot.Checked = false;
            }

            allowEvent = true;
        }

        /// <summary>
        /// Rebuilds the tree from an BrimelorFilter. A null tn means a full load, which clears the root
        /// node's children first. Mode and Level index the arrays directly, so values outside 0–4
        /// or 0–3 throw.
        /// </summary>
        public void SetFilter(PDFmdx.BrimelorFilter filter, TreeNode tn)
        {
            allowEvent = false;

            // Recorded before tn is replaced, because only the outermost call runs CheckTree.
            bool root = tn == null;

            if (tn == null)
            {
                tn = treeViewFilters.Nodes[0];
                tn.Nodes.Clear();
            }

            foreach (PDFmdx.BrimelorFilter condition in filter.Filters)
            {
                TreeNode node = new TreeNode();
                node.Name = condition.Name;

                // A group node gets its name as both Name and Text, and is filled recursively.
                if (condition.Name == "OR" || condition.Name == "AND")
                {
                    node.Text = node.Name;
                    tn.Nodes.Add(node);
                    SetFilter(condition, node);
                }
                else if (condition.Name == "Filter")
                {
                    node.Name = "Filter";
                    // Builds the same layout as ChangeCondition. Example: Not=false, Text="Total",
                    // Field="", Mode=1, Layout="", Level=2 and IgnoreCase=false give
                    // "TEXT=Total;AREA=;MODE=CONTAINS;LAYOUT=;LEVEL=GROUP;IGNORECASE=NO".
                    node.Text = (condition.Not ? "NOT;" : "") + "TEXT=" + condition.Text + ";AREA=" + condition.Field + ";MODE=" + modes[condition.Mode] +
                    ";LAYOUT=" + (condition.Layout.Length > 0 ? condition.Layout : "") + ";LEVEL=" + levels[condition.Level] +
                    ";IGNORECASE=" + (condition.IgnoreCase ? "YES" : "NO");
                    tn.Nodes.Add(node);
                }
                else
                {
                    // Any other name, such as a separator, keeps the stored Text as its label.
                    node.Name = condition.Name;
                    node.Text = condition.Text;
                    tn.Nodes.Add(node);
                }
            }

            tn.Expand();

            // allowEvent is turned back on before UpdateFields, which turns it off and on again
            // around its own work.
            allowEvent = true;
            UpdateFields();
            // Nested calls skip the check; it runs once after the whole tree is loaded.
            if (root)
            {
                CheckTree();
            }
        }

        private void treeViewFilters_AfterSelect(object sender, TreeViewEventArgs e)
        {
            UpdateFields();
        }

        /// <summary>
        /// How the node is wrapped depends on the selected node's Name: Root, Filter, or anything
        /// else.
        /// </summary>
        private void buttonOr_Click(object sender, EventArgs e)
        {
            TreeNode crtTreeNode = treeViewFilters.SelectedNode;

            if (crtTreeNode != null)
            {
                // Wraps all of the root node's existing children in a new OR group.
                if (crtTreeNode.Name == "Root")
                {
                    TreeNode[] oldChildren = new TreeNode[crtTreeNode.Nodes.Count];
                    if (crtTreeNode.Nodes.Count > 0)
                    {
                        crtTreeNode.Nodes.CopyTo(oldChildren, 0);
                        crtTreeNode.Nodes.Clear();
                    }

                    TreeNode orTreeNode = crtTreeNode.Nodes.Add("OR");
                    orTreeNode.Name = "OR";
                    foreach (TreeNode oldChild in oldChildren)
                    {
                        orTreeNode.Nodes.Add(oldChild);
                        oldChild.Expand();
                    }
                    crtTreeNode.Expand();
                    orTreeNode.Expand();
                    SetDirty();
                }
                else if (crtTreeNode.Name == "Filter")
                {
                    if (crtTreeNode.Parent != null)
                    {
                        // The new OR group is added at the end of the parent's children, then the
                        // filter is moved into it. Example: selecting a in [a, b, c] gives [b, c,
                        // OR→[a]].
                        TreeNode orTreeNode = crtTreeNode.Parent.Nodes.Add("OR");
                        crtTreeNode.Parent.Nodes.Remove(crtTreeNode);
                        orTreeNode.Name = "OR";
                        orTreeNode.Nodes.Add(crtTreeNode);
                        crtTreeNode.Expand();
                        orTreeNode.Expand();
                        SetDirty();
                    }
                }
                else
                {
                    // A group or other node gets a new empty OR child, which becomes the
                    // selection.
                    TreeNode orTreeNode = crtTreeNode.Nodes.Add("OR");
                    orTreeNode.Name = "OR";
                    treeViewFilters.SelectedNode = orTreeNode;
                    SetDirty();
                    crtTreeNode.Expand();
                }
            }

            // Shown in every case, because each new group starts with fewer than two children.
            labelOpt.Visible = true;
        }

        /// <summary>
        /// Handles the same three cases as buttonOr_Click, building an AND group instead.
        /// </summary>
        private void buttonAnd_Click(object sender, EventArgs e)
        {
            TreeNode crtTreeNode = treeViewFilters.SelectedNode;

            if (crtTreeNode != null)
            {
                if (crtTreeNode.Name == "Root")
                {
                    TreeNode[] oldChildren = new TreeNode[crtTreeNode.Nodes.Count];
                    if (crtTreeNode.Nodes.Count > 0)
                    {
                        crtTreeNode.Nodes.CopyTo(oldChildren, 0);
                        crtTreeNode.Nodes.Clear();
                    }

                    TreeNode andTreeNode = crtTreeNode.Nodes.Add("AND");
                    andTreeNode.Name = "AND";
                    foreach (TreeNode oldChild in oldChildren)
                    {
                        andTreeNode.Nodes.Add(oldChild);
                        oldChild.Expand();
                    }
                    crtTreeNode.Expand();
                    andTreeNode.Expand();
                    SetDirty();
                }
                else if (crtTreeNode.Name == "Filter")
                {
                    if (crtTreeNode.Parent != null)
                    {
                        TreeNode andTreeNode = crtTreeNode.Parent.Nodes.Add("AND");
                        crtTreeNode.Parent.Nodes.Remove(crtTreeNode);
                        andTreeNode.Name = "AND";
                        andTreeNode.Nodes.Add(crtTreeNode);
                        crtTreeNode.Expand();
                        andTreeNode.Expand();
                        SetDirty();
                    }
                }
                else
                {
                    TreeNode andTreeNode = crtTreeNode.Nodes.Add("AND");
                    andTreeNode.Name = "AND";
                    treeViewFilters.SelectedNode = andTreeNode;
                    SetDirty();
                    crtTreeNode.Expand();
                }
            }

            labelOpt.Visible = true;
        }

        /// <summary>
        /// Removes the selected node together with its whole subtree. UpdateFields keeps this
        /// button disabled for the root.
        /// </summary>
        private void buttonDelete_Click(object sender, EventArgs e)
        {
            TreeNode crtTreeNode = treeViewFilters.SelectedNode;
            if (crtTreeNode != null)
            {
                crtTreeNode.Remove();
                SetDirty();
                CheckTree();
            }
        }

        /// <summary>
        /// Adds a condition with empty text and area, mode CONTAINS, the first layout item, and the
        /// level currently chosen in comboBoxSliding. Selecting it runs AfterSelect, so
        /// UpdateFields loads it into the controls.
        /// </summary>
        private void buttonFilter_Click(object sender, EventArgs e)
        {
            TreeNode crtTreeNode = treeViewFilters.SelectedNode;

            if (crtTreeNode != null)
            {
                TreeNode filterTreeNode = new TreeNode();
                filterTreeNode.Name = "Filter";
                filterTreeNode.Text = "TEXT=;AREA=;MODE=CONTAINS;LAYOUT=" + comboBoxLayouts.Items[0].ToString() + ";LEVEL=" + levels[comboBoxSliding.SelectedIndex];
                crtTreeNode.Nodes.Add(filterTreeNode);

                treeViewFilters.SelectedNode = filterTreeNode;

                SetDirty();
                CheckTree();
            }
        }

        /// <summary>
        /// Dirty is raised even when CompactTree changes nothing.
        /// </summary>
        private void buttonCompact_Click(object sender, EventArgs e)
        {
            CompactTree();
            SetDirty();
        }

        /// <summary>
        /// Rebuilds the whole text of the selected node from the controls. It does nothing while
        /// allowEvent is false, when nothing is selected, or when the root is selected.
        /// </summary>
        private void ChangeCondition()
        {
            if (!allowEvent)
            {
                return;
            }

            TreeNode crtTreeNode = treeViewFilters.SelectedNode;

            if (crtTreeNode != null)
            {
                if (crtTreeNode == treeViewFilters.Nodes[0])
                {
                    return;
                }

                // Layout item 0 is written as an empty layout; any other item is written by its
                // text.
                string layout = "";
                if (comboBoxLayouts.SelectedIndex > 0)
                {
                    layout = comboBoxLayouts.Text;
                }

                // An area index below 1 writes an empty area. Example: no NOT, text "Total", no
                // area, mode 1, no layout, level 2 and case unchecked give
                // "TEXT=Total;AREA=;MODE=CONTAINS;LAYOUT=;LEVEL=GROUP;IGNORECASE=NO".
                crtTreeNode.Text = (checkBoxNot.Checked ? "NOT;" : "") + "TEXT=" + textBoxText.Text + ";AREA=" +
                    (comboBoxArea.SelectedIndex < 1 ? "" : comboBoxArea.SelectedItem.ToString()) + ";MODE=" + modes[comboBoxMode.SelectedIndex] +
                    ";LAYOUT=" + layout + ";LEVEL=" + levels[comboBoxSliding.SelectedIndex] + ";IGNORECASE=" + (checkBoxCase.Checked ? "YES" : "NO");
            }
        }

        /// <summary>
        /// Each keystroke rewrites the node and raises Dirty.
        /// </summary>
        private void textBoxText_TextChanged(object sender, EventArgs e)
        {
            ChangeCondition();
            SetDirty();
        }

        private void textBoxPages_TextChanged(object sender, EventArgs e)
        {
            ChangeCondition();
            SetDirty();
        }

        private void comboBoxArea_SelectedIndexChanged(object sender, EventArgs e)
        {
            ChangeCondition();
            SetDirty();
            // Items 0 and 1 are the two fixed entries from resources. Only items from index 2 on
            // were added by SetFields as BrimelorField objects, so the cast applies only to them.
            if (comboBoxArea.SelectedIndex < 2)
            {
                return;
            }

            PDFmdx.BrimelorField brimelorField = (PDFmdx.BrimelorField)comboBoxArea.SelectedItem;
            string tip = "";
            if (brimelorField != null)
            {
                // The tooltip shows the levels entry for the field's Sliding value, which must be
                // an index between 0 and 3.
                tip = levels[(int)brimelorField.Sliding];
            }
            toolTip2.SetToolTip(comboBoxArea, tip);
        }

        private void checkBoxWild_CheckedChanged(object sender, EventArgs e)
        {
            ChangeCondition();
            SetDirty();
        }

        /// <summary>
        /// Keeps the two fixed area entries, replaces the rest with the given fields, and selects
        /// the previously shown area again by text. If it is gone, item 0 is selected.
        /// </summary>
        public void SetFields(PDFmdx.BrimelorField[] areas)
        {
            // Read before the removal, which can clear the current selection.
            string crtfield = comboBoxArea.Text;
            while (comboBoxArea.Items.Count > 2)
            {
                comboBoxArea.Items.RemoveAt(2);
            }

            foreach (PDFmdx.BrimelorField area in areas)
            {
                comboBoxArea.Items.Add(area);
            }

            for (int i = 0; i < comboBoxArea.Items.Count; i++)
            {
                if (comboBoxArea.Items[i].ToString() == crtfield)
                {
                    comboBoxArea.SelectedIndex = i;
                    break;
                }
            }

            if (comboBoxArea.SelectedIndex < 0 && comboBoxArea.Items.Count > 0)
            {
                comboBoxArea.SelectedIndex = 0;
            }
        }
        /// <summary>
        /// Renames an area field in every condition below the root.
        /// </summary>
        public void UpdateConditions(string oldName, string newName)
        {
            UpdateConditions(treeViewFilters.Nodes[0], oldName, newName);
        }

        private void UpdateConditions(TreeNode treeNode, string oldName, string newName)
        {
            foreach (TreeNode node in treeNode.Nodes)
            {
                // Nodes with no "AREA=" in their text, such as groups, are searched recursively
                // instead. A position of 0 cannot occur for a condition, because its text starts
                // with "TEXT=" or "NOT;".
                int pos = node.Text.IndexOf("AREA=");
                if (pos > 0)
                {
                    // Example: in "TEXT=x;AREA=Total;MODE=…", pos is 7 and endpos is 17, so the
                    // field is Substring(12, 5), which is "Total".
                    int endpos = node.Text.IndexOf(';', pos + 1);
                    string field = "";
                    if (endpos > 0)
                    {
                        field = node.Text.Substring(pos + 5, endpos - pos - 5);
                    }
                    else
                    {
                        field = node.Text.Substring(pos + 5);
                    }

                    if (field == oldName)
                    {
                        if (endpos > 0)
                        {
                            // The name between "AREA=" and the following ';' is replaced, and the
                            // rest of the text is kept unchanged.
                            node.Text = node.Text.Substring(0, pos + 5) + newName + node.Text.Substring(endpos);
                        }
                        else
                        {
                            node.Text = node.Text.Substring(0, pos + 5) + newName;
                        }
                    }
                }
                else
                {
                    UpdateConditions(node, oldName, newName);
                }
            }
        }

        private void SetDirty()
        {
            if (Dirty != null)
            {
                Dirty();
            }
        }

        private void numericUpDownPages_ValueChanged(object sender, EventArgs e)
        {
            SetDirty();
        }

        private bool CheckSplit(TreeNode node)
        {
            string text = node.Text;

            int start = text.IndexOf("TYPE=");
            if (start >= 0)
            {
                int end = text.Substring(start).IndexOf(";");
                text = text.Substring(start + 5, end - 5);
                if (text.Contains("S"))
                {
                    return true;
                }
            }

            foreach (TreeNode child in node.Nodes)
            {
                if (CheckSplit(child))
                {
                    return true;
                }
            }
            return false;
        }

        private void checkBoxDelete_CheckedChanged(object sender, EventArgs e)
        {
            ChangeCondition();
            SetDirty();
        }

        /// <summary>
        /// Choosing a layout rewrites the selected condition and raises Dirty.
        /// </summary>
        private void comboBoxLayouts_SelectedIndexChanged(object sender, EventArgs e)
        {
            ChangeCondition();
            SetDirty();
        }

        /// <summary>
        /// Keeps item 0 of the layout combo and replaces every other item with the given names.
        /// </summary>
        public void SetLayouts(string[] layouts)
        {
            while (comboBoxLayouts.Items.Count > 1)
            {
                comboBoxLayouts.Items.RemoveAt(1);
            }

            foreach (string layout in layouts)
            {
                comboBoxLayouts.Items.Add(layout);
            }
        }

        private void checkBoxBefore_CheckedChanged(object sender, EventArgs e)
        {
            ChangeCondition();
            SetDirty();
        }

        /// <summary>
        /// A right click first selects the clicked node, so the menu's Opening handler and its
        /// actions work on that node. The menu then appears at the cursor.
        /// </summary>
        private void treeViewFilters_NodeMouseClick(object sender, TreeNodeMouseClickEventArgs e)
        {
            if (e.Button == MouseButtons.Right)
            {
                if (e.Node != null)
                {
                    treeViewFilters.SelectedNode = e.Node;
                }
                contextMenuStripTree.Show(Cursor.Position);
            }
        }

        private void copyConditionToolStripMenuItem_Click(object sender, EventArgs e)
        {
            CopyCondition();
        }

        /// <summary>
        /// Builds a detached deep copy of the selected subtree from each node's Text and Name, so
        /// later edits to the tree do not change the clipboard.
        /// </summary>
        private void CopyCondition()
        {
            if (treeViewFilters.SelectedNode != null)
            {
                clipboardNode = new TreeNode(treeViewFilters.SelectedNode.Text);
                clipboardNode.Name = treeViewFilters.SelectedNode.Name;
                CopyNodes(treeViewFilters.SelectedNode, clipboardNode);

                ShowClip();
            }

        }

        /// <summary>
        /// Copies the children depth-first, keeping their order. The CheckTree call reads only the
        /// live tree.
        /// </summary>
        private void CopyNodes(TreeNode srcNode, TreeNode dstNode)
        {
            foreach (TreeNode child in srcNode.Nodes)
            {
                TreeNode node = dstNode.Nodes.Add(child.Text);
                node.Name = child.Name;
                CopyNodes(child, node);
            }
            CheckTree();
        }

        /// <summary>
        /// The root cannot be cut. The clipboard keeps the removed node itself, with its subtree.
        /// </summary>
        private void CutCondition()
        {
            if (treeViewFilters.SelectedNode != null && treeViewFilters.SelectedNode.Parent != null)
            {
                clipboardNode = treeViewFilters.SelectedNode;
                treeViewFilters.SelectedNode.Remove();
                CheckTree();
                ShowClip();
            }

        }

        private void cutConditionToolStripMenuItem_Click(object sender, EventArgs e)
        {
            CutCondition();
        }

        /// <summary>
        /// Shows the clip icon, with a tooltip that lists the clipboard subtree.
        /// </summary>
        private void ShowClip()
        {
            pictureBoxClip.Visible = true;
            string text = clipboardNode.Text;
            text = AddText(clipboardNode, text, 1);

            toolTip1.SetToolTip(pictureBoxClip, text);
        }

        /// <summary>
        /// Adds a line for each descendant, indented six spaces per level. Example: OR with
        /// children a and AND→[b] gives "OR", then "      a", then "      AND", then "
        /// b".
        /// </summary>
        private string AddText(TreeNode node, string text, int level)
        {
            foreach (TreeNode child in node.Nodes)
            {
                text += "\r\n";
                for (int i = 0; i < level; i++)
                {
                    text += "      ";
                }
                text += child.Text;
                text = AddText(child, text, level + 1);
            }
            return text;
        }

        /// <summary>
        /// Adds the clipboard under the selected node, so a node must be selected. When the
        /// clipboard's text starts with "Cond", its children are added instead of the node itself.
        /// </summary>
        private void PasteCondition()
        {
            if (clipboardNode != null)
            {
                TreeNode node = new TreeNode(clipboardNode.Text);
                node.Name = clipboardNode.Name;

                if (clipboardNode.Text.StartsWith("Cond"))
                {
                    foreach (TreeNode child in clipboardNode.Nodes)
                    {
                        treeViewFilters.SelectedNode.Nodes.Add(child);
                    }
                }
                else
                {
                    treeViewFilters.SelectedNode.Nodes.Add(clipboardNode);
                }
                treeViewFilters.SelectedNode.ExpandAll();

                clipboardNode = node;

                SetDirty();
            }
        }

        private void pasteConditionToolStripMenuItem_Click(object sender, EventArgs e)
        {
            PasteCondition();
        }

        private void contextMenuStripTree_Opening(object sender, CancelEventArgs e)
        {
            bool isSeparator = false;
            if (treeViewFilters.SelectedNode != null && treeViewFilters.SelectedNode.Name.ToLower() == "separator")
            {
                isSeparator = true;
            }

            // Items are found by position: 0 copy, 1 cut, 2 paste, 4 remove. Position 3 is a
            // separator. Cut and remove need a parent, so the root is excluded.
            contextMenuStripTree.Items[0].Enabled = treeViewFilters.SelectedNode != null && !isSeparator;
            contextMenuStripTree.Items[1].Enabled = treeViewFilters.SelectedNode != null && treeViewFilters.SelectedNode.Parent != null && !isSeparator;
            contextMenuStripTree.Items[2].Enabled = treeViewFilters.SelectedNode != null && clipboardNode != null && !isSeparator;
            contextMenuStripTree.Items[4].Enabled = treeViewFilters.SelectedNode != null && treeViewFilters.SelectedNode.Parent != null && !isSeparator;

            // Up and top are disabled for the first child, and down and bottom for the last.
            moveUpToolStripMenuItem.Enabled = moveTopToolStripMenuItem.Enabled = treeViewFilters.SelectedNode != null &&
                treeViewFilters.SelectedNode.Parent != null && treeViewFilters.SelectedNode != treeViewFilters.SelectedNode.Parent.Nodes[0] && !isSeparator;
            moveDownToolStripMenuItem.Enabled = moveBottomToolStripMenuItem.Enabled = treeViewFilters.SelectedNode != null &&
                treeViewFilters.SelectedNode.Parent != null && treeViewFilters.SelectedNode != treeViewFilters.SelectedNode.Parent.Nodes[treeViewFilters.SelectedNode.Parent.Nodes.Count - 1]
                && !isSeparator;

            // Only separators can be renamed.
            renameToolStripMenuItem.Enabled = isSeparator;

            // This overrides the paste state set above. Paste is enabled only when the clip icon
            // is visible and the selected node's text is shorter than four characters, such as
            // "OR" or "AND", so long condition texts do not receive pastes.
            if (!isSeparator && pictureBoxClip.Visible && treeViewFilters.SelectedNode.Text.Length < 4)
            {
                pasteConditionToolStripMenuItem.Enabled = true;
            }
            else
            {
                pasteConditionToolStripMenuItem.Enabled = false;
            }
        }

        /// <summary>
        /// Removes the selected subtree, except for the root, which has no parent.
        /// </summary>
        private void removeConditionToolStripMenuItem_Click(object sender, EventArgs e)
        {
            if (treeViewFilters.SelectedNode != null && treeViewFilters.SelectedNode.Parent != null)
            {
                treeViewFilters.SelectedNode.Remove();
                CheckTree();
            }
        }

        /// <summary>
        /// Ctrl+C, Ctrl+X and Ctrl+V use the same guards as the context menu, but paste here is not
        /// limited by the short-text rule applied in the Opening handler.
        /// </summary>
        private void treeViewFilters_KeyDown(object sender, KeyEventArgs e)
        {
            if (e.Control)
            {
                bool isSeparator = false;
                if (treeViewFilters.SelectedNode != null && treeViewFilters.SelectedNode.Name.ToLower() == "separator")
                {
                    isSeparator = true;
                }

                if (e.KeyCode == Keys.C)
                {
                    if (treeViewFilters.SelectedNode != null && !isSeparator)
                    {
                        CopyCondition();
                    }
                }
                if (e.KeyCode == Keys.X)
                {
                    if (treeViewFilters.SelectedNode != null && treeViewFilters.SelectedNode.Parent != null && !isSeparator)
                    {
                        CutCondition();
                    }
                }
                if (e.KeyCode == Keys.V)
                {
                    if (treeViewFilters.SelectedNode != null && clipboardNode != null && !isSeparator)
                    {
                        PasteCondition();
                    }
                }
            }
        }

        private void numericUpDownRemovePages_ValueChanged(object sender, EventArgs e)
        {
            if (allowEvent)
            {
                SetDirty();
            }
        }

        private void numericUpDownPercent_ValueChanged(object sender, EventArgs e)
        {
            if (allowEvent)
            {
                SetDirty();
            }
        }

        private void numericUpDownToler_ValueChanged(object sender, EventArgs e)
        {
            ChangeCondition();
            SetDirty();
        }

        /// <summary>
        /// The node is removed, then inserted at index 0. Selecting it again keeps the moved node
        /// selected.
        /// </summary>
        private void moveTopToolStripMenuItem_Click(object sender, EventArgs e)
        {
            if (treeViewFilters.SelectedNode != null && treeViewFilters.SelectedNode.Parent != null)
            {
                TreeNode crtNode = treeViewFilters.SelectedNode;
                TreeNode parent = treeViewFilters.SelectedNode.Parent;

                parent.Nodes.Remove(crtNode);
                parent.Nodes.Insert(0, crtNode);
                treeViewFilters.SelectedNode = crtNode;
            }
        }

        /// <summary>
        /// Moves the selected node to the end of its parent's children.
        /// </summary>
        private void moveBottomToolStripMenuItem_Click(object sender, EventArgs e)
        {
            if (treeViewFilters.SelectedNode != null && treeViewFilters.SelectedNode.Parent != null)
            {
                TreeNode crtNode = treeViewFilters.SelectedNode;
                TreeNode parent = treeViewFilters.SelectedNode.Parent;

                parent.Nodes.Remove(crtNode);
                parent.Nodes.Insert(treeViewFilters.SelectedNode.Parent.Nodes.Count, crtNode);
                treeViewFilters.SelectedNode = crtNode;
            }
        }

        private void moveUpToolStripMenuItem_Click(object sender, EventArgs e)
        {
            if (treeViewFilters.SelectedNode != null && treeViewFilters.SelectedNode.Parent != null)
            {
                TreeNode crtNode = treeViewFilters.SelectedNode;
                // The index is read before the removal. Example: a node at index 3 is inserted
                // again at 2.
                int pos = crtNode.Index;
                if (pos > 0)
                {
                    TreeNode parent = treeViewFilters.SelectedNode.Parent;
                    parent.Nodes.Remove(crtNode);
                    parent.Nodes.Insert(pos - 1, crtNode);
                    treeViewFilters.SelectedNode = crtNode;
                }
            }
        }

        private void moveDownToolStripMenuItem_Click(object sender, EventArgs e)
        {
            if (treeViewFilters.SelectedNode != null && treeViewFilters.SelectedNode.Parent != null)
            {
                TreeNode prevNode = treeViewFilters.SelectedNode;
                int pos = prevNode.Index;
                TreeNode parent = treeViewFilters.SelectedNode.Parent;

                // After the removal, the later siblings shift down by one, so inserting at pos + 1
                // places the node after its former next sibling. Example: [a, b, c] moving a gives
                // [b, a, c].
                if (pos < parent.Nodes.Count - 1)
                {
                    parent.Nodes.Remove(prevNode);
                    parent.Nodes.Insert(pos + 1, prevNode);
                    treeViewFilters.SelectedNode = prevNode;
                }
            }
        }

        private void buttonSep_Click(object sender, EventArgs e)
        {
            TreeNode prevNode = treeViewFilters.SelectedNode;
            // With no node selected there is no parent, and nothing is inserted.
            TreeNode parent = prevNode != null ? prevNode.Parent : null;

            if (prevNode != null && parent != null && prevNode.Index < parent.Nodes.Count - 1)
            {
                TreeNode crtNode = new TreeNode();
                crtNode.Name = "Separator";
                crtNode.Text = "--------------------------------";
                parent.Nodes.Insert(prevNode.Index + 1, crtNode);
                treeViewFilters.SelectedNode = crtNode;
                SetDirty();
            }
        }

        /// <summary>
        /// Turns on label editing only for this edit. treeViewFilters_AfterLabelEdit turns it off
        /// again.
        /// </summary>
        private void renameToolStripMenuItem_Click(object sender, EventArgs e)
        {
            TreeNode crtNode = treeViewFilters.SelectedNode;

            if (crtNode != null && crtNode.Name.ToLower() == "separator")
            {
                treeViewFilters.LabelEdit = true;
                crtNode.BeginEdit();
            }
        }

        private void treeViewFilters_AfterLabelEdit(object sender, NodeLabelEditEventArgs e)
        {
            // Turning editing off here means a plain click cannot start a label edit on other
            // nodes.
            treeViewFilters.LabelEdit = false;
        }

        private TreeNode GetNextNode(TreeNode crt)
        {
            if (crt.Nodes.Count > 0)
            {
                return crt.Nodes[0];
            }

            TreeNode parent = crt.Parent;
            while (parent != null)
            {
                for (int i = 0; i < parent.Nodes.Count - 1; i++)
                {
                    if (parent.Nodes[i] == crt)
                    {
                        return parent.Nodes[i + 1];
                    }
                }

                crt = parent;
                parent = crt.Parent;
            }

            return null;
        }

        private TreeNode GetPrevNode(TreeNode crt)
        {
            TreeNode found = null;

            TreeNode parent = crt.Parent;
            while (parent != null)
            {
                if (parent.Nodes.Count > 0 && parent.Nodes[0] == crt)
                {
                    return parent;
                }

                for (int i = 1; i < parent.Nodes.Count; i++)
                {
                    if (crt == parent.Nodes[i])
                    {
                        found = parent.Nodes[i - 1];
                        break;
                    }
                }
                if (found != null)
                {
                    break;
                }

                crt = parent;
                parent = crt.Parent;
            }

            if (found != null)
            {
                while (true)
                {
                    if (found.Nodes.Count == 0)
                    {
                        break;
                    }

                    found = found.Nodes[found.Nodes.Count - 1];
                }
            }
            return found;
        }

        private void openLayoutToolStripMenuItem_Click(object sender, EventArgs e)
        {
            if (treeViewFilters.SelectedNode != null && treeViewFilters.SelectedNode.Parent != null)
            {
                OpenLayout?.Invoke(comboBoxLayouts.Text);
            }
        }

        /// <summary>
        /// ChangeCondition writes the new mode into the node first. UpdateFields then parses the
        /// node again, so the text and case controls follow the EMPTY mode.
        /// </summary>
        private void comboBoxMode_SelectedIndexChanged(object sender, EventArgs e)
        {
            ChangeCondition();
            UpdateFields();
            SetDirty();
        }

        /// <summary>
        /// The checkbox is written as the IGNORECASE value.
        /// </summary>
        private void checkBoxCase_CheckedChanged(object sender, EventArgs e)
        {
            ChangeCondition();
            SetDirty();
        }

        /// <summary>
        /// Suggests a file name made of the template name and "_", followed by the current time in
        /// the yyyyMMdd_HHmmss pattern. The file is written only after the dialog returns OK.
        /// </summary>
        private void buttonSave_Click(object sender, EventArgs e)
        {
            using (SaveFileDialog saveFile = new SaveFileDialog())
            {
                saveFile.Filter = PDFmdxCore.Properties.Resources.filterFiles;

                string fileName = "";
                if (GetTemplate != null)
                {
                    fileName = GetTemplate() + "_";
                }
                fileName += DateTime.Now.ToString("yyyyMMdd_HHmmss");
                saveFile.FileName = fileName;
                if (saveFile.ShowDialog() == System.Windows.Forms.DialogResult.OK)
                {
                    // GetFilter fills a root BrimelorFilter from the tree, which is then saved
                    // under a "PDFmdxFilters" element.
                    PDFmdx.BrimelorFilter filter = new PDFmdx.BrimelorFilter(false, "Root", "", "", 1, "", 0, true);
                    GetFilter(filter, null);

                    System.Xml.XmlDocument doc = new System.Xml.XmlDocument();
                    System.Xml.XmlElement el = doc.CreateElement("PDFmdxFilters");
                    PDFmdx.BrimelorFilter.SaveFilters(el, filter);
                    doc.AppendChild(el);
                    doc.Save(saveFile.FileName);
                }
            }
        }

        private void buttonLoad_Click(object sender, EventArgs e)
        {
            using (OpenFileDialog openFile = new OpenFileDialog())
            {
                openFile.Filter = PDFmdxCore.Properties.Resources.filterFiles;
                if (openFile.ShowDialog() == System.Windows.Forms.DialogResult.OK)
                {
                    try
                    {
                        PDFmdx.BrimelorFilter filter = new PDFmdx.BrimelorFilter(false, "Root", "", "", 1, "", 0, true);
                        System.Xml.XmlDocument doc = new System.Xml.XmlDocument();
                        // A null XmlResolver means the document's external references, such as a
                        // DTD, are not resolved while loading.
                        doc.XmlResolver = null;
                        doc.Load(openFile.FileName);

                        // Parsing happens before SetFilter clears the tree, so when LoadFilters or
                        // doc.Load throws, the current tree stays unchanged.
                        PDFmdx.BrimelorFilter.LoadFilters(doc.DocumentElement, filter);

                        this.SetFilter(filter, null);
                    }
                    catch (Exception ex)
                    {
                        // Any failure while loading is reported as a message box instead of being
                        // passed to the caller.
                        MessageBox.Show(ex.Message);
                    }
                }
            }
        }

        /// <summary>
        /// Toggling NOT adds or removes the "NOT;" prefix through ChangeCondition.
        /// </summary>
        private void checkBoxNot_CheckedChanged(object sender, EventArgs e)
        {
            ChangeCondition();
            SetDirty();
        }

        /// <summary>
        /// The chosen level index picks the LEVEL value from levels.
        /// </summary>
        private void comboBoxSliding_SelectedIndexChanged(object sender, EventArgs e)
        {
            ChangeCondition();
            SetDirty();
        }
    }
}
