// Stands in for the Vintasoft imaging SDK: stream encoding helpers over PDFsharp's filters.
using Sharp = PdfSharp.Pdf;

namespace Vintasoft.Imaging.Pdf
{
    internal static class StreamCodec
    {
        internal static byte[] Zip(byte[] data)
        {
            return new Sharp.Filters.FlateDecode().Encode(data, Sharp.PdfFlateEncodeMode.BestCompression);
        }

        internal static byte[] Decode(Sharp.PdfDictionary stream)
        {
            return stream.Stream == null ? new byte[0] : stream.Stream.UnfilteredValue;
        }
    }
}
