/*
 * Hosts an editor for a list of actions: a checkbox tree on the left, the selected action's own
 * settings UI in panelContainer, and a profile combo listing the XML files in the configured
 * action profile folder. Assigning Actions rebuilds the tree and binds the collection to it, and
 * selecting a node swaps in that action's FullUI. Choosing a profile saves the outgoing collection
 * to its file, unless suspendSelectionChanged is set, and then loads the chosen file through the
 * Actions setter. The profile buttons write or delete files before changing the combo, so that
 * this load finds them. Import, export and the stationery buttons reach into the parent form and
 * the action UIs by control name and reflection.
 */
using renteBex.Actions;
using renteBex.UI;
using NETCommon.Shell;
using NETCommon.UI.Forms;
using NETCommon.UI.Utils;
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.IO;
using System.Reflection;
using System.Windows.Forms;

namespace renteBex.Core.UI
{
    public class ActionSettingsControl : System.Windows.Forms.UserControl
    {
        /// <summary>
        /// Shows one ActionNode per action; its checkboxes mirror each action's Enabled flag
        /// through treeActions_AfterCheck.
        /// </summary>
        System.Windows.Forms.TreeView treeActions;
        /// <summary>
        /// Holds at most the one settings control of the selected action; code elsewhere always
        /// removes index 0 before adding.
        /// </summary>
        System.Windows.Forms.Panel panelContainer;
        NETCommon.UI.Controls.GroupHeaderControl hdrTitle;
        System.Windows.Forms.Button btnAdd;
        NETCommon.UI.Controls.GroupHeaderControl groupHeaderControl1;
        System.Windows.Forms.ToolTip toolTip1;
        System.Windows.Forms.Button btnRemove;
        System.Windows.Forms.Button btnMoveUp;
        System.Windows.Forms.Button btnMoveDown;
        System.Windows.Forms.Panel panelCommands;
        System.Windows.Forms.Button btnImport;
        System.Windows.Forms.Button btnExport;
        System.Windows.Forms.Button btnNewStat;
        System.Windows.Forms.Panel panelStat;
        System.Windows.Forms.Button btnRefresh;
        System.Windows.Forms.ComboBox cmbProfile;
        System.Windows.Forms.Label label1;
        System.Windows.Forms.Button btnNewProfile;
        System.Windows.Forms.Button btnCopyProfile;
        System.Windows.Forms.Button btnRenameProfile;
        System.Windows.Forms.Button btnDeleteProfile;

        /// <summary>
        /// Permission flags set through DisableEditing and re-applied by EnableActionButtons each
        /// time the selection or list changes.
        /// </summary>
        bool allowAddRemove = true;
        bool allowChangeOrder = true;
        bool allowImport = true;
        /// <summary>
        /// When true, at most one sibling node stays checked; see the Actions setter and
        /// treeActions_AfterCheck.
        /// </summary>
        bool exclusiveAct = false;

        [System.ComponentModel.DesignerSerializationVisibilityAttribute(System.ComponentModel.DesignerSerializationVisibility.Hidden)]
        [System.ComponentModel.BrowsableAttribute(false)]
        public ActionCollection Actions
        {
            get { return actions; }
            // Replacing the collection rebuilds every tree node from scratch, so any selection or
            // label edit on the old nodes is lost.
            set
            {
                if (value == null)
                    throw new ArgumentNullException();

                // Publishes the application's variable names as AppDomain data under this key, so
                // other code in the domain can read them with GetData before the action UIs are
                // built.
                AppDomain.CurrentDomain.SetData("ExtrVar.Names", Application.Current.GetVariableNames());

                treeActions.Nodes.Clear();
                actions = value;
                // Binds the collection to the tree. The handlers below index tree nodes right
                // after changing the collection, so they expect the two to stay in step.
                actions.TreeView = treeActions;
                IAction extractVars = null;
                foreach (IAction act in actions)
                {
                    treeActions.Nodes.Add(new ActionNode(act));

                    if (act.Name == "ExtractVars")
                        extractVars = act;
                }

                if (treeActions.Nodes.Count > 0)
                    treeActions.SelectedNode = treeActions.Nodes[0];
                EnableActionButtons();

                // Keeps only the first checked node. Every other node is unchecked and its action
                // disabled, and if none was checked the first node is checked. Example: nodes A
                // (unchecked), B (checked), C (checked) leave only B checked.
                if (exclusiveAct)
                {
                    bool checkSet = false;
                    foreach (ActionNode node in treeActions.Nodes)
                    {
                        if (node.Checked && !checkSet)
                        {
                            checkSet = true;
                        }
                        else
                        {
                            node.Checked = false;
                            node.Action.Enabled = false;
                        }
                    }

                    if (treeActions.Nodes.Count > 0 && !checkSet)
                    {
                        ActionNode cnode = treeActions.Nodes[0] as ActionNode;
                        // Setting Checked raises treeActions_AfterCheck, which enables this node's
                        // action and unchecks its siblings.
                        cnode.Checked = true;
                    }
                }
            }
        }

        /// <summary>
        /// Backing field of Actions. It is also used directly by btnRenameProfile_Click.
        /// </summary>
        ActionCollection actions = null;

        /// <summary>
        /// Guard for treeActions_AfterCheck, whose own Checked changes on sibling nodes would
        /// otherwise re-enter it.
        /// </summary>
        bool isChecking = false;
        System.ComponentModel.IContainer components = null;

        public ActionSettingsControl()
        {
            InitializeComponent();

            LoadDefaultActions = true;

            treeActions.LabelEdit = true;

            // Outside design mode a first collection is built and bound at once, so Actions is
            // never null before OnLoad. Any failure here is swallowed, and the control still
            // appears.
            try
            {
                if (!this.DesignMode)
                {
                    actions = new ActionCollection(true);
                    actions.TreeView = treeActions;
                    EnableActionButtons();
                }
            }
            catch
            {
            }

            IgnoreStationeryAction = false;

            treeActions.FullRowSelect = true;

            // Unbinds the tree from the collection when the control goes away. The collection may
            // outlive the control, and errors here are ignored.
            Disposed += (e, f) =>
            {
                try
                {
                    Actions.TreeView = null;
                }
                catch
                {
                }
            };
        }

        public bool IgnoreStationeryAction
        {
            get;
            set;
        }

        public bool LoadDefaultActions
        {
            get;
            set;
        }

        protected override void OnLoad(EventArgs e)
        {
            base.OnLoad(e);

            // Selecting the current profile here saves nothing over it. The default actions are
            // replaced by the profile's; actions that the host gave are kept.
            ActionCollection given = Actions;
            // Suppresses the save of the outgoing profile that cmbProfile_SelectedIndexChanged
            // would otherwise do while LoadProfiles picks the initial entry. The finally block
            // clears the flag even if loading throws.
            suspendSelectionChanged = true;
            try
            {
                if (!this.DesignMode && LoadDefaultActions)
                    ResetActions();
                else if (!DesignMode)
                {
                    ResetActions();
                    Actions = given;
                }
            }
            finally
            {
                suspendSelectionChanged = false;
            }
        }

        /// <summary>
        /// Fills the profile combo. Selecting an entry there raises
        /// cmbProfile_SelectedIndexChanged, which loads that profile into Actions, after which the
        /// first node is selected.
        /// </summary>
        void ResetActions()
        {
            // With useProfiles set, the actions come from the profile file and not from
            // Actions.ResetActions.
            bool useProfiles = true;

            if (useProfiles)
            {
                LoadProfiles();
            }
            else
            {
                Actions.ResetActions();
            }

            try
            {
                if (treeActions.Nodes.Count > 0)
                    treeActions.SelectedNode = treeActions.Nodes[0];
            }
            catch
            { 
            }

            EnableActionButtons();
        }

        public void LoadServerActions()
        {
            Actions.ResetServerActions();
        }

        /// <summary>
        /// Calls a public instance method by name through reflection, so the target's type need not
        /// be known here. An empty argument list is passed as null for a parameterless call, and a
        /// name that the target lacks throws MissingMethodException.
        /// </summary>
        static object InvokeControlMethod(object target, string methodName, params object[] args)
        {
            return target.GetType().InvokeMember(methodName,
                BindingFlags.InvokeMethod | BindingFlags.Instance | BindingFlags.Public, null,
                target, args.Length > 0 ? args : null);
        }

        /// <summary>
        /// Fills the header and the settings panel for the given node. The title is DisplayName, or
        /// Name if DisplayName is empty, with Description in brackets. Example: Name "Email", empty
        /// DisplayName, Description "SMTP" gives "Email(SMTP)".
        /// </summary>
        void ProcessSelection(ActionNode selectedNode)
        {
            IAction action = selectedNode.Action;

            if (action != null)
            {
                // The autoprint UI is asked to reload its printer list each time it is shown,
                // matched case-insensitively.
                if (action.Name.ToLower() == "autoprint")
                {
                    InvokeControlMethod(action.FullUI, "RefreshPrinters");
                }
            }

            string title = action.Name;
            if (!string.IsNullOrEmpty(action.DisplayName))
                title = action.DisplayName;
            
            Control ctrl = action.FullUI;

            if (!string.IsNullOrEmpty(action.Description))
            {
                title = title + "(" + action.Description + ")";
            }
            
            hdrTitle.Text = title;
           
            // Removes the previous action's UI first, so the panel never holds two settings
            // controls.
            if (panelContainer.Controls.Count > 0)
            {
                panelContainer.Controls.RemoveAt(0);
            }

            if (ctrl != null)
            {
                ctrl.Dock = DockStyle.Fill;
                panelContainer.Controls.Add(ctrl);
            }
        }

        private void treeActions_AfterSelect(object sender, System.Windows.Forms.TreeViewEventArgs e)
        {
            ActionNode selectedNode = e.Node as ActionNode;
            if (selectedNode != null)
            {
                ProcessSelection(selectedNode);

                // Stationery buttons only apply to the action named Stationery, compared
                // case-insensitively.
                panelStat.Enabled = selectedNode.Action.Name.ToLower() == "Stationery".ToLower();												
            }
            else
            {
                if (panelContainer.Controls.Count > 0)
                {
                    panelContainer.Controls.RemoveAt(0);
                }
                hdrTitle.Text = "";

                panelStat.Enabled = false;
            }

            EnableActionButtons();
        }

        /// <summary>
        /// Lets the user pick an action type and appends a new instance of it, selecting its node,
        /// which is expected to be the last one in the tree.
        /// </summary>
        private void btnAdd_Click(object sender, System.EventArgs e)
        {
            AddActionForm frm = new AddActionForm();
            frm.IgnoreStationeryAction = IgnoreStationeryAction;

            // With an ExtractVars action already present, the dialog is told to leave variable
            // extraction out, which keeps it to one per list.
            foreach (ActionNode node in treeActions.Nodes)
            {
                if (node.Action.Name.ToLower() == "ExtractVars".ToLower())
                {
                    frm.IgnoreVars = true;
                    break;
                }
            }
            
            if (frm.ShowDialog() != DialogResult.OK)
                return;


            IAction action = Application.Current.ActionManager.CreateInstanceOf(frm.SelectedActionName);
            action.DisableClientFeatures();

            Actions.Add(action);
            treeActions.SelectedNode = treeActions.Nodes[treeActions.Nodes.Count - 1];
            EnableActionButtons();

            // Outside the client application, a new Email action is switched to SMTP-only mode
            // through reflection.
            if (action.Name == "Email")
            {
                if (!Application.IsClient)
                {
                    action.GetType().InvokeMember("EnableSmtpOnly",
                        BindingFlags.InvokeMethod | BindingFlags.Instance | BindingFlags.Public, null,
                        action, null);
                }
            }
        }

        /// <summary>
        /// Removes the selected action after confirmation. ExtractVars can never be removed, and
        /// the last remaining action is refused with a warning.
        /// </summary>
        private void btnRemove_Click(object sender, System.EventArgs e)
        {
            ActionNode selectedNode = treeActions.SelectedNode as ActionNode;
            if (selectedNode == null)
                return;

            if (selectedNode.Action.Name.ToLower() == "ExtractVars".ToLower())
            {
                AppMessageBox.DisplayMessage(Properties.Resources.strCannotDeleteAction);
                return;
            }

            if (Actions.Count == 1)
            {
                AppMessageBox.DisplayMessage(Properties.Resources.strWarningDeleteLastAction);
                return;
            }

            if (AppMessageBox.AskYesNo(Properties.Resources.strAskRemoveAction) != DialogResult.Yes)
                return;

            Actions.Remove(selectedNode.Action);

            // If the list ends up empty, no AfterSelect clears the old settings UI, so it is
            // removed here.
            if (Actions.Count == 0)
            {
                if (panelContainer.Controls.Count > 0)
                {
                    panelContainer.Controls.RemoveAt(0);
                }
                hdrTitle.Text = "";
            }

            EnableActionButtons();
        }

        /// <summary>
        /// The profile named "default", in any letter case, can be neither deleted nor renamed.
        /// Copy needs a selected entry.
        /// </summary>
        public void EnableProfileButtons()
        {
            bool isDefault = cmbProfile.Text.ToLower() == "default";

            btnDeleteProfile.Enabled = !isDefault;
            btnCopyProfile.Enabled = cmbProfile.SelectedIndex >= 0;
            btnRenameProfile.Enabled = !isDefault;

            btnNewProfile.Enabled = true;
        }

        /// <summary>
        /// Recomputes every list button from the current tree and selection. Example with 3 nodes
        /// and index 2 selected: Move Up is enabled and Move Down is not, because 2 &lt; 3 - 1 is
        /// false.
        /// </summary>
        private void EnableActionButtons()
        {
            int count = treeActions.Nodes.Count;
            bool enabled = count > 0;

            ActionNode selectedNode = treeActions.SelectedNode as ActionNode;
            bool hasNode = selectedNode != null && enabled;

            btnAdd.Enabled = allowAddRemove;
            btnRemove.Enabled = hasNode && allowAddRemove;
            btnMoveUp.Enabled = hasNode && selectedNode.Index > 0 && allowChangeOrder;
            btnMoveDown.Enabled = hasNode && selectedNode.Index < treeActions.Nodes.Count - 1 && allowChangeOrder;
            btnImport.Enabled = allowImport;
            panelStat.Visible = panelStat.Enabled = (selectedNode != null && selectedNode.Action != null && selectedNode.Action.Name.ToLower() == "Stationery".ToLower());
            btnExport.Enabled = count > 0;
        }

        /// <summary>
        /// Runs only when Move Up is enabled, so the index is at least 1. Example: index 2 is
        /// removed and reinserted at 1, and node 1 is then selected.
        /// </summary>
        private void btnMoveUp_Click(object sender, System.EventArgs e)
        {
            ActionNode selectedNode = treeActions.SelectedNode as ActionNode;
            int oldIndex = selectedNode.Index;
            Actions.RemoveAt(oldIndex);
            Actions.Insert(oldIndex - 1, selectedNode.Action);
            treeActions.SelectedNode = treeActions.Nodes[oldIndex - 1];
            EnableActionButtons();
        }

        /// <summary>
        /// Inserts the action again two places on before removing the old entry, so the target
        /// index is computed before the list shifts. Example: [A,B,C] with B at 1 becomes
        /// [A,B,C,B]; node 3 is selected, then removing index 1 gives [A,C,B].
        /// </summary>
        private void btnMoveDown_Click(object sender, System.EventArgs e)
        {
            ActionNode selectedNode = treeActions.SelectedNode as ActionNode;
            int oldIndex = selectedNode.Index;
            Actions.Insert(oldIndex + 2, selectedNode.Action);
            treeActions.SelectedNode = treeActions.Nodes[oldIndex + 2];
            Actions.RemoveAt(oldIndex);

            EnableActionButtons();
        }

        private void treeActions_AfterCheck(object sender, System.Windows.Forms.TreeViewEventArgs e)
        {
            if (isChecking)        //avoid reentrance
                return;
            isChecking = true;
            try
            {
                ActionNode node = e.Node as ActionNode;

                // Each action's Enabled flag always follows its node's checkbox.
                node.Action.Enabled = node.Checked;

                if (exclusiveAct && node.Checked) //make exclusive
                {
                    // Exclusivity is applied among the node's siblings, which means the root nodes
                    // when it has no parent.
                    TreeNodeCollection nodes = e.Node.Parent == null ? treeActions.Nodes : e.Node.Parent.Nodes;
                    foreach (ActionNode snode in nodes)
                    {
                        if (snode == node)
                        {
                            snode.Checked = true;
                            snode.Action.Enabled = true;
                        }
                        else
                        {
                            snode.Checked = false;
                            snode.Action.Enabled = false;
                        }
                    }
                }
            }
            finally
            {
                isChecking = false;
            }
        }

        /// <summary>
        /// Draws the node text 5 pixels in from the left and vertically centred. Only a state
        /// exactly equal to Selected gets the highlight brush, and only while the tree has focus,
        /// because HideSelection is off and an unfocused selection keeps normal text.
        /// </summary>
        private void treeActions_DrawNode(object sender, System.Windows.Forms.DrawTreeNodeEventArgs e)
        {
            Brush brush = SystemBrushes.WindowText;
            switch (e.State)
            {
                case TreeNodeStates.Selected:
                    brush = SystemBrushes.HighlightText;
                    break;
                case TreeNodeStates.Default:
                    break;
                case TreeNodeStates.Indeterminate:	
                    break;
            }

            if (!treeActions.Focused && e.State == TreeNodeStates.Selected)
            {
                brush = SystemBrushes.WindowText;
            }

            StringFormat stringFormat = new StringFormat();
            stringFormat.LineAlignment = StringAlignment.Center;

            Rectangle rect = new Rectangle(e.Bounds.Left + 5, e.Bounds.Top, e.Bounds.Width, e.Bounds.Height);
            e.Graphics.DrawString(e.Node.Text, treeActions.Font, brush, rect, stringFormat);
        }

        /// <summary>
        /// Stores the permission flags for later EnableActionButtons calls and stretches the tree
        /// to the control's full client height. Example: a 300-pixel tree in a 400-pixel client
        /// area becomes 400 pixels high.
        /// </summary>
        public void DisableEditing(bool allowAddRemove, bool allowChangeOrder,
            bool allowImport)
        {
            this.allowAddRemove = allowAddRemove;
            this.allowChangeOrder = allowChangeOrder;
            this.allowImport = allowImport;

            btnAdd.Enabled = allowAddRemove;
            btnRemove.Enabled = allowAddRemove;
            btnImport.Enabled = allowImport;
            btnMoveDown.Enabled = allowChangeOrder;
            btnMoveUp.Enabled = allowChangeOrder;

            Size sz = treeActions.Size;
            sz.Height += (this.ClientRectangle.Height - sz.Height);
            treeActions.Size = sz;
        }

        /// <summary>
        /// Imports actions from an XML file, replacing the list if the user answers Yes or
        /// appending to it otherwise.
        /// </summary>
        private void btnImport_Click(object sender, System.EventArgs e)
        {
            string fileName = FileFolderSelection.GetOpenFileName("XML |*.xml");
            if (string.IsNullOrEmpty(fileName))
                return;

            var res = AppMessageBox.AskYesNo(Properties.Resources.strAskReplaceActions);

            bool replace = res == DialogResult.Yes;

            try
            {
                // A throwaway collection is loaded first, only to check that the file holds any
                // actions, so an empty file leaves the current list untouched.
                ActionCollection arr = new ActionCollection(false);
                arr.Clear();

                string formName, subtype;

                arr.LoadFromFileBatch(fileName, true, out formName, out subtype);
                if (arr.Count == 0)
                {
                    AppMessageBox.DisplayWarning(Properties.Resources.strNoActionsInFile);
                    return;
                }

                this.Actions.LoadFromFileBatch(fileName, replace, out formName, out subtype);

                // A file that names a stationery form also sets the parent form's form and subtype
                // combos. The two placeholder names select entry 0.
                if (!string.IsNullOrEmpty(formName))
                {
                    var cmbForm = FindFormCombo();
                    if (cmbForm != null)
                    {
                        if (formName.ToLower() == "<none>" ||
                            formName.ToLower() == "<keine>")
                        {
                            cmbForm.SelectedIndex = 0;
                        }
                        else
                        {
                            int pos = cmbForm.FindStringExact(formName);
                            if (pos >= 0)
                            {
                                cmbForm.SelectedIndex = pos;
                            }
                        }
                    }

                    var cmbSubtype = FindSubtypeCombo();
                    if (cmbSubtype != null && !string.IsNullOrEmpty(subtype))
                    {
                        var sel = cmbSubtype.FindStringExact(subtype);
                        // FindStringExact returns -1 for an unknown subtype, and that value clears
                        // the combo's selection.
                        cmbSubtype.SelectedIndex = sel;
                    }
                }
            }
            catch (Exception)
            {
                AppMessageBox.DisplayWarning(Properties.Resources.strFailedLoadActions);
            }
        }

        /// <summary>
        /// Searches the whole parent form for a control named stationerySelection and then only its
        /// direct children for cmbForms. This needs the control to sit on a form, and it returns
        /// null when either control is missing or is not a ComboBox.
        /// </summary>
        ComboBox FindFormCombo()
        {
            var form = ParentForm;
            var panel = form.Controls.Find("stationerySelection", true);
            if (panel.Length > 0)
            {
                var pnl = panel[0];
                if (pnl != null)
                {
                    var cmb = pnl.Controls.Find("cmbForms", false);
                    if (cmb.Length > 0)
                        return cmb[0] as ComboBox;
                }
            }

            return null;
        }

        /// <summary>
        /// Same search as FindFormCombo, for the subtype combo cmbSubtype.
        /// </summary>
        ComboBox FindSubtypeCombo()
        {
            var form = ParentForm;
            var panel = form.Controls.Find("stationerySelection", true);
            if (panel.Length > 0)
            {
                var pnl = panel[0];
                if (pnl != null)
                {
                    var cmb = pnl.Controls.Find("cmbSubtype", false);
                    if (cmb.Length > 0)
                        return cmb[0] as ComboBox;
                }
            }

            return null;
        }

        /// <summary>
        /// Saves the whole list to an XML file. In the client application the user may also store
        /// the currently chosen stationery form and subtype, which btnImport_Click later restores;
        /// otherwise both are written as empty strings.
        /// </summary>
        private void btnExport_Click(object sender, System.EventArgs e)
        {
            string fileName = FileFolderSelection.GetSaveFileName("XML |*.xml");
            if (string.IsNullOrEmpty(fileName))
                return;

            string formName = "";
            string formSubtype = "";
            if (Application.IsClient)
            {
                var res = AppMessageBox.AskYesNo(Properties.Resources.strAskExportStat);

                if (res == DialogResult.Yes)
                {
                    var combo = FindFormCombo();
                    if (combo != null)
                    {
                        formName = combo.Text;
                    }

                    var combo1 = FindSubtypeCombo();
                    if (combo1 != null)
                    {
                        formSubtype = combo1.Text;
                    }
                }
            }

            this.Actions.SaveToFileBatch(fileName, formName, formSubtype);
        }

        /// <summary>
        /// A cancelled edit or an empty label keeps the old name; otherwise the label becomes the
        /// action's DisplayName. The label is null when the edit ends with no change.
        /// </summary>
        private void treeActions_AfterLabelEdit(object sender, System.Windows.Forms.NodeLabelEditEventArgs e)
        {
            if (e.CancelEdit)
                return;

            if (string.IsNullOrEmpty(e.Label))
                return;

            var selectedNode = e.Node as ActionNode;
            if (selectedNode == null)
                return;

            selectedNode.Action.DisplayName = e.Label;
        }

        /// <summary>
        /// F2 and a double-click on a node both start label editing, which LabelEdit enables in the
        /// constructor.
        /// </summary>
        private void treeActions_KeyUp(object sender, System.Windows.Forms.KeyEventArgs e)
        {
            if (e.KeyCode == Keys.F2)
            {
                if (treeActions.SelectedNode != null)
                {
                    treeActions.SelectedNode.BeginEdit();
                }
            }
        }

        private void treeActions_DoubleClick(object sender, System.EventArgs e)
        {

        }

        private void treeActions_NodeMouseDoubleClick(object sender, System.Windows.Forms.TreeNodeMouseClickEventArgs e)
        {
            if (e.Node != null)
                e.Node.BeginEdit();
        }

        /// <summary>
        /// Read by the Actions setter and treeActions_AfterCheck. Changing it does not re-apply
        /// exclusivity to nodes already shown.
        /// </summary>
        [System.ComponentModel.DesignerSerializationVisibilityAttribute(System.ComponentModel.DesignerSerializationVisibility.Hidden)]
        [System.ComponentModel.BrowsableAttribute(false)]
        public bool ExclusiveAct
        {
            get { return exclusiveAct; }
            set { exclusiveAct = value; }
        }

        public bool IsServer
        {
            get;
            set;
        }

        /// <summary>
        /// Gives each action that implements IAction2 a chance to veto saving and stops at the
        /// first false. Other actions are skipped, and an empty list returns true.
        /// </summary>
        public bool NotifySave()
        {
            foreach (IAction a in Actions)
            {
                IAction2 a2 = a as IAction2;
                if (a2 == null)
                    continue;
                if (!a2.NotifySave())
                    return false;
            }

            return true;
        }

        /// <summary>
        /// Creates a new stationery in a dialog, refreshes the lists, and selects the new one by
        /// its form name in the current action's settings control.
        /// </summary>
        private void btnNewStat_Click(object sender, EventArgs e)
        {
            ActionNode selectedNode = treeActions.SelectedNode as ActionNode;
            if (selectedNode == null || selectedNode.Action == null)
                return;

            if (panelContainer.Controls.Count <= 0)
                return;

            var ctrl = panelContainer.Controls[0];

            // Reads the current selection first, so that the refresh done after a cancelled dialog
            // is avoided entirely.
            object obj = InvokeControlMethod(ctrl, "GetSelectedStationery");
            
            using (NewStationeryForm frmNew = new NewStationeryForm())
            {
                if (frmNew.ShowDialog() != DialogResult.OK)
                    return;

                Application.Current.RefreshStationeries();
                btnRefresh_Click(btnRefresh, EventArgs.Empty);

                obj = Application.Current.Stationeries.FindByName(frmNew.FormName);

                InvokeControlMethod(ctrl, "SetSelectedStationery", obj);                
            }
        }

        /// <summary>
        /// Reloads the application's stationery list into the selected action's UI and restores the
        /// selection that was current before. The control in panelContainer is that action's
        /// FullUI, as placed by ProcessSelection.
        /// </summary>
        private void btnRefresh_Click(object sender, EventArgs e)
        {
            if (panelContainer.Controls.Count <= 0)
                return;

            var ctrl = panelContainer.Controls[0];

            ActionNode selectedNode = treeActions.SelectedNode as ActionNode;
            if (selectedNode == null || selectedNode.Action == null)
                return;
                        
            //save selected

            object obj = InvokeControlMethod(ctrl, "GetSelectedStationery");
            
            Application.Current.RefreshStationeries();
            InvokeControlMethod(selectedNode.Action.FullUI, "ReloadStationeries");

            InvokeControlMethod(ctrl, "SetSelectedStationery", obj);
        }

        /// <summary>
        /// Moves the list command buttons out of this control to the top-left corner of another
        /// parent, for example a host toolbar.
        /// </summary>
        public void MoveCommandsOut(Control newParent)
        {
            Control parent = panelCommands.Parent;

            parent.Controls.Remove(panelCommands);
            panelCommands.Location = new Point(0, 0);
            panelCommands.Anchor = AnchorStyles.Top | AnchorStyles.Left;

            newParent.Controls.Add(panelCommands);
        }

        /// <summary>
        /// Unchecks and disables every action whose Name matches exactly, in case-sensitive
        /// comparison. isChecking is set around the change, so treeActions_AfterCheck returns at
        /// once and does not apply exclusivity. Errors are swallowed.
        /// </summary>
        public void DisableAction(string name)
        {
            try
            {
                foreach (ActionNode node in treeActions.Nodes)
                {
                    if (node.Action.Name == name)
                    {
                        isChecking = true;
                        node.Checked = false;
                        node.Action.Enabled = false;
                        isChecking = false;
                    }
                }
            }
            catch
            { }
        }

        /// <summary>
        /// Lists each .xml file in the profile folder by its name without extension and selects the
        /// entry matching CurrentActionProfile, ignoring case, or else the first entry. That
        /// selection raises cmbProfile_SelectedIndexChanged, which loads the file. With no files,
        /// nothing is selected and Actions keeps its current content.
        /// </summary>
        public void LoadProfiles()
        {
            cmbProfile.Items.Clear();
            string profileFolder = Application.Current.Config.ActionProfileFolder;
            string currentProfile = Application.Current.Config.CurrentActionProfile;

            foreach (string file in Directory.GetFiles(profileFolder, "*.xml"))
            {
                string name = Path.GetFileNameWithoutExtension(file);
                int index = cmbProfile.Items.Add(name);
                if (currentProfile.ToLower() == name.ToLower())
                {
                    cmbProfile.SelectedIndex = index;
                }
            }

            if (cmbProfile.SelectedIndex < 0 && cmbProfile.Items.Count > 0)
            {
                cmbProfile.SelectedIndex = 0;
            }

            EnableProfileButtons();
        }

        /// <summary>
        /// Writes the current list to the file of the profile shown in the combo and records that
        /// profile as current. It does nothing before the control is created, and any error is
        /// swallowed.
        /// </summary>
        public void SaveCurrentProfile()
        {
            if (!Created)
                return;

            string fpath = MakeProfilePath(cmbProfile.Text);
            try
            {
                Application.Current.Config.CurrentActionProfile = cmbProfile.Text;

                string path = MakeProfilePath(Application.Current.Config.CurrentActionProfile);

                Actions.SaveToFile(path);
            }
            catch
            {
            }
        }

        /// <summary>
        /// Loads the newly selected profile file into a fresh collection and assigns it through the
        /// Actions setter, which rebuilds the tree.
        /// </summary>
        private void cmbProfile_SelectedIndexChanged(object sender, EventArgs e)
        {
            string profilePath = MakeProfilePath(cmbProfile.Text);

            try
            {
                //save first the previous profile
                if (!suspendSelectionChanged)
                {
                    // This must run before CurrentActionProfile is overwritten below, since that
                    // setting still names the outgoing profile here.
                    string previousPath = MakeProfilePath(Application.Current.Config.CurrentActionProfile);
                    Actions.SaveToFile(previousPath);
                }

                ActionCollection act = new ActionCollection(false);
                act.LoadFromFile(profilePath, true);
                Actions = act;

                Application.Current.Config.CurrentActionProfile = cmbProfile.Text;
                IsProfileChanged = true;
            }
            catch
            {
            }

            EnableProfileButtons();
        }

        /// <summary>
        /// Maps a profile name to its file in the profile folder. Example: "Default" gives
        /// Default.xml inside ActionProfileFolder.
        /// </summary>
        private string MakeProfilePath(string name)
        {
            string path = Path.Combine(Application.Current.Config.ActionProfileFolder, name + ".xml");
            return path;
        }

        /// <summary>
        /// Creates a profile holding a collection built as in the constructor, with only the action
        /// named SaveAs enabled. It first saves the current list to its own profile.
        /// </summary>
        private void btnNewProfile_Click(object sender, EventArgs e)
        {
            suspendSelectionChanged = true;
            try
            {
                string name = InputBox.Ask(Properties.Resources.strProfileName, "");
                if (string.IsNullOrEmpty((name)))
                {
                    return;
                }

                string path = MakeProfilePath(name);
                if (FileName.SafeFileExists(path))
                {
                    AppMessageBox.DisplayWarning(Properties.Resources.strProfileNameExists);
                    return;
                }

                ActionCollection act = new ActionCollection(true);
                foreach (IAction a in act)
                {
                    a.Enabled = a.Name == "SaveAs";
                }

                // The new file must exist before the combo selection changes, because the change
                // handler loads the new profile from it straight away.
                act.SaveToFile(path);
                Actions.SaveToFile(MakeProfilePath(Application.Current.Config.CurrentActionProfile));
                int index = cmbProfile.Items.Add(name);
                cmbProfile.SelectedIndex = index;

                Application.Current.Config.CurrentActionProfile = name;
                IsProfileChanged = true;
            }
            finally
            {
                suspendSelectionChanged = false;
            }
        }

        /// <summary>
        /// Copies the current list to a new profile and switches to it. The name suggested to the
        /// user is the current profile's file name after FileName.GetUniquePath.
        /// </summary>
        private void btnCopyProfile_Click(object sender, EventArgs e)
        {
            suspendSelectionChanged = true;
            try
            {
                string oldpath = MakeProfilePath(cmbProfile.Text);

                oldpath = FileName.GetUniquePath(oldpath);

                string newname = InputBox.Ask(Properties.Resources.strProfileName, Path.GetFileNameWithoutExtension(oldpath));
                if (string.IsNullOrEmpty((newname)))
                {
                    return;
                }
                string newpath = MakeProfilePath(newname);

                if (FileName.SafeFileExists(newpath))
                {
                    AppMessageBox.DisplayWarning(Properties.Resources.strProfileNameExists);
                    return;
                }

                ActionCollection act = new ActionCollection(false);
                // Round-trips through XML, so the new profile gets its own action objects instead
                // of sharing the shown ones. The edits go to the new file; the source profile's
                // file is not rewritten here.
                act.FromXml(Actions.ToXml());

                act.SaveToFile(newpath);

                int index = cmbProfile.Items.Add(Path.GetFileNameWithoutExtension(newpath));
                cmbProfile.SelectedIndex = index;

                Application.Current.Config.CurrentActionProfile = newname;
                IsProfileChanged = true;
            }
            finally
            {
                suspendSelectionChanged = false;
            }
        }

        /// <summary>
        /// Renames the current profile by writing its actions to the new file name, deleting the
        /// old file and swapping the combo entry. Names differing only in letter case count as
        /// unchanged.
        /// </summary>
        private void btnRenameProfile_Click(object sender, EventArgs e)
        {
            suspendSelectionChanged = true;
            try
            {
                string oldpath = MakeProfilePath(cmbProfile.Text);

                string newname = InputBox.Ask(Properties.Resources.strProfileName, cmbProfile.Text);
                if (string.IsNullOrEmpty((newname)))
                {
                    return;
                }

                if (newname.ToLower() == cmbProfile.Text.ToLower())
                {
                    //nothing to do
                    return;
                }

                string newpath = MakeProfilePath(newname);
                if (FileName.SafeFileExists(newpath))
                {
                    AppMessageBox.DisplayWarning(Properties.Resources.strProfileNameExists);
                    return;
                }

                int oldindex = cmbProfile.SelectedIndex;
                // The new entry is appended, so oldindex stays valid. The new entry is also
                // selected before the old one is removed, so the combo is never without a
                // selection while the handler reloads the list from the new file.
                int index = cmbProfile.Items.Add(Path.GetFileNameWithoutExtension(newpath));
                actions.SaveToFile(newpath);
                FileName.SafeDeleteFile(oldpath);
                cmbProfile.SelectedIndex = index;
                cmbProfile.Items.RemoveAt(oldindex);

                Application.Current.Config.CurrentActionProfile = newname;
                IsProfileChanged = true;
            }
            finally
            {
                suspendSelectionChanged = false;
            }
        }

        /// <summary>
        /// Deletes the current profile's file after confirmation, except for "default".
        /// </summary>
        private void btnDeleteProfile_Click(object sender, EventArgs e)
        {
            suspendSelectionChanged = true;
            try
            {
                if (cmbProfile.Text.ToLower() == "default")
                {
                    //cannot delete default
                    AppMessageBox.DisplayWarning(Properties.Resources.strProfileNameFailedToDelete);
                    return;
                }

                if (AppMessageBox.AskYesNo(Properties.Resources.strProfileNameAskDelete) != DialogResult.Yes)
                    return;

                string file = MakeProfilePath(cmbProfile.Text);

                // A neighbour is selected first, the next entry when deleting entry 0 and
                // otherwise the one above. While suspended, the handler loads that neighbour
                // without saving the profile being deleted.
                int index = cmbProfile.SelectedIndex;
                if (index == 0)
                    cmbProfile.SelectedIndex = 1;
                else
                    cmbProfile.SelectedIndex = index - 1;

                cmbProfile.Items.RemoveAt(index);

                FileName.SafeDeleteFile(file);

                Application.Current.Config.CurrentActionProfile = cmbProfile.Text;
                IsProfileChanged = true;
            }
            finally
            {
                suspendSelectionChanged = false;
            }
        }

        /// <summary>
        /// When true, cmbProfile_SelectedIndexChanged skips saving the outgoing profile but still
        /// loads the selected one. Each profile button sets it for its whole run.
        /// </summary>
        bool suspendSelectionChanged = false;
        /// <summary>
        /// Set whenever the active profile is switched, created, copied, renamed or deleted; no
        /// code here ever clears it.
        /// </summary>
        public bool IsProfileChanged { get; set; }

        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        /// <summary>
        /// Builds the child controls, applies their localized resources and wires the event
        /// handlers. CheckBoxes on the tree is what makes treeActions_AfterCheck fire, and the
        /// combo is a drop-down list, so its Text is always one of the profile names.
        /// </summary>
        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(ActionSettingsControl));
            this.treeActions = new System.Windows.Forms.TreeView();
            this.panelContainer = new System.Windows.Forms.Panel();
            this.hdrTitle = new NETCommon.UI.Controls.GroupHeaderControl();
            this.groupHeaderControl1 = new NETCommon.UI.Controls.GroupHeaderControl();
            this.toolTip1 = new System.Windows.Forms.ToolTip(this.components);
            this.btnImport = new System.Windows.Forms.Button();
            this.btnAdd = new System.Windows.Forms.Button();
            this.btnMoveDown = new System.Windows.Forms.Button();
            this.btnRemove = new System.Windows.Forms.Button();
            this.btnMoveUp = new System.Windows.Forms.Button();
            this.btnExport = new System.Windows.Forms.Button();
            this.btnNewProfile = new System.Windows.Forms.Button();
            this.btnCopyProfile = new System.Windows.Forms.Button();
            this.btnRenameProfile = new System.Windows.Forms.Button();
            this.btnDeleteProfile = new System.Windows.Forms.Button();
            this.panelCommands = new System.Windows.Forms.Panel();
            this.btnNewStat = new System.Windows.Forms.Button();
            this.panelStat = new System.Windows.Forms.Panel();
            this.btnRefresh = new System.Windows.Forms.Button();
            this.cmbProfile = new System.Windows.Forms.ComboBox();
            this.label1 = new System.Windows.Forms.Label();
            this.panelCommands.SuspendLayout();
            this.panelStat.SuspendLayout();
            this.SuspendLayout();
            // 
            // treeActions
            // 
            resources.ApplyResources(this.treeActions, "treeActions");
            this.treeActions.BorderStyle = System.Windows.Forms.BorderStyle.None;
            this.treeActions.CheckBoxes = true;
            this.treeActions.FullRowSelect = true;
            this.treeActions.HideSelection = false;
            this.treeActions.Name = "treeActions";
            this.treeActions.ShowLines = false;
            this.treeActions.ShowPlusMinus = false;
            this.treeActions.ShowRootLines = false;
            this.toolTip1.SetToolTip(this.treeActions, resources.GetString("treeActions.ToolTip"));
            this.treeActions.AfterLabelEdit += new System.Windows.Forms.NodeLabelEditEventHandler(this.treeActions_AfterLabelEdit);
            this.treeActions.AfterCheck += new System.Windows.Forms.TreeViewEventHandler(this.treeActions_AfterCheck);
            this.treeActions.DrawNode += new System.Windows.Forms.DrawTreeNodeEventHandler(this.treeActions_DrawNode);
            this.treeActions.AfterSelect += new System.Windows.Forms.TreeViewEventHandler(this.treeActions_AfterSelect);
            this.treeActions.NodeMouseDoubleClick += new System.Windows.Forms.TreeNodeMouseClickEventHandler(this.treeActions_NodeMouseDoubleClick);
            this.treeActions.DoubleClick += new System.EventHandler(this.treeActions_DoubleClick);
            this.treeActions.KeyUp += new System.Windows.Forms.KeyEventHandler(this.treeActions_KeyUp);
            // 
            // panelContainer
            // 
            resources.ApplyResources(this.panelContainer, "panelContainer");
            this.panelContainer.Name = "panelContainer";
            this.toolTip1.SetToolTip(this.panelContainer, resources.GetString("panelContainer.ToolTip"));
            // 
            // hdrTitle
            // 
            resources.ApplyResources(this.hdrTitle, "hdrTitle");
            this.hdrTitle.Name = "hdrTitle";
            this.toolTip1.SetToolTip(this.hdrTitle, resources.GetString("hdrTitle.ToolTip"));
            // 
            // groupHeaderControl1
            // 
            resources.ApplyResources(this.groupHeaderControl1, "groupHeaderControl1");
            this.groupHeaderControl1.Name = "groupHeaderControl1";
            this.toolTip1.SetToolTip(this.groupHeaderControl1, resources.GetString("groupHeaderControl1.ToolTip"));
            // 
            // btnImport
            // 
            resources.ApplyResources(this.btnImport, "btnImport");
            this.btnImport.Image = global::renteBex.Core.Properties.Resources.document_into;
            this.btnImport.Name = "btnImport";
            this.toolTip1.SetToolTip(this.btnImport, resources.GetString("btnImport.ToolTip"));
            this.btnImport.UseVisualStyleBackColor = true;
            this.btnImport.Click += new System.EventHandler(this.btnImport_Click);
            // 
            // btnAdd
            // 
            resources.ApplyResources(this.btnAdd, "btnAdd");
            this.btnAdd.Image = global::renteBex.Core.Properties.Resources.add2;
            this.btnAdd.Name = "btnAdd";
            this.toolTip1.SetToolTip(this.btnAdd, resources.GetString("btnAdd.ToolTip"));
            this.btnAdd.UseVisualStyleBackColor = true;
            this.btnAdd.Click += new System.EventHandler(this.btnAdd_Click);
            // 
            // btnMoveDown
            // 
            resources.ApplyResources(this.btnMoveDown, "btnMoveDown");
            this.btnMoveDown.Image = global::renteBex.Core.Properties.Resources.arrow_down_blue;
            this.btnMoveDown.Name = "btnMoveDown";
            this.toolTip1.SetToolTip(this.btnMoveDown, resources.GetString("btnMoveDown.ToolTip"));
            this.btnMoveDown.UseVisualStyleBackColor = true;
            this.btnMoveDown.Click += new System.EventHandler(this.btnMoveDown_Click);
            // 
            // btnRemove
            // 
            resources.ApplyResources(this.btnRemove, "btnRemove");
            this.btnRemove.Image = global::renteBex.Core.Properties.Resources.delete2;
            this.btnRemove.Name = "btnRemove";
            this.toolTip1.SetToolTip(this.btnRemove, resources.GetString("btnRemove.ToolTip"));
            this.btnRemove.UseVisualStyleBackColor = true;
            this.btnRemove.Click += new System.EventHandler(this.btnRemove_Click);
            // 
            // btnMoveUp
            // 
            resources.ApplyResources(this.btnMoveUp, "btnMoveUp");
            this.btnMoveUp.Image = global::renteBex.Core.Properties.Resources.arrow_up_blue;
            this.btnMoveUp.Name = "btnMoveUp";
            this.toolTip1.SetToolTip(this.btnMoveUp, resources.GetString("btnMoveUp.ToolTip"));
            this.btnMoveUp.UseVisualStyleBackColor = true;
            this.btnMoveUp.Click += new System.EventHandler(this.btnMoveUp_Click);
            // 
            // btnExport
            // 
            resources.ApplyResources(this.btnExport, "btnExport");
            this.btnExport.Image = global::renteBex.Core.Properties.Resources.document_out;
            this.btnExport.Name = "btnExport";
            this.toolTip1.SetToolTip(this.btnExport, resources.GetString("btnExport.ToolTip"));
            this.btnExport.UseVisualStyleBackColor = true;
            this.btnExport.Click += new System.EventHandler(this.btnExport_Click);
            // 
            // btnNewProfile
            // 
            resources.ApplyResources(this.btnNewProfile, "btnNewProfile");
            this.btnNewProfile.Image = global::renteBex.Core.Properties.Resources.document_empty;
            this.btnNewProfile.Name = "btnNewProfile";
            this.toolTip1.SetToolTip(this.btnNewProfile, resources.GetString("btnNewProfile.ToolTip"));
            this.btnNewProfile.UseVisualStyleBackColor = true;
            this.btnNewProfile.Click += new System.EventHandler(this.btnNewProfile_Click);
            // 
            // btnCopyProfile
            // 
            resources.ApplyResources(this.btnCopyProfile, "btnCopyProfile");
            this.btnCopyProfile.Image = global::renteBex.Core.Properties.Resources.copy;
            this.btnCopyProfile.Name = "btnCopyProfile";
            this.toolTip1.SetToolTip(this.btnCopyProfile, resources.GetString("btnCopyProfile.ToolTip"));
            this.btnCopyProfile.UseVisualStyleBackColor = true;
            this.btnCopyProfile.Click += new System.EventHandler(this.btnCopyProfile_Click);
            // 
            // btnRenameProfile
            // 
            resources.ApplyResources(this.btnRenameProfile, "btnRenameProfile");
            this.btnRenameProfile.Image = global::renteBex.Core.Properties.Resources.save_as;
            this.btnRenameProfile.Name = "btnRenameProfile";
            this.toolTip1.SetToolTip(this.btnRenameProfile, resources.GetString("btnRenameProfile.ToolTip"));
            this.btnRenameProfile.UseVisualStyleBackColor = true;
            this.btnRenameProfile.Click += new System.EventHandler(this.btnRenameProfile_Click);
            // 
            // btnDeleteProfile
            // 
            resources.ApplyResources(this.btnDeleteProfile, "btnDeleteProfile");
            this.btnDeleteProfile.Image = global::renteBex.Core.Properties.Resources.delete;
            this.btnDeleteProfile.Name = "btnDeleteProfile";
            this.toolTip1.SetToolTip(this.btnDeleteProfile, resources.GetString("btnDeleteProfile.ToolTip"));
            this.btnDeleteProfile.UseVisualStyleBackColor = true;
            this.btnDeleteProfile.Click += new System.EventHandler(this.btnDeleteProfile_Click);
            // 
            // panelCommands
            // 
            resources.ApplyResources(this.panelCommands, "panelCommands");
            this.panelCommands.Controls.Add(this.btnExport);
            this.panelCommands.Controls.Add(this.btnImport);
            this.panelCommands.Controls.Add(this.btnAdd);
            this.panelCommands.Controls.Add(this.btnMoveDown);
            this.panelCommands.Controls.Add(this.btnRemove);
            this.panelCommands.Controls.Add(this.btnMoveUp);
            this.panelCommands.Name = "panelCommands";
            this.toolTip1.SetToolTip(this.panelCommands, resources.GetString("panelCommands.ToolTip"));
            // 
            // btnNewStat
            // 
            resources.ApplyResources(this.btnNewStat, "btnNewStat");
            this.btnNewStat.Name = "btnNewStat";
            this.toolTip1.SetToolTip(this.btnNewStat, resources.GetString("btnNewStat.ToolTip"));
            this.btnNewStat.UseVisualStyleBackColor = true;
            this.btnNewStat.Click += new System.EventHandler(this.btnNewStat_Click);
            // 
            // panelStat
            // 
            resources.ApplyResources(this.panelStat, "panelStat");
            this.panelStat.Controls.Add(this.btnRefresh);
            this.panelStat.Controls.Add(this.btnNewStat);
            this.panelStat.Name = "panelStat";
            this.toolTip1.SetToolTip(this.panelStat, resources.GetString("panelStat.ToolTip"));
            // 
            // btnRefresh
            // 
            resources.ApplyResources(this.btnRefresh, "btnRefresh");
            this.btnRefresh.Name = "btnRefresh";
            this.toolTip1.SetToolTip(this.btnRefresh, resources.GetString("btnRefresh.ToolTip"));
            this.btnRefresh.UseVisualStyleBackColor = true;
            this.btnRefresh.Click += new System.EventHandler(this.btnRefresh_Click);
            // 
            // cmbProfile
            // 
            resources.ApplyResources(this.cmbProfile, "cmbProfile");
            this.cmbProfile.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.cmbProfile.FormattingEnabled = true;
            this.cmbProfile.Name = "cmbProfile";
            this.toolTip1.SetToolTip(this.cmbProfile, resources.GetString("cmbProfile.ToolTip"));
            this.cmbProfile.SelectedIndexChanged += new System.EventHandler(this.cmbProfile_SelectedIndexChanged);
            // 
            // label1
            // 
            resources.ApplyResources(this.label1, "label1");
            this.label1.Name = "label1";
            this.toolTip1.SetToolTip(this.label1, resources.GetString("label1.ToolTip"));
            // 
            // ActionSettingsControl
            // 
            resources.ApplyResources(this, "$this");
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Controls.Add(this.btnDeleteProfile);
            this.Controls.Add(this.btnRenameProfile);
            this.Controls.Add(this.btnCopyProfile);
            this.Controls.Add(this.btnNewProfile);
            this.Controls.Add(this.label1);
            this.Controls.Add(this.cmbProfile);
            this.Controls.Add(this.panelStat);
            this.Controls.Add(this.panelCommands);
            this.Controls.Add(this.groupHeaderControl1);
            this.Controls.Add(this.hdrTitle);
            this.Controls.Add(this.panelContainer);
            this.Controls.Add(this.treeActions);
            this.Name = "ActionSettingsControl";
            this.toolTip1.SetToolTip(this, resources.GetString("$this.ToolTip"));
            this.panelCommands.ResumeLayout(false);
            this.panelStat.ResumeLayout(false);
            this.ResumeLayout(false);
            this.PerformLayout();

        }
    }
}
