/*
 * Lets the user pick which image kinds (color, gray, black-and-white) to recompress and edit the
 * compression settings for each. Every settings property passes straight through to one of three
 * ImageCompression child controls, so this form keeps no settings state of its own. The three
 * check boxes mark which kinds are included, and the Types property converts between them and
 * ImageResourceType flags. Changing a check box enables or disables the matching settings control
 * and updates the OK button.
 */
using System;
using System.Windows.Forms;
using Vintasoft.Imaging.Pdf.Tree.Transcoders;

namespace PDFCompress
{
    public partial class ImageCompressionForm : Form
    {
        public ImageCompressionForm()
        {
            InitializeComponent();
        }

        #region Properties

        /// <summary>
        /// The three Default properties read and write IsDefault on the matching child control. The
        /// designer starts all three at true.
        /// </summary>
        public bool DefaultColorSettings
        {
            get
            {
                return this.imageCompressionColor.IsDefault;
            }
            set
            {
                this.imageCompressionColor.IsDefault = value;
            }
        }

        public bool DefaultGraySettings
        {
            get
            {
                return this.imageCompressionGray.IsDefault;
            }
            set
            {
                this.imageCompressionGray.IsDefault = value;
            }
        }

        public bool DefaultBwSettings
        {
            get
            {
                return this.imageCompressionBw.IsDefault;
            }
            set
            {
                this.imageCompressionBw.IsDefault = value;
            }
        }

        /// <summary>
        /// ColorSettings, GraySettings and BwSettings call GetSettings and SetSettings on the
        /// matching child control, so each read builds its value there rather than from a field in
        /// this form.
        /// </summary>
        public ImageSettings ColorSettings
        {
            get
            {
                return this.imageCompressionColor.GetSettings();
            }
            set
            {
                this.imageCompressionColor.SetSettings(value);
            }
        }

        public ImageSettings GraySettings
        {
            get
            {
                return this.imageCompressionGray.GetSettings();
            }
            set
            {
                this.imageCompressionGray.SetSettings(value);
            }
        }

        public ImageSettings BwSettings
        {
            get
            {
                return this.imageCompressionBw.GetSettings();
            }
            set
            {
                this.imageCompressionBw.SetSettings(value);
            }
        }

        public ImageResourceType Types
        {
            get
            {
                // The result starts from the full all value and has flags removed for each
                // unchecked kind.
                ImageResourceType types = ImageResourceType.all;
                // When all three boxes are checked, all is returned untouched, with the container
                // resource types still included.
                if (this.checkBoxColor.Checked && this.checkBoxGray.Checked && this.checkBoxBw.Checked)
                    return types;

                if (!this.checkBoxBw.Checked)
                    types &= ~ImageResourceType.bwImage;
                if (!this.checkBoxGray.Checked)
                    types &= ~ImageResourceType.grayImage;
                if (!this.checkBoxColor.Checked)
                    types &= ~ImageResourceType.colorImage;
                // Any partial selection also clears the container resource types. For example,
                // with only color checked the result is all minus bwImage, grayImage and
                // containerResourceTypes.
                types &= ~ImageResourceType.containerResourceTypes;

                return types;
            }
            set
            {
                // A box is checked only when every bit of its flag is present in value. Assigning
                // Checked runs the CheckedChanged handlers below only when the state actually
                // changes, and those handlers sync the child control and the OK button.
                this.checkBoxColor.Checked = ((value & ImageResourceType.colorImage) == ImageResourceType.colorImage);
                this.checkBoxGray.Checked = ((value & ImageResourceType.grayImage) == ImageResourceType.grayImage);
                this.checkBoxBw.Checked = ((value & ImageResourceType.bwImage) == ImageResourceType.bwImage);
            }
        }

        /// <summary>
        /// The encoder-setting properties forward directly to the child controls' properties, which
        /// the designer initializes to null.
        /// </summary>
        public JPEGEncoderSettings ColorJpegSettings
        {
            get
            {
                return this.imageCompressionColor.JpegSettings;
            }
            set
            {
                this.imageCompressionColor.JpegSettings = value;
            }
        }

        public JPEGEncoderSettings GrayJpegSettings
        {
            get
            {
                return this.imageCompressionGray.JpegSettings;
            }
            set
            {
                this.imageCompressionGray.JpegSettings = value;
            }
        }

        public JPEG2000EncoderSettings ColorJpeg2000Settings
        {
            get
            {
                return this.imageCompressionColor.Jpeg2000Settings;
            }
            set
            {
                this.imageCompressionColor.Jpeg2000Settings = value;
            }
        }

        public JPEG2000EncoderSettings GrayJpeg2000Settings
        {
            get
            {
                return this.imageCompressionGray.Jpeg2000Settings;
            }
            set
            {
                this.imageCompressionGray.Jpeg2000Settings = value;
            }
        }

        public JBIG2EncoderSettings Jbig2Settings
        {
            get
            {
                return this.imageCompressionBw.Jbig2Settings;
            }
            set
            {
                this.imageCompressionBw.Jbig2Settings = value;
            }
        }

        #endregion

        #region Methods

        /// <summary>
        /// Unchecking a kind disables its settings control, so its values cannot be edited while
        /// that kind is excluded.
        /// </summary>
        private void checkBoxColor_CheckedChanged(object sender, EventArgs e)
        {
            this.imageCompressionColor.Enabled = this.checkBoxColor.Checked;
            this.EnableOk();
        }

        private void checkBoxGray_CheckedChanged(object sender, EventArgs e)
        {
            this.imageCompressionGray.Enabled = this.checkBoxGray.Checked;
            this.EnableOk();
        }

        private void checkBoxBw_CheckedChanged(object sender, EventArgs e)
        {
            this.imageCompressionBw.Enabled = this.checkBoxBw.Checked;
            this.EnableOk();
        }

        /// <summary>
        /// OK is enabled only while at least one kind is checked, so the OK button cannot close the
        /// dialog with an empty selection.
        /// </summary>
        private void EnableOk()
        {
            this.buttonOk.Enabled = (this.checkBoxColor.Checked || this.checkBoxGray.Checked || this.checkBoxBw.Checked);
        }

        #endregion
    }
}
