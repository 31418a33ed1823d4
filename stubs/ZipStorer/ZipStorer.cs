// Stand-in for ZipStorer, a one-file third-party zip class that the parts used in its own
// namespace. It does the work through SharpZipLib, which keeps the archive's and each entry's
// comment (the parts read entry comments).
using System;
using System.Collections.Generic;
using ICSharpCode.SharpZipLib.Zip;
using SharpZipFile = ICSharpCode.SharpZipLib.Zip.ZipFile;

namespace System.IO.Compression
{
    /// <summary>
    /// Opening with FileAccess.ReadWrite does not let files be added to an existing archive in this
    /// stub, because the access argument is ignored and the opened archive is only read. ZipStorer
    /// can append to an archive opened for writing.
    /// </summary>
    public class ZipStorer : IDisposable
    {
        public enum Compression { Store = 0, Deflate = 8 }

        public class ZipFileEntry
        {
            public string FilenameInZip;
            public string Comment;
            public long FileSize;
            public DateTime ModifyTime;
            internal ZipEntry Entry;

            public override string ToString()
            {
                return FilenameInZip;
            }
        }

        private SharpZipFile zipFile;
        private ZipOutputStream output;

        private ZipStorer()
        {
        }

        public static ZipStorer Create(string filename, string comment)
        {
            ZipStorer zip = new ZipStorer();
            zip.output = new ZipOutputStream(new FileStream(filename, FileMode.Create, FileAccess.ReadWrite));
            zip.output.SetComment(comment ?? "");
            return zip;
        }

        public static ZipStorer Open(string filename, FileAccess access)
        {
            // The file is always opened read-only here. ZipStorer opens it with write access when
            // the access asked for is not Read.
            return Open(new FileStream(filename, FileMode.Open, FileAccess.Read, FileShare.Read), access, true);
        }

        public static ZipStorer Open(Stream stream, FileAccess access)
        {
            return Open(stream, access, false);
        }

        private static ZipStorer Open(Stream stream, FileAccess access, bool ownStream)
        {
            ZipStorer zip = new ZipStorer();
            zip.zipFile = new SharpZipFile(stream, !ownStream);
            return zip;
        }

        public void AddFile(Compression method, string pathname, string filenameInZip, string comment)
        {
            using (FileStream stream = new FileStream(pathname, FileMode.Open, FileAccess.Read, FileShare.Read))
            {
                AddStream(method, filenameInZip, stream, File.GetLastWriteTime(pathname), comment);
            }
        }

        public void AddStream(Compression method, string filenameInZip, Stream source, DateTime modTime, string comment)
        {
            ZipEntry entry = new ZipEntry(ZipEntry.CleanName(filenameInZip.Replace('\\', '/')))
            {
                DateTime = modTime,
                Comment = comment,
                CompressionMethod = method == Compression.Store ? CompressionMethod.Stored : CompressionMethod.Deflated
            };
            output.PutNextEntry(entry);
            source.CopyTo(output);
            output.CloseEntry();
        }

        public List<ZipFileEntry> ReadCentralDir()
        {
            List<ZipFileEntry> result = new List<ZipFileEntry>();
            foreach (ZipEntry entry in zipFile)
            {
                if (entry.IsFile)
                    result.Add(new ZipFileEntry { FilenameInZip = entry.Name, Comment = entry.Comment ?? "", FileSize = entry.Size, ModifyTime = entry.DateTime, Entry = entry });
            }
            return result;
        }

        public bool ExtractFile(ZipFileEntry entry, string filename)
        {
            string folder = Path.GetDirectoryName(filename);
            if (!string.IsNullOrEmpty(folder))
                Directory.CreateDirectory(folder);
            using (FileStream stream = new FileStream(filename, FileMode.Create, FileAccess.Write))
            {
                return ExtractFile(entry, stream);
            }
        }

        public bool ExtractFile(ZipFileEntry entry, Stream stream)
        {
            using (Stream input = zipFile.GetInputStream(entry.Entry))
            {
                input.CopyTo(stream);
            }
            // This stub always gives true. ZipStorer gives false for an entry whose compression
            // method is neither Store nor Deflate.
            return true;
        }

        public void Close()
        {
            if (output != null)
            {
                output.Finish();
                output.Close();
                output = null;
            }
            if (zipFile != null)
            {
                zipFile.Close();
                zipFile = null;
            }
        }

        public void Dispose()
        {
            Close();
        }
    }
}
