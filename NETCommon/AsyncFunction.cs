using System;
using System.Threading;

namespace NETCommon
{
	/// <summary>
	/// Runs a function on a background thread that polls CancellationPending; the completion
	/// callback runs on that thread when the function returns.
	/// </summary>
	public class AsyncFunction
	{
		private readonly Action<object> completed;
		private Thread thread;

		public AsyncFunction(Action<object> completed)
		{
			this.completed = completed;
		}

		public bool CancellationPending { get; private set; }

		public void Run(Action<object> function)
		{
			CancellationPending = false;
			thread = new Thread(() =>
			{
				function(null);
				if (completed != null) completed(null);
			});
			thread.IsBackground = true;
			thread.Start();
		}

		/// <summary>
		/// Asks the function to stop and waits for it up to waitSec seconds.
		/// </summary>
		public void Cancel(int waitSec)
		{
			CancellationPending = true;
			Thread t = thread;
			if (t != null && t != Thread.CurrentThread) t.Join(waitSec * 1000);
		}
	}
}
