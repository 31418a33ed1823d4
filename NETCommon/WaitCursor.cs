/*
 * Shows a busy state for the length of a using block. It either puts a wait cursor on one control
 * and restores it afterwards, or shows an application-wide wait cursor plus a small status window.
 * Restore undoes whichever was set and clears the fields, so a second Restore or Dispose does
 * nothing.
 */
using System;
using System.Drawing;
using System.Windows.Forms;

namespace NETCommon
{
	public class WaitCursor : IDisposable
	{
		private Control control;
		private Cursor cursor;
		private Form statusForm;
		private Label statusLabel;

		public WaitCursor(Control c)
		{
			control = c;
			// The previous cursor is kept so Restore can put it back.
			cursor = c.Cursor;
			c.Cursor = Cursors.WaitCursor;
		}

		public WaitCursor(string status) : this(status, true)
		{
		}

		/// <summary>
		/// Shows the whole application busy, with the status text in a small window until disposed.
		/// </summary>
		public WaitCursor(string status, bool topMost)
		{
			Application.UseWaitCursor = true;
			Cursor.Current = Cursors.WaitCursor;
			statusLabel = new Label { Dock = DockStyle.Fill, TextAlign = ContentAlignment.MiddleCenter, Text = status };
			statusForm = new Form
			{
				FormBorderStyle = FormBorderStyle.FixedSingle, ControlBox = false, ShowInTaskbar = false,
				StartPosition = FormStartPosition.CenterScreen, ClientSize = new Size(320, 60), TopMost = topMost
			};
			statusForm.Controls.Add(statusLabel);
			statusForm.Show();
			// Refresh paints the window at once instead of waiting for the message loop.
			statusForm.Refresh();
		}

		public void SetStatus(string status)
		{
			if (statusLabel == null) return;
			statusLabel.Text = status;
			statusForm.Refresh();
		}

		public void Restore()
		{
			if (cursor != null && control != null)
			{
				control.Cursor = cursor;
			}

			cursor = null;
			control = null;

			if (statusForm != null)
			{
				statusForm.Close();
				statusForm.Dispose();
				statusForm = null;
				statusLabel = null;
				Application.UseWaitCursor = false;
				Cursor.Current = Cursors.Default;
			}
		}

		public void Dispose()
		{
			Restore();
		}
	}
}
