/*
 * Checks the static Log. The test points it at a random temp file and initialises it, then polls
 * the file, because entries reach it only after a delay. Errors are written and information
 * entries are dropped while LogInformation is off. An entry made while another stream locks the
 * file is still written once the lock is released, and Clear removes the file.
 */
using System.IO;
using System.Threading;
using Xunit;

namespace renteBex.Tests.Parts
{
    public class LogTests
    {
        static string ReadWhenWritten(string path, string entry)
        {
            string text = "";
            // Up to 200 tries 20 ms apart, about four seconds. IOException while the file is
            // missing or locked is ignored and retried. The last text read is returned even if the
            // entry never appears, so the assertion reports it.
            for (int i = 0; i < 200 && !text.Contains(entry); i++)
            {
                Thread.Sleep(20);
                try { text = File.ReadAllText(path); } catch (IOException) { }
            }
            return text;
        }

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
            string text = ReadWhenWritten(path, "failed 42");

            Assert.Contains(";Error;failed 42;", text);
            Assert.DoesNotContain("not written", text);

            // An entry logged while another writer holds the file waits for it.
            using (new FileStream(path, FileMode.Open, FileAccess.ReadWrite, FileShare.None))
            {
                Log.Error("while held");
                Thread.Sleep(200);
            }
            Assert.Contains(";Error;while held;", ReadWhenWritten(path, "while held"));

            Log.Clear();
            Assert.False(File.Exists(path));
        }
    }
}
