/*
 * Exercises the PDFSign library and the tools built on it, using a two-page PDF and a self-signed
 * certificate that each test makes anew in its own temp folder. Most tests save a visible
 * signature profile named test and sign through it, either directly, through the sign2 action or
 * through the printer plug-in. The output is then checked with iTextSharp and BouncyCastle.
 * VerifiedSignatures is the shared check: it recomputes every signature over its byte range and
 * counts the signers that verify.
 */
using System;
using System.IO;
using System.Linq;
using System.Net;
using System.Net.Sockets;
using System.Text;
using System.Windows.Forms;
using System.Xml;
using iTextSharp.text.pdf;
using Microsoft.Win32;
using Org.BouncyCastle.Cms;
using Org.BouncyCastle.X509;
using renteBex.Actions;
using renteBex.Tests.PdfLibs;
using Xunit;

namespace renteBex.Tests.Sign
{
    /// <summary>
    /// The plug-in test runs its own message loop, so no other test's windows may run beside it.
    /// </summary>
    [CollectionDefinition("Sign", DisableParallelization = true)]
    public class SignCollection { }

    /// <summary>
    /// PDF signing (031) with a certificate the code makes itself, the Sign2 action (015), the
    /// printer plug-in start (005) and the printer profile library (032).
    /// </summary>
    [Collection("Sign")]
    public class SignTests : IDisposable
    {
        /// <summary>
        /// xUnit makes a new instance for each test and calls Dispose after it. So every test
        /// starts with a fresh folder, PDF and certificate, and the folder is deleted afterwards.
        /// </summary>
        readonly string folder = TestPdf.Folder();
        readonly string pdf;
        readonly string pfx;

        public SignTests()
        {
            pdf = TestPdf.Make(folder, "doc.pdf", 595, 842, "Page one", "Page two");
            pfx = Path.Combine(folder, "signer.pfx");
            new PDFSign.SelfSignedCertificate
            {
                // The CN is the name that VerifiedSignatures and the signer-name check expect.
                // Validity starts a day back, so the certificate is already valid when signing.
                // The pfx password pw is the one the profile uses.
                CN = "Test Signer", O = "Tests", OU = "", T = "", E = "", C = "DE", FriendlyName = "",
                ValidFrom = DateTime.Now.AddDays(-1), ValidTo = DateTime.Now.AddYears(1),
                KeySize = SignLib.Certificates.KeySize.KeySize2048Bit, Algorithm = SignLib.Certificates.SignatureAlgorithm.SHA256WithRSA
            }.SaveAsPfx(pfx, "pw");
            // This is a static setting, so every profile saved or loaded by name during the test
            // goes to this test's folder.
            PDFSign.PDFSign.ProfilesFolder = folder;
        }

        public void Dispose()
        {
            Directory.Delete(folder, true);
        }

        /// <summary>
        /// A visible signature profile with the test certificate, saved as "test".
        /// </summary>
        PDFSign.PDFSign SaveProfile()
        {
            PDFSign.PDFSign sign = new PDFSign.PDFSign();
            sign.CertificateSettings = new PDFSign.CertificateSettings(pfx, "pw");
            sign.SignatureVisible = true;
            // With PagesToSign 1-$, the first test finds the field on page one and appearance
            // resources on page two of the two-page document.
            sign.AppearanceSettings.PagesToSign = "1-$";
            sign.SaveProfile("test");
            return sign;
        }

        /// <summary>
        /// The PKCS#7 of every signature checks against its byte range, with the signer's key.
        /// </summary>
        static int VerifiedSignatures(byte[] signed, string password = null)
        {
            // With a password the file is opened as an encrypted one; the password is passed as
            // ASCII bytes.
            PdfReader reader = password == null ? new PdfReader(signed) : new PdfReader(signed, Encoding.ASCII.GetBytes(password));
            int verified = 0;
            foreach (string name in reader.AcroFields.GetSignatureNames())
            {
                PdfDictionary dic = reader.AcroFields.GetSignatureDictionary(name);
                PdfArray range = dic.GetAsArray(PdfName.Byterange);
                MemoryStream data = new MemoryStream();
                // ByteRange holds offset and length pairs. Their bytes together, the whole file
                // except the Contents string, are the data the signature was made over.
                for (int i = 0; i < range.Size; i += 2)
                    data.Write(signed, range.GetAsNumber(i).IntValue, range.GetAsNumber(i + 1).IntValue);
                // Contents is padded beyond the PKCS#7 structure. Reading one ASN.1 object and
                // encoding it again keeps only the structure, which is what goes to CmsSignedData
                // along with the detached data.
                byte[] contents = new Org.BouncyCastle.Asn1.Asn1InputStream(dic.GetAsString(PdfName.Contents).GetOriginalBytes()).ReadObject().GetEncoded();
                CmsSignedData cms = new CmsSignedData(new CmsProcessableByteArray(data.ToArray()), contents);
                foreach (SignerInformation signer in cms.GetSignerInfos().GetSigners())
                {
                    // The signer's certificate comes from those embedded in the signature. The
                    // first CN part of its subject must be CN=Test Signer, and it must verify the
                    // signature. Each such signer counts once, so one field with one signer gives
                    // 1.
                    X509Certificate cert = cms.GetCertificates().EnumerateMatches(signer.SignerID).First();
                    Assert.Equal("CN=Test Signer", cert.SubjectDN.ToString().Split(',').First(p => p.StartsWith("CN=")));
                    Assert.True(signer.Verify(cert));
                    verified++;
                }
                // The signature must also reach the end of the file, so nothing was appended after
                // signing.
                Assert.True(reader.AcroFields.SignatureCoversWholeDocument(name));
            }
            return verified;
        }

        [Fact]
        public void AProfileSignsAPdfWithASignatureThatVerifies()
        {
            // The profile is saved and then loaded into a new object, so signing runs on what was
            // read back from the folder.
            SaveProfile();
            PDFSign.PDFSign sign = new PDFSign.PDFSign();
            sign.LoadProfile("test");
            string signed = Path.Combine(folder, "signed.pdf");
            Assert.True(sign.Sign(pdf, signed, ""));

            byte[] bytes = File.ReadAllBytes(signed);
            Assert.Equal(1, VerifiedSignatures(bytes));
            // The visible signature's field is on the first page, and its appearance on the second.
            PdfReader reader = new PdfReader(bytes);
            Assert.Equal(1, reader.GetPageN(1).GetAsArray(PdfName.Annots).Size);
            Assert.NotNull(reader.GetPageN(2).GetAsDict(PdfName.Resources).GetAsDict(PdfName.Xobject));
            // The signer is the certificate's holder.
            string field = reader.AcroFields.GetSignatureNames()[0];
            Assert.Equal("Test Signer", reader.AcroFields.GetSignatureDictionary(field).GetAsString(PdfName.Name).ToUnicodeString());
        }

        [Fact]
        public void AnOlderProfileWithOnePageNumberSignsThatPage()
        {
            XmlDocument profile = new XmlDocument();
            // An older profile has both a pages and a page attribute. PagesToSign must end up as
            // the page attribute's single number, 3.
            profile.LoadXml("<PDFSign><appearance pages=\"2\" page=\"3\"/></PDFSign>");
            PDFSign.AppearanceSettings appearance = new PDFSign.AppearanceSettings();
            appearance.LoadFromXmlElement(profile.DocumentElement);
            Assert.Equal("3", appearance.PagesToSign);
        }

        [Fact]
        public void TheDefaultProfileSignsWithTheCertificateItCreates()
        {
            // No profile has been saved in the fresh folder, yet a default profile is listed, and
            // signing with it gives exactly one signature.
            Assert.Equal(new[] { "default" }, PDFSign.PDFSign.GetProfiles());
            PDFSign.PDFSign sign = new PDFSign.PDFSign();
            sign.LoadProfile("default");
            string signed = Path.Combine(folder, "signed.pdf");
            Assert.True(sign.Sign(pdf, signed, ""));
            Assert.Single(new PdfReader(signed).AcroFields.GetSignatureNames());
        }

        [Fact]
        public void APageOneProfileStaysOnPageOneWithoutASampleDocument()
        {
            // The viewer gets page 1, an empty sample document path and the test profile, and must
            // still report page 1.
            using (PDFSign.LayoutViewer viewer = new PDFSign.LayoutViewer("1", System.Drawing.PointF.Empty, "", SaveProfile(), "", false, false))
                Assert.Equal("1", viewer.GetPages());
        }

        [Fact]
        public void AnEncryptedSignedPdfOpensOnlyWithItsPassword()
        {
            PDFSign.PDFSign sign = SaveProfile();
            // PDF/A does not allow encryption, so the profile turns PDF/A off before asking for
            // AES-256.
            sign.Pdfa = false;
            sign.EncryptDocument = true;
            sign.SecuritySettings.Level = PDFSign.SecuritySettings.EncLevel.AES_256;
            sign.SecuritySettings.OpenPassword = "open";
            sign.SecuritySettings.MasterPassword = "master";
            string signed = Path.Combine(folder, "encrypted.pdf");
            sign.Sign(pdf, signed, "");

            byte[] bytes = File.ReadAllBytes(signed);
            // The file cannot be opened without a password, and with the open password its one
            // signature verifies.
            Assert.ThrowsAny<Exception>(() => new PdfReader(bytes));
            Assert.Equal(1, VerifiedSignatures(bytes, "open"));
        }

        [Fact]
        public void AnUnreachableTimestampServerFailsTheSigning()
        {
            // Port 0 lets the system pick a free port. The listener is stopped at once, so nothing
            // answers there and the timestamp request fails.
            TcpListener listener = new TcpListener(IPAddress.Loopback, 0);
            listener.Start();
            int port = ((IPEndPoint)listener.LocalEndpoint).Port;
            listener.Stop();

            PDFSign.PDFSign sign = SaveProfile();
            sign.ApplyTimeStamp = true;
            sign.TimeStampSettings.Url = "http://127.0.0.1:" + port + "/tsa";
            string signed = Path.Combine(folder, "stamped.pdf");
            // The failure reaches the caller as a WebException, and no output file is left behind.
            Assert.Throws<WebException>(() => sign.Sign(pdf, signed, ""));
            Assert.False(File.Exists(signed));
        }

        [Fact]
        public void ASignatureFieldGoesOnTheGivenPage()
        {
            SignLib.Pdf.PdfSignature signature = new SignLib.Pdf.PdfSignature();
            signature.LoadPdfDocument(pdf);
            // Page numbers are one-based here: 2 is the second page, which gets one annotation
            // while the first gets none.
            PdfReader reader = new PdfReader(signature.AddSignatureField("field", 2, new System.Drawing.Rectangle(50, 50, 100, 40)));
            Assert.Null(reader.GetPageN(1).GetAsArray(PdfName.Annots));
            Assert.Equal(1, reader.GetPageN(2).GetAsArray(PdfName.Annots).Size);
        }

        [Fact]
        public void TheSign2ActionSignsTheFileInPlace()
        {
            SaveProfile();
            string definition = "<action><type>sign2</type><profile-name>test</profile-name><profiles-folder>"
                + folder + "</profiles-folder></action>";
            // The action reads its profile name and profiles folder from the definition XML and
            // signs the input file itself, which is then checked.
            using (IAction action = new ActionManager().CreateInstanceOf("sign2"))
                action.Run(pdf, new ActionContext { IsBatch = true, ActionDefinition = definition });
            Assert.Equal(1, VerifiedSignatures(File.ReadAllBytes(pdf)));
        }

        [Fact]
        public void AFileThatNeedsPdfaLeavesTheActionsEncryptionOnForTheNextFile()
        {
            PDFSign.PDFSign sign = SaveProfile();
            sign.Pdfa = false;
            sign.EncryptDocument = true;
            // The changed profile is saved over test, so the action loads it with encryption on
            // and PDF/A off.
            sign.SaveProfile("test");
            string definition = "<action><type>sign2</type><profile-name>test</profile-name><profiles-folder>"
                + folder + "</profiles-folder></action>";
            using (IAction action = new ActionManager().CreateInstanceOf("sign2"))
            {
                // This file needs PDF/A level 1, and it opens and verifies without a password. Yet
                // IsSecurityEnabled is still true afterwards, so the next file would be encrypted
                // again.
                action.Run(pdf, new ActionContext { IsBatch = true, ActionDefinition = definition, PdfANeededLevel = 1 });
                Assert.Equal(1, VerifiedSignatures(File.ReadAllBytes(pdf)));
                Assert.True((bool)action.GetProperty("IsSecurityEnabled"));
            }
        }

        [Fact]
        public void ThePluginStartSavesThePrintersSettings()
        {
            // The registry key under the current user where the plug-in keeps this printer's
            // settings; the finally block deletes it.
            const string key = @"SOFTWARE\Northwind Labs\PDFSignPrinterProfile\Test Printer";
            SaveProfile();
            var profile = new PdfSignPrinterProfile.PrinterProfile();
            profile.SetProfilesFolder("Test Printer", folder);
            profile.SetPrinterProfile("Test Printer", "test");
            try
            {
                // Declared first so that the handler can remove itself. On each idle pass it looks
                // for the plug-in's FConfig window. Once the window is found, it unsubscribes, so
                // it acts only once, and posts a tick of cbSelectProfile and a click of btOK to
                // that window.
                EventHandler edit = null;
                edit = (o, e) =>
                {
                    Form form = Application.OpenForms.Cast<Form>().FirstOrDefault(f => f is eDocPluginPdfSign.FConfig);
                    if (form == null)
                        return;
                    Application.Idle -= edit;
                    form.BeginInvoke((MethodInvoker)(() =>
                    {
                        ((CheckBox)form.Controls.Find("cbSelectProfile", true)[0]).Checked = true;
                        ((Button)form.Controls.Find("btOK", true)[0]).PerformClick();
                    }));
                };
                // A thread of its own, as the program's: no quit message of an earlier test waits there.
                System.Threading.Thread program = new System.Threading.Thread(() =>
                {
                    // Application.Idle is raised per thread, so the handler is attached on the
                    // thread that runs the plug-in's entry point, with the printer name as its
                    // only argument.
                    Application.Idle += edit;
                    typeof(eDocPluginPdfSign.FConfig).Assembly.EntryPoint.Invoke(null, new object[] { new[] { "Test Printer" } });
                });
                // STA is needed for WinForms. A background thread does not keep the test process
                // alive if the window never closes.
                program.SetApartmentState(System.Threading.ApartmentState.STA);
                program.IsBackground = true;
                program.Start();
                Assert.True(program.Join(TimeSpan.FromMinutes(1)));

                using (RegistryKey rk = Registry.CurrentUser.OpenSubKey(key))
                    Assert.Equal("yes", rk.GetValue("AllowSelectProfile"));
                Assert.Equal("test", profile.GetPrinterProfile("Test Printer"));
                Assert.Equal(folder, profile.GetProfilesFolder("Test Printer"));
                Assert.Equal(1, profile.GetProfileCount("Test Printer", folder));
                // The port driver's stand-in (stubs/ole32) has no printer on its port.
                Assert.Equal(0, profile.GetPrinterCount());
                Assert.Equal("", profile.GetPrinterName(0));
            }
            finally
            {
                // Passing false means no exception is thrown when the key is already gone.
                Registry.CurrentUser.DeleteSubKeyTree(key, false);
            }
        }
    }
}
