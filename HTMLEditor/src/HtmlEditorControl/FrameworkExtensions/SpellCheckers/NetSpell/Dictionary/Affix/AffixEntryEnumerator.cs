/*
 * Wraps the collection's own untyped enumerator and passes MoveNext, Reset and Current straight
 * through to it, adding a Current typed as AffixEntry.
 */
using System.Collections;

namespace HTMLEditor.HtmlEditorControl.FrameworkExtensions.SpellCheckers.NetSpell.Dictionary.Affix {
  /// <summary>
  /// Typed enumerator over an AffixEntryCollection.
  /// </summary>
  internal class AffixEntryEnumerator : IEnumerator {
    private readonly IEnumerator _baseEnumerator;

    public AffixEntryEnumerator( AffixEntryCollection mappings ) {
      _baseEnumerator = ((IEnumerable)mappings).GetEnumerator();
    }

    /// <summary>
    /// Casts the current item, so an item that is not an AffixEntry throws on access.
    /// </summary>
    public AffixEntry Current {
      get { return (AffixEntry)_baseEnumerator.Current; }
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
