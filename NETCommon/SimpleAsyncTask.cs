/*
 * Runs a delegate on a thread-pool thread and lets the caller wait for its end with a timeout.
 */
using System.Threading;

namespace NETCommon
{
	public delegate void SimpleAsyncTaskDelegate(object state);

	/// <summary>
	/// A delegate running on a pool thread; the caller polls WaitForEnd.
	/// </summary>
	public class SimpleAsyncTask
	{
		private readonly ManualResetEvent ended = new ManualResetEvent(false);

		public static SimpleAsyncTask Start(SimpleAsyncTaskDelegate task)
		{
			return Start(task, null);
		}

		public static SimpleAsyncTask Start(SimpleAsyncTaskDelegate task, object state)
		{
			SimpleAsyncTask t = new SimpleAsyncTask();
			ThreadPool.QueueUserWorkItem(s =>
			{
				// The event is set in finally, so it is signalled however the delegate ends.
				try { task(s); }
				finally { t.ended.Set(); }
			}, state);
			return t;
		}

		public bool WaitForEnd(int milliseconds)
		{
			// Returns false when the timeout elapses first; -1 waits without limit.
			return ended.WaitOne(milliseconds);
		}
	}
}
