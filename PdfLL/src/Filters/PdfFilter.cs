/*
 * Base for PDF stream filters: it holds the raw bytes given at construction, and its public Encode
 * and Decode pass them to the subclass overrides.
 */
using System;

namespace PdfLL.Filters
{
    /// <summary>
    /// Implements PDF filter - handles encode/decode.
    /// </summary>
    public abstract class PdfFilter
    {
        protected abstract byte[] Encode(byte[] data);

        protected abstract byte[] Decode(byte[] data);

        public PdfFilter(byte[] data)
        {
            // An empty array is rejected the same way as null, with ArgumentNullException.
            if (data == null || data.Length == 0)
            {
                throw new ArgumentNullException("data");
            }

            this.data = data;
        }

        private byte[] data;
        public byte[] Data
        {
            get { return data; }
        }


        public byte[] Encode() { return Encode(this.Data); }

        public byte[] Decode() { return Decode(this.Data); }
        
    }
}
