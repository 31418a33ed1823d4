/*
 * Builds a log entry that describes a file: its size in KB, its PDF page count, any problems found
 * while inspecting it, and a flattened exception message. Setting FilePath re-runs the inspection,
 * and each exposed value carries a LogEntryField number from 1 to 5.
 */
using System;
using System.Globalization;
using System.IO;
using PdfNET;

namespace renteBex.Actions
{
	/// <summary>
	/// Specializes LogEntry for PDF files.
	/// </summary>
	public class renteBexLogEntry : LogEntry
	{
		private Exception _ex;

		public renteBexLogEntry()
			: base()
		{
			FileSize = "";
			ErrorStatus = "";
			_filePath = "";
			StrPageCount = "";
		}

		public renteBexLogEntry(string filePath)
		{
			_filePath = filePath;
			FileSize = "";
			ErrorStatus = "";
			StrPageCount = "";
			InitFileSize();
		}

		/// <summary>
		/// Each of the three checks has its own try block, so one failure does not skip the others.
		/// Problems are appended to ErrorStatus, each after a leading space.
		/// </summary>
		void InitFileSize()
		{
			try
			{
				FileInfo fi = new FileInfo(_filePath);
				// For example, 2048 bytes gives "Size: 2.00 KB". Removing commas drops the
				// invariant thousands separator, so 1,234.50 becomes 1234.50.
				double sizek = fi.Length / 1024f;
				FileSize = "Size: " + sizek.ToString("N2", CultureInfo.InvariantCulture).Replace(",", "") + " KB";
			}
			catch (Exception ex)
			{
				ErrorStatus = ex.Message;
			}
			try
			{
				if (!Directory.Exists(Path.GetDirectoryName(_filePath)))
				{
					ErrorStatus += " Directory does not exists";
				}
			}
			catch (Exception ex2)
			{
				ErrorStatus += " " + ex2.Message;
			}
			try
			{
				int pagecount = PdfDocument.GetPageCount(_filePath);
				StrPageCount = "Pages: " + pagecount.ToString();
			}
			catch
			{
				ErrorStatus += " Cannot get the pages count of the PDF document!";
			}
		}

		string _filePath = "";

		[LogEntryField(1)]
		public string FilePath
		{
			get
			{
				return _filePath;
			}
			set
			{
				_filePath = value;
				InitFileSize();
			}
		}

		[LogEntryField(2)]
		public string FileSize { get; private set; }

		[LogEntryField(3)]
		public string ErrorStatus { get; private set; }

		/// <summary>
		/// The exception message in a linear form.
		/// </summary>
		[LogEntryField(4)]
		public string ExceptionMessage { get; set; }

		[LogEntryField(5)]
		public string StrPageCount { get; set; }

		public Exception Exception
		{
			get
			{
				return _ex;
			}
			set
			{
				_ex = value;
				Exception ex = _ex;
				ExceptionMessage = "";
				while (ex != null)
				{
					// Walks the inner-exception chain and turns line breaks into spaces, so an
					// outer "A" with an inner "B" gives "A B ".
					ExceptionMessage += ex.Message.Replace("\r\n", " ").Replace("\n", " ").Replace("\r", " ") + " ";
					ex = ex.InnerException;
				}
			}
		}
	}
}
