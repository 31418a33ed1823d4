/*
 * Flattens a ServiceJob into a serializable result for clients. Each timestamp is carried twice:
 * as a DateTime and as an ISO 8601 style string with the local UTC offset. The parameterless
 * constructor gives empty strings and the current time.
 */
using System;
using System.Runtime.Serialization;

namespace WebService.Core
{
	[DataContract]
	public class JobResult
	{
		[DataMember]
		public int JobID { get; set; }
		[DataMember]
		public string JobGuid { get; set; }
		[DataMember]
		public int PageCount { get; set; }
		[DataMember]
		public int Status { get; set; }
		[DataMember]
		public string Errors { get; set; }
		[DataMember]
		public string JobLabel { get; set; }
		[DataMember]
		public string UserName { get; set; }

		[DataMember]
		public DateTime CreationDate { get; set; }
		[DataMember]
		public DateTime FinishedDate { get; set; }
		[DataMember]
		public DateTime ProcessingStartedDate { get; set; }

		[DataMember]
		public string CreationDateISO { get; set; }
		[DataMember]
		public string FinishedDateISO { get; set; }
		[DataMember]
		public string ProcessingStartedDateISO { get; set; }


		[DataMember]
		public byte[] PdfData { get; set; }

		public JobResult()
		{
			JobGuid = "";
			Errors = "";
			JobLabel = "";
			UserName = "";

			CreationDate 
				= FinishedDate 
				= ProcessingStartedDate = DateTime.Now;

			CreationDateISO 
				= FinishedDateISO 
				= ProcessingStartedDateISO = "";
		}

		/// <summary>
		/// Writes the sortable local form and appends the local time zone offset in whole hours, so
		/// a time at UTC+2 ends in "+02:00". The minutes of the offset are always written as 00,
		/// and the format rounds TotalHours, so a +5:30 offset appears as "+06:00".
		/// </summary>
		private static string ConvertDateTimeISO(DateTime date)
		{
			TimeSpan ts= TimeZone.CurrentTimeZone.GetUtcOffset(date);
			return date.ToString("s") + (ts < TimeSpan.Zero ? "-" : "+") + Math.Abs(ts.TotalHours).ToString("00") + ":00";
		}

        /// <summary>
        /// Status carries the numeric value of the job's status code. All three dates are converted
        /// even when the job has not started or finished.
        /// </summary>
        internal JobResult(ServiceJob job)
        {
            JobID = job.JobID;
            JobGuid = job.JobGuid.ToString("D");
            PageCount = job.PageCount;
            Status = (int)job.StatusCode;
            Errors = job.ErrorDesc;
            JobLabel = job.JobLabel;
            UserName = job.UserName;
            CreationDate = job.DateCreated;
            FinishedDate = job.DateProcessed;
            ProcessingStartedDate = job.DateProcessingStarted;

            CreationDateISO = ConvertDateTimeISO(CreationDate);
            FinishedDateISO = ConvertDateTimeISO(FinishedDate);
            ProcessingStartedDateISO = ConvertDateTimeISO(ProcessingStartedDate);
        }
	}
}
