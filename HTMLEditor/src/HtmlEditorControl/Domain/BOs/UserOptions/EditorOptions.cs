using System.ComponentModel;
using System.Drawing;

namespace HTMLEditor.HtmlEditorControl.Domain.BOs.UserOptions
{
    /// <summary>
    /// The editor's settings (its Options property).
    /// </summary>
    [TypeConverter(typeof(ExpandableObjectConverter))]
    public class EditorOptions
    {
        public EditorOptions()
        {
            DefaultHtmlType = HtmlContentTypes.DocumentHtml;
            ShowZeroBorderGuideline = true;
            ZeroBorderTableGuidelineCSS = "border: 1px dotted #bfbfbf";
            FooterTagNavigatorTextColor = Color.Black;
            FTPSettingsForRemoteResources = new FTPSettings();
        }

        /// <summary>
        /// Whether DocumentHtml and the source box hold the whole document or its body only.
        /// </summary>
        public HtmlContentTypes DefaultHtmlType { get; set; }

        /// <summary>
        /// Tables without a border get a dotted guideline in design mode, so they can be seen.
        /// </summary>
        public bool ShowZeroBorderGuideline { get; set; }
        public string ZeroBorderTableGuidelineCSS { get; set; }

        public bool OutputMetaGenerator { get; set; }
        public bool ConvertHyperlinkTargetsToBlankBeforePreview { get; set; }
        public bool ContinueSameStyleAfterEnterKey { get; set; }
        public bool ConvertFileUrlsToLocalPaths { get; set; }

        /// <summary>
        /// A DOCTYPE declaration written into whole documents; null keeps the document's own.
        /// </summary>
        public string CustomDOCTYPE { get; set; }

        public Font FooterTagNavigatorFont { get; set; }
        public Color FooterTagNavigatorTextColor { get; set; }

        [DesignerSerializationVisibility(DesignerSerializationVisibility.Content)]
        public FTPSettings FTPSettingsForRemoteResources { get; private set; }

        /// <summary>
        /// The DOCTYPE that output is forced to, or null when none is set.
        /// </summary>
        public string GetDocTypeValue()
        {
            return string.IsNullOrEmpty(CustomDOCTYPE) ? null : CustomDOCTYPE;
        }
    }
}
