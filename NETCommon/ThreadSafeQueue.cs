using System.Collections.Generic;

namespace NETCommon
{
	/// <summary>
	/// A queue for several threads; Dequeue gives null when it is empty.
	/// </summary>
	public class ThreadSafeQueue<T> where T : class
	{
		private readonly Queue<T> queue = new Queue<T>();

		/// <summary>
		/// With unique set, an item already waiting in the queue is not added again.
		/// </summary>
		public void Enqueue(T item, bool unique)
		{
			lock (queue)
			{
				if (unique && queue.Contains(item)) return;
				queue.Enqueue(item);
			}
		}

		public T Dequeue()
		{
			lock (queue)
				return queue.Count > 0 ? queue.Dequeue() : null;
		}

		public int SafeCount
		{
			get { lock (queue) return queue.Count; }
		}
	}
}
