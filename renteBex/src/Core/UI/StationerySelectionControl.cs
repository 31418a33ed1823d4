/*
 * User control that lists the application's stationeries in one drop-down and the subtypes of the
 * chosen entry in a second. The list is filled at load time outside the designer. Selecting an
 * entry raises SelectedIndexChanged, whose handler rebuilds the subtype list and enables or
 * disables the subtype label and combo. The embedded settings control starts with zero margins,
 * zero offsets and centred alignment.
 */
namespace renteBex.Core.UI
{
    using System;
    using System.Drawing;
    using System.ComponentModel;
    using System.Windows.Forms;
    using renteBex.Actions.Stationery;
    using NETCommon;

    public class StationerySelectionControl : System.Windows.Forms.UserControl
    {
        private System.Windows.Forms.ComboBox cmbForms;
        private System.Windows.Forms.Label label1;
        private System.Windows.Forms.Label labelSubtype;
        private System.Windows.Forms.ComboBox cmbSubtype;
        private SettingsControl settingsControl1;
        /// <summary>
        /// Required designer variable.
        /// </summary>
        private System.ComponentModel.IContainer components = null;

        public StationerySelectionControl()
        {
            // This call is required by the Windows.Forms Designer.
            InitializeComponent();
        }

        protected override void OnLoad(EventArgs e)
        {
            base.OnLoad (e);

            // The stationery list is read only at run time, not while the designer hosts the
            // control.
            if (!DesignMode)
            {
                LoadStationeries();
            }
        }

        /// <summary>
        /// Adds to whatever items are already present without clearing them. Setting SelectedIndex
        /// to 0 raises SelectedIndexChanged, which fills the subtype list for the first stationery.
        /// </summary>
        public void LoadStationeries()
        {
            foreach(Stationery it in renteBex.Core.Application.Current.Stationeries)
            {
                cmbForms.Items.Add(it);
            }

            // With no stationeries nothing is selected.
            if (cmbForms.Items.Count > 0)
                cmbForms.SelectedIndex = 0;
            else
                cmbForms.SelectedIndex = -1;
        }

        private void cmbForms_SelectedIndexChanged(object sender, System.EventArgs e)
        {
            Stationery stationery = cmbForms.SelectedItem as Stationery;
            // Covers the no-selection case: both subtype controls are disabled and the old subtype
            // items are left as they are.
            if (stationery == null)
            {
                labelSubtype.Enabled = false;
                cmbSubtype.Enabled = false;
                return;
            }

            // Enablement follows HasSubtypes, but the subtype list is refilled in either case.
            labelSubtype.Enabled = stationery.HasSubtypes();
            cmbSubtype.Enabled = stationery.HasSubtypes();

            // Clearing first keeps subtypes of the previously chosen stationery out of the list.
            cmbSubtype.Items.Clear();
            cmbSubtype.Items.AddRange(stationery.GetSubtypes());
            cmbSubtype.SelectedIndex = 0;
        }

        /// <summary>
        /// Clean up any resources being used.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            if (disposing 
                && components != null)
            {
                components.Dispose();
            }

            base.Dispose(disposing);
        }

        #region Component Designer generated code
        /// <summary>
        /// Required method for Designer support - do not modify
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(StationerySelectionControl));
            this.cmbForms = new System.Windows.Forms.ComboBox();
            this.label1 = new System.Windows.Forms.Label();
            this.labelSubtype = new System.Windows.Forms.Label();
            this.cmbSubtype = new System.Windows.Forms.ComboBox();
            this.settingsControl1 = new renteBex.Actions.Stationery.SettingsControl();
            this.SuspendLayout();
            // 
            // cmbForms
            // 
            resources.ApplyResources(this.cmbForms, "cmbForms");
            this.cmbForms.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.cmbForms.FormattingEnabled = true;
            this.cmbForms.Name = "cmbForms";
            this.cmbForms.SelectedIndexChanged += new System.EventHandler(this.cmbForms_SelectedIndexChanged);
            // 
            // label1
            // 
            resources.ApplyResources(this.label1, "label1");
            this.label1.Name = "label1";
            // 
            // labelSubtype
            // 
            resources.ApplyResources(this.labelSubtype, "labelSubtype");
            this.labelSubtype.Name = "labelSubtype";
            // 
            // cmbSubtype
            // 
            resources.ApplyResources(this.cmbSubtype, "cmbSubtype");
            this.cmbSubtype.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.cmbSubtype.FormattingEnabled = true;
            this.cmbSubtype.Name = "cmbSubtype";
            // 
            // settingsControl1
            // 
            resources.ApplyResources(this.settingsControl1, "settingsControl1");
            this.settingsControl1.BottomMargin = 0F;
            this.settingsControl1.HorzAlign = renteBex.Actions.Stationery.HAlign.Center;
            this.settingsControl1.HorzOffset = 0F;
            this.settingsControl1.LeftMargin = 0F;
            this.settingsControl1.Name = "settingsControl1";
            this.settingsControl1.RightMargin = 0F;
            this.settingsControl1.TopMargin = 0F;
            this.settingsControl1.VertAlign = renteBex.Actions.Stationery.VAlign.Center;
            this.settingsControl1.VertOffset = 0F;
            // 
            // StationerySelectionControl
            // 
            resources.ApplyResources(this, "$this");
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Controls.Add(this.settingsControl1);
            this.Controls.Add(this.labelSubtype);
            this.Controls.Add(this.cmbSubtype);
            this.Controls.Add(this.label1);
            this.Controls.Add(this.cmbForms);
            this.Name = "StationerySelectionControl";
            this.ResumeLayout(false);
            this.PerformLayout();

        }
        #endregion
    }
}
