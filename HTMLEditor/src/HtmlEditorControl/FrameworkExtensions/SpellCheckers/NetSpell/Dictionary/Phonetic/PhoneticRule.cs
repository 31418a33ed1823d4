namespace HTMLEditor.HtmlEditorControl.FrameworkExtensions.SpellCheckers.NetSpell.Dictionary.Phonetic {
  /// <summary>
  /// One phonetic rule, encoded by PhoneticUtility.EncodeRule: the characters it matches (bit n
  /// of Condition[c] set when c may stand at position n), where it applies, and its replacement.
  /// </summary>
  public class PhoneticRule {

    public PhoneticRule() {
      Condition = new int[256];
      ReplaceString = "";
      Priority = 5;
    }

    public int[] Condition { get; private set; }

    public int ConditionCount { get; set; }

    /// <summary>Only at the start of a word ('^').</summary>
    public bool BeginningOnly { get; set; }

    /// <summary>Only at the end of a word ('$').</summary>
    public bool EndOnly { get; set; }

    /// <summary>Matched positions at the end that are only looked at, not replaced ('-' each).</summary>
    public int ConsumeCount { get; set; }

    /// <summary>The replacement goes back into the word and is encoded again ('&lt;').</summary>
    public bool ReplaceMode { get; set; }

    public int Priority { get; set; }

    public string ReplaceString { get; set; }
  }
}
