/*
 * Collects the outcome of processing one file: several file paths, folder and engine identifiers,
 * a status, and lists of errors and messages. Two getters join those lists into single strings.
 * Its properties line up with the columns of the Log table created in DbLog.CreateTables.
 */
using System;
using System.ServiceProcess;
using System.Collections;
using System.Collections.Generic;
using System.Security.Cryptography.X509Certificates;
using System.ServiceModel;
using System.ServiceModel.Security;


namespace WebService.Core
{
 	public class DbLogRecord
	{
		private string  srcFilePath = "";
		public string SrcFilePath
		{
			get{return srcFilePath;}
			set{srcFilePath = value;}
		}
		private string dstFilePath = "";
		public string DstFilePath 
		{
			get{return dstFilePath;}
			set{dstFilePath = value;}
		}
		private string renamedDstFilePath = "";
		public string RenamedDstFilePath 
		{
			get{return renamedDstFilePath;}
			set{renamedDstFilePath = value;}
		}
		private string errorFilePath = "";
		public string ErrorFilePath 
		{
			get{return errorFilePath;}
			set{errorFilePath = value;}
		}
		private string  archiveFilePath = "";
		public string ArchiveFilePath 
		{
			get{return archiveFilePath;}
			set{archiveFilePath = value;}
		}
		/// <summary>
		/// No setter; callers add entries to the returned list.
		/// </summary>
		private List<string> errors = new List<string>();
		public IList<string> Errors 
		{
			get{return errors;}
		}
		private List<string> messages = new List<string>();
		public IList<string> Messages 
		{
			get{return messages;}
		}
		/// <summary>
		/// Success until a caller assigns another status.
		/// </summary>
		private StatusCode statusCode = StatusCode.Success;
		public StatusCode Status 
		{
			get{return statusCode;}
			set{statusCode = value;}
		}
		private string  folderName = "";
		public string FolderName 
		{
			get{return folderName;}
			set{folderName = value;}
		}
		private string  folderPath = "";
		public string FolderPath 
		{
			get{return folderPath;}
			set{folderPath = value;}
		}
		private string  engineID = "";
		public string  EngineID 
		{
			get{return engineID;}
			set{engineID = value;}
		}
		/// <summary>
		/// Captured when the record is constructed; read-only afterwards.
		/// </summary>
		private DateTime startDate = DateTime.Now;
		public DateTime StartDate 
		{get{return startDate;}}
		public DbLogRecord()
		{
		}
		/// <summary>
		/// Joins entries with CRLF and trims the result, so ["a","b"] gives "a\r\nb" and an empty
		/// list gives "". Leading whitespace of the first entry and trailing whitespace of the last
		/// are also removed.
		/// </summary>
		public string GetErrorStr()
		{
			string str = "";
			foreach(string st in Errors)str+= st + "\r\n";
			return str.Trim().Trim(new char[]{'\n','\n'});
		}
		public string GetMessageStr()
		{
			string str = "";
			foreach(string st in Messages)str+= st + "\r\n";
			return str.Trim().Trim(new char[]{'\n','\n'});
		}
	}
}
