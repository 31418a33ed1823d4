using System.Collections.Generic;

namespace WebService.Core
{
	/// <summary>
	/// The jobs being processed, keyed by JobID. Job threads add and remove their jobs while the
	/// processing loop looks them up, so every call takes the lock. Add throws for a JobID that is
	/// already in, as a dictionary does.
	/// </summary>
	internal class CurrentJobsDict
	{
		private readonly Dictionary<int, ServiceJob> jobs = new Dictionary<int, ServiceJob>();

		public bool ContainsKey(int jobID)
		{
			lock (jobs) return jobs.ContainsKey(jobID);
		}

		public void Add(int jobID, ServiceJob job)
		{
			lock (jobs) jobs.Add(jobID, job);
		}

		public bool Remove(int jobID)
		{
			lock (jobs) return jobs.Remove(jobID);
		}
	}
}
