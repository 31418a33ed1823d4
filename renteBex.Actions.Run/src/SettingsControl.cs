/*
 * Edits the settings of a run-program step: a text box for the program path, one for its
 * arguments, and a check box for waiting. The Program, Arguments and Wait properties read and
 * write those controls directly, so the panel keeps no separate copy of the values.
 * DisableControls turns off whichever controls a DisabledOptions set names.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;

namespace renteBex.Actions.Run
{
    /// <summary>
    /// Program, its command line and whether to wait for it.
    /// </summary>
    public class SettingsControl : UserControl
    {
        private TextBox txtProgram = new TextBox();
        private Button btnBrowse = new Button();
        private TextBox txtArguments = new TextBox();
        private CheckBox chkWait = new CheckBox();

        public SettingsControl()
        {
            Size = new Size(420, 100);
            // Left, Top and Right anchoring widens the text boxes as the panel widens, while the
            // browse button, anchored only Top and Right, moves with the right edge instead.
            AnchorStyles stretch = AnchorStyles.Left | AnchorStyles.Top | AnchorStyles.Right;
            Controls.Add(new Label { Text = "Program:", Location = new Point(8, 11), AutoSize = true });
            txtProgram.SetBounds(100, 8, 276, 20);
            txtProgram.Anchor = stretch;
            // The program box spans 100 to 376 and the button 382 to 412, so both rows stop 8
            // pixels short of the 420-pixel width, matching the labels' left margin.
            btnBrowse.SetBounds(382, 7, 30, 22);
            btnBrowse.Anchor = AnchorStyles.Top | AnchorStyles.Right;
            btnBrowse.Text = "...";
            btnBrowse.Click += btnBrowse_Click;
            Controls.Add(new Label { Text = "Arguments:", Location = new Point(8, 39), AutoSize = true });
            txtArguments.SetBounds(100, 36, 312, 20);
            txtArguments.Anchor = stretch;
            chkWait.SetBounds(100, 64, 312, 20);
            chkWait.Text = "Wait for the program to end";
            Controls.AddRange(new Control[] { txtProgram, btnBrowse, txtArguments, chkWait });
        }

        /// <summary>
        /// Kept out of the designer's property grid and generated code, since the value lives in
        /// the text box itself.
        /// </summary>
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden), Browsable(false)]
        public string Program
        {
            get { return txtProgram.Text; }
            set { txtProgram.Text = value; }
        }

        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden), Browsable(false)]
        public string Arguments
        {
            get { return txtArguments.Text; }
            set { txtArguments.Text = value; }
        }

        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden), Browsable(false)]
        public bool Wait
        {
            get { return chkWait.Checked; }
            set { chkWait.Checked = value; }
        }

        /// <summary>
        /// Each option is named as its XML element; disabled controls are not enabled again.
        /// </summary>
        public void DisableControls(DisabledOptions disabled)
        {
            // The browse button is turned off with the box so the path cannot still be changed
            // through the dialog.
            if (disabled.Options.Contains("program"))
                txtProgram.Enabled = btnBrowse.Enabled = false;
            if (disabled.Options.Contains("arguments"))
                txtArguments.Enabled = false;
            if (disabled.Options.Contains("wait"))
                chkWait.Enabled = false;
        }

        private void btnBrowse_Click(object sender, EventArgs e)
        {
            using (OpenFileDialog dlg = new OpenFileDialog())
            {
                // The dialog opens at the current path; on Cancel the program box keeps its text.
                dlg.FileName = Program;
                if (dlg.ShowDialog(this) == DialogResult.OK)
                    Program = dlg.FileName;
            }
        }
    }
}
