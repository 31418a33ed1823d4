/*
 * Runs the email action end to end. Each test builds the action from an XML definition through the
 * shared ActionManager, writes a small PDF into its own temp folder, and runs it. For SMTP runs, a
 * loopback listener on a port the system picks is started first. ServeOnce answers one session on
 * a long-running task and records every command and message line, and the test searches that
 * record for the recipient, the solved subject, the attachment and any embedded content. The
 * action runs on a separate background thread with a plain synchronization context. Listeners are
 * stopped and temp folders deleted in finally blocks.
 */
using System;
using System.IO;
using System.Linq;
using System.Net;
using System.Net.Sockets;
using System.Text;
using System.Threading;
using System.Threading.Tasks;
using System.Windows.Forms;
using EmailEngines;
using renteBex.Actions;
using renteBex.Actions.Email;
using Xunit;

namespace renteBex.Tests.Email
{
    // Mono's WinForms is not safe to use from parallel test threads: these run alone.
    [CollectionDefinition("Email", DisableParallelization = true)]
    public class EmailCollection
    {
    }

    [Collection("Email")]
    public class EmailActionTests
    {
        /// <summary>
        /// Shared by every test in the class; only CreateAction uses it.
        /// </summary>
        static readonly ActionManager manager = new ActionManager();

        // Answers one SMTP session on 127.0.0.1 and returns what the client sent.
        private static Task<string> ServeOnce(TcpListener listener)
        {
            // LongRunning gives the blocking accept and read calls a thread of their own, so they
            // do not occupy a pool thread while the action's send is in flight.
            return Task.Factory.StartNew(() =>
            {
                var got = new StringBuilder();
                // Blocks until the action connects. Only one client is accepted per call, so a
                // second connection would get no answer.
                using (TcpClient client = listener.AcceptTcpClient())
                {
                    // If the client goes silent without QUIT, ReadLine throws after 20 seconds and
                    // the task faults. The test's later await then rethrows that error instead of
                    // hanging.
                    client.ReceiveTimeout = 20000;
                    var reader = new StreamReader(client.GetStream(), Encoding.ASCII);
                    // SMTP replies end in CRLF. AutoFlush pushes each reply out before the loop
                    // blocks on the next read; without it both sides would wait on each other.
                    var writer = new StreamWriter(client.GetStream(), Encoding.ASCII) { NewLine = "\r\n", AutoFlush = true };
                    // The client waits for this greeting before sending its first command, so it
                    // must be written before any read.
                    writer.WriteLine("220 test");
                    // The loop ends when the client closes the stream, or on QUIT below.
                    for (string line; (line = reader.ReadLine()) != null;)
                    {
                        got.AppendLine(line);
                        // Commands are matched case-insensitively on an upper-cased copy, while
                        // the recorded line keeps the client's spelling.
                        string cmd = line.ToUpperInvariant();
                        if (cmd.StartsWith("DATA"))
                        {
                            // After DATA, every line up to a lone "." is recorded as sent, headers
                            // and base64 parts included, so the assertions can search them. The
                            // terminating dot itself is not recorded, and the 250 below
                            // acknowledges the whole message.
                            writer.WriteLine("354 go");
                            while ((line = reader.ReadLine()) != null && line != ".")
                                got.AppendLine(line);
                        }
                        // Every command other than QUIT, such as EHLO, MAIL FROM or RCPT TO, gets
                        // 250. QUIT gets 221 and ends the session.
                        writer.WriteLine(cmd.StartsWith("QUIT") ? "221 bye" : "250 OK");
                        if (cmd.StartsWith("QUIT")) break;
                    }
                }
                // The recorded lines, each followed by the platform newline from AppendLine.
                return got.ToString();
            }, TaskCreationOptions.LongRunning);
        }

        // The action waits for the send to complete, pumping the messages of its thread. Mono's WinForms
        // context posts to the thread that used it first, here maybe another test's: the action runs on a
        // thread of its own with a plain context, which completes on the pool.
        private static void RunWithPlainContext(IAction act, string pdf, ActionContext ctx, System.Action onThread = null)
        {
            // Captured on the worker thread and rethrown on the caller's, so xUnit reports the
            // action's own exception.
            Exception error = null;
            var thread = new Thread(() =>
            {
                // Set before onThread and Run, so anything the action awaits resumes on the pool
                // rather than through a context left on this thread.
                SynchronizationContext.SetSynchronizationContext(new SynchronizationContext());
                try
                {
                    // Runs on the same thread just before Run. The interactive test uses it to
                    // start a WinForms timer that must tick in the message loop of the dialog this
                    // thread will show.
                    if (onThread != null) onThread();
                    act.Run(pdf, ctx);
                }
                catch (Exception ex) { error = ex; }
            }) { IsBackground = true };
            thread.Start();
            // A false Join means the action did not return within a minute; the assertion fails,
            // and the background thread is left behind without keeping the process alive.
            Assert.True(thread.Join(TimeSpan.FromMinutes(1)));
            if (error != null)
                throw error;
        }

        private static IAction CreateAction(string xml, string dir, out string pdf)
        {
            // The file name makes %FILENAME% solve to "Invoice 42", as the subject assertions
            // expect. The file holds only a minimal PDF header and end marker.
            pdf = Path.Combine(dir, "Invoice 42.pdf");
            File.WriteAllText(pdf, "%PDF-1.4\n%%EOF\n");
            IAction act = manager.CreateInstanceOf("email");
            // Init comes before ReadFromXml, so the values in the XML are read into an initialised
            // action.
            act.Init();
            var doc = new System.Xml.XmlDocument();
            doc.LoadXml(xml);
            act.ReadFromXml(doc.DocumentElement);
            return act;
        }

        private static string TempDir()
        {
            // A random folder name keeps runs and tests from sharing files.
            string dir = Path.Combine(Path.GetTempPath(), "renteBexTests_mail_" + Path.GetRandomFileName());
            Directory.CreateDirectory(dir);
            return dir;
        }

        [Fact]
        public async Task BatchRunSendsThePdfBySmtpWithSolvedSubjectAndEmbeddedImage()
        {
            string dir = TempDir();
            string logo = Path.Combine(dir, "logo.png");
            // Only a few bytes. Their base64 turns up in the session only if the image was
            // embedded.
            File.WriteAllBytes(logo, new byte[] { 137, 80, 78, 71, 1, 2, 3 });
            // Port 0 lets the system choose a free port, which is read back from LocalEndpoint
            // into the smtp element of the XML.
            var listener = new TcpListener(IPAddress.Loopback, 0);
            listener.Start();
            try
            {
                // Started before the action runs, so the accept is already waiting when the action
                // connects.
                Task<string> session = ServeOnce(listener);
                // Escaped so the HTML survives as the text of the template-html element. A
                // relative image comes before the absolute path of the logo.
                string body = System.Security.SecurityElement.Escape("<p>Hi</p><img src=\"rel.png\"><img src=\"" + logo + "\">");
                string xml = "<action><type>email</type><subject>%FILENAME% for %CUSTOMER%</subject><attname>Doc_%FILENAME%</attname><engine>2</engine>"
                    + "<recipients><recipient><address>buyer@example.com</address><type>0</type></recipient></recipients>"
                    + "<body><format>html</format><template-html>" + body + "</template-html></body>"
                    + "<signature><enabled>True</enabled><format>html</format><template-html>&lt;b&gt;Sig&lt;/b&gt;</template-html></signature>"
                    + "<smtp><server>127.0.0.1</server><port>" + ((IPEndPoint)listener.LocalEndpoint).Port + "</port><sender>office@example.com</sender></smtp></action>";
                string pdf;
                IAction act = CreateAction(xml, dir, out pdf);
                // IsBatch marks a run without the compose dialog, unlike the interactive test.
                // %CUSTOMER% is solved from the Variables added next.
                var ctx = new ActionContext { IsBatch = true, ActionDefinition = xml, Variables = new VariableCollection() };
                ctx.Variables.Add(new Variable { Name = "CUSTOMER", Value = "ACME" });
                ctx.Props.WriteBool("EmailAddFileToAtt", true);

                RunWithPlainContext(act, pdf, ctx);

                // WhenAny returns the session only if the SMTP session ends within 30 seconds;
                // otherwise the delay wins and Assert.Same fails instead of the await hanging.
                Assert.Same(session, await Task.WhenAny(session, Task.Delay(30000)));
                string sent = await session;
                Assert.Contains("RCPT TO:<buyer@example.com>", sent);
                Assert.Contains("Subject: Invoice 42 for ACME", sent);
                Assert.Contains("Doc_Invoice 42.pdf", sent);
                // The 15-byte PDF encodes to 20 base64 characters, and the 7-byte logo to 12. Both
                // are short enough to stay on one line, so a plain Contains finds them.
                Assert.Contains(Convert.ToBase64String(File.ReadAllBytes(pdf)), sent);
                // The local image goes out embedded although a relative one comes first.
                Assert.Contains(Convert.ToBase64String(File.ReadAllBytes(logo)), sent);
                // The HTML signature is expected after the body, behind a br tag.
                Assert.Contains("<br /><b>Sig</b>", sent);
            }
            finally
            {
                listener.Stop();
                Directory.Delete(dir, true);
            }
        }

        [Fact]
        public async Task InteractiveRunSendsWhatTheComposeDialogHolds()
        {
            string dir = TempDir();
            var listener = new TcpListener(IPAddress.Loopback, 0);
            listener.Start();
            try
            {
                Task<string> session = ServeOnce(listener);
                // No recipients are given, so the address comes only from the compose dialog.
                string xml = "<action><type>email</type><subject>Template</subject><engine>2</engine>"
                    + "<smtp><server>127.0.0.1</server><port>" + ((IPEndPoint)listener.LocalEndpoint).Port + "</port><sender>office@example.com</sender></smtp></action>";
                string pdf;
                IAction act = CreateAction(xml, dir, out pdf);
                // An empty ActionContext is not a batch run, so the action opens its MailForm on
                // the worker thread.
                RunWithPlainContext(act, pdf, new ActionContext(), () =>
                {
                    // A WinForms timer ticks in the message loop of the thread that started it.
                    // That loop is the compose dialog's loop on this same thread. The timer polls
                    // every 200 ms.
                    var timer = new System.Windows.Forms.Timer { Interval = 200 };
                    timer.Tick += (s, e) =>
                    {
                        MailForm form = Application.OpenForms.OfType<MailForm>().FirstOrDefault();
                        // The dialog is not open yet; try again on the next tick.
                        if (form == null) return;
                        timer.Stop();
                        // Takes the first TextBox in the form's control order as the recipient
                        // field.
                        form.Controls.OfType<TextBox>().First().Text = "typed@example.com";
                        // The placeholder is solved at send, giving "Typed Invoice 42" in the
                        // subject.
                        form.Subject = "Typed %FILENAME%";
                        form.Controls.OfType<Button>().First(b => b.Text == "Send").PerformClick();
                        // The dialog's loop put in the WinForms context.
                        SynchronizationContext.SetSynchronizationContext(new SynchronizationContext());
                    };
                    timer.Start();
                });

                Assert.Same(session, await Task.WhenAny(session, Task.Delay(30000)));
                string sent = await session;
                Assert.Contains("RCPT TO:<typed@example.com>", sent);
                Assert.Contains("Subject: Typed Invoice 42", sent);
                Assert.Contains("filename=\"Invoice 42.pdf\"", sent);
                // The action's own Subject keeps the XML value, so what the dialog edits applies
                // to this send only.
                Assert.Equal("Template", act.GetProperty("Subject"));
            }
            finally
            {
                listener.Stop();
                Directory.Delete(dir, true);
            }
        }

        [Fact]
        public void TheNoAttachmentOptionIsWrittenBack()
        {
            string dir = TempDir();
            try
            {
                string pdf;
                // Only no-attach is set; the value must survive the read and write round trip.
                IAction act = CreateAction("<action><type>email</type><no-attach>True</no-attach></action>", dir, out pdf);
                var text = new StringWriter();
                // Fragment conformance lets the writer accept output that is not a complete
                // document with a single root.
                using (var writer = System.Xml.XmlWriter.Create(text, new System.Xml.XmlWriterSettings { ConformanceLevel = System.Xml.ConformanceLevel.Fragment }))
                    act.WriteToXml(writer, true);
                // The option is written back with the same element name and text it was read with.
                Assert.Contains("<no-attach>True</no-attach>", text.ToString());
            }
            finally
            {
                Directory.Delete(dir, true);
            }
        }

        [Fact]
        public void ABadAddressOrAMissingMailProgramFailsTheRun()
        {
            string dir = TempDir();
            try
            {
                // No listener is started, and the address cannot be parsed. The expected
                // FormatException shows the run fails on the address before any connection is
                // made.
                string xml = "<action><type>email</type><engine>2</engine><smtp><server>127.0.0.1</server></smtp>"
                    + "<recipients><recipient><address>not an address</address></recipient></recipients></action>";
                string pdf;
                IAction act = CreateAction(xml, dir, out pdf);
                var ctx = new ActionContext { IsBatch = true, ActionDefinition = xml };
                // Run is called on the test thread directly, since this case fails before any send
                // is waited on.
                var ex = Assert.Throws<ActionException>(() => act.Run(pdf, ctx));
                Assert.IsType<FormatException>(ex.InnerException);

                // The MAPI engine: MAPI32 doesn't load here, and the engine reports it.
                xml = "<action><type>email</type><engine>0</engine><silent>True</silent>"
                    + "<recipients><recipient><address>buyer@example.com</address></recipient></recipients></action>";
                // Silent mode on the other engine, with a valid recipient, so the only failure
                // left is loading the mail library.
                act = CreateAction(xml, dir, out pdf);
                // This error arrives as an EmailEngineException, not wrapped in ActionException as
                // in the SMTP case.
                var mapiEx = Assert.Throws<EmailEngineException>(() => act.Run(pdf, new ActionContext()));
                Assert.IsType<DllNotFoundException>(mapiEx.InnerException);
            }
            finally
            {
                Directory.Delete(dir, true);
            }
        }
    }
}
