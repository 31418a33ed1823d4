/*
 * Edits alignment, offsets and printer margins for a stationery and tracks whether any of them
 * changed. Each NumericUpDown and ComboBox sends its change event to OnSomethingChanged, which
 * only sets IsModified; the owner resets it after loading values. The typed properties map
 * straight onto the controls, and the DisableControls overloads and DisableClientFeatures lock or
 * hide whole groups.
 */
using System;
using System.Windows.Forms;
using renteBex.Core;

namespace renteBex.Actions.Stationery
{
    public partial class SettingsControl : UserControl
    {
        #region Changed Detection
        //
        // Allows Page to set the bool to true when ANYTHING is changed
        //
        public bool IsModified { get; set; }

        private void OnSomethingChanged(object sender, EventArgs e)
        {
            // Stays true until a caller resets IsModified. Values assigned through the properties
            // below also set it.
            IsModified = true;
        }
        #endregion

        public SettingsControl()
        {
            InitializeComponent();
            IsModified = false;
            try
            {
                // Index 1 is selected before the handlers are attached, and IsModified is reset at
                // the end, so construction never counts as a change. Any exception here is
                // swallowed.
                cmbHorzAlign.SelectedIndex = cmbVertAlign.SelectedIndex = 1;
                foreach (NumericUpDown control in new NumericUpDown[] { 
                    updHorzOffset, updVertOffset, updLeft, updRight, updTop, updBottom
                })
                {
                    control.ValueChanged += new EventHandler(OnSomethingChanged);
                }

                foreach (ComboBox control in new ComboBox[] {
                    cmbHorzAlign, cmbVertAlign
                })
                {
                    control.SelectedIndexChanged += new EventHandler(OnSomethingChanged);
                }

            }
            catch { }
            IsModified = false;
        }

        protected override void OnLoad(EventArgs e)
        {
            base.OnLoad(e);
        }



        public HAlign HorzAlign
        {
            // The cast relies on HAlign values matching the three combo items by position, 0 to 2.
            // An unselected box gives -1.
            get { return (HAlign)cmbHorzAlign.SelectedIndex; }
            set { cmbHorzAlign.SelectedIndex = (int)value; }
        }

        public VAlign VertAlign
        {
            get { return (VAlign)cmbVertAlign.SelectedIndex; }
            set { cmbVertAlign.SelectedIndex = (int)value; }
        }

        public float HorzOffset
        {
            get { return (float)updHorzOffset.Value; }
            // The designer limits both offsets to -1,000,000..1,000,000, with two decimals and
            // steps of 0.1. A value outside a control's range makes the setter throw.
            set { updHorzOffset.Value = (decimal)value; }
        }

        public float VertOffset
        {
            get { return (float)updVertOffset.Value; }
            set { updVertOffset.Value = (decimal)value; }
        }

        public float LeftMargin
        {
            get { return (float)updLeft.Value; }
            set { updLeft.Value = (decimal)value; }
        }

        public float TopMargin
        {
            get { return (float)updTop.Value; }
            set { updTop.Value = (decimal)value; }
        }

        public float RightMargin
        {
            get { return (float)updRight.Value; }
            set { updRight.Value = (decimal)value; }
        }

        public float BottomMargin
        {
            get { return (float)updBottom.Value; }
            set { updBottom.Value = (decimal)value; }
        }

        public void DisableControls(DisabledOptions disabled)
        {
            //
            // Disables controls in UI
            //
            if (disabled.Options.Contains("position"))
            {
                // Only "position" and "printer-margins" are recognised. These methods disable
                // groups but never re-enable them.
                groupPosition.Enabled = false;
            }
            if (disabled.Options.Contains("printer-margins"))
            {
                groupPrinterMargins.Enabled = false;
            }
        }

        public void DisableControls(bool disablePosition, bool disableMargins)
        {
            //
            // Disables controls in UI
            //
            if (disableMargins)
            {
                groupPrinterMargins.Enabled = false;
            }
            if (disablePosition)
            {
                groupPosition.Enabled = false;
            }
        }

        public void DisableClientFeatures()
        {
            // Hidden margins keep their values, which stay readable through the margin properties.
            groupPrinterMargins.Visible = false;
        }
    }
}
