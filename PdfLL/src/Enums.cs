namespace PdfLL
{
    public enum Compatibility
    {
        /// <summary>
        /// Unknown takes value 0. The versions follow in ascending order from 1.
        /// </summary>
        Unknown,
        Pdf10,
        Pdf11,
        Pdf12,
        Pdf13,
        Pdf14,
        Pdf15,
        Pdf16,
        Pdf17
    }

    /// <summary>
    /// Describes how we decode objects from source.
    /// </summary>
    public enum DecodeOptions
    {
        /// <summary>
        /// None leaves objects as raw strings. Default uses PDFDocEncoding and/or parses content
        /// objects.
        /// </summary>
        None,               // Just return string - object will be represented as string.
        Default,            // PdfDocEncoding and/or content object parsing
        WinAnsiEncoding,    // decode string - Windows Latin 1 encoding
        MacRomanEncoding,   // decode string - Macintosh encoding
        StandardEncoding,   // decode string - Standard encoding
        PDFDocEncoding      // decode string - PDFDocEncoding
    }

    /// <summary>
    /// PDF delimiter.
    /// </summary>
    public enum Delimiter : byte
    {
        /// <summary>
        /// Values are the raw byte codes, so they can be compared directly with input bytes.
        /// </summary>
        LeftPar = (byte)'(', // begin string
        RightPar = (byte)')', // end string
        LT = (byte)'<', // begin hex string or begin dictionary
        GT = (byte)'>', // end hex string or end dictionary
        LeftSqPar = (byte)'[',  // array begin
        RightSqPar = (byte)']', // array end
        LeftBr = (byte)'{', // reserved
        RightBr = (byte)'}', // reserved
        Slash = (byte)'/',  // name begin
        Percent = (byte)'%' // comment begin
    }

    public enum PdfObjectType
    {
        PdfNull,
        PdfBoolean,
        PdfNumber,
        PdfString,
        PdfStream,
        PdfName,
        PdfIndirectReference,
        PdfDictionary,
        PdfArray
    }

    public enum WhiteSpace : byte
    {
        /// <summary>
        /// Leading zeros are plain decimal in C#, not octal, so 009 is 9 and 012 is 12.
        /// </summary>
        Null = 000, // null character - \0(0)
        Tab = 009, // horizontal tab - \t(9)
        LF = 010, // line feed - \n(10=0x0A)
        FF = 012, // form feed - \f(12=0x0C)
        CR = 013, // carriage return - \r(13=0x0D)
        SP = 032 // space(32=0x20)
    }
}
