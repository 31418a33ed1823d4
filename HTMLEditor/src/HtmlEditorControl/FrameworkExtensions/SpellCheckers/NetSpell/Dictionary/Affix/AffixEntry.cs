/*
 * Holds one affix entry: characters to strip and add, plus a 256-slot condition table and a
 * separate condition count.
 */
namespace HTMLEditor.HtmlEditorControl.FrameworkExtensions.SpellCheckers.NetSpell.Dictionary.Affix {
  /// <summary>
  /// POCO - plain old C# object
  /// </summary>
  internal class AffixEntry {

    public AffixEntry() {
      // Both strings start empty, not null.
      StripCharacters = "";
      AddCharacters = "";
      Condition = new int[256];
    }

    public string AddCharacters { get; set; }

    public int[] Condition { get; private set; }

    public string StripCharacters { get; set; }

    public int ConditionCount { get; set; }

  }
}
