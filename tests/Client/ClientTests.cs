using System;
using System.Diagnostics;
using System.IO;
using System.Linq;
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
        /// Application.Exit would reach the first UI thread of the test process. Without a file,
        /// the program runs its message loop while whileRunning does the user's part.
        /// </summary>
        static void RunClient(string processFilePath, System.Action<Form> whileRunning = null)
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
                    ApplicationContext context = (ApplicationContext)Activator.CreateInstance(ui.GetType("renteBex.UI.renteBexContext"), BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic,
                        null, new object[] { CoreTests.App, processFilePath }, null);
                    if (whileRunning != null)
                    {
                        Form form = (Form)context.GetType().GetProperty("Form").GetValue(context);
                        new Thread(() =>
                        {
                            try { whileRunning(form); }
                            catch (Exception ex) { error = ex; }
                            // A quit posted while a dialog of the job is open would end only the dialog's loop.
                            for (int i = 0; i < 600 && (bool)form.Invoke(new Func<bool>(() => System.Windows.Forms.Application.OpenForms.Cast<Form>().Any(f => f.Modal))); i++)
                                Thread.Sleep(100);
                            // Mono posts the quit to the context's main form, or else to the first UI thread.
                            form.BeginInvoke(new MethodInvoker(() => { context.MainForm = form; context.ExitThread(); }));
                        }) { IsBackground = true }.Start();
                        System.Windows.Forms.Application.Run(context);
                    }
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

        /// <summary>
        /// Runs body on a UI thread of its own, as the program shows a form.
        /// </summary>
        static void OnUiThread(System.Action body)
        {
            Exception error = null;
            Thread ui = new Thread(() =>
            {
                try { body(); }
                catch (Exception ex) { error = ex; }
            });
            ui.SetApartmentState(ApartmentState.STA);
            ui.IsBackground = true;
            ui.Start();
            Assert.True(ui.Join(TimeSpan.FromMinutes(1)));
            Assert.Null(error);
        }

        /// <summary>
        /// The options dialog previews a PDF whose first page is landscape: the page lies across,
        /// its text (72 pt from the left, 100 pt from the top) in the top left quarter.
        /// </summary>
        [Fact]
        public void OptionsDialogPreviewsALandscapePage()
        {
            string pdf = TestPdf.Make(TestPdf.Folder(), "wide.pdf", 842, 595, "Wide page");
            System.Drawing.Bitmap page = null;
            OnUiThread(() =>
            {
                using (var frm = new renteBex.UI.AskOptionsForm(pdf, false) { AutomaticPreview = true })
                {
                    frm.Show();
                    System.Windows.Forms.Application.DoEvents();
                    BindingFlags field = BindingFlags.Instance | BindingFlags.NonPublic;
                    object control = typeof(renteBex.UI.AskOptionsForm).GetField("pdfViewer", field).GetValue(frm);
                    var viewer = (Vintasoft.Imaging.UI.ImageViewer)control.GetType().GetField("viewer", field).GetValue(control);
                    page = viewer.Image.GetAsBitmap();
                }
            });
            Assert.True(page.Width > page.Height);
            int w = page.Width / 2;
            Assert.Contains(Enumerable.Range(0, w * page.Height / 2), i => page.GetPixel(i % w, i / w).R < 128);
        }

        /// <summary>
        /// A printed document: the port of the running program hands the file that
        /// renteBexHandler.exe names to the client, which saves it and tells the handler to exit.
        /// The handler waits only while a process named renteBex.UI runs; this test process has
        /// another name, so a copy of sleep carries that name.
        /// </summary>
        [Fact]
        public void HandlerHandsAPrintedFileToTheRunningProgramAndExits()
        {
            string folder = TestPdf.Folder();
            string output = Configure(folder);
            string pdf = TestPdf.Make(folder, "printed.pdf", 595, 842, "Printed page");
            string named = Path.Combine(folder, "renteBex.UI");
            File.Copy("/bin/sleep", named);

            using (Process running = Process.Start(named, "120"))
            {
                try
                {
                    RunClient(null, form =>
                    {
                        string handler = Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "renteBexHandler.exe");
                        using (Process p = Process.Start("mono", "\"" + handler + "\" \"" + pdf + "\" 1"))
                            Assert.True(p.WaitForExit(60000));
                    });
                }
                finally { running.Kill(); }
            }
            Assert.Contains("Printed page", TestPdf.Read(Path.Combine(output, "printed.pdf"))[0]);
        }

        /// <summary>
        /// Several files at once (as the monitored drop-zone folder hands them) go into the queue;
        /// the user opens the queue window and processes it: one PDF with all their pages.
        /// </summary>
        [Fact]
        public void TwoFilesInTheQueueAreProcessedAsOnePdf()
        {
            string folder = TestPdf.Folder();
            string output = Configure(folder);
            string[] files = { TestPdf.Make(folder, "first.pdf", 595, 842, "One"), TestPdf.Make(folder, "second.pdf", 595, 842, "Two", "Three") };
            CoreTests.App.Q.Clear();

            RunClient(null, form =>
            {
                form.Invoke(new MethodInvoker(() => ((renteBex.UI.MainFormClient)form).ReceiveFilesUI(files)));
                form.Invoke(new MethodInvoker(() =>
                {
                    Form queue = System.Windows.Forms.Application.OpenForms.OfType<renteBex.UI.QueueForm>().Single();
                    ((ToolStripButton)typeof(renteBex.UI.QueueForm).GetField("btnProcess", BindingFlags.Instance | BindingFlags.NonPublic).GetValue(queue)).PerformClick();
                }));
                for (int i = 0; i < 600 && !(Directory.Exists(output) && Directory.GetFiles(output, "*.pdf").Length > 0); i++)
                    Thread.Sleep(100);
            });

            var pages = TestPdf.Read(Directory.GetFiles(output, "*.pdf").Single());
            Assert.Equal(3, pages.Count);
            Assert.Contains("One", pages[0]);
            Assert.Contains("Three", pages[2]);
        }

        /// <summary>
        /// The port drops a job whose file is missing, yet releases the handler that waits for it.
        /// </summary>
        [Fact]
        public void HandlerGivenAMissingFileEndsWhileTheProgramRuns()
        {
            Assert.NotNull(CoreTests.App.Port);
            string folder = TestPdf.Folder();
            string named = Path.Combine(folder, "renteBex.UI");
            File.Copy("/bin/sleep", named);
            string handler = Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "renteBexHandler.exe");
            using (Process running = Process.Start(named, "120"))
            using (Process p = Process.Start("mono", "\"" + handler + "\" \"" + Path.Combine(folder, "missing.pdf") + "\" 1"))
            {
                try { Assert.True(p.WaitForExit(30000)); }
                finally { running.Kill(); if (!p.HasExited) p.Kill(); }
            }
        }

        [Fact]
        public void DropZoneClosedFromItsOwnMenuStaysClosedAtTheNextStart()
        {
            Configure(TestPdf.Folder());
            CoreTests.App.Config.ShowDropZone = true;

            RunClient(null, form => form.Invoke(new MethodInvoker(() =>
            {
                Form zone = System.Windows.Forms.Application.OpenForms.OfType<renteBex.UI.DropZoneForm>().Single();
                zone.Controls[0].ContextMenuStrip.Items[0].PerformClick();
                Assert.False(((ToolStripMenuItem)typeof(renteBex.UI.MainFormClient).GetField("mnuShowDropZone", BindingFlags.Instance | BindingFlags.NonPublic).GetValue(form)).Checked);
            })));

            Assert.False(CoreTests.App.Config.ShowDropZone);
            Assert.Empty(System.Windows.Forms.Application.OpenForms.OfType<renteBex.UI.DropZoneForm>());
        }

        /// <summary>
        /// The action-list editor and the hot-folder dialog, as shown: each fits a 1280x1024
        /// screen, and no control of their own starts outside its parent.
        /// </summary>
        [Fact]
        public void ActionListEditorAndHotFolderDialogFitA1280x1024Screen()
        {
            OnUiThread(() =>
            {
                foreach (Form form in new Form[] { new renteBex.UI.ActionListEditorFrm(new renteBex.Core.ActionCollection(true), true, true, true), new renteBex.UI.FolderForm(null) })
                    using (form)
                    {
                        form.Show();
                        Assert.True(form.Width <= 1280 && form.Height <= 1024, form.Name + " " + form.Size);
                        AssertInside(form);
                    }
            });
        }

        /// <summary>
        /// A hot folder whose actions stand against their order: the dialog shows them and leaves
        /// the client's profile alone, OK is refused with a warning, and the folder keeps its
        /// settings when the dialog is then closed.
        /// </summary>
        [Fact]
        public void HotFolderDialogRefusingActionsOutOfOrderLeavesTheFolderAsItWas()
        {
            var doc = new System.Xml.XmlDocument();
            doc.LoadXml("<folder><name>kept</name><actions><action><type>run</type><enabled>true</enabled></action><action><type>security</type><enabled>true</enabled></action></actions></folder>");
            renteBex.Core.renteBexFolder folder = CoreTests.App.Folders.CreateElement();
            folder.ReadFromXml(doc.DocumentElement);
            folder.FolderPath = folder.ErrorFolder = TestPdf.Folder();
            CoreTests.App.Folders.Add(folder);
            string profile = Path.Combine(CoreTests.App.Config.ActionProfileFolder, CoreTests.App.Config.CurrentActionProfile + ".xml");
            string saved = File.ReadAllText(profile);
            bool warned = false;
            try
            {
                OnUiThread(() =>
                {
                    using (var form = new renteBex.UI.FolderForm(folder))
                    using (var answer = new System.Windows.Forms.Timer { Interval = 200 })
                    {
                        answer.Tick += (s, e) =>
                        {
                            foreach (Form f in System.Windows.Forms.Application.OpenForms.Cast<Form>().Where(f => f.Modal).ToArray())
                            {
                                warned = true;
                                f.Controls.OfType<Button>().First().PerformClick();
                            }
                        };
                        form.Show();
                        BindingFlags field = BindingFlags.Instance | BindingFlags.NonPublic;
                        ((TextBox)typeof(renteBex.UI.FolderForm).GetField("txtFolderName", field).GetValue(form)).Text = "changed";
                        var actions = (Control)typeof(renteBex.UI.FolderForm).GetField("actionSettingsControl1", field).GetValue(form);
                        ((TabControl)actions.Parent.Parent).SelectedTab = (TabPage)actions.Parent;
                        answer.Start();
                        ((Button)typeof(renteBex.UI.FolderForm).GetField("btnOk", field).GetValue(form)).PerformClick();
                        Assert.NotEqual(DialogResult.OK, form.DialogResult);
                    }
                });
                Assert.True(warned);
                Assert.Equal("kept", folder.Name);
                Assert.Equal(saved, File.ReadAllText(profile));
            }
            finally
            {
                CoreTests.App.Folders.Remove(folder);
            }
        }

        /// <summary>
        /// The action list, when shown, loads the user's current profile and leaves its file as it
        /// was.
        /// </summary>
        [Fact]
        public void ActionListShownLoadsTheCurrentProfileAndKeepsItsFile()
        {
            renteBex.Core.renteBexConfig config = CoreTests.App.Config;
            string current = config.CurrentActionProfile;
            string path = Path.Combine(config.ActionProfileFolder, "mine.xml");
            var mine = new renteBex.Core.ActionCollection(true);
            string chosen = mine[mine.Count - 1].Name;
            foreach (IAction a in mine) a.Enabled = a.Name == chosen;
            mine.SaveToFile(path);
            string saved = File.ReadAllText(path);
            string[] enabled = null;
            config.CurrentActionProfile = "mine";
            try
            {
                OnUiThread(() =>
                {
                    using (Form form = new Form())
                    {
                        var control = new renteBex.Core.UI.ActionSettingsControl();
                        form.Controls.Add(control);
                        form.Show();
                        enabled = control.Actions.Where(a => a.Enabled).Select(a => a.Name).ToArray();
                    }
                });
                Assert.Equal(saved, File.ReadAllText(path));
                Assert.Equal(new[] { chosen }, enabled);
            }
            finally
            {
                config.CurrentActionProfile = current;
                File.Delete(path);
            }
        }

        /// <summary>
        /// A new profile keeps the unsaved edits of the profile that is left, as choosing another
        /// profile does.
        /// </summary>
        [Fact]
        public void ANewProfileKeepsTheEditsOfTheProfileLeft()
        {
            renteBex.Core.renteBexConfig config = CoreTests.App.Config;
            string current = config.CurrentActionProfile;
            new renteBex.Core.ActionCollection(true).SaveToFile(Path.Combine(config.ActionProfileFolder, "left.xml"));
            config.CurrentActionProfile = "left";
            string edited = null;
            try
            {
                OnUiThread(() =>
                {
                    using (Form form = new Form())
                    using (var answer = new System.Windows.Forms.Timer { Interval = 200 })
                    {
                        var control = new renteBex.Core.UI.ActionSettingsControl();
                        form.Controls.Add(control);
                        form.Show();
                        IAction first = control.Actions[0];
                        first.Enabled = !first.Enabled;
                        edited = first.Name;
                        answer.Tick += (s, e) =>
                        {
                            foreach (Form f in System.Windows.Forms.Application.OpenForms.Cast<Form>().Where(f => f.Modal).ToArray())
                            {
                                f.Controls.OfType<TextBox>().Single().Text = "fresh";
                                f.Controls.OfType<Button>().First(b => b.Text == "OK").PerformClick();
                            }
                        };
                        answer.Start();
                        typeof(renteBex.Core.UI.ActionSettingsControl).GetMethod("btnNewProfile_Click", BindingFlags.Instance | BindingFlags.NonPublic).Invoke(control, new object[] { control, EventArgs.Empty });
                    }
                });
                Assert.Equal("fresh", config.CurrentActionProfile);
                var left = new renteBex.Core.ActionCollection(false);
                left.LoadFromFile(Path.Combine(config.ActionProfileFolder, "left.xml"), true);
                Assert.NotEqual(new renteBex.Core.ActionCollection(true)[edited].Enabled, left[edited].Enabled);
            }
            finally
            {
                config.CurrentActionProfile = current;
                File.Delete(Path.Combine(config.ActionProfileFolder, "left.xml"));
                File.Delete(Path.Combine(config.ActionProfileFolder, "fresh.xml"));
            }
        }

        /// <summary>
        /// A processing dialog that is not shown closes by itself when its run fails, here on a
        /// file that is no PDF, as it does after a run with errors.
        /// </summary>
        [Fact]
        public void HiddenProcessingDialogClosesWhenItsRunFails()
        {
            string broken = Path.Combine(TestPdf.Folder(), "broken.pdf");
            File.WriteAllText(broken, "no pdf");
            bool stuck = false;
            OnUiThread(() =>
            {
                using (var form = new renteBex.UI.ProcessClientForm(broken, (renteBex.Actions.Stationery.Stationery)null, "", null))
                using (var watchdog = new System.Windows.Forms.Timer { Interval = 20000 })
                {
                    watchdog.Tick += (s, e) => { stuck = true; form.Close(); };
                    watchdog.Start();
                    form.ShowDialog();
                }
            });
            Assert.False(stuck);
        }

        static void AssertInside(Control parent)
        {
            foreach (Control c in parent.Controls)
            {
                Assert.True(c.Right <= parent.ClientSize.Width && c.Top < parent.ClientSize.Height, parent.Name + "/" + c.Name + " " + c.Bounds + " in " + parent.ClientSize);
                // An action's own page is laid out by its plug-in.
                if (!(c is UserControl) || c is renteBex.Core.UI.ActionSettingsControl)
                    AssertInside(c);
            }
        }
    }
}
