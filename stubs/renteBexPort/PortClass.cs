// Stand-in for the coclasses of the renteBexPort printer-port driver (a COM server that a virtual
// printer loads). There is no printer driver here: the port only keeps the settings written to its
// pages, per printer, for the life of the process. Printed files reach the client through
// renteBexHandler.exe and its ipaperhandler.dat file, which is the program's own path.
namespace Interop.renteBexPort {

	using System.Collections.Generic;
	using System.Reflection;

	public enum savingMode { savingAsk, savingFolder }

	public enum savingIfFileExists { doNotSave, overwrite, createUniqueFileName }

	public enum actionTypes { actionNone, actionOpen, actionLaunch }

	public enum pdfAutoRotate { rotatePageToPdfSettings, rotatePageAsRequired }

	public enum layoutOrientation { portrait, landscape }

	/// <summary>
	/// A settings page of one printer: ReadSettings loads what WriteSettings last stored for it.
	/// </summary>
	public abstract class PortPage {
		static readonly Dictionary<string, PortPage> saved = new Dictionary<string, PortPage>();
		readonly string key;

		protected PortPage(string printerName) {
			key = GetType().Name + "|" + printerName;
		}

		public void ReadSettings() {
			lock (saved) {
				PortPage page;
				if (saved.TryGetValue(key, out page))
					foreach (FieldInfo field in GetType().GetFields(BindingFlags.Public | BindingFlags.Instance))
						field.SetValue(this, field.GetValue(page));
			}
		}

		public void WriteSettings() {
			lock (saved) saved[key] = (PortPage)MemberwiseClone();
		}
	}

	public class ActionPage : PortPage {
		public bool actionEnabled;
		public bool fireEvents;
		public bool wait;
		public actionTypes actionType;
		public string processPath = "";
		public string commandLine = "";
		public ActionPage(string printerName) : base(printerName) { }
	}

	public class DestinationPage : PortPage {
		public savingMode savingMode;
		public string fileType = "pdf";
		public savingIfFileExists fileExists;
		public string destinationFolder = "";
		public string fileName = "";
		public DestinationPage(string printerName) : base(printerName) { }
	}

	public class PdfPage : PortPage {
		public pdfAutoRotate autoRotate;
		public PdfPage(string printerName) : base(printerName) { }
	}

	public class LayoutPage : PortPage {
		public int useApplicationPaperSettings = 1;
		public string paperSizeName = "";
		public layoutOrientation paperOrientation;
		public List<string> paperSizes = new List<string>();

		public LayoutPage(string printerName) : base(printerName) { }

		public short GetPaperSizeIndex(string sizeName) {
			return (short)paperSizes.IndexOf(sizeName);
		}

		public bool DeletePaperSize(short index) {
			if (index < 0 || index >= paperSizes.Count)
				return false;
			paperSizes.RemoveAt(index);
			return true;
		}

		public bool AppendPaperSize(string sizeName, double paperWidth, double paperHeight, string sizeUnit) {
			paperSizes = new List<string>(paperSizes) { sizeName };
			return true;
		}
	}

	public class PortClass {
		public void EnableEvents(string printerName, bool enable) { }

		public void SetNoUIEx(string printerName, int mode, string text, string product, string url, int a, int b, int c, int d) { }

		public ActionPage GetActionPage(string printerName) { return new ActionPage(printerName); }

		public DestinationPage GetDestinationPage(string printerName) { return new DestinationPage(printerName); }

		public LayoutPage GetLayoutPage(string printerName) { return new LayoutPage(printerName); }

		public PdfPage GetPdfPage(string printerName) { return new PdfPage(printerName); }

		/// <summary>No document is printed through a driver here, so there is no last file.</summary>
		public string GetFilePath(object reserved) { return ""; }

		public int GetNumCopies() { return 1; }
	}
}
