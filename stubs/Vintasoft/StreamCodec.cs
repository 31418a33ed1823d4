// Stands in for the Vintasoft imaging SDK: stream encoding helpers over PDFsharp's filters.
using Sharp = PdfSharp.Pdf;

namespace Vintasoft.Imaging.Pdf
{
    internal static class StreamCodec
    {
        /// <summary>A zlib stream: PDFsharp's header and deflate data, then the Adler-32 checksum that PDFsharp leaves out.</summary>
        internal static byte[] Zip(byte[] data)
        {
            byte[] z = new Sharp.Filters.FlateDecode().Encode(data, Sharp.PdfFlateEncodeMode.BestCompression);
            byte[] zlib = new byte[z.Length + 4];
            z.CopyTo(zlib, 0);
            Checksum(data).CopyTo(zlib, z.Length);
            return zlib;
        }

        static byte[] Checksum(byte[] data)
        {
            uint a = 1, b = 0;
            foreach (byte x in data)
            {
                a = (a + x) % 65521;
                b = (b + a) % 65521;
            }
            return new[] { (byte)(b >> 8), (byte)b, (byte)(a >> 8), (byte)a };
        }

        /// <summary>Flate streams that PDFsharp wrote itself (content, fonts) lack the checksum: they are zipped again. True if one was.</summary>
        internal static bool Mend(Sharp.PdfDocument doc)
        {
            bool mended = false;
            foreach (Sharp.PdfObject o in doc.Internals.GetAllObjects())
            {
                var d = o as Sharp.PdfDictionary;
                if (d == null || d.Stream == null || d.Elements["/Filter"] + "" != "/FlateDecode" || d.Elements.ContainsKey("/DecodeParms"))
                    continue;
                byte[] data = d.Stream.UnfilteredValue, z = d.Stream.Value, sum = Checksum(data);
                if (z.Length > 6 && z[z.Length - 4] == sum[0] && z[z.Length - 3] == sum[1] && z[z.Length - 2] == sum[2] && z[z.Length - 1] == sum[3])
                    continue;
                d.Stream.Value = Zip(data);
                mended = true;
            }
            return mended;
        }

        internal static byte[] Decode(Sharp.PdfDictionary stream)
        {
            return stream.Stream == null ? new byte[0] : stream.Stream.UnfilteredValue;
        }
    }
}
