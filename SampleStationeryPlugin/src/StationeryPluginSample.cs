/*
 * Stationery plugin that keeps the chosen stationery's display name and PDF path, plus a folder
 * and its list of PDFs, in static fields shared by every instance. Init restores these values from
 * the registry through Reg and rescans the folder when needed. Configure lets the user choose from
 * the scanned list, then writes the choice back to the registry.
 */
using System.IO;
using System.Windows.Forms;

using renteBex.StationeryInterface;

namespace SampleStationeryPlugin
{
    [StationeryPluginAttribute]
    public class StationeryPluginSample : IStationeryPlugin
    {
        public string CurrentStationeryPath
        {
            get { return _currentPath; }
        }

        public string CurrentStationeryDisplayName
        {
            get { return _currentDisplayName; }
        }

        /// <summary>
        /// Static, so the values outlive any single instance and are shared between them.
        /// </summary>
        static string _currentDisplayName = "";
        static string _currentPath = "";
        internal static string _statFolder = "";
        internal static string[] stats = null;

        public void Configure()
        {
            using (var frm = new SelectStationeryForm(stats, _currentDisplayName))
            {
                frm.TopMost = true;
                if (frm.ShowDialog() != DialogResult.OK)
                    return;

                _currentDisplayName = frm.SelectedStat;
                // The path is rebuilt from folder and name; for example folder "Stat" and name
                // "Letter" give "Stat\Letter.pdf".
                _currentPath = Path.Combine(_statFolder, _currentDisplayName + ".pdf");

                Reg.WriteString("StatFolder", _statFolder);
                Reg.WriteString("CurrentDisplayName", _currentDisplayName);
                Reg.WriteString("CurrentPath", _currentPath);
            }
        }

        public void Dispose()
        {
            
        }

        public void Init()
        {
            Reg.Initialize();
            _statFolder = Reg.ReadString("StatFolder");
            _currentDisplayName = Reg.ReadString("CurrentDisplayName");
            _currentPath = Reg.ReadString("CurrentPath");

            // The folder is rescanned when no list has been built yet, when the saved name or path
            // is empty, or when the saved file is gone; otherwise the stored values stand.
            if (stats == null || string.IsNullOrEmpty(_currentPath) || string.IsNullOrEmpty(_currentDisplayName) || !File.Exists(_currentPath))
            {
                // With no usable folder, nothing is changed and the list keeps its earlier value.
                if (!string.IsNullOrEmpty(_statFolder) && Directory.Exists(_statFolder))
                {
                    stats = Directory.GetFiles(_statFolder, "*.pdf");
                    if (stats.Length > 0)
                    {
                        // An empty name falls back to the first PDF's file name without its
                        // extension.
                        if (string.IsNullOrEmpty(_currentDisplayName))
                            _currentDisplayName = Path.GetFileNameWithoutExtension(stats[0]);

                        // When the saved path is empty, has no extension or its file is gone, the first
                        // PDF found replaces both path and name, overriding any name set just above.
                        if (string.IsNullOrEmpty(_currentPath) || !Path.HasExtension(_currentPath) || !File.Exists(_currentPath))
                        {
                            _currentPath = stats[0];
                            _currentDisplayName = Path.GetFileNameWithoutExtension(_currentPath);
                        }
                    }
                }
            }            
        }
    }
}
