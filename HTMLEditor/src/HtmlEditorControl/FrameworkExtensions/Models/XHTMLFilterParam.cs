namespace HTMLEditor.HtmlEditorControl.FrameworkExtensions.Models
{
    /// <summary>
    /// Options for one filtering pass over RawHtml.
    /// </summary>
    public class XHTMLFilterParam
    {
        /// <summary>
        /// Every option starts off, and FixFlashObjects defaults to false as well, so callers must
        /// switch on each change they want.
        /// </summary>
        public XHTMLFilterParam(string rawHtml) {
            // Stored as given, including null; nothing here validates the markup.
            this.RawHtml = rawHtml;
            this.FilterForZeroBorderTable = false;
            this.FilterForInlineSpellCheck = false;
            this.FilterForTableCellMerging = false;
            this.SetHyperlinkTargetToBlank = false;
            this.GetAsXML = false;
            this.OutputMetaGenerator = false;
            // Null means no doc type override is requested.
            this.OverrtrideWithDocType = null;
        }

        /// <summary>
        /// The html to filter. 
        /// 
        /// It must be rudimentary XHTML, with no &lt;html&gt; or &lt;body&gt; tags. 
        /// 
        /// This does not check to see if the html is valid. 
        /// 
        /// Images in the raw html is referenced by:
        /// Normal/External images:
        /// http://hostname.example/Images/image0.jpg
        /// Internal Images:
        /// image0.jpg
        /// </summary>
        /// <value>string</value>
        public string RawHtml { get; set; }
        /// <summary>
        /// Whether to filter for zero border or not
        /// This is useful for email composition
        /// </summary>
        /// <value>bool</value>
        public bool FilterForZeroBorderTable { get; set; }
        /// <summary>
        /// Whether to format for in-line spell checking
        /// If it's true, this will add in SPAN tags wherever needed to
        /// indicate text selection
        /// </summary>
        /// <value>bool</value>
        public bool FilterForInlineSpellCheck { get; set; }
        /// <summary>
        /// Whether to filter hyperlinks to set their targets to blank
        /// </summary>
        /// <value>bool</value>
        public bool SetHyperlinkTargetToBlank { get; set; }
        /// <summary>
        /// Whether to get the corrected/formatted xhtml returned as a readable XML
        /// </summary>
        /// <value>bool</value>
        public bool GetAsXML { get; set; }
        /// <value>bool</value>
        public bool OutputMetaGenerator { get; set; }
        /// <summary>
        /// Table cell merging marker
        /// </summary>
        /// <value>bool</value>
        public bool FilterForTableCellMerging { get; set; }
        /// <summary>
        /// Overrides the doc type with a new one if needed
        /// </summary>
        /// <value>string</value>
        public string OverrtrideWithDocType { get; set; }
        /// <summary>
        /// Fixes the flash objects &lt;object&gt;&lt;embed&gt;&lt;/embed&gt;&lt;/object&gt; into &lt;object /&gt; only.
        /// </summary>
        /// <value>bool</value>
        public bool FixFlashObjects { get; set; }
    }
}
