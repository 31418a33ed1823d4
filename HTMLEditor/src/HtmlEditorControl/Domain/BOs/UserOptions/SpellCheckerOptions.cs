using System.ComponentModel;
using HTMLEditor.HtmlEditorControl.Domain.DesignTime;

namespace HTMLEditor.HtmlEditorControl.Domain.BOs.UserOptions
{
    /// <summary>
    /// What the spell-check dialog needs to know of the settings.
    /// </summary>
    public interface ISpellCheckerOption
    {
        int? MaxSuggestionsForDialogs { get; }
        bool AlertComplete { get; }
        string CompleteAlertMessage { get; }
    }

    /// <summary>
    /// The editor's spell-check settings (its SpellCheckOptions property).
    /// </summary>
    [TypeConverter(typeof(ExpandableObjectConverter))]
    public class SpellCheckerOptions : ISpellCheckerOption
    {
        public SpellCheckerOptions()
        {
            MaxSuggestionsForDialogs = 10;
            AlertComplete = true;
            CompleteAlertMessage = "Spell check complete.";
            DictionaryFile = new DictionaryFileInfo();
        }

        public int? MaxSuggestionsForDialogs { get; set; }
        public bool AlertComplete { get; set; }
        public string CompleteAlertMessage { get; set; }

        /// <summary>
        /// Image drawn under misspelt words by the inline checker; null uses a wavy red underline.
        /// </summary>
        public string CurlyUnderlineImageFilePath { get; set; }

        public DictionaryFileInfo DictionaryFile { get; set; }
    }
}
