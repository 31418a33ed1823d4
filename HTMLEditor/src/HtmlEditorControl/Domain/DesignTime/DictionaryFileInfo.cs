namespace HTMLEditor.HtmlEditorControl.Domain.DesignTime
{
    /// <summary>
    /// Where the spell checker finds its dictionary: an affix file (prefix, suffix, phonetic and
    /// replacement rules) and a word list whose words name the affix rules they take, plus the
    /// user's own word list.
    /// </summary>
    public class DictionaryFileInfo
    {
        public string AffixFilePath { get; set; }
        public string DictionaryFilePath { get; set; }
        public bool EnableUserDictionary { get; set; }
        public string UserDictionaryFilePath { get; set; }
    }
}
