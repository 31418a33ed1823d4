/*
 * Typed, serializable CollectionBase list of PhoneticRule objects; Add stores each rule in the
 * base's inner list.
 */
using System;
using System.Collections;

namespace HTMLEditor.HtmlEditorControl.FrameworkExtensions.SpellCheckers.NetSpell.Dictionary.Phonetic {

  [Serializable]
  public class PhoneticRuleCollection : CollectionBase {
    
    public void Add( PhoneticRule value ) {
      List.Add(value);
    }

    /// <summary>
    /// foreach over this collection binds to this typed enumerator method.
    /// </summary>
    public PhoneticRuleEnumerator GetEnumerator() {
      return new PhoneticRuleEnumerator(this);
    }
 
  }
}
