/*
 * Shows the wait cursor on a control until Restore or Dispose, typically through a using block,
 * then puts back its earlier cursor.
 */
using System;
using System.Windows.Forms;

namespace NETCommon.UI.Utils
{
	public class WaitCursor : IDisposable
	{
		private Control control;
		private Cursor cursor;

		public WaitCursor(Control c)
		{
			control = c;
			cursor = c.Cursor;
			c.Cursor = Cursors.WaitCursor;
		}

		public void Restore()
		{
			if (cursor != null && control != null)
			{
				control.Cursor = cursor;
			}

			// Clearing both fields makes a second Restore or Dispose do nothing.
			cursor = null;
			control = null;
		}

		public void Dispose()
		{
			Restore();
		}
	}
}
