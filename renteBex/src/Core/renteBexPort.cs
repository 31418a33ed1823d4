/*
 * Drives a virtual PDF printer port through its COM interop for two printers, a plain one and a
 * margins one, whose names come from the registry with built-in defaults. Init starts a background
 * STA thread that polls a per-user handoff file, then creates the port objects and adds the plain
 * printer when it is missing. The configuration methods read, change, write and release the port's
 * settings pages by printer name; they do nothing or return early while no port exists. Captured
 * files reach subscribers through EndDocPort with a path and a copy count of at least one.
 */
using System;
using System.Collections.Generic;
using Interop.renteBexPort;
using NETCommon.UI.Utils;
using System.Threading;
using NETCommon.Shell;
using System.IO;
using Microsoft.Win32;

namespace renteBex.Core
{
    public class renteBexPort
    {
        /// <summary>
        /// Stays null until Init succeeds, and IsPortExists tests it. Every settings page, for both
        /// printer names, is fetched through this object.
        /// </summary>
        private PortClass port = null;
        private PortClass portUseMargins = null;
      
        public event EventHandler<renteBexPortEventArgs> EndDocPort = null;
        private string paperName = "";

        private Thread thHandler = null;
      
        [System.Runtime.InteropServices.DllImport("winspool.drv")]
        static extern IntPtr AddPrinter(IntPtr server, UInt32 level, ref _PRINTER_INFO_2 pi);

        [System.Runtime.InteropServices.DllImport("kernel32.dll")]
        static extern int GetLastError();

        /// <summary>
        /// Field order and types follow the Win32 PRINTER_INFO_2 layout that AddPrinter reads at
        /// level 2, so the fields must not be reordered. The import has no CharSet, so the strings
        /// marshal as ANSI.
        /// </summary>
        private struct _PRINTER_INFO_2
        {
            public string pServerName;
            public string pPrinterName;
            public string pShareName;
            public string pPortName;
            public string pDriverName;
            public string pComment;
            public string pLocation;
            public IntPtr pDevMode;
            public string pSepFile;
            public string pPrintProcessor;
            public string pDatatype;
            public string pParameters;
            public IntPtr pSecurityDescriptor;
            public UInt32 Attributes;
            public UInt32 Priority;
            public UInt32 DefaultPriority;
            public UInt32 StartTime;
            public UInt32 UntilTime;
            public UInt32 Status;
            public UInt32 cJobs;
            public UInt32 AveragePPM;
        };

        public renteBexPort(Application application)
        {
            port = null;

            PrinterName = "renteBex PDF";
            PrinterNameUseMargins = "renteBex PDF use margins";
            this.paperName = "renteBexNET";
            Application = application;

            // The registry values replace the defaults set above. A missing, empty or unreadable
            // value keeps the default.
            PrinterName = GetPrinterName("PrinterName", "renteBex PDF");
            PrinterNameUseMargins = GetPrinterName("PrinterNameMargins", "renteBex PDF use margins");
        }

        /// <summary>
        /// Registry.GetValue returns null when the key is missing and def when only the value is
        /// missing. Null, an empty string and any exception all end in def.
        /// </summary>
        static string GetPrinterName(string value, string def)
        {
            try
            {
                string res = Registry.GetValue(@"HKEY_LOCAL_MACHINE\SOFTWARE\GalviVel\renteBex.NET Client",
                    value, def) as string;

                if (string.IsNullOrEmpty(res))
                    return def;
                else
                    return res;
            }
            catch
            {
                return def;
            }
        }

        public Application Application { get; private set; }

        public string PaperName
        {
            get { return this.paperName; }
        }

        public string PrinterName { get; private set; }
        public string PrinterNameUseMargins { get; private set; }

        private Semaphore sema = new Semaphore(1, 1);

        public class X
        {
            public string file;
            public int nrCopies;                
        }

        private Queue<X> queue = new Queue<X>();

        public bool IsPortExists()
        {
            return port != null;
        }

        public bool Init()
        {
            try
            {

                // The polling thread starts before the port objects exist and does not use them,
                // so it keeps running even when port creation fails. As a background thread it
                // does not keep the process alive.
                thHandler = new Thread(new ThreadStart(this.renteBexHandler));
                thHandler.SetApartmentState(ApartmentState.STA);
                thHandler.IsBackground = true;
                thHandler.Start();

                Log.Information("Before port(1)");
                port = new PortClass();
                portUseMargins = new PortClass();
                Log.Information("After port(2)");
                // Each port object is bound to its own printer with events off.
                port.EnableEvents(this.PrinterName, false);
                portUseMargins.EnableEvents(this.PrinterNameUseMargins, false);

                Log.Information("After + event");
                // A failed printer check is only logged, so Init still returns true.
                try
                {
                    CheckPrinters();
                }
                catch
                {
                    Log.Information("Error checkprinters");
                }

                return true;
            }
            catch
            {
                // Any earlier failure leaves port null, which makes the configuration methods skip
                // their work.
                Log.Information("Error creating port!");
                port = null;
                return false;
            }
            finally
            {
            }
        }

        /// <summary>
        /// Nothing is raised while capture is disabled. System.Type.Missing fills the optional COM
        /// argument, and a copy count below 1 becomes 1.
        /// </summary>
        void portUseMargins_OnEndDocPort()
        {
            if (!renteBex.Core.Application.CaptureEnabled)
                return;
            string path = portUseMargins.GetFilePath(System.Type.Missing);
            int copies = portUseMargins.GetNumCopies();
            if (copies < 1)
                copies = 1;
            FireEndDocPort(path, copies);
        }

        /// <summary>
        /// Configures both printers, then writes the quoted strings to the registry separated by
        /// semicolons; two entries A and B give "A";"B" with no trailing semicolon.
        /// ConfigurePort(string) does not catch, so a failure for the plain printer skips the
        /// margins printer and the registry write. All exceptions end here silently.
        /// </summary>
        public void ConfigurePort()
        {
            try
            {   
                // change port configuration
                ConfigurePort(PrinterName);
                ConfigurePort(PrinterNameUseMargins);

                string[] exts = new string[] { "Microsoft Word -", "Microsoft Excel -", "Microsoft PowerPoint -", "Microsoft Publisher -", "Microsoft Office Outlook -" };

                string strExts = "";
                foreach (string ext in exts)
                {
                    strExts += "\"" + ext + "\";";
                }
                strExts = strExts.TrimEnd(new char[] { ';' });                
                Registry.SetValue(@"HKEY_CURRENT_USER\Software\GalviVel\eDocPrintPro", "Strings", strExts);
            }
            catch
            {
                ;
            }
        }

        private void SetDestType(string printerName, string destType)
        {
            try
            {
                // The key path embeds the printer name, and the type is stored lowercased, so
                // "PDF" is written as "pdf".
                Registry.SetValue(string.Format(@"HKEY_CURRENT_USER\Software\GalviVel\eDocPrintPro\{0}\Destination", printerName), "DestFileType", destType.ToLower());
            }
            catch
            {
                ;
            }
        }

        public bool EventMode { get; set; }
        /// <summary>
        /// EventMode is set even when a printer fails, because the per-printer overload swallows
        /// its own exceptions.
        /// </summary>
        public void ConfigurePortMonitoring(bool events)
        {
            try
            {
                // change port configuration
                ConfigurePortMonitoring(PrinterName, events);
                ConfigurePortMonitoring(PrinterNameUseMargins, events);
                EventMode = events;
            }
            catch
            {
                ;
            }
        }


        /// <summary>
        /// Polls every 500 ms, without end, for the handoff file under common application data,
        /// then renteBex.NET, then the user name. The file's first line is a document path and an
        /// optional second line is a copy count. The file is deleted before the event is raised.
        /// </summary>
        private void renteBexHandler()
        {
            while (true)
            {
                try
                {
                    string tempP = Environment.GetFolderPath(Environment.SpecialFolder.CommonApplicationData);
                    tempP = System.IO.Path.Combine(tempP, "renteBex.NET");
                    tempP = System.IO.Path.Combine(tempP, Environment.UserName);
                    FileName.SafeCreateFolder(tempP);
                    string file = System.IO.Path.Combine(tempP, "ipaperhandler.dat");
                    if (System.IO.File.Exists(file))
                    {
                        string[] lines = System.IO.File.ReadAllLines(file);
                        // Up to 11 delete attempts (count 10 down to 0) are made 100 ms apart, so
                        // a locked file is retried instead of failing the poll.
                        int count = 10;
                        while (count-- >= 0)
                        {
                            try
                            {
                                System.IO.File.Delete(file);
                                break;
                            }
                            catch
                            {
                                try
                                {
                                    Thread.Sleep(100);
                                }
                                catch
                                { ;}
                            }
                        }
                        // When the named document does not exist, an ipaperhandler.rd file
                        // containing "ready" is written next to the handoff file and no event is
                        // raised. An empty file makes lines[0] throw, and the outer catch absorbs
                        // that.
                        if (!System.IO.File.Exists(lines[0]))
                            System.IO.File.WriteAllText(System.IO.Path.ChangeExtension(file, "rd"), "ready");
                        if (lines.Length == 1)
                        {
                            if (System.IO.File.Exists(lines[0]))
                            {
                                FireEndDocPort(lines[0], 0);
                            }
                        }
                        else if (lines.Length == 2)
                        {
                            if (System.IO.File.Exists(lines[0]))
                            {
                                // An unparsable count becomes 0, which FireEndDocPort raises as 1.
                                // A file with more than two lines raises nothing.
                                var copies = 0;
                                try
                                {
                                    copies = int.Parse(lines[1]);
                                }
                                catch
                                {
                                    copies = 0;
                                }

                                // EndDocPort handlers run on this polling thread.
                                FireEndDocPort(lines[0], copies);
                            }
                        }
                    }
                }
                catch
                { ;}
                try
                {
                    Thread.Sleep(500);
                }
                catch
                { ;}
            }
        }

        /// <summary>
        /// Holds the actionEnabled value of the last printer handled by ConfigurePortMonitoring. It
        /// is left unchanged when that call fails before the flag is read.
        /// </summary>
        public bool IsActionEnabled { get; private set; }

        /// <summary>
        /// When events is false, the port starts renteBexHandler.exe with the path and copy count,
        /// and that feeds the file polled by renteBexHandler. When events is true, both the launch
        /// and the COM events are turned off.
        /// </summary>
        public void ConfigurePortMonitoring(string printerName, bool events)
        {
            ActionPage action = null;
            try
            {
                // Settings are read first so that only the changed fields differ when they are
                // written back. The page is released in the finally whether or not the write
                // succeeded.
                action = port.GetActionPage(printerName);
                action.ReadSettings();
                if (events)
                {
                    action.actionEnabled = false;
                    action.fireEvents = false;
                }
                else
                {
                    action.actionEnabled = true;
                    action.fireEvents = false;
                    action.actionType = actionTypes.actionLaunch;
                    action.processPath = Path.Combine(Folders.GetCurrentProcessFolder(), "renteBexHandler.exe");
                    // %PATH% is quoted so that a path with spaces reaches the handler as one
                    // argument.
                    action.commandLine = "\"%PATH%\" %COPIES%";
                }
                IsActionEnabled = action.actionEnabled;
                action.WriteSettings();

            }
            catch
            {
                ;
            }
            finally
            {
                if (action != null)
                    ReleasePage(action);
            }
        }

        /// <summary>
        /// Set by ConfigurePort to the folder the printers save into; both printers get the same
        /// folder.
        /// </summary>
        public string CaptureFolder { get; private set; }
        /// <summary>
        /// Unlike the other settings methods, this one lets exceptions propagate after releasing
        /// the page. Every page here comes from port, even for the margins printer.
        /// </summary>
        private void ConfigurePort(string printerName)
        {
            if (!this.IsPortExists())
            {
                Log.Error("Port does not exists: {0}", printerName);
                return;
            }
            Log.Information("Configure port(action) {0}", printerName);
            ActionPage action = null;
            try
            {
                action = port.GetActionPage(printerName);
                action.ReadSettings();
                action.fireEvents = false;
                action.wait = true;
                action.WriteSettings();
            }
            finally
            {
                if (action != null)
                    ReleasePage(action);
            }

            Log.Information("Configure port(destination) {0}", printerName);
            DestinationPage destination = null;
            
            try
            {

                destination = port.GetDestinationPage(printerName);
                destination.ReadSettings();
                destination.savingMode = savingMode.savingFolder;
                destination.fileType = "pdf";
                destination.fileExists = savingIfFileExists.doNotSave;


                string appData2 = System.IO.Path.GetTempPath();
                // The capture folder is per user under the temp path, for example
                // %TEMP%\tmp_user1. If it cannot be created, the error is logged and the folder is
                // still configured.
                string appData = System.IO.Path.Combine(appData2,"tmp_" + Environment.UserName);
                Log.Information("Printer:{0}, Capture folder: {1}", printerName, appData);
                if (!FileName.SafeCreateFolder(appData))
                {
                    Log.Error("Failed to create the capture folder: {0}", appData);
                }

                destination.destinationFolder = appData;
                CaptureFolder = appData;
                // With a separator of '_' the pattern becomes %COUNTER%_%DOCNAME%_%COPIES%.
                destination.fileName = @"%COUNTER%" + Application.Current.Config.FileNameSepChar + @"%DOCNAME%" + Application.Current.Config.FileNameSepChar + @"%COPIES%";

                // This replaces the doNotSave set above before the write, so a name clash yields a
                // unique file name.
                destination.fileExists = savingIfFileExists.createUniqueFileName;

                destination.WriteSettings();
            }
            finally
            {
                if (destination != null)
                    ReleasePage(destination);
            }

            Log.Information("Configure port(setdesttype) {0}", printerName);
            
            SetDestType(printerName, "pdf");

            // Both printers get this no-UI setting on each call, so configuring the two printers
            // applies it twice.
            port.SetNoUIEx(PrinterName, 0, "", "renteBex.NET", "http://www.vendor.example", 100, 10, 100, 30);
            port.SetNoUIEx(PrinterNameUseMargins, 0, "", "renteBex.NET", "http://www.vendor.example", 100, 10, 100, 30);
        }

        /// <summary>
        /// The margins printer always gets an explicit size, equal to the page size minus the
        /// margins: 210 × 297 with 10 on each side becomes 190 × 277. Sizes are in millimetres, as
        /// AppendPaperSize is called with "mm".
        /// </summary>
        public void ChangePaperSize(double width, double height, double left, double top, double right, double bottom, bool useApplicationPaperSize)
        {
            ChangePaperSize(this.PrinterName, width, height, useApplicationPaperSize);
            ChangePaperSize(this.PrinterNameUseMargins, width - (left + right), height - (top + bottom), false);
        }

        /// <summary>
        /// Does nothing without a port and ignores any COM error.
        /// </summary>
        private void ChangeWaitMode(string printerName, bool wait)
        {
            if (!this.IsPortExists())
                return;

            try
            {
                ActionPage action = port.GetActionPage(printerName);
                try
                {
                    action.ReadSettings();
                    action.wait = wait;
                    action.WriteSettings();

                }
                finally
                {
                    ReleasePage(action);
                }
            }
            catch
            {
            }
        }

        public void ChangeWaitMode(bool wait)
        {
            this.ChangeWaitMode(PrinterName, wait);
            this.ChangeWaitMode(PrinterNameUseMargins, wait);
        }

        /// <summary>
        /// Reports the plain printer's actionEnabled flag, and false on any error, including a
        /// missing port.
        /// </summary>
        public bool GetWaitMode()
        {
            try
            {
                ActionPage action = port.GetActionPage(PrinterName);
                try
                {
                    action.ReadSettings();
                    return action.actionEnabled;
                }
                finally
                {
                    ReleasePage(action);
                }
            }
            catch
            {
                return false;
            }
        }

        /// <summary>
        /// Sizes are rounded to whole millimetres, so 209.6 becomes 210. With a fixed size, a zero
        /// or negative side switches the printer back to application paper settings.
        /// </summary>
        private void ChangePaperSize(string printerName, double width, double height, bool useApplicationPaperSize)
        {
            if (!this.IsPortExists())
            {
                Log.Error("Failed to change paper size: {0}", printerName);
                return;
            }
            try
            {
                width = Math.Round(width, 0);
                height = Math.Round(height, 0);
            }
            catch
            {
                ;
            }

            LayoutPage layout = null;
            try
            {
                layout = port.GetLayoutPage(printerName);
                layout.ReadSettings();
                if (useApplicationPaperSize)
                {
                    layout.useApplicationPaperSettings = 1;
                    // Auto-rotation is set only for the plain printer: rotate as required with
                    // application paper, and rotate to the PDF settings with a fixed size.
                    if (printerName.ToLower() == PrinterName.ToLower())
                    {
                        PdfPage pdf = port.GetPdfPage(printerName);
                        try
                        {
                            pdf.ReadSettings();
                            pdf.autoRotate = pdfAutoRotate.rotatePageAsRequired;
                            pdf.WriteSettings();
                        }
                        finally
                        {
                            ReleasePage(pdf);
                        }
                    }
                }
                else
                {
                    if (printerName.ToLower() == PrinterName.ToLower())
                    {
                        PdfPage pdf = port.GetPdfPage(printerName);
                        try
                        {
                            pdf.ReadSettings();
                            pdf.autoRotate = Interop.renteBexPort.pdfAutoRotate.rotatePageToPdfSettings;
                            pdf.WriteSettings();
                        }
                        finally
                        {
                            ReleasePage(pdf);
                        }
                    }

                    // The previous custom paper of the same name is removed before the new one is
                    // appended, so repeated calls do not pile up entries.
                    short index = layout.GetPaperSizeIndex(this.PaperName);
                    if (index >= 0)
                    {
                        layout.DeletePaperSize(index);
                    }

                    if (width > 0 && height > 0)
                    {
                        layout.AppendPaperSize(this.PaperName, width, height, "mm");
                        layout.useApplicationPaperSettings = 0;
                        layout.paperSizeName = this.PaperName;
                        // Equal sides count as portrait, while 297 × 210 gives landscape.
                        if (width > height)
                            layout.paperOrientation = layoutOrientation.landscape;
                        else
                            layout.paperOrientation = layoutOrientation.portrait;
                    }
                    else
                    {
                        layout.useApplicationPaperSettings = 1;
                    }
                }
                layout.WriteSettings();
            }
            finally
            {
				if (layout != null)
					ReleasePage(layout);
            }
        }

        public void UseApplicationPaperSize()
        {
            this.ChangePaperSize(this.PrinterName, 0, 0, true);
            this.ChangePaperSize(this.PrinterNameUseMargins, 0, 0, true);
        }

        protected virtual void OnEndDocPort(renteBexPortEventArgs e)
        {
            try
            {
                // Copying the delegate first keeps a handler removed between the null test and the
                // call from causing a failure. Handler exceptions are swallowed so that the
                // polling thread and the COM callback keep running.
                EventHandler<renteBexPortEventArgs> handler = this.EndDocPort;
                if (handler != null)
                {

                    handler(this, e);
                }
            }
            catch
            {
            }
        }

        /// <summary>
        /// Copy counts below 1 are raised as 1, so the 0 from a handoff file without a count
        /// becomes 1.
        /// </summary>
        private void FireEndDocPort(string filePath, int copies)
        {
            OnEndDocPort(new renteBexPortEventArgs() { FilePath = filePath, NumCopies = (copies < 1) ? 1 : copies});
        }

        public void ExternalFire()
        {
            X x = Dequ();
            if (x != null)
                OnEndDocPort(new renteBexPortEventArgs() { FilePath = x.file, NumCopies = x.nrCopies});
        }
        
        /// <summary>
        /// Raises the event directly with one copy.
        /// </summary>
        public void ExternalFire2(string filePath)
        {
            FireEndDocPort(filePath, 1);
        }

        public X Dequ()
        {
            try
            {
                return null;
            }
            catch
            {
                return null;
            }
        }

        /// <summary>
        /// The printer is created locally on "renteBexPort" with the "renteBex PDF" driver at
        /// PRINTER_INFO_2 level.
        /// </summary>
        private static void AddPrinter(string printerName)
        {
            try
            {
                // Fields not set here stay null or zero, and level 2 in the call tells the spooler
                // which structure it receives.
                _PRINTER_INFO_2 pi2 = new _PRINTER_INFO_2();

                pi2.pPortName = "renteBexPort";
                pi2.pPrinterName = printerName;
                pi2.pDriverName = "renteBex PDF";
                pi2.pPrintProcessor = "WinPrint";
                pi2.pDatatype = "RAW";

                IntPtr hPrinter = AddPrinter(IntPtr.Zero, 2, ref pi2);
            }
            catch(Exception x)
            {
                // Logged like the other failures of Init: without a print spooler (winspool.drv)
                // the start goes on without the printer.
                Log.Error("AddPrinter: {0}", x.Message);
            }
        }

        private bool IsPrinterInstalled(string printerName)
        {
            try
            {
                // Names are compared case-insensitively. Any failure while enumerating reports the
                // printer as missing, which makes CheckPrinters try to add it.
                foreach (String strPrinter in System.Drawing.Printing.PrinterSettings.InstalledPrinters)
                {
                    if (strPrinter.ToLower() == printerName.ToLower())
                        return true;
                }
            }
            catch
            {
            }

            return false;
        }
        /// <summary>
        /// Checks that the renteBex printer is installed, adds it if it is not
        /// </summary>
        private void CheckPrinters()
        {
            // Only the plain printer is checked and added, and a failure is passed to
            // AppMessageBox.DisplayError.
            try
            {
                if (!IsPrinterInstalled(PrinterName))
                {
                    AddPrinter(PrinterName);
                }
            }
            catch(Exception x)
            {
                AppMessageBox.DisplayError("CheckPrinters", x);
            }
        }

        private void port_OnEndDocPort()
        {
        }

        /// <summary>
        /// The port's pages are COM objects of the driver; a page that is none (the driver's
        /// stand-in here) holds nothing to release.
        /// </summary>
        private static void ReleasePage(object page)
        {
            // FinalReleaseComObject drops every runtime reference to the page at once, so a page
            // must not be touched after this call; each method fetches a fresh page instead.
            if (System.Runtime.InteropServices.Marshal.IsComObject(page))
                System.Runtime.InteropServices.Marshal.FinalReleaseComObject(page);
        }
    }

    public class renteBexPortEventArgs : EventArgs
    {
        public string FilePath { get; set; }
        public int NumCopies { get; set; }
        /// <summary>
        /// The defaults are an empty path and one copy.
        /// </summary>
        public renteBexPortEventArgs()
        {
            FilePath = "";
            NumCopies = 1;
        }
    }
   
}
