/*
 * Holds the rotation direction as a two-item drop-down list and exposes it as a bool: index 0
 * means clockwise, and index 1 the other direction.
 */
using System;
using System.ComponentModel;
using System.Windows.Forms;

namespace renteBex.Actions.PortraitDocument
{
    public partial class SettingsControl : UserControl
    {
        public SettingsControl()
        {
            InitializeComponent();
            // Selecting index 0 makes a new control report CW as true before any setting is
            // loaded.
            cmbRotate.SelectedIndex = 0;
        }
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden), Browsable(false)]
        public bool CW
        {
            get
            {
                return cmbRotate.SelectedIndex == 0;
            }
            set
            {
                // true maps to 0 and false to 1, so writing a value and reading it back returns
                // the same value.
                cmbRotate.SelectedIndex = value ? 0 : 1;
            }
        }

        public void DisableControls(DisabledOptions disabled)
        {
            // Only the "cw" option disables the combo box, and nothing here enables it again.
            if (disabled.Options.Contains("cw"))
            {
                cmbRotate.Enabled = false;
            }

        }

        internal void DisableClientActions()
        {
           

        }

       

       
    }
}
