/*
 * Checks MIMETypes.FindMIMEType on known and unknown file extensions.
 */
using Xunit;

namespace renteBex.Tests.Parts
{
    public class MIMETypesTests
    {
        [Fact]
        public void FindsTheTypeByTheLastExtensionIgnoringCase()
        {
            // Only the last extension counts, and the upper-case PDF still matches.
            Assert.Equal("application/pdf", MIMETypes.MIMETypes.FindMIMEType(@"C:\docs\invoice.2024.PDF").ToString());
            // Only gz decides the type; tar is ignored.
            Assert.Equal("application/gzip", MIMETypes.MIMETypes.FindMIMEType("archive.tar.gz").ToString());
        }

        [Fact]
        public void UnknownExtensionFallsBackToOctetStream()
        {
            Assert.Equal("application/octet-stream", MIMETypes.MIMETypes.FindMIMEType("file.nosuchext").ToString());
        }
    }
}
