using System;
using System.Collections.Generic;
using System.Linq;
using HTMLEditor.HtmlEditorControl.FrameworkExtensions.SpellCheckers.NetSpell.Dictionary;

namespace HTMLEditor.HtmlEditorControl.FrameworkExtensions.SpellCheckers.NetSpell {
  /// <summary>
  /// Checks words against a WordDictionary and suggests words for misspelt ones.
  /// </summary>
  internal class Spelling {

    public Spelling( WordDictionary dictionary ) {
      Dictionary = dictionary;
    }

    public WordDictionary Dictionary { get; private set; }

    private ILookup<string, string> _baseWordsByCode;

    /// <summary>
    /// Whether the word is known as written, or in lower case when it starts with a capital
    /// (a word at the start of a sentence).
    /// </summary>
    public bool TestWord( string word ) {
      if (Dictionary.Contains(word))
        return true;
      return word.Length > 0 && char.IsUpper(word[0]) && Dictionary.Contains(word.ToLowerInvariant());
    }

    /// <summary>
    /// Words near the misspelt one: those one edit away (a common misspelling replaced, two
    /// letters swapped, a letter dropped, added or changed), and base words that sound the same
    /// by the phonetic rules. Nearest first.
    /// </summary>
    public List<string> Suggest( string word, int maxSuggestions ) {
      var found = new HashSet<string>();

      foreach (var rep in Dictionary.ReplaceCharacters)
        for (int i = word.IndexOf(rep.Key, StringComparison.Ordinal); i >= 0; i = word.IndexOf(rep.Key, i + 1, StringComparison.Ordinal))
          tryWord(word.Substring(0, i) + rep.Value + word.Substring(i + rep.Key.Length), found);

      for (int i = 0; i < word.Length; i++) {
        if (i + 1 < word.Length)
          tryWord(word.Substring(0, i) + word[i + 1] + word[i] + word.Substring(i + 2), found);
        tryWord(word.Remove(i, 1), found);
        foreach (char c in Dictionary.TryCharacters)
          tryWord(word.Substring(0, i) + c + word.Substring(i + 1), found);
      }
      for (int i = 0; i <= word.Length; i++)
        foreach (char c in Dictionary.TryCharacters)
          tryWord(word.Insert(i, c.ToString()), found);

      string code = Dictionary.PhoneticCode(word);
      if (code.Length > 0) {
        if (_baseWordsByCode == null)
          _baseWordsByCode = Dictionary.BaseWords.Keys.ToLookup(Dictionary.PhoneticCode);
        found.UnionWith(_baseWordsByCode[code]);
      }

      found.Remove(word);
      return found.OrderBy(w => EditDistance(word, w)).ThenBy(w => w, StringComparer.Ordinal).Take(maxSuggestions).ToList();
    }

    private void tryWord( string candidate, HashSet<string> found ) {
      if (candidate.Length > 0 && TestWord(candidate))
        found.Add(candidate);
    }

    /// <summary>
    /// The number of single-letter insertions, deletions and changes between two words.
    /// </summary>
    public static int EditDistance( string a, string b ) {
      var row = Enumerable.Range(0, b.Length + 1).ToArray();
      for (int i = 1; i <= a.Length; i++) {
        int diagonal = row[0];
        row[0] = i;
        for (int j = 1; j <= b.Length; j++) {
          int above = row[j];
          row[j] = Math.Min(Math.Min(row[j] + 1, row[j - 1] + 1), diagonal + (a[i - 1] == b[j - 1] ? 0 : 1));
          diagonal = above;
        }
      }
      return row[b.Length];
    }
  }
}
