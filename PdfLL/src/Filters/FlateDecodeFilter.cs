/*
 * Compresses and decompresses data with the zlib deflate streams from PdfLL.Utils.Zlib. Decoding
 * first tries a strict pass. If that throws, a lenient pass returns whatever bytes were inflated
 * before the failure, so damaged streams still yield partial output.
 */
using System.IO;
using PdfLL.Utils.Zlib;

namespace PdfLL.Filters
{
    /// <summary>
    /// Implements FlateDecode filter.
    /// </summary>
    public class FlateDecodeFilter : PdfFilter
    {
        #region PdfFilter Members

        protected override byte[] Encode(byte[] data)
        {
            return FlateEncode(data);
        }

        protected override byte[] Decode(byte[] data)
        {
            byte[] decoded = FlateDecode(data, true);
            // A strict pass returns null only when inflation threw; an empty but successful result
            // is returned as is, without a retry.
            return decoded == null ? FlateDecode(data, false) : decoded;
        }

        private static byte[] FlateDecode(byte[] inp, bool strict)
        {
            using (MemoryStream memStream = new MemoryStream(inp))
            {
                using (ZInflaterInputStream zStream = new ZInflaterInputStream(memStream))
                {
                    using (MemoryStream outBuffer = new MemoryStream())
                    {
                        // The lenient pass reads one byte at a time, so every byte inflated before
                        // an exception has already been copied to outBuffer and is kept. With a
                        // larger block, the bytes of the read that failed may be lost.
                        byte[] block = new byte[strict ? 4 * 1023 : 1];
                        try
                        {
                            int n;
                            while ((n = zStream.Read(block, 0, block.Length)) > 0)
                            {
                                outBuffer.Write(block, 0, n);
                            }
                            zStream.Close();
                            outBuffer.Close();
                            return outBuffer.ToArray();
                        }
                        catch
                        {
                            if (strict)
                                return null;
                            return outBuffer.ToArray();
                        }
                    }
                }
            }
        }

        private static byte[] FlateEncode(byte[] data)
        {
            using (MemoryStream mem = new MemoryStream())
            {
                ZDeflaterOutputStream stLeft = new ZDeflaterOutputStream(mem);
                stLeft.Write(data, 0, data.Length);
                // Finish writes the remaining compressed data into mem before its bytes are copied
                // out.
                stLeft.Finish();
                return mem.ToArray();
            }
        }

        #endregion

        #region Constructors

        public FlateDecodeFilter(byte[] data)
            : base(data)
        {
        }

        #endregion
    }
}
