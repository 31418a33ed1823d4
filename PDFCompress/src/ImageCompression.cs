/*
 * Edits one ImageSettings object for the PDF optimizer through check boxes, combo boxes and
 * numeric fields. SetSettings stores the object and loads its compression type, downscale
 * interpolation mode and resolution values into the controls. GetSettings writes the current
 * control state back into that same object and returns it. Each check box and combo box change
 * runs UpdateControls, which enables only the controls that apply, and the two numeric fields
 * refresh the descriptive label through UpdateLabel. The settings button opens a
 * CompressionSettings dialog for the JPEG, JPEG 2000 or JBIG2 encoder settings exposed as
 * properties.
 */
using System;
using System.Drawing;
using System.Windows.Forms;
using Vintasoft.Imaging;
using Vintasoft.Imaging.Codecs.Decoders;
using Vintasoft.Imaging.Codecs.Encoders;
using Vintasoft.Imaging.ImageProcessing;
using Vintasoft.Imaging.MathOperations;
using Vintasoft.Imaging.Pdf.Drawing;
using Vintasoft.Imaging.Pdf.Tree;
using Vintasoft.Imaging.Pdf.Tree.Fonts;
using Vintasoft.Imaging.Pdf.Tree.Filters;
using Vintasoft.Imaging.Pdf;

namespace PDFCompress
{
    public partial class ImageCompression : UserControl
    {
        /// <summary>
        /// Assigned only by SetSettings. GetSettings, UpdateControls and buttonSettings_Click all
        /// work on this one instance, and GetSettings and the button handler use it without a null
        /// check, so SetSettings must run before them.
        /// </summary>
        private ImageSettings settings = null;
        /// <summary>
        /// Tells the CompressionSettings dialog whether the image is colour. It starts true and
        /// changes only through the Color property.
        /// </summary>
        private bool color = true;
        /// <summary>
        /// Template text of labelDown, read in the constructor. It holds %p and %r placeholders
        /// that UpdateLabel replaces on every change.
        /// </summary>
        private string label = "";

        /// <summary>
        /// Passed to and taken back from the CompressionSettings dialog when a colour image is
        /// handled. In that case the dialog receives both the JPEG and the JPEG 2000 settings.
        /// </summary>
        public JPEGEncoderSettings JpegSettings
        {
            get;
            set;
        }

        public JPEG2000EncoderSettings Jpeg2000Settings
        {
            get;
            set;
        }

        public JPEG2000EncoderSettings Jpeg2000SettingsGray
        {
            get;
            set;
        }

        /// <summary>
        /// Passed to and taken back from the CompressionSettings dialog only for black-and-white
        /// settings.
        /// </summary>
        public JBIG2EncoderSettings Jbig2Settings
        {
            get;
            set;
        }

        /// <summary>
        /// Writes the UI state into the stored settings object and returns that same instance, not
        /// a new one. Combo indexes map by position and must match the item order: for
        /// black-and-white 0 is CCITT fax and 1 is JBIG2; otherwise 0 LZW, 1 RLE, 2 JPEG, 3 ZIP, 4
        /// JPEG 2000. An index outside these, such as -1, leaves the previous compression value
        /// unchanged.
        /// </summary>
        public ImageSettings GetSettings()
        {
            if (checkBoxCompress.Checked)
            {
                if (settings.Type == ImageSettings.SettingsType.bw)
                {
                    if (comboBoxCompress.SelectedIndex == 0) settings.OptimizeResolutionCompression = PDFOptimizerSettings.PDFCompressionTypes.fax;
                    if (comboBoxCompress.SelectedIndex == 1) settings.OptimizeResolutionCompression = PDFOptimizerSettings.PDFCompressionTypes.jbig2;
                }
                else
                {
                    if (comboBoxCompress.SelectedIndex == 0) settings.OptimizeResolutionCompression = PDFOptimizerSettings.PDFCompressionTypes.lzw;
                    if (comboBoxCompress.SelectedIndex == 1) settings.OptimizeResolutionCompression = PDFOptimizerSettings.PDFCompressionTypes.rle;
                    if (comboBoxCompress.SelectedIndex == 2) settings.OptimizeResolutionCompression = PDFOptimizerSettings.PDFCompressionTypes.jpeg;
                    if (comboBoxCompress.SelectedIndex == 3) settings.OptimizeResolutionCompression = PDFOptimizerSettings.PDFCompressionTypes.zip;
                    if (comboBoxCompress.SelectedIndex == 4) settings.OptimizeResolutionCompression = PDFOptimizerSettings.PDFCompressionTypes.jpeg2000;
                }
            }
            else settings.OptimizeResolutionCompression = PDFOptimizerSettings.PDFCompressionTypes.none;
            // With downscaling on, the single resolution value is used for both axes. With it off,
            // SizeF.Empty is stored, which SetSettings reads back as scaling disabled.
            if (checkBoxScale.Checked)
            {
                if (comboBoxDown.SelectedIndex == 0) settings.DownscaleInterpolationMode = System.Drawing.Drawing2D.InterpolationMode.NearestNeighbor;
                if (comboBoxDown.SelectedIndex == 1) settings.DownscaleInterpolationMode = System.Drawing.Drawing2D.InterpolationMode.Bilinear;
                if (comboBoxDown.SelectedIndex == 2) settings.DownscaleInterpolationMode = System.Drawing.Drawing2D.InterpolationMode.Bicubic;
                if (comboBoxDown.SelectedIndex == 3) settings.DownscaleInterpolationMode = System.Drawing.Drawing2D.InterpolationMode.HighQualityBilinear;
                if (comboBoxDown.SelectedIndex == 4) settings.DownscaleInterpolationMode = System.Drawing.Drawing2D.InterpolationMode.HighQualityBicubic;
                settings.OptimizeResolutionResolution = new SizeF(
                    (float)numericUpDownRes.Value, (float)numericUpDownRes.Value);
            }            
            else settings.OptimizeResolutionResolution = SizeF.Empty;
            // The minimum-resolution percentage is copied whether or not downscaling is on.
            settings.OptimizeResolutionMinResolutionPerc = (float)numericUpDownPerc.Value;
            return settings;
        }

        /// <summary>
        /// True when the custom combo box is at its first item. Setting false selects the second
        /// item, which UpdateControls requires before it enables the settings button.
        /// </summary>
        public bool IsDefault
        {
            get { return comboBoxCustom.SelectedIndex == 0; }
            set
            {
                comboBoxCustom.SelectedIndex = (value ? 0 : 1);
            }
        }

        /// <summary>
        /// Loads settings into the controls and keeps the reference for GetSettings. The field is
        /// assigned first because the Checked and SelectedIndex changes below raise events, and
        /// UpdateControls reads settings.Type. For black-and-white settings the five colour items
        /// are replaced by two, so the index mapping switches to the one GetSettings uses for that
        /// type.
        /// </summary>
        public void SetSettings(ImageSettings settings)
        {
            this.settings = settings;
            if (settings.Type == ImageSettings.SettingsType.bw)
            {
                comboBoxCompress.Items.Clear();
                comboBoxCompress.Items.Add("CCITT FAX");
                comboBoxCompress.Items.Add("JBIG2");
                numericUpDownRes.Value = new decimal(300);
            }
            checkBoxCompress.Checked = (settings.OptimizeResolutionCompression != PDFOptimizerSettings.PDFCompressionTypes.none);
            // Any other compression, including none, selects JBIG2 for black-and-white and JPEG
            // for colour. The combo box then holds a usable choice if the user later ticks the
            // compression box.
            if (settings.Type == ImageSettings.SettingsType.bw)
            {
                if (settings.OptimizeResolutionCompression == PDFOptimizerSettings.PDFCompressionTypes.fax)
                    comboBoxCompress.SelectedIndex = 0;
                else if (settings.OptimizeResolutionCompression == PDFOptimizerSettings.PDFCompressionTypes.jbig2)
                    comboBoxCompress.SelectedIndex = 1;
                else
                    comboBoxCompress.SelectedIndex = 1;
            }
            else
            {
                if (settings.OptimizeResolutionCompression == PDFOptimizerSettings.PDFCompressionTypes.lzw)
                    comboBoxCompress.SelectedIndex = 0;
                else if (settings.OptimizeResolutionCompression == PDFOptimizerSettings.PDFCompressionTypes.rle)
                    comboBoxCompress.SelectedIndex = 1;
                else if (settings.OptimizeResolutionCompression == PDFOptimizerSettings.PDFCompressionTypes.jpeg)
                    comboBoxCompress.SelectedIndex = 2;
                else if (settings.OptimizeResolutionCompression == PDFOptimizerSettings.PDFCompressionTypes.zip)
                    comboBoxCompress.SelectedIndex = 3;
                else if (settings.OptimizeResolutionCompression == PDFOptimizerSettings.PDFCompressionTypes.jpeg2000)
                    comboBoxCompress.SelectedIndex = 4;
                else
                    comboBoxCompress.SelectedIndex = 2;
            }
            checkBoxScale.Checked = (!settings.OptimizeResolutionResolution.IsEmpty);
            // A mode that is not one of these five leaves the combo box selection as it was.
            if (settings.DownscaleInterpolationMode == System.Drawing.Drawing2D.InterpolationMode.NearestNeighbor) 
                comboBoxDown.SelectedIndex = 0;
            if (settings.DownscaleInterpolationMode == System.Drawing.Drawing2D.InterpolationMode.Bilinear)
                comboBoxDown.SelectedIndex = 1;
            if (settings.DownscaleInterpolationMode == System.Drawing.Drawing2D.InterpolationMode.Bicubic)
                comboBoxDown.SelectedIndex = 2;
            if (settings.DownscaleInterpolationMode == System.Drawing.Drawing2D.InterpolationMode.HighQualityBilinear)
                comboBoxDown.SelectedIndex = 3;
            if (settings.DownscaleInterpolationMode == System.Drawing.Drawing2D.InterpolationMode.HighQualityBicubic)
                comboBoxDown.SelectedIndex = 4;
            // A zero width means no target resolution, the Empty size that GetSettings writes. A
            // type default is shown instead: 300 for black-and-white, 150 otherwise. The value
            // must lie in the 10 to 600 range set on the control, or NumericUpDown throws.
            int res = (int)settings.OptimizeResolutionResolution.Width;
            if (res == 0)
            {
                if (settings.Type == ImageSettings.SettingsType.bw)
                {
                    res = 300;
                }
                else
                {
                    res = 150;
                }
            }
            numericUpDownRes.Value = res;
            // Truncated to an integer. It must also fit the control's range, which the designer
            // leaves at the NumericUpDown default.
            numericUpDownPerc.Value = (int)settings.OptimizeResolutionMinResolutionPerc;
        }

        public bool Color
        {
            get { return color; }
            set { color = value; }
        }
        
        /// <summary>
        /// The label template must be read before UpdateLabel runs. UpdateLabel overwrites
        /// labelDown.Text, and later updates still need the placeholders.
        /// </summary>
        public ImageCompression()
        {
            InitializeComponent();
            label = labelDown.Text;
            UpdateLabel();
        }

        /// <summary>
        /// Recomputes enabled states from the current selections. The settings button is enabled
        /// only when compression is on, the chosen format has encoder options (JBIG2 for
        /// black-and-white; JPEG or JPEG 2000 otherwise) and the custom combo is at index 1. Before
        /// SetSettings the format check fails, so the button and the custom combo stay disabled.
        /// </summary>
        private void UpdateControls()
        {
            comboBoxCompress.Enabled = checkBoxCompress.Checked;
            comboBoxCustom.Enabled = checkBoxCompress.Checked;
            bool settingsSupported = false;
            if (settings != null)
            {
                if (settings.Type == ImageSettings.SettingsType.bw)
                {
                    if (comboBoxCompress.SelectedIndex == 1) settingsSupported = true;
                }
                else
                {
                    if (comboBoxCompress.SelectedIndex == 2 || comboBoxCompress.SelectedIndex == 4) settingsSupported = true;
                }
            }
            buttonSettings.Enabled = settingsSupported && checkBoxCompress.Checked && comboBoxCustom.SelectedIndex == 1;
            comboBoxCustom.Enabled = settingsSupported && checkBoxCompress.Checked;
            // Whenever custom settings are unavailable, the selection is forced back to the
            // default item, so IsDefault reads true.
            if (!comboBoxCustom.Enabled) comboBoxCustom.SelectedIndex = 0;
            comboBoxDown.Enabled = checkBoxScale.Checked;
            label3.Enabled = checkBoxScale.Checked;
            numericUpDownRes.Enabled = checkBoxScale.Checked;
            labelDown.Enabled = checkBoxScale.Checked;
            numericUpDownPerc.Enabled = checkBoxScale.Checked;
        }

        private void checkBoxCompress_CheckedChanged(object sender, EventArgs e)
        {
            UpdateControls();
        }

        private void comboBoxCustom_SelectedIndexChanged(object sender, EventArgs e)
        {
            UpdateControls();
        }

        private void checkBoxScale_CheckedChanged(object sender, EventArgs e)
        {
            UpdateControls();
        }

        private void comboBoxCompress_SelectedIndexChanged(object sender, EventArgs e)
        {
            UpdateControls();
        }

        /// <summary>
        /// Picks the dialog mode from the image type: 2 for black-and-white (JBIG2), 1 for colour
        /// with JPEG 2000 selected, and 0 for any other colour choice. Modes 0 and 1 share the JPEG
        /// and JPEG 2000 settings. Properties are copied back only when the dialog closes with OK,
        /// so cancelling keeps the previous encoder settings.
        /// </summary>
        private void buttonSettings_Click(object sender, EventArgs e)
        {
            int imageType = 0;
            if (settings.Type == ImageSettings.SettingsType.bw)
            {
                imageType = 2;
            }
            else
            {
                if (comboBoxCompress.SelectedIndex == 4) imageType = 1;
            }
            using (CompressionSettings comp = new CompressionSettings(imageType, color))
            {
                if (imageType == 0 || imageType == 1)
                {
                    comp.JpegSettings = JpegSettings;
                    comp.Jpeg2000Settings = Jpeg2000Settings;
                }
                else
                {
                    comp.Jbig2Settings = Jbig2Settings;
                }
                if (comp.ShowDialog() == DialogResult.OK)
                {
                    if (imageType == 0 || imageType == 1)
                    {
                        JpegSettings = comp.JpegSettings;
                        Jpeg2000Settings = comp.Jpeg2000Settings;
                    }
                    else
                    {
                        Jbig2Settings = comp.Jbig2Settings;
                    }
                }
            }
        }

        private void numericUpDownRes_ValueChanged(object sender, EventArgs e)
        {
            UpdateLabel();
        }

        /// <summary>
        /// Replaces %p with the percentage and %r with the resolution raised by that percentage,
        /// truncated to an integer. With the designer defaults of 150 and 25: 150 × (1 + 25/100) =
        /// 187.5, shown as 187.
        /// </summary>
        private void UpdateLabel()
        {
            labelDown.Text = label.Replace("%p", numericUpDownPerc.Value.ToString()).Replace("%r", 
                ((int)(numericUpDownRes.Value * (1 + (numericUpDownPerc.Value / 100)))).ToString());
        }

        private void numericUpDownPerc_ValueChanged(object sender, EventArgs e)
        {
            UpdateLabel();
        }
    }
}
