/*
 * Runs a filtered job query once, keeps the matching jobs in memory and serves them page by page
 * to later calls. ProcessAdd turns a JobEnumFilter into status, date-range and sort arguments for
 * ServiceJob.GetJobs, then stores the list and works out the page count. It registers the instance
 * under JobEnumID in a shared dictionary, which GetNextJobs reads under a lock. JobEnumID has to
 * be set before ProcessAdd runs, because registration uses it, and an equal ID replaces the
 * earlier entry.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Runtime.Serialization;
using System.ServiceModel;

namespace WebService.Core
{
	[DataContract]
	public class JobEnum
	{
		[DataMember]
		public int PageSize { get; set; }
		[DataMember]
		public int PagesCount { get; set; }
		[DataMember]
		public int TotalJobs { get; set; }
		[DataMember]
		public int JobEnumID { get; set; }
		internal int CurrentPage { get; set; }

		internal JobEnumFilter jef;

		internal List<ServiceJob> result=null;
		public JobEnum()
		{

		}


		/// <summary>
		/// Shared by all requests; every access locks the dictionary itself.
		/// </summary>
		static Dictionary<int, JobEnum> dictJobEnums = new Dictionary<int, JobEnum>();


		public static JobResult[] GetNextJobs(int jobEnumID, int page)
		{
			lock (dictJobEnums)
			{
				if (dictJobEnums.ContainsKey(jobEnumID))
					return dictJobEnums[jobEnumID].GetPage(page);
				return new JobResult[0];
			}
		}

		/// <summary>
		/// Pages are numbered from 1: with PageSize 10, page 2 covers indexes 10 to 19. Indexes
		/// outside the list are skipped, so page 0 or a page past the end returns an empty array.
		/// ProcessAdd must have run first so that result is filled.
		/// </summary>
		public JobResult[] GetPage(int page)
		{
			List<JobResult> res = new List<JobResult>();
			int offset = (page - 1) * PageSize;
			for (int i = offset; i < offset + PageSize; i++)
			{
				if (i >= 0 && i < result.Count)
				{
					JobResult jr = new JobResult(result[i]);
					res.Add(jr);
				}
			}
			return res.ToArray();
		}


		public void ProcessAdd(JobEnumFilter jef)
		{
			this.jef = jef;
			PageSize = jef.PageSize;

			ServiceJobStatus? st = null;
			// A status of zero or less means no status filter.
			if (jef.Status > 0)
				st = (ServiceJobStatus)jef.Status;
			else st = null;

            DateRange dCreated = new DateRange() { Type = DateRangeType.DateCreated };
            if (jef.DateCreated != null && jef.DateCreated.Length == 2)
            {
                dCreated.From = jef.DateCreated[0];
                dCreated.To = jef.DateCreated[1];
            }
			else
			{
				dCreated.Type = DateRangeType.None;
			}

            DateRange dProcessingFinished = new DateRange() { Type = DateRangeType.DateProcessingFinished };
            if (jef.DateProcessed != null && jef.DateProcessed.Length == 2)
            {
                dProcessingFinished.From = jef.DateProcessed[0];
                dProcessingFinished.To = jef.DateProcessed[1];
            }
			else
			{
				dProcessingFinished.Type = DateRangeType.None;
			}
			DateRange dProcessingStarted = new DateRange() { Type = DateRangeType.None };

			List<SortInfo> sc = new List<SortInfo>();
			if (jef.SortColumns != null)
			{
				foreach (string col in jef.SortColumns)
				{
					if (string.IsNullOrEmpty(col))
					{
						continue;
					}
					// Removing ASC and DESC leaves the column name. A column ending in ASC sorts
					// ascending and anything else sorts descending, so "DateCreated ASC" is
					// ascending and a bare "DateCreated" is descending.
					string fnm=col.Replace("ASC", "").Replace("DESC", "").Trim();
					if (string.IsNullOrEmpty(fnm))
					{
						continue;
					}
					sc.Add(new SortInfo() { ColumnName = fnm, Type = col.EndsWith("ASC") ? SortInfoType.Asc : SortInfoType.Desc });
				}
			}

			var jobs = ServiceJob.GetJobs(
				st,
				dCreated, 
				dProcessingStarted, 
				dProcessingFinished, 
				jef.UserName, 
				jef.Label, 
				sc.ToArray());

			result = new List<ServiceJob>(jobs);

			TotalJobs = result.Count;
			// Rounds up: 25 jobs with PageSize 10 gives 2, then 3. PageSize must be positive,
			// because zero throws DivideByZeroException here.
			PagesCount = TotalJobs / PageSize;
			if (TotalJobs % PageSize != 0)
			{
				PagesCount += 1;
			}
			if (TotalJobs > 0 && PagesCount == 0)
			{
				PagesCount = 1;
			}
			JobEnum.Add(this);
		}

		public static void Add(JobEnum je)
		{
			try
			{
				lock (dictJobEnums)
				{
					dictJobEnums[je.JobEnumID] = je;
				}
			}
			catch
			{
			}
		}
		public static void Remove(JobEnum je)
		{
			try
			{
				lock (dictJobEnums)
				{
					dictJobEnums.Remove(je.JobEnumID);
				}
			}
			catch
			{
			}
		}
	}
}
