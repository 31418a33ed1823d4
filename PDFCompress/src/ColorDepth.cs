using System;
using System.Drawing;
using System.Windows.Forms;

namespace PDFCompress
{
    /// <summary>
    /// Chooses which smaller colour depths images are checked for, and how far a colour may stray
    /// from the reduced depth and still be converted.
    /// </summary>
    public class ColorDepth : Form
    {
        CheckBox checkBoxBw;
        CheckBox checkBoxGray;
        CheckBox checkBoxIndexed;
        NumericUpDown numericUpDownDistance;
        Button buttonOK;

        public ColorDepth()
        {
            InitializeComponent();
        }

        /// <summary>
        /// How far (0-255) a colour channel may stray and still count for the smaller depth.
        /// </summary>
        public int Distance
        {
            get { return (int)numericUpDownDistance.Value; }
            set { numericUpDownDistance.Value = Math.Max(numericUpDownDistance.Minimum, Math.Min(numericUpDownDistance.Maximum, value)); }
        }

        /// <summary>
        /// The depths to detect: black-and-white, grayscale and 8-bit palette.
        /// </summary>
        public ImageResourceType ImageTypes
        {
            get
            {
                ImageResourceType types = 0;
                if (checkBoxBw.Checked)
                    types |= ImageResourceType.bwImage;
                if (checkBoxGray.Checked)
                    types |= ImageResourceType.grayImage;
                if (checkBoxIndexed.Checked)
                    types |= ImageResourceType.indexed8Image;
                return types;
            }
            set
            {
                checkBoxBw.Checked = (value & ImageResourceType.bwImage) == ImageResourceType.bwImage;
                checkBoxGray.Checked = (value & ImageResourceType.grayImage) == ImageResourceType.grayImage;
                checkBoxIndexed.Checked = (value & ImageResourceType.indexed8Image) == ImageResourceType.indexed8Image;
                checkBox_CheckedChanged(this, EventArgs.Empty);
            }
        }

        void checkBox_CheckedChanged(object sender, EventArgs e)
        {
            // At least one depth must be chosen.
            buttonOK.Enabled = checkBoxBw.Checked || checkBoxGray.Checked || checkBoxIndexed.Checked;
        }

        private void InitializeComponent()
        {
            Label labelTypes = new Label { Text = "Convert images that can be stored as:", Location = new Point(12, 12), AutoSize = true };
            checkBoxBw = new CheckBox { Text = "Black and white", Location = new Point(24, 36), AutoSize = true };
            checkBoxGray = new CheckBox { Text = "Grayscale", Location = new Point(24, 60), AutoSize = true };
            checkBoxIndexed = new CheckBox { Text = "8-bit palette", Location = new Point(24, 84), AutoSize = true };
            Label labelDistance = new Label { Text = "Colour tolerance:", Location = new Point(12, 118), AutoSize = true };
            numericUpDownDistance = new NumericUpDown { Location = new Point(150, 116), Width = 60, Minimum = 0, Maximum = 255 };
            buttonOK = new Button { Text = "OK", DialogResult = DialogResult.OK, Location = new Point(54, 156) };
            Button buttonCancel = new Button { Text = "Cancel", DialogResult = DialogResult.Cancel, Location = new Point(138, 156) };
            checkBoxBw.CheckedChanged += checkBox_CheckedChanged;
            checkBoxGray.CheckedChanged += checkBox_CheckedChanged;
            checkBoxIndexed.CheckedChanged += checkBox_CheckedChanged;

            Text = "Color depth";
            FormBorderStyle = FormBorderStyle.FixedDialog;
            StartPosition = FormStartPosition.CenterParent;
            MaximizeBox = MinimizeBox = ShowInTaskbar = false;
            ClientSize = new Size(228, 192);
            AcceptButton = buttonOK;
            CancelButton = buttonCancel;
            Controls.AddRange(new Control[] { labelTypes, checkBoxBw, checkBoxGray, checkBoxIndexed, labelDistance, numericUpDownDistance, buttonOK, buttonCancel });
        }
    }
}
