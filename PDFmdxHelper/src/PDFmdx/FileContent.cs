using System;
using System.IO;

namespace PDFmdx
{
    /// <summary>
    /// The PDF a run works on: a file, or its bytes in memory (fileData) under the file's name.
    /// </summary>
    public class FileContent
    {
        public string fileName;
        public MemoryStream fileData;

        public FileContent(string fileName, MemoryStream fileData)
        {
            this.fileName = fileName;
            this.fileData = fileData;
        }

        public bool IsValid()
        {
            return fileData != null || File.Exists(fileName);
        }
    }

    /// <summary>
    /// What a run keeps of the input across its nested calls: the creation time (MaxValue until
    /// read) and the document information, read once (Loaded).
    /// </summary>
    public class FileData
    {
        public bool Loaded = false;
        public DateTime Dt = DateTime.MaxValue;
        public string Author = "";
        public string Creator = "";
        public string Keywords = "";
        public string Subject = "";
        public string Title = "";
    }
}
