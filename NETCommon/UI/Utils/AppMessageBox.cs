/*
 * Wraps MessageBox so every dialog carries the same Caption as its title, with one method per icon
 * kind. The exception overloads append the messages of the whole inner-exception chain.
 */
using System;
using System.Windows.Forms;

namespace NETCommon.UI.Utils
{
	/// <summary>
	/// Message boxes that carry the program's name (Caption) in their title.
	/// </summary>
	public static class AppMessageBox
	{
		/// <summary>
		/// Stays empty until the program sets Caption, so boxes shown before that have no title.
		/// </summary>
		private static string caption = "";

		public static string Caption
		{
			get { return caption; }
			set { caption = value; }
		}

		public static DialogResult AskYesNo(string message)
		{
			return MessageBox.Show(message, Caption, MessageBoxButtons.YesNo, MessageBoxIcon.Question);
		}

		public static void DisplayMessage(string message)
		{
			MessageBox.Show(message, Caption, MessageBoxButtons.OK, MessageBoxIcon.Information);
		}

		public static void DisplayWarning(string message)
		{
			MessageBox.Show(message, Caption, MessageBoxButtons.OK, MessageBoxIcon.Warning);
		}

		public static void DisplayError(string message)
		{
			MessageBox.Show(message, Caption, MessageBoxButtons.OK, MessageBoxIcon.Error);
		}

		public static void DisplayError(string message, Exception ex)
		{
			// A blank line separates the caller's text from the exception messages.
			DisplayError(message + "\r\n\r\n" + NETCommon.Utils.GetExceptionMessage(ex));
		}

		public static void DisplayError(Exception ex)
		{
			DisplayError(NETCommon.Utils.GetExceptionMessage(ex));
		}
	}
}
