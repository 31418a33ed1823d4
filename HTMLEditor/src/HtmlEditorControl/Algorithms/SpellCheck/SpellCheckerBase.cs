using System;
using System.Collections.Generic;
using System.Linq;
using System.Text.RegularExpressions;
using System.Threading;
using System.Windows.Forms;
using HtmlAgilityPack;
using HTMLEditor.HtmlEditorControl.Domain.BOs.Entities.SpellCheck;
using HTMLEditor.HtmlEditorControl.Domain.BOs.UserOptions;
using HTMLEditor.HtmlEditorControl.FrameworkExtensions;
using mshtml;

namespace HTMLEditor.HtmlEditorControl.Algorithms.SpellCheck
{
    /// <summary>
    /// Walks the words of the editor's document on a worker thread and stops at each misspelt or
    /// doubled word. Subclasses decide what happens there (mark it, or ask the user) and whether
    /// the walk waits for an answer. Completion is reported on the thread that built the checker.
    /// </summary>
    internal abstract class SpellCheckerBase : IDisposable
    {
        private static readonly Regex WordRegex = new Regex(@"\b[\w']+\b", RegexOptions.Compiled);

        private readonly WebBrowser _editor;
        private readonly SpellCheckerCore _spellCheckerCore;
        private readonly SynchronizationContext _completionContext;
        private readonly Dictionary<int, SpellCheckerNode> _nodes = new Dictionary<int, SpellCheckerNode>();
        private readonly HashSet<string> _ignoredWords = new HashSet<string>();
        private readonly Dictionary<string, string> _replaceAllWords = new Dictionary<string, string>();
        private IHTMLDocument2 _checkedDocument;
        private Thread _thread;
        private volatile bool _cancel;
        private bool _disposed;
        private int _nextKey;

        protected SpellCheckerBase(WebBrowser editor, SpellCheckerCore spellCheckerCore, ISpellCheckerOption options)
        {
            _editor = editor;
            _spellCheckerCore = spellCheckerCore;
            Options = options;
            _completionContext = SynchronizationContext.Current;
        }

        public event EventHandler<SpellCheckCompletedEventArgs> SpellCheckCompleted;

        public ISpellCheckerOption Options { get; private set; }

        /// <summary>
        /// The editor's document; while a check runs, the document it started on.
        /// </summary>
        protected IHTMLDocument2 DomDocument
        {
            get
            {
                if (_checkedDocument != null)
                    return _checkedDocument;
                return _editor.Document != null ? _editor.Document.DomDocument as IHTMLDocument2 : null;
            }
        }

        /// <summary>A check has been asked for and not started yet.</summary>
        protected bool SpellCheckPending { get; set; }

        /// <summary>The last check went through to the end of the document.</summary>
        protected bool IsSpellCheckCompleted { get; private set; }

        protected virtual int? GetMaxSuggestionsNumber
        {
            get { return null; }
        }

        /// <summary>
        /// Checks the document. OnBeforeSpellChecking may start the walk itself (the interactive
        /// checker does so once its dialog has loaded); otherwise it starts here.
        /// </summary>
        public void SpellCheck()
        {
            ThrowOnDisposedObject(GetType().Name);

            SpellCheckPending = true;
            OnBeforeSpellChecking();
            RunPendingSpellCheck();
        }

        protected void RunPendingSpellCheck()
        {
            if (!SpellCheckPending || _thread != null)
                return;
            SpellCheckPending = false;

            _checkedDocument = DomDocument;
            if (_checkedDocument == null || !(_checkedDocument.body is IHTMLBodyElement))
            {
                finish(false);
                return;
            }

            _cancel = false;
            _thread = new Thread(checkDocument) { IsBackground = true, Name = "Spell check" };
            _thread.SetApartmentState(ApartmentState.STA);
            _thread.Start();
        }

        private void checkDocument()
        {
            bool canceled = false;
            try
            {
                var bodyRange = ((IHTMLBodyElement)_checkedDocument.body).createTextRange();
                var cursor = bodyRange.duplicate();
                cursor.collapse(true);
                string previousWord = null;

                foreach (Match match in WordRegex.Matches(bodyRange.text ?? string.Empty))
                {
                    if (_cancel)
                    {
                        canceled = true;
                        break;
                    }

                    string word = match.Value.Trim('\'');
                    if (word.Length == 0 || word.Any(char.IsDigit))
                        continue;

                    // Searching on from the end of the last word finds this occurrence of it
                    // (flag 2: whole words only).
                    var range = cursor.duplicate();
                    if (!range.findText(word, 0x3fffffff, 2))
                        continue;
                    cursor = range.duplicate();
                    cursor.collapse(false);

                    string replacement;
                    if (_replaceAllWords.TryGetValue(word, out replacement))
                    {
                        OnNextWordToReplaceFound(range, replacement);
                        previousWord = replacement;
                        continue;
                    }

                    bool doubled = string.Equals(previousWord, word, StringComparison.OrdinalIgnoreCase);
                    previousWord = word;
                    if (_ignoredWords.Contains(word))
                        continue;
                    bool misspelt = !_spellCheckerCore.TestWord(word);
                    if (!misspelt && !doubled)
                        continue;

                    var node = GetNode(range.parentElement()) ?? addNode(word);
                    node.IsDoubledWord = !misspelt;
                    if (misspelt)
                        OnNextMisspelledWordFound(node, range);
                    else
                        OnNextDoubledWordFound(node, range);

                    SpellingActionType? action;
                    string replacementWord;
                    var control = WaitForSpellingAction(out action, out replacementWord);
                    if (control == SpellCheckControlAction.Break)
                    {
                        canceled = true;
                        break;
                    }
                    if (control == SpellCheckControlAction.SkipWord)
                        previousWord = null;
                }
            }
            finally
            {
                if (_completionContext != null)
                    _completionContext.Send(state => finish(canceled), null);
                else
                    finish(canceled);
            }
        }

        private SpellCheckerNode addNode(string word)
        {
            var node = new SpellCheckerNode(++_nextKey, word);
            _nodes[node.Key] = node;
            return node;
        }

        private void finish(bool canceled)
        {
            _thread = null;
            _checkedDocument = null;
            IsSpellCheckCompleted = !canceled;
            OnSpellCheckCompleted(canceled);
        }

        protected void ThrowOnDisposedObject(string objectName)
        {
            if (_disposed)
                throw new ObjectDisposedException(objectName);
        }

        /// <summary>
        /// Stops a running walk and forgets the words met so far.
        /// </summary>
        protected void Cleanup(bool disposing)
        {
            _cancel = true;
            _nodes.Clear();
            if (disposing)
            {
                _ignoredWords.Clear();
                _replaceAllWords.Clear();
            }
        }

        /// <summary>
        /// The plain text of a body's markup, with runs of white space made single spaces.
        /// </summary>
        protected static string GetNormalizedDocumentText(string bodyHtml)
        {
            if (bodyHtml == null)
                return null;
            var doc = new HtmlAgilityPack.HtmlDocument();
            doc.LoadHtml(bodyHtml);
            return Regex.Replace(HtmlEntity.DeEntitize(doc.DocumentNode.InnerText), @"\s+", " ").Trim();
        }

        protected void GetSuggestionsForNode(SpellCheckerNode node)
        {
            node.Suggestions.Clear();
            node.Suggestions.AddRange(_spellCheckerCore.Suggest(node.Word, GetMaxSuggestionsNumber));
        }

        protected static void ReplaceSpellCheckingNodeElement(IHTMLTxtRange range, string replacementWord)
        {
            range.text = replacementWord;
        }

        protected static void RemoveSpellCheckingNodeElement(IHTMLTxtRange range)
        {
            range.text = string.Empty;
        }

        /// <summary>
        /// Unwraps a word from the inline checker's marking span, if it is in one.
        /// </summary>
        protected static void RevertMisspelledWordStyle(IHTMLElement element)
        {
            if (element != null && element.className == HtmlDOMLib.MisspeltWordClass)
                element.outerHTML = element.innerHTML;
        }

        protected void RemoveSpellingCheckNode(int key)
        {
            _nodes.Remove(key);
        }

        /// <summary>
        /// The action belongs to a word of this check, and carries what it needs: a range to
        /// change for Replace and Delete, and a word for the replacing actions.
        /// </summary>
        protected bool IsSpellingActionValid(SpellingActionEventArgs args)
        {
            if (args == null || args.Node == null || !_nodes.ContainsKey(args.Node.Key))
                return false;
            switch (args.Action)
            {
                case SpellingActionType.Replace:
                case SpellingActionType.ReplaceAll:
                    var replace = args as ReplaceActionEventArgs;
                    return args.CurrentWordRange != null && replace != null && !string.IsNullOrEmpty(replace.ReplacementWord);
                case SpellingActionType.Delete:
                    return args.CurrentWordRange != null;
                default:
                    return true;
            }
        }

        /// <summary>
        /// Records what an action means for the rest of the check. Returns whether it was taken.
        /// </summary>
        protected virtual bool OnSpellingActionRequested(SpellingActionEventArgs actionArgs)
        {
            switch (actionArgs.Action)
            {
                case SpellingActionType.IgnoreAll:
                    return _ignoredWords.Add(actionArgs.Node.Word);
                case SpellingActionType.AddToDictionary:
                    _spellCheckerCore.AddToUserDictionary(actionArgs.Node.Word);
                    return true;
                case SpellingActionType.ReplaceAll:
                    _replaceAllWords[actionArgs.Node.Word] = ((ReplaceActionEventArgs)actionArgs).ReplacementWord;
                    return true;
                default:
                    return true;
            }
        }

        /// <summary>
        /// Waits for the answer to the current word. By default the walk does not wait.
        /// </summary>
        protected virtual SpellCheckControlAction WaitForSpellingAction(out SpellingActionType? spellingActionType, out string replacementWord)
        {
            spellingActionType = null;
            replacementWord = null;
            return SpellCheckControlAction.Continue;
        }

        /// <summary>
        /// The node already standing for a marked word element, or null for a new one.
        /// </summary>
        protected abstract SpellCheckerNode GetNode(IHTMLElement htmlElement);

        protected virtual void OnDisposing()
        {
        }

        protected virtual void OnBeforeSpellChecking()
        {
            IsSpellCheckCompleted = false;
        }

        protected virtual void OnNextWordToReplaceFound(IHTMLTxtRange rangeToReplace, string replacementWord)
        {
        }

        protected virtual void OnNextMisspelledWordFound(SpellCheckerNode node, IHTMLTxtRange currentWordRange)
        {
        }

        protected virtual void OnNextDoubledWordFound(SpellCheckerNode node, IHTMLTxtRange currentWordRange)
        {
        }

        protected virtual void OnSpellCheckCompleted(bool canceled)
        {
            if (SpellCheckCompleted != null)
                SpellCheckCompleted(this, new SpellCheckCompletedEventArgs(canceled));
        }

        public void Dispose()
        {
            if (_disposed)
                return;
            OnDisposing();
            Cleanup(true);
            _disposed = true;
        }
    }
}
