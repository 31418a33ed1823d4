using System;
using System.Collections.Generic;
using System.IO;
using System.Text;
using System.Xml;
using renteBex.Actions.Stationery;
using NETCommon.DataAccessLayer;
using PdfNET;
using renteBex.Core;

namespace renteBex.Actions
{
	/// <summary>
	/// Provides context information to the Action instances.
	/// </summary>
	public class ActionContext
	{
		public IList<ActionException> Errors { get;private set; }
		private PropertyDictionary props = new PropertyDictionary();

		public ActionContext()
		{
			ContextData = new Dictionary<string, object>();
			
			// Seeds every key its properties read, so a fresh context reports an empty definition
			// and all flags false before anything is set.
			props.WriteString("ActionDefinition", "");
			props.WriteBool("IsBatch", false);
			props.WriteBool("StopOnFirstError", false);
			props.WriteBool("pdfopenerror", false);
			Errors = new List<ActionException>();
			Stationeries = null;
			Variables = null;
			PdfANeededLevel = 0;
		}

		/// <summary>
		/// Returns a value indicating whether this context refers to a batch process (sequence of actions over many documents).
		/// </summary>
		public bool IsBatch
		{
			get
			{
				return props.ReadBool("IsBatch", false);
			}
			set
			{
				props.WriteBool("IsBatch", value);
			}
		}

		public string ActionDefinition
		{
			get
			{
				return props.ReadString("ActionDefinition", "");
			}
			set
			{
				props.WriteString("ActionDefinition", value);
			}
		}

		/// <returns><c>null</c> if the Xml document describing the batch process definition cannot be loaded.</returns>
		public XmlElement CreateActionDefinitionElement()
		{
			try
			{
				if (string.IsNullOrEmpty(ActionDefinition))
					return null;
				XmlDocument doc = new XmlDocument();
				doc.LoadXml(ActionDefinition);
				return doc.DocumentElement;
			}
			catch
			{
				return null;
			}
		}

		public StationeryCollection Stationeries { get; set;}

    	public bool PdfOpenError
    	{
    		get
    		{
    			return props.ReadBool("pdfopenerror", false);
    		}
    		set
    		{
    			props.WriteBool("pdfopenerror", value);
    		}
    	}

		/// <summary>
		/// A bag of properties.
		/// </summary>
		public PropertyDictionary Props
		{
			get
			{
				return props;
			}
		}

		bool tested = false;

		/// <summary>
		/// Runs once per context: the tested flag stays set even when the read throws, so later
		/// calls keep the first result.
		/// </summary>
		private void TestPdf(string path)
		{
			if (tested)
				return;
			try
			{
				using (var fs = File.OpenRead(path))
				{
					string sPdf = "%PDF-";
					byte[] pdf = new byte[sPdf.Length];
					// A file shorter than five bytes leaves zero bytes in the buffer, which never
					// match the header, so it counts as an open error.
					fs.Read(pdf, 0, sPdf.Length);
					string chkPdf = Encoding.ASCII.GetString(pdf);
					
					// Compares case-insensitively against the "%PDF-" header; a missing or
					// unreadable file also ends up flagged.
					PdfOpenError = chkPdf.ToLower() != sPdf.ToLower();
				}
			}
			catch
			{
				PdfOpenError = true;
			}
			finally
			{
				tested = true;
			}
		}
		
		
		/// <summary>
		/// Metadata is loaded only once: "HasMetadata" short-circuits repeat calls, and a failure
		/// resets it to false so the next call retries.
		/// </summary>
		public void Init(string origFilePath)
		{
			try
			{
				TestPdf(origFilePath);
				
				if (Props.ReadBool("HasMetadata", false))
					return;
				
				var dic = PdfDocument.GetMetadata(origFilePath);
				foreach (var k in dic.Keys)
				{
					// Each metadata key becomes a property prefixed "pdfmeta_", e.g. key Title is
					// stored as "pdfmeta_Title".
					var name = "pdfmeta_" + k;
					Props.WriteString(name, dic[k]);
				}
				Props.WriteBool("HasMetadata", true);
			}
			catch
			{
				Props.WriteBool("HasMetadata", false);
			}
		}
		
		public bool StopOnFirstError
		{
			get
			{
				return props.ReadBool("StopOnFirstError", false);
			}
			set
			{
				props.WriteBool("StopOnFirstError", value);
			}
		}

		public VariableCollection Variables { get;set;}
		
		/// <summary>
		/// Miscelaneous, generic data. It can contain anything.
		/// </summary>
		public Dictionary<string, object> ContextData { get; private set; }

		/// <summary>
		/// The last modifying action. This can be a clock or a saving action.
		/// </summary>
		public BatchAction LastModifyAction {get;set;}

		public event EventHandler<LastModifyActionEventArgs> AfterLastModifyEvent;

		/// <param name="filePath">Full path of the modified file</param>
		/// <returns></returns>
		public bool CallAfterLastModify (string filePath)
		{
			// Returns true when nobody subscribes; a handler can veto by setting Result to false,
			// and any exception it throws also yields false.
			try
			{ 
				// Copying the delegate first keeps the null check and the call on the same handler
				// list.
				var h = AfterLastModifyEvent;
				if (h != null)
				{
					var args = new LastModifyActionEventArgs() { FilePath = filePath, Result = true};
					h(this, args);
					return args.Result;
				}
				else
					return true;
			}
			catch { return false;}
		}
		
		/// <summary>
		/// Helper variable for naming the file according to the PDFA standard
		/// </summary>
		public int PdfANeededLevel {get;set;}

	}

	public class LastModifyActionEventArgs : EventArgs
	{
		public string FilePath { get; set; }
		public bool Result { get; set; }

		public LastModifyActionEventArgs()
		{
			FilePath = "";
			Result = true;
		}
	}

	/// <summary>
	/// Represents an error that happened while performing an action.
	/// </summary>
	public class ActionException : Exception
	{
		public string ActionName { get;set; }

		public ActionException()
		{
			ActionName = "";
		}

		public ActionException(string message)
			: base(message)
		{
			ActionName = "";
		}

		public ActionException(string message, Exception innerException)
			: base(message, innerException)
		{
			ActionName = "";
		}
	}

	/// <summary>
	/// Define the attribute needed for Action manager to detect the Action plugins.
	/// </summary>
	[AttributeUsage(AttributeTargets.Class)]
	public class ActionAttribute : Attribute
	{
		public ActionAttribute()
		{
		}
	}
}
