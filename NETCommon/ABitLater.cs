using System;
using System.Windows.Forms;

namespace NETCommon
{
	/// <summary>
	/// Runs a handler once on the UI thread after a delay, when the current event has finished.
	/// </summary>
	public static class ABitLater
	{
		public static void Execute(EventHandler handler, int milliseconds)
		{
			Timer timer = new Timer();
			timer.Interval = Math.Max(1, milliseconds);
			timer.Tick += (s, e) =>
			{
				timer.Stop();
				timer.Dispose();
				handler(null, EventArgs.Empty);
			};
			timer.Start();
		}
	}
}
