/*
 * Keeps an ordered, persisted queue of files that are copied or moved into a "Queue" subfolder of
 * the configured capture folder, and merges them into one PDF. The constructor builds that folder,
 * loads queue.xml if it exists and then drops entries whose files are gone. Import places a file
 * in the folder, works out its display name, appends the entry and saves. Remove, RemoveAt and
 * Clear also delete the queued files from disk, while MoveUp and MoveDown call base.RemoveAt so
 * that reordering keeps the files.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Reflection;
using renteBex.Actions;
using renteBex.Core.Properties;
using NETCommon.DataAccessLayer;
using NETCommon.Shell;
using PdfNET;

namespace renteBex.Core
{
    public class FileQueue : XmlDataObjectsEx<FileQueueItem>
    {
        protected override string ElementName { get { return "FileQueueItem"; } }
        protected override string CollectionName { get { return "FileQueue"; } }
        public override FileQueueItem CreateElement()
        {
            return new FileQueueItem();
        }

        public string QueueFolder { get; private set; }
        public string QueueSettingsFile { get; private set; }
        public FileQueueItem Import(string filePath, bool move)
        {
            Log.Information(new renteBexLogEntry { FilePath = filePath, Format = "Import, move: {0}", Params = new object[] { move } });

            // destination path
            var destPath = NETCommon.Shell.FileName.ChangeFolderOfFile(filePath, QueueFolder);
            destPath = NETCommon.Shell.FileName.GetUniquePath(destPath);

            Log.Information("Queue: destination file will be: {0}", destPath);
            if (move)
            {
                Log.Information(new renteBexLogEntry { FilePath = filePath, Format = "Before moving file to: {0}", Params = new object[] { destPath } });
                // If the move or copy fails, the method returns null and adds nothing to the
                // queue, so callers must check for null.
                if (!NETCommon.Shell.FileName.SafeMoveFile(filePath, destPath))
                {
                    Log.Error("Failed to move {0} to {1}", filePath, destPath);
                    return null;
                }
            }
            else
            {
                Log.Information(new renteBexLogEntry { FilePath = filePath, Format = "Before copying file to: {0}", Params = new object[] { destPath } });
                if (!NETCommon.Shell.FileName.SafeCopyFile(filePath, destPath, true))
                {
                    Log.Error("Failed to copy {0} to {1}", filePath, destPath);
                    return null;
                }
            }

            Log.Information(new renteBexLogEntry { FilePath = destPath });
            

            // Parses the destination name as X<sep>Name<sep>... where sep is the configured
            // separator. For example, "tmp5<sep>Report_12<sep>1" gives "Report_12" after the two
            // separator cuts and then "Report" once the all-digit suffix is dropped. This is the
            // naming scheme MergeQueue uses for its output.
            var fileName = Path.GetFileNameWithoutExtension(destPath);
            var index = fileName.IndexOf(Application.Current.Config.FileNameSepChar);
            if (index >= 0)
            {
                fileName = fileName.Substring(index + 1);

                index = fileName.IndexOf(Application.Current.Config.FileNameSepChar);
                // With index > 0, a separator at the very start of the remainder does not cut
                // anything.
                if (index > 0)
                {
                    fileName = fileName.Substring(0, index);
                }
                
                index = fileName.LastIndexOf('_');
                if (index > 0)
                {
                    var number = fileName.Substring(index + 1);
                    var isNumber = true;
                    // An empty suffix (a name ending in '_') passes this loop as a number, so the
                    // trailing underscore is removed.
                    foreach (char item in number)
                    {
                        if (!Char.IsDigit(item))
                        {
                            isNumber = false;
                            break;
                        }
                    }
                    if (isNumber)
                    {
                        fileName = fileName.Substring(0, index);
                    }
                }
            }
            else
            {
                // If there is no separator, the name comes from the source path, not from the
                // destination name that GetUniquePath may have changed.
                fileName = Path.GetFileNameWithoutExtension(filePath);
            }

            var displayName = "";
            // Only moved files get the parsed name. Copied files always show their original file
            // name without its extension.
            if(move)
            {
                displayName = fileName;
            }
            else
            {
                displayName = Path.GetFileNameWithoutExtension(filePath);
            }

            var fqi = new FileQueueItem { FilePath = destPath, DisplayName = displayName };
            Add(fqi);
            // Saving after each import keeps queue.xml in step with the folder.
            Save();
            
            Log.Information("Import End");
            return fqi;
        }

        public FileQueue()
        {

            var path = Application.Current.Config.SolvedFileCaptureFolder;
            path = Path.Combine(path, "Queue");
            FileName.SafeCreateFolder(path);

            QueueFolder = path;
            QueueSettingsFile = Path.Combine(QueueFolder, "queue.xml");

            // If loading fails, the queue is cleared. Because Clear is overridden, this also
            // deletes the files of any entries that were already loaded.
            try
            {
                if (FileName.SafeFileExists(QueueSettingsFile))
                    this.FromFile(QueueSettingsFile);
            }
            catch
            {
                Clear();
            }

            ActualizeQueue();
        }

        public void ActualizeQueue()
        {
            try
            {
                // The loop walks backwards so that RemoveAt does not shift entries that have not
                // been checked yet. An entry whose path makes FileInfo throw is removed just like
                // one whose file is missing.
                for (var i = Count - 1; i >= 0; i--)
                {
                    var fqi = this[i];
                    try
                    {
                        var fi = new System.IO.FileInfo(fqi.FilePath);
                        if (!fi.Exists)
                        {
                            RemoveAt(i);
                        }
                    }
                    catch 
                    {
                        RemoveAt(i);
                    }
                }
            }
            catch 
            { }
        }

        public void Save()
        {
            ToFile(QueueSettingsFile);
        }

        public override bool Remove(FileQueueItem item)
        {
            if (base.Remove(item))
            {
                FileName.SafeDeleteFile(item.FilePath);
                return true;
            }
            else
                return false;
        }

        public override void RemoveAt(int index)
        {
            // The bounds check only guards the file deletion. base.RemoveAt still receives the
            // index exactly as given.
            if (index >= 0 && index < Count)
            {
                FileName.SafeDeleteFile(this[index].FilePath);
            }
            base.RemoveAt(index);
        }

        public override void Clear()
        {
            foreach (var item in this)
            {
                FileName.SafeDeleteFile(item.FilePath);
            }
            base.Clear();
        }

        public int MoveDown(FileQueueItem item)
        {
            // base.RemoveAt takes the item out without deleting its file before it is reinserted.
            // For example, an item at index 2 ends up at 3.
            int index = IndexOf(item);
            base.RemoveAt(index);
            Insert(index + 1, item);
            return index + 1;
        }

        public int MoveUp(FileQueueItem item)
        {
            // This mirrors MoveDown: an item at index 2 ends up at 1, and the returned value is
            // the new index.
            int index = IndexOf(item);
            base.RemoveAt(index);
            Insert(index - 1, item);
            return index - 1;
        }

        public override XmlDataObjectView View
        {
            get
            {
                // Two columns of width 200 show the display name under the bookmark caption and
                // the stored path.
                return new XmlDataObjectView(
                    new XmlDataObjectViewColumn("DisplayName", Resources.strBookmark, 200, DataPropertyType.String),
                    new XmlDataObjectViewColumn("FilePath", Resources.strFilePath, 200, DataPropertyType.String)
                    );
            }
        }

        /// <summary>
        /// Merges every entry in queue order into a new temp PDF and returns its path.
        /// firstFileName receives the sanitized display name of the first entry.
        /// </summary>
        public string MergeQueue(string fileName, bool clearQueue, out string firstFileName)
        {
            var tempFile = "";
            firstFileName = "";
            try
            {
                var pdfMergeProc = new PdfMerge();

                foreach (var fqi in this)
                {
                    // Each file goes through RepairPDF before it is added. The display name is
                    // used as the merged file's label.
                    Application.RepairPDF(fqi.FilePath);
                    pdfMergeProc.Add(new PdfMergeFile(fqi.DisplayName, fqi.FilePath));
                    // Naming and metadata come from the first entry. The check runs again for
                    // later entries only while the sanitized name is still empty.
                    if(string.IsNullOrEmpty(firstFileName))
                    {
                        firstFileName = FileName.ReplaceNotAllowed(fqi.DisplayName, " ", true);
                        var meta = PdfDocument.GetMetadata(fqi.FilePath);
                        if (meta != null)
                        {
                            pdfMergeProc.PdfExportSettings.Metadata.Title = meta["Title"];
                            pdfMergeProc.PdfExportSettings.Metadata.Subject = meta["Subject"];
                            pdfMergeProc.PdfExportSettings.Metadata.Author = meta["Author"];
                            pdfMergeProc.PdfExportSettings.Metadata.Keywords = meta["Keywords"];
                            pdfMergeProc.PdfExportSettings.Metadata.Creator = meta["Creator"];
                            // Producer is set through the non-public SetProducer method via
                            // reflection, unlike the other metadata fields.
                            pdfMergeProc.PdfExportSettings.Metadata.GetType().InvokeMember("SetProducer", BindingFlags.Instance | BindingFlags.NonPublic | BindingFlags.InvokeMethod, null, pdfMergeProc.PdfExportSettings.Metadata, new object[] { meta["Producer"] });
                        }
                    }
                }

                tempFile = FileName.GetTempFile("pdf");
                // name the temp file <temp name><sep><first file name><sep>1.pdf
                tempFile = Path.Combine(Path.GetDirectoryName(tempFile), Path.GetFileNameWithoutExtension(tempFile).Replace(Application.Current.Config.FileNameSepChar, "") + Application.Current.Config.FileNameSepChar + firstFileName + Application.Current.Config.FileNameSepChar + "1.pdf");


                pdfMergeProc.Process(tempFile);
                // The files are deleted explicitly and then again through the overridden Clear.
                if (clearQueue)
                {
                    // delete files
                    foreach (var fqi in this)
                    {
                        FileName.SafeDeleteFile(fqi.FilePath);
                    }
                    Clear();
                }
                // Save runs whether or not the queue was cleared.
                Save();

                return tempFile;
            }
            catch (Exception ex)
            {
                // On failure, any partly written temp file is deleted and the exception is thrown
                // again to the caller.
                FileName.SafeDeleteFile(tempFile);
                throw ex;
            }
            finally
            {

            }

        }
    }
}
