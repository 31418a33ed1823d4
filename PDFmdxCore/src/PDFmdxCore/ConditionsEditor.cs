/*
 * Lets a user build and edit a tree of conditions for a template, combined under OR and AND nodes
 * and broken up by separator nodes, and choose how a document is split. Each condition lives only
 * as the text of a tree node, a semicolon list such as
 * "NOT;TYPE=DS;TEXT=...;PAGES=...;AREA=...;WILDCARDS;LAYOUT=...;FUZZY=n". UpdateFields parses that
 * text into the editing controls, and ChangeCondition rebuilds it from them whenever a control
 * changes. SetCondition and GetCondition convert between the tree and a BrimelorCondition
 * hierarchy, which the save and load buttons write to and read from XML. The allowEvent flag stops
 * handlers from rewriting the selected node while its fields are filled in code, and most edits
 * raise Dirty for the host.
 */
using PDFmdx;
using PDFmdxCore.Properties;
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Windows.Forms;

namespace PDFmdxCore
{
    public partial class ConditionsEditor : UserControl
    {
        /// <summary>
        /// When false, ChangeCondition returns at once and the checkBoxDetection, checkBoxSplit,
        /// checkBoxSlid, checkBoxSub, checkBoxSplitRemovePages, checkBoxBlank and
        /// numericUpDownRemovePages handlers skip their work. Filling controls from a node
        /// therefore does not write back into it. The text, pages, area, layout, wildcard, delete,
        /// tolerance and NOT handlers still call SetDirty whatever its value.
        /// </summary>
        private bool allowEvent = true;
        /// <summary>
        /// Detached node holding the last copied or cut subtree. Copy stores a deep copy, while cut
        /// keeps the removed node itself. A non-null value enables paste, and the node feeds the
        /// clipboard tooltip.
        /// </summary>
        private TreeNode clipboardNode = null;

        /// <summary>
        /// Raised through SetDirty after edits so the host can mark the template as changed. It is
        /// null while no handler is attached.
        /// </summary>
        public delegate void DirtyDelegate();
        public event DirtyDelegate Dirty = null;
        /// <summary>
        /// Called by buttonSave_Click for a name that prefixes the proposed file name. When nothing
        /// is attached, the file name is only the timestamp.
        /// </summary>
        public delegate string GetTemplateDelegate();
        public event GetTemplateDelegate GetTemplate = null;
        /// <summary>
        /// Raised by the context menu's open-layout item, carrying the layout name currently shown
        /// in comboBoxLayouts.
        /// </summary>
        public delegate void OpenLayoutDelegate(string layout);
        public event OpenLayoutDelegate OpenLayout = null;

        #region Public methods

        #region Constructor

        /// <summary>
        /// Constructor
        /// </summary>
        public ConditionsEditor()
        {
            InitializeComponent();
        }

        #endregion

        #region Layouts management for editing

        /// <summary>
        /// Rename Layout in layouts list
        /// </summary>
        /// <param name="oldName">Current layout name</param>
        /// <param name="newName">New layout name</param>
        public void RenameLayout(string oldName, string newName)
        {
            // Rewrites the layout name inside every condition node first, then updates the layout
            // list. Each node rename raises Dirty.
            foreach (TreeNode tn in treeViewConditions.Nodes)
                RenameLayout(tn, oldName, newName);

            // The displayed layout is remembered so it can be reselected after the list changes.
            // If it was the renamed layout, the new name is reselected instead.
            string crt = comboBoxLayouts.Text;
            if (crt == oldName)
                crt = newName;

            // Index 0 is never touched, since loops over layout names start at 1. Only the first
            // matching entry is removed.
            for (int i = 1; i < comboBoxLayouts.Items.Count; i++)
                if (comboBoxLayouts.Items[i].ToString() == oldName)
                {
                    comboBoxLayouts.Items.RemoveAt(i);
                    break;
                }

            // The new name is added even when the old name was not in the list.
            comboBoxLayouts.Items.Add(newName);

            // Setting SelectedIndex raises comboBoxLayouts_SelectedIndexChanged. Through
            // ChangeCondition, that handler can rewrite the selected condition's text from the
            // controls.
            if (crt.Length == 0)
                comboBoxLayouts.SelectedIndex = 0;
            else
                for (int i = 1; i < comboBoxLayouts.Items.Count; i++)
                    if (comboBoxLayouts.Items[i].ToString() == crt)
                    {
                        comboBoxLayouts.SelectedIndex = i;
                        break;
                    }
        }

        /// <summary>
        /// Rename Layout in layouts list
        /// </summary>
        /// <param name="tn">Current node</param>
        /// <param name="oldName">Current layout name</param>
        /// <param name="newName">New layout name</param>
        private void RenameLayout(TreeNode tn, string oldName, string newName)
        {
            // Only nodes whose layout parameter is "LAYOUT=old", at the end or followed by another
            // parameter, are renamed. pos1 + 7 skips the length of "LAYOUT=".
            int pos1 = tn.Text.IndexOf("LAYOUT=" + oldName + ";");
            // Example: for a text ending "LAYOUT=Inv" with oldName "Inv", pos1 = Length - 3 - 7,
            // which is the index of the "L" in "LAYOUT=".
            if (pos1 < 0 && tn.Text.EndsWith("LAYOUT=" + oldName))
                pos1 = tn.Text.Length - oldName.Length - 7;
            if (pos1 >= 0)
            {
                // Example: "TYPE=D;LAYOUT=Inv;FUZZY=2" with "Inv" renamed to "Bill" gives pos1 7.
                // It keeps the first 14 characters "TYPE=D;LAYOUT=", inserts "Bill", and appends
                // the text from index 17, ";FUZZY=2". Matching here is case-sensitive.
                tn.Text = tn.Text.Substring(0, pos1 + 7) + newName + tn.Text.Substring(pos1 + 7 + oldName.Length);
                SetDirty();
            }

            // Recurses into children so conditions nested under OR and AND nodes are renamed too.
            foreach (TreeNode t2 in tn.Nodes)
                RenameLayout(t2, oldName, newName);
        }

        /// <summary>
        /// Delete Layout from layouts list
        /// </summary>
        /// <param name="name">Current layout name</param>
        public void DeleteLayout(string name)
        {
            // Matching nodes are gathered first and removed after the walk, because removing nodes
            // from a Nodes collection while enumerating it would change it under the enumeration.
            List<TreeNode> forDel = new List<TreeNode>();
            foreach (TreeNode tn in treeViewConditions.Nodes)
                DeleteLayout(tn, name, forDel);

            // Removing a node also removes its whole subtree.
            foreach (TreeNode tn in forDel)
                tn.Parent.Nodes.Remove(tn);

            for (int i = 1; i < comboBoxLayouts.Items.Count; i++)
                if (comboBoxLayouts.Items[i].ToString() == name)
                {
                    comboBoxLayouts.Items.RemoveAt(i);
                    treeViewConditions.SelectedNode = null; // as Combo for condition may be replaced with another
                    break;
                }

            // Dirty is raised and the optimisation notice rechecked even when no node matched.
            SetDirty();
            CheckTree();
        }

        /// <summary>
        /// Add a Layout for current template
        /// </summary>
        /// <param name="name">Current layout name</param>
        public void AddLayout(string name)
        {
            // No check for an existing entry with the same name is made.
            comboBoxLayouts.Items.Add(name);
        }

        /// <summary>
        /// Check for Layout name in node
        /// </summary>
        /// <param name="tn">Current node</param>
        /// <param name="name">Current layout name</param>
        /// <param name="forDel">Collection of node to be deleted</param>
        private void DeleteLayout(TreeNode tn, string name, List<TreeNode> forDel)
        {
            // Parameters are compared whole and case-insensitively. So "LAYOUT=Inv" matches a
            // layout named "inv", but "LAYOUT=Invoice" does not match "Inv".
            string[] paramList = tn.Text.Split(';');
            foreach (string s in paramList)
                if (s.ToLower() == "layout=" + name.ToLower())
                {
                    forDel.Add(tn);
                    break;
                }

            // Children are scanned even when their parent is already marked, so a descendant can
            // be listed as well.
            foreach (TreeNode tn2 in tn.Nodes)
                DeleteLayout(tn2, name, forDel);
        }

        #endregion

        #region Tree operations

        /// <summary>
        /// Compact AND/OR node of same type
        /// </summary>
        private bool Compact(TreeNode tn)
        {
            // Simplifies one subtree and reports whether it removed or hoisted a node. Merges of
            // same-type siblings further down are performed but do not set change.
            bool change = false;
            if (tn.Nodes.Count == 0)                        //  No child node
            {
                // Conditions and separators are kept as leaves. Any other childless node, such as
                // an empty OR or AND, is dropped.
                if (tn.Name.ToLower() != "condition" && tn.Name.ToLower() != "separator") // On OR/AND/BRACE nodes delete
                {
                    change = true;
                    tn.Remove();
                }
            }
            else if (tn.Nodes.Count == 1)
            {
                // The lone child is appended at the end of the grandparent's list, not at the
                // removed node's position. Example: Root(OR(a), b) becomes Root(b, a).
                change = true;                              // Only 1 node - move to parent
                TreeNode newNode = tn.Nodes[0];
                newNode.Remove();
                tn.Parent.Nodes.Add(newNode);
                tn.Remove();
            }
            else                                            // If more then 1 compact all child nodes
            {
                foreach (TreeNode n in tn.Nodes)
                    if (n != null)
                        if (Compact(n))
                            change = true;
            }

            List<TreeNode> ordNodes = new List<TreeNode>(); // Where have 2 or more child OR nodes
            List<TreeNode> andNodes = new List<TreeNode>(); // Where have 2 or more child AND nodes

            foreach (TreeNode n in tn.Nodes)
            {
                // OR children are collected only when this node is not AND, and AND children only
                // when it is not OR. Under Root, OR(a,b) and OR(c) merge into OR(a,b,c), while
                // under an AND two OR children are kept apart. Merging them there would change the
                // result, since AND(OR(a,b),OR(c,d)) differs from AND(OR(a,b,c,d)).
                if (n.Text == "OR" && n.Parent.Text != "AND")
                    ordNodes.Add(n);
                if (n.Text == "AND" && n.Parent.Text != "OR")
                    andNodes.Add(n);
            }

            if (ordNodes.Count > 1)
            {
                // Children of every later OR are moved into the first one. They are copied to a
                // list first so the source collection is not altered while enumerated.
                TreeNode ordDest = ordNodes[0];
                for (int i = 1; i < ordNodes.Count; i++)
                {
                    List<TreeNode> moveNodes = new List<TreeNode>();
                    foreach (TreeNode n in ordNodes[i].Nodes)
                        moveNodes.Add(n);

                    foreach (TreeNode n in moveNodes)
                    {
                        ordNodes[i].Nodes.Remove(n);
                        ordDest.Nodes.Add(n);
                    }
                }

                // The emptied OR nodes are removed only after all their children have moved.
                for (int i = 1; i < ordNodes.Count; i++)
                    ordNodes[i].Remove();
            }

            if (andNodes.Count > 1)
            {
                // Same merge as for OR nodes, applied to AND children.
                TreeNode andDest = andNodes[0];
                for (int i = 1; i < andNodes.Count; i++)
                {
                    List<TreeNode> moveNodes = new List<TreeNode>();
                    foreach (TreeNode n in andNodes[i].Nodes)
                        moveNodes.Add(n);

                    foreach (TreeNode n in moveNodes)
                    {
                        andNodes[i].Nodes.Remove(n);
                        andDest.Nodes.Add(n);
                    }
                }

                for (int i = 1; i < andNodes.Count; i++)
                    andNodes[i].Remove();
            }

            return change;
        }

        /// <summary>
        /// Compact tree of conditions
        /// </summary>
        public void CompactTree()
        {
            // Repeats full passes over the top node's children until a pass removes or hoists
            // nothing. One removal can leave a parent with one child or none, which only a later
            // pass handles.
            bool change = true;
            do
            {
                change = false;
                foreach (TreeNode tn in treeViewConditions.Nodes[0].Nodes)
                    if (tn != null)
                        if (Compact(tn))
                            change = true;
            } while (change);
        }

        /// <summary>
        /// Select tree of conditions
        /// </summary>
        public void SelectRoot()
        {
            // Expects the top node to have at least one child.
            treeViewConditions.SelectedNode = treeViewConditions.Nodes[0].Nodes[0];
        }

        /// <summary>
        /// Set condition
        /// </summary>
        /// <param name="con">Condition</param>
        /// <param name="tn">Tree node</param>
        public void SetCondition(BrimelorCondition con, TreeNode tn)
        {
            // Handlers fired while the tree is rebuilt must not rewrite node text from the
            // controls.
            allowEvent = false;

            // A null node means the whole tree is replaced: the top node is cleared and refilled.
            // Only this outermost call runs CheckTree at the end.
            bool rootNode = tn == null;

            if (tn == null)
            {
                tn = treeViewConditions.Nodes[0];
                tn.Nodes.Clear();
            }

            foreach (BrimelorCondition brimelor in con.Conditions)
            {
                TreeNode child = new TreeNode();
                child.Name = brimelor.Name;

                // OR and AND become container nodes labelled with their name, then are filled by a
                // recursive call.
                if (brimelor.Name == "OR" || brimelor.Name == "AND")
                {
                    child.Text = child.Name;
                    tn.Nodes.Add(child);
                    SetCondition(brimelor, child);
                }
                else if (brimelor.Name == "Condition")
                {
                    child.Name = "Condition";
                    // Example: Not false, Type "DS", Text "Total", Pages "1-$", Field "Amount",
                    // Wild true, empty Layout, Toler true and Distance 2 give
                    // "TYPE=DS;TEXT=Total;PAGES=1-$;AREA=Amount;WILDCARDS;FUZZY=2". The LAYOUT and
                    // FUZZY parts appear only when set.
                    child.Text = (brimelor.Not ? "NOT;" : "") + "TYPE=" + brimelor.Type + ";TEXT=" + brimelor.Text + ";PAGES=" + brimelor.Pages + ";AREA=" + brimelor.Field + (brimelor.Wild ? ";WILDCARDS" : "") +
                                    (brimelor.Layout.Length > 0 ? ";LAYOUT=" + brimelor.Layout : "") + (brimelor.Toler ? ";FUZZY=" + brimelor.Distance.ToString() : "");
                    tn.Nodes.Add(child);
                }
                else
                {
                    // Any other name, such as a separator, uses the condition's Text as the node
                    // label.
                    child.Name = brimelor.Name;
                    child.Text = brimelor.Text;
                    tn.Nodes.Add(child);
                }
            }

            tn.Expand();

            allowEvent = true;

            if (rootNode)
                CheckTree();
        }

        /// <summary>
        /// Get condition
        /// </summary>
        /// <param name="con">Condition</param>
        /// <param name="tn">Tree node</param>
        public void GetCondition(BrimelorCondition con, TreeNode tn)
        {
            // A null node starts from the top node. con receives one child per tree node,
            // recursing for containers so the hierarchy is mirrored.
            if (tn == null)
                tn = treeViewConditions.Nodes[0];

            foreach (TreeNode node in tn.Nodes)
            {
                if (node.Name == "Condition")
                {
                    // Indexes passed to GetParam are positions in this array: 0 is TEXT and 5 is
                    // FUZZY.
                    string[] paramList = { ";TEXT=", ";PAGES=", ";AREA=", ";WILDCARDS", ";LAYOUT=", ";FUZZY=" };

                    string text = node.Text;

                    // A leading "NOT;" is stripped so the remainder starts with "TYPE=", which the
                    // type extraction below relies on.
                    bool not = false;
                    if (text.StartsWith("NOT;"))
                    {
                        not = true;
                        text = text.Substring(4);
                    }

                    int pos = text.IndexOf(";TEXT=");
                    bool toler = false;
                    int distance = 2;

                    // A FUZZY part turns tolerance on with its parsed value. Without one,
                    // tolerance stays off with the default distance 2. int.Parse throws if the
                    // value is not an integer.
                    string d = BrimelorCondition.GetParam(text, paramList, 5);
                    if (d.Length > 0)
                    {
                        toler = true;
                        distance = int.Parse(d);
                    }

                    // Substring(5, pos - 5) takes the text between "TYPE=" and ";TEXT=". For
                    // "TYPE=DS;TEXT=x", pos is 7 and the type is "DS". WILDCARDS carries no value,
                    // so it becomes a flag by whether GetParam returns any text for it.
                    con.AddCondition(new BrimelorCondition(not, text.Substring(5, pos - 5), node.Name,
                            BrimelorCondition.GetParam(text, paramList, 0), // TEXT
                            BrimelorCondition.GetParam(text, paramList, 1), // PAGES
                            BrimelorCondition.GetParam(text, paramList, 2), // AREA
                            BrimelorCondition.GetParam(text, paramList, 3).Length > 0, // WILDCARDS
                            BrimelorCondition.GetParam(text, paramList, 4), // LAYOUT
                            toler, distance));

                }
                else if (node.Name.ToLower() != "separator")
                {
                    // OR and AND nodes become containers carrying only the node name, with default
                    // values, and are then filled recursively.
                    BrimelorCondition newCond = new BrimelorCondition(false, "", node.Name, "", "", "", false, "", false, 2);
                    con.AddCondition(newCond);

                    GetCondition(newCond, node);
                }
                else
                    con.AddCondition(new BrimelorCondition(false, "", node.Name, node.Text, "", "", false, "", false, 0));
            }

        }

        #endregion

        #region Fields management

        /// <summary>
        /// Update filed values from tree node
        /// </summary>
        public void UpdateFields()
        {
            // Button states follow the selection and are set while events are off.
            allowEvent = false;
            // A selected separator allows Delete but no new conditions, OR or AND nodes.
            if (treeViewConditions.SelectedNode != null && treeViewConditions.SelectedNode.Name.ToLower() == "separator")
            {
                buttonCond.Enabled = false;
                buttonDelete.Enabled = true;

                buttonOr.Enabled = false;
                buttonAnd.Enabled = false;
            }
            else
            {
                buttonOr.Enabled = treeViewConditions.SelectedNode != null;
                buttonAnd.Enabled = treeViewConditions.SelectedNode != null;

                // The top node can never be deleted, and a condition can be added directly under
                // it only while it is empty.
                if (treeViewConditions.SelectedNode == treeViewConditions.Nodes[0])
                {
                    buttonDelete.Enabled = false;
                    if (treeViewConditions.SelectedNode.Nodes.Count > 0)
                        buttonCond.Enabled = false;
                    else
                        buttonCond.Enabled = true;
                }
                else
                    buttonDelete.Enabled = true;
            }

            // Conditions and separators never receive a child condition, while any other node
            // except the top node, such as OR or AND, can.
            if (treeViewConditions.SelectedNode != null &&
                    (treeViewConditions.SelectedNode.Name == "Condition" || treeViewConditions.SelectedNode.Name == "Separator"))
                buttonCond.Enabled = false;
            else if (treeViewConditions.SelectedNode != treeViewConditions.Nodes[0])
                buttonCond.Enabled = true;

            // A separator is inserted beside the selected node inside its parent, so it needs a
            // node that has a parent.
            buttonSep.Enabled = treeViewConditions.SelectedNode != null && treeViewConditions.SelectedNode.Parent != null;

            if (treeViewConditions.SelectedNode != null && treeViewConditions.SelectedNode.Name == "Condition")
            {
                // A selected condition's text is parsed the same way as in GetCondition and copied
                // into the controls.
                string text = treeViewConditions.SelectedNode.Text;

                bool not = false;
                if (text.StartsWith("NOT;"))
                {
                    not = true;
                    text = text.Substring(4);
                }

                string[] paramList = { ";TEXT=", ";PAGES=", ";AREA=", ";WILDCARDS", ";LAYOUT=", ";FUZZY=" };
                int pos = text.IndexOf(";TEXT=");

                string type = text.Substring(5, pos - 5);
                string condText = BrimelorCondition.GetParam(text, paramList, 0);
                string pages = BrimelorCondition.GetParam(text, paramList, 1);
                string area = BrimelorCondition.GetParam(text, paramList, 2);
                bool wild = BrimelorCondition.GetParam(text, paramList, 3).Length > 0;
                string layout = BrimelorCondition.GetParam(text, paramList, 4);

                // Each type letter maps to one checkbox: D, S, G, R and U. Example: "DS" checks
                // only checkBoxDetection and checkBoxSplit.
                checkBoxDetection.Checked = type.Contains("D");
                checkBoxSplit.Checked = type.Contains("S");
                checkBoxSlid.Checked = type.Contains("G");
                checkBoxDelete.Checked = type.Contains("R");
                checkBoxSub.Checked = type.Contains("U");

                textBoxText.Text = condText;
                textBoxPages.Text = pages;

                checkBoxSplitRemovePages.Enabled = true;

                // Without a FUZZY part, tolerance is unchecked and the distance reset to 2, the
                // default used everywhere else.
                string t2 = BrimelorCondition.GetParam(text, paramList, 5);
                if (t2.Length > 0)
                {
                    checkBoxToler.Checked = true;
                    numericUpDownToler.Value = int.Parse(t2);
                }
                else
                {
                    checkBoxToler.Checked = false;
                    numericUpDownToler.Value = 2;
                }

                // An area not in the list, such as the empty area of a new condition, leaves the
                // area combo without a selection.
                bool found = false;
                foreach (var field in comboBoxArea.Items)
                    if (field.ToString() == area)
                    {
                        comboBoxArea.SelectedItem = field;
                        found = true;
                        break;
                    }
                if (!found)
                    comboBoxArea.SelectedIndex = -1;

                found = false;
                // A missing or unknown layout selects index 0, the entry that ChangeCondition
                // writes as no layout.
                foreach (var field in comboBoxLayouts.Items)
                    if (field.ToString() == layout)
                    {
                        comboBoxLayouts.SelectedItem = field;
                        found = true;
                        break;
                    }
                if (!found)
                    comboBoxLayouts.SelectedIndex = 0;

                labelType.Enabled = checkBoxDetection.Enabled = checkBoxSplit.Enabled =
                    checkBoxSlid.Enabled = checkBoxDelete.Enabled = checkBoxSub.Enabled = true;

                labelText.Enabled = textBoxText.Enabled =
                    labelPages.Enabled = textBoxPages.Enabled =
                    labelArea.Enabled = comboBoxArea.Enabled =
                    labelLayout.Enabled = comboBoxLayouts.Enabled = true;

                checkBoxWild.Enabled = true;
                checkBoxWild.Checked = wild;

                checkBoxToler.Enabled = true;

                checkBoxNot.Enabled = true;
                checkBoxNot.Checked = not;

                // Run after checkBoxWild is set from the node: an area starting with "<" forces
                // wildcards on and locks the box.
                EnableWild();
            }
            else
            {
                // For containers, separators or no selection, the fields are cleared and disabled,
                // and area falls back to the first list entry.
                textBoxText.Text = "";
                textBoxPages.Text = "";
                if (comboBoxArea.Items.Count > 0)
                    comboBoxArea.SelectedIndex = 0;

                labelType.Enabled = checkBoxDetection.Enabled = checkBoxSplit.Enabled =
                    checkBoxSlid.Enabled = checkBoxDelete.Enabled = checkBoxSub.Enabled = false;

                checkBoxDetection.Checked = checkBoxSplit.Checked = checkBoxSlid.Checked =
                    checkBoxDelete.Checked = false;

                labelText.Enabled = textBoxText.Enabled =
                    labelPages.Enabled = textBoxPages.Enabled =
                    labelArea.Enabled = comboBoxArea.Enabled =
                    labelLayout.Enabled = comboBoxLayouts.Enabled = false;

                checkBoxWild.Enabled = false;

                checkBoxToler.Enabled = false;
                numericUpDownToler.Value = 2;

                checkBoxNot.Enabled = false;
                checkBoxNot.Checked = false;
            }
            allowEvent = true;
        }

        /// <summary>
        /// Show new node fields
        /// </summary>
        private void treeViewConditions_AfterSelect(object sender, TreeViewEventArgs e)
        {
            // Each selection change reloads the controls and button states from the newly selected
            // node.
            UpdateFields();
        }

        /// <summary>
        /// Insert an OR node
        /// </summary>
        private void buttonOr_Click(object sender, EventArgs e)
        {
            // With a node named Root selected, all its children move under a new OR. With a
            // condition selected, the condition is wrapped in a new OR appended at the end of its
            // parent. With any other node, an empty OR child is added and selected.
            TreeNode crt = treeViewConditions.SelectedNode;
            if (crt != null)
            {
                if (crt.Name == "Root")
                {
                    // Children are copied out before Clear so they can be reattached. A TreeNode
                    // must be detached before it can be added to another parent.
                    TreeNode[] chs = new TreeNode[crt.Nodes.Count];
                    if (crt.Nodes.Count > 0)
                    {
                        // All existing children of the root move into the new OR.
                        crt.Nodes.CopyTo(chs, 0);
                        crt.Nodes.Clear();
                    }

                    TreeNode or = crt.Nodes.Add("OR");
                    or.Name = "OR";
                    foreach (TreeNode ch in chs)
                    {
                        or.Nodes.Add(ch);
                        ch.Expand();
                    }

                    crt.Expand();
                    or.Expand();
                    SetDirty();
                }
                else if (crt.Name == "Condition")
                {
                    if (crt.Parent != null)
                    {
                        // The OR is added before the condition is removed, while crt.Parent still
                        // refers to the parent.
                        TreeNode or = crt.Parent.Nodes.Add("OR");

                        crt.Parent.Nodes.Remove(crt);
                        or.Name = "OR";
                        or.Nodes.Add(crt);

                        crt.Expand();
                        or.Expand();
                        SetDirty();
                    }
                }
                else
                {
                    TreeNode ch = crt.Nodes.Add("OR");
                    ch.Name = "OR";
                    treeViewConditions.SelectedNode = ch;
                    SetDirty();
                    crt.Expand();
                }
            }
            // The optimisation notice is shown after every click, whatever was added. CheckTree
            // recomputes it on later edits.
            labelOpt.Visible = true;
        }

        /// <summary>
        /// Insert AND node
        /// </summary>
        private void buttonAnd_Click(object sender, EventArgs e)
        {
            // Same three cases as buttonOr_Click, producing an AND node. In the condition case,
            // the local named or holds the new AND.
            TreeNode crt = treeViewConditions.SelectedNode;
            if (crt != null)
            {
                if (crt.Name == "Root")
                {
                    TreeNode[] chs = new TreeNode[crt.Nodes.Count];
                    if (crt.Nodes.Count > 0)
                    {
                        // All existing children of the root move into the new AND.
                        crt.Nodes.CopyTo(chs, 0);
                        crt.Nodes.Clear();
                    }

                    TreeNode and = crt.Nodes.Add("AND");
                    and.Name = "AND";
                    foreach (TreeNode ch in chs)
                    {
                        and.Nodes.Add(ch);
                        ch.Expand();
                    }

                    crt.Expand();
                    and.Expand();
                    SetDirty();
                }
                else if (crt.Name == "Condition")
                {
                    if (crt.Parent != null)
                    {
                        TreeNode or = crt.Parent.Nodes.Add("AND");

                        crt.Parent.Nodes.Remove(crt);
                        or.Name = "AND";
                        or.Nodes.Add(crt);

                        crt.Expand();
                        or.Expand();
                        SetDirty();
                    }
                }
                else
                {
                    TreeNode ch = crt.Nodes.Add("AND");
                    ch.Name = "AND";
                    treeViewConditions.SelectedNode = ch;
                    SetDirty();
                    crt.Expand();
                }
            }
            labelOpt.Visible = true;
        }

        /// <summary>
        /// Check for node condition
        /// </summary>
        /// <param name="tn">Current node</param>
        /// <returns>True if an AND/OR node has less than 2 children</returns>
        private bool Check(TreeNode tn)
        {
            // True when this node, or any OR or AND below it, has fewer than two children, which
            // Compact would remove or hoist. Recursion descends only through OR and AND nodes.
            if (tn.Text == "OR" || tn.Text == "AND")
                if (tn.Nodes.Count < 2)
                    return true;

            foreach (TreeNode t in tn.Nodes)
                if (t.Name.ToLower() == "Separator")
                { }
                else if (t.Text == "OR" || t.Text == "AND")
                    if (Check(t))
                        return true;

            return false;
        }

        /// <summary>
        /// Check tree for AND/OR nodes that can be optimized
        /// </summary>
        private void CheckTree()
        {
            // onlyOR records whether any OR or AND node under the top node has fewer than two
            // children, and labelOpt shows exactly that.
            bool onlyOR = false;

            foreach (TreeNode tn in treeViewConditions.Nodes[0].Nodes)
                if (Check(tn))
                {
                    onlyOR = true;
                    break;
                }

            labelOpt.Visible = onlyOR;
        }

        /// <summary>
        /// Delete node condition
        /// </summary>
        private void buttonDelete_Click(object sender, EventArgs e)
        {
            // Removes whatever is selected. UpdateFields keeps the button disabled for the top
            // node.
            TreeNode crt = treeViewConditions.SelectedNode;
            if (crt != null)
            {
                crt.Remove();
                CheckTree();
                SetDirty();
            }
        }

        /// <summary>
        /// Insert new condition
        /// </summary>
        private void buttonCond_Click(object sender, EventArgs e)
        {
            TreeNode crt = treeViewConditions.SelectedNode;
            if (crt != null)
            {
                // A new condition starts as detection on the text "text" over pages "1-$" with no
                // area. Selecting it runs UpdateFields, which loads these values into the
                // controls.
                TreeNode ch = new TreeNode();
                ch.Name = "Condition";
                ch.Text = "TYPE=D;TEXT=text;PAGES=1-$;AREA=";
                crt.Nodes.Add(ch);
                treeViewConditions.SelectedNode = ch;
                SetDirty();
                CheckTree();
            }
        }

        /// <summary>
        /// Compact AND/OR node of same type
        /// </summary>
        private void buttonCompact_Click(object sender, EventArgs e)
        {
            // Dirty is raised even when compacting changed nothing.
            CompactTree();
            SetDirty();
            CheckTree();
        }
        #endregion

        #region Conditions manipulation

        /// <summary>
        /// Update wildcards state for current area
        /// </summary>
        private void EnableWild()
        {

            // Areas whose name starts with "<", such as the "<PAGE>" entry added by SetFields,
            // force wildcards on and lock the checkbox. Other areas only unlock it and leave its
            // state.
            if (comboBoxArea.Text.StartsWith("<"))
            {
                checkBoxWild.Checked = true;
                checkBoxWild.Enabled = false;
            }
            else
            {
                checkBoxWild.Enabled = true;
            }
        }

        /// <summary>
        /// Update condition when something changed
        /// </summary>
        private void ChangeCondition()
        {
            // Skipped while controls are being filled from a node.
            if (!allowEvent)
                return;

            // Same locking as EnableWild, repeated because the area may just have changed.
            if (comboBoxArea.Text.StartsWith("<"))
            {
                checkBoxWild.Checked = true;
                checkBoxWild.Enabled = false;
            }
            else
            {
                checkBoxWild.Enabled = true;
            }

            // Rebuilds the whole condition text from the controls. The top node is never
            // rewritten.
            TreeNode tn = treeViewConditions.SelectedNode;
            if (tn != null)
                if (tn != treeViewConditions.Nodes[0])
                {
                    // Type letters are always written in the order D, S, G, R, U, whatever order
                    // the node had before.
                    string type = "";
                    if (checkBoxDetection.Checked)
                        type += "D";
                    if (checkBoxSplit.Checked)
                        type += "S";
                    if (checkBoxSlid.Checked)
                        type += "G";
                    if (checkBoxDelete.Checked)
                        type += "R";
                    if (checkBoxSub.Checked)
                        type += "U";

                    string layout = "";
                    // Index 0 stands for no layout, so nothing is written for it.
                    if (comboBoxLayouts.SelectedIndex > 0)
                        layout = comboBoxLayouts.Text;
                    if (layout.Length > 0)
                        layout = ";LAYOUT=" + layout;

                    string tolerance = "";
                    if (checkBoxToler.Checked)
                        tolerance = ";FUZZY=" + numericUpDownToler.Value.ToString();


                    // Example: NOT on, Detection and Split on, text "Total", pages "1-$", area
                    // "Amount", no wildcards, no layout and tolerance 3 give
                    // "NOT;TYPE=DS;TEXT=Total;PAGES=1-$;AREA=Amount;FUZZY=3". With no area
                    // selected, the text holds "AREA=;".
                    tn.Text = (checkBoxNot.Checked ? "NOT;" : "") + "TYPE=" + type + ";TEXT=" + textBoxText.Text + ";PAGES=" + textBoxPages.Text +
                        ";AREA=" + (comboBoxArea.SelectedItem == null ? ";" : comboBoxArea.SelectedItem.ToString()) +
                        (checkBoxWild.Checked ? ";WILDCARDS" : "") + layout + tolerance;
                }
        }

        /// <summary>
        /// Update condition string when text changed
        /// </summary>
        private void textBoxText_TextChanged(object sender, EventArgs e)
        {
            // Every keystroke rewrites the selected node and raises Dirty.
            ChangeCondition();
            SetDirty();
        }

        /// <summary>
        /// Update condition string when pages changed
        /// </summary>
        private void textBoxPages_TextChanged(object sender, EventArgs e)
        {
            ChangeCondition();
            SetDirty();
        }

        /// <summary>
        /// Update condition string when area changed
        /// </summary>
        private void comboBoxArea_SelectedIndexChanged(object sender, EventArgs e)
        {
            ChangeCondition();
            SetDirty();
        }

        /// <summary>
        /// Update condition string when wildcards changed
        /// </summary>
        private void checkBoxWild_CheckedChanged(object sender, EventArgs e)
        {
            // Wildcards and tolerance exclude each other. Clearing tolerance runs
            // checkBoxToler_CheckedChanged, which also resets the distance to 2.
            if (checkBoxWild.Checked)
                checkBoxToler.Checked = false;

            ChangeCondition();
            SetDirty();
        }

        /// <summary>
        /// Set new fields
        /// </summary>
        /// <param name="areas">Fields list</param>
        public void SetFields(string[] areas)
        {
            // Current selections are remembered by text so they survive rebuilding both lists from
            // the new names.
            string area = comboBoxArea.Text;
            string splitArea = comboBoxSplitArea.Text;

            comboBoxArea.Items.Clear();
            // Only the area list gets the "<PAGE>" entry; the split area list holds just the given
            // names.
            comboBoxArea.Items.Add("<PAGE>");

            comboBoxSplitArea.Items.Clear();

            foreach (string a in areas)
            {
                comboBoxArea.Items.Add(a);
                comboBoxSplitArea.Items.Add(a);
            }

            for (int i = 0; i < comboBoxArea.Items.Count; i++)
                if (comboBoxArea.Items[i].ToString() == area)
                {
                    comboBoxArea.SelectedIndex = i;
                    break;
                }

            for (int i = 0; i < comboBoxSplitArea.Items.Count; i++)
                if (comboBoxSplitArea.Items[i].ToString() == splitArea)
                {
                    comboBoxSplitArea.SelectedIndex = i;
                    break;
                }

            // If the old area is gone, the first entry is selected, while the split area may stay
            // unselected. Selecting raises comboBoxArea_SelectedIndexChanged, which can rewrite
            // the selected condition.
            if (comboBoxArea.SelectedIndex < 0 && comboBoxArea.Items.Count > 0)
                comboBoxArea.SelectedIndex = 0;
        }

        /// <summary>
        /// Update conditions when field changed
        /// </summary>
        /// <param name="oldName">Old field name</param>
        /// <param name="newName">New field name</param>
        public void UpdateConditions(string oldName, string newName)
        {
            // Replaces oldName with newName as the AREA value in every condition below the top
            // node.
            UpdateConditions(treeViewConditions.Nodes[0], oldName, newName);
        }

        /// <summary>
        /// Update conditions when field changed
        /// </summary>
        /// <param name="treeNode">Current node</param>
        /// <param name="oldName">Old field name</param>
        /// <param name="newName">New field name</param>
        private void UpdateConditions(TreeNode treeNode, string oldName, string newName)
        {
            foreach (TreeNode tn in treeNode.Nodes)
            {
                // Nodes containing "AREA=" are edited in place, and others are searched
                // recursively. Example: in "TYPE=D;TEXT=x;PAGES=1;AREA=Amount;WILDCARDS", pos1 is
                // 22 and pos2 is 33, so the area is the 6 characters from 27, "Amount". Renaming
                // it to "Total" keeps ";WILDCARDS".
                int pos1 = tn.Text.IndexOf("AREA=");
                if (pos1 > 0)
                {
                    int pos2 = tn.Text.IndexOf(';', pos1 + 1);

                    string area = "";
                    if (pos2 > 0)
                        area = tn.Text.Substring(pos1 + 5, pos2 - pos1 - 5);
                    else
                        area = tn.Text.Substring(pos1 + 5);

                    if (area == oldName)
                        if (pos2 > 0)
                            tn.Text = tn.Text.Substring(0, pos1 + 5) + newName + tn.Text.Substring(pos2);
                        else
                            tn.Text = tn.Text.Substring(0, pos1 + 5) + newName;
                }
                else
                    UpdateConditions(tn, oldName, newName);
            }
        }

        /// <summary>
        /// Update condition type
        /// </summary>
        private void checkBoxDetection_CheckedChanged(object sender, EventArgs e)
        {
            // Skipped while fields are filled, so loading a node neither rewrites it nor raises
            // Dirty here.
            if (allowEvent)
            {
                ChangeCondition();
                SetDirty();
            }
        }

        /// <summary>
        /// Update condition type
        /// </summary>
        private void checkBoxSplit_CheckedChanged(object sender, EventArgs e)
        {
            if (allowEvent)
            {
                ChangeCondition();
                SetDirty();

                // The Split type decides whether any condition can split the document, so the
                // warning icons are refreshed.
                ShowWarnings();
            }
        }

        /// <summary>
        /// Update condition type
        /// </summary>
        private void checkBoxSlid_CheckedChanged(object sender, EventArgs e)
        {
            if (allowEvent)
            {
                // checkBoxSlid and checkBoxSub exclude each other. The other box is cleared with
                // events off so its handler does not rebuild the node a second time.
                if (checkBoxSlid.Checked)
                {
                    allowEvent = false;
                    checkBoxSub.Checked = false;
                    allowEvent = true;
                }

                ChangeCondition();
                SetDirty();
            }
        }

        /// <summary>
        /// Enable fields
        /// </summary>
        private void EnableSplit()
        {
            // Every split option depends on checkBoxSplitDocument. The page count also needs fixed
            // splitting, the split area needs area splitting, and the removed-page count needs
            // checkBoxSplitRemovePages.
            radioButtonFix.Enabled = checkBoxSplitDocument.Checked;
            numericUpDownPages.Enabled = checkBoxSplitDocument.Checked && radioButtonFix.Checked;
            radioButtonArea.Enabled = checkBoxSplitDocument.Checked;
            comboBoxSplitArea.Enabled = checkBoxSplitDocument.Checked && radioButtonArea.Checked;
            radioButtonCond.Enabled = checkBoxSplitDocument.Checked;
            checkBoxBlank.Enabled = checkBoxSplitDocument.Checked;
            checkBoxSplitRemovePages.Enabled = checkBoxSplitDocument.Checked;
            numericUpDownRemovePages.Enabled = checkBoxSplitDocument.Checked && checkBoxSplitRemovePages.Checked;
        }

        /// <summary>
        /// Update template when split status is changed
        /// </summary>
        private void checkBoxSplitDocument_CheckedChanged(object sender, EventArgs e)
        {
            EnableSplit();
            SetDirty();
            ShowWarnings();
        }

        /// <summary>
        /// Set Template is Dirty
        /// </summary>
        private void SetDirty()
        {
            // Does nothing when no handler is attached.
            if (Dirty != null)
                Dirty();
        }

        /// <summary>
        /// Update template when split method is changed
        /// </summary>
        private void radioButtonFix_CheckedChanged(object sender, EventArgs e)
        {
            // CheckedChanged fires for both the newly checked and the unchecked radio button. Only
            // the checked one updates state, but both refresh the warnings.
            if (radioButtonFix.Checked)
            {
                EnableSplit();
                // Fixed-count splitting uses no area, so any split area is cleared.
                comboBoxSplitArea.SelectedIndex = -1;
                SetDirty();
            }

            ShowWarnings();
        }

        /// <summary>
        /// Update template when pages count is changed
        /// </summary>
        private void numericUpDownPages_ValueChanged(object sender, EventArgs e)
        {
            SetDirty();
        }

        /// <summary>
        /// Check tree for Split on condition
        /// </summary>
        private bool CheckSplit(TreeNode node)
        {
            // True when this node or any descendant has S among its type letters. Example: for
            // "NOT;TYPE=DS;TEXT=x", pos is 4 and end is 7 within the substring from pos, so
            // Substring(9, 2) gives "DS".
            string parameters = node.Text;
            int pos = parameters.IndexOf("TYPE=");
            if (pos >= 0)
            {
                int end = parameters.Substring(pos).IndexOf(";");

                parameters = parameters.Substring(pos + 5, end - 5);

                if (parameters.Contains("S"))
                    return true;
            }

            foreach (TreeNode tn in node.Nodes)
                if (CheckSplit(tn))
                    return true;

            return false;
        }

        /// <summary>
        /// Show warnings
        /// </summary>
        private void ShowWarnings()
        {
            // The area icon shows when splitting on area change with no split area chosen. The
            // conditions icon shows when splitting on condition while no node has the S type.
            if (checkBoxSplitDocument.Checked)
            {
                if (radioButtonFix.Checked)
                {
                    pictureBoxArea.Visible = false;
                    pictureBoxConditions.Visible = false;
                }

                if (radioButtonArea.Checked)
                {
                    pictureBoxArea.Visible = comboBoxSplitArea.SelectedIndex < 0;
                    pictureBoxConditions.Visible = false;
                }

                if (radioButtonCond.Checked)
                {
                    pictureBoxArea.Visible = false;
                    bool OK = false;
                    foreach (TreeNode node in treeViewConditions.Nodes)
                        if (CheckSplit(node))
                        {
                            OK = true;
                            break;
                        }

                    pictureBoxConditions.Visible = !OK;
                }
            }
            else
            {
                pictureBoxArea.Visible = false;
                pictureBoxConditions.Visible = false;
            }
        }

        /// <summary>
        /// Update template when split method is changed
        /// </summary>
        private void radioButtonArea_CheckedChanged(object sender, EventArgs e)
        {
            // Unlike the fixed and condition radios, choosing area splitting keeps any selected
            // split area.
            if (radioButtonArea.Checked)
            {
                EnableSplit();
                SetDirty();
            }

            ShowWarnings();
        }

        /// <summary>
        /// Update template when split area is changed
        /// </summary>
        private void comboBoxSplitArea_SelectedIndexChanged(object sender, EventArgs e)
        {
            // Choosing or clearing a split area can show or hide the area warning.
            SetDirty();
            ShowWarnings();
        }

        /// <summary>
        /// Update template when split method is changed
        /// </summary>
        private void radioButtonCond_CheckedChanged(object sender, EventArgs e)
        {
            if (radioButtonCond.Checked)
            {
                EnableSplit();
                comboBoxSplitArea.SelectedIndex = -1;
                SetDirty();
            }

            ShowWarnings();
        }

        /// <summary>
        /// Update condition type
        /// </summary>
        private void checkBoxDelete_CheckedChanged(object sender, EventArgs e)
        {
            // ChangeCondition makes the allowEvent check itself, and Dirty is raised either way.
            ChangeCondition();
            SetDirty();
        }

        /// <summary>
        /// Hide condition types other than detection
        /// </summary>
        public void HideControls()
        {
            // Hides the type boxes other than detection, then checks and locks checkBoxDetection.
            // UpdateFields enables it again whenever a condition is selected.
            checkBoxSlid.Visible = false;
            checkBoxDelete.Visible = false;
            checkBoxSub.Visible = false;
            checkBoxDetection.Enabled = false;
            checkBoxDetection.Checked = true;
        }

        /// <summary>
        /// Update condition string when layout changed
        /// </summary>
        private void comboBoxLayouts_SelectedIndexChanged(object sender, EventArgs e)
        {
            // Selecting index 0 removes the LAYOUT part from the selected condition.
            ChangeCondition();
            SetDirty();
        }

        /// <summary>
        /// Set new layouts
        /// </summary>
        /// <param name="layouts">Layouts list</param>
        public void SetLayouts(string[] layouts)
        {
            // Index 0 is kept, and every other entry is replaced by the given names.
            while (comboBoxLayouts.Items.Count > 1)
                comboBoxLayouts.Items.RemoveAt(1);

            foreach (string l in layouts)
                comboBoxLayouts.Items.Add(l);
        }

        /// <summary>
        /// Update condition string when before changed
        /// </summary>
        private void checkBoxBefore_CheckedChanged(object sender, EventArgs e)
        {
            ChangeCondition();
            SetDirty();
        }

        /// <summary>
        /// Show right mouse context menu
        /// </summary>
        private void treeViewConditions_NodeMouseClick(object sender, TreeNodeMouseClickEventArgs e)
        {
            // A right click selects the clicked node first, so the menu's Opening handler and its
            // commands act on that node.
            if (e.Button == MouseButtons.Right)
            {
                if (e.Node != null)
                    treeViewConditions.SelectedNode = e.Node;

                contextMenuStripTree.Show(Cursor.Position);
            }
        }

        /// <summary>
        /// Copy condition
        /// </summary>
        private void copyConditionToolStripMenuItem_Click(object sender, EventArgs e)
        {
            CopyCondition();
        }

        /// <summary>
        /// Copy condition
        /// </summary>
        private void CopyCondition()
        {
            // Builds a detached deep copy of the selected subtree, so later edits to the tree
            // don't change the clipboard.
            if (treeViewConditions.SelectedNode != null)
            {
                clipboardNode = new TreeNode(treeViewConditions.SelectedNode.Text);
                clipboardNode.Name = treeViewConditions.SelectedNode.Name;
                CopyNodes(treeViewConditions.SelectedNode, clipboardNode);
                ShowClip();
            }
        }

        /// <summary>
        /// Copy nodes
        /// </summary>
        private void CopyNodes(TreeNode srcNode, TreeNode dstNode)
        {
            foreach (TreeNode node in srcNode.Nodes)
            {
                // Each child is recreated with only the same text and name.
                TreeNode dst = dstNode.Nodes.Add(node.Text);
                dst.Name = node.Name;
                CopyNodes(node, dst);
            }

            CheckTree();
        }

        /// <summary>
        /// Cut condition
        /// </summary>
        private void CutCondition()
        {
            // The top node can't be cut. The removed node itself becomes the clipboard, so pasting
            // reinserts the original subtree.
            if (treeViewConditions.SelectedNode != null && treeViewConditions.SelectedNode.Parent != null)
            {
                clipboardNode = treeViewConditions.SelectedNode;
                treeViewConditions.SelectedNode.Remove();
                CheckTree();
                ShowClip();
            }
        }

        /// <summary>
        /// Cut condition
        /// </summary>
        private void cutConditionToolStripMenuItem_Click(object sender, EventArgs e)
        {
            CutCondition();
        }

        /// <summary>
        /// Show clipboard
        /// </summary>
        private void ShowClip()
        {
            // Once shown, the clipboard icon stays visible. The context menu treats its visibility
            // as a sign that the clipboard has content.
            pictureBoxClip.Visible = true;

            string tip = clipboardNode.Text;

            // Example: a clipboard OR with children A and AND(B) gives "OR", then "A" and "AND" on
            // new lines after six spaces each, then "B" after twelve spaces.
            tip = AddText(clipboardNode, tip, 1);

            toolTip1.SetToolTip(pictureBoxClip, tip);
        }

        private string AddText(TreeNode node, string text, int level)
        {
            // Appends each child on its own line, indented six spaces per level, depth first.
            foreach (TreeNode tn in node.Nodes)
            {
                text += "\r\n";
                for (int i = 0; i < level; i++)
                    text += "      ";
                text += tn.Text;
                text = AddText(tn, text, level + 1);
            }

            return text;
        }

        /// <summary>
        /// Paste condition
        /// </summary>
        private void PasteCondition()
        {
            // No null check on the selection here. The menu item and Ctrl+V only reach this with a
            // node selected.
            if (clipboardNode != null)
            {
                // A childless copy with the same text and name is made before pasting, because the
                // clipboard node or its children are moved into the tree rather than copied.
                TreeNode clip = new TreeNode(clipboardNode.Text);

                clip.Name = clipboardNode.Name;

                // A clipboard node whose text starts with "Cond" contributes only its children.
                // Any other node is pasted as a whole under the selected node.
                if (clipboardNode.Text.StartsWith("Cond"))
                    foreach (TreeNode node in clipboardNode.Nodes)
                        treeViewConditions.SelectedNode.Nodes.Add(node);
                else
                    treeViewConditions.SelectedNode.Nodes.Add(clipboardNode);

                treeViewConditions.SelectedNode.ExpandAll();

                // After a paste the clipboard holds the childless copy, so a further paste adds
                // only a node with that text and name.
                clipboardNode = clip;

                SetDirty();
            }
        }

        /// <summary>
        /// Paste condition
        /// </summary>
        private void pasteConditionToolStripMenuItem_Click(object sender, EventArgs e)
        {
            PasteCondition();
        }
        #endregion

        #region Context menu

        /// <summary>
        /// Set menu item enable state
        /// </summary>
        private void contextMenuStripTree_Opening(object sender, CancelEventArgs e)
        {
            // For a separator, sepUp and sepDown record whether it has a sibling above or below.
            // These flags enable the move items that the !separator tests below would disable.
            bool separator = false;
            bool sepUp = false;
            bool sepDown = false;

            if (treeViewConditions.SelectedNode != null && treeViewConditions.SelectedNode.Name.ToLower() == "separator")
            {
                separator = true;
                if (treeViewConditions.SelectedNode.Index > 0)
                    sepUp = true;
                if (treeViewConditions.SelectedNode.Index < treeViewConditions.SelectedNode.Parent.Nodes.Count - 1)
                    sepDown = true;
            }

            // Items are addressed by position: 0 copy, 1 cut, 2 paste and 4 remove, with 3 the
            // first separator line.
            contextMenuStripTree.Items[0].Enabled = treeViewConditions.SelectedNode != null && !separator;
            contextMenuStripTree.Items[1].Enabled = treeViewConditions.SelectedNode != null && treeViewConditions.SelectedNode.Parent != null && !separator;
            contextMenuStripTree.Items[2].Enabled = treeViewConditions.SelectedNode != null && clipboardNode != null && !separator;
            contextMenuStripTree.Items[4].Enabled = treeViewConditions.SelectedNode != null && treeViewConditions.SelectedNode.Parent != null;

            // Move up and move to top need a parent and a node that is not already first.
            moveUpToolStripMenuItem.Enabled = moveTopToolStripMenuItem.Enabled = treeViewConditions.SelectedNode != null &&
                treeViewConditions.SelectedNode.Parent != null && treeViewConditions.SelectedNode != treeViewConditions.SelectedNode.Parent.Nodes[0] && !separator;
            if (sepUp)
            {
                moveUpToolStripMenuItem.Enabled = true;
                moveTopToolStripMenuItem.Enabled = true;
            }

            // Move down and move to bottom need a parent and a node that is not already last; for
            // separators sepDown decides.
            moveDownToolStripMenuItem.Enabled = moveBottomToolStripMenuItem.Enabled = treeViewConditions.SelectedNode != null &&
                treeViewConditions.SelectedNode.Parent != null && treeViewConditions.SelectedNode != treeViewConditions.SelectedNode.Parent.Nodes[treeViewConditions.SelectedNode.Parent.Nodes.Count - 1] && !separator;
            if (sepDown)
            {
                moveDownToolStripMenuItem.Enabled = true;
                moveBottomToolStripMenuItem.Enabled = true;
            }

            // Only separators can be renamed.
            renameToolStripMenuItem.Enabled = separator;

            // Overrides the paste state set above. Paste is offered only on a non-separator with a
            // label under four characters, such as "OR" or "AND", once the clipboard icon is
            // visible.
            if (!separator && pictureBoxClip.Visible && treeViewConditions.SelectedNode.Text.Length < 4)
                pasteConditionToolStripMenuItem.Enabled = true;
            else
                pasteConditionToolStripMenuItem.Enabled = false;

            // Needs an enabled layout combo showing a layout whose name does not start with "<".
            openLayoutToolStripMenuItem.Enabled = !comboBoxLayouts.Text.StartsWith("<") && comboBoxLayouts.Enabled;
        }

        /// <summary>
        /// Remove node with conditions
        /// </summary>
        private void removeConditionToolStripMenuItem_Click(object sender, EventArgs e)
        {
            // The top node can't be removed here, and the optimisation notice is rechecked
            // afterwards.
            if (treeViewConditions.SelectedNode != null && treeViewConditions.SelectedNode.Parent != null)
            {
                treeViewConditions.SelectedNode.Remove();
                CheckTree();
            }
        }

        /// <summary>
        /// Handle Ctrl-C, Ctrl-X and Ctrl-V
        /// </summary>
        private void treeViewConditions_KeyDown(object sender, KeyEventArgs e)
        {
            // Ctrl+C, Ctrl+X and Ctrl+V apply the same selection, parent and separator tests as
            // the menu. Ctrl+V does not test the label length or the clipboard icon.
            if (e.Control)
            {
                bool separator = false;
                if (treeViewConditions.SelectedNode != null && treeViewConditions.SelectedNode.Name.ToLower() == "separator")
                    separator = true;

                if (e.KeyCode == Keys.C)
                    if (treeViewConditions.SelectedNode != null && !separator)
                        CopyCondition();

                if (e.KeyCode == Keys.X)
                    if (treeViewConditions.SelectedNode != null && treeViewConditions.SelectedNode.Parent != null && !separator)
                        CutCondition();

                if (e.KeyCode == Keys.V)
                    if (treeViewConditions.SelectedNode != null && clipboardNode != null && !separator)
                        PasteCondition();
            }
        }
        #endregion

        /// <summary>
        /// Indicate if after split blank pages need to be removed
        /// </summary>
        public bool RemoveBlank
        {
            get { return checkBoxBlank.Checked; }
            set { checkBoxBlank.Checked = value; }
        }

        /// <summary>
        /// Indicate if after split pages from the start need to be removed
        /// </summary>
        public bool RemovePages
        {
            get { return checkBoxSplitRemovePages.Checked; }
            set { checkBoxSplitRemovePages.Checked = value; }
        }

        /// <summary>
        /// Get or set pages to remove after split
        /// </summary>
        public int Pages
        {
            // InitializeComponent limits the control to 1 through 10, so assigning outside that
            // range throws ArgumentOutOfRangeException.
            get { return (int)numericUpDownRemovePages.Value; }
            set { numericUpDownRemovePages.Value = value; }
        }

        /// <summary>
        /// Split document
        /// </summary>
        public bool SplitDocument
        {
            get { return checkBoxSplitDocument.Checked; }
            set { checkBoxSplitDocument.Checked = value; }
        }

        /// <summary>
        /// Split with a fixed number of pages
        /// </summary>
        public bool SplitPages
        {
            // Setting true unchecks the other split radios and runs their CheckedChanged handlers,
            // which refresh the controls, raise Dirty and update the warnings.
            get { return radioButtonFix.Checked; }
            set { radioButtonFix.Checked = value; }
        }

        /// <summary>
        /// Split on area changed
        /// </summary>
        public bool SplitOnChange
        {
            get { return radioButtonArea.Checked; }
            set { radioButtonArea.Checked = value; }
        }

        /// <summary>
        /// Split on condition
        /// </summary>
        public bool SplitOnCondition
        {
            get { return radioButtonCond.Checked; }
            set { radioButtonCond.Checked = value; }
        }

        /// <summary>
        /// Number of pages to split document when "SplitPages" is set to True
        /// </summary>
        public int SplitCount
        {
            get { return (int)numericUpDownPages.Value; }
            // The control's minimum is 1, so assigning a smaller value throws
            // ArgumentOutOfRangeException.
            set { numericUpDownPages.Value = value; }
        }

        /// <summary>
        /// Area to check for split when "SplitOnChange" is set
        /// </summary>
        public string SplitArea
        {
            // Null when no split area is selected.
            get { return (string)comboBoxSplitArea.SelectedItem; }
            set
            {
                // Null or empty clears the selection. A name not in the list leaves the current
                // selection unchanged.
                if (value == null || value.Length == 0)
                    comboBoxSplitArea.SelectedIndex = -1;
                else
                    for (int i = 0; i < comboBoxSplitArea.Items.Count; i++)
                        if ((string)comboBoxSplitArea.Items[i] == value)
                        {
                            comboBoxSplitArea.SelectedIndex = i;
                            break;
                        }
            }
        }

        /// <summary>
        /// Separator
        /// </summary>
        private void buttonSep_Click(object sender, EventArgs e)
        {
            TreeNode crt = treeViewConditions.SelectedNode;
            // The separator is inserted right after the selected node in its parent's list and
            // then selected, so the top node can't get one.
            TreeNode parent = crt != null ? crt.Parent : null;
            if (crt != null && parent != null)
            {
                TreeNode sep = new TreeNode();
                sep.Name = "Separator";
                sep.Text = "--------------------------------";
                parent.Nodes.Insert(crt.Index + 1, sep);
                treeViewConditions.SelectedNode = sep;
                SetDirty();
            }
        }

        /// <summary>
        /// Rename Separator text
        /// </summary>
        private void renameToolStripMenuItem_Click(object sender, EventArgs e)
        {
            TreeNode crt = treeViewConditions.SelectedNode;
            if (crt != null && crt.Name.ToLower() == "separator")
            {
                // Label editing is turned on only for this edit and off again in AfterLabelEdit,
                // so ordinary clicks never start editing a label.
                treeViewConditions.LabelEdit = true;
                crt.BeginEdit();
            }
        }

        /// <summary>
        /// Disable edit
        /// </summary>
        private void treeViewConditions_AfterLabelEdit(object sender, NodeLabelEditEventArgs e)
        {
            // Runs after every label edit, whether confirmed or cancelled.
            treeViewConditions.LabelEdit = false;
        }

        /// <summary>
        /// Save file with conditions
        /// </summary>
        private void buttonSave_Click(object sender, EventArgs e)
        {
            using (SaveFileDialog sfd = new SaveFileDialog())
            {
                sfd.Filter = Resources.xmlFiles;

                string template = "";

                if (GetTemplate != null)
                    template = GetTemplate() + "_";

                // The proposed name is the template name, an underscore, and the current time
                // formatted yyyyMMdd_HHmmss. Without a GetTemplate handler, only the time is used.
                template += DateTime.Now.ToString("yyyyMMdd_HHmmss");

                sfd.FileName = template;

                if (sfd.ShowDialog() == DialogResult.OK)
                {
                    // The tree is collected under a container named ROOT, then written by
                    // SaveConditions inside a PDFmdxConditions element.
                    BrimelorCondition con = new BrimelorCondition(false, "", "ROOT", "", "", "", false, "", false, 2);
                    GetCondition(con, null);

                    System.Xml.XmlDocument xmlDoc = new System.Xml.XmlDocument();
                    System.Xml.XmlElement nd = xmlDoc.CreateElement("PDFmdxConditions");
                    PDFmdx.BrimelorCondition.SaveConditions(nd, con);
                    xmlDoc.AppendChild(nd);
                    xmlDoc.Save(sfd.FileName);
                }
            }
        }

        /// <summary>
        /// Load file with conditions
        /// </summary>
        private void buttonLoad_Click(object sender, EventArgs e)
        {
            using (OpenFileDialog sfd = new OpenFileDialog())
            {
                sfd.Filter = Resources.xmlFiles;

                if (sfd.ShowDialog() == DialogResult.OK)
                {
                    try
                    {
                        // The file's document element is read into a ROOT container, and
                        // SetCondition with a null node replaces the whole tree. Any exception on
                        // the way is shown in a message box.
                        BrimelorCondition con = new BrimelorCondition(false, "", "ROOT", "", "", "", false, "", false, 2);

                        System.Xml.XmlDocument xmlDoc = new System.Xml.XmlDocument();
                        xmlDoc.Load(sfd.FileName);
                        PDFmdx.BrimelorCondition.LoadConditions(xmlDoc.DocumentElement, con);
                        SetCondition(con, null);
                    }
                    catch (Exception exc)
                    {
                        MessageBox.Show(exc.Message);
                    }
                }
            }

        }

        /// <summary>
        /// Update condition type
        /// </summary>
        private void checkBoxSub_CheckedChanged(object sender, EventArgs e)
        {
            if (allowEvent)
            {
                // checkBoxSub and checkBoxSlid exclude each other. The other box is cleared with
                // events off so the node is rebuilt only once.
                if (checkBoxSub.Checked)
                {
                    allowEvent = false;
                    checkBoxSlid.Checked = false;
                    allowEvent = true;
                }

                ChangeCondition();
                SetDirty();
            }
        }

        /// <summary>
        /// Enable search buttons when search text is present
        /// </summary>
        private void textBoxSearch_TextChanged(object sender, EventArgs e)
        {
            // Search needs non-blank text, but the search itself uses the untrimmed text.
            buttonSearchDown.Enabled = buttonSearchUp.Enabled = textBoxSearch.Text.Trim().Length > 0;
        }

        #region Tree search
        private TreeNode GetNextNode(TreeNode crt)
        {
            // Next node in depth-first order: the first child, else the next sibling of the node
            // or of the nearest ancestor that has one, else null. Example: in Root(OR(a,b),c), the
            // node after b is c.
            if (crt.Nodes.Count > 0)
                return crt.Nodes[0];

            TreeNode parent = crt.Parent;
            while (parent != null)
            {
                // Stops one short of the end because the last child has no next sibling at this
                // level.
                for (int i = 0; i < parent.Nodes.Count - 1; i++)
                    if (parent.Nodes[i] == crt)
                        return parent.Nodes[i + 1];
                crt = parent;
                parent = crt.Parent;
            }

            return null;
        }

        /// <summary>
        /// Search for next text
        /// </summary>
        private void buttonSearchDown_Click(object sender, EventArgs e)
        {
            // Search starts after the selected node and compares labels case-insensitively. With
            // no selection it starts after the top node.
            TreeNode crt = treeViewConditions.SelectedNode;

            if (crt == null)
                crt = treeViewConditions.Nodes[0];

            crt = GetNextNode(crt);

            while (crt != null)
            {
                if (crt.Text.ToLower().Contains(textBoxSearch.Text.ToLower()))
                    break;
                crt = GetNextNode(crt);
            }

            // No match sets the selection to null, so the next search starts again from the top.
            treeViewConditions.SelectedNode = crt;
        }

        /// <summary>
        /// Get previous node
        /// </summary>
        private TreeNode GetPrevNode(TreeNode crt)
        {
            // Previous node in depth-first order: the parent when crt is a first child, else the
            // deepest last descendant of its previous sibling. Example: in Root(OR(a,b),c), the
            // node before c is b, and the node before a is OR.
            TreeNode prev = null;

            TreeNode parent = crt.Parent;
            while (parent != null)
            {
                if (parent.Nodes.Count > 0 && parent.Nodes[0] == crt)
                    return parent;

                for (int i = 1; i < parent.Nodes.Count; i++)
                    if (crt == parent.Nodes[i])
                    {
                        prev = parent.Nodes[i - 1];
                        break;
                    }

                if (prev != null)
                    break;

                crt = parent;
                parent = crt.Parent;
            }

            if (prev != null)
            {
                while (true)
                {
                    if (prev.Nodes.Count == 0)
                        break;
                    prev = prev.Nodes[prev.Nodes.Count - 1];
                }
            }

            return prev;
        }

        /// <summary>
        /// Search for previous text
        /// </summary>
        private void buttonSearchUp_Click(object sender, EventArgs e)
        {
            TreeNode crt = treeViewConditions.SelectedNode;

            if (crt == null)
            { 
                // With no selection, the search starts at the very last node, and that node itself
                // is tested first.
                crt = treeViewConditions.Nodes[treeViewConditions.Nodes.Count - 1];
                while (true)
                    if (crt.Nodes.Count > 0)
                        crt = crt.Nodes[crt.Nodes.Count - 1];
                    else
                        break;
            }
            else
                crt = GetPrevNode(crt);

            while (crt != null)
            {
                if (crt.Text.ToLower().Contains(textBoxSearch.Text.ToLower()))
                    break;

                crt = GetPrevNode(crt);
            }

            // As with searching down, no match clears the selection.
            treeViewConditions.SelectedNode = crt;
        }
        #endregion

        /// <summary>
        /// Open Layout
        /// </summary>
        private void openLayoutToolStripMenuItem_Click(object sender, EventArgs e)
        {
            // Passes the combo text, which UpdateFields set from the selected condition's LAYOUT
            // part.
            if (treeViewConditions.SelectedNode != null && treeViewConditions.SelectedNode.Parent != null)
                OpenLayout?.Invoke(comboBoxLayouts.Text);
        }

        private void checkBoxSplitRemovePages_CheckedChanged(object sender, EventArgs e)
        {
            if (allowEvent)
            {
                // Removing leading pages and removing blank pages exclude each other. The other
                // box is changed with events off.
                if (checkBoxSplitRemovePages.Checked)
                {
                    allowEvent = false;
                    checkBoxBlank.Checked = false;
                    allowEvent = true;
                }

                EnableSplit();
                SetDirty();
            }
        }

        private void numericUpDownRemovePages_ValueChanged(object sender, EventArgs e)
        {
            if (allowEvent)
                SetDirty();
        }

        private void checkBoxBlank_CheckedChanged(object sender, EventArgs e)
        {
            if (allowEvent)
            {
                if (checkBoxBlank.Checked)
                {
                    allowEvent = false;
                    checkBoxSplitRemovePages.Checked = false;
                    // Turning on blank-page removal also resets the removed-page count to 1.
                    numericUpDownRemovePages.Value = 1;
                    allowEvent = true;
                }

                EnableSplit();
                SetDirty();
            }
        }

        /// <summary>
        /// Update template when percent is changed
        /// </summary>
        private void numericUpDownPercent_ValueChanged(object sender, EventArgs e)
        {
            if (allowEvent)
                SetDirty();
        }

        private void checkBoxToler_CheckedChanged(object sender, EventArgs e)
        {
            // Tolerance turns wildcards off, and turning tolerance off resets the distance to 2.
            // The distance box is editable only while tolerance is on.
            if (checkBoxToler.Checked)
                checkBoxWild.Checked = false;
            else
                numericUpDownToler.Value = 2;
            numericUpDownToler.Enabled = checkBoxToler.Checked;
            ChangeCondition();
            SetDirty();
        }

        private void numericUpDownToler_ValueChanged(object sender, EventArgs e)
        {
            // Each distance change rewrites the FUZZY part of the selected condition.
            ChangeCondition();
            SetDirty();
        }

        private void moveTopToolStripMenuItem_Click(object sender, EventArgs e)
        {
            if (treeViewConditions.SelectedNode != null && treeViewConditions.SelectedNode.Parent != null)
            {
                TreeNode node = treeViewConditions.SelectedNode;
                TreeNode parent = treeViewConditions.SelectedNode.Parent;

                // The node is detached, reinserted first under the same parent, and selected
                // again.
                parent.Nodes.Remove(node);
                parent.Nodes.Insert(0, node);

                treeViewConditions.SelectedNode = node;
            }
        }

        private void moveBottomToolStripMenuItem_Click(object sender, EventArgs e)
        {
            if (treeViewConditions.SelectedNode != null && treeViewConditions.SelectedNode.Parent != null)
            {
                TreeNode node = treeViewConditions.SelectedNode;
                TreeNode parent = treeViewConditions.SelectedNode.Parent;

                parent.Nodes.Remove(node);
                // After the removal, Count is the next free index, so the node is appended last.
                parent.Nodes.Insert(treeViewConditions.SelectedNode.Parent.Nodes.Count, node);

                treeViewConditions.SelectedNode = node;
            }
        }

        private void moveUpToolStripMenuItem_Click(object sender, EventArgs e)
        {
            if (treeViewConditions.SelectedNode != null && treeViewConditions.SelectedNode.Parent != null)
            {
                TreeNode node = treeViewConditions.SelectedNode;
                // The index is read before removal. Example: a node at index 3 is reinserted at 2,
                // ahead of its former upper neighbour.
                int index = node.Index;

                if (index > 0)
                {
                    TreeNode parent = treeViewConditions.SelectedNode.Parent;

                    parent.Nodes.Remove(node);
                    parent.Nodes.Insert(index - 1, node);

                    treeViewConditions.SelectedNode = node;
                }
            }
        }

        private void moveDownToolStripMenuItem_Click(object sender, EventArgs e)
        {
            if (treeViewConditions.SelectedNode != null && treeViewConditions.SelectedNode.Parent != null)
            {
                TreeNode node = treeViewConditions.SelectedNode;
                int index = node.Index;

                TreeNode parent = treeViewConditions.SelectedNode.Parent;
                // After removing the node at index i, inserting at i + 1 places it after the
                // sibling that used to follow it.
                if (index < parent.Nodes.Count - 1)
                {
                    parent.Nodes.Remove(node);
                    parent.Nodes.Insert(index + 1, node);

                    treeViewConditions.SelectedNode = node;
                }
            }
        }

        private void checkBoxNot_CheckedChanged(object sender, EventArgs e)
        {
            // Rebuilds the condition with or without the leading "NOT;".
            ChangeCondition();
            SetDirty();
        }
        #endregion
    }
}
