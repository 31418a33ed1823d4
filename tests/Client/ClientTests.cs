using System;
using System.IO;
using System.Reflection;
using System.Threading;
using System.Windows.Forms;
using renteBex.Actions;
using renteBex.Tests.Core;
using renteBex.Tests.PdfLibs;
using Xunit;

namespace renteBex.Tests.Client
{
    /// <summary>
    /// The client as Program.Main runs it: its application context with the main form, in this
    /// process. The licence question is answered as a user would: Yes, go on unlicensed.
    /// </summary>
    public class ClientTests
    {
        /// <summary>
        /// The context's constructor runs the job (the licence question and the processing
        /// dialogs are modal) and leaves the exit to a timer, which is not waited for: under Mono
        /// Application.Exit would reach the first UI thread of the test process.
        /// </summary>
        static void RunClient(string processFilePath)
        {
            Assembly ui = typeof(renteBex.UI.MainFormClient).Assembly;
            ui.GetType("renteBex.UI.Program").GetProperty("IsClient").SetValue(null, true);
            Exception error = null;
            Thread thread = new Thread(() =>
            {
                try
                {
                    System.Windows.Forms.Timer answer = new System.Windows.Forms.Timer { Interval = 200 };
                    answer.Tick += (s, e) =>
                    {
                        Button yes = null;
                        foreach (Form f in System.Windows.Forms.Application.OpenForms)
                            foreach (Control c in f.Controls)
                                if (c is Button && c.Text.Replace("&", "") == "Yes")
                                    yes = (Button)c;
                        if (yes != null)
                            yes.PerformClick();
                    };
                    answer.Start();
                    Activator.CreateInstance(ui.GetType("renteBex.UI.renteBexContext"), BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic,
                        null, new object[] { CoreTests.App, processFilePath }, null);
                    answer.Dispose();
                }
                catch (Exception ex) { error = ex; }
            });
            thread.SetApartmentState(ApartmentState.STA);
            thread.IsBackground = true;
            thread.Start();
            Assert.True(thread.Join(TimeSpan.FromMinutes(2)));
            Assert.Null(error);
            // The client's thread has ended, so its form can take no more events of the
            // application that the other tests go on using: an Invoke on it would wait forever.
            BindingFlags field = BindingFlags.Instance | BindingFlags.NonPublic;
            foreach (string name in new[] { "StationeryChanged", "AutoRefreshStationery", "MonitoredDropZoneEvent" })
                typeof(renteBex.Core.Application).GetField(name, field).SetValue(CoreTests.App, null);
            typeof(renteBex.Core.renteBexPort).GetField("EndDocPort", field).SetValue(CoreTests.App.Port, null);
        }

        static string Configure(string folder)
        {
            renteBex.Core.Application app = CoreTests.App;
            app.Config.AskOptions = false;
            app.Config.DisplayStatus = false;
            app.Config.EnableFileQueue = false;
            string output = Path.Combine(folder, "out");
            IAction saveas = app.ClientActions["saveas"];
            saveas.Enabled = true;
            saveas.SetProperty("FolderPath", output);
            saveas.SetProperty("ShowSaveAs", false);
            saveas.SetProperty("Overwrite", true);
            return output;
        }

        [Fact]
        public void ProcessFileSwitchSavesThePdfWithTheDemoStamp()
        {
            string folder = TestPdf.Folder();
            string output = Configure(folder);
            string pdf = TestPdf.Make(folder, "letter.pdf", 595, 842, "Dear customer");

            string saved = Path.Combine(output, "letter.pdf");
            RunClient(pdf);

            Assert.True(File.Exists(saved));
            string text = TestPdf.Read(saved)[0];
            Assert.Contains("Dear customer", text);
            Assert.Contains("DEMO", text);
        }
    }
}
