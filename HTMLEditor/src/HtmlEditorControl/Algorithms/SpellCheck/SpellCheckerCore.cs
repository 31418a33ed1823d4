using System;
using System.Collections.Generic;
using System.IO;
using HTMLEditor.HtmlEditorControl.Domain.DesignTime;
using HTMLEditor.HtmlEditorControl.FrameworkExtensions.SpellCheckers.NetSpell;
using HTMLEditor.HtmlEditorControl.FrameworkExtensions.SpellCheckers.NetSpell.Dictionary;

namespace HTMLEditor.HtmlEditorControl.Algorithms.SpellCheck
{
    /// <summary>
    /// The word checking behind the spell checkers: the dictionary named by a DictionaryFileInfo,
    /// plus the user's own words.
    /// </summary>
    public class SpellCheckerCore
    {
        private readonly DictionaryFileInfo _dictionaryFile;
        private readonly WordDictionary _dictionary = new WordDictionary();
        private readonly Spelling _spelling;

        /// <summary>
        /// Reads the affix, word and user files now. A file left unset adds nothing, so with no
        /// word file every word outside the user's list counts as misspelt.
        /// </summary>
        public SpellCheckerCore(DictionaryFileInfo dictionaryFile)
        {
            _dictionaryFile = dictionaryFile;
            _dictionary.Load(dictionaryFile.AffixFilePath, dictionaryFile.DictionaryFilePath);
            if (dictionaryFile.EnableUserDictionary && File.Exists(dictionaryFile.UserDictionaryFilePath))
                foreach (var line in File.ReadAllLines(dictionaryFile.UserDictionaryFilePath))
                    if (line.Trim().Length > 0)
                        _dictionary.UserWords.Add(line.Trim());
            _spelling = new Spelling(_dictionary);
        }

        public bool TestWord(string word)
        {
            return _spelling.TestWord(word);
        }

        /// <summary>
        /// Suggestions for a misspelt word, nearest first; all of them when max is null.
        /// </summary>
        public List<string> Suggest(string word, int? max)
        {
            return _spelling.Suggest(word, max ?? int.MaxValue);
        }

        /// <summary>
        /// Adds the word to the user's words, and to the user dictionary file when one is enabled.
        /// </summary>
        public void AddToUserDictionary(string word)
        {
            if (!_dictionary.UserWords.Add(word))
                return;
            if (_dictionaryFile.EnableUserDictionary && !string.IsNullOrEmpty(_dictionaryFile.UserDictionaryFilePath))
                File.AppendAllText(_dictionaryFile.UserDictionaryFilePath, word + Environment.NewLine);
        }
    }
}
