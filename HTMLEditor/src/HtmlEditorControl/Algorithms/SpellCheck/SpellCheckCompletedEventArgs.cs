/*
 * Reports to completion handlers whether a finished spell check was canceled.
 */
using System;

namespace HTMLEditor.HtmlEditorControl.Algorithms.SpellCheck
{
	public class SpellCheckCompletedEventArgs : EventArgs
	{
		public SpellCheckCompletedEventArgs(bool canceled)
		{
			Canceled = canceled;
		}

		public bool Canceled { get; private set; }
	}
}
