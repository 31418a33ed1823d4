namespace HTMLEditor.HtmlEditorControl.FrameworkExtensions.SpellCheckers.NetSpell.Dictionary.Affix {
  /// <summary>
  /// Encodes affix conditions and undoes affixes on words.
  /// </summary>
  internal static class AffixUtility {

    /// <summary>
    /// Encodes a condition such as "[^aeiou]y" into the entry: position n of the condition sets
    /// bit n on every character it allows. "." allows any character; "[...]" any listed one;
    /// "[^...]" any but the listed ones.
    /// </summary>
    public static void EncodeConditions( string conditionText, AffixEntry entry ) {
      for (int i = 0; i < entry.Condition.Length; i++)
        entry.Condition[i] = 0;
      entry.ConditionCount = 0;

      int pos = 0;
      while (pos < conditionText.Length) {
        int bit = 1 << entry.ConditionCount;
        char c = conditionText[pos];
        if (c == '[') {
          int end = conditionText.IndexOf(']', pos);
          if (end < 0) end = conditionText.Length;
          bool negate = pos + 1 < end && conditionText[pos + 1] == '^';
          string group = conditionText.Substring(negate ? pos + 2 : pos + 1, end - pos - (negate ? 2 : 1));
          for (int x = 0; x < entry.Condition.Length; x++)
            if (group.IndexOf((char)x) >= 0 != negate)
              entry.Condition[x] |= bit;
          pos = end + 1;
        } else {
          if (c == '.') {
            for (int x = 0; x < entry.Condition.Length; x++)
              entry.Condition[x] |= bit;
          } else if (c < entry.Condition.Length) {
            entry.Condition[c] |= bit;
          }
          pos++;
        }
        entry.ConditionCount++;
      }
    }

    /// <summary>
    /// The stem a word would have before the prefix entry was added, or null when the word does
    /// not carry it or the stem fails the entry's condition.
    /// </summary>
    public static string RemovePrefix( string word, AffixEntry entry ) {
      if (word.Length <= entry.AddCharacters.Length || !word.StartsWith(entry.AddCharacters, System.StringComparison.Ordinal))
        return null;
      string stem = entry.StripCharacters + word.Substring(entry.AddCharacters.Length);
      return matches(stem, 0, entry) ? stem : null;
    }

    /// <summary>
    /// The stem a word would have before the suffix entry was added, or null when the word does
    /// not carry it or the stem fails the entry's condition.
    /// </summary>
    public static string RemoveSuffix( string word, AffixEntry entry ) {
      if (word.Length <= entry.AddCharacters.Length || !word.EndsWith(entry.AddCharacters, System.StringComparison.Ordinal))
        return null;
      string stem = word.Substring(0, word.Length - entry.AddCharacters.Length) + entry.StripCharacters;
      return matches(stem, stem.Length - entry.ConditionCount, entry) ? stem : null;
    }

    private static bool matches( string stem, int start, AffixEntry entry ) {
      if (start < 0 || stem.Length < entry.ConditionCount)
        return false;
      for (int n = 0; n < entry.ConditionCount; n++) {
        char c = stem[start + n];
        if (c >= entry.Condition.Length || (entry.Condition[c] & (1 << n)) == 0)
          return false;
      }
      return true;
    }
  }
}
