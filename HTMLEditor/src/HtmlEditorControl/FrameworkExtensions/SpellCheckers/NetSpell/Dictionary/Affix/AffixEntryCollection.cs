/*
 * Typed wrapper over CollectionBase for AffixEntry objects; Add stores each entry in the base's
 * inner list.
 */
using System;
using System.Collections;

namespace HTMLEditor.HtmlEditorControl.FrameworkExtensions.SpellCheckers.NetSpell.Dictionary.Affix {
  [Serializable]
  internal class AffixEntryCollection : CollectionBase {

    #region PublicMethods
    public void Add( AffixEntry value ) {
      List.Add(value);
    }

    /// <summary>
    /// foreach over this collection binds to this method, not the base's untyped enumerator.
    /// </summary>
    public AffixEntryEnumerator GetEnumerator() {
      return new AffixEntryEnumerator(this);
    }
    #endregion
  }
}
