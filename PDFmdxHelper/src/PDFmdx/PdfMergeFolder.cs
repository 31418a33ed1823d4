using System;
using System.Collections.Generic;
using System.IO;
using PdfNET;

namespace PDFmdx
{
    /// <summary>
    /// Joins the PDFs of a folder tree into one PDF: the entries of each folder in the order
    /// Compare gives them (called with their paths, their depth below the top folder and Tag),
    /// subfolders before the files after them. Each file gets a bookmark with its name in the
    /// names given (path to name).
    /// </summary>
    public class PdfMergeFolder
    {
        public delegate int FileFolderCompareFunction(string f1, string f2, int level, object tag, bool folder);

        public object Tag;
        public FileFolderCompareFunction Compare;

        public void ProcessFolder(string folder, string outputFile, Dictionary<string, string> names)
        {
            PdfMerge merge = new PdfMerge();
            AddFolder(merge, folder, 0, names);
            merge.Process(outputFile);
        }

        void AddFolder(PdfMerge merge, string folder, int level, Dictionary<string, string> names)
        {
            List<string> folders = new List<string>(Directory.GetDirectories(folder));
            List<string> files = new List<string>(Directory.GetFiles(folder, "*.pdf"));
            if (Compare != null)
            {
                folders.Sort((a, b) => Compare(a, b, level, Tag, true));
                files.Sort((a, b) => Compare(a, b, level, Tag, false));
            }
            foreach (string f in folders)
            {
                AddFolder(merge, f, level + 1, names);
            }
            foreach (string f in files)
            {
                string name;
                merge.Add(new PdfMergeFile(names != null && names.TryGetValue(f, out name) ? name : "", f));
            }
        }
    }
}
