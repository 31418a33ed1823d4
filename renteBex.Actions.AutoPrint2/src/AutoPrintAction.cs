/*
 * Prints a document in one of two ways: locally, through PdfPrint to a named or default Windows
 * printer, or by copying it into a shared folder next to a .pcf job list for a print server.
 * Settings live in internal properties that ReadFromXml loads from an action definition,
 * WriteToXml saves under the same element names, and the lazily built SettingsControl edits them.
 * Run reads the copy count from the context, reloads settings from XML for batch runs that carry a
 * definition, and then calls PrintDocument. PrintDocument checks the settings and picks the path.
 * PageSize, OtherSettings, Resolution and Margins are separate XmlDataObject types that each read
 * and write their own element.
 */
using renteBex.Actions;
using NETCommon;
using NETCommon.DataAccessLayer;
using NETCommon.Shell;
using PrintServer.Core;
using System;
using System.Collections.Generic;
using System.Drawing.Printing;
using System.IO;
using System.Runtime.InteropServices;
using System.Text;
using System.Windows.Forms;
using System.Xml;

namespace renteBex.Actions.AutoPrint2
{
	[Action]
	public class AutoPrintAction2 : IAction, IDisposable
	{
		/// <summary>
		/// Backing field for Full, created on first use. FullUI, ReadFromXml (LoadFrom) and
		/// WriteToXml (SaveTo) all share this one instance.
		/// </summary>
		private SettingsControl full;

		public int SortOrder
		{
			get
			{
				return 60;
			}
		}

		internal string PrinterName { get; set; }

		internal string FolderPath { get; set; }

		internal string LocalPrinterName { get; set; }

		/// <summary>
		/// Selects the branch in PrintDocument. True prints through PdfPrint to LocalPrinterName or
		/// the default printer; false copies the file to FolderPath for PrinterName.
		/// </summary>
		internal bool IsLocalPrinting { get; set; }

		/// <summary>
		/// Cast to PaperOrientation when printing. The constructor sets 1, but ReadFromXml falls
		/// back to 0 when the element is missing.
		/// </summary>
		internal int Orientation { get; set; }

		internal int Scale { get; set; }

		internal int PrintMode { get; set; }

		/// <summary>
		/// Overwritten at the start of every Run from the context data. PrintDocument replaces
		/// values below 1 with DefNumberOfCopies.
		/// </summary>
		internal int NrOfCopies { get; set; }

		internal bool DefaultPrinter { get; set; }

		internal int TimeoutSec { get; set; }

		/// <summary>
		/// Cast to PrintServer.Core.PrintEngine. ReadFromXml resets anything outside 0..2 to 0.
		/// </summary>
		internal int PrintEngine { get; set; }

		internal int MaxDPI { get; set; }
		
		internal int DefNumberOfCopies { get; set; }

		internal string PaperSourceName { get; set; }

		/// <summary>
		/// Passed to PdfPrint together with PaperSourceName; -1 is the value used when nothing is
		/// configured.
		/// </summary>
		internal int PaperSourceKind { get; set; }

		internal bool PrintPreview { get; set; }

		private SettingsControl Full
		{
			get
			{
				if (this.full == null)
				{
					this.full = new SettingsControl();
				}
				return this.full;
			}
		}

		/// <summary>
		/// These defaults hold only until ReadFromXml runs, and that method has its own fallbacks,
		/// which differ for Orientation.
		/// </summary>
		public AutoPrintAction2()
		{
			PrinterName = "";
			FolderPath = "";
			Enabled = true;
			LocalPrinterName = "";
			IsLocalPrinting = false;
			Orientation = 1;
			Scale = 100;
			PrintMode = 0;
			NrOfCopies = 1;
			DisplayName = renteBex.Actions.AutoPrint2.Properties.Resources.strDisplayName;
			DisabledOptions = new DisabledOptions();
			DefaultPrinter = false;
			MaxDPI = 300;
			PrintEngine = 0;
			TimeoutSec = 120;				// default timeout is 120 sec
			DefNumberOfCopies = 1;
			PaperSourceName = "";
			PaperSourceKind = -1;
			PrintPreview = false;
		}

		public bool ModifyDocument
		{
			get
			{
				return false;
			}
		}

		/// <summary>
		/// Local printing returns the printer name, queried live when DefaultPrinter is set.
		/// Otherwise it returns printer and folder joined by a slash, e.g. PrinterName "P1" with
		/// FolderPath "%TEMP%\out" gives "P1/%TEMP%\out".
		/// </summary>
		public string RelevantInfo
		{
			get
			{
				if (IsLocalPrinting)
				{
					if (DefaultPrinter)
					{
						return AutoPrintAction2.GetDefaultPrinterName();
					}
					return string.Format("{0}", this.LocalPrinterName);
				}
				return string.Format("{0}/{1}", this.PrinterName, this.FolderPath);
			}
		}

		public string DisplayName { get; set; }

		public bool Enabled { get; set; }

		public Guid Guid
		{
			get
			{
				return new Guid("{BC1F58EC-B3F2-4a0a-82B3-79CE0BD0AC0F}");
			}
		}

		public string Name
		{
			get
			{
				return "AutoPrint";
			}
		}

		public string Description
		{
			get
			{
				return renteBex.Actions.AutoPrint2.Properties.Resources.strDescr;
			}
		}

		public Control ReducedUI
		{
			get
			{
				return null;
			}
		}

		public Control FullUI
		{
			get
			{
				return this.Full;
			}
		}

		public void Init()
		{
		}

		public void Run(string filePath, ActionContext context)
		{
			try
			{
				renteBexLogEntry log = new renteBexLogEntry();
				log.FilePath = filePath;
				log.Format = "RunQuickPrintAction";
				Log.Information(log);

				try
				{
					// An exception is caught and the count set to 1 if ContextData is not this
					// dictionary, lacks "NumCopies", or holds a non-int. A stored 0 is accepted
					// here and replaced later in PrintDocument.
					NrOfCopies = (int)((Dictionary<string, object>)context.ContextData)["NumCopies"];
				}
				catch
				{
					NrOfCopies = 1;
				}

				// Only batch runs with a definition reload settings from XML, overwriting the
				// current properties. Other runs print with the properties as they already are.
				if (context.IsBatch && !string.IsNullOrEmpty(context.ActionDefinition))
				{
					Log.Information("IsBatch and ActionDefinition is not empty");
					XmlElement el = context.CreateActionDefinitionElement();
					if (el == null)
					{
						throw new ActionException(renteBex.Actions.AutoPrint2.Properties.Resources.strErrActionDef);
					}
					this.ReadFromXml(el);
					Log.Information("Before PrintDocument");
					this.PrintDocument(filePath, context);
					renteBexLogEntry log2 = new renteBexLogEntry();
					log2.FilePath = filePath;
					log2.Format = "After PrintDocument";
					Log.Information(log2);
				}
				else
				{
					Log.Information("Is not batch, normal action");
					Log.Information("Before PrintDocument");
					this.PrintDocument(filePath, context);
					renteBexLogEntry log3 = new renteBexLogEntry();
					log3.FilePath = filePath;
					log3.Format = "After PrintDocument";
					Log.Information(log3);
				}
			}
			catch (System.Exception exc)
			{
				// Every failure, including validation errors from PrintDocument, is logged here
				// and then rethrown to the caller.
				renteBexLogEntry log = new renteBexLogEntry();
				log.Exception = exc;
				log.FilePath = filePath;
				log.Format = "RunQuickPrintAction error";
				Log.Error(log);
				throw exc;
			}
		}

		/// <summary>
		/// Win32 call into winspool. size is the buffer length in characters on input and is
		/// updated by the call.
		/// </summary>
		[DllImport("winspool.drv", CharSet = CharSet.Auto, SetLastError = true)]
		public static extern bool GetDefaultPrinter(StringBuilder pszBuffer, ref int size);
		/// <summary>
		/// Returns "" when the call fails or throws, so callers treat an empty string as "no
		/// default printer". The buffer holds 256 characters.
		/// </summary>
		public static string GetDefaultPrinterName()
		{
			try
			{
				StringBuilder dp = new StringBuilder(256);
				int size = dp.Capacity;
				if (AutoPrintAction2.GetDefaultPrinter(dp, ref size))
				{
					return dp.ToString().Trim();
				}
				return "";
			}
			catch
			{
				return "";
			}
		}

		/// <summary>
		/// The first checks depend on the mode. Folder mode needs a printer name, a folder path and
		/// an existing folder. Local mode needs a printer name unless the default printer is used.
		/// </summary>
		private void PrintDocument(string filePath, ActionContext context)
		{
			if (!IsLocalPrinting)
			{
				if (string.IsNullOrEmpty(this.PrinterName))
				{
					throw new ActionException("Printer name is empty");
				}
				if (string.IsNullOrEmpty(this.FolderPath))
				{
					throw new ActionException("Folder path is empty");
				}
				// Environment variables are expanded before the existence check, the same way the
				// copy branch expands them.
				if (!Directory.Exists(FileName.ExpandENV(this.FolderPath)))
				{
					throw new ActionException("Folder does not exists");
				}
			}
			else
			{
				if (!DefaultPrinter)
				{
					if (string.IsNullOrEmpty(LocalPrinterName))
					{
						throw new ActionException("Local printer name is empty");
					}
				}
			}

			// Only counts below 1 are replaced. With NumCopies 0 and DefNumberOfCopies 3 the
			// result is 3; with DefNumberOfCopies 300 it is 1. A context value above 255 passes
			// through unchanged, because the range check sits inside this branch.
			if (NrOfCopies < 1)
			{
				NrOfCopies = DefNumberOfCopies;
				if (NrOfCopies < 1 || NrOfCopies > 255)
				{
					NrOfCopies = 1;
				}
			}

			if (IsLocalPrinting)
			{
				string msg = "";

				Log.Information("LocalPrinterName: {0}", LocalPrinterName);
				Log.Information("Nr. of copies: {0}", NrOfCopies);
				// These are static members of PdfPrint, so they are set again before each print
				// from this instance's settings.
				PrintServer.Core.PdfPrint.TimeoutSec = TimeoutSec;
				PrintServer.Core.PdfPrint.MaxResolutionDPI = new System.Drawing.Size(MaxDPI, MaxDPI);
				string printerName = LocalPrinterName;
				if (DefaultPrinter)
				{
					Log.Information("Default printer will be used");
					printerName = GetDefaultPrinterName();
					Log.Information("Default printer is: " + printerName);
					if (string.IsNullOrEmpty(printerName))
					{
						Log.Error("No default printer");
						throw new ActionException("The default printer was not set");
					}
					else if (printerName.ToLower().IndexOf("rentebex") >= 0)
					{
						Log.Error("Cannot print on " + printerName);
						throw new ActionException("Cannot print on " + printerName);
					}
				}

				int psk = PaperSourceKind;
				string psn = PaperSourceName;
				bool pp = PrintPreview;
				int nrOfCopies = NrOfCopies;
				// Print preview is forced off in batch runs, whatever the settings say.
				if (context.IsBatch)
				{
					pp = false;
				}

				PrintServer.Core.PrintEngine pe = (PrintServer.Core.PrintEngine)PrintEngine;
				// A false return carries its reason in msg, which becomes the ActionException
				// text.
				if (!PdfPrint.PrintDocument(filePath, printerName, pe, (PaperOrientation)this.Orientation,
						this.Scale, (PrintServer.Core.PrintMode)this.PrintMode, pp, nrOfCopies, psk, psn, out msg))
				{
					throw new ActionException(msg);
				}
			}
			else
			{
				string folder = FileName.ExpandENV(this.FolderPath);
				Log.Information("Folder path: {0}", folder);
				// Documents always go into a "renteBex" subfolder of the expanded folder path,
				// created here if it does not exist.
				folder = Path.Combine(folder, "renteBex");
				// The target is the "renteBex" subfolder, created here if it is missing.
				FileName.SafeCreateFolder(folder);
				string destFile = Path.GetFileName(filePath);
				destFile = Path.Combine(folder, destFile);
				// GetUniquePath picks a name that does not clash with an existing file. The job
				// list takes the same base name with a .pcf extension.
				destFile = FileName.GetUniquePath(destFile);
				string pcfFile = Path.ChangeExtension(destFile, "pcf");

				Log.Information("Copying file {0}->{1}", filePath, destFile);
				Log.Information("PrinterName: {0}", PrinterName);
				Log.Information("Nr. of copies: {0}", NrOfCopies);
				// The document is copied before the job list is written, so a .pcf file appears
				// only after its document is in place.
				File.Copy(filePath, destFile, true);
				string pcfContent = "";
				// Writes one line per copy, each "file<TAB>printer\r\n". Two copies of a.pdf for
				// P1 give two identical lines. The count is at least 1 here.
				for (int j = 1; j <= NrOfCopies; j++)
				{
					pcfContent += Path.GetFileName(destFile) + "\t" + PrinterName + "\r\n";
				}
				File.WriteAllText(pcfFile, pcfContent);
			}
		}

		public void Done()
		{
		}

		/// <summary>
		/// Sets a property by name through NETCommon.Reflection on this instance; GetProperty reads
		/// one the same way.
		/// </summary>
		public void SetProperty(string name, object value)
		{
			NETCommon.Reflection r = new NETCommon.Reflection(this);
			r[name] = value;
		}

		public object GetProperty(string name)
		{
			NETCommon.Reflection r = new NETCommon.Reflection(this);
			return r[name];
		}

		/// <summary>
		/// Only checks that a "type" child exists and equals Name ("autoprint"), ignoring case.
		/// Nothing else is validated.
		/// </summary>
		public bool TryReadFromXml(XmlElement el)
		{
			return el["type"] != null && (el["type"]).InnerText.ToLower() == (Name.ToLower());
		}

		public void ReadFromXml(XmlElement el)
		{
			// The "printer" child is required; without it the definition is rejected with the
			// resource error message.
			XmlElement printer = el["printer"];
			if (printer == null)
			{
				throw new ActionException(renteBex.Actions.AutoPrint2.Properties.Resources.strErrActionDef);
			}
			ElementRW er = new ElementRW(printer);
			// "name" is the only key read without a fallback value.
			PrinterName = er.GetString("name");
			FolderPath = er.GetString("folder-path", "");
			LocalPrinterName = er.GetString("local-printer-name", "");
			IsLocalPrinting = er.GetBool("is-local-printing", false);
			Orientation = er.GetInt32("orientation", 0);
			PrintMode = er.GetInt32("print-mode", 0);
			Scale = er.GetInt32("scale-percent", 100);
			DefaultPrinter = er.GetBool("use-def-printer", false);
			PrintEngine = er.GetInt32("print-engine", 0);
			PaperSourceName = er.GetString("paper-source-name", "");
			PaperSourceKind = er.GetInt32("paper-source-kind", -1);
			PrintPreview = er.GetBool("print-preview", false);
			if (PrintEngine < 0 || PrintEngine > 2)
			{
				PrintEngine = 0;
			}
			MaxDPI = er.GetInt32("max-dpi", 300);
			TimeoutSec = er.GetInt32("timeout-sec", 120);
			DefNumberOfCopies = er.GetInt32("def-nr-copies", 1);
			// The reader switches to the outer action element, where enabled, displayname and
			// disabled-options are stored.
			er = new ElementRW(el);
			Enabled = er.GetBool("enabled", true);
			DisplayName = er.GetString("displayname", renteBex.Actions.AutoPrint2.Properties.Resources.strDisplayName);
			if (el["disabled-options"] != null)
				((XmlDataObject)DisabledOptions).ReadFromXml(el["disabled-options"]);
			// Copies the freshly loaded properties into the settings control so the UI matches the
			// XML.
			Full.LoadFrom(this);
		}

		public void WriteToXml(XmlWriter writer, bool writeElement)
		{
			// SaveTo runs first so that edits made in the control reach the properties before they
			// are written.
			Full.SaveTo(this);
			using (ElementRW ew = new ElementRW(writer, (writeElement ? "action" : "")))
			{
				ew.WriteString("type", Name.ToLower());
				ew.WriteBool("enabled", Enabled);
				ew.WriteString("displayname", DisplayName);
				// Wraps the printer settings in a "printer" element, the one ReadFromXml requires.
				writer.WriteStartElement("printer");
				ew.WriteString("name", PrinterName);
				ew.WriteString("folder-path", this.FolderPath);
				ew.WriteString("local-printer-name", this.LocalPrinterName);
				ew.WriteBool("is-local-printing", this.IsLocalPrinting);
				ew.WriteInt32("orientation", Orientation);
				ew.WriteInt32("print-mode", PrintMode);
				ew.WriteInt32("scale-percent", this.Scale);
				ew.WriteBool("use-def-printer", this.DefaultPrinter);
				ew.WriteInt32("print-engine", this.PrintEngine);
				ew.WriteInt32("max-dpi", this.MaxDPI);
				ew.WriteInt32("timeout-sec", this.TimeoutSec);
				ew.WriteInt32("def-nr-copies", this.DefNumberOfCopies);
				ew.WriteString("paper-source-name", this.PaperSourceName);
				ew.WriteInt32("paper-source-kind", this.PaperSourceKind);
				ew.WriteBool("print-preview", this.PrintPreview);				
				writer.WriteEndElement();
				((XmlDataObject)DisabledOptions).WriteToXml(writer, true);
			}
		}

		#region IDisposable Members

		public void Dispose()
		{
		}

		public DisabledOptions DisabledOptions { get; private set; }

		public void DisableClientFeatures()
		{
		}

		#endregion
	}

	/// <summary>
	/// Page size settings: a format name, width, height, orientation and an Enabled flag, stored as
	/// XML.
	/// </summary>
	class PageSize : XmlDataObject
	{
		public string Format { get; set; }

		public bool Enabled { get; set; }

		public PageSize()
		{
			Format = "Custom";
			Enabled = false;
		}

		public float Width { get; set; }

		public float Height { get; set; }

		public bool Landscape { get; set; }

		public override void ReadFromXml(XmlElement el)
		{
			ElementRW er = new ElementRW(el);
			Format = er.GetString("format");
			// Width and height are read as integers but written back as floats.
			Width = er.GetInt32("width");
			Height = er.GetInt32("height");
			string s = er.GetString("orientation", "portrait");
			// Only the exact lowercase value "landscape" sets Landscape; any other value,
			// including a different letter case, means portrait.
			if (s == "landscape")
			{
				Landscape = true;
			}
			else
			{
				Landscape = false;
			}
			Enabled = er.GetBool("enabled");
		}

		public override void WriteToXml(XmlWriter writer, bool writeElement)
		{
			using (ElementRW ew = new ElementRW(writer, (writeElement ? "pagesize" : "")))
			{
				ew.WriteString("format", Format);
				ew.WriteFloat("width", Width);
				ew.WriteFloat("height", Height);
				ew.WriteString("orientation", Landscape ? "landscape" : "portrait");
				ew.WriteBool("enabled", Enabled);
			}
		}

		/// <summary>
		/// True only when Format is non-empty and equals "custom" in any letter case.
		/// </summary>
		public bool IsCustom
		{
			get
			{
				return !string.IsNullOrEmpty(Format) && (this.Format.ToLower() == "custom");

			}
		}
	}

	/// <summary>
	/// Layout and output options (resize, alignment, offsets, duplex, copies, scale, rotation,
	/// thumbnail size), each with a default used when its element is missing.
	/// </summary>
	class OtherSettings : XmlDataObject
	{
		public string ResizeOptions { get; set; }

		public string HorzAlign { get; set; }

		public string VertAlign { get; set; }

		public float HorzOffset { get; set; }

		public float VertOffset { get; set; }

		public bool Duplex { get; set; }
		public bool Collate { get; set; }

		public int Copies { get; set; }

		public bool ReverseOrder { get; set; }

		public float ScaleFactor { get; set; }

		public bool Borderless { get; set; }

		public string Rotation { get; set; }

		public float ThumbWidth { get; set; }

		public float ThumbHeight { get; set; }

		public OtherSettings()
		{
			Borderless = true;
			ResizeOptions = "scale";
			HorzAlign = "left";
			VertAlign = "top";
			VertOffset = HorzOffset = 0;
			Duplex = false;
			Copies = 1;
			ReverseOrder = false;
			Collate = false;
			ScaleFactor = 100;
			Rotation = "none";
			ThumbHeight = ThumbWidth = 100; // default 100 is no scaling (x1 scaling) pt preview
		}

		public override void ReadFromXml(XmlElement el)
		{
			ElementRW er = new ElementRW(el);
			ResizeOptions = er.GetString("resizeoptions", "scale");
			HorzAlign = er.GetString("horzalign", "left");
			VertAlign = er.GetString("vertalign", "top");
			HorzOffset = er.GetFloat("horzoffset", 0);
			VertOffset = er.GetFloat("vertoffset", 0);
			Duplex = er.GetBool("duplex", false);
			Collate = er.GetBool("collate", false);
			Copies = er.GetInt32("copies", 1);
			ReverseOrder = er.GetBool("reverseorder", false);
			ScaleFactor = er.GetFloat("scalefactor", 100f);
			// A scale factor of zero or below is replaced with 100, the same as the default.
			if (ScaleFactor <= 0)
			{
				ScaleFactor = 100;
			}
			Borderless = er.GetBool("borderless", true);
			Rotation = er.GetString("rotation", "none");
			ThumbHeight = er.GetFloat("thumbheight", 100);
			ThumbWidth = er.GetFloat("thumbwidth", 100);
		}

		public override void WriteToXml(XmlWriter writer, bool writeElement)
		{
			using (ElementRW ew = new ElementRW(writer, (writeElement ? "settings" : "")))
			{
				ew.WriteString("resizeoptions", ResizeOptions);
				ew.WriteString("horzalign", HorzAlign);
				ew.WriteString("vertalign", VertAlign);
				ew.WriteFloat("horzoffset", HorzOffset);
				ew.WriteFloat("vertoffset", VertOffset);
				ew.WriteBool("duplex", Duplex);
				ew.WriteBool("collate", this.Collate);
				ew.WriteBool("reverseorder", ReverseOrder);
				ew.WriteFloat("scalefactor", ScaleFactor);
				ew.WriteInt32("copies", Copies);
				ew.WriteBool("borderless", Borderless);
				ew.WriteString("rotation", Rotation);
				ew.WriteFloat("thumbwidth", ThumbWidth);
				ew.WriteFloat("thumbheight", ThumbHeight);
			}
		}
	}
	/// <summary>
	/// Resolution as a predefined name plus separate horizontal and vertical DPI values, with 0
	/// meaning none set.
	/// </summary>
	class Resolution : XmlDataObject
	{
		public string Predefined { get; set; }

		public float DpiX { get; set; }

		public float DpiY { get; set; }

		public bool Enabled { get; set; }

		public Resolution()
		{
			Enabled = false;
			Predefined = "";
			DpiY = DpiX = 0f;
		}

		public override void ReadFromXml(XmlElement el)
		{
			ElementRW er = new ElementRW(el);
			Predefined = er.GetString("predefined");
			DpiX = er.GetFloat("dpix", 0f);
			DpiY = er.GetFloat("dpiy", 0f);
			Enabled = er.GetBool("enabled", false);
		}

		public override void WriteToXml(XmlWriter writer, bool writeElement)
		{
			using (ElementRW ew = new ElementRW(writer, (writeElement ? "resolution" : "")))
			{
				ew.WriteString("predefined", Predefined);
				ew.WriteFloat("dpix", DpiX);
				ew.WriteFloat("dpiy", DpiY);
				ew.WriteBool("enabled", Enabled);
			}
		}
	}

	/// <summary>
	/// Four page margins plus an Enabled flag. ReadFromXml gives these elements no fallback values.
	/// </summary>
	class Margins : XmlDataObject
	{
		public float Left { get; set; }

		public float Right { get; set; }

		public float Top { get; set; }

		public float Bottom { get; set; }

		public bool Enabled { get; set; }

		public Margins()
		{
			Enabled = false;
			Top = Left = Right = Bottom = 0;
		}

		public override void ReadFromXml(XmlElement el)
		{
			ElementRW er = new ElementRW(el);
			Left = er.GetFloat("left");
			Top = er.GetFloat("top");
			Right = er.GetFloat("right");
			Bottom = er.GetFloat("bottom");
			Enabled = er.GetBool("enabled");
		}

		public override void WriteToXml(XmlWriter writer, bool writeElement)
		{
			using (ElementRW ew = new ElementRW(writer, (writeElement ? "margins" : "")))
			{
				ew.WriteFloat("left", Left);
				ew.WriteFloat("top", Top);
				ew.WriteFloat("right", Right);
				ew.WriteFloat("bottom", Bottom);
				ew.WriteBool("enabled", Enabled);
			}
		}
	}
}
