/*
 * Static helpers for a PDF processing pipeline, shared through a partial class. The string helpers
 * find, replace or strip %area-…% and other %-delimited placeholders in templates and email
 * addresses. HandleError takes a failed input file: it copies it into an error folder, writes a
 * log row to a database and to a semicolon-separated text file, removes the source files, and may
 * send an email built from a template. AddStationery first runs RepairPDF, then stamps underlay
 * and overlay pages onto a document, sets its metadata and saves it with retries. The other
 * helpers check pages against a page list, compare items when sorting a merge, walk condition
 * trees, match a PDF against layout templates and do small geometry steps.
 */
using System;
using System.Collections.Generic;
using System.Windows.Forms;
using System.Drawing;
using Vintasoft.Imaging;
using VintaPlugin;
using System.Net.Mail;
using System.IO;
using PDFmdx;
using System.Text;
using System.Data.SqlClient;
using System.Security.Cryptography;
using System.Windows.Forms.VisualStyles;
using Vintasoft.Barcode;
using System.Reflection;
using Vintasoft.Imaging.Pdf.Tree;
using System.Web;
using PdfNET;
using System.Net.Cache;

namespace PDFmdx
{
    public partial class PDFmdxHelper
	{
		/// <summary>
		/// Returns the text between the last '(' and the last ')', e.g. "Total (42)" gives "42"; a
		/// '(' at index 0 or after the ')' leaves the text unchanged.
		/// </summary>
		public static string TrimPerc(string text)
		{
			int o = text.LastIndexOf('(');
			int e = text.LastIndexOf(')');
			// The strict 0 < o means a string that starts with '(' is never cut.
			if ((0 < o) && (o < e))
			{
				text = text.Substring(o + 1, e - o - 1);
			}
			return text;
		}

		/// <summary>
		/// Replaces each closed %area-…% token with before + after + separator, searching
		/// case-insensitively; the loop stops when no token is left or one has no closing '%'.
		/// </summary>
		static string TrimUnsolvedFields(string s, string before, string after, string separator)
		{
			int i = -1;
			string f = "%area-";
			// The search restarts from the start after every replacement, so each pass removes the
			// first remaining token.
			while ((i = s.ToLower().IndexOf(f)) >= 0)
			{
				int j = s.IndexOf('%', i + 1);
				if (j < 0)
				{
					break;
				}
				if (j > i)
				{
					s = s.Substring(0, i) + before + after + separator + s.Substring(j + 1);
				}
			}
			return s;
		}

		/// <summary>
		/// Removes each closed %area-…% token entirely, e.g. "Dear %AREA-NAME%," becomes "Dear ,";
		/// an unclosed token and anything after it are kept.
		/// </summary>
		static string TrimUnsolvedFields(string s)
		{
			int i = -1;
			string f = "%area-";
			while ((i = s.ToLower().IndexOf(f)) >= 0)
			{
				int j = s.IndexOf('%', i + 1);
				if (j < 0)
				{
					break;
				}
                if (j > i)
                {
					s = s.Substring(0, i) + s.Substring(j + 1);
                }
			}
			return s;
		}

		/// <summary>
		/// Splitting on '%' puts placeholder names at odd indexes, so "a%X%b%Y%c" with fields {X}
		/// gives "ab%Y%c": listed names are dropped and the others are rebuilt with their '%'
		/// signs.
		/// </summary>
		public static string TrimCustomFields(string text, List<string> fields)
		{
			string[] f = text.Split('%');
			text = "";
			for (int i = 0; i < f.Length; i++)
			{
				if (i % 2 == 1)
				{
					bool b = false;
					foreach (string s in fields)
					{
						if (s == f[i])
						{
							b = true;
							break;
						}
					}
					if (!b)
					{
						text = text + "%" + f[i] + "%";
					}
				}
				else
				{
					text += f[i];
				}
			}
			return text;
		}

		/// <summary>
		/// Handles a failed file and returns the path of its copy in the error folder, or "" when
		/// nothing was copied. Steps run in a fixed order: copy, database log, text log, deleting
		/// sources, then email. Failures in the copy or log steps are kept in reason and added to
		/// the email text.
		/// </summary>
		static string HandleError(int errCode, DateTime start, ErrorData errorData, string file, PDFExport exports, bool tested, string errFolder, string errLog, string error, bool dataOnly, string replacePath, bool primary, bool count, string origFile, bool skip = false, bool skipCopy = false)
		{
			// A process id of 0 only shows the error in a message box; no copy, log or email
			// happens.
			if (errorData.procId == 0)
			{               
				MessageBox.Show(error);
				return "";
            }
			// %DATE% in the folder becomes the current date as yyyyMMdd, so errors are grouped
			// into one folder per day.
			errFolder = errFolder.Replace("%DATE%", DateTime.Now.ToString("yyyyMMdd"));
			// For a log path with %DATE%, the file name is kept and the path climbs to the first
			// parent without %DATE%, e.g. C:\logs\%DATE%\x\err.csv becomes C:\logs\err.csv.
			if (errLog.Contains("%DATE%"))
			{
				string f = Path.GetFileName(errLog);
				errLog = Path.GetDirectoryName(errLog);
                errLog = Path.GetDirectoryName(errLog);
				while (errLog.Contains("%DATE%"))
				{
                    errLog = Path.GetDirectoryName(errLog);
                }
                errLog = Path.Combine(errLog, f);
			}
			string folder = "";
			// No error folder or a missing source file means nothing to copy, so the method
			// returns "" before logging or emailing.
			if (errFolder.Length == 0 || !File.Exists(file))
			{
				return "";
            }
			string reason = "";
			string newPath = errFolder + "\\" + Path.GetFileName(file);
			// For a secondary file the copy takes the name of replacePath instead of the working
			// file.
			if (!primary && replacePath.Length > 0)
			{
				newPath = errFolder + "\\" + Path.GetFileName(replacePath);
			}
			try
			{
				Directory.CreateDirectory(Path.GetDirectoryName(newPath));
                // With count set, an existing name gets the first free suffix, e.g. invoice.pdf,
                // then invoice_1.pdf, invoice_2.pdf.
                if (count)
                {
                    if (File.Exists(newPath))
                    {
						int i = 1;
						while (true)
						{
							string s = Path.Combine(Path.GetDirectoryName(newPath), Path.GetFileNameWithoutExtension(newPath) + "_" + i.ToString() + Path.GetExtension(newPath));
							if (!File.Exists(s))
							{
								newPath = s;
								break;
							}
							i++;
                        }
                    }
                }
                // With skipCopy set, newPath is still logged and returned, though no file is
                // written there.
                if (!skipCopy)
				{
					File.Copy(file, newPath, true);
                    if ((exports != null && exports.Errors) && tested)
					{
						Exports(newPath, exports, tested);
					}
				}
				folder = newPath;
				string initialPath = file;
				if (!primary && replacePath.Length > 0)
				{
					initialPath = replacePath;
				}
				global::PDFmdxHelper.DBParams db = new global::PDFmdxHelper.DBParams();
				db.LoadFromXml(Environment.GetFolderPath(Environment.SpecialFolder.CommonApplicationData) + "\\PDFmdx\\DbParams.xml");
				DateTime end = DateTime.Now;
				// The database row is written only when the saved parameters enable both database
				// use and error logging.
				if (db.errLog && db.useDb)
				{
					using (global::PDFmdxHelper.DBHelper dbh = new global::PDFmdxHelper.DBHelper())
					{
						if (dbh.Connect(db.dbSource, db.dbName, db.integrated, db.dbUser, db.dbPassword))
						{
							dbh.CreateLog(db.errName);
							dbh.WriteLog(db.errName, errCode, errorData.procId, start, end, errorData.wsName, errorData.userName, errorData.template, errorData.layout, "ERROR", origFile, newPath, error, errorData.jobId, errorData.jobName, errorData.jobDesc);
                        }
					}
				}
				// One row per error: ids, names, the original and copied paths split into full
				// path, base name and folder, the message, start and end times, duration in
				// seconds and the code.
				string line = errorData.procId.ToString() + ";" + errorData.wsName + ";" + errorData.userName + ";";
				line += errorData.template + ";" + errorData.layout + ";ERROR;" + origFile + ";" + Path.GetFileNameWithoutExtension(origFile) + ";";
				line += Path.GetDirectoryName(origFile) + ";" + newPath + ";" + Path.GetFileNameWithoutExtension(newPath) + ";" + Path.GetDirectoryName(newPath) + ";";
				line += error + ";" + start.ToString("yyyy.MM.dd HH:mm:ss") + ";" + end.ToString("yyyy.MM.dd HH:mm:ss") + ";" + (end - start).TotalSeconds.ToString("0.00") + ";" + errCode.ToString() + ";\r\n";
				File.AppendAllText(errLog, line, Encoding.UTF8);

                // Unless skip is set, a secondary file, or a primary one whose path equals
                // origFile (case-insensitive), is deleted; a primary run that is not data-only
                // also deletes replacePath.
                if (!skip)
				{
					if (!primary || origFile.ToLower() == file.ToLower())
					{
						if (File.Exists(file))
						{
							File.Delete(file);
                        }
					}
					if (!dataOnly & primary)
					{
						if (File.Exists(replacePath))
						{
							File.Delete(replacePath);
                        }
					}
				}
			}	
            catch (Exception e1)
            {
				// A failure in copying, logging or deleting is recorded here and the email step
				// still runs.
				reason = DateTime.Now.ToString() + ";" + file + ";" + e1.Message + "\r\n";
			}
			try
			{
				bool send = false;
                send = Settings.GetValue("send-error-emails", "false") == "true";
				// Mail goes out only when the setting is "true" and the error template file exists
				// in the email settings folder.
				if (send && File.Exists(EmailSettings.BaseFolder + "\\error.erx"))
				{
					EmailSettings settings = new EmailSettings();
					settings.Name = "";
					settings.LoadTemplate();
                    if (settings.To != null && settings.To.Length > 0)
                    {
                        // Unresolved %area-…% tokens are removed first, so only the fixed
                        // placeholders below stay to be filled.
                        settings.Subject = TrimUnsolvedFields(settings.Subject);
                        settings.TextBody = TrimUnsolvedFields(settings.TextBody);
                        settings.HtmlBody = TrimUnsolvedFields(settings.HtmlBody);
                        string date = DateTime.Now.ToString("yyyy/MM/dd");
                        settings.Subject = settings.Subject.Replace("%DATE%", date);
                        settings.TextBody = settings.TextBody.Replace("%DATE%", date);
                        settings.HtmlBody = settings.HtmlBody.Replace("%DATE%", date);
                        string time = DateTime.Now.ToString("HH:mm:ss");
                        settings.Subject = settings.Subject.Replace("%TIME%", time);
                        settings.TextBody = settings.TextBody.Replace("%TIME%", time);
                        settings.HtmlBody = settings.HtmlBody.Replace("%TIME%", time);
                        string userName = Environment.UserName;
                        settings.Subject = settings.Subject.Replace("%USERNAME%", userName);
                        settings.TextBody = settings.TextBody.Replace("%USERNAME%", userName);
                        settings.HtmlBody = settings.HtmlBody.Replace("%USERNAME%", userName);
                        string machine = Environment.MachineName;
                        settings.Subject = settings.Subject.Replace("%WSNAME%", machine);
                        settings.TextBody = settings.TextBody.Replace("%WSNAME%", machine);
                        settings.HtmlBody = settings.HtmlBody.Replace("%WSNAME%", machine);
						string basename = Path.GetFileNameWithoutExtension(file);
						settings.Subject = settings.Subject.Replace("%FILENAME%", origFile);
						settings.TextBody = settings.TextBody.Replace("%FILENAME%", origFile);
						settings.HtmlBody = settings.HtmlBody.Replace("%FILENAME%", origFile);
						settings.Subject = settings.Subject.Replace("%PROCESS_ID%", errorData.procId.ToString());
                        settings.TextBody = settings.TextBody.Replace("%PROCESS_ID%", errorData.procId.ToString());
                        settings.HtmlBody = settings.HtmlBody.Replace("%PROCESS_ID%", errorData.procId.ToString());
						settings.Subject = settings.Subject.Replace("%JOB_ID%", errorData.jobId.ToString());
						settings.TextBody = settings.TextBody.Replace("%JOB_ID%", errorData.jobId.ToString());
						settings.HtmlBody = settings.HtmlBody.Replace("%JOB_ID%", errorData.jobId.ToString());
						settings.Subject = settings.Subject.Replace("%JOB_NAME%", errorData.jobName);
						settings.TextBody = settings.TextBody.Replace("%JOB_NAME%", errorData.jobName);
						settings.HtmlBody = settings.HtmlBody.Replace("%JOB_NAME%", errorData.jobName);
						settings.Subject = settings.Subject.Replace("%JOB_DESC%", errorData.jobDesc);
						settings.TextBody = settings.TextBody.Replace("%JOB_DESC%", errorData.jobDesc);
						settings.HtmlBody = settings.HtmlBody.Replace("%JOB_DESC%", errorData.jobDesc);
						settings.Subject = settings.Subject.Replace("%FILEPATH%", dataOnly ? replacePath : file);
                        settings.TextBody = settings.TextBody.Replace("%FILEPATH%", dataOnly ? replacePath : file);
                        settings.HtmlBody = settings.HtmlBody.Replace("%FILEPATH%", dataOnly ? replacePath : file);
                        error += "\r\n";
                        if (reason.Length > 0)
                        {
                            error += reason + "\r\n";
                        }
                        // %EMAIL-ERRORS% gets the message, plus the exception text from the
                        // logging step if there was one.
                        settings.HtmlBody = settings.HtmlBody.Replace("%EMAIL-ERRORS%", error);
                        settings.TextBody = settings.TextBody.Replace("%EMAIL-ERRORS%", error);
                        // Attachments are the template's own files, the error copy if it exists,
                        // and a temporary text file holding the error text.
                        List<string> att = new List<string>(settings.Attachments);
                        if (File.Exists(newPath))
                        {
                            att.Add(newPath);
                        }
						// If the temporary file cannot be written, it is left out of the
						// attachments and the mail is still sent.
						string f1 = Path.GetTempPath() + "PDFmdxErrors.txt";
						try
						{
                            if (File.Exists(f1))
                            {
                                File.Delete(f1);
                            }
							File.WriteAllText(f1, error);
							att.Add(f1);
						}
						catch
						{
                        }
                        int port = 25;
                        string from = Settings.GetValue("email-address", "");
						if (settings.CustomFrom)
						{
							from = settings.From;
						}
                        int.TryParse(Settings.GetValue("smtp-port", "25"), out port);
                        // A custom address in the error data replaces only the first recipient.
                        if (errorData.customEmail.Length > 0)
                        {
                            settings.To[0] = errorData.customEmail;
                        }
                        settings.SendSMPTMessage(Settings.GetValue("smtp-server", ""), from, Settings.GetValue("email-user", ""), Decrypt(Settings.GetValue("email-password", "")), port, (Settings.GetValue("ssl-encryption", "false") == "true"), settings.To, settings.Cc, settings.Bcc, settings.Subject, settings.HtmlBody, settings.TextBody, att.ToArray(), false, null);
                    }
                }
			}
			catch
			{
			}
			// Any exception while building or sending the mail is ignored, so the caller always
			// gets the copy path.
			return folder;
        }

		/// <summary>
		/// Encrypts UTF-8 text with DES, using the first 8 characters of the key string as the key
		/// and a fixed IV, and returns Base64; any exception gives "".
		/// </summary>
		public static string Crypt(string strText)
		{
			try
			{
				string strEncrKey = "KEY_PLACEHOLDER";
				byte[] byKey = new byte[20];
				byte[] IV = { 0x12, 0x34, 0x56, 0x78, 0x90, 0xAB, 0xCD, 0xEF };

				// DES needs an 8-byte key, so only the first 8 characters are used; the 20-byte
				// array set above is replaced.
				byKey = System.Text.Encoding.UTF8.GetBytes(strEncrKey.Substring(0, 8));

				DESCryptoServiceProvider des = new DESCryptoServiceProvider();
				byte[] inputByteArray = Encoding.UTF8.GetBytes(strText);
				MemoryStream ms = new MemoryStream();
				CryptoStream cs = new CryptoStream(ms, des.CreateEncryptor(byKey, IV), CryptoStreamMode.Write);
				cs.Write(inputByteArray, 0, inputByteArray.Length);
				cs.FlushFinalBlock();
				return Convert.ToBase64String(ms.ToArray());
			}
			catch
			{
			}
			return "";
		}

		/// <summary>
		/// Reverses Crypt: Base64 decoding, DES decryption with the same key and IV, then UTF-8.
		/// Bad Base64, bad padding or a wrong key give "".
		/// </summary>
		public static string Decrypt(string strText)
		{
			try
			{
				string strEncrKey = "KEY_PLACEHOLDER";
				byte[] byKey = new byte[20];
				byte[] IV = { 0x12, 0x34, 0x56, 0x78, 0x90, 0xAB, 0xCD, 0xEF };

				byKey = System.Text.Encoding.UTF8.GetBytes(strEncrKey.Substring(0, 8));

				DESCryptoServiceProvider des = new DESCryptoServiceProvider();
				byte[] inputByteArray = Convert.FromBase64String(strText);
				MemoryStream ms = new MemoryStream();
				CryptoStream cs = new CryptoStream(ms, des.CreateDecryptor(byKey, IV), CryptoStreamMode.Write);
				cs.Write(inputByteArray, 0, inputByteArray.Length);
				cs.FlushFinalBlock();
				System.Text.Encoding encoding = System.Text.Encoding.UTF8;
				return encoding.GetString(ms.ToArray());
			}
			catch
			{
			}
			return "";
		}

		/// <summary>
		/// Replaces every character that is invalid in a file name with '_', e.g. "a/b:c" becomes
		/// "a_b_c".
		/// </summary>
		static string ReplaceNotAllowed(string name)
		{
			char[] chars = Path.GetInvalidFileNameChars();
			foreach (char c in chars)
			{
				name = name.Replace(c, '_');
            }
			return name;
        }

		/// <summary>
		/// Trims the address and checks it. Any closed %area-…% token means a field was not
		/// resolved, which is reported apart from a syntax error. Each failure adds one message to
		/// errors.
		/// </summary>
		static bool TestValidAddress(string s, List<string> errors)
		{
			s = s.Trim();
			bool valid = true;
            int i = -1;
            string f = "%area-";
            while ((i = s.ToLower().IndexOf(f)) >= 0)
            {
                int j = s.IndexOf('%', i + 1);
                if (j < 0)
                {
                    break;
                }
                if (j > i)
                {
                    valid = false;
					errors.Add(Resources.emailAddr + " \"" + s + "\" - " + Resources.areaRep + ".");
					break;
                }
            }
			// The syntax check runs only when no unresolved token was found, so an address gets at
			// most one message.
			if (valid)
			{
				if (!EMailHelper.ValidateAddress(s))
				{
					valid = false;
					errors.Add(Resources.emailAddr + " \"" + s + "\" - " + Resources.syntax + ".");
				}
			}
			return valid;
		}

		public static void CreateFolder(string path)
		{
			if (!Directory.Exists(path))
			{
				Directory.CreateDirectory(path);
			}
		}

		/// <summary>
		/// Each entry may hold several addresses split by ';'; empty entries and empty pieces are
		/// skipped.
		/// </summary>
		static string[] TestValidAddresses(string[] addresses, List<string> errors)
		{
			List<string> valid = new List<string>();
			foreach (string s in addresses)
			{
				if (s.Length > 0)
				{
					string[] adds = s.Split(new char[] { ';' }, StringSplitOptions.RemoveEmptyEntries);
					foreach (string ss in adds)
					{
						if (TestValidAddress(ss, errors))
						{
							// The piece is added as split, without the trimming TestValidAddress
							// does on its own copy.
							valid.Add(ss);
						}
					}
				}
			}
			return valid.ToArray();
		}

		/// <summary>
		/// Replaces every %area-field% token case-insensitively, so field "Name" also matches
		/// "%AREA-NAME%".
		/// </summary>
		static string ReplaceField(string s, string field, string value)
		{
			int i = -1;
			string f = "%area-" + field.ToLower() + "%";
			while ((i = s.ToLower().IndexOf(f)) >= 0)
			{
				s = s.Substring(0, i) + value + s.Substring(i + f.Length);
            }
			return s;
		}

		/// <summary>
		/// Opens the PDF, optimizes it with Flate compression on all three settings and saves it in
		/// place. On the first call this happens only when the Creator field holds one fixed
		/// creator name; on later calls it always happens. Errors are ignored.
		/// </summary>
		public static void RepairPDF(string pdfFile, bool firstCall)
		{
			try
			{
				DateTime start = DateTime.Now;
				VintaEngine.Log("Begin repair", start);
				using (Vintasoft.Imaging.Pdf.PdfDocument document = new Vintasoft.Imaging.Pdf.PdfDocument(pdfFile))
				{
					// On the first call a document with no information or Creator entry is left as
					// is.
					if (!firstCall || (document != null && document.DocumentInformation != null && document.DocumentInformation.Creator != null))
					{
						if (!firstCall || document.DocumentInformation.Creator.ToLower().IndexOf("Microsoft Reporting Services".ToLower()) >= 0)
						{
							document.Optimize(new Vintasoft.Imaging.Pdf.PdfOptimizeSettings(Vintasoft.Imaging.Pdf.PdfCompression.Flate, Vintasoft.Imaging.Pdf.PdfCompression.Flate, Vintasoft.Imaging.Pdf.PdfCompression.Flate));
							document.SaveChanges();
						}
					}
				}
				VintaEngine.Log("After repair", start);
			}
			catch
			{
            }
		}

		/// <summary>
		/// Stamps underlay and overlay pages from stationery PDFs onto pdfPath, writes the md
		/// metadata and saves. Returns "" on success, or a resource text naming the stage that
		/// failed.
		/// </summary>
		static string AddStationery(bool addUnderlay, bool addOverlay, string pdfPath, string underlayPath, string overlayPath, int stationeryMethod, int stationeryPages, string[] md, bool firstCall, int timeout, int retries)
		{
            // The repair runs before the document is opened for writing.
            RepairPDF(pdfPath, firstCall);
			string reason = "";
			string operation = Resources.changes;
			try
			{
				// A blank or missing stationery path turns that layer off instead of failing.
				if (underlayPath.Length == 0 || !File.Exists(underlayPath))
				{
					addUnderlay = false;
				}

				if (overlayPath.Length == 0 || !File.Exists(overlayPath))
				{
					addOverlay = false;
				}

				using (PdfNET.PdfDocument document = PdfNET.PdfDocument.OpenWrite(pdfPath))
				{
					int docPages = document.PageCount;
					
					if (addUnderlay)
					{
						operation = Resources.overlay;
						using (PdfNET.PdfDocument sdoc = PdfNET.PdfDocument.Open(underlayPath, true))
						{
							// The underlay pass passes true to OverlayOptions and the overlay pass
							// passes false; apart from that the two blocks are the same.
							PdfNET.OverlayOptions options = new PdfNET.OverlayOptions(true, 1);
							int stationeryPageCount = sdoc.PageCount;
							int[] range = new int[1];
							options.PageRange = range;
							// Method 0 puts stationery page 1 on document page 1 only.
							if (stationeryMethod == 0)
							{
								range[0] = 1;
								document.AddOverlay(sdoc, 1, options);
							}
							// Method 1 puts stationery page 1 on every document page; the loop
							// sets range[0] instead of assigning a new PageRange.
							if (stationeryMethod == 1)
							{
								for (int i = 1; i <= docPages; i++)
								{
									range[0] = i;
									document.AddOverlay(sdoc, 1, options);
								}
							}
							// Method 2 maps page i to stationery page i; past the stationery's end
							// it steps back by stationeryPages. With 3 pages and stationeryPages
							// 2, page 4 gets 2 and page 5 gets 3.
							if (stationeryMethod == 2)
							{
								for (int i = 1; i <= docPages; i++)
								{
									range[0] = i;
									int j = i;
									while (j > stationeryPageCount)
									{
										j -= stationeryPages;
                                    }
									document.AddOverlay(sdoc, j, options);
								}
							}
						}
					}

					if (addOverlay)
					{
						operation = Resources.overlay;
						using (PdfNET.PdfDocument sdoc = PdfNET.PdfDocument.Open(overlayPath, true))
						{
							PdfNET.OverlayOptions options = new PdfNET.OverlayOptions(false, 1);
							int stationeryPageCount = sdoc.PageCount;
							int[] range = new int[1];
							options.PageRange = range;
							if (stationeryMethod == 0)
							{
								range[0] = 1;
								document.AddOverlay(sdoc, 1, options);
							}
							if (stationeryMethod == 1)
							{
								for (int i = 1; i <= docPages; i++)
								{
									range[0] = i;
									document.AddOverlay(sdoc, 1, options);
								}
							}
							if (stationeryMethod == 2)
							{
								for (int i = 1; i <= docPages; i++)
								{
									range[0] = i;
									int j = i;
									while (j > stationeryPageCount)
									{
										j -= stationeryPages;
									}
									document.AddOverlay(sdoc, j, options);
								}
							}
						}
					}
					operation = Resources.changes;
                    
                    // md needs at least five entries: author, creator, keywords, subject and
                    // title, each trimmed.
                    PdfNET.Metadata m = document.GetMetadata();
                    m.Author = md[0].Trim();
                    m.Creator = md[1].Trim();
                    m.Keywords = md[2].Trim();
                    m.Subject = md[3].Trim();
                    m.Title = md[4].Trim();
                    // The producer is set by reflection through the non-public SetProducer method
                    // of the metadata object.
                    m.GetType().InvokeMember("SetProducer", BindingFlags.Instance | BindingFlags.InvokeMethod | BindingFlags.NonPublic, null, m, new object[] { "PDFmdx - www.docproducer.example" });
                    document.PdfExportSettings.Metadata = m;
                    document.PdfExportSettings.KeepOriginalMetadata = false;

                    // FileMode.Create truncates pdfPath before the save; timeout is in seconds and
                    // becomes milliseconds.
                    using (MyFileStream file = new MyFileStream(pdfPath, FileMode.Create))
					{
						file.WriteTimeout = 1000 * timeout;
						// Makes up to retries save attempts and stops at the first success; with
						// retries at 0 or less nothing is saved and no reason is set.
						for (int i = 0; i < retries; i++)
						{
							try
							{
								document.Save(file);
								break;
							}
							catch
							{
								// Only a failure on the last attempt is reported.
								if (i == retries - 1)
								{
									reason = operation;
								}
							}
						}
                    }
				}
			}
			catch
			{
				reason = operation;
            }
			return reason;
		}

		/// <summary>
		/// Tests a page against a list such as "1,3-5;7-$", where '$' means 10000; page 4 matches,
		/// page 6 does not.
		/// </summary>
		public static bool CheckPage(int page, string pagesList)
		{
			string[] f = pagesList.Replace("$", "10000").Split(new char[] { ',', ';' });
			foreach (string s in f)
			{
				if (s.Length == 0)
				{
					continue;
				}
				string[] f2 = s.Split(new char[] { '-' });
				if (f2.Length == 1)
				{
					// A single entry is compared as text, so "03" does not match page 3.
					if (f2[0] == page.ToString())
					{
						return true;
					}
				}
				if (f2.Length == 2)
				{
					int p1 = 0;
					int p2 = 0;
                    // Ranges are inclusive, and a range whose ends do not parse is ignored.
                    if (int.TryParse(f2[0], out p1) && int.TryParse(f2[1], out p2))
                    {
                        if (p1 <= page && page <= p2)
                        {
                            return true;
                        }
                    }
                }
			}
			return false;
        }

		/// <summary>
		/// HTML-encodes the text, then writes any character above 127 as a numeric entity, e.g. 'é'
		/// becomes "&amp;#233;", so the result is pure ASCII.
		/// </summary>
		static string HtmlEncode(string text)
		{
			char[] chars = HttpUtility.HtmlEncode(text).ToCharArray();
			StringBuilder result = new StringBuilder(text.Length + (int)(text.Length * 0.1));

			foreach (char c in chars)
			{
				int value = Convert.ToInt32(c);
				if (value > 127)
					result.AppendFormat("&#{0};", value);
				else
					result.Append(c);
			}
			return result.ToString();
		}

		/// <summary>
		/// Compares two names at a sort level. Mode n comes from the merge settings' field for that
		/// level, or is 0 if there is none: -1 sorts by last write time, 2 numbers ascending, above
		/// 2 numbers descending, 0 text ascending, anything else text descending.
		/// </summary>
		public static int FileFolderCompareFunction(string f1, string f2, int level, object tag, bool folder)
		{
			MergeSettings ms = (MergeSettings)tag;
			int n = 0;
			// A null tag or an out-of-range level keeps n at 0, the ascending text order.
			if (ms != null)
			{
				if (level >= 0 && level < ms.Fields.Length)
				{
					n = ms.Fields[level].Value;
				}
			}
			if (n == -1)
			{
				if (folder)
				{
					DirectoryInfo di1 = new DirectoryInfo(f1);
					DirectoryInfo di2 = new DirectoryInfo(f2);
					return di1.LastWriteTime.CompareTo(di2.LastWriteTime);
				}
				else
				{
					FileInfo fi1 = new FileInfo(f1);
					FileInfo fi2 = new FileInfo(f2);
					return fi1.LastWriteTime.CompareTo(fi2.LastWriteTime);
				}
			}
			else
			{
				// Numeric order applies only when both names parse as decimals, so "9" comes
				// before "10"; otherwise these modes fall through to descending text order.
				if (n > 1)
				{
					decimal d1 = 0;
					decimal d2 = 0;
					if (decimal.TryParse(f1, out d1) && decimal.TryParse(f2, out d2))
					{
						if (n == 2)
						{
							if (d1 < d2)
							{
								return -1;
							}
							if (d1 > d2)
							{
								return 1;
							}
							return 0;
						}
						else
						{
							if (d1 < d2)
							{
								return 1;
							}
							if (d1 > d2)
							{
								return -1;
							}
							return 0;
						}
					}
				}
				if (n == 0)
				{
					return f1.CompareTo(f2);
				}
				// This is reached for mode 1 and for numeric modes whose names do not parse.
				return f2.CompareTo(f1);
			}
		}

		/// <summary>
		/// Walks the condition tree depth-first and returns true if any node's Type holds "R" and
		/// its "B" flag matches before; e.g. "RB" matches only before, "R" only after.
		/// </summary>
		public static bool TestDelete(BrimelorCondition cond, bool before)
        {
			if (cond.Type.Contains("R"))
			{
				if (before && cond.Type.Contains("B"))
				{
					return true;
				}
				if (!before && !cond.Type.Contains("B"))
				{
					return true;
				}
			}
			foreach (BrimelorCondition brimelorCondition in cond.Conditions)
			{
				if (TestDelete(brimelorCondition, before))
				{
					return true;
				}
			}
			return false;
		}        

		/// <summary>
		/// Opens the PDF in the text engine and tries each layout in each .pmdx file in the folder
		/// whose name matches a stationery name, case-insensitively. The first layout that matches
		/// and gives field results is returned. Otherwise an empty result is returned.
		/// </summary>
		public static MatchingResult GetMatchingTemplate(string templatesFolder, FileContent pdfFile, string[] stationeries, int procId, string origName, Dictionary<string, BrimelorTemplate> templatesCache, int timeout, int retries)
		{
			VintaEngine engine = new VintaEngine();
			if (engine == null)
			{
				throw new Exception("Cannot create the text engine");
			}
			// In-memory data is used when present; otherwise the file is opened by path with the
			// timeout and retries.
			if (pdfFile.fileData != null)
			{
				engine.Open(pdfFile.fileData, false);
			}
			else
			{
				engine.Open(pdfFile.fileName, false, timeout, retries);
			}
			PDFmdxRunner runner = new PDFmdxRunner();
			PageSize[] sizes = engine.GetPageSizes();
			if (Directory.Exists(templatesFolder))
            {
                string[] files = Directory.GetFiles(templatesFolder, "*.pmdx");
                for (int i = 0; i < files.Length; i++)
                {
                    BrimelorTemplate template = new BrimelorTemplate();
					template.Load(Path.GetFileNameWithoutExtension(files[i]), files[i]);
                    foreach (BrimelorLayout l in template.Layouts)
                    {
						foreach (string s in stationeries)
						{
							if (s.ToLower() == l.Name.ToLower())
                            {
								string reason = "";
								RunnerTemplate runTpl = runner.LoadRunnerTemplate(Path.GetFileNameWithoutExtension(files[i]), l.Name, templatesFolder, ref reason, templatesCache);
								runner.ApplyOffsets(engine, runTpl, sizes);
								string folder = runner.MatchTemplate(engine, sizes, runTpl, false, true, runTpl.MinHeight, ref reason, "", 0, l.Name, procId);
								// A non-empty folder from MatchTemplate means the layout matched,
								// and its fields are extracted.
								if (folder.Length > 0)
								{
									Dictionary<string, KeyValuePair<string, string>> result = runner.GetResult(engine, sizes, Path.GetFileName(origName),
										Path.GetDirectoryName(pdfFile.fileName), folder, pdfFile.fileName,
										folder + "\\" + Path.GetFileName(pdfFile.fileName), runTpl, true, runTpl.MinHeight, false,
                                        runTpl.OcrLanguages, runTpl.Confidence, runTpl.OcrResolution, -1, null, runTpl.BarcodeData, procId, l.Name, runner.JobId, runner.JobName, runner.JobDesc);
									// A failed extraction leaves this layout and the search goes
									// on with the next one.
									if (result == null)
									{
										reason = Resources.anchorage;
										break;
									}
									List<MatchingValue> vals = new List<MatchingValue>();
									foreach (string field in result.Keys)
                                    {
										vals.Add(new MatchingValue(field, result[field].Value, result[field].Key));
                                    }

									// The engine is closed before either return.
									engine.Close();
									return new MatchingResult(Path.GetFileNameWithoutExtension(files[i]), l.Name, vals.ToArray());
								}
								// Once a layout has been tried against its matching stationery
								// name, the other names are skipped.
								break;
                            }
						}
					}
				}
			}
			engine.Close();
			return new MatchingResult("", "", new MatchingValue[0]);
		}

        /// <summary>
        /// Returns initialPath unchanged when no web-service folder is set. Otherwise it flattens
        /// the path under outFolder into one file name there, e.g. C:\out\a\b.pdf with D:\ws gives
        /// D:\ws\a_b.pdf.
        /// </summary>
        internal static string GetRealFilePath(string outFolder, string initialPath, string webServiceFolder)
		{
			if (webServiceFolder.Length == 0)
			{
				return initialPath;
			}
			// initialPath must start with outFolder and a separator, or Substring cuts the wrong
			// text or throws.
			return webServiceFolder + "\\" + initialPath.Substring(outFolder.Length + 1).Replace('\\', '_').Replace(':', '_');
		}

		/// <summary>
		/// Rotates a point about a center by an angle in degrees.
		/// </summary>
		static PointF Rotate(PointF point, PointF center, float angle)
		{
			angle = (float) (angle * Math.PI / 180.0);  // radians

			// The variable named cos holds the sine and sin holds the cosine, so the lines below
			// compute x' = x·cosθ − y·sinθ and y' = x·sinθ + y·cosθ; (1,0) turned 90° about the
			// origin gives about (0,1).
			float cos = (float)Math.Sin(angle);
			float sin = (float)Math.Cos(angle);

			// center pt is origin for rotation
			float xR = point.X - center.X;
			float yR = point.Y - center.Y;

			// perform rotation
			float xRotated = sin * xR - cos * yR;
			float yRotated = cos * xR + sin * yR;

			// translate back to original center
			return new PointF(xRotated + center.X, yRotated + center.Y);
		}

		/// <summary>
		/// Linear interpolation: ratio 0 gives p1, 1 gives p2, 0.5 the midpoint, and values outside
		/// 0–1 go past the ends.
		/// </summary>
		static PointF Interp(PointF p1, PointF p2, float ratio)
		{
			return new PointF((1-ratio) * p1.X + ratio * p2.X, (1 - ratio) * p1.Y + ratio * p2.Y);
		}

		/// <summary>
		/// Returns false when the list already has an entry with the same field and page whose Y
		/// differs by less than 3, e.g. 100 and 102.5, so near-duplicates are left out.
		/// </summary>
		public static bool TestTriade(TestTriade triade, List<TestTriade> triades)
		{
			foreach (TestTriade t in triades)
			{
				if (t.TestField == triade.TestField && t.Page == triade.Page && Math.Abs(t.Y - triade.Y) < 3)
				{
					return false;
				}
			}
			return true;
		}
	}
}
