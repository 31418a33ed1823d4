/*
 * Internal serializable exception type that carries only a message string.
 */
using System;

namespace HttpMultipartParser
{
    [Serializable]
    internal class MultipartParseException : Exception
    {
        public MultipartParseException(string message) : base(message)
        { }
    }
}
