/*
 * Exception used by the MAPI and Outlook engines for send failures, with empty, message, and
 * message-plus-cause constructors.
 */
using System;

namespace EmailEngines
{
    public class EmailEngineException : Exception
    {
        public EmailEngineException()
        {
        }

        public EmailEngineException(string message)
            : base(message)
        {
        }

        public EmailEngineException(string message, Exception innerException)
            : base(message, innerException)
        {
        }
    }
}
