/*
 * Holds one uploaded file from a multipart form: its field name, a file name cut to its last
 * segment, the content stream, and its type and disposition headers.
 */
using System.IO;
using System.Linq;

namespace HttpMultipartParser
{
    public class FilePart
    {
        public FilePart(string name, string fileName, Stream data) : this(name, fileName, data, "text/plain", "form-data")
        { }

        public FilePart(string name, string fileName, Stream data, string contentType, string contentDisposition)
        {
            Name = name;
            // Keeps only the text after the last character that is invalid in a file name, so on
            // Windows "C:\docs\a.txt" becomes "a.txt"; a null fileName throws here.
            FileName = fileName.Split(Path.GetInvalidFileNameChars()).Last();
            Data = data;
            ContentType = contentType;
            ContentDisposition = contentDisposition;
        }

        public Stream Data { get; private set; }
        public string FileName { get; set; }
        public string Name { get; set; }
        public string ContentType { get; set; }
        public string ContentDisposition { get; set; }

    }
}
