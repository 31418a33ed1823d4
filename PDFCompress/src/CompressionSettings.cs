/*
 * Builds and reads a modal dialog whose three tab pages each edit one encoder settings object:
 * JPEG, JPEG2000 or JBIG2. Each property getter builds a new settings object from the current
 * control values, and each setter copies a settings object back into the controls. The constructor
 * selects the requested tab, and the Load handler later disables every control on the other tabs,
 * so only one mode can be edited. CheckedChanged handlers enable or disable the controls that
 * depend on a checkbox, and the per-tab buttons reset a tab by passing a new settings object
 * through its setter.
 */
using System;
using System.Drawing;
using System.Windows.Forms;
using System.Runtime.Serialization.Formatters.Binary;

using Vintasoft.Imaging.Pdf;

namespace PDFCompress
{
    /// <summary>
    /// Defines compression settings form.
    /// </summary>
    public partial class CompressionSettings : Form
    {
        #region Fields

        /// <summary>
        /// Index of the tab page left editable; CompressionSettings_Load compares each page index
        /// against it.
        /// </summary>
        int tab = -1;
        /// <summary>
        /// Only read by the Jpeg2000Settings getter, which passes it to the JPEG2000EncoderSettings
        /// constructor.
        /// </summary>
        bool color = true;

        #endregion



        #region Constructor

        /// <summary>
        /// Initializes a new instance of the <see cref="CompressionSettings"/> class.
        /// </summary>
        /// <param name="tab">
        /// The index of compression mode tab.
        /// </param>
        /// <param name="color">
        /// Indicates that color (true) or grayscale (false) image processed.
        /// </param>
        public CompressionSettings(int tab, bool color)
        {
            this.tab = tab;
            this.color = color;
            // Must run before the next line, because tabControl1 is created inside
            // InitializeComponent.
            InitializeComponent();
            tabControl1.SelectedIndex = tab;
        }

        #endregion



        #region Properties

        /// <summary>
        /// Gets or sets JPEG encoding setting.
        /// </summary>
        public JPEGEncoderSettings JpegSettings
        {
            get
            {
                JPEGEncoderSettings pdfJpegEncoder = new JPEGEncoderSettings();
                // Maps the combo index to a single-bit flag value: index 0 gives 1, 1 gives 2, 2
                // gives 4.
                pdfJpegEncoder.AnnotationsFormat = (JPEGAnnotationsFormat)(1 << comboBoxAnnotations.SelectedIndex);
                pdfJpegEncoder.CopyExifMetadata = checkBoxExif.Checked;
                pdfJpegEncoder.CopyUnknownApplicationMetadata = checkBoxUnknown.Checked;
                pdfJpegEncoder.CreateThumbnail = checkBoxThumbnails.Checked;
                pdfJpegEncoder.GenerateOptimalHuffmanTables = checkBoxHufmann.Checked;
                pdfJpegEncoder.InvertCmykColorChannels = checkBoxInvert.Checked;
                pdfJpegEncoder.IsSubsamplingDisabled = checkBoxSubsampling.Checked;
                pdfJpegEncoder.Quality = (int)numericUpDownQuality.Value;
                pdfJpegEncoder.SaveAsGrayscale = checkBoxGray.Checked;
                pdfJpegEncoder.SaveComments = checkBoxComments.Checked;
                // The thumbnail is square, so both sides come from one control; the setter reads
                // back only Width.
                pdfJpegEncoder.ThumbnailSize = new Size((int)numericUpDownThumbnail.Value, (int)numericUpDownThumbnail.Value);
                return pdfJpegEncoder;
            }
            set
            {
                // Inverse of the getter's shift for the three flag values: 1/2 = 0, 2/2 = 1, 4/2 =
                // 2.
                comboBoxAnnotations.SelectedIndex = (int)value.AnnotationsFormat / 2;
                checkBoxExif.Checked = value.CopyExifMetadata;
                checkBoxUnknown.Checked = value.CopyUnknownApplicationMetadata;
                checkBoxThumbnails.Checked = value.CreateThumbnail;
                checkBoxHufmann.Checked = value.GenerateOptimalHuffmanTables;
                checkBoxInvert.Checked = value.InvertCmykColorChannels;
                checkBoxSubsampling.Checked = value.IsSubsamplingDisabled;
                // NumericUpDown throws ArgumentOutOfRangeException outside its range, which the
                // designer sets to 10..100 here.
                numericUpDownQuality.Value = value.Quality;
                checkBoxGray.Checked = value.SaveAsGrayscale;
                checkBoxComments.Checked = value.SaveComments;
                numericUpDownThumbnail.Value = value.ThumbnailSize.Width;
            }
        }

        /// <summary>
        /// Gets or sets JPEG2000 encoding setting.
        /// </summary>
        public JPEG2000EncoderSettings Jpeg2000Settings
        {
            get
            {
                JPEG2000EncoderSettings pdfJpeg2000Encoder = new JPEG2000EncoderSettings(color);
                pdfJpeg2000Encoder.CompressionRatio = (int)numericUpDownRatio.Value;
                pdfJpeg2000Encoder.CompressionType = (JPEG2000CompressionType)comboBoxCompression.SelectedIndex;
                pdfJpeg2000Encoder.EncodeAlphaChannelInPalette = checkBoxAlpha.Checked;
                // Combo indices are one lower than the enum values: index 0 maps to value 1, and
                // the setter subtracts 1 again.
                pdfJpeg2000Encoder.FileFormat = (JPEG2000FileFormat)(comboBoxFormat.SelectedIndex + 1);
                pdfJpeg2000Encoder.ProgressionOrder = (JPEG2000ProgressionOrder)comboBoxProgression.SelectedIndex;
                // A tile size of 0 in both dimensions is how an untiled image is expressed here.
                if (checkBoxTiles.Checked)
                {
                    pdfJpeg2000Encoder.TileHeight = (int)numericUpDownHeight.Value;
                    pdfJpeg2000Encoder.TileWidth = (int)numericUpDownWidth.Value;
                }
                else
                {
                    pdfJpeg2000Encoder.TileHeight = 0;
                    pdfJpeg2000Encoder.TileWidth = 0;
                }
                // Zero levels stands for the unchecked wavelet box; the setter treats 0 the same
                // way.
                pdfJpeg2000Encoder.WaveletLevels = checkBoxWawelet.Checked ? (int)numericUpDownLevels.Value : 0;
                return pdfJpeg2000Encoder;
            }
            set
            {
                numericUpDownRatio.Value = (int)value.CompressionRatio;
                comboBoxCompression.SelectedIndex = (int)value.CompressionType;
                checkBoxAlpha.Checked = value.EncodeAlphaChannelInPalette;
                comboBoxFormat.SelectedIndex = (int)value.FileFormat - 1;
                comboBoxProgression.SelectedIndex = (int)value.ProgressionOrder;
                // Either dimension being 0 counts as untiled, and the size boxes fall back to 512.
                if ((value.TileHeight == 0) || (value.TileWidth == 0))
                {
                    checkBoxTiles.Checked = false;
                    numericUpDownHeight.Value = 512;
                    numericUpDownWidth.Value = 512;
                }
                else
                {
                    checkBoxTiles.Checked = true;
                    // Assigned after checking the box, because checkBoxTiles_CheckedChanged resets
                    // both sizes to 512 whenever the box becomes checked.
                    numericUpDownHeight.Value = value.TileHeight;
                    numericUpDownWidth.Value = value.TileWidth;
                }
                checkBoxWawelet.Checked = value.WaveletLevels > 0;
                // A stored 0 shows as 3, so re-checking the wavelet box starts from 3 rather than
                // from an out-of-range 0 (the minimum is 1).
                numericUpDownLevels.Value = value.WaveletLevels == 0 ? 3 : value.WaveletLevels;
            }
        }

        /// <summary>
        /// Gets or sets JBIG2 encoding setting.
        /// </summary>
        public JBIG2EncoderSettings Jbig2Settings
        {
            get
            {
                JBIG2EncoderSettings pdfJbig2Encoding = new JBIG2EncoderSettings();
                pdfJbig2Encoding.Inaccuracy = (int)numericUpDownLossy.Value;
                pdfJbig2Encoding.Lossy = checkBoxLossy.Checked;
                pdfJbig2Encoding.RandomAccessFileOrganization = checkBoxRandom.Checked;
                // The size is read from the combo's displayed text, which the setter writes as the
                // number's decimal string.
                pdfJbig2Encoding.SymbolDictionarySize = int.Parse(comboBoxDict.Text);
                pdfJbig2Encoding.UseSymbolDictionary = checkBoxDict.Checked;
                pdfJbig2Encoding.UseTypicalPrediction = checkBoxPrediction.Checked;
                pdfJbig2Encoding.UseMmr = checkBoxMmr.Checked;
                pdfJbig2Encoding.Inaccuracy = (int)numericUpDownLossy.Value;
                return pdfJbig2Encoding;
            }
            set
            {
                numericUpDownLossy.Value = value.Inaccuracy;
                checkBoxLossy.Checked = value.Lossy;
                checkBoxRandom.Checked = value.RandomAccessFileOrganization;
                // Must precede the Text assignment below: checking this box runs
                // checkBoxDict_CheckedChanged, which selects index 3 and would otherwise replace
                // the restored size.
                checkBoxDict.Checked = value.UseSymbolDictionary;
                comboBoxDict.Text = value.SymbolDictionarySize.ToString();
                checkBoxPrediction.Checked = value.UseTypicalPrediction;
                checkBoxMmr.Checked = value.UseMmr;
                // Reapplied after checkBoxLossy, because its handler resets the value to 50 when
                // the box becomes checked.
                numericUpDownLossy.Value = value.Inaccuracy;
            }
        }
        #endregion



        #region Methods

        /// <summary>
        /// Enables the tile size labels and boxes and resets both sizes to 512 on checking;
        /// unchecking only disables them and keeps their values for the next read.
        /// </summary>
        private void checkBoxTiles_CheckedChanged(object sender, EventArgs e)
        {
            if (checkBoxTiles.Checked)
            {
                label4.Enabled = true;
                label7.Enabled = true;
                numericUpDownWidth.Enabled = true;
                numericUpDownHeight.Enabled = true;

                numericUpDownWidth.Value = 512;
                numericUpDownHeight.Value = 512;
            }
            else
            {
                label4.Enabled = false;
                label7.Enabled = false;
                numericUpDownWidth.Enabled = false;
                numericUpDownHeight.Enabled = false;
            }
        }

        /// <summary>
        /// Keeps the level count editable only while wavelet levels are enabled; the getter ignores
        /// the count when unchecked.
        /// </summary>
        private void checkBoxWawelet_CheckedChanged(object sender, EventArgs e)
        {
            label8.Enabled = checkBoxWawelet.Checked;
            numericUpDownLevels.Enabled = checkBoxWawelet.Checked;
        }

        /// <summary>
        /// On checking, enables the inaccuracy box and resets it to 50; on unchecking, only
        /// disables it, and the getter still reads its value.
        /// </summary>
        private void checkBoxLossy_CheckedChanged(object sender, EventArgs e)
        {
            if (checkBoxLossy.Checked)
            {
                label11.Enabled = true;
                numericUpDownLossy.Enabled = true;
                numericUpDownLossy.Value = 50;
            }
            else
            {
                label11.Enabled = false;
                numericUpDownLossy.Enabled = false;
            }
        }

        /// <summary>
        /// On checking, enables the dictionary size combo and selects its fourth item; on
        /// unchecking, it only disables it.
        /// </summary>
        private void checkBoxDict_CheckedChanged(object sender, EventArgs e)
        {
            if (checkBoxDict.Checked)
            {
                label12.Enabled = true;
                comboBoxDict.Enabled = true;
                comboBoxDict.SelectedIndex = 3;
            }
            else
            {
                label12.Enabled = false;
                comboBoxDict.Enabled = false;
            }
        }

        /// <summary>
        /// Resets the JBIG2 tab to the defaults of a freshly constructed settings object, through
        /// the property setter and its handler ordering.
        /// </summary>
        private void buttonJbig2_Click(object sender, EventArgs e)
        {
            Jbig2Settings = new JBIG2EncoderSettings();
        }

        /// <summary>
        /// Resets the JPEG tab to the defaults of a new JPEGEncoderSettings.
        /// </summary>
        private void buttonJpeg_Click(object sender, EventArgs e)
        {
            JpegSettings = new JPEGEncoderSettings();
        }

        /// <summary>
        /// Resets the JPEG2000 tab to a new settings object constructed with true.
        /// </summary>
        private void buttonJpeg2000_Click(object sender, EventArgs e)
        {
            Jpeg2000Settings = new JPEG2000EncoderSettings(true);
        }

        /// <summary>
        /// The thumbnail size is editable only while thumbnail creation is checked.
        /// </summary>
        private void checkBoxThumbnails_CheckedChanged(object sender, EventArgs e)
        {
            label3.Enabled = checkBoxThumbnails.Checked;
            numericUpDownThumbnail.Enabled = checkBoxThumbnails.Checked;
        }

        /// <summary>
        /// Runs when the form is first shown, after any settings assigned by the caller, so those
        /// values stay visible but locked on the other tabs. If tab matches no page index, every
        /// page's controls are disabled.
        /// </summary>
        private void CompressionSettings_Load(object sender, EventArgs e)
        {
            for (int i = 0; i < tabControl1.TabPages.Count; i++)
            {
                if (i != tab)
                {
                    foreach (Control control in tabControl1.TabPages[i].Controls)
                    {
                        // Disabling leaves the control values intact, so the getters still return
                        // the other tabs' settings unchanged.
                        control.Enabled = false;
                    }
                }
            }
        }

        #endregion
    }
}
