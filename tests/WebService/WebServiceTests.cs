/*
 * Integration tests for the signing service's REST interface, run in-process over HTTP on
 * loopback. xUnit builds one ServiceFixture for the test class. The fixture points the job and
 * profile folders at a scratch folder, picks a port, starts the hosts and builds the base Url.
 * Every test calls the service through Call, so their jobs, profiles and users share one running
 * service. Upload and FinalStatus submit a generated PDF and then poll until background processing
 * finishes. UploadSigningProfile must run before any upload that names that profile.
 */
using System;
using System.Diagnostics;
using System.IO;
using System.Linq;
using System.Net;
using System.Net.Sockets;
using System.Text;
using System.Text.RegularExpressions;
using System.Threading;
using System.Xml;
using ICSharpCode.SharpZipLib.Zip;
using NETCommon.Shell;
using renteBex.Tests.PdfLibs;
using WebService.Core;
using Xunit;

namespace renteBex.Tests.WebService
{
	/// <summary>
	/// The signing service (036) started behind its licence check through WSTApp's own calls, its
	/// HTTP hosts on a free loopback port; jobs and profiles go to a temporary folder. Dispose stops
	/// the processing and the hosts, and gives back the process-wide settings Init changed.
	/// </summary>
	public class ServiceFixture : IDisposable
	{
		public readonly string Folder = TestPdf.Folder();
		public readonly string Url;
		/// <summary>
		/// Field initialisers run before the constructor body calls WSTApp.Init, so these hold the
		/// log switches as they were before the service started.
		/// </summary>
		readonly bool[] logFlags = { Log.LogErrors, Log.LogWarnings, Log.LogInformation };
		readonly string tmpFolder = FileName.TmpFolderPath;

		public ServiceFixture()
		{
			WSTApp.Init();
			WSTApp.JobsFolder = Directory.CreateDirectory(Path.Combine(Folder, "jobs")).FullName;
			WSTApp.ProfilesFolder = Directory.CreateDirectory(Path.Combine(Folder, "profiles")).FullName;
			// Port 0 lets the OS choose a free port. The listener is stopped again before the
			// hosts start, so they can bind that same port.
			TcpListener free = new TcpListener(IPAddress.Loopback, 0);
			free.Start();
			App.Settings.WCFPort = ((IPEndPoint)free.LocalEndpoint).Port;
			free.Stop();
			App.Settings.WCFHost = "127.0.0.1";
			WSTApp.StartHosts();
			WSTApp.StartAdminHosts();
			// The base URL ends in a slash, so callers append paths without a leading one.
			Url = "http://127.0.0.1:" + App.Settings.WCFPort + "/" + App.AppName + "REST/";
		}

		public void Dispose()
		{
			// Processing is stopped before the hosts end. The folder goes last, and because the
			// jobs and profiles folders sit inside it, they are deleted with it.
			WSTApp.StopProcessing();
			WCFHost.EndHost();
			WCFHost.EndAdminHost();
			Log.LogErrors = logFlags[0];
			Log.LogWarnings = logFlags[1];
			Log.LogInformation = logFlags[2];
			FileName.TmpFolderPath = tmpFolder;
			Directory.Delete(Folder, true);
		}
	}

	public class WebServiceTests : IClassFixture<ServiceFixture>
	{
		readonly ServiceFixture service;

		public WebServiceTests(ServiceFixture service)
		{
			this.service = service;
		}

		/// <summary>
		/// Returns the response body decoded as ISO-8859-1, which maps every byte to one character,
		/// so a binary PDF result can still be checked as text. GetResponse throws on an error
		/// status, so a failing call fails the test.
		/// </summary>
		string Call(string path, string method = "GET", byte[] body = null, string contentType = "application/octet-stream")
		{
			HttpWebRequest request = (HttpWebRequest)WebRequest.Create(service.Url + path);
			request.Method = method;
			request.Timeout = 60000;
			if (body != null)
			{
				// Mono's web host dies on a stream upload labelled as JSON.
				request.ContentType = contentType;
				using (Stream s = request.GetRequestStream()) s.Write(body, 0, body.Length);
			}
			using (WebResponse response = request.GetResponse())
			using (StreamReader reader = new StreamReader(response.GetResponseStream(), Encoding.GetEncoding("iso-8859-1")))
				return reader.ReadToEnd();
		}

		byte[] Pdf()
		{
			// A fresh GUID file name keeps the PDFs that different tests write into the shared
			// folder apart.
			return File.ReadAllBytes(TestPdf.Make(service.Folder, Guid.NewGuid().ToString("N") + ".pdf", 595, 842, "Invoice"));
		}

		string Upload(string query)
		{
			string result = Call(query, "PUT", Pdf());
			Assert.Contains("\"Status\":2", result);
			// Takes the 36-character GUID from the JSON reply. If nothing matches, the result is
			// an empty string.
			return Regex.Match(result, "\"JobGuid\":\"([0-9a-f-]{36})\"").Groups[1].Value;
		}

		/// <summary>
		/// The job's status once the background processing has left Uploaded and Processing.
		/// </summary>
		int FinalStatus(string guid)
		{
			// 240 polls at 250 ms give about a minute. On timeout it returns 3, so any assertion
			// expecting a final status fails.
			for (int i = 0; i < 240; i++)
			{
				// The first run of digits in the reply is read as the status.
				int status = int.Parse(Regex.Match(Call("GetStatus?jobID=" + guid), @"\d+").Value);
				if (status != 2 && status != 3) return status;
				Thread.Sleep(250);
			}
			return 3;
		}

		/// <summary>
		/// A .pssx (zip) holding a profile that signs with a certificate made for the test.
		/// </summary>
		void UploadSigningProfile(string name)
		{
			// The certificate file is rewritten on each call. Its password "pw" has to match the
			// one given to CertificateSettings below.
			string pfx = Path.Combine(service.Folder, "signer.pfx");
			new PDFSign.SelfSignedCertificate
			{
				CN = "Service Signer", O = "Tests", OU = "", T = "", E = "", C = "DE", FriendlyName = "",
				ValidFrom = DateTime.Now.AddDays(-1), ValidTo = DateTime.Now.AddYears(1),
				KeySize = SignLib.Certificates.KeySize.KeySize2048Bit, Algorithm = SignLib.Certificates.SignatureAlgorithm.SHA256WithRSA
			}.SaveAsPfx(pfx, "pw");
			PDFSign.PDFSign sign = new PDFSign.PDFSign();
			sign.CertificateSettings = new PDFSign.CertificateSettings(pfx, "pw");
			XmlDocument profile = new XmlDocument();
			profile.LoadXml("<EngineSettings><Description>test</Description><PDFSign /></EngineSettings>");
			// The signer writes its settings into the empty PDFSign element inside the
			// EngineSettings wrapper.
			sign.SaveProfile(profile.DocumentElement["PDFSign"]);

			MemoryStream zip = new MemoryStream();
			// Disposing the ZipOutputStream finishes the archive before ToArray reads the bytes,
			// and MemoryStream.ToArray still works once the stream is closed.
			using (ZipOutputStream zs = new ZipOutputStream(zip))
			{
				zs.PutNextEntry(new ZipEntry(name + ".xml"));
				byte[] xml = Encoding.UTF8.GetBytes(profile.OuterXml);
				zs.Write(xml, 0, xml.Length);
			}
			// The reply is ignored here; the calling tests check the profile through later calls.
			Call("UploadProfile?profileName=" + name, "PUT", zip.ToArray());
		}

		[Fact]
		public void ProgramStopsAtTheLicenceCheck()
		{
			// Starts the built executable as its own process under mono, outside the fixture, so
			// the check the fixture passes through WSTApp is really run.
			ProcessStartInfo start = new ProcessStartInfo("mono", "\"" + Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "PDFSignService.exe") + "\"")
			{
				UseShellExecute = false, RedirectStandardError = true, RedirectStandardOutput = true
			};
			using (Process program = Process.Start(start))
			{
				// Standard error is read to its end before waiting, so a full pipe cannot stall
				// the child process.
				string error = program.StandardError.ReadToEnd();
				Assert.True(program.WaitForExit(60000));
				Assert.Equal(1, program.ExitCode);
				Assert.Contains("licence check refused", error);
			}
		}

		[Fact]
		public void UploadIsTakenAndItsStatusReported()
		{
			// The default profile names no certificate: the job ends in Error, with the reason.
			string guid = Upload("UploadJob?ext=pdf");
			// A job whose profile names no certificate reaches status 6.
			Assert.Equal(6, FinalStatus(guid));
			Assert.Contains("certificate", Call("GetJob?jobID=" + guid));
		}

		[Fact]
		public void PagesOfAnUploadedPdfAreCounted()
		{
			byte[] pdf = File.ReadAllBytes(TestPdf.Make(service.Folder, Guid.NewGuid().ToString("N") + ".pdf", 595, 842, "One", "Two", "Three"));
			// No polling is done here; the page count is asked for straight after the upload.
			string guid = Regex.Match(Call("UploadJob?ext=pdf", "PUT", pdf), "\"JobGuid\":\"([0-9a-f-]{36})\"").Groups[1].Value;
			Assert.Contains("\"GetNrOfPagesResult\":3", Call("GetNrOfPages?jobID=" + guid));
		}

		[Fact]
		public void ProfileUploadsAndIsListed()
		{
			UploadSigningProfile("listed");
			Assert.Contains("\"listed\"", Call("EnumProfiles"));
		}

		[Fact]
		public void ResultOfAFinishedJobIsFetched()
		{
			UploadSigningProfile("signer");
			string guid = Upload("UploadJobEx?ext=pdf&settingsName=signer&maxPage=0");
			Assert.Equal(4, FinalStatus(guid));
			string signed = Call("GetResultEx?jobID=" + guid + "&index=0&removeFile=false");
			Assert.StartsWith("%PDF", signed);
			Assert.Contains("/ByteRange", signed);
			// Fetching the result with removeFile=false moves the job's status from 4 to 5.
			Assert.Contains("\"GetStatusResult\":5", Call("GetStatus?jobID=" + guid));
			Assert.Matches("\"GetAvgSecPerPageResult\":\\d+", Call("GetAvgSecPerPage"));
		}

		[Fact]
		public void JobsAreEnumeratedInPages()
		{
			// The unique label filters out jobs from other tests sharing the service, so exactly
			// one job matches the "label*" pattern.
			string label = Guid.NewGuid().ToString("N");
			string guid = Upload("UploadJobEx3?ext=pdf&settingsName=&maxPage=0&outExts=&label=" + label);
			string jobEnum = Call("EnumJobs?pageSize=1&label=" + label + "*&userName=&status=0&createdFromTo=&processeedFromTo=&sortColumns=JobID DESC");
			Assert.Contains("\"TotalJobs\":1", jobEnum);
			string enumID = Regex.Match(jobEnum, "\"JobEnumID\":(\\d+)").Groups[1].Value;
			// With pageSize=1, page index 1 is expected to hold the single job uploaded above.
			Assert.Contains(guid, Call("EnumJobsGetPage?enumID=" + enumID + "&pageIndex=1"));
		}

		[Fact]
		public void MultipartUploadCarriesItsParameters()
		{
			// A form may send the same field twice; the upload is still taken.
			foreach (int repeats in new[] { 1, 2 })
			{
				MemoryStream body = new MemoryStream();
				string part = "--b0undary\r\nContent-Disposition: form-data; name=\"params\"\r\n\r\n"
					+ "{\"Ext\":\"pdf\",\"Label\":\"multi.pdf\",\"OutExts\":\"\",\"SettingsName\":\"\",\"WebCallback\":\"\",\"Priority\":3,\"MaxPage\":0}\r\n";
				// With repeats = 2, the params part is sent twice before the file part.
				byte[] head = Encoding.ASCII.GetBytes(string.Concat(Enumerable.Repeat(part, repeats)) + "--b0undary\r\n"
					+ "Content-Disposition: form-data; name=\"file\"; filename=\"multi.pdf\"\r\nContent-Type: application/pdf\r\n\r\n");
				body.Write(head, 0, head.Length);
				byte[] pdf = Pdf();
				body.Write(pdf, 0, pdf.Length);
				byte[] tail = Encoding.ASCII.GetBytes("\r\n--b0undary--\r\n");
				body.Write(tail, 0, tail.Length);
				string result = Call("UploadJobEx6", "PUT", body.ToArray(), "multipart/form-data; boundary=b0undary");
				Assert.Contains("\"JobLabel\":\"multi.pdf\"", result);
				Assert.Contains("\"Status\":2", result);
			}

			// Two files in a row under one field name stay two parts.
			string files = "--b0undary\r\nContent-Disposition: form-data; name=\"file\"; filename=\"a.txt\"\r\n\r\nA\r\n"
				+ "--b0undary\r\nContent-Disposition: form-data; name=\"file\"; filename=\"b.txt\"\r\n\r\nB\r\n--b0undary--\r\n";
			// The multipart parser is driven directly on a stream here, without the service.
			var parser = new HttpMultipartParser.MultipartFormDataParser(new MemoryStream(Encoding.ASCII.GetBytes(files)));
			Assert.Equal(new[] { "a.txt:A", "b.txt:B" }, parser.Files.Select(f => f.FileName + ":" + new StreamReader(f.Data).ReadToEnd()));
		}

		[Fact]
		public void AdminUserIsAddedAndListed()
		{
			// Deleting first keeps a user left over from another test from affecting AddUser. The
			// closing delete removes the user again.
			Call("admin/DeleteUser?userName=tester");
			Assert.Contains("true", Call("admin/AddUser?userName=tester&right=3", "POST", Encoding.UTF8.GetBytes("{\"password\":\"pw\"}"), "application/json"));
			Assert.Contains("\"Rights\":3,\"UserName\":\"tester\"", Call("admin/GetUsers"));
			Assert.Contains("true", Call("admin/ChangeUserPassword?userName=tester", "POST", Encoding.UTF8.GetBytes("{\"newPassword\":\"pw2\"}"), "application/json"));
			Call("admin/DeleteUser?userName=tester");
		}
	}
}
