using System;
using Org.BouncyCastle.Cms;
using Org.BouncyCastle.Tsp;

namespace SignLib.Timestamping
{
    /// <summary>
    /// An RFC 3161 timestamp token read from a signature.
    /// </summary>
    public class TimestampInfo
    {
        /// <param name="encodedToken">The encoded token; anything else throws</param>
        public TimestampInfo(byte[] encodedToken)
        {
            TimeStampTokenInfo info = new TimeStampToken(new CmsSignedData(encodedToken)).TimeStampInfo;
            Time = info.GenTime;
            if (info.Accuracy != null)
                Accuracy = new TimestampAccuracy
                {
                    Seconds = info.Accuracy.Seconds?.ToString(),
                    Milliseconds = info.Accuracy.Millis?.ToString(),
                    Microseconds = info.Accuracy.Micros?.ToString()
                };
        }

        /// <summary>
        /// The time the timestamping authority gave.
        /// </summary>
        public DateTime Time { get; private set; }

        /// <summary>
        /// The accuracy of Time; null when the authority gave none.
        /// </summary>
        public TimestampAccuracy Accuracy { get; private set; }
    }
}
