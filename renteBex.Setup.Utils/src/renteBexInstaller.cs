/*
 * Installer class that installer tools discover through RunInstaller and extend with hooks before
 * install, after install and after uninstall. The installation parameter "service" picks the path.
 * On the server path, a previously installed "renteBexServer" service is deleted before files are
 * installed. On the client path, a local printer is added after install, and an uninstaller
 * executable under the common program files folder is started after uninstall. Every hook swallows
 * all exceptions, so a failed step never aborts the surrounding install or uninstall.
 */
using System;
using System.Configuration;
using System.Configuration.Install;
using System.Runtime.InteropServices;
using System.Diagnostics;
using System.ComponentModel;
using System.IO;

namespace renteBex.Setup.Utils
{
    [RunInstaller(true)]
    public class renteBexInstaller : System.Configuration.Install.Installer
    {
        private System.ComponentModel.IContainer components;

        #region Add printer

        #region win32 api-function import
        /// <summary>
        /// Returns a printer handle, or null on failure; level 2 tells the API that the structure
        /// passed is a PRINTER_INFO_2.
        /// </summary>
        [DllImport("winspool.drv", EntryPoint = "AddPrinter")]
        private static extern IntPtr AddPrinter(
            IntPtr server,
            UInt32 level,
            ref _PRINTER_INFO_2 pi
        );
        [DllImport("kernel32.dll", EntryPoint = "GetLastError")]
        static extern int GetLastError();
        #endregion

        #region Internal structures
        /// <summary>
        /// Marshaled by reference to the Win32 API, so the field order must match the native
        /// PRINTER_INFO_2 layout exactly; reordering or removing a field would shift every later
        /// member.
        /// </summary>
        struct
        _PRINTER_INFO_2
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
        }
        #endregion
        #endregion

        /// <summary>
        /// The handlers are attached once here, and the base Installer raises them around its own
        /// Install and Uninstall work.
        /// </summary>
        public renteBexInstaller()
        {
            InitializeComponent();
            this.AfterUninstall += new InstallEventHandler(renteBexInstaller_AfterUninstall);
            this.AfterInstall += new InstallEventHandler(renteBexInstaller_AfterInstall);
            this.BeforeInstall += new InstallEventHandler(renteBexInstaller_BeforeInstall);
        }

        private void renteBexInstaller_BeforeInstall(object sender, InstallEventArgs e)
        {
            try
            {
                // remove the previously installed server service
                if (Context.IsParameterTrue("service"))
                {
                    renteBex.Setup.Utils.SCM serviceControl = new renteBex.Setup.Utils.SCM();

                    // The fresh SCM has no open handle, so DeleteService opens the manager and
                    // closes it again itself; the result is ignored, so a missing service does not
                    // stop installation.
                    serviceControl.DeleteService("renteBexServer");

                }
            }
            catch
            { }
        }

        void renteBexInstaller_AfterInstall(object sender, System.Configuration.Install.InstallEventArgs e)
        {
            try
            {

                // do client things
                if (!Context.IsParameterTrue("service"))
                {
                    // "bau" only changes the printer's name; both variants share the port, driver
                    // and processor set in AddPrinter.
                    if (Context.IsParameterTrue("bau"))
                    {
                        AddPrinter("Briefpapier mit Rand");
                    }
                    else
                    {
                        AddPrinter("renteBex PDF use margins");
                    }
                }
            }
            catch
            { }

        }

        /// <summary>
        /// Skipped when "service" is true, so only client uninstalls launch the driver uninstaller
        /// with silent arguments; the process is not waited on.
        /// </summary>
        void renteBexInstaller_AfterUninstall(object sender, System.Configuration.Install.InstallEventArgs e)
        {
            try
            {

                // do client things
                if (!Context.IsParameterTrue("service"))
                {
                    // start silent uninstaller
                    Process.Start(Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.CommonProgramFiles), "GalviVel\\renteBexPDF\\Uninstalldriver.exe"), "/silent /driver=\"renteBex PDF\"");
                }
            }
            catch
            { }
        }

        /// <summary>
        /// Resolves to the native AddPrinter through the differing parameter list; the printer is
        /// bound to a fixed port and driver, which must already exist for creation to succeed.
        /// </summary>
        private static void AddPrinter(String printerName)
        {
            try
            {
                #region Initialize PRINTER_INFO settings

                _PRINTER_INFO_2 pInfo = new _PRINTER_INFO_2();
                pInfo.pPortName = "renteBexPort";
                pInfo.pPrinterName = printerName;
                pInfo.pDriverName = "renteBex PDF";
                pInfo.pPrintProcessor = "WinPrint";
                pInfo.pDatatype = "RAW";

                #endregion

                // A zero server pointer targets the local machine; the returned handle is
                // discarded and a null result goes unreported.
                AddPrinter(
                    System.IntPtr.Zero,
                    2,
                    ref pInfo
                );

            }
            catch (Exception)
            {
            }
        }

        /// <summary>
        /// Standard designer disposal: the component container is released only on explicit
        /// disposal, then the base Installer cleans up.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }
        #region Komponenten-Designer-generierter Code

        /// <summary>
        /// Erforderliche Methode für die Designerunterstützung.
        /// Der Inhalt der Methode darf nicht mit dem Code-Editor geändert werden.
        /// </summary>
        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
        }

        #endregion
    }
}
