/*
 * Runs dialog-driven spell checking over the HTML document in a WebBrowser editor. Each misspelled
 * or doubled word that is found is selected in the editor and pushed to the dialog through the
 * captured SynchronizationContext. WaitForSpellingAction then blocks on an AutoResetEvent until a
 * dialog action, a cancellation or completion signals it. Replace and delete edits are applied to
 * the DOM, and an optional inline checker has its misspelling styling reverted. A dialog must be
 * assigned before checking starts, because OnBeforeSpellChecking reads its Visible property.
 */
using System;
using System.Text.RegularExpressions;
using System.Threading;
using System.Windows.Forms;
using HTMLEditor.HtmlEditorControl.Domain.BOs.Entities.SpellCheck;
using HTMLEditor.HtmlEditorControl.Domain.BOs.UserOptions;
using HTMLEditor.HtmlEditorControl.Domain.Dialogs;
using mshtml;

namespace HTMLEditor.HtmlEditorControl.Algorithms.SpellCheck
{
	internal sealed class InteractiveSpellChecker : SpellCheckerBase
	{
		/// <summary>
		/// Captured at construction, so dialog updates and the completion message box run through
		/// Send on the thread that built the checker.
		/// </summary>
		private readonly SynchronizationContext _synchronizationContext;
		private ISpellCheckerDialog _spellCheckerDialog;
		private readonly InlineSpellChecker _inlineSpellChecker;
		private bool _spellCheckingCancelled;
		/// <summary>
		/// Starts unsignaled; auto-reset means each Set releases one WaitOne, once per action,
		/// cancellation or completion.
		/// </summary>
		private readonly AutoResetEvent _waitNextSpellingNodeEvent;
		/// <summary>
		/// Written by OnSpellingActionRequested and read by WaitForSpellingAction after the event
		/// is released.
		/// </summary>
		private SpellingActionType _currentAction;
		private string _replacementWord;
		/// <summary>
		/// Counts word tokens including apostrophes, e.g. "don't stop" gives 2.
		/// </summary>
		private readonly Regex _wordCountRegex = new Regex(@"\b[\w']+\b", RegexOptions.Compiled);

		public InteractiveSpellChecker(WebBrowser editor, SpellCheckerCore spellCheckerCore, ISpellCheckerOption options, ISpellCheckerDialog spellCheckerDialog = null, InlineSpellChecker relatedInlineSpellChecker = null)
			: base(editor, spellCheckerCore, options)
		{
			_synchronizationContext = SynchronizationContext.Current;

			_waitNextSpellingNodeEvent = new AutoResetEvent(false);

			SpellCheckerDialog = spellCheckerDialog;

			_inlineSpellChecker = relatedInlineSpellChecker;
		}

		public ISpellCheckerDialog SpellCheckerDialog
		{
			get { return _spellCheckerDialog; }
			set
			{
				ThrowOnDisposedObject("InteractiveSpellChecker");

				// Skipping an identical assignment avoids subscribing the same dialog's handlers
				// twice.
				if (_spellCheckerDialog != value)
				{
					disconnectSpellCheckerDialogEvents(_spellCheckerDialog);
					_spellCheckerDialog = value;
					connectSpellCheckerDialogEvents(value);
				}
			}
		}

		protected override int? GetMaxSuggestionsNumber
		{
			get { return Options.MaxSuggestionsForDialogs; }
		}

		protected override void OnDisposing()
		{
			base.OnDisposing();

			disconnectSpellCheckerDialogEvents(SpellCheckerDialog);
		}

		protected override void OnBeforeSpellChecking()
		{
			base.OnBeforeSpellChecking();

			_spellCheckingCancelled = false;

			_waitNextSpellingNodeEvent.Reset();

			// The modal dialog is shown only when it is not already visible; any result other than
			// OK cancels, and the event is set so a pending wait returns Break.
			if (!_spellCheckerDialog.Visible)
			{
				_spellCheckingCancelled = _spellCheckerDialog.ShowDialog() != DialogResult.OK;

				if (_spellCheckingCancelled)
				{
					_waitNextSpellingNodeEvent.Set();

					Cleanup(false);
				}
			}
		}

		protected override void OnNextWordToReplaceFound(IHTMLTxtRange rangeToReplace, string replacementWord)
		{
			ReplaceSpellCheckingNodeElement(rangeToReplace, replacementWord);

			RevertMisspelledWordStyle(rangeToReplace.parentElement());

			base.OnNextWordToReplaceFound(rangeToReplace, replacementWord);
		}

		private static void selectCurrentSpellingNode(SpellCheckerNode node, IHTMLTxtRange currentWordRange)
		{
			if (node == null) throw new ArgumentNullException("node");

			if (currentWordRange != null)
			{
				// The range is selected and scrolled to the top of the view only when the word is
				// found from the range onward; a null range is silently ignored.
				if (currentWordRange.findText(node.Word, 0x3fffffff, 0))
				{
					currentWordRange.select();
					currentWordRange.scrollIntoView(true);
				}
			}
		}

		private void spellCheckerDialogOnDialogLoaded(object sender, EventArgs eventArgs)
		{
			// Pumps pending window messages before marking a check pending and starting it.
			Application.DoEvents();

			SpellCheckPending = true;

			RunPendingSpellCheck();
		}

		private void connectSpellCheckerDialogEvents(ISpellCheckerDialog dialog)
		{
			if (dialog != null)
			{
				dialog.DialogLoaded += spellCheckerDialogOnDialogLoaded;
				dialog.SpellingActionRequested += spellCheckerDialogOnSpellingActionRequested;
			}
		}

		private void disconnectSpellCheckerDialogEvents(ISpellCheckerDialog dialog)
		{
			if (dialog != null)
			{
				dialog.DialogLoaded -= spellCheckerDialogOnDialogLoaded;
				dialog.SpellingActionRequested -= spellCheckerDialogOnSpellingActionRequested;
			}
		}

		private void spellCheckerDialogOnSpellingActionRequested(object sender, SpellingActionEventArgs eventArgs)
		{
			OnSpellingActionRequested(eventArgs);
		}

		private void updateSpellCheckerDialog(SpellCheckerNode node, IHTMLTxtRange currentWordRange)
		{
			if (SpellCheckerDialog == null)  return;

			// Send is synchronous, so the caller blocks until the dialog has been updated.
			_synchronizationContext.Send(updateSpellCheckerDialogSynchronized, new UpdateSpellCheckerDialogArgs(node, currentWordRange));
		}

		private void updateSpellCheckerDialogSynchronized(object state)
		{
			UpdateSpellCheckerDialogArgs localArgs = (UpdateSpellCheckerDialogArgs)state;
			var node = localArgs.Node;

			// Builds a range from the document start up to the current word, to count how many
			// earlier occurrences precede it.
			var tmpParent = localArgs.CurrentWordRange.duplicate();
			tmpParent.collapse(true);
			tmpParent.moveStart("Character", -0x7fffffff);

			var tmpText = tmpParent.text ?? string.Empty;

			// Escaped, so the word is matched as a literal substring.
			var tmpRegex = new Regex(Regex.Escape(node.Word));

			// E.g. if the word appears twice before the current one, this is 2 and TextPosition
			// becomes the index of the third match in the normalized text.
			var nodeWordCount = tmpRegex.Matches(tmpText).Count;

			var normalizedDocumentText = GetNormalizedDocumentText(DomDocument.body.innerHTML);

			if (normalizedDocumentText != null)
			{
				var tmpMatches = tmpRegex.Matches(normalizedDocumentText);

				// The dialog is left unchanged unless the normalized text holds the current
				// occurrence.
				if (tmpMatches.Count > nodeWordCount)
				{
					SpellCheckerDialog.DocumentText = normalizedDocumentText;

					node.TextPosition = tmpMatches[nodeWordCount].Index;

					SpellCheckerDialog.WordCount = _wordCountRegex.Matches(SpellCheckerDialog.DocumentText).Count;
					SpellCheckerDialog.SetCurrentNode(node, localArgs.CurrentWordRange);
				}
			}
		}

		protected override void OnSpellCheckCompleted(bool canceled)
		{
			base.OnSpellCheckCompleted(canceled);

			SpellCheckPending = false;

			if (IsSpellCheckCompleted)
			{
				if (SpellCheckerDialog != null)
				{
					// Releases a blocked wait before the dialog is closed.
					_waitNextSpellingNodeEvent.Set();

					SpellCheckerDialog.Close(false);
				}

				if (Options.AlertComplete)
					_synchronizationContext.Send(showCompleteAlertMessageSynchronized, null);
			}

			// Clears the selection that selectCurrentSpellingNode left in the editor.
			if (DomDocument != null && DomDocument.selection != null)
				DomDocument.selection.empty();
		}

		protected override SpellCheckerNode GetNode(IHTMLElement htmlElement)
		{
			return null;
		}

		protected override void OnNextMisspelledWordFound(SpellCheckerNode node, IHTMLTxtRange currentWordRange)
		{
			base.OnNextMisspelledWordFound(node, currentWordRange);

			// The base call may have finished the check, in which case nothing is selected or
			// shown.
			if (IsSpellCheckCompleted) return;

			GetSuggestionsForNode(node);

			selectCurrentSpellingNode(node, currentWordRange);
			updateSpellCheckerDialog(node, currentWordRange);
		}

		protected override void OnNextDoubledWordFound(SpellCheckerNode node, IHTMLTxtRange currentWordRange)
		{
			base.OnNextDoubledWordFound(node, currentWordRange);

			if (IsSpellCheckCompleted) return;

			selectCurrentSpellingNode(node, currentWordRange);
			updateSpellCheckerDialog(node, currentWordRange);
		}

		protected override bool OnSpellingActionRequested(SpellingActionEventArgs actionArgs)
		{
			// Requests after completion return false without setting the event.
			if (IsSpellCheckCompleted) return false;

			bool result;

			if (IsSpellingActionValid(actionArgs))
			{
				_currentAction = actionArgs.Action;

				result = base.OnSpellingActionRequested(actionArgs);

				switch (actionArgs.Action)
				{
					case SpellingActionType.Delete:
						RemoveSpellCheckingNodeElement(actionArgs.CurrentWordRange);
						break;
					case SpellingActionType.Replace:
					case SpellingActionType.ReplaceAll:
						_replacementWord = ((ReplaceActionEventArgs)actionArgs).ReplacementWord;
						ReplaceSpellCheckingNodeElement(actionArgs.CurrentWordRange, _replacementWord);
						break;
				}

				// Whole-word actions revert every inline highlight of the word, but only when the
				// base accepted them; other accepted actions revert just the current word's parent
				// element, and Delete is skipped.
				if (_inlineSpellChecker != null)
				{
					switch (actionArgs.Action)
					{
						case SpellingActionType.IgnoreAll:
						case SpellingActionType.AddToDictionary:
						case SpellingActionType.ReplaceAll:
							if (result)
								_inlineSpellChecker.RevertAllOccurenciesOfWord(actionArgs.Node.Word);
							break;
						default:
							if (actionArgs.Action != SpellingActionType.Delete && result)
							{
								RevertMisspelledWordStyle(actionArgs.CurrentWordRange.parentElement());
							}
							break;
					}
				}

				// The node is removed whether or not the base accepted the action.
				RemoveSpellingCheckNode(actionArgs.Node.Key);
			}
			else
			{
				// An invalid request is recorded as Ignore, so the waiting loop continues instead
				// of stopping.
				_currentAction = SpellingActionType.Ignore;
				result = false;
			}

			// Wakes WaitForSpellingAction for valid and invalid requests alike.
			_waitNextSpellingNodeEvent.Set();

			return result;
		}

		protected override SpellCheckControlAction WaitForSpellingAction(out SpellingActionType? spellingActionType,
			out string replacementWord)
		{
			_waitNextSpellingNodeEvent.WaitOne();

			spellingActionType = _currentAction;
			replacementWord = _replacementWord;
			
			// Cancellation takes precedence; Delete maps to SkipWord, and every other action
			// continues.
			if (_spellCheckingCancelled) return SpellCheckControlAction.Break;
			if (_currentAction == SpellingActionType.Delete) return SpellCheckControlAction.SkipWord;

			return SpellCheckControlAction.Continue;
		}

		private void showCompleteAlertMessageSynchronized(object state)
		{
			MessageBox.Show(Options.CompleteAlertMessage);
		}
	}
}
