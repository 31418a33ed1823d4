/*
 * Exposes the application's stationeries, client actions and configuration through a WCF service
 * contract. One service instance handles calls concurrently. Several operations only set static
 * flags (ImportSettingsPath, DoProcessQueue, UpdateUI, DoShowDropZone, IsExiting) for other code
 * to read and act on; the rest read or change Application.Current directly. Lookups go by name
 * through FindByName, and an unknown name yields false, an empty string, -1, 0 or null, depending
 * on the return type. Many operations catch every exception and report failure through the return
 * value instead of faulting the call.
 */
namespace renteBex.Core
{
    using System;
    using System.Collections.Generic;
    using System.IO;
    using System.Linq;
    using System.ServiceModel;

    using NETCommon.Shell;
    using renteBex.Actions.Stationery;
    using renteBex.Actions;

    [ServiceBehavior(InstanceContextMode = InstanceContextMode.Single, ConcurrencyMode = ConcurrencyMode.Multiple)]
    public class renteBexWebService : IiPaperWebService
    {
        /// <summary>
        /// Set by ImportSettings and read elsewhere; this class never imports the file itself.
        /// </summary>
        public static string ImportSettingsPath { get; private set; }

        /// <summary>
        /// Holds the name recorded by SelectStationery; the selection is applied by code that reads
        /// this together with UpdateUI.
        /// </summary>
        public static string SelectedStationeryName { get; set; }

        /// <summary>
        /// Raised by ProcessQueue; nothing in this class clears it.
        /// </summary>
        public static bool DoProcessQueue { get; set; }

        /// <summary>
        /// Raised by SelectStationery, EnableAskOptions and EnableQueue so the UI can refresh. The
        /// auto-selection and detection setters do not raise it.
        /// </summary>
        public static bool UpdateUI { get; set; }

        /// <summary>
        /// Written outside this class; IsDropZoneDisplayed only reports it.
        /// </summary>
        public static bool DropZoneDisplayed { get; set; }

        /// <summary>
        /// Once ExitApp sets this, nothing in this class resets it.
        /// </summary>
        public static bool IsExiting { get; private set; }

        /// <summary>
        /// Null means no pending request. ShowDropZone stores true or false for another part of the
        /// program to act on.
        /// </summary>
        public static bool? DoShowDropZone { get; set; }

        #region IiPaperWebService Members

        /// <summary>
        /// Only records the path and returns true; the file is neither checked nor read here.
        /// </summary>
        public bool ImportSettings(string settingsFilePath)
        {
            ImportSettingsPath = settingsFilePath;
            return true;
        }

        /// <summary>
        /// Saves the server configuration to a temporary file in the format named by the target's
        /// extension, then copies it over the destination. For example, "out.xml" gives ext "xml"
        /// once the leading dot is trimmed.
        /// </summary>
        public bool ExportSettings(string settingsFilePath)
        {
            try
            {
                string tempSettingsPath = "";
                string extractCacheFolder = "";
                try
                {
                    string ext = System.IO.Path.GetExtension(settingsFilePath).TrimStart(new char[] { '.' });
                    if (!Application.Current.SaveServerConfig(out tempSettingsPath, ext, out extractCacheFolder))
                        return false;

                    return FileName.SafeCopyFile(tempSettingsPath, settingsFilePath, true);
                }
                finally
                {
                    // Deletes the temporary file whether the save or copy succeeded or not.
                    FileName.SafeDeleteFile(tempSettingsPath);
                }
            }
            catch
            {
                return false;
            }
        }

        public bool IsClient()
        {
            return Application.IsClient;
        }

        public void ExitApp()
        {
            // Only sets the flag; the shutdown is left to code that polls IsExiting.
            try
            {
                IsExiting = true;
            }
            catch
            {
            }
        }

        /// <summary>
        /// Returns form names in collection order; an empty collection gives an empty array.
        /// </summary>
        public string[] EnumStationeries()
        {
            List<string> names = new List<string>();
            foreach (Stationery stat in Application.Current.Stationeries)
                names.Add(stat.FormName);
            return names.ToArray();
        }

        /// <summary>
        /// Stores the caller's name only after checking that a stationery with that name exists.
        /// </summary>
        public bool SelectStationery(string name)
        {
            Stationery stat = Application.Current.Stationeries.FindByName(name);
            if (stat != null)
            {
                SelectedStationeryName = name;
                UpdateUI = true;
                return true;
            }
            return false;
        }

        public string GetSelectedStationery()
        {
            try
            {
                Stationery stat = Application.Current.SelectedStationery;
                return (stat != null) ? stat.FormName : "";
            }
            catch
            {
                return "";
            }
        }

        public string[] EnumActions()
        {
            List<string> names = new List<string>();
            foreach (IAction act in Application.Current.ClientActions)
                names.Add(act.Name);
            return names.ToArray();
        }

        /// <summary>
        /// An unknown action name reads as disabled.
        /// </summary>
        public bool IsActionEnabled(string name)
        {
            IAction act = Application.Current.ClientActions.FindByName(name);
            if (act == null)
                return false;
            return act.Enabled;
        }

        /// <summary>
        /// An unknown action name is ignored without error.
        /// </summary>
        public void EnableAction(string name, bool enable)
        {
            IAction act = Application.Current.ClientActions.FindByName(name);
            if (act == null)
                return;

            act.Enabled = enable;
        }

        public bool IsAskOptionsEnabled()
        {
            return Application.Current.Config.AskOptions;
        }

        public void EnableAskOptions(bool enable)
        {
            Application.Current.Config.AskOptions = enable;
            UpdateUI = true;
        }

        public bool IsQueueEnabled()
        {
            return Application.Current.Config.EnableFileQueue;
        }

        public void EnableQueue(bool enable)
        {
            Application.Current.Config.EnableFileQueue = enable;
            UpdateUI = true;
        }

        /// <summary>
        /// Always returns true; the queue is processed later by whatever watches DoProcessQueue.
        /// </summary>
        public bool ProcessQueue()
        {
            DoProcessQueue = true;
            return true;
        }

        /// <summary>
        /// The three setters differ only in the value type passed to SetProperty. An unknown action
        /// or an exception from SetProperty returns false.
        /// </summary>
        public bool SetActionPropertyString(string action, string name, string value)
        {
            try
            {
                IAction act = Application.Current.ClientActions.FindByName(action);
                if (act == null)
                    return false;
                act.SetProperty(name, value);
                return true;
            }
            catch
            {
                return false;
            }
        }

        public bool SetActionPropertyBool(string action, string name, bool value)
        {
            try
            {
                IAction act = Application.Current.ClientActions.FindByName(action);
                if (act == null)
                    return false;
                act.SetProperty(name, value);
                return true;
            }
            catch
            {
                return false;
            }
        }

        public bool SetActionPropertyInt32(string action, string name, int value)
        {
            try
            {
                IAction act = Application.Current.ClientActions.FindByName(action);
                if (act == null)
                    return false;
                act.SetProperty(name, value);
                return true;
            }
            catch
            {
                return false;
            }
        }

        /// <summary>
        /// A property whose value is not a string comes back as null, the same as a missing action.
        /// </summary>
        public string GetActionPropertyString(string action, string name)
        {
            try
            {
                IAction act = Application.Current.ClientActions.FindByName(action);
                if (act == null)
                    return null;
                return act.GetProperty(name) as string;
            }
            catch
            {
                return null;
            }
        }

        public bool GetActionPropertyBool(string action, string name)
        {
            try
            {
                IAction act = Application.Current.ClientActions.FindByName(action);
                if (act == null)
                    return false;
                // The unboxing cast throws for a null or non-bool value, and the catch turns that
                // into false.
                return (bool)act.GetProperty(name);
            }
            catch
            {
                return false;
            }
        }

        public int GetActionPropertyInt32(string action, string name)
        {
            try
            {
                IAction act = Application.Current.ClientActions.FindByName(action);
                if (act == null)
                    return 0;
                // Unboxing needs the stored value to be exactly an int. A long or a null throws,
                // and the method returns 0.
                return (int)act.GetProperty(name);
            }
            catch
            {
                return 0;
            }
        }

        public bool IsDropZoneDisplayed()
        {
            return DropZoneDisplayed;
        }

        public void ShowDropZone(bool show)
        {
            DoShowDropZone = show;
        }

        /// <summary>
        /// When the attachment exists, it is embedded into a temporary PDF that is then copied back
        /// over pdfFile before pdfFile goes to the port. Without an attachment the PDF is passed on
        /// unchanged.
        /// </summary>
        public bool ProcessFile(string pdfFile, string attachmentFile)
        {
            try
            {
                if (FileName.SafeFileExists(attachmentFile))
                {
                    string tmpPdf = FileName.GetTempFile("pdf");
                    try
                    {
                        try
                        {
                            // Embeds the attachment with a Word document MIME type, whatever the
                            // file's actual type.
                            PdfNET.PdfDocument.EmbeedFile(pdfFile, tmpPdf, attachmentFile, "application/vnd.openxmlformats-officedocument.wordprocessingml.document");
                            // Either failure returns before the port call, so a PDF that lacks the
                            // attachment is not passed on.
                            if (!FileName.SafeFileExists(tmpPdf))
                                return false;
                            if (!FileName.SafeCopyFile(tmpPdf, pdfFile, true))
                                return false;
                        }
                        catch
                        {
                            return false;
                        }
                    }
                    finally
                    {
                        // Removes the temporary PDF on every path, including the early returns.
                        FileName.SafeDeleteFile(tmpPdf);
                    }
                }

                // Reached only when there was no attachment or embedding fully succeeded; returns
                // true once the port call returns.
                Application.Current.Port.ExternalFire2(pdfFile);
                return true;
            }
            catch
            {
                return false;
            }
        }

        public bool IsAutoStationerySelectionEnabled()
        {
            return Application.Current.Config.AutoSelectStationery;
        }

        /// <summary>
        /// Unlike EnableQueue, this does not raise UpdateUI; the same holds for
        /// EnableStartDocumentDetection.
        /// </summary>
        public void EnableAutoStationerySelection(bool enable)
        {
            Application.Current.Config.AutoSelectStationery = enable;
        }

        public bool IsStartDocumentDetectionEnabled()
        {
            return Application.Current.Config.AutoDetectDocument;
        }

        public void EnableStartDocumentDetection(bool enable)
        {
            Application.Current.Config.AutoDetectDocument = enable;
        }

        public string GetSelectedStationeryPath()
        {
            try
            {
                Stationery stat = Application.Current.SelectedStationery;
                return (stat != null) ? stat.GetFilePath() : "";
            }
            catch
            {
                return "";
            }
        }

        public string[] GetActionProfiles()
        {
            return Application.Current.GetActionProfiles();
        }

        public string GetStationeryPath(string name)
        {
            Stationery stat = Application.Current.Stationeries.FindByName(name);
            if (stat != null)
            {
                return stat.GetFilePath();
            }
            return "";
        }

        /// <summary>
        /// Parsing first makes malformed XML fail before any file is written. The document is then
        /// saved to a temporary file because the loader reads from a path. The error text from
        /// LoadFromFileBatch is discarded, so true only means no exception was thrown.
        /// </summary>
        public bool LoadActionsFromXML(string xml)
        {
            try
            {
                System.Xml.XmlDocument xDoc = new System.Xml.XmlDocument();
                xDoc.LoadXml(xml);

                string tmp = FileName.GetTempFile("xml");
                try
                {
                    xDoc.Save(tmp);
                    string error;
                    string extractCacheFolder;
                    Application.Current.ClientActions.LoadFromFileBatch(tmp, true, out error, out extractCacheFolder);
                    return true;
                }
                finally
                {
                    // Deletes the temporary file after loading or on failure.
                    FileName.SafeDeleteFile(tmp);
                }
            }
            catch
            {
                return false;
            }
        }

        public string GetCurrentActionProfile()
        {
            try
            {
                return Application.Current.Config.CurrentActionProfile;
            }
            catch
            {
                return "";
            }
        }

        /// <summary>
        /// Resolves the profile name to ActionProfileFolder\name.xml. The profile is loaded and
        /// recorded only if that file lies inside the folder and exists; for example, "..\x"
        /// resolves outside and is rejected without error.
        /// </summary>
        public void SetCurrentActionProfile(string actionProfile)
        {
            try
            {
                string profileFolder = Application.Current.Config.ActionProfileFolder;
                string xmlFilePath = System.IO.Path.Combine(profileFolder, actionProfile + ".xml");
                if (!IsInsideFolder(profileFolder, xmlFilePath))
                    return;
                if (!File.Exists(xmlFilePath))
                    return;

                Application.Current.ClientActions.LoadFromFile(xmlFilePath, true);
                // Stored only after LoadFromFile returns, so a load that throws leaves the
                // previous profile name recorded.
                Application.Current.Config.CurrentActionProfile = actionProfile;
            }
            catch
            {
            }
        }

        /// <summary>
        /// Compares full paths after appending a separator to the folder, so a sibling such as
        /// C:\ProfilesOld is not treated as inside C:\Profiles. The comparison ignores case. A null
        /// or empty folder resolves against the current directory.
        /// </summary>
        private static bool IsInsideFolder(string folder, string path)
        {
            string baseFull = System.IO.Path.GetFullPath(string.IsNullOrEmpty(folder) ? "." : folder);
            if (!baseFull.EndsWith(System.IO.Path.DirectorySeparatorChar.ToString()))
                baseFull += System.IO.Path.DirectorySeparatorChar;
            string full = System.IO.Path.GetFullPath(path);
            return full.StartsWith(baseFull, StringComparison.OrdinalIgnoreCase);
        }

        public void ConfigureStationeryPlugin()
        {
            try
            {
                Stationery stat = Application.Current.SelectedStationery;
                // Only plugin stationeries have a configuration step; for any other stationery the
                // call does nothing.
                if (stat == null || !stat.IsPlugin)
                    return;
                stat.PluginConfigure();
            }
            catch
            {
            }
        }

        /// <summary>
        /// Returns -1 when the stationery is missing or does not repeat last pages; otherwise
        /// returns the stored page count.
        /// </summary>
        public int GetStationeryRepeatLastPages(string name)
        {
            try
            {
                Stationery stat = Application.Current.Stationeries.FindByName(name);
                if (stat != null && stat.UseLastPage)
                    return stat.UseLastNPages;
                return -1;
            }
            catch
            {
                return -1;
            }
        }

        public void SetStationeryRepeatLastPages(string name, int value)
        {
            try
            {
                Stationery stat = Application.Current.Stationeries.FindByName(name);
                if (stat != null)
                {
                    // A value of 0 or below turns the feature off but keeps the old count. For
                    // example, setting 3 and then 0 makes the getter return -1 while UseLastNPages
                    // stays 3.
                    if (value > 0)
                    {
                        stat.UseLastNPages = value;
                        stat.UseLastPage = true;
                    }
                    else
                    {
                        stat.UseLastPage = false;
                    }
                }
            }
            catch
            {
            }
        }

        public bool GetStationeryIsOverlay(string name)
        {
            try
            {
                Stationery stat = Application.Current.Stationeries.FindByName(name);
                // A missing stationery reads as not an overlay; the orientation getter below
                // behaves the same way.
                return stat != null && stat.Overlay;
            }
            catch
            {
                return false;
            }
        }

        public void SetStationeryIsOverlay(string name, bool value)
        {
            try
            {
                Stationery stat = Application.Current.Stationeries.FindByName(name);
                if (stat != null)
                    stat.Overlay = value;
            }
            catch
            {
            }
        }

        public bool GetStationeryDoNotApplyDiffOrientation(string name)
        {
            try
            {
                Stationery stat = Application.Current.Stationeries.FindByName(name);
                return stat != null && stat.SkipDifferentOrientation;
            }
            catch
            {
                return false;
            }
        }

        public void SetStationeryDoNotApplyDiffOrientation(string name, bool value)
        {
            try
            {
                Stationery stat = Application.Current.Stationeries.FindByName(name);
                if (stat != null)
                    stat.SkipDifferentOrientation = value;
            }
            catch
            {
            }
        }

        /// <summary>
        /// The range string is stored and returned as given; nothing here parses or checks it.
        /// </summary>
        public string GetStationerySkipPageRange(string name)
        {
            try
            {
                Stationery stat = Application.Current.Stationeries.FindByName(name);
                return (stat != null) ? stat.SkipPageRange : "";
            }
            catch
            {
                return "";
            }
        }

        public void SetStationerySkipPageRange(string name, string range)
        {
            try
            {
                Stationery stat = Application.Current.Stationeries.FindByName(name);
                if (stat != null)
                {
                    stat.SkipPageRange = range;
                }
            }
            catch
            {
            }
        }

        #endregion
    }
}
