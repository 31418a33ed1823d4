/*
 * Drives the running application shared through CoreTests.App. One test sends a PDF through the
 * remote interface and catches it at the document port's end event. The other enables a stationery
 * plugin from the configuration and looks for its stationery in the list.
 */
using System.IO;
using System.Linq;
using Microsoft.Win32;
using renteBex.Core;
using renteBex.Interface;
using renteBex.Tests.PdfLibs;
using Xunit;

namespace renteBex.Tests.Core
{
    /// <summary>
    /// Another program drives the running client through renteBex.Interface over the client API.
    /// </summary>
    public class ClientApiTests
    {
        [Fact]
        public void ProcessFileAndAQueryGoThroughTheRunningClient()
        {
            Application app = CoreTests.App;
            Application.RegisterWebService();
            string folder = TestPdf.Folder();
            string pdf = TestPdf.Make(folder, "sent.pdf", 595, 842, "Hello");
            string received = null;
            // The handler records the path the port finished with; the final assertion reads it
            // straight after ProcessFile returns, with no wait.
            app.Port.EndDocPort += (s, e) => received = e.FilePath;

            renteBexRemoteServer server = new renteBexRemoteServer();
            // The server must report ready within the wait before it is asked anything.
            Assert.True(server.WaitWhileReady(20));
            Assert.True(server.IsClient());
            Assert.True(server.ProcessFile(pdf, ""));
            Assert.Equal(pdf, received);
        }

        [Fact]
        public void SampleStationeryPluginFromTheConfigJoinsTheList()
        {
            Application app = CoreTests.App;
            string folder = TestPdf.Folder();
            TestPdf.Make(folder, "Letterhead.pdf", 595, 842, "ACME");
            // The sample plugin takes its stationery folder from this per-user registry value.
            Registry.SetValue(@"HKEY_CURRENT_USER\Software\Example Vendor\renteBexSamplePlugin", "StatFolder", folder);
            app.Config.StationeryPluginPath = Path.Combine(System.AppDomain.CurrentDomain.BaseDirectory, "SampleStationeryPlugin.dll");
            app.Config.EnableStationeryPlugin = true;
            try
            {
                app.ActivateStationeryPlugin();
                app.RefreshStationeries();
                Assert.Contains(app.Stationeries.Cast<renteBex.Actions.Stationery.Stationery>(), s => s.IsPlugin && s.FilePath == Path.Combine(folder, "Letterhead.pdf"));
            }
            finally
            {
                // Runs even when the assertion fails, so the shared application does not keep the
                // plugin enabled for other tests.
                app.Config.EnableStationeryPlugin = false;
                app.ActivateStationeryPlugin();
                app.RefreshStationeries();
            }
        }
    }
}
