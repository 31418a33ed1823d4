/*
 * Wraps the collection's own untyped enumerator and passes MoveNext, Reset and Current straight
 * through to it, adding a Current typed as PhoneticRule.
 */
using System.Collections;

namespace HTMLEditor.HtmlEditorControl.FrameworkExtensions.SpellCheckers.NetSpell.Dictionary.Phonetic {
  /// <summary>
  /// Typed enumerator over a PhoneticRuleCollection.
  /// </summary>
  public class PhoneticRuleEnumerator : IEnumerator {
    private readonly IEnumerator _baseEnumerator;

    public PhoneticRuleEnumerator( PhoneticRuleCollection mappings ) {
      _baseEnumerator = ((IEnumerable)mappings).GetEnumerator();
    }

    /// <summary>
    /// Casts the current item, so an item that is not a PhoneticRule throws on access.
    /// </summary>
    public PhoneticRule Current {
      get { return (PhoneticRule)_baseEnumerator.Current; }
    }

    object IEnumerator.Current {
      get { return _baseEnumerator.Current; }
    }

    public bool MoveNext() {
      return _baseEnumerator.MoveNext();
    }

    public void Reset() {
      _baseEnumerator.Reset();
    }
  }
}
