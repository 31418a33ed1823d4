using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Text;
using HTMLEditor.HtmlEditorControl.FrameworkExtensions.SpellCheckers.NetSpell.Dictionary.Affix;
using HTMLEditor.HtmlEditorControl.FrameworkExtensions.SpellCheckers.NetSpell.Dictionary.Phonetic;

namespace HTMLEditor.HtmlEditorControl.FrameworkExtensions.SpellCheckers.NetSpell.Dictionary {
  /// <summary>
  /// A word list with its affix and phonetic rules, read from an affix file (SET, TRY, REP, PFX,
  /// SFX and PHONE lines) and a word file (a count, then one "word/FLAGS" a line, each flag
  /// naming an affix rule the word takes).
  /// </summary>
  internal class WordDictionary {

    public WordDictionary() {
      BaseWords = new Dictionary<string, string>();
      PrefixRules = new Dictionary<string, AffixRule>();
      SuffixRules = new Dictionary<string, AffixRule>();
      PhoneticRules = new PhoneticRuleCollection();
      ReplaceCharacters = new List<KeyValuePair<string, string>>();
      UserWords = new HashSet<string>();
      TryCharacters = "";
    }

    /// <summary>Base words and the flags of the affix rules each takes.</summary>
    public Dictionary<string, string> BaseWords { get; private set; }
    public Dictionary<string, AffixRule> PrefixRules { get; private set; }
    public Dictionary<string, AffixRule> SuffixRules { get; private set; }
    public PhoneticRuleCollection PhoneticRules { get; private set; }
    /// <summary>Characters tried when a letter is missing or wrong, most frequent first.</summary>
    public string TryCharacters { get; private set; }
    /// <summary>Common misspellings: text and what it should be.</summary>
    public List<KeyValuePair<string, string>> ReplaceCharacters { get; private set; }
    public HashSet<string> UserWords { get; private set; }

    public void Load( string affixFilePath, string dictionaryFilePath ) {
      var encoding = Encoding.GetEncoding("ISO-8859-1");
      if (!string.IsNullOrEmpty(affixFilePath)) {
        string set = File.ReadAllLines(affixFilePath, encoding).Select(l => l.Trim()).FirstOrDefault(l => l.StartsWith("SET ", StringComparison.Ordinal));
        if (set != null)
          encoding = Encoding.GetEncoding(set.Substring(4).Trim());
        loadAffixes(File.ReadAllLines(affixFilePath, encoding));
      }

      if (!string.IsNullOrEmpty(dictionaryFilePath)) {
        var lines = File.ReadAllLines(dictionaryFilePath, encoding);
        // The first line holds the number of words.
        for (int i = 1; i < lines.Length; i++) {
          string line = lines[i].Trim();
          if (line.Length == 0) continue;
          int slash = line.IndexOf('/');
          string word = slash < 0 ? line : line.Substring(0, slash);
          string flags = slash < 0 ? "" : line.Substring(slash + 1).Split(' ', '\t')[0];
          string known;
          BaseWords[word] = BaseWords.TryGetValue(word, out known) ? known + flags : flags;
        }
      }
    }

    private void loadAffixes( string[] lines ) {
      AffixRule current = null;
      foreach (var raw in lines) {
        var parts = raw.Trim().Split(new[] { ' ', '\t' }, StringSplitOptions.RemoveEmptyEntries);
        if (parts.Length < 2 || parts[0].StartsWith("#", StringComparison.Ordinal)) continue;

        switch (parts[0]) {
          case "TRY":
            TryCharacters = parts[1];
            break;
          case "REP":
            if (parts.Length >= 3)
              ReplaceCharacters.Add(new KeyValuePair<string, string>(parts[1], parts[2]));
            break;
          case "PHONE":
            if (parts.Length >= 3) {
              var rule = new PhoneticRule();
              PhoneticUtility.EncodeRule(parts[1], ref rule);
              rule.ReplaceString = parts[2] == "_" ? "" : parts[2];
              PhoneticRules.Add(rule);
            }
            break;
          case "PFX":
          case "SFX":
            var rules = parts[0] == "PFX" ? PrefixRules : SuffixRules;
            if (!rules.TryGetValue(parts[1], out current) && parts.Length >= 4) {
              // Header: flag, cross product (Y/N), number of entries.
              current = new AffixRule { Name = parts[1], AllowCombine = parts[2] == "Y" };
              rules.Add(parts[1], current);
            } else if (current != null && parts.Length >= 4) {
              var entry = new AffixEntry {
                StripCharacters = parts[2] == "0" ? "" : parts[2],
                AddCharacters = parts[3] == "0" ? "" : parts[3].Split('/')[0]
              };
              AffixUtility.EncodeConditions(parts.Length > 4 ? parts[4] : ".", entry);
              current.AffixEntries.Add(entry);
            }
            break;
        }
      }
    }

    /// <summary>
    /// Whether the word is a base word, a user word, or a base word with one of its suffixes,
    /// one of its prefixes, or both where both rules allow combining.
    /// </summary>
    public bool Contains( string word ) {
      if (BaseWords.ContainsKey(word) || UserWords.Contains(word))
        return true;

      if (hasSuffix(word, null))
        return true;

      foreach (AffixRule prefix in PrefixRules.Values)
        foreach (AffixEntry entry in prefix.AffixEntries) {
          string stem = AffixUtility.RemovePrefix(word, entry);
          if (stem == null) continue;
          if (takesRule(stem, prefix) || (prefix.AllowCombine && hasSuffix(stem, prefix)))
            return true;
        }
      return false;
    }

    private bool hasSuffix( string word, AffixRule withPrefix ) {
      foreach (AffixRule suffix in SuffixRules.Values) {
        if (withPrefix != null && !suffix.AllowCombine) continue;
        foreach (AffixEntry entry in suffix.AffixEntries) {
          string stem = AffixUtility.RemoveSuffix(word, entry);
          if (stem != null && takesRule(stem, suffix) && (withPrefix == null || takesRule(stem, withPrefix)))
            return true;
        }
      }
      return false;
    }

    private bool takesRule( string stem, AffixRule rule ) {
      string flags;
      return BaseWords.TryGetValue(stem, out flags) && flags.Contains(rule.Name);
    }

    /// <summary>
    /// The phonetic code of a word: at each position the longest matching rule (then the one of
    /// higher priority) writes its replacement and moves past the characters it consumes. A
    /// character that no rule matches adds nothing.
    /// </summary>
    public string PhoneticCode( string word ) {
      string text = word.ToUpperInvariant();
      var code = new StringBuilder();
      int pos = 0;
      // Rules in replace mode put text back into the word; the limit stops rules that feed
      // each other for ever.
      for (int steps = 0; pos < text.Length && steps < 10 * word.Length + 10; steps++) {
        PhoneticRule best = null;
        foreach (PhoneticRule rule in PhoneticRules)
          if (ruleMatches(rule, text, pos) && (best == null || rule.ConditionCount > best.ConditionCount ||
              (rule.ConditionCount == best.ConditionCount && rule.Priority > best.Priority)))
            best = rule;

        if (best == null) {
          pos++;
          continue;
        }

        int consumed = Math.Max(1, best.ConditionCount - best.ConsumeCount);
        if (best.ReplaceMode) {
          text = text.Substring(0, pos) + best.ReplaceString + text.Substring(pos + consumed);
        } else {
          code.Append(best.ReplaceString);
          pos += consumed;
        }
      }
      return code.ToString();
    }

    private static bool ruleMatches( PhoneticRule rule, string text, int pos ) {
      if (rule.ConditionCount == 0 || pos + rule.ConditionCount > text.Length)
        return false;
      if (rule.BeginningOnly && pos != 0)
        return false;
      if (rule.EndOnly && pos + rule.ConditionCount != text.Length)
        return false;
      for (int n = 0; n < rule.ConditionCount; n++) {
        char c = text[pos + n];
        if (c >= rule.Condition.Length || (rule.Condition[c] & (1 << n)) == 0)
          return false;
      }
      return true;
    }
  }
}
