/*
 * Reads a whole multipart body during construction by running the streaming parser and collecting
 * its callbacks. Text fields go into a dictionary keyed by name, and file chunks are copied into
 * one in-memory stream per file. A close signal from the parser marks where one file ends and the
 * next begins. After Run, every file stream is rewound to position 0 so callers can read it from
 * the start.
 */
using System.Collections.Generic;
using System.IO;
using System.Text;

namespace HttpMultipartParser
{
    public class MultipartFormDataParser
    {
        private const int DefaultBufferSize = 4096;

        public MultipartFormDataParser(Stream stream) : this(stream, null, Encoding.UTF8, DefaultBufferSize)
        { }
        public MultipartFormDataParser(Stream stream, string boundary) : this(stream, boundary, Encoding.UTF8, DefaultBufferSize)
        { }
        public MultipartFormDataParser(Stream stream, Encoding encoding) : this(stream, null, encoding, DefaultBufferSize)
        { }
        public MultipartFormDataParser(Stream stream, string boundary, Encoding encoding) : this(stream, boundary, encoding, DefaultBufferSize)
        { }
        public MultipartFormDataParser(Stream stream, Encoding encoding, int binaryBufferSize) : this(stream, null, encoding, binaryBufferSize)
        { }

        public MultipartFormDataParser(Stream stream, string boundary, Encoding encoding, int binaryBufferSize)
        {
            Files = new List<FilePart>();
            Parameters = new Dictionary<string, ParameterPart>();

            var streamingParser = new StreamingMultipartFormDataParser(stream, boundary, encoding, binaryBufferSize);
            // A repeated parameter name keeps the last value received.
            streamingParser.ParameterHandler += parameterPart => Parameters[parameterPart.Name] = parameterPart;
            // Chunks arrive in order, and the end of each file is signalled, so consecutive files
            // sent under one name stay separate parts.
            bool newPart = true;
            streamingParser.StreamClosedHandler += () => newPart = true;
            streamingParser.FileHandler += (name, fileName, type, disposition, buffer, bytes) =>
            {
                // The very first chunk, and the first chunk after each close signal, opens a new
                // part; its name, file name, type and disposition come from that chunk alone.
                if (newPart)
                {
                    Files.Add(new FilePart(name, fileName, new MemoryStream(), type, disposition));
                    newPart = false;
                }

                // Later chunks append to the most recently added part, which always exists because
                // the flag starts true and the first chunk creates it.
                Files[Files.Count - 1].Data.Write(buffer, 0, bytes);
            };

            streamingParser.Run();

            foreach (var filePart in Files)
            {
                // Writing left each stream positioned at its end; without rewinding, readers would
                // see no data.
                filePart.Data.Position = 0;
            }
        }

        public List<FilePart> Files { get; private set; }
        public Dictionary<string, ParameterPart> Parameters { get; private set; }
    }
}
