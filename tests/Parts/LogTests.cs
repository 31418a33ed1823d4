using System.IO;
using System.Threading;
using Xunit;

namespace renteBex.Tests.Parts
{
    public class LogTests
    {
        [Fact]
        public void WritesQueuedEntriesToItsFileAndFiltersInformation()
        {
            string path = Path.Combine(Path.GetTempPath(), "renteBexTests_log_" + Path.GetRandomFileName() + ".txt");
            Log.LogFilePath = path;
            Log.Init<LE>("renteBex.Tests");
            Log.LogErrors = true;
            Log.LogInformation = false;

            Log.Error("failed {0}", 42);
            Log.Information("not written while LogInformation is off");
            string text = "";
            // Entries leave a queue and are not written at the call, so the file is polled for up
            // to about four seconds (200 × 20 ms). An IOException while the writer holds the file
            // counts as not yet written.
            for (int i = 0; i < 200 && !text.Contains("failed 42"); i++)
            {
                Thread.Sleep(20);
                try { text = File.ReadAllText(path); } catch (IOException) { }
            }

            Assert.Contains(";Error;failed 42;", text);
            Assert.DoesNotContain("not written", text);

            // Clear removes the log file itself.
            Log.Clear();
            Assert.False(File.Exists(path));
        }
    }
}
