/*
 * Declares a COM contract with a fixed GUID and dispatch IDs for listing printers, listing a
 * folder's profiles, and storing each printer's profiles folder and chosen profile.
 */
using System;
using System.Runtime.InteropServices;

namespace PdfSignPrinterProfile
{
    [Guid("A97F6970-7D74-428B-B535-E327546B5E5B")]
    public interface IPrinterProfile
    {
        /// <summary>
        /// Late-bound callers invoke members by these dispatch numbers, so renumbering them breaks
        /// those callers.
        /// </summary>
        [DispId(1)]
        int GetPrinterCount();

        [DispId(2)]
        string GetPrinterName(int index);

        [DispId(3)]
        int GetProfileCount(string printerName, string profilesFolder);

        [DispId(4)]
        string GetProfileName(string printerName, string profilesFolder, int index);

        [DispId(5)]
        string GetProfilesFolder(string printerName);

        [DispId(6)]
        void SetProfilesFolder(string printerName, string profileFolder);

        [DispId(7)]
        string GetPrinterProfile(string printerName);

        [DispId(8)]
        void SetPrinterProfile(string printerName, string profileName);
    }
}
