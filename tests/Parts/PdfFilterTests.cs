/*
 * Tests the PdfLL Flate and ASCII85 filters: decoding known data, a round trip, partial output
 * from cut input and the exceptions for bad input.
 */
using System;
using System.Text;
using PdfLL.Filters;
using Xunit;

namespace renteBex.Tests.Parts
{
    public class PdfFilterTests
    {
        // zlib.compress(b"hello world")
        static readonly byte[] ZlibHelloWorld = {
            0x78, 0x9c, 0xcb, 0x48, 0xcd, 0xc9, 0xc9, 0x57, 0x28, 0xcf, 0x2f, 0xca, 0x49, 0x01, 0x00, 0x1a, 0x0b, 0x04, 0x5d };

        [Fact]
        public void FlateDecodeGivesBackZlibData()
        {
            // The bytes carry a zlib header and a checksum, not raw deflate data.
            Assert.Equal("hello world", Encoding.ASCII.GetString(new FlateDecodeFilter(ZlibHelloWorld).Decode()));
        }

        [Fact]
        public void FlateEncodeRoundTrips()
        {
            // 5000 repeated characters compress well, so the encoded form must be shorter.
            byte[] data = Encoding.ASCII.GetBytes(new string('a', 5000) + "end");
            byte[] encoded = new FlateDecodeFilter(data).Encode();
            Assert.True(encoded.Length < data.Length);
            Assert.Equal(data, new FlateDecodeFilter(encoded).Decode());
        }

        [Fact]
        public void FlateDecodeKeepsWhatInflatedBeforeADamagedTail()
        {
            byte[] big = Encoding.ASCII.GetBytes(new string('x', 20000));
            byte[] encoded = new FlateDecodeFilter(big).Encode();
            // Keeps only the first half of the encoded bytes. Decode must return what it inflated
            // so far instead of throwing.
            byte[] cut = new byte[encoded.Length / 2];
            Array.Copy(encoded, cut, cut.Length);
            byte[] partial = new FlateDecodeFilter(cut).Decode();
            Assert.NotEmpty(partial);
            Assert.True(partial.Length < big.Length);
        }

        [Fact]
        public void ASCII85DecodeGivesBackEncodedBytes()
        {
            // base64.a85encode(b"hello world!!") with the <~ ~> delimiters of PDF
            byte[] data = Encoding.ASCII.GetBytes("BOu!rD]j7B\nEbo80+T~>");
            // The newline inside the data must be skipped for the decode to give this text.
            Assert.Equal("hello world!!", Encoding.ASCII.GetString(new ASCII85DecodeFilter(data).Decode()));
        }

        [Fact]
        public void ASCII85ZIsFourZeroBytesAndBadInputThrows()
        {
            Assert.Equal(new byte[] { 0, 0, 0, 0, 0x68 }, new ASCII85DecodeFilter(Encoding.ASCII.GetBytes("zBE~>")).Decode());
            // The brace is outside the ASCII85 alphabet.
            Assert.Throws<ArgumentException>(() => new ASCII85DecodeFilter(Encoding.ASCII.GetBytes("BOu!{~>")).Decode());
            // After one full group of five characters, a single character is left, and that is not
            // a valid final group.
            Assert.Throws<ArgumentException>(() => new ASCII85DecodeFilter(Encoding.ASCII.GetBytes("BOu!rD~>")).Decode());
            Assert.Throws<NotSupportedException>(() => new ASCII85DecodeFilter(new byte[] { 1 }).Encode());
            // Empty input is rejected when the filter is built, not when it decodes.
            Assert.Throws<ArgumentNullException>(() => new FlateDecodeFilter(new byte[0]));
        }
    }
}
