/*
 * Decodes ASCII base-85 text into binary. Each run of five characters from '!' to 'u' is read as
 * base-85 digits and written as four big-endian bytes, 'z' stands for four zero bytes, and
 * whitespace is skipped. Decoding stops at the first '~' or at the end of input, and a leftover
 * group of two to four digits yields one to three bytes. Encoding is not supported and throws.
 */
using System;
using System.IO;

namespace PdfLL.Filters
{
    /// <summary>
    /// Implements ASCII85Decode filter.
    /// </summary>
    public class ASCII85DecodeFilter : PdfFilter
    {
        private static bool IsWhitespace(int ch)
        {
            return ch == 0 || // Null(NUL)
                    ch == 9 || // Horizontal Tab(HT)
                    ch == 10 || // Line Feed(LF)
                    ch == 12 || // Form Feed(FF)
                    ch == 13 || // Carriage Return(CR)
                    ch == 32;   // Space(SP)
        }

        #region PdfFilter Members

        protected override byte[] Encode(byte[] data)
        {
            throw new NotSupportedException();
        }

        protected override byte[] Decode(byte[] data)
        {
            MemoryStream outBuffer = new MemoryStream();
            // state counts the digits held in tuple for the current group; after the loop it must
            // be 0, 2, 3 or 4 for the input to be accepted.
            int state = 0;
            int[] tuple = new int[5];

            for (int i = 0; i < data.Length; ++i)
            {
                int ch = data[i] & 0xff;
                if(ch == '~')
                {
                    // This way EOD is produced and we can move to the next PDF object.
                    break;
                }

                if (IsWhitespace(ch))
                    continue;
                // 'z' counts only at a group boundary; inside a group it falls through to the
                // range check and throws, since 'z' lies above 'u'.
                if (ch == 'z' && state == 0)
                {
                    outBuffer.WriteByte(0);
                    outBuffer.WriteByte(0);
                    outBuffer.WriteByte(0);
                    outBuffer.WriteByte(0);
                    continue;
                }
                if (ch < '!' || ch > 'u')
                {
                    throw new ArgumentException("Illegal character in ASCII85Decode.");
                }
                tuple[state++] = ch - '!';
                if (state == 5)
                {
                    state = 0;
                    // Example: "9jqo^" gives digits 24, 73, 80, 78, 61, whose base-85 value
                    // 1298230816 is written as bytes 77, 97, 110, 32.
                    uint val = 0;
                    for (int k = 0; k < 5; ++k)
                        val = val * 85 + (uint)tuple[k];
                    outBuffer.WriteByte((byte)(val >> 24));
                    outBuffer.WriteByte((byte)(val >> 16));
                    outBuffer.WriteByte((byte)(val >> 8));
                    outBuffer.WriteByte((byte)val);
                }
            }

            uint b = 0;
            // A single leftover digit cannot carry a full byte, so it is rejected. For two to four
            // digits, the missing positions get a padding term and only the top one, two or three
            // bytes of the value are written.
            if (state == 1)
            {
                throw new ArgumentException("Illegal length in ASCII85Decode.");
            }
            else if (state == 2)
            {
                b = (uint)(tuple[0] * 85 * 85 * 85 * 85 + tuple[1] * 85 * 85 * 85 + 85 * 85 * 85 + 85 * 85 + 85);
                outBuffer.WriteByte((byte)(b >> 24));
            }
            else if (state == 3)
            {
                b = (uint)(tuple[0] * 85 * 85 * 85 * 85 + tuple[1] * 85 * 85 * 85 + tuple[2] * 85 * 85 + 85 * 85 + 85);
                outBuffer.WriteByte((byte)(b >> 24));
                outBuffer.WriteByte((byte)(b >> 16));
            }
            else if (state == 4)
            {
                b = (uint)(tuple[0] * 85 * 85 * 85 * 85 + tuple[1] * 85 * 85 * 85 + tuple[2] * 85 * 85 + tuple[3] * 85 + 85);
                outBuffer.WriteByte((byte)(b >> 24));
                outBuffer.WriteByte((byte)(b >> 16));
                outBuffer.WriteByte((byte)(b >> 8));
            }

            return outBuffer.ToArray();
        }

        #endregion

        #region Constructors

        public ASCII85DecodeFilter(byte[] data)
            : base(data)
        {
        }

        #endregion
    }
}
