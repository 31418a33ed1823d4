using System.IO;
using ICSharpCode.SharpZipLib.Zip.Compression.Streams;

namespace PdfLL.Utils.Zlib
{
    /// <summary>
    /// Reads a zlib (RFC 1950) stream and gives back the inflated bytes.
    /// </summary>
    public class ZInflaterInputStream : InflaterInputStream
    {
        public ZInflaterInputStream(Stream input)
            : base(input)
        {
        }
    }

    /// <summary>
    /// Writes the bytes given to it as a zlib (RFC 1950) stream; Finish writes the tail.
    /// </summary>
    public class ZDeflaterOutputStream : DeflaterOutputStream
    {
        public ZDeflaterOutputStream(Stream output)
            : base(output)
        {
            IsStreamOwner = false;
        }
    }
}
