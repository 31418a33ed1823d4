using System;
using System.Windows.Forms;
using Microsoft.Win32;

namespace eDocPluginPdfSign
{
    static class Program
    {
        internal static ConfigParams configParams;

        /// <summary>
        /// eDocPluginPdfSign.exe PRINTER [/short]: edits the signing settings of the printer, all
        /// of them, or with /short only its profile.
        /// </summary>
        [STAThread]
        static void Main(string[] args)
        {
            MyUtils.argPrinter = args.Length > 0 ? args[0] : "";
            configParams = new ConfigParams(MyUtils.argPrinter);
            Application.EnableVisualStyles();
            if (Array.IndexOf(args, "/short") < 0)
                Application.Run(new FConfig(new ForeWnd(), configParams, true));
            else
                Application.Run(new FConfigShort(new ForeWnd(), configParams, false));
        }
    }

    static class MyUtils
    {
        /// <summary>
        /// The printer named on the command line.
        /// </summary>
        internal static string argPrinter = "";
    }

    /// <summary>
    /// The plug-in settings of one printer, kept in the printer's key where PdfSignPrinterProfile
    /// keeps its profile and profiles folder.
    /// </summary>
    public class ConfigParams
    {
        private const string regPath = @"SOFTWARE\Northwind Labs\PDFSignPrinterProfile\";
        private readonly string printer;

        public bool bAllowSelectProfile = false;
        public string currentProfile = "";
        public string profilesFolder = "";

        public ConfigParams(string printer)
        {
            this.printer = printer;
            using (RegistryKey key = Registry.CurrentUser.OpenSubKey(regPath + printer))
            {
                if (key != null)
                {
                    bAllowSelectProfile = key.GetValue("AllowSelectProfile", "no").ToString() == "yes";
                    currentProfile = key.GetValue("Profile", "").ToString();
                    profilesFolder = key.GetValue("Folder", "").ToString();
                }
            }
        }

        public void SaveReg()
        {
            using (RegistryKey key = Registry.CurrentUser.CreateSubKey(regPath + printer))
            {
                key.SetValue("AllowSelectProfile", bAllowSelectProfile ? "yes" : "no");
                key.SetValue("Profile", currentProfile ?? "");
                key.SetValue("Folder", profilesFolder ?? "");
            }
        }
    }
}
