 

/*
 * Groups affix entries under one named rule with a combine flag; the entry collection and name
 * start empty, not null.
 */
namespace HTMLEditor.HtmlEditorControl.FrameworkExtensions.SpellCheckers.NetSpell.Dictionary.Affix {
  internal class AffixRule {

    public AffixRule() {
      AffixEntries = new AffixEntryCollection();
      Name = "";
    }

    public bool AllowCombine { get; set; }

    public AffixEntryCollection AffixEntries { get; private set; }

    public string Name { get; set; }

  }
}
