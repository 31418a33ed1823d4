/*
 * A dialog that maps export options onto checkboxes and a profile selection. The getter builds a
 * new PDFExport from the checkbox states and the control's current profile. The setter copies the
 * flags into the checkboxes but only stores the profile name. OnLoad then pushes that name into
 * the profile control, so the value should be set before the form loads. OK saves the selected
 * profile.
 */
using System;
using System.Windows.Forms;
using PDF2DOCXConverter;
using PDFmdx;

namespace RalveLia
{
    public partial class Exports : Form
    {

        internal PDFmdx.PDFExport PdfExport
        {
            get
            {
                PDFmdx.PDFExport export = new PDFExport();
                    export.Docx = checkBoxDocx.Checked;
                    export.Rtf = checkBoxRtf.Checked;
                    export.Html = checkBoxHtml.Checked;
                    export.Xml = checkBoxXml.Checked;
                    export.Xls = checkBoxXls.Checked;
                    export.Txt = checkBoxTxt.Checked;
                    export.Errors = checkBoxError.Checked;
                    export.Success = checkBoxSuccess.Checked;
                    export.ProfileName = profilesControl1.CurrentProfile;
                return export;
            }
            set
            {
                checkBoxDocx.Checked=value.Docx ;
                checkBoxRtf.Checked = value.Rtf ;
                checkBoxHtml.Checked = value.Html;
                checkBoxXml.Checked = value.Xml ;
                checkBoxXls.Checked = value.Xls ;
                checkBoxTxt.Checked = value.Txt ;
                checkBoxError.Checked = value.Errors;
                checkBoxSuccess.Checked = value.Success ;
                // Held in a field rather than set on the control; OnLoad applies it.
                profile = value.ProfileName;
            }
        }
        public Exports()
        {
            InitializeComponent();
        }
        /// <summary>
        /// Used if the setter is never called, and it overrides the profile preset in the designer
        /// when the form loads.
        /// </summary>
        string profile="default";
        protected override void OnLoad(EventArgs e)
        {
            base.OnLoad(e);
            profilesControl1.CurrentProfile = profile;
        }

        private void buttonOk_Click(object sender, EventArgs e)
        {
            // Saves under whatever profile is selected; buttonOk's DialogResult then closes the
            // dialog with OK.
            profilesControl1.SaveProfile(profilesControl1.CurrentProfile);
        }
    }
}
