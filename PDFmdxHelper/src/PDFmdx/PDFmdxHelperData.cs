/*
 * Holds plain data types for extracted values, plus the settings store kept in Settings.xml under
 * the common application data folder. BrimelorSettings keeps an in-memory set of named folders
 * with enabled flags, plus a thread count. Load brings that set in line with the file, and Save
 * writes it back while keeping other content of the file. Both retry file access up to 20 times,
 * 200 ms apart. DocContent, PageContent and DocValue form a per-page tree of values, created on
 * demand and keyed by name.
 */
using System;
using System.IO;
using System.Collections.Generic;
using System.Linq;
using System.Security.Cryptography;
using System.Drawing;
using System.Threading;
using System.Xml;
using System.Xml.XPath;
using Vintasoft.Barcode;
using VintaPlugin;
using PDFmdxCore;
using PDF2DOCXConverter;
using Vintasoft.Imaging.Pdf;
using System.Windows.Forms;

namespace PDFmdx
{
    internal class XData
    {
        internal string value = "";
        internal RectangleF rect = RectangleF.Empty;
        internal XData(string value, RectangleF rect)
        {
            this.value = value;
            this.rect = rect;
        }
    }
    internal class XColumn
    {
        internal string name = "";
        internal string field = "";
        internal colType type = colType.text;
        internal RectangleF rect = RectangleF.Empty;
        internal List<string> values = new List<string>();
    }
    internal class DValue
    {
        internal string value = "";
        internal int level = 0;
        internal bool toSkip = false;

        internal DValue(string value, int level, bool toSkip)
        {
            this.value = value;
            this.level = level;
            this.toSkip = toSkip;
        }
    }
    internal class DColumn
    {
        internal string name = "";
        internal string text = "";
        internal colType type = colType.text;
        internal List<DValue> values = new List<DValue>();

        internal DColumn(string name, string text)
        {
            this.name = name;
            this.text = text;
        }
    }
    public class BrimelorSettings
    {

        public static string GetBrimelorPath()
        {
            // Appends \PDFmdx to the common application data folder; Load and Save both look for
            // Settings.xml inside it.
            return Environment.GetFolderPath(Environment.SpecialFolder.CommonApplicationData) + @"\PDFmdx";
        }
        /// <summary>
        /// Folders are keyed by name, with keys compared case-sensitively by the default string
        /// comparer. An existing entry is updated in place rather than replaced, so a Folder
        /// returned by GetFolder stays the stored object.
        /// </summary>
        private Dictionary<string, Folder> folders = new Dictionary<string, Folder>();

        /// <summary>
        /// Default used until Load finds a threads attribute. No range is enforced, so any integer
        /// from the file or the setter is kept.
        /// </summary>
        private int threads = 5;
        public int Threads
        {
            get
            {
                return threads;
            }
            set
            {
                threads = value;
            }
        }

        public void ClearFolders()
        {
            folders.Clear();
        }
        /// <summary>
        /// Sets Enabled on an existing entry with the same name; otherwise it adds a new Folder.
        /// </summary>
        public void AddFolder(string name, bool enabled)
        {
            if (folders.ContainsKey(name))
            {
                folders[name].Enabled = enabled;
            }
            else
            {
                folders.Add(name, new BrimelorSettings.Folder(name, enabled));
            }
        }

        public int FolderCount
        {
            get
            {
                return folders.Count;
            }
        }

        /// <summary>
        /// A null folder is ignored. For a name already present, the stored object keeps its
        /// identity and takes over Enabled and Updated from f. Load relies on this copied Updated
        /// flag to see which folders the file still lists.
        /// </summary>
        public void AddFolder(Folder f)
        {
            if (f != null)
            {
                if (folders.ContainsKey(f.Name))
                {
                    folders[f.Name].Enabled = f.Enabled;
                    folders[f.Name].Updated = f.Updated;
                }
                else
                {
                    folders.Add(f.Name, f);
                }
            }
        }

        /// <summary>
        /// Names not in the set count as disabled.
        /// </summary>
        public bool IsFolderEnabled(string name)
        {
            if (folders.ContainsKey(name))
            {
                return folders[name].Enabled;
            }
            else { return false; }
        }

        /// <summary>
        /// Returns null for names not in the set.
        /// </summary>
        public Folder GetFolder(string name)
        {
            if (folders.ContainsKey(name))
            {
                return folders[name];
            }
            else { return null; }
        }

        public string[] GetFolderNames()
        {
            List<string> names = new List<string>();
            foreach (Folder f in folders.Values)
            {
                names.Add(f.Name);
            }
            return names.ToArray();
        }

        internal static void Log(string s)
        {
            // The log goes to a fixed path, not GetBrimelorPath, and the folder must already exist.
            File.AppendAllText(@"C:\ProgramData\PDFmdx\log.txt", DateTime.Now.ToString() + " " + s + "___________\r\n");
        }

        /// <summary>
        /// Does nothing when Settings.xml is missing, leaving the in-memory settings as they are.
        /// Otherwise it clears every Updated flag, marks each folder read from the file, and
        /// removes the folders left unmarked. The set then matches the file, and folders present in
        /// both keep their objects. Any exception, such as a locked file or a threads value
        /// int.Parse rejects, is retried after 200 ms up to 20 times. After the last failure, no
        /// folder is removed and all Updated flags stay false.
        /// </summary>
        public void Load()
        {
            string settingsPath = GetBrimelorPath() + @"\Settings.xml";
            if (File.Exists(settingsPath))
            {
                int attempt = 0;
                while (attempt < 20)
                {
                    try
                    {
                        foreach (Folder f in folders.Values)
                        {
                            f.Updated = false;
                        }
                        XmlDocument doc = new XmlDocument();
                        doc.XmlResolver = null;
                        doc.Load(settingsPath);
                        if (doc.DocumentElement.HasAttribute("threads"))
                        {
                            threads = int.Parse(doc.DocumentElement.Attributes["threads"].Value);
                        }
                        XmlElement foldersElement = doc.DocumentElement["folders"];
                        foreach (Folder f in folders.Values)
                        {
                            f.Updated = false;
                        }
                        if (foldersElement != null)
                        {
                            foreach (XmlElement e in foldersElement.ChildNodes)
                            {
                                // FromXml returns null for child elements that are not complete
                                // folder entries, and AddFolder ignores null. Such entries
                                // therefore mark nothing and cannot keep a folder from being
                                // removed.
                                Folder f = Folder.FromXml(e);
                                if (f != null) f.Updated = true;
                                AddFolder(f);
                            }
                        }
                        // Removal happens after the loop because a Dictionary cannot be changed
                        // while it is being enumerated.
                        List<Folder> toRemove = new List<Folder>();
                        foreach (Folder f in folders.Values)
                        {
                            if (!f.Updated)
                            {
                                toRemove.Add(f);
                            }
                        }
                        foreach (Folder f in toRemove)
                        {
                            folders.Remove(f.Name);
                        }
                        // Ends the retry loop after one full successful pass.
                        break;
                    }
                    catch
                    {
                        Thread.Sleep(200);
                        attempt++;
                    }
                }
            }
        }

        /// <summary>
        /// Loads any existing file first, so content other than the folder list and the threads
        /// attribute is kept. The folders element is emptied and rebuilt from the in-memory set,
        /// and the threads attribute is created or overwritten. Writing is retried up to 20 times,
        /// 200 ms apart. If every attempt fails, Save returns without an exception.
        /// </summary>
        public void Save()
        {
            string settingsPath = GetBrimelorPath() + @"\Settings.xml";
            XmlDocument doc = new XmlDocument();
            doc.XmlResolver = null;
            if (File.Exists(settingsPath))
            {
                int loadAttempt = 0;
                while (loadAttempt < 20)
                {
                    try
                    {
                        doc.Load(settingsPath);
                        break;
                    }
                    catch
                    {
                        Thread.Sleep(200);
                        loadAttempt++;
                    }
                }
                // If every load attempt fails, the document is still empty, so a new root element
                // is created here.
                if (doc.DocumentElement == null)
                {
                    doc.AppendChild(doc.CreateElement("pdfmdx"));
                }
                XmlElement foldersElement = doc.DocumentElement["folders"];
                if (foldersElement != null)
                {
                    // XmlElement.RemoveAll drops the old folder children and also any attributes
                    // on the folders element itself.
                    foldersElement.RemoveAll();
                }
                else
                {
                    foldersElement = doc.CreateElement("folders");
                    doc.DocumentElement.AppendChild(foldersElement);
                }
                foreach (Folder f in folders.Values)
                {
                    f.ToXmlRoot(foldersElement);
                }
            }
            else
            {
                XmlElement root = doc.CreateElement("pdfmdx");
                doc.AppendChild(root);
                XmlElement foldersElement = doc.CreateElement("folders");
                root.AppendChild(foldersElement);
                foreach (Folder f in folders.Values)
                {
                    f.ToXmlRoot(foldersElement);
                }
            }
            XmlAttribute threadsAttribute = doc.DocumentElement.Attributes["threads"];
            if (threadsAttribute == null)
            {
                threadsAttribute = doc.CreateAttribute("threads");
                doc.DocumentElement.Attributes.Append(threadsAttribute);
            }
            threadsAttribute.Value = threads.ToString();
            int saveAttempt = 0;
            while (saveAttempt < 20)
            {
                try
                {
                    doc.Save(settingsPath);
                    return;
                }
                catch
                {
                    Thread.Sleep(200);
                    saveAttempt++;
                }
            }
        }

        /// <summary>
        /// Updated is bookkeeping for Load only; ToXmlRoot does not write it.
        /// </summary>
        public class Folder
        {
            private bool updated = false;
            private string name = "";
            private bool enabled = false;

            public Folder(string name, bool enabled)
            {
                this.name = name;
                this.enabled = enabled;
            }
            public bool Updated
            {
                get
                {
                    return updated;
                }
                set
                {
                    updated = value;
                }
            }
            public string Name
            {
                get
                {
                    return name;
                }
                set
                {
                    name = value;
                }
            }
            public bool Enabled
            {
                get
                {
                    return enabled;
                }
                set
                {
                    enabled = value;
                }
            }

            /// <summary>
            /// Returns null unless the element is named folder and carries both name and enabled
            /// attributes. Only the exact value yes counts as enabled, so Yes or true read as
            /// disabled.
            /// </summary>
            public static Folder FromXml(XmlElement e)
            {
                Folder f = null;
                if (e != null && e.Name == "folder" && e.HasAttribute("name") && e.HasAttribute("enabled"))
                {
                    f = new Folder(e.Attributes["name"].Value, e.Attributes["enabled"].Value == "yes");
                }
                return f;
            }

            /// <summary>
            /// Appends one folder element under root, writing enabled as yes or no, the form
            /// FromXml reads back.
            /// </summary>
            public void ToXmlRoot(XmlElement root)
            {
                XmlElement le = root.OwnerDocument.CreateElement("folder");
                root.AppendChild(le);

                XmlAttribute a = root.OwnerDocument.CreateAttribute("name");
                a.Value = name;
                le.Attributes.Append(a);
                a = root.OwnerDocument.CreateAttribute("enabled");
                a.Value = enabled ? "yes" : "no";
                le.Attributes.Append(a);
            }
        }
    }

    /// <summary>
    /// GetPage never returns null. A page number not seen before gets an empty PageContent, later
    /// calls return that same object, and any int is accepted as a key.
    /// </summary>
    internal class DocContent
    {
        internal PageContent GetPage(int page)
        {
            if (!docContent.ContainsKey(page)){
                docContent[page] = new PageContent();
            }
            return docContent[page];
        }
        private Dictionary<int, PageContent> docContent = new Dictionary<int, PageContent>();
    }

    /// <summary>
    /// Two name-keyed maps, one for placed values and one for values added as not placed. Adding
    /// under an existing name replaces the earlier DocValue.
    /// </summary>
    internal class PageContent
    {
        internal Dictionary<string, DocValue> DocValues
        {
            get
            {
                return docValues;
            }
        }
        internal Dictionary<string, DocValue> NotPlaced
        {
            get
            {
                return notPlaced;
            }
        }
        internal void AddValue(string name, string val1, string val2)
        {
            docValues[name] = new DocValue(val1, val2);
        }
        internal void AddNotPlaced(string name, string val1, string val2)
        {
            notPlaced[name] = new DocValue(val1, val2);
        }
        private Dictionary<string, DocValue> docValues = new Dictionary<string, DocValue>();
        private Dictionary<string, DocValue> notPlaced = new Dictionary<string, DocValue>();
    }

    /// <summary>
    /// A pair of strings that can hold child DocValues by name, so values nest to any depth.
    /// AddValue replaces a child with the same name.
    /// </summary>
    internal class DocValue
    {
        internal Dictionary<string, DocValue> DocValues
        {
            get
            {
                return docValues;
            }
        }
        internal void AddValue(string name, string val1, string val2)
        {
            docValues[name] = new DocValue(val1, val2);
        }
        internal string Val1
        {
            get;
            set;
        }
        internal string Val2
        {
            get;
            set;
        }
        private Dictionary<string, DocValue> docValues = new Dictionary<string, DocValue>();
        internal DocValue(string val1, string val2)
        {
            this.Val1 = val1;
            this.Val2 = val2;
        }
    }
}
