/*
 * Runs one PDF through template matching and field extraction, then writes every output the
 * matched template asks for. ProcessFile opens the input in a VintaEngine and loads each
 * template/layout pair. It then either cuts the document into page ranges and feeds each range
 * back into itself, or takes the first pair that matches through page removal, field reading,
 * output naming, stationery, stamping, index and database writing, email, compression, PDF/A
 * conversion and signing. The XmlDocument, TestResult, files list, source metadata array and
 * FileData are handed down through the recursive calls, so sub-documents add to the same shared
 * state. Most outcomes come back as a string: empty when processing ends or stops quietly, an
 * error text otherwise.
 */
using System.Collections.Generic;
using System;
using System.ComponentModel;
using System.Drawing;
using System.IO;
using System.Text;
using System.Text.RegularExpressions;
using System.Threading;
using System.Windows.Forms;
using System.Runtime.InteropServices;
using System.Net.Mail;
using System.Net.Security;
using Microsoft.Win32;
using System.Xml;
using Vintasoft.Barcode;
using Aspose.Cells;
using VintaPlugin;
using System.Globalization;
using Vintasoft.Imaging.Pdf;
using Vintasoft.Imaging.Pdf.Processing.PdfA;
using Vintasoft.Imaging.Processing;
using PDFmdxHelper;

namespace PDFmdx
{
    public partial class PDFmdxHelper
    {
		/// <summary>
		/// Processes one input, given as a file path or as in-memory data in FileContent. The
		/// result is "" on success or on a quiet stop, an error message on failure, or
		/// "resultFolder;dataFolder" when returnFolder is true and the run reaches the end. A null
		/// testResult marks a top-level call. Recursive calls pass their own testResult, doc, omd
		/// and procId down, with firstCall false and primary false. stopOnError receives the
		/// matched template's StopOnError so a caller can decide whether to stop on a child's
		/// failure.
		/// </summary>
		public static string ProcessFile(PDFmdxRunner brimelorRunner, KeyValuePair<string, string>[] templates, FileContent file,
			string errFolder, string errLog, bool allowSplit, string inFolder, bool skipConditions, bool active, bool allowEmail,
			string origFile, string[] omd, List<string> files, string redirectFolder,
			string splitTemplate, string splitLayout, SplitOption opt, int pages, bool useArea, string area, XmlDocument xmlDoc, bool dataOnly, 
			bool saveXml, string replacePath, bool utf16, bool tested, bool print, bool primary,
			ref bool stopOnError, bool ui, TestResult testResult, string[] copyTo, bool layoutChanged, string templateFolder, FileData fd, bool firstCall, string webServiceFolder,
			bool processBlanks, Dictionary<string, MailMessage> bulkMesages, bool returnFolder = false, int procId = 0, int pageOffset = 0, float delay = 0)
		{
			// Captured once for the whole call: both names go into every ErrorData and replace
			// %USERNAME% and %WSNAME% in paths, metadata, stamps and mail texts.
			string user = Environment.UserName;
			string wsName = Environment.MachineName;

			// When tested is false nothing is processed. The error goes through HandleError with
			// Resources.lic as its message, and that same text is returned.
			if (!tested)
			{
				string lic = Resources.lic;
				HandleError(3, brimelorRunner.Start, new ErrorData(0, wsName, user, "", "", brimelorRunner.JobId, brimelorRunner.JobName, brimelorRunner.JobDesc, brimelorRunner.customEmail),
					file.fileName, null, false, errFolder, errLog, lic, dataOnly, replacePath, primary, false, origFile, false);

				return lic;
			}

			// delay is given in seconds and may be fractional, e.g. 0.5 gives Thread.Sleep(500);
			// zero or a negative value skips the wait.
			if (delay > 0)
			{
				Thread.Sleep((int)(delay * 1000));
			}

			// timeout starts at 0 and retries at 1, which means a single attempt per write when
			// the registry values are missing.
			int timeout = 0;
			int retries = 1;
			// CreateSubKey opens the key or creates it, so on a machine with no settings GetValue
			// returns the defaults 0 and 1. The (int) casts need the stored values to be integers.
			// timeout is later multiplied by 1000 to give stream timeouts in milliseconds, and
			// retries is the attempt count for each file write.
			using (RegistryKey rk = Registry.CurrentUser.CreateSubKey(@"Software\PDFmdx"))
			{
				timeout = (int)rk.GetValue("timeout", 0);
				retries = (int)rk.GetValue("retries", 1);
			}

			// A null testResult means this is the top-level call. A fresh result, a new process id
			// and a new runner start time are set, and the web-service folder gets a per-process
			// subfolder, e.g. "C:\ws" with id 42 becomes "C:\ws\42". Recursive calls pass the
			// extended folder on, so the id is appended only once.
			if(testResult == null)
            {
				testResult = new TestResult(false);
				testResult.FromTest = false;
				procId = GetID();

				brimelorRunner.Start = DateTime.Now;
				if(webServiceFolder.Length > 0)
                {
					webServiceFolder = Path.Combine(webServiceFolder, procId.ToString());
				}
			}
			else
			{
				// A recursive, non-primary call outside test mode gets its own TestResult, so each
				// production sub-document collects only its own page data. In test mode the
				// caller's result is shared, and parts add to one view.
				if (!primary && !testResult.FromTest)
				{
					testResult = new TestResult(false);
					testResult.FromTest = false;
				}
			}

			// These path variables are filled only on the normal output path. outResultFolder and
			// outFolder are what returnFolder reports at the end.
			string outResultFolder = "";
			string outFolder = "";
			string csvPath = "";
			string indexPath = "";
			string outIndCsv = "";
			string outIndIdx = "";
			string outIndTxt = "";
			string outIndSheet = "";
			string wsSurvPath = "";

			// Only the first call records the input's base name on the runner. Page-type fields
			// read it back later, so split parts (firstCall false) still report the original name
			// and not their temporary part names.
			if(firstCall && file.fileName.Length > 0)
            {
				brimelorRunner.fileName = Path.GetFileNameWithoutExtension(file.fileName);
			}

			// errMessage is passed by ref to template loading and matching. Text left in it after
			// loading aborts the call, and after a failed match it is appended to the template
			// error.
			string errMessage = "";

			// Collects zero-based indexes of pages the blank-page pass finds white.
			List<int> whitePages = new List<int>();

			// In test mode the input is copied to %TEMP%\PDFmdx\Test under its own file name, and
			// "file" is switched to that copy. Later steps may delete or rewrite their input, and
			// this keeps the caller's file or stream untouched.
			if (testResult.FromTest)
			{
				brimelorRunner.test = true;

				try
				{
					string testFolder = Path.GetTempPath() + @"PDFmdx\Test";

					if (!Directory.Exists(testFolder))
					{
						Directory.CreateDirectory(testFolder);
					}

					// From here on testFolder holds the full path of the copy, not a folder. A
					// name without an extension gets ".pdf".
					testFolder = testFolder + "\\" + Path.GetFileName(file.fileName);

					if (Path.GetExtension(testFolder).Length == 0)
					{
						testFolder += ".pdf";
					}

					// A leftover copy from an earlier test is removed first, because File.Copy
					// does not overwrite by default.
					if (File.Exists(testFolder))
					{
						File.Delete(testFolder);
					}

					if (file.fileData == null)
					{
						File.Copy(file.fileName, testFolder);
					}
					else
					{
						File.WriteAllBytes(testFolder, file.fileData.ToArray());
					}

					// The copy is now file-based even if the input arrived as a stream. The null
					// data makes every later branch take the file path route.
					file = new FileContent(testFolder, null);
				}
				catch (Exception exc)
				{
					// Nothing has been processed yet, so a copy failure simply returns its message
					// with no error handling.
					return exc.Message;
				}
			}

			// Each name in copyTo refers to a job file %ProgramData%\PDFmdx\<job>.pmf. When its
			// root is folder-properties with an input-folder attribute, the input is dropped into
			// that folder, unless a file of the same name is already there.
			if (copyTo != null && copyTo.Length > 0 && file.IsValid())
			{
				foreach (string job in copyTo)
				{
					// Failures are swallowed per job, so one missing or unreadable job file does
					// not stop copies to the others or the processing below.
					try
					{
						string jobPath = Environment.GetFolderPath(Environment.SpecialFolder.CommonApplicationData) + @"\PDFmdx\" + job + ".pmf";

						XmlDocument jobDoc = new XmlDocument();
						jobDoc.Load(jobPath);

						if (jobDoc.DocumentElement.Name == "folder-properties")
						{
							// Finding any folder-properties job also switches condition checking
							// back on for this file's own template matching.
							skipConditions = false;

							XmlElement el = jobDoc.DocumentElement;
							XmlAttribute att = el.Attributes["input-folder"];
							if (att != null)
							{
								string p = att.Value + "\\" + Path.GetFileName(file.fileName);

								if (!File.Exists(p))
								{
									if (file.fileData != null)
									{
										File.WriteAllBytes(p, file.fileData.ToArray());
									}
									else
									{
										File.Copy(file.fileName, p);
									}
								}
							}
						}
					}
					catch { }
				}
			}

			// This engine holds the open document for matching and text reading. It is closed and
			// reopened around every rewrite of the input that deletes pages, and closed on every
			// exit path below.
			VintaEngine vinta = new VintaEngine();

			DocContent docParams = new DocContent();

			if (vinta == null)
			{
				HandleError(4, brimelorRunner.Start, new ErrorData(procId, wsName, user, "", "", brimelorRunner.JobId, brimelorRunner.JobName, brimelorRunner.JobDesc, brimelorRunner.customEmail),
					file.fileName, null, false, errFolder, errLog, Resources.extraction, dataOnly, replacePath, primary, false, origFile, false);
			}
			else
			{
				XmlDocument doc = null;
				XmlElement root = null;

				// The XML result document is shared. Recursive calls pass doc, so every part
				// appends under one root. Only a top-level call builds a new PDFmdx root and
				// stamps it with the process id.
				if (xmlDoc != null)
				{
					doc = xmlDoc;
					root = doc.DocumentElement;
				}
				else
				{
					doc = new XmlDocument();
					root = doc.CreateElement("PDFmdx");
					doc.AppendChild(root);

					XmlAttribute procIdAtt = doc.CreateAttribute("process-id");
					procIdAtt.Value = procId.ToString();
					root.Attributes.Append(procIdAtt);
				}

				// omd holds the source metadata in the fixed order Author, Creator, Keywords,
				// Subject, Title; the same indexes are used for meta[] when the output is written.
				// Recursive calls pass the parent's array, so the metadata is read only once, from
				// the original input.
				if (omd == null)
				{
					omd = new string[5];
					for (int i = 0; i < 5; i++)
					{
						omd[i] = "";
					}

					// If the metadata cannot be read, the whole file fails: the error is handled
					// and its message returned before any template work.
					try
					{
						PdfNET.PdfDocument pd = null;

						if (file.fileData != null)
						{
							pd = PdfNET.PdfDocument.Open(file.fileData, true);
						}
						else
						{
							// For file input the creation time is captured once, the first time fd
							// is filled. It is later written back onto output and error files when
							// KeepDate is set. Stream input has no file time here.
							if (!fd.Loaded)
							{
								FileInfo fi = new FileInfo(file.fileName);
								fd.Dt = fi.CreationTime;
							}

							pd = PdfNET.PdfDocument.Open(file.fileName, true);
						}

						PdfNET.Metadata md = pd.GetMetadata();

						omd[0] = md.Author;
						omd[1] = md.Creator;
						omd[2] = md.Keywords;
						omd[3] = md.Subject;
						omd[4] = md.Title;

						// fd caches the source metadata for the whole run. With KeepInfo, these
						// values replace the template's metadata on the output.
						if (!fd.Loaded)
						{
							fd.Loaded = true;
							fd.Author = md.Author;
							fd.Keywords = md.Keywords;
							fd.Subject = md.Subject;
							fd.Title = md.Title;
							fd.Creator = md.Creator;
						}

						pd.Dispose();
					}
					catch (Exception exc)
					{
						// HandleError returns a path or an empty string. When a path comes back,
						// the original creation time is set on it, unless the date is
						// DateTime.MaxValue or this is a test run. The same pattern follows every
						// HandleError call below.
						string newFile = HandleError(5, brimelorRunner.Start, new ErrorData(procId, wsName, user, "", "", brimelorRunner.JobId, brimelorRunner.JobName, brimelorRunner.JobDesc, brimelorRunner.customEmail),
							file.fileName, null, false, errFolder, errLog, exc.Message, dataOnly, replacePath, primary, false, origFile, false);

						if (newFile.Length > 0 && fd.Dt != DateTime.MaxValue && !testResult.FromTest)
						{
							File.SetCreationTime(newFile, fd.Dt);
						}

						return exc.Message;
					}
				}

				// Only the primary call records a TestMerge. Page ranges from a document split are
				// added to it so a test view can show how the pages were divided.
				TestMerge merge = null;

				if (primary)
				{
					merge = new TestMerge(primary);
					testResult.AddMerge(merge);
				}

				if (doc == null)
				{
					doc = new XmlDocument();
					root = doc.CreateElement("PDFmdx");
					doc.AppendChild(root);
				}

				bool result = false;

				// Each requested template/layout pair is mapped to its loaded RunnerTemplate. A
				// pair listed twice in templates makes Add throw. firstTemplate ends as the first
				// template that loaded; it supplies Autorotate for opening and Exports for errors
				// that happen before any match.
				Dictionary<KeyValuePair<string, string>, RunnerTemplate> finalTemplates = new Dictionary<KeyValuePair<string, string>, RunnerTemplate>();
				RunnerTemplate firstTemplate = null;

				foreach (KeyValuePair<string, string> kv in templates)
                {
					// The cache in the TemplatesCache of the TestResult is passed in, so recursive
					// calls on parts reuse templates already loaded for this result.
					RunnerTemplate rt = brimelorRunner.LoadRunnerTemplate(kv.Key, kv.Value, templateFolder, ref errMessage, testResult.TemplatesCache);

					if (firstTemplate == null)
                    {
						firstTemplate = rt;
                    }

					if (rt != null)
					{
						finalTemplates.Add(kv, rt);
					}
				}

				// No requested pair loaded, so there is nothing to match against. The file is left
				// as is and no error is raised.
				if (finalTemplates.Count == 0)
				{
					// No templates matching the selected template-folders
					return "";
				}

				// Any load error wins, even if other pairs loaded, because errMessage is shared
				// across all the loads above.
				if (errMessage.Length > 0)
                {
					return errMessage;
				}

				// Open returns null on failure. In-memory data is opened without the registry
				// timeout and retries used for files.
				if (file.fileData != null)
				{
					result = vinta.Open(file.fileData, firstTemplate.Autorotate) != null;
				}
				else
				{
					result = vinta.Open(file.fileName, firstTemplate.Autorotate, timeout, retries) != null;
				}
                if (result)
				{
					RunnerTemplate rtSplit = null;
					
					// pages2 has one PageSize per page, indexed by zero-based page number. It is
					// refreshed every time pages are deleted and the engine is reopened.
					PageSize[] pages2 = vinta.GetPageSizes();

					// Layout-change mode classifies each page on its own. For every page, pairs
					// are tried until one matches that page, and runs of consecutive pages that
					// match the same pair become one ActiveSplit. Pages matching nothing stay in
					// the current run; leading pages that match nothing join the first matched
					// run.
					if (layoutChanged)
					{
						Dictionary<ActiveSplit, KeyValuePair<string, string>> asMap = new Dictionary<ActiveSplit, KeyValuePair<string, string>>();

						string lastKey = "";
						string lastValue = "";
						int split1 = 1;

						for (int i = 0; i < pages2.Length; i++)
						{
							foreach (KeyValuePair<string, string> kv in finalTemplates.Keys)
							{
								RunnerTemplate rt = finalTemplates[kv];

								brimelorRunner.ApplyOffsets(vinta, rt, pages2);

								string exc = brimelorRunner.MatchTemplate(vinta, pages2, rt, false, true, rt.MinHeight, ref errMessage, redirectFolder, i, kv.Value, procId);

								// MatchTemplate returns the result folder of the match, or an
								// empty string when the page does not match this pair.
								if (exc.Length > 0)
								{
									if (webServiceFolder.Length > 0)
									{
										exc = webServiceFolder;
									}

									outResultFolder = exc;

									// When the pair changes, the previous run is closed. Example
									// with five pages where pages 0-1 match A and 2-4 match B: at
									// i=2 ActiveSplit(1, 2) is stored for A and split1 becomes 3.
									if(lastKey.Length == 0)
                                    {
										lastKey = kv.Key;
										lastValue = kv.Value;
                                    }
                                    else
                                    {
										if(lastKey != kv.Key || lastValue != kv.Value)
                                        {
											asMap.Add(new ActiveSplit(split1, i - split1 + 1), new KeyValuePair<string, string>(lastKey, lastValue));
											split1 = i + 1;

											lastKey = kv.Key;
											lastValue = kv.Value;
                                        }
                                    }

									break;
								}
							}
						}

						// No page matched any pair, or the matching layout name is empty. The
						// engine is closed and a template error is handled and returned.
						if(lastKey.Length == 0 || lastValue.Length == 0)
                        {
							string exc1 = Resources.temp;
							vinta.Close();
							string newFile2 = HandleError(6, brimelorRunner.Start, new ErrorData(procId, wsName, user, "", "", brimelorRunner.JobId, brimelorRunner.JobName, brimelorRunner.JobDesc, brimelorRunner.customEmail),
								file.fileName, firstTemplate.Exports, tested, errFolder, errLog, exc1, dataOnly, replacePath, primary, false, origFile, false);

							if (newFile2.Length > 0 && fd.Dt != DateTime.MaxValue && !testResult.FromTest)
							{
								File.SetCreationTime(newFile2, fd.Dt);
							}

							return exc1;

						}

						// Closes the last run at the final page; in the five-page example this
						// stores ActiveSplit(3, 5 + 1 - 3 = 3) for B.
						asMap.Add(new ActiveSplit(split1, pages2.Length + 1 - split1), new KeyValuePair<string, string>(lastKey, lastValue));

						// For every page, the text of the area named by the printer-area setting
						// is read with the template of the run that holds that page. The text of
						// each part's first page later picks its printer.
						string[] pageText = new string[pages2.Length];

						for (int i = 0; i < pages2.Length; i++)
						{
							pageText[i] = "";
							foreach (ActiveSplit s in asMap.Keys)
							{
								if (i >= s.Page - 1 && i < s.Page - 1 + s.Count)
								{
									pageText[i] = brimelorRunner.GetText(vinta, Settings.GetValue(@"printer-area", ""), pages2[i], i, 
										finalTemplates[asMap[s]]);
									break;
								}
							}
						}

						// The engine is closed before the pages are cut out with PdfNET, and each
						// part is then processed again from its own temporary file.
						vinta.Close();

						PdfNET.PdfDocument pd = null;

						if(file.fileData != null)
                        {
							pd = PdfNET.PdfDocument.Open(file.fileData, false);
                        }
                        else
                        {
							pd = PdfNET.PdfDocument.Open(file.fileName, false);
                        }

						int splitName = 1;

						List<string> splitFiles = new List<string>();
						List<string> prints = new List<string>();

						bool abort = false;

						foreach (ActiveSplit split in asMap.Keys)
						{
							string tempFolder = Path.GetTempPath() + @"PDFmdx\" + splitTemplate;

							CreateFolder(tempFolder);

							// Parts are written to %TEMP%\PDFmdx\<splitTemplate>\<name>_<n>.pdf,
							// with n counting from 1. When splitTemplate is empty the path gets a
							// doubled backslash, which the Replace collapses.
							string p2 = tempFolder + "\\" + Path.GetFileNameWithoutExtension(file.fileName) + @"_" + splitName++ + ".pdf";
							p2 = p2.Replace(@"\\", @"\");

							// ActiveSplit pages are one-based, so pages Page through Page+Count-1
							// are extracted; ActiveSplit(3, 3) writes pages 3 to 5.
							pd.ExtractPages(split.Page, split.Page + split.Count - 1, p2);

							prints.Add(pageText[split.Page - 1]);

							bool stop2 = false;

							KeyValuePair<string, string>[] ss = new KeyValuePair<string, string>[] { new KeyValuePair<string, string>(asMap[split].Key, asMap[split].Value) };

							// Each part is processed with only its own pair. active is false and
							// print is false, firstCall is false, processBlanks is true and copyTo
							// is null. The same doc, omd, testResult and procId are passed down,
							// and splitFiles collects the output paths the child writes.
							string result2 = PDFmdxHelper.ProcessFile(brimelorRunner, ss, new FileContent(p2, null),
								errFolder, errLog, allowSplit, inFolder, skipConditions, false, allowEmail, file.fileName, omd, splitFiles, redirectFolder, "", "", SplitOption.condition, 0, false, "",
								 doc, dataOnly, false, replacePath, utf16, tested, false, false, ref stop2, ui, testResult, null, false, templateFolder, fd, false, webServiceFolder, true, bulkMesages, false, procId);

							// The child may already have removed the part after success.
							// File.Delete does not throw for a missing file.
							File.Delete(p2);

							// A child result of "-" sets the abort flag but lets the remaining
							// parts run. Any other error returns at once, which leaves later parts
							// unprocessed and the input file in place.
							if(result2 == "-")
                            {
								abort = true;
                            }
                            else if(result2.Length > 0)
                            {
								pd.Dispose();
								return result2;
                            }
						}

						// After an abort, printing, the files list and input deletion are all
						// skipped, and the call ends quietly.
						if (abort)
						{
							pd.Dispose();
							return "";
						}

						// Printing runs only when the print setting is "yes", the caller allows
						// it, and at least one part produced output.
						if (splitFiles.Count > 0 && Settings.GetValue(@"print", "no") == "yes" && print)
						{
							Dictionary<string, string> pas = new Dictionary<string, string>();
							// printer-aliases holds alternating key;printer entries.
							// "INV;P1;CRN;P2" maps INV to P1 and CRN to P2. A trailing key with no
							// printer is ignored because the loop stops at Length-1.
							string[] aliasesString = Settings.GetValue(@"printer-aliases", "").Split(new char[] { ';' }, StringSplitOptions.RemoveEmptyEntries);

							for (int i = 0; i < aliasesString.Length - 1; i += 2)
							{
								pas[aliasesString[i]] = aliasesString[i + 1];
							}

							List<string> jobs = new List<string>();

							string printFolder = Settings.GetValue(@"print-folder", "");

							try
							{
								// Each print batch goes into a new GUID-named folder under
								// print-folder: copies of the part outputs plus a PDFmdx.pcf file
								// listing "name<TAB>printer" per part.
								string dirPrint = printFolder + "\\" + Guid.NewGuid().ToString();
								
								Directory.CreateDirectory(dirPrint);

								for (int i = 0; i < splitFiles.Count; i++)
								{
									string p = splitFiles[i];
									File.Copy(p, dirPrint + "\\" + Path.GetFileName(p),true);

									string printer = Settings.GetValue(@"default-printer", "");

									// A part goes to an alias printer only when its first-page
									// printer-area text equals an alias key exactly; otherwise
									// default-printer is used.
									if (pas.ContainsKey(prints[i]))
									{
										printer = pas[prints[i]];
									}

									jobs.Add(Path.GetFileName(p) + "\t" + printer);
								}

								File.WriteAllLines(dirPrint + "\\PDFmdx.pcf", jobs.ToArray());
							}
							catch (Exception exc)
							{
								// A print-batch failure is shown in a message box in interactive
								// mode, or handled as an error otherwise. Either way processing
								// carries on and the parts are still reported.
								if(ui)
                                {
									MessageBox.Show(exc.Message);
                                }
                                else
                                {
									string newFile2 = HandleError(7, brimelorRunner.Start, new ErrorData(procId, wsName, user, lastKey, lastValue, brimelorRunner.JobId, brimelorRunner.JobName, brimelorRunner.JobDesc, brimelorRunner.customEmail),
										file.fileName, firstTemplate.Exports, tested, errFolder, errLog, exc.Message, dataOnly, replacePath, primary, false, origFile, false);

									if (newFile2.Length > 0 && fd.Dt != DateTime.MaxValue && !testResult.FromTest)
									{
										File.SetCreationTime(newFile2, fd.Dt);
									}
								}
							}
						}

						// The caller's files list receives every output the parts produced.
						if (files != null)
						{
							files.AddRange(splitFiles);
						}

						pd.Dispose();

						// After all parts succeed, the input is consumed: a file input is deleted
						// and a stream is disposed. A failure here returns Resources.input even
						// though the parts were written.
						try
						{
							if(file.fileData == null)
                            {
								File.Delete(file.fileName);
							}
                            else
                            {
								file.fileData.Dispose();
							}
						}
						catch
						{
							return Resources.input;
						}

						return "";
					}

					// Split-template mode stays active only when all its settings hold.
					// splitTemplate and splitLayout must both be named and must load. Without
					// useArea, the template's SplitArea must name one of its areas
					// (case-insensitive). The chosen option must also have what it needs:
					// condition needs split conditions, pages needs pages >= 1, and text needs an
					// area.
					if (active)
					{
						if (splitTemplate.Length == 0 || splitLayout.Length == 0)
						{
							active = false;
						}
						else
                        {
							rtSplit = brimelorRunner.LoadRunnerTemplate(splitTemplate, splitLayout, templateFolder, ref errMessage, testResult.TemplatesCache);

							// A load error for the split template returns at once, before any
							// split work.
							if(errMessage.Length > 0)
                            {
								return errMessage;
                            }

							if (rtSplit != null)
                            {
								// With useArea the caller's area is kept as given; otherwise the
								// split template's own SplitArea is used and checked against its
								// areas.
								if (!useArea)
								{
									area = rtSplit.SplitArea;

									active = false;

									foreach (RunnerArea ra in rtSplit.AreaList)
									{
										if (ra.Name.ToLower() == area.ToLower())
										{
											active = true;
											break;
										}
									}
								}

								if (opt == SplitOption.condition)
								{
									if (rtSplit.SplitConditions.Conditions.Length == 0)
									{
										active = false;
									}
								}

								if (opt == SplitOption.pages)
								{
									if (pages < 1)
									{
										active = false;
									}
								}

								if (opt == SplitOption.text)
								{
									if (area.Length == 0)
									{
										active = false;
									}
								}
							}
							else
                            {
								active = false;
							}
						}
					}

					if (active && rtSplit != null)
					{
						// pagesSplit holds one-based ActiveSplit(start, count) ranges in page
						// order; every option below ends by closing the last range at the final
						// page.
						List<ActiveSplit> pagesSplit = new List<ActiveSplit>();

						int toSplitPage = 1;

						List<RunnerArea> areaSplit = new List<RunnerArea>(rtSplit.AreaList);

						// Area positions are adjusted for this document's pages before any split
						// area is read.
						brimelorRunner.ApplyOffsets(vinta, rtSplit, pages2);

						if (opt == SplitOption.condition)
						{
							// Condition mode: MatchCondition returns an empty string when the
							// split condition holds on zero-based page i-1. A page where it holds
							// starts a new part at one-based page i. With four pages and the
							// condition true on page index 1, (1, 1) is added and the final range
							// becomes (2, 3).
							for (int i = 1; i < pages2.Length; i++)
							{
								if(brimelorRunner.MatchCondition(areaSplit, vinta, rtSplit.SplitConditions.Conditions.Length == 0 ? null : rtSplit.SplitConditions, pages2, rtSplit, true, rtSplit.MinHeight, 0, -1, i - 1, "S", new string[] { "" }, true, procId) == "")
								{
									// A hit on the first page cannot create an empty part: the
									// check needs i to be past the current start.
									if (i > toSplitPage)
									{
										pagesSplit.Add(new ActiveSplit(toSplitPage, i - toSplitPage));
									}
									toSplitPage = i;
								}
							}

							pagesSplit.Add(new ActiveSplit(toSplitPage, pages2.Length - toSplitPage + 1));
						}

						// Pages mode cuts fixed-size chunks. With seven pages and pages = 3: (1,
						// 3), (4, 3), then to is clamped from 10 to 8, giving (7, 1).
						if (opt == SplitOption.pages)
						{
							for (int i = 1; i <= pages2.Length; i += pages)
							{
								int to = i + pages;

								if (to > pages2.Length)
								{
									to = pages2.Length + 1;
								}

								pagesSplit.Add(new ActiveSplit(i, to - i));
							}
						}

						// Text mode starts a new part whenever the trimmed split-area text changes
						// to a different non-empty value. Pages with empty text stay in the
						// current part. For texts "A", "", "A", "B" the parts are (1, 3) and (4,
						// 1).
						if (opt == SplitOption.text)
						{
							string lastText = "";

							for (int i = 1; i <= pages2.Length; i++)
							{
								string text = brimelorRunner.GetText(vinta, area, pages2[i - 1], i - 1, rtSplit);

								text = text.Trim();

								if (text.Length == 0)
								{
									continue;
								}

								if (lastText.Length == 0)
								{
									lastText = text;
									continue;
								}

								if (lastText == text)
								{
									continue;
								}

								pagesSplit.Add(new ActiveSplit(toSplitPage, i - toSplitPage));

								toSplitPage = i;
								lastText = text;
							}

							pagesSplit.Add(new ActiveSplit(toSplitPage, pages2.Length - toSplitPage + 1));
						}

						// Printer-area text is read for every page with the split template, before
						// the engine is closed.
						string[] pageText = new string[pages2.Length];

						for (int i = 0; i < pages2.Length; i++)
						{
							pageText[i] = brimelorRunner.GetText(vinta, Settings.GetValue(@"printer-area", ""), pages2[i], i, rtSplit);
						}

						vinta.Close();

						PdfNET.PdfDocument pd = null;

						if (file.fileData != null)
						{
							pd = PdfNET.PdfDocument.Open(file.fileData, false);
						}
						else
						{
							pd = PdfNET.PdfDocument.Open(file.fileName, false);
						}

						int splitName = 1;

						List<string> splitFiles = new List<string>();
						List<string> prints = new List<string>();

						foreach (ActiveSplit split in pagesSplit)
						{
							string tempFolder = Path.GetTempPath() + @"PDFmdx\" + splitTemplate;

							CreateFolder(tempFolder);

							string p2 = tempFolder + "\\" + Path.GetFileNameWithoutExtension(file.fileName) + @"_" + splitName++ + ".pdf";

							pd.ExtractPages(split.Page, split.Page + split.Count - 1, p2);

							prints.Add(pageText[split.Page - 1]);

							bool stop2 = false;

							// Unlike layout-change mode, each part here is matched against the
							// full template list. The first part that fails ends the loop and
							// returns its message; the parts already written stay in splitFiles.
							string result2 = ProcessFile(brimelorRunner, templates, new FileContent(p2, null),
								errFolder, errLog, allowSplit, inFolder, skipConditions, false, allowEmail, file.fileName, omd, splitFiles, redirectFolder, "", "", SplitOption.condition, 0, false, "", 
								doc, dataOnly, false, replacePath, utf16, tested, false, false, ref stop2, ui, testResult, null, false, templateFolder, fd, false, 
								webServiceFolder, true, bulkMesages, false, procId);

							File.Delete(p2);

							if (result2.Length > 0)
							{
								return result2;
							}
						}

						if (splitFiles.Count > 0 && Settings.GetValue(@"print", "no") == "yes" && print)
						{
							Dictionary<string, string> pas = new Dictionary<string, string>();
							string[] aliasesString = Settings.GetValue(@"printer-aliases", "").Split(new char[] { ';' }, StringSplitOptions.RemoveEmptyEntries);

							for (int i = 0; i < aliasesString.Length - 1; i += 2)
							{
								pas[aliasesString[i]] = aliasesString[i + 1];
							}

							List<string> jobs = new List<string>();

							string printFolder = Settings.GetValue(@"print-folder", "");

							try
							{
								string dirPrint = printFolder + "\\" + Guid.NewGuid().ToString();

								Directory.CreateDirectory(dirPrint);

								for (int i = 0; i < splitFiles.Count; i++)
								{
									string p = splitFiles[i];
									File.Copy(p, dirPrint + "\\" + Path.GetFileName(p), true);

									string printer = Settings.GetValue(@"default-printer", "");

									if (pas.ContainsKey(prints[i]))
									{
										printer = pas[prints[i]];
									}

									jobs.Add(Path.GetFileName(p) + "\t" + printer);
								}

								File.WriteAllLines(dirPrint + "\\PDFmdx.pcf", jobs.ToArray());
							}
							catch (Exception exc)
							{
								if (ui)
								{
									MessageBox.Show(exc.Message);
								}
								else
								{
									string newFile2 = HandleError(7, brimelorRunner.Start, new ErrorData(procId, wsName, user, splitTemplate, splitLayout, brimelorRunner.JobId, brimelorRunner.JobName, brimelorRunner.JobDesc, brimelorRunner.customEmail),
										file.fileName, firstTemplate.Exports, tested, errFolder, errLog, exc.Message, dataOnly, replacePath, primary, false, origFile, false);

									if (newFile2.Length > 0 && fd.Dt != DateTime.MaxValue && !testResult.FromTest)
									{
										File.SetCreationTime(newFile2, fd.Dt);
									}
								}
							}
						}

						if (files != null)
						{
							files.AddRange(splitFiles);
						}

						pd.Dispose();

						try
						{
							if (file.fileData == null)
							{
								File.Delete(file.fileName);
							}
							else
							{
								file.fileData.Dispose();
							}
						}
						catch
						{
							return Resources.input;
						}

						return "";
					}

					//
					// No split document
					//
					bool match = false;

					// Pairs are tried in turn. The first one whose MatchTemplate returns a folder
					// is processed completely and the loop breaks at the end. A later re-match
					// failure or a null result ends this pair's attempt early.
					foreach (var k in finalTemplates.Keys)
                    {
						var pair = k;
						RunnerTemplate rt = finalTemplates[pair];

						brimelorRunner.ApplyOffsets(vinta, rt, pages2);

						// Here skipConditions is honoured and -1 is passed in place of the single
						// page index used in layout-change mode.
						string match2 = brimelorRunner.MatchTemplate(vinta, pages2, rt, skipConditions, true, rt.MinHeight, ref errMessage, redirectFolder, -1, pair.Value, procId);

						if (match2.Length > 0)
						{
							if (webServiceFolder.Length > 0)
							{
								match2 = webServiceFolder;
							}

							// In web-service mode the folder from the match is replaced by the
							// per-process web folder.
							outResultFolder = match2;

							// Remove extra pages
							if (firstCall || processBlanks)
							{			
								if (TestDelete(rt.Conditions, true) || rt.White || rt.RemoveBlank)
								{
									// The matched layout goes first, followed by every other
									// requested layout, as the list of layout names handed to page
									// deletion.
									List<string> mergeNames = new List<string>();
									mergeNames.Add(pair.Value);

									foreach (KeyValuePair<string, string> kv in templates)
									{
										if (kv.Value != pair.Value)
										{
											mergeNames.Add(kv.Value);
										}
									}

									// DeletePages returns zero-based indexes of pages to drop.
									// GetResult is then run for each of those pages, and its
									// return value is not kept.
									int[] deleted = brimelorRunner.DeletePages(rt.AreaList, vinta, pages2, rt, true, mergeNames.ToArray());

									foreach (int i in deleted)
									{
										brimelorRunner.GetResult(vinta, pages2, Path.GetFileName(origFile), inFolder, match2, origFile, match2 + "\\" + Path.GetFileName(origFile),
											rt, true, rt.MinHeight, false, rt.OcrLanguages, rt.Confidence, rt.OcrResolution, i, null, rt.BarcodeData, procId, pair.Value,
											brimelorRunner.JobId, brimelorRunner.JobName, brimelorRunner.JobDesc);
									}

									// Blank-page pass: each page is tested by one-based number
									// with the template's whiteness percentage and text check.
									// With White, blank pages are added to the deletion list
									// without duplicates. With RemoveBlank alone they are only
									// recorded in whitePages.
									if (rt.White || rt.RemoveBlank)
                                    {
										List<int> deleted2 = new List<int>();
										deleted2.AddRange(deleted);

										for (int k1 = 0; k1 < vinta.PageCount; k1++)
										{
											if (vinta.IsWhitePage(k1 + 1, rt.Perc, rt.CheckText))
											{
												if (rt.White)
												{
													bool yn = false;
													foreach (int d in deleted2)
                                                    {
														if(d == k1)
                                                        {
															yn = true;
															break;
                                                        }
                                                    }

													if (!yn)
													{
														deleted2.Add(k1);
													}
												}

												whitePages.Add(k1);
											}
										}

										// Sorting ascending lets the rewrite below delete from the
										// last index back to the first.
										deleted2.Sort();

										deleted = deleted2.ToArray();
									}

									// Each removed page is recorded in the shared TestResult,
									// marked with true. Document splits read the two kinds back
									// through GetDeletedPages(true) and GetDeletedPages(false).
									foreach(int i in deleted)
                                    {
										testResult.DeletePage(i, true);
                                    }

									// When the TestResult asks only for deletions, the call stops
									// here with the pages recorded and no file changed.
									if(testResult.DeleteOnly)
                                    {
										return "";
                                    }

									// When every page would be removed there is nothing left to
									// output: the file goes to error handling with Resources.zero
									// and that text is returned.
									if (deleted.Length > 0 && deleted.Length >= pages2.Length)
									{
										vinta.Close();

										string exc = Resources.zero;

										string newFile3 = HandleError(1, brimelorRunner.Start, new ErrorData(procId, wsName, user, pair.Key, pair.Value, brimelorRunner.JobId, brimelorRunner.JobName, brimelorRunner.JobDesc, brimelorRunner.customEmail),
											file.fileName, rt.Exports, tested, errFolder, errLog, exc, dataOnly, replacePath, false, true, origFile, false);

										if (rt.KeepDate && newFile3.Length > 0 && fd.Dt != DateTime.MaxValue && !testResult.FromTest)
										{
											File.SetCreationTime(newFile3, fd.Dt);
										}

										return exc;
									}
									else if (deleted.Length > 0 && deleted.Length < pages2.Length)
                                    {
										vinta.Close();

										// Pages are deleted in a second engine from the highest
										// index down, so the earlier one-based numbers stay valid.
										// Deleted {1, 3} in five pages calls DeletePage(4), then
										// DeletePage(2).
										VintaEngine vinta3 = new VintaEngine();

										if (file.fileData != null)
										{
											vinta3.Open(file.fileData, rt.Autorotate);

											for (int i = (deleted.Length - 1); i >= 0; i--)
											{
												vinta3.DeletePage((deleted[i]) + 1);
											}

											// Memory input is written back over the start of the
											// same stream, which then ends where the new PDF ends.
											file.fileData.Seek(0, SeekOrigin.Begin);
											vinta3.Save(file.fileData);
											file.fileData.SetLength(file.fileData.Position);
											vinta3.Close();
										}
										else
										{
											// For a file, a failed save ends the call quietly with
											// no error report.
											vinta3.Open(file.fileName, rt.Autorotate, timeout, retries);

											for (int i = (deleted.Length - 1); i >= 0; i--)
											{
												vinta3.DeletePage((deleted[i]) + 1);
											}

											bool s = vinta3.Save(file.fileName, timeout, retries);
											vinta3.Close();

											if (!s)
											{
												return "";
											}
										}

										// The main engine is reopened on the shortened document
										// and the page sizes are refreshed, since later steps
										// index pages2 by the new page numbers.
										if (file.fileData != null)
										{
											vinta.Open(file.fileData, rt.Autorotate);
										}
										else
										{
											vinta.Open(file.fileName, rt.Autorotate, timeout, retries);
										}

										pages2 = vinta.GetPageSizes();

										if (deleted.Length > 0)
                                        {
											// After deletion the document is matched again, but
											// only against pairs with the same template name. Any
											// of its layouts can take over rt, pair and match2.
											// When none matches, the outer loop moves on to the
											// next pair.
											bool matched = false;

											foreach (KeyValuePair<string, string> kv in finalTemplates.Keys)
											{
												if (pair.Key == kv.Key)
												{
													RunnerTemplate rt2 = finalTemplates[kv];
													brimelorRunner.ApplyOffsets(vinta, rt2, pages2);

													string match23 = brimelorRunner.MatchTemplate(vinta, pages2, rt2, skipConditions, true, rt2.MinHeight, ref errMessage, redirectFolder, -1, kv.Value, procId);

													if (match23.Length > 0)
													{
														outResultFolder = match2;
														rt = rt2;
														match2 = match23;
														pair = kv;

														matched = true;
														break;
													}
												}
											}

											if (!matched)
											{
												continue;
											}
										}
									}
								}
							}
							else
							{
								// Without rule-based deletion, RemovePages deletes one-based pages
								// rt.Pages+1 down to 2, keeping page 1, and stops once only one
								// page is left. With rt.Pages = 2 on five pages it deletes 3, then
								// 2, leaving the original pages 1, 4 and 5.
								if (rt.RemovePages)
								{
									vinta.Close();

									VintaEngine vinta2 = new VintaEngine();

									if (file.fileData != null)
									{
										vinta2.Open(file.fileData, rt.Autorotate);

										for (int i = rt.Pages + 1; i > 1; i--)
										{
											if (vinta2.PageCount < 2)
											{
												break;
											}

											vinta2.DeletePage(i);
										}

										file.fileData.Seek(0, SeekOrigin.Begin);

										vinta2.Save(file.fileData);
									}
									else
									{
										vinta2.Open(file.fileName, rt.Autorotate, timeout, retries);
										for (int i = rt.Pages + 1; i > 1; i--)
										{
											if (vinta2.PageCount < 2)
											{
												break;
											}

											vinta2.DeletePage(i);
										}

										if (!vinta2.Save(file.fileName, timeout, retries))
										{
											vinta2.Close();
											return "";
										}
									}

									if (vinta2 != null)
									{
										vinta2.Close();
									}

									if (file.fileData != null)
									{
										vinta.Open(file.fileData, rt.Autorotate);
									}
									else
									{
										vinta.Open(file.fileName, rt.Autorotate, timeout, retries);
									}
								}

								// RemoveBlank finds the run of white pages that starts at page 2
								// and stops at the first page that is not white. It then removes
								// that run from the top down, e.g. pages 2 and 3 white and page 4
								// not gives lastBlank = 3, and pages 3 and 2 are removed.
								if (rt.RemoveBlank)
								{
									vinta.Close();

									VintaEngine vinta2 = new VintaEngine();

									if (file.fileData != null)
									{
										vinta2.Open(file.fileData, rt.Autorotate);
										int lastBlank = 0;

										for (int i = 2; i < vinta2.PageCount; i++)
										{
											if (vinta2.IsWhitePage(i, rt.Perc, rt.CheckText))
											{
												lastBlank = i;
											}
											else
											{
												break;
											}
										}

										for (int i = lastBlank; i > 1; i--)
										{
											if (vinta2.PageCount < 2)
											{
												break;
											}

											vinta2.RemovePage(i);
										}

										file.fileData.Seek(0, SeekOrigin.Begin);

										vinta2.Save(file.fileData);
									}
									else
									{
										vinta2.Open(file.fileName, rt.Autorotate, timeout, retries);

										int lastBlank = 0;

										for (int i = 2; i < vinta2.PageCount; i++)
										{
											if (vinta2.IsWhitePage(i, rt.Perc, rt.CheckText))
											{
												lastBlank = i;
											}
											else
											{
												break;
											}
										}

										for (int i = lastBlank; i > 1; i--)
										{
											if (vinta2.PageCount < 2)
											{
												break;
											}

											vinta2.DeletePage(i);
										}

										if (!vinta2.Save(file.fileName, timeout, retries))
										{
											vinta2.Close();
											return "";
										}
									}

									vinta2.Close();

									if (file.fileData != null)
									{
										vinta.Open(file.fileData, rt.Autorotate);
									}
									else
									{
										vinta.Open(file.fileName, rt.Autorotate, timeout, retries);
									}
								}
							}

							// Fixed-position field values are gathered page by page into the
							// TestResult, for the primary call or any call outside test mode.
							if (primary || !testResult.FromTest)
							{
								// matchQuery records whether the template has any SqlVariable
								// field; those are built from other fields' values after each
								// page's read.
								bool matchQuery = false;

								foreach (RunnerArea ra in rt.AreaList)
								{
									if (rt.Types[ra.Id] == BrimelorFieldType.SqlVariable)
									{
										matchQuery = true;
										break;
									}
								}

								for (int pg = 0; pg < pages2.Length; pg++)
								{
									// Three maps flag each area by its sliding group, index 0 for
									// None, 1 for X and 2 for Y. Indexing by (int)ra.Group relies
									// on the enum's values being 0, 1 and 2 in that order.
									Dictionary<int, Dictionary<RunnerArea, bool>> groups2 = new Dictionary<int, Dictionary<RunnerArea, bool>>();
									groups2[0] = new Dictionary<RunnerArea, bool>();
									groups2[1] = new Dictionary<RunnerArea, bool>();
									groups2[2] = new Dictionary<RunnerArea, bool>();

									Dictionary<string, KeyValuePair<string, string>> queryCache = new Dictionary<string, KeyValuePair<string, string>>();

									foreach (RunnerArea ra in rt.AreaList)
									{
										groups2[0].Add(ra, ra.Group == SlidingType.None);
										groups2[1].Add(ra, ra.Group == SlidingType.X);
										groups2[2].Add(ra, ra.Group == SlidingType.Y);
									}

									// Anchor areas and the areas anchored to them are unflagged,
									// so this fixed-position pass skips them. Their values come
									// later from the anchor search.
									if (rt.Anchors != null && rt.Anchors.SearchAnchors != null)
									{
										foreach (Anchor o in rt.Anchors.SearchAnchors)
										{
											foreach (RunnerArea ra in rt.AreaList)
											{
												if (ra.Name == o.Area)
												{
													groups2[(int)ra.Group][ra] = false;
													break;
												}
											}

											foreach (string d in o.Anchored)
											{
												foreach (RunnerArea ra in rt.AreaList)
												{
													if (ra.Name == d)
													{
														groups2[(int)ra.Group][ra] = false;
														break;
													}
												}
											}
										}
									}

									foreach (RunnerArea ra in rt.AreaList)
									{
										if (ra.Group != SlidingType.None)
										{
											continue;
										}

										string text = "";

										// An area with no page, other than an SQL variable, takes
										// its layout value for the matched layout, or its default,
										// and is stored in NotPlaced instead of page data.
										if (ra.Page < 0 && rt.Types[ra.Id] != BrimelorFieldType.SqlVariable)
										{  
											string fvalue = "";
											if (ra.LayoutValues.ContainsKey(pair.Value))
											{
												fvalue = ra.LayoutValues[pair.Value].Trim();
											}
											if (fvalue.Length == 0)
											{
												fvalue = ra.DefaultValue;
											}
											testResult.NotPlaced[ra.Name] = fvalue;
											continue;
										}

										// A None-group area is true only in map 0, so it is read
										// at most once per page despite the loop over all three
										// maps.
										for (int g = 0; g < 3; g++)
										{
											if (!groups2.ContainsKey(g))
											{
												continue;
											}

											if (ra.Page == pg && groups2[g][ra])
											{
												// Page-type fields take the input base name stored
												// on the runner by the first call, not text from the
												// page.
												if (rt.Types[ra.Id] != BrimelorFieldType.Page)
												{
													text = brimelorRunner.GetText(vinta, ra.Name, pages2[pg], pg, rt);
												}
												else
												{
													text = brimelorRunner.fileName;
												}

												// Try areas layout values
												if (text.Length == 0)
												{
													if (ra.LayoutValues.ContainsKey(pair.Value))
													{
														text = ra.LayoutValues[pair.Value];
													}
												}

												// Try default
												if (text.Length == 0 && ra.DefaultValue.Length > 0)
												{

													if (testResult.FromTest)
													{
														text = "(" + ra.DefaultValue + ")";
													}
													else
													{
														text = ra.DefaultValue;
													}
												}

												// Both the raw text and its trimmed value are stored
												// with the area rectangle. queryCache keeps them by
												// area name for SQL-variable substitution on this
												// page.
												string value = brimelorRunner.TrimField(text, rt, ra);

												testResult.AddPageData(pg + 1, ra.Name, text, value, ra.Rect);

												queryCache[ra.Name] = new KeyValuePair<string, string>(text, value);
											}
										}
									}

									// Each SQL variable's CustomText has %RECORD_LEVEL% set to "D"
									// and the cached fields filled, raw text into newText and
									// trimmed value into newValue. Any area placeholder still left
									// is blanked. E.g. "%INV%-%RECORD_LEVEL%" with INV read as
									// "A1" gives "A1-D".
									if (matchQuery)
                                    {
										if (queryCache.Count > 0)
										{
											foreach (RunnerArea ra in rt.AreaList)
											{
												if (rt.Types[ra.Id] == BrimelorFieldType.SqlVariable && ra.Group == SlidingType.None)
												{
													string newText = ra.CustomText;
													string newValue = ra.CustomText;

													newText = newText.Replace("%RECORD_LEVEL%", "D");
													newValue = newValue.Replace("%RECORD_LEVEL%", "D");

													foreach (string key in queryCache.Keys)
													{
														newText = newText.Replace("%" + key + "%", queryCache[key].Key);
														newValue = newValue.Replace("%" + key + "%", queryCache[key].Value);
													}

													List<string> noMatch = new List<string>();

													foreach (RunnerArea ra1 in rt.AreaList)
													{
														newText = newText.Replace("%" + ra1.Name + "%", "");
														newValue = newValue.Replace("%" + ra1.Name + "%", "");
														noMatch.Add(ra1.Name);
													}

													newText = TrimCustomFields(newText, noMatch);
													newValue = TrimCustomFields(newValue, noMatch);

													testResult.AddPageData(pg + 1, ra.Name, newText, newValue, ra.Rect);
												}
											}
										}
										else
										{
											// A page with no fixed field is still registered, so
											// later loops over the TestResult pages include it.
											testResult.AddPage(pg + 1);
										}
									}
								}
							}

							// Passed back through the ref parameter, so the caller learns whether
							// this template wants processing to stop on errors.
							stopOnError = rt.StopOnError;

							// Will do doc split
							bool docSplit = false;

							// documents collects split points as Split(zero-based start page,
							// row). row[0] is the text of the MergeResult.Split area and the other
							// entries are MergeResult.Fields values, with %PAGENUMBER% given the
							// one-based page. split describes the document that starts at page 0.
							List<Split> documents = new List<Split>();

							string[] row = new string[rt.MergeResult.Fields.Length + 1];

							row[0] = brimelorRunner.GetText(vinta, rt.MergeResult.Split, pages2[0], 0, rt);

							for (int i = 0; i < rt.MergeResult.Fields.Length; i++)
							{
								if (rt.MergeResult.Fields[i].Key == @"%PAGENUMBER%")
								{
									row[i + 1] = "1";
								}
								else
								{
									row[i + 1] = brimelorRunner.GetText(vinta, rt.MergeResult.Fields[i].Key, pages2[0], 0, rt);
								}
							}

							Split split = new Split(0, row);

							// Parts are reprocessed with allowSplit false, so a part produced by a
							// document split is never split again.
							if (rt.SplitDocument && allowSplit)
							{
								// Split every sp pages, with sp below 1 treated as 1. Seven pages
								// with sp = 3 give split points at indexes 3 and 6, i.e. documents
								// of pages 1-3, 4-6 and 7.
								if (rt.SplitPages)
								{
									int sp = rt.SplitCount;
									if (sp < 1)
									{
										sp = 1;
									}

									int pg = pages2.Length;

									for (int i = sp; i < pages2.Length; i += sp)
									{
										row = new string[rt.MergeResult.Fields.Length + 1];
										row[0] = brimelorRunner.GetText(vinta, rt.MergeResult.Split, pages2[i], i, rt);
										for (int j = 0; j < rt.MergeResult.Fields.Length; j++)
										{
											if (rt.MergeResult.Fields[j].Key == @"%PAGENUMBER%")
											{
												row[j + 1] = "" + (i + 1);
											}
											else
											{
												row[j + 1] = brimelorRunner.GetText(vinta, rt.MergeResult.Fields[j].Key, pages2[i], i, rt);
											}
										}

										documents.Add(new Split(i, row));
									}
								}

								// Split where the split-area text changes. Pages with empty text
								// are skipped, and while cp is still empty the first text found
								// becomes the reference. For texts "A", "", "A", "B" a split point
								// is added at index 3. A page already used as a split point is not
								// added twice.
								if (rt.SplitOnChange && rt.SplitArea.Length > 0)
								{
									string cp = "";

									brimelorRunner.ApplyOffsets(vinta, rt, pages2);

									for (int i = 0; i < pages2.Length; i++)
									{
										string cp1 = brimelorRunner.GetText(vinta, rt.SplitArea, pages2[i], i, rt);

										if (cp == "")
										{
											cp = cp1;
										}
										else
										{

											if (cp1.Length == 0)
											{
												continue;
											}

											if (cp != cp1)
											{
												cp = cp1;

												bool exists = false;
												foreach (Split split1 in documents)
												{
													if (split1.Page == i)
													{
														exists = true;
														break;
													}
												}

												if (!exists)
												{
													row = new string[rt.MergeResult.Fields.Length + 1];
													row[0] = brimelorRunner.GetText(vinta, rt.MergeResult.Split, pages2[i], i, rt);

													for (int j = 0; j < rt.MergeResult.Fields.Length; j++)
													{
														if (rt.MergeResult.Fields[j].Key == "%PAGENUMBER%")
														{
															row[j + 1] = "" + (i + 1);
														}
														else
														{
															row[j + 1] = brimelorRunner.GetText(vinta, rt.MergeResult.Fields[j].Key, pages2[i], i, rt);
														}
													}

													documents.Add(new Split(i, row));
												}
											}
										}
									}
								}

								// For each page, every loaded pair's first split condition is
								// tested. The first pair whose condition holds adds a split point
								// there, unless one already exists, and ends the check for that
								// page. Its own template supplies the row values.
								if (rt.SplitOnCondition)
								{
									for (int i = 0; i < pages2.Length; i++)
									{
										foreach (KeyValuePair<string, string> kv in finalTemplates.Keys)
										{
											RunnerTemplate rt2 = finalTemplates[kv];

											brimelorRunner.ApplyOffsets(vinta, rt2, pages2);

											List<string> mergeNames = new List<string>();
											mergeNames.Add(kv.Value);

											foreach (KeyValuePair<string, string> kv1 in templates)
											{
												if (kv1.Value != kv.Value)
												{
													mergeNames.Add(kv1.Value);
												}
											}


											string v = brimelorRunner.MatchCondition(rt2.AreaList, vinta, rt2.SplitConditions.Conditions.Length == 0 ? null : rt2.SplitConditions.Conditions[0], pages2, rt2, true, rt2.MinHeight, 0, i, i, "S", mergeNames.ToArray(), false, procId);
											if (v == "")
											{
												bool exists = false;
												foreach (Split split1 in documents)
												{
													if (split1.Page == i)
													{
														exists = true;
														break;
													}
												}

												if (!exists)
												{
													row = new string[rt2.MergeResult.Fields.Length + 1];
													row[0] = brimelorRunner.GetText(vinta, rt2.MergeResult.Split, pages2[i], i, rt2);

													for (int j = 0; j < rt2.MergeResult.Fields.Length; j++)
													{
														if (rt2.MergeResult.Fields[j].Key == @"%PAGENUMBER%")
														{
															row[j + 1] = "" + (i + 1);
														}
														else
														{
															row[j + 1] = brimelorRunner.GetText(vinta, rt2.MergeResult.Fields[j].Key, pages2[i], i, rt2);
														}
													}
													documents.Add(new Split(i, row));
												}

												break;
											}
										}
									}
								}

								if (documents.Count > 0)
								{
									// Sorting uses Split's own ordering. A split point at page 0
									// is dropped because split already covers the first document.
									documents.Sort();

									if (documents[0].Page == 0)
									{
										documents.RemoveAt(0);
									}

									docSplit = true;

									string finalReturn = "";
									int to = 0;
									int extra = 0;

									// Each pass extracts one document, zero-based from "to"
									// through "from". With seven pages and split points {3, 6}:
									// 0-2, 3-5, then 6-6 for the last pass. The first range
									// belongs to split, each later one to documents[i-1], and
									// Pages stores one-based numbers.
									for (int i = 0; i <= documents.Count; i++)
									{
										int from;

										if (i < documents.Count)
										{
											from = documents[i].Page - 1;
										}
										else
										{
											from = pages2.Length - 1;
										}

										// Parts go to
										// %TEMP%\PDFmdx\<template>\<layout>\<name>_<i+1>.pdf.
										string tempFolder = Path.GetTempPath() + @"PDFmdx\" + pair.Key + "\\" + pair.Value;

										CreateFolder(tempFolder);

										string prDocPath = tempFolder + "\\" + Path.GetFileNameWithoutExtension(file.fileName) + @"_" + (i + 1) + ".pdf";
										vinta.ExtractPages(to, from, prDocPath);

										// For the primary call, each range is also recorded as a
										// TestSplit. pp adds leading blank-page entries for pages
										// removed through RemovePages. Pages in the
										// GetDeletedPages(false) list are left out. extra moves
										// the following numbers up by one whenever a page from the
										// GetDeletedPages(true) list is passed, so the numbers
										// match the document before those deletions.
										if (merge != null)
                                        {
											int[] testDeleted = testResult.GetDeletedPages(false);
											int[] testDeletedOwn = testResult.GetDeletedPages(true);

											TestSplit testSplit = new TestSplit();

											int pp = 0;

											if (rt.RemovePages)
											{
												pp = rt.Pages;
											}

											pp = pp - (to + 1);

											for (int j = to + 1; j <= (from + 1); j++)
											{

												if (pp > 0)
												{
													testResult.AddBlankPage(j + extra);
													pp --;
												}

												bool skipAsBlank = false;
												foreach (int d in testDeleted)
												{
													if (j == (d + 1))
													{
														skipAsBlank = true;
														break;
													}
												}
												if (!skipAsBlank)
												{
													testSplit.AddPage(j + extra);
												}

												foreach (int d in testDeletedOwn)
												{
													if(j + extra == (d + 1))
                                                    {
														extra++;
														break;
                                                    }
								                }
											} 

											merge.AddSplit(testSplit);
										}

										if (i == 0)
										{
											split.Path = prDocPath;

											for (int j = to + 1; j <= (from + 1); j++)
											{
												split.Pages.Add(j);
											}
										}
										else
										{
											documents[i - 1].Path = prDocPath;

											for (int j = to + 1; j <= (from + 1); j++)
											{
												documents[i - 1].Pages.Add(j);
											}
										}

										to = from + 1;
									}

									// With a merge key and more than one later document, parts
									// sharing the same row[0] text are merged into one PDF per
									// key. Parts are copied into $$Split\<key>\<row values
									// 1..n-2>\NNN.pdf, the last row value naming the part, and
									// PdfMergeFolder builds <key folder>.pdf from that tree.
									if (rt.MergeResult.Split.Length > 0 && documents.Count > 1)
									{
										Dictionary<string, List<Split>> splitGroups = new Dictionary<string, List<Split>>();
										splitGroups.Add(split.Values[0], new List<Split>());
										splitGroups[split.Values[0]].Add(split);

										foreach (Split s1 in documents)
										{
											if (!splitGroups.ContainsKey(s1.Values[0]))
											{
												splitGroups.Add(s1.Values[0], new List<Split>());
											}

											splitGroups[s1.Values[0]].Add(s1);
										}

										string splitFolder = Path.GetDirectoryName(split.Path) + "\\$$Split";

										// The $$Split folder is recreated empty so no part from an
										// earlier run is merged in.
										if (Directory.Exists(splitFolder))
										{
											Directory.Delete(splitFolder, true);
										}

										Directory.CreateDirectory(splitFolder);

										int counter = 1;

										PdfMergeFolder mergeFolder = new PdfMergeFolder();
										mergeFolder.Tag = rt.MergeResult;
										mergeFolder.Compare = new PdfMergeFolder.FileFolderCompareFunction(FileFolderCompareFunction);

										List<Split> merged = new List<Split>();

										// In test mode the earlier merge view is replaced by one
										// TestMerge per merge key.
										if (testResult.FromTest)
										{
											testResult.ClearMerges();
										}

										foreach (string groupKey in splitGroups.Keys)
										{
											TestMerge testMerge = null;

											if (testResult.FromTest)
											{
												testMerge = new TestMerge(false);
												testResult.AddMerge(testMerge);
											}

											Dictionary<string, string> names = new Dictionary<string, string>();

											string groupFolder = splitFolder + "\\" + ReplaceNotAllowed(groupKey);
											names.Add(groupFolder, groupKey);

											Directory.CreateDirectory(groupFolder);

											Split mergedSplit = new Split(0, null);

											foreach (Split s1 in splitGroups[groupKey])
											{
												TestSplit testSplit = new TestSplit();

												foreach (int pn in s1.Pages)
												{
													testSplit.AddPage(pn);
												}

												if (testMerge != null)
												{
													testMerge.AddSplit(testSplit);
												}

												string subFolder = groupFolder;

												for (int j = 1; j < s1.Values.Length - 1; j++)
												{
													subFolder = subFolder + "\\" + ReplaceNotAllowed(s1.Values[j]);
													Directory.CreateDirectory(subFolder);
													names[subFolder] = s1.Values[j];
												}

												// The counter runs across all groups, so part files
												// are 001.pdf, 002.pdf and so on, never repeating
												// within this split.
												string partName = counter.ToString("000") + ".pdf";
												counter++;

												partName = subFolder + "\\" + partName;
												names.Add(partName, s1.Values[s1.Values.Length - 1]);

												File.Copy(s1.Path, partName, true);

												mergedSplit.Pages.AddRange(s1.Pages);
											}

											mergeFolder.ProcessFolder(groupFolder, groupFolder + ".pdf", names);

											mergedSplit.Path = groupFolder + ".pdf";
											merged.Add(mergedSplit);

											try
											{
												Directory.Delete(groupFolder, true);
											}
											catch { }
										}

										try
										{
											File.Delete(split.Path);
										}
										catch { }

										// The unmerged parts are removed. The first merged group
										// becomes split and the rest become documents, so the loop
										// below processes merged files.
										foreach (Split s1 in documents)
										{
											try
											{
												File.Delete(s1.Path);
											}
											catch { }
										}

										documents.Clear();

										split = merged[0];

										for (int i = 1; i < merged.Count; i++)
										{
											documents.Add(merged[i]);
										}
									}

									// Each document is processed again with allowSplit false,
									// firstCall false and processBlanks false. pageOffset is the
									// document's start page, so deleted pages are recorded against
									// the original numbering.
									for (int i = 0; i <= documents.Count; i++)
									{
										Split current;

										if (i == 0)
										{
											current = split;
										}
										else
										{
											current = documents[i - 1];
										}

										bool processMatch = false;

										// In test mode the translation table maps the child's page
										// numbers back to this document's, for the duration of the
										// child call only.
										if(testResult.FromTest)
                                        {
											testResult.ClearTranslation();

											foreach (int pn in current.Pages)
                                            {
												testResult.AddTranslation(pn);
                                            }
                                        }

										finalReturn = ProcessFile(brimelorRunner, templates, new FileContent(current.Path, null),
											errFolder, errLog, false, inFolder, skipConditions, active, allowEmail, file.fileName, omd, files, redirectFolder,
											"", "", SplitOption.condition, 0, false, "", 
											doc, dataOnly, false, replacePath, utf16, tested, false, false, ref processMatch, ui, testResult, null, false, templateFolder, fd, false, webServiceFolder, false, 
											bulkMesages, false, procId, current.Page);

										// Only the first document's failure is handled here,
										// against the part file if the child left it in place, and
										// then cleared so the loop goes on. Later failures are
										// kept in finalReturn and stop the loop when the child's
										// template asked to stop on errors.
										if (finalReturn.Length > 0 && i == 0 && File.Exists(current.Path))
										{
											string newFile4 = HandleError(8, brimelorRunner.Start, new ErrorData(procId, wsName, user, pair.Key, pair.Value, brimelorRunner.JobId, brimelorRunner.JobName, brimelorRunner.JobDesc, brimelorRunner.customEmail),
												current.Path, rt.Exports, tested, errFolder, errLog, finalReturn, dataOnly, replacePath, primary, false, origFile, false);

											if (rt.KeepDate && newFile4.Length > 0 && fd.Dt != DateTime.MaxValue && !testResult.FromTest)
											{
												File.SetCreationTime(newFile4, fd.Dt);
											}

											finalReturn = "";
										}

										if(testResult.FromTest)
                                        {
											testResult.ClearTranslation();
                                        }

										try
										{
											if (File.Exists(current.Path))
											{
												File.Delete(current.Path);
											}
										}
										catch { }

										// A failure from a later document that did not stop the
										// loop is overwritten by the next document's result, so
										// only the last such result reaches the check below.
										if (processMatch && finalReturn.Length > 0)
                                        {
											break;
										}
									}

									// A remaining failure is handled against the input file, and
									// returned only when this template stops on errors; otherwise
									// the file still counts as matched.
									if (finalReturn.Length > 0)
									{
										string newFile5 = HandleError(8, brimelorRunner.Start, new ErrorData(procId, wsName, user, pair.Key, pair.Value, brimelorRunner.JobId, brimelorRunner.JobName, brimelorRunner.JobDesc, brimelorRunner.customEmail),
											file.fileName, rt.Exports, tested, errFolder, errLog, finalReturn, dataOnly, replacePath, primary, false, origFile, false);

										if (rt.KeepDate && newFile5.Length > 0 && fd.Dt != DateTime.MaxValue && !testResult.FromTest)
										{
											File.SetCreationTime(newFile5, fd.Dt);
										}

										if (stopOnError)
										{
											return finalReturn;
										}
									}
								}
							}

							DBParams dbParams = new DBParams();
							// Database connection settings come from
							// %ProgramData%\PDFmdx\DbParams.xml and serve both custom column
							// output and the processing log.
							dbParams.LoadFromXml(Environment.GetFolderPath(Environment.SpecialFolder.CommonApplicationData) + @"\PDFmdx\DbParams.xml");

							// After a document split the parts have already produced their own
							// outputs, so this whole output block is skipped for the file itself.
							if (!docSplit)
							{
								int[] deletedByAnchorPages = null;

								// The second deletion pass uses the template's conditions with
								// false, and again runs GetResult for each page it drops.
								if (TestDelete(rt.Conditions, false))
								{
									List<string> mergeNames = new List<string>();
									mergeNames.Add(pair.Value);

									foreach (KeyValuePair<string, string> kv in templates)
									{
										if (kv.Value != pair.Value)
										{
											mergeNames.Add(kv.Value);
										}
									}

									int[] deleted = brimelorRunner.DeletePages(rt.AreaList, vinta, pages2, rt, false, mergeNames.ToArray());

									foreach (int i in deleted)
									{
										brimelorRunner.GetResult(vinta, pages2, Path.GetFileName(origFile), inFolder, match2, origFile, match2 + "\\" + Path.GetFileName(origFile),
											rt, true, rt.MinHeight, false, rt.OcrLanguages, rt.Confidence, rt.OcrResolution, i, null, rt.BarcodeData, procId, pair.Value,
											brimelorRunner.JobId, brimelorRunner.JobName, brimelorRunner.JobDesc);
									}

									// Save list fo deleted pages because, for example, the getresult sends empty strings for anchored fields
									deletedByAnchorPages = new int[pages2.Length + 1];
									// deletedByAnchorPages maps each one-based original page to
									// its one-based number after deletion, or 0 if removed. Five
									// pages with deleted {1} give [0, 1, 0, 2, 3, 4].
									deletedByAnchorPages[0] = 0;

									for (int i = 1; i <= pages2.Length; i++)
									{
										int next = i;
										for (int j = 0; j < deleted.Length; j++)
										{
											if (deleted[j] == i - 1)
											{
												next = 0;
												break;
											}
											else if (deleted[j] < i)
											{
												next--;
											}
										}
										deletedByAnchorPages[i] = next;
									}

									if (deleted.Length > 0)
									{
										foreach (int i in deleted)
										{
											// Removed pages are recorded shifted by pageOffset, so
											// pages of a split part are marked against the
											// original document.
											testResult.DeletePage(i + pageOffset, false);
										}

										vinta.Close();

										// The document is rewritten without the deleted pages from
										// the highest index down, then the main engine is reopened
										// and pages2 refreshed, as in the first deletion pass.
										VintaEngine vinta3 = new VintaEngine();
										if (file.fileData != null)
										{
											vinta3.Open(file.fileData, rt.Autorotate);

											for (int i = (deleted.Length - 1); i >= 0; i--)
											{
												vinta3.DeletePage((deleted[i]) + 1);
											}
											

											file.fileData.Seek(0, SeekOrigin.Begin);
											vinta3.Save(file.fileData);
										}
										else
										{
											vinta3.Open(file.fileName, rt.Autorotate, timeout, retries);

											for (int i = (deleted.Length - 1); i >= 0; i--)
											{
												vinta3.DeletePage((deleted[i]) + 1);
											}

											// Only file input is checked for an empty result. In
											// test mode this throws to the caller; otherwise the
											// file goes to error handling and the call ends
											// quietly.
											if (vinta3.PageCount == 0)
											{
												vinta3.Close();

												if(testResult.FromTest)
                                                {
													throw new Exception(Resources.noPages);
                                                }

												string exc = Resources.noPages;

												vinta.Close();

												string newFile1 = HandleError(1, brimelorRunner.Start, new ErrorData(procId, wsName, user, pair.Key, pair.Value, brimelorRunner.JobId, brimelorRunner.JobName, brimelorRunner.JobDesc, brimelorRunner.customEmail),
													file.fileName, rt.Exports, tested, errFolder, errLog, exc, dataOnly, replacePath, primary, true, origFile, false, rt.SkipErrorSplittingPage);

												if (newFile1.Length > 0 && fd.Dt != DateTime.MaxValue && !testResult.FromTest)
												{
													if(File.Exists(newFile1))
                                                    {
														File.SetCreationTime(newFile1, fd.Dt);
													}
												}

												return "";
											}
											

											if (!vinta3.Save(file.fileName, timeout, retries))
											{
												vinta3.Close();
												return "";
											}
										}

										vinta3.Close();

										if (file.fileData != null)
										{
											vinta.Open(file.fileData, rt.Autorotate);
										}
										else
										{
											vinta.Open(file.fileName, rt.Autorotate, timeout, retries);
										}

										pages2 = vinta.GetPageSizes();
									}
								}

								// Area offsets are applied again because the page set may have
								// changed.
								brimelorRunner.ApplyOffsets(vinta, rt, pages2);
								
								// res maps each area name to a pair of strings for the whole
								// document. Its Key is the form substituted into paths, names,
								// metadata and mail texts below. A null result means the anchors
								// could not be resolved: the pair counts as unmatched and the
								// template error below is reported.
								Dictionary<string, KeyValuePair<string, string>> res = brimelorRunner.GetResult(vinta, pages2, Path.GetFileName(origFile), inFolder, match2, origFile, match2 + "\\" + Path.GetFileName(origFile),
								rt, true, rt.MinHeight, false, rt.OcrLanguages, rt.Confidence, rt.OcrResolution, -1, testResult == null ? deletedByAnchorPages : null, rt.BarcodeData, procId, pair.Value,
								brimelorRunner.JobId, brimelorRunner.JobName, brimelorRunner.JobDesc);

								if (res == null)
								{
									errMessage = Resources.anchorage;

									match = false;

									break;
								}

								// Anchor search checks each page's own result. An anchor not yet
								// filled matches when its area text matches a.Text ignoring case,
								// on a page allowed by a.Pages, where "$" stands for the page
								// count ("2-$" on five pages means "2-5"). A match copies the
								// anchor and anchored values into res and marks the anchor filled.
								// Pages before a match blank the anchored fields, so an anchor
								// never found leaves them empty.
								if (rt.Anchors.SearchAnchors != null && rt.Anchors.SearchAnchors.Length > 0)
								{
									Dictionary<string, RunnerArea> areas2 = new Dictionary<string, RunnerArea>();

									foreach (RunnerArea ra in rt.AreaList)
									{
										// Area names must be unique within a template for this Add
										// to succeed.
										areas2.Add(ra.Name, ra);
									}

									for (int p = 0; p < pages2.Length; p++)
									{
										Dictionary<string, KeyValuePair<string, string>> res2 = brimelorRunner.GetResult(vinta, pages2, Path.GetFileName(origFile), inFolder, match2, origFile, match2 + "\\" + Path.GetFileName(origFile),
										rt, true, rt.MinHeight, false, rt.OcrLanguages, rt.Confidence, rt.OcrResolution, p, testResult == null ? rt.PageShifts : null, rt.BarcodeData, procId, pair.Value,
										brimelorRunner.JobId, brimelorRunner.JobName, brimelorRunner.JobDesc);

										foreach (Anchor a in rt.Anchors.SearchAnchors)
										{
											bool af = false;

											if (a.filled)
											{
												continue;
											}

											if (res2.ContainsKey(a.Area) && CheckPage(p + 1, a.Pages.Replace("$", "" + pages2.Length)))
											{
												string mval = res2[a.Area].Key.Trim();

												if (VintaEngine.MatchText(mval.ToLower(), a.Text.ToLower(), a.AnchorWild, a.AnchorToler, a.Distance, true) > 0)
												{
													af = true;
												}

												if (af)
												{
													if (res2.ContainsKey(a.Area))
													{
														res[a.Area] = new KeyValuePair<string, string>(brimelorRunner.TrimField(mval, rt, areas2[a.Area]), res2[a.Area].Value.Trim());
													}

													foreach (string s in a.Anchored)
													{
														if (res2.ContainsKey(s) && res.ContainsKey(s))
														{
															res[s] = new KeyValuePair<string, string>(brimelorRunner.TrimField(res2[s].Value, rt, areas2[s]), res2[s].Value.Trim());
														}
													}

													a.filled = true;
												}
											}

											if (!af)
											{
												foreach (string s in a.Anchored)
												{
													res[s] = new KeyValuePair<string, string>("", "");
												}
											}
										}
									}
								}

								// Test for links
								for (int p = 0; p < pages2.Length; p++)
								{
									Dictionary<string, KeyValuePair<string, string>> r2 = brimelorRunner.GetResult(vinta, pages2, Path.GetFileName(origFile), inFolder, match2, origFile, match2 + "\\" + Path.GetFileName(origFile),
									rt, true, rt.MinHeight, false, rt.OcrLanguages, rt.Confidence, rt.OcrResolution, p, testResult == null ? rt.PageShifts : null, rt.BarcodeData, procId, pair.Value,
									brimelorRunner.JobId, brimelorRunner.JobName, brimelorRunner.JobDesc);

									Dictionary<string, RunnerArea> areas2 = new Dictionary<string, RunnerArea>();

									foreach (RunnerArea ra in rt.AreaList)
									{
										areas2.Add(ra.Name, ra);
									}

									if (rt.Anchors.SearchAnchors != null)
									{
										foreach (Anchor a in rt.Anchors.SearchAnchors)
										{
											if (a.testFilled)
											{
												continue;
											}

											if (r2.ContainsKey(a.Area) && CheckPage(p + 1, a.Pages.Replace("$", "" + pages2.Length)))
											{
												string mval = r2[a.Area].Key.Trim();

												if (VintaEngine.MatchText(mval.ToLower(), a.Text.ToLower(), a.AnchorWild, a.AnchorToler, a.Distance, true) == 0)
												{
													continue;
												}

												a.testFilled = true;

												if (r2.ContainsKey(a.Area))
												{
													RectangleF rect = RectangleF.Empty;

													foreach (RunnerArea ra in rt.AreaList)
													{
														if (ra.Name == a.Area)
														{
															rect = ra.Rect;
														}
													}

													testResult.AddPageData(testResult.TranslatePage(p), a.Area, r2[a.Area].Value, r2[a.Area].Key, rect);
												}

												foreach (string s in a.Anchored)
												{
													if (r2.ContainsKey(s) && res.ContainsKey(s))
													{
														RectangleF rect = RectangleF.Empty;

														foreach (RunnerArea ra in rt.AreaList)
														{
															if (ra.Name == s)
															{
																rect = ra.Rect;
															}
														}

														testResult.AddPageData(testResult.TranslatePage(p), s, r2[s].Value, r2[s].Key, rect);
													}
												}
											}
										}
									}
								}

								if (vinta.PageCount == 0)
								{
									return "";
								}

								// Text fields, and areas with no type entry, are wrapped in the
								// index delimiter. Other field types are written bare; with
								// IdxDelim "\"" a text field gives "\"ABC\"" and a number gives
								// 12.5.
								Dictionary<string, string> delims = new Dictionary<string, string>();

								foreach (RunnerArea ra in rt.AreaList)
								{
									string delim = rt.IdxDelim;

									if (rt.Types.ContainsKey(ra.Id) && rt.Types[ra.Id] != BrimelorFieldType.Text)
									{
										delim = "";
									}

									delims.Add(ra.Name, delim);
								}

								string outPath = rt.FileName;
								string csvName = rt.CsvName;
								string df = rt.DateFormat;
								string tf = rt.TimeFormat;


								// Template date and time patterns are turned into .NET format
								// strings. "DD/mm/YYYY" becomes "dd/MM/yyyy" and "hh:MM:SS"
								// becomes "HH:mm:ss".
								df = df.Replace('Y', 'y');
								df = df.Replace('m', 'M');
								df = df.Replace('D', 'd');
								tf = tf.Replace('h', 'H');
								tf = tf.Replace('M', 'm');
								tf = tf.Replace('S', 's');


								string datNow = DateTime.Now.ToString(df);
								string timNow = DateTime.Now.ToString(tf);
								string datNowEx = DateTime.Now.ToString(df);
								string timNowEx = DateTime.Now.ToString(tf);
								// Creation date and time come from fd.Dt, the source file's
								// creation time captured when metadata was first read.
								string crdatNowEx = fd.Dt.ToString(df);
								string crtimNowEx = fd.Dt.ToString(tf);

								// Index and data files go to DataFolder, or the output folder when
								// that is empty. In web-service mode both are replaced by the
								// per-process web folder.
								outFolder = rt.DataFolder;
								string outLink = rt.OutputLink;
								bool outXml = rt.OutputXml;
								bool outDb = rt.OutputDb;
								string dbTable = rt.DbTable;
								string indexSyntax = rt.IdxSyntax;
								string indexSheet = rt.SheetName;
								string indexExt = rt.IdxExt;
								string indexSep = rt.IdxSep;
								string indexDelim = rt.IdxDelim;
								string indexHeadSyntax = rt.IdxSyntax;
								string indexHeadLine = rt.IdxSyntax;
								bool indexHeader = rt.IdxHeader;

								if (outFolder.Length == 0)
								{
									outFolder = rt.OutputFolder;
								}

								if(webServiceFolder.Length > 0)
                                {
									outFolder = webServiceFolder;
                                }

								// The result folder is filled in. Run values from outside the
								// template, such as dates, user and machine names and field
								// values, pass through ReplaceNotAllowed before insertion, while
								// template and layout names go in unchanged. The result then goes
								// through TrimUnsolvedFields.
								match2 = match2.Replace("%DATE%", ReplaceNotAllowed(datNowEx));
								match2 = match2.Replace("%TIME%", ReplaceNotAllowed(timNowEx));
								match2 = match2.Replace("%CREATION_DATE%", ReplaceNotAllowed(crdatNowEx));
								match2 = match2.Replace("%CREATION_TIME%", ReplaceNotAllowed(crtimNowEx));
								match2 = match2.Replace("%USERNAME%", ReplaceNotAllowed(user));
								match2 = match2.Replace("%WSNAME%", ReplaceNotAllowed(wsName));
								match2 = match2.Replace("%TEMPLATE%", pair.Key);
								match2 = match2.Replace("%LAYOUT%", pair.Value);

								foreach (string key in res.Keys)
								{
									match2 = ReplaceField(match2, key, ReplaceNotAllowed(res[key].Key));
								}

								match2 = TrimUnsolvedFields(match2);

								outResultFolder = match2;

								outFolder = outFolder.Replace("%DATE%", ReplaceNotAllowed(datNowEx));
								outFolder = outFolder.Replace("%TIME%", ReplaceNotAllowed(timNowEx));
								outFolder = outFolder.Replace("%CREATION_DATE%", ReplaceNotAllowed(crdatNowEx));
								outFolder = outFolder.Replace("%CREATION_TIME%", ReplaceNotAllowed(crtimNowEx));
								outFolder = outFolder.Replace("%USERNAME%", ReplaceNotAllowed(user));
								outFolder = outFolder.Replace("%WSNAME%", ReplaceNotAllowed(wsName));
								outFolder = outFolder.Replace("%TEMPLATE%", pair.Key);
								outFolder = outFolder.Replace("%LAYOUT%", pair.Value);

								foreach (string key in res.Keys)
								{
									outFolder = ReplaceField(outFolder, key, ReplaceNotAllowed(res[key].Key));
								}

								outFolder = TrimUnsolvedFields(outFolder);

								// Each placeholder becomes its value wrapped in the delimiter and
								// followed by the separator. With IdxDelim "\"" and IdxSep ";",
								// user "user1" gives "\"user1\";".
								indexSyntax = indexSyntax.Replace("%DATE%", indexDelim + datNowEx + indexDelim + indexSep);
								indexSyntax = indexSyntax.Replace("%TIME%", indexDelim + timNowEx + indexDelim + indexSep);
								indexSyntax = indexSyntax.Replace("%CREATION_DATE%", indexDelim + crdatNowEx + indexDelim + indexSep);
								indexSyntax = indexSyntax.Replace("%CREATION_TIME%", indexDelim + crtimNowEx + indexDelim + indexSep);
								indexSyntax = indexSyntax.Replace("%USERNAME%", indexDelim + user + indexDelim + indexSep);
								indexSyntax = indexSyntax.Replace("%WSNAME%", indexDelim + wsName + indexDelim + indexSep);
								indexSyntax = indexSyntax.Replace("%TEMPLATE%", indexDelim + pair.Key + indexDelim + indexSep);
								indexSyntax = indexSyntax.Replace("%LAYOUT%", indexDelim + pair.Value + indexDelim + indexSep);

								//
								// Custom DB
								//
								Dictionary<string, DColumn> dColumns = new Dictionary<string, DColumn>();

								// Custom database output is prepared before any record exists. The
								// table is created when no existing name matches ignoring case,
								// and every ColumnsValues key without a matching column is added.
								// Each failure throws straight out of ProcessFile.
								if (rt.OutputDb && rt.DbTable.Length > 0)
								{
									using (DBHelper dbHelper = new DBHelper())
									{
										if (!dbHelper.Connect(dbParams.dbSource, dbParams.dbName, dbParams.integrated, dbParams.dbUser, dbParams.dbPassword))
										{
											throw new Exception(dbHelper.GetLasterror());
										}

										bool havedb = false;

										foreach (string s in dbHelper.GetTables())
										{
											if (rt.DbTable.ToLower() == s.ToLower())
											{
												havedb = true;
												break;
											}
										}

										if (!havedb)
										{
											if (!dbHelper.CreateTable(rt.DbTable))
											{
												throw new Exception(dbHelper.GetLasterror());
											}
										}

										string[] dbColumns = dbHelper.GetColumns(rt.DbTable);

										List<string> nc = new List<string>();

										foreach (string s in rt.ColumnsValues.Keys)
										{
											// dColumns holds each column's template text and,
											// later, the values gathered for it, one per record.
											dColumns[s] = new DColumn(s, rt.ColumnsValues[s]);

											havedb = false;
											foreach (string s1 in dbColumns)
											{
												if (s1.ToLower().Trim() == s.ToLower().Trim())
												{
													havedb = true;
													break;
												}
											}

											if (!havedb)
											{
												nc.Add(s);
											}
										}

										foreach (string s in nc)
										{
											if (!dbHelper.AddColumn(rt.DbTable, s))
											{
												throw new Exception(dbHelper.GetLasterror());
											}
										}
									}
								}

								List<string> dbColumns2 = new List<string>();
								dbColumns2.AddRange(dColumns.Keys);

								// finalSyntax keeps the raw index syntax; it becomes the
								// per-record template here and the source of the XML and index
								// columns later.
								string finalSyntax = indexHeadSyntax;

								indexHeadSyntax = indexHeadSyntax.Replace("%DATE%", indexDelim + "DATE" + indexDelim + indexSep);
								indexHeadSyntax = indexHeadSyntax.Replace("%TIME%", indexDelim + "TIME" + indexDelim + indexSep);
								indexHeadSyntax = indexHeadSyntax.Replace("%CREATION_DATE%", indexDelim + "CREATION_DATE" + indexDelim + indexSep);
								indexHeadSyntax = indexHeadSyntax.Replace("%CREATION_TIME%", indexDelim + "CREATION_TIME" + indexDelim + indexSep);
								indexHeadSyntax = indexHeadSyntax.Replace("%USERNAME%", indexDelim + "USERNAME" + indexDelim + indexSep);
								indexHeadSyntax = indexHeadSyntax.Replace("%WSNAME%", indexDelim + "WSNAME" + indexDelim + indexSep);
								indexHeadSyntax = indexHeadSyntax.Replace("%PROFILE-CATEGORY%", indexDelim + "PROFILE-CATEGORY" + indexDelim + indexSep);
								indexHeadSyntax = indexHeadSyntax.Replace("%TEMPLATE%", indexDelim + "TEMPLATE" + indexDelim + indexSep);
								indexHeadSyntax = indexHeadSyntax.Replace("%LAYOUT%", indexDelim + "LAYOUT" + indexDelim + indexSep);
								indexHeadSyntax = indexHeadSyntax.Replace("%FILENAME%", indexDelim + "FILENAME" + indexDelim + indexSep);
								indexHeadSyntax = indexHeadSyntax.Replace("%PROCESS_ID%", indexDelim + "PROCESS_ID" + indexDelim + indexSep);
								indexHeadSyntax = indexHeadSyntax.Replace("%JOB_ID%", indexDelim + "JOB_ID" + indexDelim + indexSep);
								indexHeadSyntax = indexHeadSyntax.Replace("%JOB_NAME%", indexDelim + "JOB_NAME" + indexDelim + indexSep);
								indexHeadSyntax = indexHeadSyntax.Replace("%JOB_DESC%", indexDelim + "JOB_DESC" + indexDelim + indexSep);
								indexHeadSyntax = indexHeadSyntax.Replace("%FOLDER%", indexDelim + "FOLDER" + indexDelim + indexSep);
								indexHeadSyntax = indexHeadSyntax.Replace("%FULLPATH%", indexDelim + "FULLPATH" + indexDelim + indexSep);
								indexHeadSyntax = indexHeadSyntax.Replace("%OUTFILENAME%", indexDelim + "OUTFILENAME" + indexDelim + indexSep);
								indexHeadSyntax = indexHeadSyntax.Replace("%OUTFOLDER%", indexDelim + "OUTFOLDER" + indexDelim + indexSep);
								indexHeadSyntax = indexHeadSyntax.Replace("%OUTPATH%", indexDelim + "OUTPATH" + indexDelim + indexSep);
								
								foreach (RunnerArea ra in rt.AreaList)
								{
									indexHeadSyntax = ReplaceField(indexHeadSyntax, ra.Name, indexDelim + ra.Name + indexDelim + indexSep);
								}

								indexHeadLine = indexHeadLine.Replace("%DATE%", "DATE\t");
								indexHeadLine = indexHeadLine.Replace("%TIME%", "TIME\t");
								indexHeadLine = indexHeadLine.Replace("%CREATION_DATE%", "CREATION_DATE\t");
								indexHeadLine = indexHeadLine.Replace("%CREATION_TIME%", "CREATION_TIME\t");
								indexHeadLine = indexHeadLine.Replace("%USERNAME%", "USERNAME\t");
								indexHeadLine = indexHeadLine.Replace("%WSNAME%", "WSNAME\t");
								indexHeadLine = indexHeadLine.Replace("%PROFILE-CATEGORY%", "PROFILE-CATEGORY\t");
								indexHeadLine = indexHeadLine.Replace("%TEMPLATE%", "TEMPLATE\t");
								indexHeadLine = indexHeadLine.Replace("%LAYOUT%", "LAYOUT\t");
								indexHeadLine = indexHeadLine.Replace("%FILENAME%", "FILENAME\t");
								indexHeadLine = indexHeadLine.Replace("%PROCESS_ID%", "PROCESS_ID\t");
								indexHeadLine = indexHeadLine.Replace("%JOB_ID%", "JOB_ID\t");
								indexHeadLine = indexHeadLine.Replace("%JOB_NAME%", "JOB_NAME\t");
								indexHeadLine = indexHeadLine.Replace("%JOB_DESC%", "JOB_DESC\t");
								indexHeadLine = indexHeadLine.Replace("%FOLDER%", "FOLDER\t");
								indexHeadLine = indexHeadLine.Replace("%FULLPATH%", "FULLPATH\t");
								indexHeadLine = indexHeadLine.Replace("%OUTFILENAME%", "OUTFILENAME\t");
								indexHeadLine = indexHeadLine.Replace("%OUTFOLDER%", "OUTFOLDER\t");
								indexHeadLine = indexHeadLine.Replace("%OUTPATH%", "OUTPATH\t");

								foreach (RunnerArea ra in rt.AreaList)
								{
									indexHeadLine = ReplaceField(indexHeadLine, ra.Name, ra.Name + "\t");
								}

								foreach (RunnerArea ra in rt.StampList)
								{
									indexHeadLine = ReplaceField(indexHeadLine, ra.StampName, ra.StampName + "\t");
								}

								// Output folders are created only for real output. Web-service
								// mode needs just its own folder. Otherwise the result folder is
								// created, plus the data folder unless OutputLink is "NONE". Any
								// failure returns Resources.output.
								if (!dataOnly && !testResult.FromTest)
								{
									try
									{
										if (!testResult.FromTest)
                                        {
											if (webServiceFolder.Length > 0)
											{
												CreateFolder(webServiceFolder);
											}
											else
											{
												CreateFolder(match2);

												if (rt.OutputLink != "NONE")
												{
													CreateFolder(outFolder);
												}
											}
										}
									}
									catch
									{
										vinta.Close();

										string exc = Resources.output;

										string newFile1 = HandleError(9, brimelorRunner.Start, new ErrorData(procId, wsName, user, pair.Key, pair.Value, brimelorRunner.JobId, brimelorRunner.JobName, brimelorRunner.JobDesc, brimelorRunner.customEmail),
											file.fileName, rt.Exports, tested, errFolder, errLog, exc, dataOnly, replacePath, primary, false, origFile, false);

										if (rt.KeepDate && newFile1.Length > 0 && fd.Dt != DateTime.MaxValue && !testResult.FromTest)
										{
											File.SetCreationTime(newFile1, fd.Dt);
										}

										return exc;
									}
								}

								// The web folder is also ensured in data-only mode, where the
								// block above is skipped.
								try
								{
									if (!testResult.FromTest)
                                    {
										if (webServiceFolder.Length > 0)
                                        {
											CreateFolder(webServiceFolder);
                                        }
									}
								}
								catch
								{
									vinta.Close();

									string exc = Resources.data;

									string newFile1 = HandleError(9, brimelorRunner.Start, new ErrorData(procId, wsName, user, pair.Key, pair.Value, brimelorRunner.JobId, brimelorRunner.JobName, brimelorRunner.JobDesc, brimelorRunner.customEmail),
										file.fileName, rt.Exports, tested, errFolder, errLog, exc, dataOnly, replacePath, primary, false, origFile, false);

									if (rt.KeepDate && newFile1.Length > 0 && fd.Dt != DateTime.MaxValue && !testResult.FromTest)
									{
										File.SetCreationTime(newFile1, fd.Dt);
									}

									return exc;
								}

								// The template name is the default base name for the CSV and index
								// paths; a non-blank CsvName replaces it.
								string csvToPath = pair.Key;
								if (csvName.Trim().Length > 0)
								{
									csvToPath = ReplaceNotAllowed(csvName);
								}

								csvPath = outFolder + "\\" + csvToPath + ".txt";
								indexPath = outFolder + "\\" + csvToPath + ".idx";

								// The output file name comes from the template's FileName pattern.
								// Extracted field values are substituted further down, once the
								// stamp texts are known.
								outPath = outPath.Replace("%DATE%", ReplaceNotAllowed(datNowEx));
								outPath = outPath.Replace("%TIME%", ReplaceNotAllowed(timNowEx));
								outPath = outPath.Replace("%CREATION_DATE%", ReplaceNotAllowed(crdatNowEx));
								outPath = outPath.Replace("%CREATION_TIME%", ReplaceNotAllowed(crtimNowEx));
								outPath = outPath.Replace("%USERNAME%", ReplaceNotAllowed(user));
								outPath = outPath.Replace("%WSNAME%", ReplaceNotAllowed(wsName));
								outPath = outPath.Replace("%FILENAME%", Path.GetFileNameWithoutExtension(origFile));
								outPath = outPath.Replace("%PROCESS_ID%", procId.ToString());
								outPath = outPath.Replace("%JOB_ID%", brimelorRunner.JobId.ToString());
								outPath = outPath.Replace("%JOB_NAME%", ReplaceNotAllowed(brimelorRunner.JobName));
								outPath = outPath.Replace("%JOB_DESC%", ReplaceNotAllowed(brimelorRunner.JobDesc));
								outPath = outPath.Replace("%TEMPLATE%", pair.Key);
								outPath = outPath.Replace("%LAYOUT%", pair.Value);

								// %COUNTER% uses a counter kept per template and formatted to four
								// digits, e.g. 7 gives "0007", and the stored counter then becomes
								// 8. When both the file name and the CSV name use it, they get
								// consecutive numbers.
								if (outPath.IndexOf("%COUNTER%") >= 0)
								{
									int counter = BrimelorCounter.GetCounter(pair.Key);
									outPath = outPath.Replace("%COUNTER%", counter.ToString("0000"));
									BrimelorCounter.SetCounter(pair.Key, counter + 1);
								}

								csvName = csvName.Replace("%DATE%", ReplaceNotAllowed(datNowEx));
								csvName = csvName.Replace("%TIME%", ReplaceNotAllowed(timNowEx));
								csvName = csvName.Replace("%CREATION_DATE%", ReplaceNotAllowed(crdatNowEx));
								csvName = csvName.Replace("%CREATION_TIME%", ReplaceNotAllowed(crtimNowEx));
								csvName = csvName.Replace("%USERNAME%", ReplaceNotAllowed(user));
								csvName = csvName.Replace("%WSNAME%", ReplaceNotAllowed(wsName));
								csvName = csvName.Replace("%FILENAME%", Path.GetFileNameWithoutExtension(origFile));
								csvName = csvName.Replace("%PROCESS_ID%", procId.ToString());
								csvName = csvName.Replace("%JOB_ID%", brimelorRunner.JobId.ToString());
								csvName = csvName.Replace("%JOB_NAME%", ReplaceNotAllowed(brimelorRunner.JobName));
								csvName = csvName.Replace("%JOB_DESC%", ReplaceNotAllowed(brimelorRunner.JobDesc));
								csvName = csvName.Replace("%TEMPLATE%", pair.Key);
								csvName = csvName.Replace("%LAYOUT%", pair.Value);

								if (csvName.IndexOf("%COUNTER%") >= 0)
								{
									int counter = BrimelorCounter.GetCounter(pair.Key);
									csvName = csvName.Replace("%COUNTER%", counter.ToString("0000"));
									BrimelorCounter.SetCounter(pair.Key, counter + 1);
								}

								XmlElement document = null;

								// In web-service mode the shared XML root is emptied first, so the
								// saved XML describes only this document.
								if (webServiceFolder.Length > 0)
								{
									List<XmlNode> toDelete = new List<XmlNode>();

									foreach (XmlNode xn in doc.DocumentElement.ChildNodes)
									{
										toDelete.Add(xn);
									}

									foreach (XmlNode xn in toDelete)
									{
										doc.DocumentElement.RemoveChild(xn);
									}
								}

								// One document element per processed file records template,
								// layout, input name, date and time, with the first page's width
								// and height formatted as "0.##", e.g. 210.00 gives "210".
								document = doc.CreateElement("document");
								root.AppendChild(document);

								XmlAttribute templateAtt = doc.CreateAttribute("template");
								templateAtt.Value = pair.Key;
								document.Attributes.Append(templateAtt);

								XmlAttribute layoutAtt = doc.CreateAttribute("layout");
								layoutAtt.Value = pair.Value;
								document.Attributes.Append(layoutAtt);

								XmlAttribute inAtt = doc.CreateAttribute("inname");
								inAtt.Value = Path.GetFileNameWithoutExtension(file.fileName);
								document.Attributes.Append(inAtt);

								XmlAttribute dateAtt = doc.CreateAttribute("date");
								dateAtt.Value = datNow;
								document.Attributes.Append(dateAtt);

								XmlAttribute timeAtt = doc.CreateAttribute("time");
								timeAtt.Value = timNow;
								document.Attributes.Append(timeAtt);

								XmlElement pageSizeEl = doc.CreateElement("pagesize");
								document.AppendChild(pageSizeEl);

								XmlAttribute widthAtt = doc.CreateAttribute("width");
								widthAtt.Value = pages2[0].Size.Width.ToString("0.##");
								pageSizeEl.Attributes.Append(widthAtt);

								XmlAttribute heightAtt = doc.CreateAttribute("height");
								heightAtt.Value = pages2[0].Size.Height.ToString("0.##");
								pageSizeEl.Attributes.Append(heightAtt);

								XmlAttribute unitAtt = doc.CreateAttribute("unit");
								unitAtt.Value = "mm";
								document.Attributes.Append(unitAtt);

								foreach (string key in res.Keys)
								{
									outPath = ReplaceField(outPath, key, ReplaceNotAllowed(res[key].Key));
								}

								outPath = TrimUnsolvedFields(outPath);


								// Stamp texts on the template are filled in place from run values
								// and each field's Value form. They are then added to res under
								// their stamp names, so later substitutions can use them like
								// fields.
								foreach (RunnerArea ra in rt.StampList)
								{
									ra.StampText = ra.StampText.Replace("%DATE%", datNow);
									ra.StampText = ra.StampText.Replace("%TIME%", timNow);
									ra.StampText = ra.StampText.Replace("%USERNAME%", user);
									ra.StampText = ra.StampText.Replace("%WSNAME%", wsName);
									ra.StampText = ra.StampText.Replace("%FILENAME%", Path.GetFileNameWithoutExtension(origFile));
									ra.StampText = ra.StampText.Replace("%PROCESS_ID%", procId.ToString());
									ra.StampText = ra.StampText.Replace("%JOB_ID%", brimelorRunner.JobId.ToString());
									ra.StampText = ra.StampText.Replace("%JOB_NAME%", brimelorRunner.JobName);
									ra.StampText = ra.StampText.Replace("%JOB_DESC%", brimelorRunner.JobDesc);
									ra.StampText = ra.StampText.Replace("%TEMPLATE%", pair.Key);
									ra.StampText = ra.StampText.Replace("%LAYOUT%", pair.Value);

									foreach (string key in res.Keys)
									{
										ra.StampText = ReplaceField(ra.StampText, key, res[key].Value);
									}

									ra.StampText = TrimUnsolvedFields(ra.StampText);

									res[ra.StampName] = new KeyValuePair<string, string>(ra.StampText, ra.StampText);
								}

								string path1 = "";

								// In data-only mode no PDF is written and replacePath stands in as
								// the output path. Otherwise the output is <result folder>\<name>
								// plus the input's extension.
								if (dataOnly)
								{
									path1 = replacePath;
								}
								else
								{
									path1 = match2 + "\\" + outPath + Path.GetExtension(file.fileName);
								}

								string fpath1 = GetRealFilePath(match2, path1, webServiceFolder);

								// Unless Overwrite is set, a taken name gets the first free
								// numeric suffix. If "inv.pdf" and "inv_1.pdf" exist, the output
								// becomes "inv_2.pdf".
								if (!dataOnly && File.Exists(fpath1) && !rt.Overwrite)
								{
									for (int i = 1; ; i++)
									{
										path1 = match2 + "\\" + outPath + "_" + i + Path.GetExtension(file.fileName);

										fpath1 = GetRealFilePath(match2, path1, webServiceFolder);

										if (!File.Exists(fpath1))
										{
											break;
										}
									}
								}

								// xmlPath keeps the path before GetRealFilePath for the outpath
								// attribute, while path1 holds the resolved path used for writing.
								string xmlPath = path1;
								path1 = fpath1;

								XmlAttribute outAtt = doc.CreateAttribute("outname");
								outAtt.Value = Path.GetFileNameWithoutExtension(path1);
								document.Attributes.Append(outAtt);

								XmlAttribute outpathatt = doc.CreateAttribute("outpath");
								outpathatt.Value = xmlPath;
								document.Attributes.Append(outpathatt);

								string topKeys = "";

								// Every area gets an entry in res, empty if nothing was read, so
								// later lookups by area name, such as the email field, always find
								// a key.
								foreach (RunnerArea ra in rt.AreaList)
								{
									if (!res.ContainsKey(ra.Name))
									{
										res.Add(ra.Name, new KeyValuePair<string, string>("", ""));
									}
								}

								// topKeys lists every area as "%name%;" followed by "%PATH%", e.g.
								// "%INV%;%DATE%;%PATH%".
								foreach (RunnerArea ra in rt.AreaList)
								{
									topKeys = topKeys + "%" + ra.Name + "%;";
								}

								topKeys += "%PATH%";


								// Appending an attribute with a name already present replaces it,
								// so the root always carries the latest output path.
								XmlAttribute spath = doc.CreateAttribute("output-path");
								spath.Value = path1;
								root.Attributes.Append(spath);

								bool haveXs = false;
								bool haveYs = false;

								// Group extraction reads repeating records. groupsY collects the
								// areas of sliding group X, and groupsNY those of group Y plus
								// every SQL variable. Y areas with a rectangle are shifted up by
								// the smallest top among them, so their positions become relative
								// to the record start.
								if (rt.DefineGroup)
								{
									List<RunnerArea> groupsY = new List<RunnerArea>();
									List<RunnerArea> groupsNY = new List<RunnerArea>();

									float minY = 10000;

									foreach (RunnerArea ra in rt.AreaList)
									{
										if (ra.Group == SlidingType.X)
										{
											groupsY.Add(ra);
											haveXs = true;
										}

										if (ra.Group == SlidingType.Y || rt.Types[ra.Id] == BrimelorFieldType.SqlVariable)
										{
											groupsNY.Add(ra);

											if (ra.HasArea && rt.Types[ra.Id] != BrimelorFieldType.SqlVariable)
											{
												if (minY > ra.Rect.Top)
												{
													minY = ra.Rect.Top;
												}
											}

											haveYs = true;
										}
									}

									// Offset changes the template's areas themselves, so this
									// shift stays for as long as the template object is used.
									foreach (RunnerArea ra in groupsNY)
									{
										ra.Offset(0, -minY);
									}

									brimelorRunner.ApplyOffsets(vinta, rt, pages2);

									List<GroupResult> results2 = new List<GroupResult>();

									for (int p = 0; p < pages2.Length; p++)
									{
										//
										// Save real page number
										//
										int sp = testResult.TranslatePage(p);

										// The scan band runs from TopGroup to BottomGroup. At 180
										// degrees it is mirrored against the page height, at 90
										// and 270 the sample size comes from GroupLeft and
										// GroupRight, and at 270 top and bottom swap. For example,
										// with height 297, band 50 to 250 and sample 0 to 6, 180
										// degrees gives a band from 45 to 247.
										float topGroup = rt.TopGroup;
										float bottomGroup = rt.BottomGroup;
										float gTop = rt.GroupTop;
										float gBottom = rt.GroupBottom;
										float sampleLength = rt.GroupBottom - rt.GroupTop;
										float ph = pages2[p].Size.Height;
										if (pages2[p].Rotation == 180)
										{
											topGroup = ph - rt.BottomGroup - sampleLength / 3;
											bottomGroup = ph - rt.TopGroup;
										}
										if (pages2[p].Rotation == 90)
										{
											gTop = rt.GroupLeft;
											sampleLength = rt.GroupRight - rt.GroupLeft;
										}
										if (pages2[p].Rotation == 270)
										{
											topGroup = rt.BottomGroup;
											bottomGroup = rt.TopGroup;
											gTop = rt.GroupLeft;
											sampleLength = rt.GroupRight - rt.GroupLeft;
										}

										// The sample is widened by a third, so a 6-unit sample
										// needs 8 units of room before the end of the band.
										sampleLength = sampleLength * 4 / 3;

										// The band is scanned in 0.2 steps, and a record is taken
										// wherever the group condition holds at that offset.
										for (float y = topGroup; y < bottomGroup - sampleLength + 0.2f; y += 0.2f)
										{
											GroupResult test = brimelorRunner.GetGroupResult(groupsY, rt, vinta, pages2, Path.GetFileName(origFile), inFolder, match2, origFile, match2 + "\\" + Path.GetFileName(origFile),
												pair.Key, pair.Value, true, rt.MinHeight, p,
												y - gTop, rt.OcrLanguages, rt.OcrResolution, procId);

											if (brimelorRunner.MatchCondition(groupsY, vinta, rt.GroupConditions.Conditions.Length == 0 ? null : rt.GroupConditions, pages2, rt, true, rt.MinHeight, y - gTop, -1, p, "G", new string[] { pair.Value }, false, procId) == "")
											{
												float last2 = 0;

												Dictionary<string, float> firsts = new Dictionary<string, float>();
												Dictionary<string, float> lasts = new Dictionary<string, float>();

												GroupResult lastGroup = test;

												// Ten probes from 0 to 1.8 refine the position. For
												// each field, firsts and lasts mark the last stretch
												// where the read text reached a new greatest length.
												// Lengths 3, 5, 5, 5, 4 at offsets 0 to 0.8 give 0.2
												// and 0.6, so the field is re-read at the centre,
												// 0.4.
												for (float x1 = 0; x1 < 2; x1 += 0.2f)
												{
													GroupResult gr1 = brimelorRunner.GetGroupResult(groupsY, rt, vinta, pages2, Path.GetFileName(origFile), inFolder, match2, origFile, match2 + "\\" + Path.GetFileName(origFile),
														pair.Key, pair.Value, true, rt.MinHeight, p,
														y + x1 - gTop, rt.OcrLanguages, rt.OcrResolution, procId);

													if (brimelorRunner.MatchCondition(groupsY, vinta, rt.GroupConditions.Conditions.Length == 0 ? null : rt.GroupConditions, pages2, rt, true, rt.MinHeight, y + x1 - gTop, -1, p, "G", new string[] { pair.Value }, false, procId) == "")
													{
														foreach (string s in gr1.Data.Keys)
														{
															if (test.Data.ContainsKey(s))
															{
																if (!firsts.ContainsKey(s))
																{
																	firsts[s] = 0;
																}
																if (!lasts.ContainsKey(s))
																{
																	lasts[s] = 0;
																}

																if (gr1.Data[s].Key.Length > lastGroup.Data[s].Key.Length)
																{
																	firsts[s] = lasts[s] = x1;
																}

																if (gr1.Data[s].Key.Length == lastGroup.Data[s].Key.Length)
																{
																	lasts[s] = x1;
																}
															}
														}
													}

													lastGroup = gr1;
												}

												float centerOff = 0;

												foreach (string s in firsts.Keys)
												{
													float center = (firsts[s] + lasts[s]) / 2;

													GroupResult test2 = brimelorRunner.GetGroupResult(groupsY, rt, vinta, pages2, Path.GetFileName(origFile), inFolder, match2, origFile, match2 + "\\" + Path.GetFileName(origFile),
														pair.Key, pair.Value, true, rt.MinHeight, p,
														y + center - gTop, rt.OcrLanguages, rt.OcrResolution, procId, true);

													test.Data[s] = test2.Data[s];
													centerOff = centerOff + center;
												}

												// y then moves by the average centre of all refined
												// fields, so the next scan step starts after the
												// record just read.
												if (firsts.Keys.Count > 0)
												{
													y = y + (centerOff / firsts.Keys.Count);
												}

												// Records are kept for the index lines only when the
												// template has X-group fields and does not skip
												// groups.
												if (haveXs)
												{
													if (!rt.SkipGroup)
													{
														test.Y = y;
														test.Y1 = last2;
														test.Page = p;
														results2.Add(test);
													}
												}

												// The record becomes a TestGroup on the translated
												// page. X fields are added as triades, then SQL
												// variables of group X are built with %RECORD_LEVEL%
												// "G", the record's fields and the page's
												// document-level triades, and any area placeholder
												// left is blanked.
												Dictionary<string, KeyValuePair<string, string>> record = new Dictionary<string, KeyValuePair<string, string>>();

												TestPage tp = testResult.GetPage(sp);

												TestGroup tg = new TestGroup(sp);

												foreach (string c in test.Data.Keys)
												{
													foreach (RunnerArea ra in groupsY)
													{
														if (ra.Name == c && rt.Types[ra.Id] != BrimelorFieldType.SqlVariable)
														{
															tg.AddTriade(new TestTriade(c, test.Data[c].Value, test.Data[c].Key, test.Rect, sp, ra.Rect, 1));

															record[ra.Name] = new KeyValuePair<string, string>(test.Data[c].Value, test.Data[c].Key);
															break;
														}
													}
												}

												foreach (RunnerArea ra in rt.AreaList)
												{
													if (rt.Types[ra.Id] == BrimelorFieldType.SqlVariable && ra.Group == SlidingType.X)
													{
														string newText = ra.CustomText;
														string newValue = ra.CustomText;
														newText = newText.Replace("%RECORD_LEVEL%", "G");
														newValue = newValue.Replace("%RECORD_LEVEL%", "G");
														foreach (string key in record.Keys)
														{
															newText = newText.Replace("%" + key + "%", record[key].Key);
															newValue = newValue.Replace("%" + key + "%", record[key].Value);
														}

														List<string> noMatch = new List<string>();

														TestPage test1 = testResult.GetPage(sp);
														foreach (TestTriade tt in test1.GetTriades())
														{
															newText = newText.Replace("%" + tt.TestField + "%", tt.TestText);
															newValue = newValue.Replace("%" + tt.TestField + "%", tt.TestValue);
														}

														foreach (RunnerArea ra1 in rt.AreaList)
														{
															newText = newText.Replace("%" + ra1.Name + "%", "");
															newValue = newValue.Replace("%" + ra1.Name + "%", "");
															noMatch.Add(ra1.Name);
														}

														newText = TrimCustomFields(newText, noMatch);
														newValue = TrimCustomFields(newValue, noMatch);

														tg.AddTriade(new TestTriade(ra.Name, newText, newValue, test.Rect, sp, ra.Rect, 1));
													}
												}

												tp.AddGroup(tg);

												// After a record, y skips two thirds of the shortest
												// X area height, at most 10. A shortest height of
												// 4.5 gives a skip of 3, so the same line is not
												// read twice.
												float adjust = 10;

												foreach (RunnerArea ra1 in groupsY)
												{
													if (ra1.Group == SlidingType.X && ra1.Rect.Height > 0)
													{
														if (ra1.Rect.Height < adjust)
														{
															adjust = ra1.Rect.Height;
														}
													}
												}

												y = y + ((adjust * 2) / 3);
											}
										}
									}

									//
									// Y as part of data record
									//
									if (haveYs)
									{
										List<TestGroup> gg = new List<TestGroup>();

										for (int p = 0; p < pages2.Length; p++)
										{
											gg.AddRange(testResult.GetPage(testResult.TranslatePage(p)).GetGroups());
										}

										List<TestTriade> outDet = new List<TestTriade>();

										for (int i = 0; i < gg.Count; i++)
										{
											TestGroup trr = gg[i];

											// Calculate page range
											int pageFrom = trr.Page;
											int pageTo = pages2.Length;
											float topOffset = rt.BottomGroup;
											float topOffset2 = rt.TopGroup;

											if (i < gg.Count - 1)
											{
												pageTo = gg[i + 1].Page;
												topOffset = gg[i + 1].Top;
											}

											topOffset2 = trr.Top;

											if (i > 0)
											{
												if (gg[i - 1].LastPage < trr.Page)
												{
													pageFrom = gg[i - 1].Page;
													topOffset2 = gg[i - 1].Bottom;
												}
											}

											// ProcessData runs once per page in the range, clipped
											// to the start offset on the first page and the end
											// offset on the last; a record at top 80 on page 0 and
											// the next at top 40 on page 1 read 80 to BottomGroup,
											// then TopGroup to 40.
											for (int p = pageFrom; p <= pageTo; p++)
											{
												float offTop = rt.TopGroup;
												float offBottom = rt.BottomGroup;

												if (p == pageFrom)
												{
													offTop = topOffset2;
												}

												if (p == pageTo)
												{
													offBottom = topOffset;
												}

												ProcessData(offTop, offBottom, brimelorRunner, rt, groupsNY, vinta, pages2, origFile, inFolder,
													match2, pair, testResult.OrigPage(p), testResult, p, trr, groupsY, res, topKeys,
													path1, finalSyntax, delims, indexSep, null, null, procId, outDet);
											}
										}
									}

									// One index line is built per kept record. Group values
									// override document values of the same name; each non-SQL
									// field becomes its delimited value in the line, and
									// "value$type" with type T, D or N in the database column
									// texts.
									for (int i = 0; i < results2.Count; i++)
									{
										GroupResult group = results2[i];

										string newTopKey = topKeys;

										newTopKey = newTopKey.Replace("%PATH%", path1);

										string finalHeadSyntax = finalSyntax;

										Dictionary<string, string> colsValues = new Dictionary<string, string>();

										foreach (string key in dbColumns2)
										{
											colsValues[key] = rt.ColumnsValues[key];
										}

										Dictionary<string, KeyValuePair<string, string>> finalResult = new Dictionary<string, KeyValuePair<string, string>>();

										foreach (string key in res.Keys)
										{
											string val1 = res[key].Key;

											foreach (string gk in group.Data.Keys)
											{
												if (gk == key)
												{
													val1 = group.Data[gk].Key;
													break;
												}
											}

											if (delims.ContainsKey(key))
											{
												finalHeadSyntax = ReplaceField(finalHeadSyntax, key, delims[key] + val1 + delims[key] + indexSep);
											}

											string type = "T";

											bool sql = false;

											foreach(RunnerArea ra in rt.AreaList)
                                            {
												if(ra.Name == key)
                                                {
													if (rt.Types[ra.Id] != BrimelorFieldType.SqlVariable)
                                                    {
														BrimelorFieldType tp = rt.Types[ra.Id];

														if (tp == BrimelorFieldType.Date)
														{
															type = "D";
														}

														if (tp == BrimelorFieldType.Number)
														{
															type = "N";
														}
													}
                                                    else
                                                    {
														sql = true;
                                                    }
                                                }
                                            }

											if (!sql)
                                            {
												finalResult[key] = new KeyValuePair<string, string>(val1, type);

												foreach (string s in dbColumns2)
												{
													colsValues[s] = ReplaceField(colsValues[s], key, val1 + "$" + type + "\t");
												}

												newTopKey = newTopKey.Replace("%" + key + "%", val1);
											}
										}

										List<string> noMatch = new List<string>();

										// SQL variables are built from the line's values and then
										// fill their own placeholder in topKeys, in the index line
										// and in the column values.
										foreach (RunnerArea ra in rt.AreaList)
										{
											if (rt.Types[ra.Id] == BrimelorFieldType.SqlVariable)
											{
												string newText = ra.CustomText;

												foreach (string key in finalResult.Keys)
												{
													newText = newText.Replace("%" + key + "%", finalResult[key].Key);
												}

												newTopKey = newTopKey.Replace("%" + ra.Name + "%", newText);
												finalHeadSyntax = ReplaceField(finalHeadSyntax, ra.Name, delims[ra.Name] + newText + delims[ra.Name] + indexSep);

												colsValues[ra.Name] = newText;
											}

											if (rt.Types[ra.Id] != BrimelorFieldType.SqlVariable)
											{
												noMatch.Add(ra.Name);
											}
										}

										indexSyntax = indexSyntax + finalHeadSyntax + "\r\n";

										float adjust2 = 10;

										foreach (RunnerArea ra1 in groupsY)
										{
											if (ra1.Group == SlidingType.X && ra1.Rect.Height > 0)
											{
												if (ra1.Rect.Height < adjust2)
												{
													adjust2 = ra1.Rect.Height;
												}
											}
										}
									}
								}

								string procError = "";

								// Data-only and test runs write no PDF, so the engine is simply
								// closed here.
								if (dataOnly || testResult.FromTest)
								{
									vinta.Close();
								}
								else
								{
									// The output starts as an exact copy of the input, from the
									// in-memory bytes or by overwriting copy. Stationery, stamps,
									// compression, PDF/A and signing then rewrite that file in
									// place.
									try
									{
										if (file.fileData != null)
                                        {
											File.WriteAllBytes(path1, file.fileData.ToArray());
                                        }
                                        else
                                        {
											File.Copy(file.fileName, path1, true);
										}
										
										if (files != null)
										{
											files.Add(path1);
										}
									}
									catch
									{
										// If the copy fails, a copy error is handled, any partial
										// output is removed and the message returned.
										vinta.Close();

										string exc = Resources.copy;

										string newFile1 = HandleError(10, brimelorRunner.Start, new ErrorData(procId, wsName, user, pair.Key, pair.Value, brimelorRunner.JobId, brimelorRunner.JobName, brimelorRunner.JobDesc, brimelorRunner.customEmail),
											file.fileName, rt.Exports, tested, errFolder, errLog, exc, dataOnly, replacePath, primary, false, origFile, false);

										if (rt.KeepDate && newFile1.Length > 0 && fd.Dt != DateTime.MaxValue && !testResult.FromTest)
										{
											File.SetCreationTime(newFile1, fd.Dt);
										}

										try { File.Delete(path1); } catch { }

										return exc;
									}

									//
									// Add overlay and metadata
									//
									string[] meta = new string[5];

									meta[0] = rt.MetaAuthor;
									meta[1] = rt.MetaCreator;
									meta[2] = rt.MetaKeywords;
									meta[3] = rt.MetaSubject;
									meta[4] = rt.MetaTitle;

									if (rt.KeepInfo && fd.Loaded)
									{
										meta[0] = fd.Author;
										meta[1] = fd.Creator;
										meta[2] = fd.Keywords;
										meta[3] = fd.Subject;
										meta[4] = fd.Title;
									}
									else
									{
										for (int i = 0; i < 5; i++)
										{
											meta[i] = meta[i].Replace("%SOURCE-METADATA%", omd[i]);
											meta[i] = meta[i].Replace("%DATE%", datNow);
											meta[i] = meta[i].Replace("%TIME%", timNow);
											meta[i] = meta[i].Replace("%USERNAME%", user);
											meta[i] = meta[i].Replace("%WSNAME%", wsName);
											meta[i] = meta[i].Replace("%TEMPLATE%", pair.Key);
											meta[i] = meta[i].Replace("%LAYOUT%", pair.Value);

											foreach (string key in res.Keys)
											{
												string keyValue = res[key].Key;
												meta[i] = ReplaceField(meta[i], key, keyValue);
											}
										}
									}

									if (!testResult.FromTest)
									{
										bool useOver = rt.UseUnderlay;
										bool useUnder = rt.UseOverlay;
										string newUnder = rt.UnderlayPath;
										string newOver = rt.OverlayPath;

										// Multi-stationery chooses underlay and overlay files by
										// rule. moOk becomes true when no usable file was found:
										// nothing configured, an entry without a path or
										// condition, no rule matched, or a chosen file missing.
										if (rt.MultiStationery)
										{
											useOver = false;
											useUnder = false;
											newUnder = "";
											newOver = "";

											bool moOk = false;

											if (!moOk)
											{
												try
												{
													if (rt.MultiStationaries.Count == 0)	// No configured file overlays,
													{
														moOk = true;
													}

													if (!moOk)
													{
														foreach (MultiStationery ms in rt.MultiStationaries)
														{
															if (ms.FilePath.Length == 0 || ms.Condition.Length == 0) // Misconfigured file overlay
															{
																moOk = true;

																break;
															}
														}
													}

													if (!moOk)
													{
														// An entry is skipped once a file of its kind has
														// been chosen. The others compare the first-page
														// text of the area named by Condition, lower-cased,
														// against Value with the entry's mode: Exact,
														// Contains, StartsWith or EndsWith.
														foreach (MultiStationery ms in rt.MultiStationaries)
														{
															if (ms.Overlay == MultiStationery.typeEnum.Underlay && newUnder.Length > 0)
															{
																continue;
															}

															if (ms.Overlay == MultiStationery.typeEnum.Overlay && newOver.Length > 0)
															{
																continue;
															}

															string lookFor = ms.Value.ToLower();

															foreach (RunnerArea ra in rt.AreaList)
															{
																if (ra.Name.ToLower() == ms.Condition.ToLower())
																{
																	string found = brimelorRunner.GetText(vinta, ra.Name, pages2[0], 0, rt).ToLower();

																	bool overGood = false;

																	if (ms.Mode == MultiStationery.modeEnum.Exact)
																	{
																		if (found == lookFor)
																		{
																			overGood = true;
																		}
																	}
																	else if (ms.Mode == MultiStationery.modeEnum.Contains)
																	{
																		overGood = found.Contains(lookFor);
																	}
																	else if (ms.Mode == MultiStationery.modeEnum.StartsWith)
																	{
																		overGood = found.StartsWith(lookFor);
																	}
																	else if (ms.Mode == MultiStationery.modeEnum.EndsWith)
																	{
																		overGood = found.EndsWith(lookFor);
																	}

																	if (overGood)
																	{
																		if (ms.Overlay == MultiStationery.typeEnum.Underlay)
																		{
																			newUnder = ms.FilePath;
																		}
																		else
																		{
																			newOver = ms.FilePath;
																		}

																		break;
																	}
																}
															}
														}

														if (newUnder.Length == 0 && newOver.Length == 0)
														{
															moOk = true;
														}
														else
														{
															// Chosen paths may contain area placeholders, filled
															// with the trimmed, lower-cased first-page text.
															// "C:\st\%BRANCH%.pdf" with BRANCH "North" becomes
															// "C:\st\north.pdf".
															foreach (RunnerArea ra in rt.AreaList)
															{
																string found = brimelorRunner.GetText(vinta, ra.Name, pages2[0], 0, rt).ToLower();
																found = brimelorRunner.TrimField(found, rt, ra);

																if (newUnder.Length > 0)
																{
																	newUnder = ReplaceField(newUnder, ra.Name, found);
																}

																if (newOver.Length > 0)
																{
																	newOver = ReplaceField(newOver, ra.Name, found);
																}
															}

															if (newUnder.Length > 0)
															{
																if (!File.Exists(newUnder))
																{
																	moOk = true;
																}
															}

															if (!moOk)
															{
																if (newOver.Length > 0)
																{
																	if (!File.Exists(newOver))
																	{
																		moOk = true;
																	}
																}
															}

															if (!moOk)
															{
																if (newUnder.Length > 0)
																{
																	useOver = true;
																}

																if (newOver.Length > 0)
																{
																	useUnder = true;
																}
															}
														}
													}

													// Without a usable stationery file and without
													// MultiIgnore, the file goes to error handling, and
													// output and input are removed. procError is left
													// non-empty, so the check after the stationery step
													// also takes its error path and returns.
													if (moOk && !rt.MultiIgnore) // No overlay
													{
														procError = Resources.overlay + " " + procError;
														vinta.Close();

														string newFile1 = HandleError(2, brimelorRunner.Start, new ErrorData(procId, wsName, user, pair.Key, pair.Value, brimelorRunner.JobId, brimelorRunner.JobName, brimelorRunner.JobDesc, brimelorRunner.customEmail),
															file.fileName, rt.Exports, tested, errFolder, errLog, procError, dataOnly, outPath + Path.GetExtension(file.fileName), primary, true, origFile, true);

														if (rt.KeepDate && newFile1.Length > 0 && fd.Dt != DateTime.MaxValue && !testResult.FromTest)
														{
															File.SetCreationTime(newFile1, fd.Dt);
														}

														try
														{
															File.Delete(path1);
															if(file.fileData == null)
                                                            {
																File.Delete(file.fileName);
                                                            }
                                                            else
                                                            {
																file.fileData.Dispose();
                                                            }
														}
														catch
														{
														}
													}
												}
												catch (Exception exc)
												{
													procError = exc.Message;
												}
											}

										}

										// AddStationery is tried with true and, if it reports an
										// error, once more with false. With KeepInfo, the shared
										// omd array is also replaced by the cached source
										// metadata.
										if (procError.Length == 0)
										{
											if (rt.KeepInfo && fd.Loaded)
											{
												omd[0] = fd.Author;
												omd[1] = fd.Creator;
												omd[2] = fd.Keywords;
												omd[3] = fd.Subject;
												omd[4] = fd.Title;
											}

											procError = AddStationery(useOver, useUnder, path1, newUnder, newOver, rt.StationeryMethod, rt.StationeryPages, meta, true, timeout, retries);

											if (procError.Length > 0)
											{
												procError = AddStationery(useOver, useUnder, path1, newUnder, newOver, rt.StationeryMethod, rt.StationeryPages, meta, false, timeout, retries);
											}
										}

										if (procError.Length > 0)
										{
											vinta.Close();

											string newFile1 = HandleError(11, brimelorRunner.Start, new ErrorData(procId, wsName, user, pair.Key, pair.Value, brimelorRunner.JobId, brimelorRunner.JobName, brimelorRunner.JobDesc, brimelorRunner.customEmail),
												file.fileName, rt.Exports, tested, errFolder, errLog, procError, dataOnly, "", primary, false, origFile, false);

											if (rt.KeepDate && newFile1.Length > 0 && fd.Dt != DateTime.MaxValue && !testResult.FromTest)
											{
												File.SetCreationTime(newFile1, fd.Dt);
											}

											try
											{
												File.Delete(path1);
											}
											catch
											{
											}

											return "";
										}

										// Stamps are drawn on the written output. For each page,
										// each stamp whose StampPages include it, with "$" as the
										// page count, gets %PAGE% and %PAGES% filled, e.g. "Page
										// %PAGE% of %PAGES%" gives "Page 2 of 5". "(CR/LF)"
										// becomes a line break.
										if (rt.StampList.Count > 0)
										{
											VintaEngine vinta2 = new VintaEngine();

											if ((vinta2.Open(path1, rt.Autorotate, timeout, retries)) != null)
											{
												for (int i = 1; i <= vinta2.PageCount; i++)
												{
													foreach (RunnerArea ra in rt.StampList)
													{
														if (CheckPage(i, ra.StampPages.Replace("$", "" + vinta2.PageCount)))
														{
															string stampText = ra.StampText;

															stampText = stampText.Replace("%PAGE%", i.ToString());
															stampText = stampText.Replace("%PAGES%", "" + vinta2.PageCount);


															// In outline mode every character above code 255
															// becomes a space before drawing.
															if (ra.StampOutline)
															{
																for (int str1 = 0; str1 < stampText.Length; str1++)
																{
																	if (stampText[str1] > 255)
																	{
																		stampText = stampText.Replace(stampText[str1], ' ');
																	}
																}
															}

															stampText = stampText.Replace("(CR/LF)", Environment.NewLine).Trim();

															try
															{
																vinta2.Stamp(i,
																	stampText,
																	ra.StampFont,
																	ra.StampFontSize,
																	ra.Rect,
																	ra.StampAlign,
																	ra.StampVertAlign,
																	ra.StampAngle,
																	ra.StampForeColor,
																	ra.StampOutline,
																	ra.StampBold, ra.StampItalic, ra.StampUnderline, ra.StampStrikeout,
																	ra.StampBarCode);
															}
															catch (Exception exc)
															{
																// A stamping failure closes both engines, handles
																// the error, removes the output and returns the
																// message.
																vinta2.Close();
																procError = exc.Message;
																vinta.Close();

																string newFile1 = HandleError(12, brimelorRunner.Start, new ErrorData(procId, wsName, user, pair.Key, pair.Value, brimelorRunner.JobId, brimelorRunner.JobName, brimelorRunner.JobDesc, brimelorRunner.customEmail),
																	file.fileName, rt.Exports, tested, errFolder, errLog, procError, dataOnly, replacePath, primary, false, origFile, false);

																if (rt.KeepDate && newFile1.Length > 0 && fd.Dt != DateTime.MaxValue && !testResult.FromTest)
																{
																	File.SetCreationTime(newFile1, fd.Dt);
																}

																try
																{
																	File.Delete(path1);
																}
																catch
																{
																}

																return procError;
															}
														}
													}
												}

												vinta2.Save(path1, timeout, retries);
												vinta2.Close();
											}
										}

										// When the template's export settings are marked
										// successful, the finished output is handed to Exports.
										if (rt.Exports.Success)
										{
											Exports(path1, rt.Exports, tested);
										}
									}
								}

								// Index files are named after the output file, or after CsvName
								// when one shared file is configured: .<IdxExt> for CSV, .xlsx,
								// .xml, .idx and .txt.
								string csvToPath2 = Path.GetFileNameWithoutExtension(xmlPath);

								if (csvName.Trim().Length > 0 && rt.SingleCsv)
								{
									csvToPath2 = ReplaceNotAllowed(csvName);
								}

								outIndCsv = outFolder + "\\" + csvToPath2 + "." + indexExt;
								outIndSheet = outFolder + "\\" + csvToPath2 + ".xlsx";
								wsSurvPath = outFolder + "\\" + csvToPath2 + ".xml";
								outIndIdx = outFolder + "\\" + csvToPath2 + ".idx";
								outIndTxt = outFolder + "\\" + csvToPath2 + ".txt";

								// In web-service mode XML is the only data output: the link type
								// is cleared and the XML goes into the web folder under the output
								// name. Otherwise the XML goes into the data folder under the
								// shared name or the output name.
								if (webServiceFolder.Length > 0)
								{
									outLink = "";
									outXml = true;
									saveXml = true;

									wsSurvPath = Path.Combine(webServiceFolder, Path.GetFileNameWithoutExtension(path1) + ".xml");
								}
								else
								{
									saveXml = true;

									if (csvName.Trim().Length > 0 && rt.SingleCsv)
									{
										wsSurvPath = outFolder + "\\" + ReplaceNotAllowed(csvName) + ".xml";
									}
									else
									{
										string xmlMatch = Path.GetFileNameWithoutExtension(path1);

										wsSurvPath = outFolder + "\\" + xmlMatch + ".xml";
									}
								}

								//
								// Custom DB
								//
								if (rt.OutputDb && rt.DbTable.Length > 0)
								{
									foreach (string s in dbColumns2)
									{
										string s1 = dColumns[s].text;

										s1 = s1.Replace("%FILENAME%", Path.GetFileName(origFile));
										s1 = s1.Replace("%PROCESS_ID%", procId.ToString());
										s1 = s1.Replace("%JOB_ID%", brimelorRunner.JobId.ToString());
										s1 = s1.Replace("%JOB_NAME%", brimelorRunner.JobName);
										s1 = s1.Replace("%JOB_DESC%", brimelorRunner.JobDesc);
										s1 = s1.Replace("%FOLDER%", inFolder);
										s1 = s1.Replace("%FULLPATH%", origFile);
										s1 = s1.Replace("%OUTFILENAME%", Path.GetFileName(path1));
										s1 = s1.Replace("%OUTFOLDER%", Path.GetDirectoryName(path1));
										s1 = s1.Replace("%OUTPATH%", path1);
										s1 = s1.Replace("%TEMPLATE%", pair.Key);
										s1 = s1.Replace("%LAYOUT%", pair.Value);
										s1 = s1.Replace("%DATE%", datNow);
										s1 = s1.Replace("%TIME%", timNow);
										s1 = s1.Replace("%CREATION_DATE%", crdatNowEx);
										s1 = s1.Replace("%CREATION_TIME%", crtimNowEx);
										s1 = s1.Replace("%USERNAME%", user);
										s1 = s1.Replace("%WSNAME%", wsName);
										s1 = s1.Replace("%TEMPLATE%", pair.Key);
										s1 = s1.Replace("%LAYOUT%", pair.Value);
										dColumns[s].text = s1;
									}
								}

								//
								// Email
								//

								if (rt.SendEmail && allowEmail && !testResult.FromTest)
								{
									List<string> mailErrors = new List<string>();

									try
									{
										//
										// Extraction with page mode
										//

										if (rt.EMailSettings.EmailExtraction)
										{
											// Page mode scans the full text of each page in
											// PagesList for addresses. Each address is added once,
											// ignoring case, unless ExcludeList names it, and the
											// configured To entries are appended to the result.
											if (rt.EMailSettings.PageMode)
											{
												List<string> newAddy = new List<string>();

												for (int i = 0; i < pages2.Length; i++)
												{
													if (CheckPage(i + 1, rt.EMailSettings.PagesList.Replace("$", "" + (pages2.Length))))
													{
														string textPage = vinta.GetText(i, new RectangleF(new PointF(0, 0), pages2[i].Size), true, rt.MinHeight, rt.OcrLanguages, rt.EMailSettings.OcrSettings, rt.Confidence, rt.OcrResolution, rt.OcrQuality, false, rt.BarcodeData.Barcodes.ContainsKey("<PAGE>") ? rt.BarcodeData.Barcodes["<PAGE>"].ToArray() : null);

														string[] x = EMailHelper.ExtractAddresses(textPage);

														foreach (string c in x)
														{
															bool exists = false;

															foreach (string vm in newAddy)
															{
																if (c.ToLower() == vm.ToLower())
																{
																	exists = true;
																	break;
																}
															}

															foreach (string vm in rt.EMailSettings.ExcludeList)
															{
																if (vm.ToLower() == c.ToLower())
																{
																	exists = true;
																	break;
																}
															}

															if (!exists)
															{
																newAddy.Add(c);
															}
														}

														foreach (string c in rt.EMailSettings.To)
														{
															newAddy.Add(c);
														}

														rt.EMailSettings.To = newAddy.ToArray();
													}
												}
											}
											else
											{
												// Field mode looks the field value up in a
												// spreadsheet whose first row holds the column
												// names. A row whose key matches ignoring case and
												// leading spaces and zeros supplies the single To
												// address, so "00123" matches "123". Lookup failures
												// are ignored.
												string email = "";

												email = res[rt.EMailSettings.Field].Key;

												if (email.Length > 0)
												{
													if (rt.EMailSettings.Key)
													{
														if (File.Exists(rt.EMailSettings.EmailPath))
														{
															try
															{
																Workbook workbook = new Workbook(rt.EMailSettings.EmailPath);
																Worksheet worksheet = workbook.Worksheets[0];

																int keyIndex = -1;
																int emailIndex = -1;

																for (int i = 0; i <= worksheet.Cells.MaxColumn; i++)
																{
																	if (worksheet.Cells[0, i].Value.ToString().ToLower() == rt.EMailSettings.KeyCol.ToLower())
																	{
																		keyIndex = i;
																	}

																	if (worksheet.Cells[0, i].Value.ToString().ToLower() == rt.EMailSettings.EmailCol.ToLower())
																	{
																		emailIndex = i;
																	}
																}

																if (keyIndex >= 0 && emailIndex >= 0)
																{
																	for (int j = 1; j <= worksheet.Cells.MaxRow; j++)
																	{
																		string keyVal = worksheet.Cells[j, keyIndex].Value.ToString().ToLower().TrimStart(' ', '0');

																		if (keyVal == email.ToLower().TrimStart(' ', '0'))
																		{
																			rt.EMailSettings.To = new string[1];
																			rt.EMailSettings.To[0] = worksheet.Cells[j, emailIndex].Value.ToString();
																			break;
																		}
																	}
																}
															}
															catch
															{
															}
														}
													}
												}
											}
										}
										if (rt.EMailSettings.To != null && rt.EMailSettings.To.Length > 0)
										{
											//
											// Field replacing
											//
											foreach (string key in res.Keys)
											{
												string val = res[key].Key;

												string[] addys = EMailHelper.ExtractAddresses(val);

												if (addys.Length == 0)
												{
													val = "";
												}
												else
												{
													val = "";
													foreach(string s in addys)
													{
														val = val + s + ";";
                                                    }
													val = val.TrimEnd(':');
												}

												for (int j = 0; j < rt.EMailSettings.To.Length; j++)
												{
													rt.EMailSettings.To[j] = ReplaceField(rt.EMailSettings.To[j], key, val);
												}
											}

											rt.EMailSettings.To = TestValidAddresses(rt.EMailSettings.To, mailErrors);

											if (rt.EMailSettings.To != null && rt.EMailSettings.To.Length > 0)
											{
												// Cc and Bcc placeholders take a field's value only
												// when it is one valid address; any other value
												// leaves them empty.
												if (rt.EMailSettings.Cc != null)
												{
													foreach (string key in res.Keys)
													{
														string val = res[key].Key;

														if (!EMailHelper.ValidateAddress(val))
														{
															val = "";
														}

														for (int j = 0; j < rt.EMailSettings.Cc.Length; j++)
														{
															rt.EMailSettings.Cc[j] = ReplaceField(rt.EMailSettings.Cc[j], key, val);
														}
													}

													rt.EMailSettings.Cc = TestValidAddresses(rt.EMailSettings.Cc, mailErrors);
												}

												if (rt.EMailSettings.Bcc != null)
												{
													foreach (string key in res.Keys)
													{
														string val = res[key].Key;

														if (!EMailHelper.ValidateAddress(val))
														{
															val = "";
														}

														for (int j = 0; j < rt.EMailSettings.Bcc.Length; j++)
														{
															rt.EMailSettings.Bcc[j] = ReplaceField(rt.EMailSettings.Bcc[j], key, val);
														}
													}

													rt.EMailSettings.Bcc = TestValidAddresses(rt.EMailSettings.Bcc, mailErrors);
												}

												// Line breaks are dropped from the HTML body. Field
												// values are HTML-encoded there, and the plain-text
												// body and subject get them as they are.
												rt.EMailSettings.HtmlBody = rt.EMailSettings.HtmlBody.Replace("\n", "").Replace("\r", "");

												foreach (string key in res.Keys)
												{
													string val = res[key].Key;

													rt.EMailSettings.Subject = ReplaceField(rt.EMailSettings.Subject, key, val);
													rt.EMailSettings.TextBody = ReplaceField(rt.EMailSettings.TextBody, key, val);
													rt.EMailSettings.HtmlBody = ReplaceField(rt.EMailSettings.HtmlBody, key, HtmlEncode(val));
												}

												rt.EMailSettings.Subject = TrimUnsolvedFields(rt.EMailSettings.Subject);
												rt.EMailSettings.TextBody = TrimUnsolvedFields(rt.EMailSettings.TextBody);
												rt.EMailSettings.HtmlBody = TrimUnsolvedFields(rt.EMailSettings.HtmlBody);

												rt.EMailSettings.Subject = rt.EMailSettings.Subject.Replace("%DATE%", datNow);
												rt.EMailSettings.TextBody = rt.EMailSettings.TextBody.Replace("%DATE%", datNow);
												rt.EMailSettings.HtmlBody = rt.EMailSettings.HtmlBody.Replace("%DATE%", datNow);

												rt.EMailSettings.Subject = rt.EMailSettings.Subject.Replace("%TIME%", timNow);
												rt.EMailSettings.TextBody = rt.EMailSettings.TextBody.Replace("%TIME%", timNow);
												rt.EMailSettings.HtmlBody = rt.EMailSettings.HtmlBody.Replace("%TIME%", timNow);

												rt.EMailSettings.Subject = rt.EMailSettings.Subject.Replace("%USERNAME%", user);
												rt.EMailSettings.TextBody = rt.EMailSettings.TextBody.Replace("%USERNAME%", user);
												rt.EMailSettings.HtmlBody = rt.EMailSettings.HtmlBody.Replace("%USERNAME%", user);

												rt.EMailSettings.Subject = rt.EMailSettings.Subject.Replace("%WSNAME%", wsName);
												rt.EMailSettings.TextBody = rt.EMailSettings.TextBody.Replace("%WSNAME%", wsName);
												rt.EMailSettings.HtmlBody = rt.EMailSettings.HtmlBody.Replace("%WSNAME%", wsName);

												string fname = Path.GetFileNameWithoutExtension(file.fileName);

												rt.EMailSettings.Subject = rt.EMailSettings.Subject.Replace("%FILENAME%", origFile);
												rt.EMailSettings.TextBody = rt.EMailSettings.TextBody.Replace("%FILENAME%", origFile);
												rt.EMailSettings.HtmlBody = rt.EMailSettings.HtmlBody.Replace("%FILENAME%", origFile);

												rt.EMailSettings.Subject = rt.EMailSettings.Subject.Replace("%PROCESS_ID%", procId.ToString());
												rt.EMailSettings.TextBody = rt.EMailSettings.TextBody.Replace("%PROCESS_ID%", procId.ToString());
												rt.EMailSettings.HtmlBody = rt.EMailSettings.HtmlBody.Replace("%PROCESS_ID%", procId.ToString());

												rt.EMailSettings.Subject = rt.EMailSettings.Subject.Replace("%JOB_ID%", brimelorRunner.JobId.ToString());
												rt.EMailSettings.TextBody = rt.EMailSettings.TextBody.Replace("%JOB_ID%", brimelorRunner.JobId.ToString());
												rt.EMailSettings.HtmlBody = rt.EMailSettings.HtmlBody.Replace("%JOB_ID%", brimelorRunner.JobId.ToString());

												rt.EMailSettings.Subject = rt.EMailSettings.Subject.Replace("%JOB_NAME%", brimelorRunner.JobName);
												rt.EMailSettings.TextBody = rt.EMailSettings.TextBody.Replace("%JOB_NAME%", brimelorRunner.JobName);
												rt.EMailSettings.HtmlBody = rt.EMailSettings.HtmlBody.Replace("%JOB_NAME%", brimelorRunner.JobName);

												rt.EMailSettings.Subject = rt.EMailSettings.Subject.Replace("%JOB_DESC%", brimelorRunner.JobDesc);
												rt.EMailSettings.TextBody = rt.EMailSettings.TextBody.Replace("%JOB_DESC%", brimelorRunner.JobDesc);
												rt.EMailSettings.HtmlBody = rt.EMailSettings.HtmlBody.Replace("%JOB_DESC%", brimelorRunner.JobDesc);

												rt.EMailSettings.Subject = rt.EMailSettings.Subject.Replace("%FILEPATH%", dataOnly ? replacePath : origFile);
												rt.EMailSettings.TextBody = rt.EMailSettings.TextBody.Replace("%FILEPATH%", dataOnly ? replacePath : origFile);
												rt.EMailSettings.HtmlBody = rt.EMailSettings.HtmlBody.Replace("%FILEPATH%", dataOnly ? replacePath : origFile);

												rt.EMailSettings.Subject = rt.EMailSettings.Subject.Replace("%TEMPLATE%", pair.Key);
												rt.EMailSettings.Subject = rt.EMailSettings.Subject.Replace("%LAYOUT%", pair.Value);

												rt.EMailSettings.TextBody = rt.EMailSettings.TextBody.Replace("%TEMPLATE%", pair.Key);
												rt.EMailSettings.TextBody = rt.EMailSettings.TextBody.Replace("%LAYOUT%", pair.Value);

												rt.EMailSettings.HtmlBody = rt.EMailSettings.HtmlBody.Replace("%TEMPLATE%", pair.Key);
												rt.EMailSettings.HtmlBody = rt.EMailSettings.HtmlBody.Replace("%LAYOUT%", pair.Value);

												// Attachments are the configured files plus the
												// written output.
												List<string> atFinal = new List<string>(rt.EMailSettings.Attachments);

												atFinal.Add(path1);

												int port = 25;
												int.TryParse(Settings.GetValue("smtp-port", "25"), out port);

												string from = Settings.GetValue("email-address", "");

												if (rt.EMailSettings.CustomFrom)
												{
													if (EMailHelper.ValidateAddress(rt.EMailSettings.From))
													{
														from = rt.EMailSettings.From;
													}
												}

												try
												{

													// Address replacement uses the global file, or the
													// template's when it asks for one. Each line with
													// exactly two ';' tokens, "old;new", replaces
													// matching To, Cc and Bcc entries ignoring case.
													bool replaceAddresses = Settings.GetValue("replace-addresses", "false") == "true";
													string replaceFile = "";

													if (replaceAddresses)
													{
														replaceFile = Settings.GetValue("replacement-file", "");
													}

													if (rt.EMailSettings.ReplaceAddresses)
													{
														replaceAddresses = true;
														replaceFile = rt.EMailSettings.ReplacementFile;
													}

													if (replaceAddresses && replaceFile.Length > 0)
													{
														if (File.Exists(replaceFile))
														{
															try
															{
																foreach (string line1 in File.ReadAllLines(replaceFile))
																{
																	string[] toks = line1.Split(new char[] { ';' }, StringSplitOptions.RemoveEmptyEntries);

																	if (toks.Length == 2)
																	{
																		for (int i1 = 0; i1 < rt.EMailSettings.To.Length; i1++)
																		{
																			if (rt.EMailSettings.To[i1].ToLower() == toks[0].ToLower())
																			{
																				rt.EMailSettings.To[i1] = toks[1];
																			}
																		}

																		for (int i1 = 0; rt.EMailSettings.Cc != null && i1 < rt.EMailSettings.Cc.Length; i1++)
																		{
																			if (rt.EMailSettings.Cc[i1].ToLower() == toks[0].ToLower())
																			{
																				rt.EMailSettings.Cc[i1] = toks[1];
																			}
																		}

																		for (int i1 = 0; rt.EMailSettings.Bcc != null && i1 < rt.EMailSettings.Bcc.Length; i1++)
																		{
																			if (rt.EMailSettings.Bcc[i1].ToLower() == toks[0].ToLower())
																			{
																				rt.EMailSettings.Bcc[i1] = toks[1];
																			}
																		}
																	}
																}
															}
															catch
															{
															}
														}
													}

													// If any recipient appears in the negative-list
													// file, ignoring case, the configured attachments
													// are removed and only the output file stays
													// attached.
													bool nOn = false;
													bool nList = Settings.GetValue("negative-list", "false") == "true";
													string nPath = "";

													if (nList)
													{
														nPath = Settings.GetValue("negative-file", "");
													}

													if (rt.EMailSettings.NegativeList)
													{
														nList = true;
														nPath = rt.EMailSettings.NegativeFile;
													}

													if (nList && nPath.Length > 0)
													{
														if (File.Exists(nPath))
														{
															try
															{
																foreach (string line in File.ReadAllLines(nPath))
																{
																	for (int i = 0; i < rt.EMailSettings.To.Length; i++)
																	{
																		if (rt.EMailSettings.To[i].ToLower() == line.ToLower())
																		{
																			nOn = true;
																			break;
																		}
																	}

																	if (!nOn && rt.EMailSettings.Cc != null)
																	{
																		for (int i = 0; i < rt.EMailSettings.Cc.Length; i++)
																		{
																			if (rt.EMailSettings.Cc[i].ToLower() == line.ToLower())
																			{
																				nOn = true;
																				break;
																			}
																		}
																	}

																	if (!nOn && rt.EMailSettings.Bcc != null)
																	{
																		for (int i = 0; i < rt.EMailSettings.Bcc.Length; i++)
																		{
																			if (rt.EMailSettings.Bcc[i].ToLower() == line.ToLower())
																			{
																				nOn = true;
																				break;
																			}
																		}
																	}
																}
															}
															catch
															{
															}
														}
													}

													if (nOn)
													{
														List<string> atm = new List<string>(atFinal);
														atFinal.Clear();

														foreach (string s1 in atm)
														{
															bool skip1 = true;

															foreach (string s2 in rt.EMailSettings.Attachments)
															{
																if (s1.ToLower() == s2.ToLower())
																{
																	skip1 = false;
																	break;
																}
															}

															if (skip1)
															{
																atFinal.Add(s1);
															}
														}
													}

													// Server, sender account, port and SSL come from
													// settings, with the stored password passed through
													// Decrypt; bulkMesages is handed through so the mail
													// code can use the messages shared across calls.
													rt.EMailSettings.SendSMPTMessage(Settings.GetValue("smtp-server", ""),
							from, Settings.GetValue("email-user", ""),
							Decrypt(Settings.GetValue("email-password", "")), port,
							Settings.GetValue("ssl-encryption", "false") == "true", rt.EMailSettings.To,
							rt.EMailSettings.Cc, rt.EMailSettings.Bcc,
							rt.EMailSettings.Subject, rt.EMailSettings.HtmlBody, rt.EMailSettings.TextBody,
							atFinal.ToArray(), rt.EmbedAll
							, bulkMesages);

												}
												catch (Exception exc)
												{
													mailErrors.Add(exc.Message);
												}
											}
											else
											{
												mailErrors.Add(Resources.to);
											}
										}
										else
										{
											mailErrors.Add(Resources.to);
										}
									}
									catch (Exception exc)
									{
										mailErrors.Add(exc.Message);
									}

									// All mail errors are joined with spaces and handled as one
									// failure. The output is removed and the message returned.
									if (mailErrors.Count > 0)
									{
										procError = "";

										foreach (string s in mailErrors)
										{
											procError = procError + s + " ";
										}

										vinta.Close();

										string newFile1 = HandleError(13, brimelorRunner.Start, new ErrorData(procId, wsName, user, pair.Key, pair.Value, brimelorRunner.JobId, brimelorRunner.JobName, brimelorRunner.JobDesc, brimelorRunner.customEmail),
											file.fileName, rt.Exports, tested, errFolder, errLog, procError, dataOnly, replacePath, primary, false, origFile, false);

										if (rt.KeepDate && newFile1.Length > 0 && fd.Dt != DateTime.MaxValue && !testResult.FromTest)
										{
											File.SetCreationTime(newFile1, fd.Dt);
										}

										try
										{
											File.Delete(path1);
										}
										catch
										{
										}

										return procError;
									}
								}

								// Template filters are applied to every triade at page, group and
								// subgroup level, using the matched layout. Outside test mode each
								// page then processes its filters.
								if (rt.EnableFilters)
								{
									int[] pss = testResult.GetPages();

									for (int i = 0; i < pss.Length; i++)
									{
										int key = pss[i];
										TestPage page = testResult.GetPage(key);

										foreach (TestTriade tt in page.GetTriades())
										{
											tt.Filter(rt.Filter, pair.Value);
										}

										foreach (TestGroup tg in page.GetGroups())
										{
											foreach (TestTriade tt in tg.GetTriades())
											{
												tt.Filter(rt.Filter, pair.Value);
											}

											foreach (TestGroup tg1 in tg.GetGroups())
											{
												foreach (TestTriade tt in tg1.GetTriades())
												{
													tt.Filter(rt.Filter, pair.Value);
												}
											}
										}

										if(!testResult.FromTest)
                                        {
											page.ProcessFilters();
										}
									}
								}

								// Everything from here to the PDF post-processing runs only
								// outside test mode. A single page marked to skip marks the whole
								// result.
								if (!testResult.FromTest)
								{
									foreach (int key in testResult.GetPages())
									{
										TestPage page = testResult.GetPage(key);

										if (page.ToSkip)
										{
											testResult.ToSkip = true;
										}
									}

									try
									{
										//
										// Build xml data file
										//
										List<XColumn> colsResult = new List<XColumn>();

										// Columns come from the raw index syntax. "%%" is split
										// into "%;%" so adjacent placeholders separate:
										// "%AREA-INV%%DATE%;x" becomes "%AREA-INV%", "%DATE%" and
										// "x". A token that is exactly %AREA-name% becomes a
										// column named after that area, typed number or date from
										// the field type; any other token is kept as text with run
										// values filled.
										foreach (string key1 in finalSyntax.Replace("%%", "%;%").Split(';'))
										{
											XColumn c1 = new XColumn();

											string[] toks = key1.Trim().Split(new char[] { '%' }, StringSplitOptions.RemoveEmptyEntries);

											bool isArea = false;

											if (toks.Length == 1)
											{
												foreach (RunnerArea ra in rt.AreaList)
												{
													if (toks[0] == "AREA-" + ra.Name)
													{
														c1.name = ra.Name;
														c1.field = "%" + toks[0] + "%";

														if (rt.Types[ra.Id] == BrimelorFieldType.Number)
														{
															c1.type = colType.number;
														}
														if (rt.Types[ra.Id] == BrimelorFieldType.Date)
														{
															c1.type = colType.date;
														}

														isArea = true;
														break;
													}
												}
											}

											if (!isArea)
											{
												c1.field = key1.Trim();
												c1.name = key1.Trim();

												foreach (RunnerArea ra in rt.AreaList)
												{
													c1.name = c1.name.Replace("%AREA-" + ra.Name + "%", ra.Name);
												}

												string f = c1.field;
												f = f.Replace("%FILENAME%", Path.GetFileName(origFile));
												f = f.Replace("%PROCESS_ID%", procId.ToString());
												f = f.Replace("%JOB_ID%", brimelorRunner.JobId.ToString());
												f = f.Replace("%JOB_NAME%", brimelorRunner.JobName.ToString());
												f = f.Replace("%JOB_DESC%", brimelorRunner.JobDesc.ToString());
												f = f.Replace("%FOLDER%", inFolder);
												f = f.Replace("%FULLPATH%", origFile);
												f = f.Replace("%OUTFILENAME%", Path.GetFileName(path1));
												f = f.Replace("%OUTFOLDER%", Path.GetDirectoryName(path1));
												f = f.Replace("%OUTPATH%", path1);
												f = f.Replace("%TEMPLATE%", pair.Key);
												f = f.Replace("%LAYOUT%", pair.Value);
												f = f.Replace("%DATE%", datNow);
												f = f.Replace("%TIME%", timNow);
												f = f.Replace("%CREATION_DATE%", crdatNowEx);
												f = f.Replace("%CREATION_TIME%", crtimNowEx);
												f = f.Replace("%USERNAME%", user);
												f = f.Replace("%WSNAME%", wsName);
												f = f.Replace("%TEMPLATE%", pair.Key);
												f = f.Replace("%LAYOUT%", pair.Value);
												c1.field = f;
											}
											colsResult.Add(c1);
										}

										// nameValues1 holds document-level values, nameValues2 the
										// current group's and nameValues3 the current subgroup's.
										// Lower levels are substituted first, so a group value
										// wins over a document value of the same name.
										Dictionary<string, string> nameValues1 = new Dictionary<string, string>();
										Dictionary<string, string> nameValues2 = new Dictionary<string, string>();
										Dictionary<string, string> nameValues3 = new Dictionary<string, string>();

										bool ready = false;

										XmlElement docFLs = doc.CreateElement("document-fields");
										root.AppendChild(docFLs);

										XmlElement grFLs = doc.CreateElement("group-fields");
										root.AppendChild(grFLs);

										int gi = 1;

										int[] pss = testResult.GetPages();

										for (int i = 0; i < pss.Length; i++)
										{
											int key = pss[i];

											TestPage page = testResult.GetPage(key);

											// The document-level row is built once, on the first
											// page processed. It gathers the first level-0 triade
											// per field across all pages plus the NotPlaced
											// values, adds a "D" row to every column and to each
											// database column, and writes document-fields
											// elements.
											if (!ready)
											{
												Dictionary<string, TestTriade> doczero = new Dictionary<string, TestTriade>();

												for (int j = 0; j < pss.Length; j++)
												{
													TestPage pg = testResult.GetPage(pss[j]);

													foreach (TestTriade tv in pg.GetTriades())
													{
														if (tv.Level == 0 && !doczero.ContainsKey(tv.TestField))
														{
															doczero[tv.TestField] = tv;
														}
													}
												}

												foreach (string s in testResult.NotPlaced.Keys)
												{
													string value = testResult.NotPlaced[s];
													doczero[s] = new TestTriade(s, value, value, RectangleF.Empty, 0, RectangleF.Empty, 0);
												}

												// Add to sql columns
												if (doczero.Count > 0)
												{
													foreach (XColumn cl in colsResult)
													{
														string fied = cl.field;

														foreach (TestTriade tv in doczero.Values)
														{
															nameValues1[tv.TestField] = tv.TestValue;
														}

														foreach (string key1 in nameValues1.Keys)
														{
															fied = ReplaceField(fied, key1, nameValues1[key1]);
														}

														// The "D" row is left out of the index columns when
														// groups are skipped or the result is marked to
														// skip. The database columns still get it with its
														// skip flag unless groups are skipped.
														if (!rt.SkipGroup && !testResult.ToSkip)
														{
															fied = fied.Replace("%RECORD_LEVEL%", "D");
															cl.values.Add(TrimUnsolvedFields(fied));
														}
													}

													foreach (string key2 in dColumns.Keys)
													{
														string fied = dColumns[key2].text;

														foreach (string key1 in nameValues1.Keys)
														{
															fied = ReplaceField(fied, key1, nameValues1[key1]);
														}

														if (!rt.SkipGroup)
														{
															fied = fied.Replace("%RECORD_LEVEL%", "D");
															dColumns[key2].values.Add(new DValue(TrimUnsolvedFields(fied), 0, testResult.ToSkip));
														}
													}
												}


												foreach (TestTriade tv in doczero.Values)
												{
													string v = tv.TestValue;

													foreach (string key1 in nameValues1.Keys)
													{
														v = ReplaceField(v, key1, nameValues1[key1]);
													}

													v = v.Replace("%RECORD_LEVEL%", "D");

													XmlElement fld = doc.CreateElement("area");
													docFLs.AppendChild(fld);

													XmlAttribute fldName = doc.CreateAttribute("name");
													fldName.Value = tv.TestField;
													fld.Attributes.Append(fldName);

													XmlAttribute fldValue = doc.CreateAttribute("value");
													fldValue.Value = TrimUnsolvedFields(v);
													fld.Attributes.Append(fldValue);

													XmlAttribute fldPage = doc.CreateAttribute("page");
													fldPage.Value = key.ToString();
													fld.Attributes.Append(fldPage);

													XmlElement fldStart = doc.CreateElement("start");
													fld.AppendChild(fldStart);

													XmlAttribute posLeft = doc.CreateAttribute("left");
													posLeft.Value = tv.AreaRect.X.ToString("0.##");
													fldStart.Attributes.Append(posLeft);

													XmlAttribute posTop = doc.CreateAttribute("top");
													posTop.Value = tv.AreaRect.Y.ToString("0.##");
													fldStart.Attributes.Append(posTop);

													XmlAttribute posWidth = doc.CreateAttribute("width");
													posWidth.Value = tv.AreaRect.Width.ToString("0.##");
													fldStart.Attributes.Append(posWidth);

													XmlAttribute posHeight = doc.CreateAttribute("height");
													posHeight.Value = tv.AreaRect.Height.ToString("0.##");
													fldStart.Attributes.Append(posHeight);
												}

												ready = true;
											}

											// nameValues2 is cleared per page, not per group, so a
											// field missing from one group keeps the value from an
											// earlier group on the same page.
											nameValues2.Clear();

											TestGroup[] grs = page.GetGroups();

											// Each group becomes a record element with an index
											// that runs across all pages. Its "G" row is added
											// unless sub-groups are skipped or the group is marked
											// to skip; with SkipSubSubGroup, only groups without
											// subgroups add one.
											foreach (TestGroup tg in grs)
											{
												//
												// Parent level group
												//
												XmlElement ret1 = doc.CreateElement("record");
												grFLs.AppendChild(ret1);

												XmlAttribute grIndex = doc.CreateAttribute("index");
												grIndex.Value = gi + "";
												ret1.Attributes.Append(grIndex);

												gi++;

												//
												// Start recording
												//
												nameValues3.Clear();

												TestTriade[] trs = tg.GetTriades();

												foreach (XColumn cl in colsResult)
												{
													string fied = cl.field;

													foreach (TestTriade tv in trs)
													{
														nameValues2[tv.TestField] = tv.TestValue;
													}

													foreach (string key1 in nameValues2.Keys)
													{
														fied = ReplaceField(fied, key1, nameValues2[key1]);
													}

													foreach (string key1 in nameValues1.Keys)
													{
														fied = ReplaceField(fied, key1, nameValues1[key1]);
													}

													if (!rt.SkipSubGroup && !tg.ToSkip)
													{
														if (!rt.SkipSubSubGroup || rt.SkipSubSubGroup && !tg.HasGroups())
														{
															fied = fied.Replace("%RECORD_LEVEL%", "G");
															cl.values.Add(TrimUnsolvedFields(fied));
														}
													}
												}

												foreach (string key2 in dColumns.Keys)
												{
													string fied = dColumns[key2].text;

													foreach (string key1 in nameValues2.Keys)
													{
														fied = ReplaceField(fied, key1, nameValues2[key1]);
													}

													if (!rt.SkipSubGroup)
													{
														if (!rt.SkipSubSubGroup || rt.SkipSubSubGroup && !tg.HasGroups())
														{
															fied = fied.Replace("%RECORD_LEVEL%", "G");
															dColumns[key2].values.Add(new DValue(TrimUnsolvedFields(fied), 1, tg.ToSkip));
														}
													}
												}

												// Subgroups not marked to skip add "S" rows at level
												// 2. The index columns leave skipped subgroups out,
												// while the database columns keep them with their
												// skip flag.
												foreach (TestGroup ctg in tg.GetGroups())
												{
													if (ctg.ToSkip)
													{
														continue;
													}

													foreach (XColumn cl in colsResult)
													{
														string fied = cl.field;

														foreach (TestTriade tv in ctg.GetTriades())
														{
															nameValues3[tv.TestField] = tv.TestValue;
														}

														foreach (string key1 in nameValues3.Keys)
														{
															fied = ReplaceField(fied, key1, nameValues3[key1]);
														}

														foreach (string key1 in nameValues2.Keys)
														{
															fied = ReplaceField(fied, key1, nameValues2[key1]);
														}
														foreach (string key1 in nameValues1.Keys)
														{
															fied = ReplaceField(fied, key1, nameValues1[key1]);
														}

														fied = fied.Replace("%RECORD_LEVEL%", "S");

														cl.values.Add(TrimUnsolvedFields(fied));
													}

													foreach (string key2 in dColumns.Keys)
													{
														string fied = dColumns[key2].text;

														foreach (string key1 in nameValues3.Keys)
														{
															fied = ReplaceField(fied, key1, nameValues3[key1]);
														}

														fied = fied.Replace("%RECORD_LEVEL%", "S");
														dColumns[key2].values.Add(new DValue(TrimUnsolvedFields(fied), 2, ctg.ToSkip));
													}
												}

												if (!tg.ToSkip)
												{
													//
													// Fields at parent level
													//
													foreach (TestTriade tv in trs)
													{
														string v = tv.TestValue;

														foreach (string key1 in nameValues2.Keys)
														{
															v = ReplaceField(v, key1, nameValues2[key1]);
														}

														v = v.Replace("%RECORD_LEVEL%", "D");

														XmlElement fld = doc.CreateElement("area");
														ret1.AppendChild(fld);

														XmlAttribute fldName = doc.CreateAttribute("name");
														fldName.Value = tv.TestField;
														fld.Attributes.Append(fldName);

														XmlAttribute fldValue = doc.CreateAttribute("value");
														fldValue.Value = TrimUnsolvedFields(v);
														fld.Attributes.Append(fldValue);

														XmlAttribute fldPage = doc.CreateAttribute("page");
														fldPage.Value = key.ToString();
														fld.Attributes.Append(fldPage);

														XmlElement fldStart = doc.CreateElement("start");
														fld.AppendChild(fldStart);

														XmlAttribute posLeft = doc.CreateAttribute("left");
														posLeft.Value = tv.AreaRect.X.ToString("0.##");
														fldStart.Attributes.Append(posLeft);

														XmlAttribute posTop = doc.CreateAttribute("top");
														posTop.Value = tv.AreaRect.Y.ToString("0.##");
														fldStart.Attributes.Append(posTop);

														XmlAttribute posWidth = doc.CreateAttribute("width");
														posWidth.Value = tv.AreaRect.Width.ToString("0.##");
														fldStart.Attributes.Append(posWidth);

														XmlAttribute posHeight = doc.CreateAttribute("height");
														posHeight.Value = tv.AreaRect.Height.ToString("0.##");
														fldStart.Attributes.Append(posHeight);
													}
												}

												TestGroup[] subgrs = tg.GetGroups();

												// Subgroups appear in the XML under subgroup-fields
												// inside their parent record, numbered from 1 within
												// that record.
												if (subgrs.Length > 0)
												{
													XmlElement ret1a = doc.CreateElement("subgroup-fields");
													ret1.AppendChild(ret1a);

													int gi2 = 1;

													foreach (TestGroup ttg in subgrs)
													{
														if (ttg.ToSkip)
														{
															continue;
														}

														XmlElement ret1a2 = doc.CreateElement("record");
														ret1a.AppendChild(ret1a2);

														XmlAttribute grIndex2 = doc.CreateAttribute("index");
														grIndex2.Value = gi2 + "";
														ret1a2.Attributes.Append(grIndex2);

														gi2++;

														//
														// Fields at parent level
														//
														foreach (TestTriade tv in ttg.GetTriades())
														{
															string v = tv.TestValue;

															foreach (string key1 in nameValues3.Keys)
															{
																v = ReplaceField(v, key1, nameValues3[key1]);
															}

															v = v.Replace("%RECORD_LEVEL%", "D");

															XmlElement fld = doc.CreateElement("area");
															ret1a2.AppendChild(fld);

															XmlAttribute fldName = doc.CreateAttribute("name");
															fldName.Value = tv.TestField;
															fld.Attributes.Append(fldName);

															XmlAttribute fldValue = doc.CreateAttribute("value");
															fldValue.Value = TrimUnsolvedFields(v);
															fld.Attributes.Append(fldValue);

															XmlAttribute fldPage = doc.CreateAttribute("page");
															fldPage.Value = key.ToString();
															fld.Attributes.Append(fldPage);

															XmlElement fldStart = doc.CreateElement("start");
															fld.AppendChild(fldStart);

															XmlAttribute posLeft = doc.CreateAttribute("left");
															posLeft.Value = tv.AreaRect.X.ToString("0.##");
															fldStart.Attributes.Append(posLeft);

															XmlAttribute posTop = doc.CreateAttribute("top");
															posTop.Value = tv.AreaRect.Y.ToString("0.##");
															fldStart.Attributes.Append(posTop);

															XmlAttribute posWidth = doc.CreateAttribute("width");
															posWidth.Value = tv.AreaRect.Width.ToString("0.##");
															fldStart.Attributes.Append(posWidth);

															XmlAttribute posHeight = doc.CreateAttribute("height");
															posHeight.Value = tv.AreaRect.Height.ToString("0.##");
															fldStart.Attributes.Append(posHeight);
														}
													}
												}
											}
										}

										// Database rows are written after the table and columns
										// are checked again. Only the first min rows are used, min
										// being the shortest column's value count.
										if (rt.OutputDb && rt.DbTable.Length > 0 && rt.ColumnsValues.Count > 0)
										{
											using (DBHelper dbHelper = new DBHelper())
											{
												if (!dbHelper.Connect(dbParams.dbSource, dbParams.dbName, dbParams.integrated, dbParams.dbUser, dbParams.dbPassword))
												{
													throw new Exception(dbHelper.GetLasterror());
												}

												bool havedb = false;

												foreach (string s in dbHelper.GetTables())
												{
													if (rt.DbTable.ToLower() == s.ToLower())
													{
														havedb = true;
														break;
													}
												}

												if (!havedb)
												{
													if (!dbHelper.CreateTable(rt.DbTable))
													{
														throw new Exception(dbHelper.GetLasterror());
													}
												}

												string[] dbColumns = dbHelper.GetColumns(rt.DbTable);

												List<string> nc = new List<string>();

												foreach (string s in rt.ColumnsValues.Keys)
												{
													havedb = false;
													foreach (string s1 in dbColumns)
													{
														if (s1.ToLower().Trim() == s.ToLower().Trim())
														{
															havedb = true;
															break;
														}
													}

													if (!havedb)
													{
														nc.Add(s);
													}
												}

												foreach (string s in nc)
												{
													if (!dbHelper.AddColumn(rt.DbTable, s))
													{
														throw new Exception(dbHelper.GetLasterror());
													}
												}

												//
												// Deal with unset data on db columns
												//
												int min = 10000;

												foreach(string key in dColumns.Keys)
                                                {
													if(dColumns[key].values.Count < min)
                                                    {
														min = dColumns[key].values.Count;
													}
												}

												// An empty value at group or subgroup level takes
												// the nearest earlier value of a lower level in the
												// same column, so an empty "G" value inherits the
												// "D" value above it.
												foreach (string key in dColumns.Keys)
												{
													for (int i = 0; i < min; i++)
													{
														DValue v = dColumns[key].values[i];
														if (v.level > 0 && v.value.Length == 0)
														{
															for (int j = i - 1; j >= 0; j--)
															{
																DValue v2 = dColumns[key].values[j];
																if (v2.level < v.level)
																{
																	v.value = v2.value;
																	break;
																}
															}
														}
													}
												}

												// A row is written unless one of its values is
												// marked to skip; each write carries the process id.
												for (int i = 0; i < min; i++)
												{
													Dictionary<string, string> vals = new Dictionary<string, string>();
													bool all = true;

													foreach (string key in dColumns.Keys)
													{
														DValue v = dColumns[key].values[i];
														vals[key] = v.value;

														if (v.toSkip)
														{
															all = false;
															break;
														}
													}

													if (all)
													{
														if (!dbHelper.AddData(rt.DbTable, vals, procId))
														{
															throw new Exception(dbHelper.GetLasterror());
														}
													}
												}
											}
										}

										// XLS output parses numbers with the template's separators
										// on a copy of the current culture. With DecimalSeparator
										// "," and ThousandsSeparator "." the text "1.234,5"
										// becomes 1234.5. Without separators only signed whole
										// numbers parse; everything else is written as text.
										if (outLink == "XLS")
										{
											CultureInfo ci = (CultureInfo)Thread.CurrentThread.CurrentCulture.Clone();
											NumberStyles style = NumberStyles.AllowLeadingSign;

											if (rt.DecimalSeparator.Length > 0)
											{
												style |= NumberStyles.AllowDecimalPoint;
												ci.NumberFormat.NumberDecimalSeparator = rt.DecimalSeparator;
											}

											if (rt.ThousandsSeparator.Length > 0)
											{
												style |= NumberStyles.AllowThousands;
												ci.NumberFormat.NumberGroupSeparator = rt.ThousandsSeparator;
											}

											Workbook workbook;
											Worksheet worksheet;
											int row1 = 0;

											bool hr = rt.IdxHeader;

											// With one shared sheet, rows are appended after the
											// last data row and the header is written only for a
											// new workbook. Otherwise a taken name gets the first
											// free "_n" suffix.
											if (rt.SingleCsv)
											{
												if (File.Exists(outIndSheet))
												{
													workbook = new Workbook(outIndSheet);
													worksheet = workbook.Worksheets[0];
													row1 = worksheet.Cells.MaxDataRow + 1;
													hr = false;
												}
												else
												{
													workbook = new Workbook();
													worksheet = workbook.Worksheets[0];
													worksheet.Name = indexSheet;
												}
											}
											else
											{
												if (File.Exists(outIndSheet))
												{
													for (int i = 1; ; i++)
													{
														string nextXls = Path.Combine(Path.GetDirectoryName(outIndSheet), Path.GetFileNameWithoutExtension(outIndSheet) + "_" + i + Path.GetExtension(outIndSheet));
														if (!File.Exists(nextXls))
														{
															outIndSheet = nextXls;
															break;
														}
													}
												}

												workbook = new Workbook();
												worksheet = workbook.Worksheets[0];
											}

											if (hr)
											{
												int col = 0;
												foreach (XColumn c in colsResult)
												{
													worksheet.Cells[row1, col].Value = c.name;
													col++;
												}
												row1++;
											}

											for (int i = 0; i < colsResult[0].values.Count; i++)
											{
												int col = 0;

												foreach (XColumn c in colsResult)
												{
													string v = c.values[i];

													decimal num;
													if (!Decimal.TryParse(v, style, ci, out num))
													{
														worksheet.Cells[row1, col].Value = v;
													}
													else
													{
														worksheet.Cells[row1, col].Value = num;
													}

													col++;
												}

												row1++;
											}

											worksheet.AutoFitColumns();

											// The workbook is saved through one stream with a
											// write timeout of timeout seconds. retries attempts
											// are made, and the last failure is rethrown into the
											// catch below.
											using (MyFileStream fs = new MyFileStream(outIndSheet, FileMode.Create))
											{
												fs.WriteTimeout = 1000 * timeout;

												for (int i = 0; i < retries; i++)
												{
													try
													{
														workbook.Save(fs, SaveFormat.Xlsx);

														break;
													}
													catch (Exception x)
													{
														if (i == retries - 1)
														{
															throw x;
														}
													}
												}
											}
										}

										// CSV output wraps every value in indexDelim and follows
										// it with indexSep, then adds CRLF. With "\"" and ";" a
										// row reads "\"A\";\"12\";". The header goes only into a
										// new file, and text is appended in UTF-16 or UTF-8 as
										// utf16 selects.
										if (outLink == "CSV")
										{
											string newText = "";

											if (rt.SingleCsv == false)
											{
												if (File.Exists(outIndCsv))
												{
													for (int i = 1; ; i++)
													{
														string nextCsv = Path.Combine(Path.GetDirectoryName(outIndCsv), Path.GetFileNameWithoutExtension(outIndCsv) + "_" + i + Path.GetExtension(outIndCsv));
														if (!File.Exists(nextCsv))
														{
															outIndCsv = nextCsv;
															break;
														}
													}
												}
											}

											if (rt.IdxHeader)
											{
												if (!File.Exists(outIndCsv))
												{
													foreach (XColumn c in colsResult)
													{
														newText = newText + indexDelim + c.name + indexDelim + indexSep;
													}

													newText += "\r\n";
												}
											}

											for (int i = 0; i < colsResult[0].values.Count; i++)
											{
												foreach (XColumn c in colsResult)
												{
													newText = newText + indexDelim + c.values[i] + indexDelim + indexSep;
												}

												newText += "\r\n";
											}

											File.AppendAllText(outIndCsv, newText, utf16 ? Encoding.Unicode : Encoding.UTF8);
										}

										// IDX output writes a .txt header of column names joined
										// by ';' plus "PATH", then appends ';'-separated rows
										// ending in the output path to the .idx file. Without a
										// shared file, the first suffix free for both files is
										// used.
										if (outLink == "IDX")
										{
											string newText = "";

											if (rt.SingleCsv == false)
											{
												if (File.Exists(outIndIdx) || File.Exists(outIndTxt))
												{
													for (int i = 1; ; i++)
													{
														string nextIdx = Path.Combine(Path.GetDirectoryName(outIndIdx), Path.GetFileNameWithoutExtension(outIndIdx) + "_" + i + Path.GetExtension(outIndIdx));
														string nextTxt = Path.Combine(Path.GetDirectoryName(outIndTxt), Path.GetFileNameWithoutExtension(outIndTxt) + "_" + i + Path.GetExtension(outIndTxt));
														if (!File.Exists(nextIdx) && !File.Exists(nextTxt))
														{
															outIndIdx = nextIdx;
															outIndTxt = nextTxt;
															break;
														}
													}
												}
											}

											string headText = "";

											foreach (XColumn c in colsResult)
											{
												headText = headText + c.name + ";";
											}

											File.WriteAllText(outIndTxt, headText + "PATH", Encoding.UTF8);

											for (int i = 0; i < colsResult[0].values.Count; i++)
											{
												foreach (XColumn c in colsResult)
												{
													newText = newText + c.values[i] + ";";
												}

												newText = newText + path1 + "\r\n";
											}

											for (int i = 0; i < retries; i++)
											{
												try
												{
													File.AppendAllText(outIndIdx, newText, utf16 ? Encoding.Unicode : Encoding.UTF8);
													break;
												}
												catch (Exception x)
												{
													if (i == retries - 1)
													{
														throw x;
													}
												}
											}
										}
									}
									catch (Exception exc)
									{
										// Any failure while building the data, writing the
										// database or writing the index files ends the call with
										// Resources.txt and the exception text, after removing the
										// output.
										vinta.Close();

										string exc2 = Resources.txt + ": " + exc.Message;

										string newFile1 = HandleError(14, brimelorRunner.Start, new ErrorData(procId, wsName, user, pair.Key, pair.Value, brimelorRunner.JobId, brimelorRunner.JobName, brimelorRunner.JobDesc, brimelorRunner.customEmail),
											file.fileName, rt.Exports, tested, errFolder, errLog, exc2, dataOnly, replacePath, primary, false, origFile, false);

										if (rt.KeepDate && newFile1.Length > 0 && fd.Dt != DateTime.MaxValue && !testResult.FromTest)
										{
											File.SetCreationTime(newFile1, fd.Dt);
										}

										try
										{
											File.Delete(path1);
										}
										catch
										{
										}

										return exc2;
									}

									// XML is saved with up to retries attempts. Without a shared
									// file the root is then emptied, attributes included, so the
									// next document starts fresh.
									if (outXml && saveXml)
									{
										try
										{
											for (int i = 0; i < retries; i++)
											{
												try
												{
													doc.Save(wsSurvPath);
													break;
												}
												catch (Exception x)
												{
													if (i == retries - 1)
													{
														throw x;
													}
												}
											}

											if (!rt.SingleCsv)
											{
												doc.DocumentElement.RemoveAll();
											}
										}
										catch (Exception exc)
										{
											vinta.Close();

											string exc2 = Resources.xml + ": " + exc.Message;

											string newFile1 = HandleError(15, brimelorRunner.Start, new ErrorData(procId, wsName, user, pair.Key, pair.Value, brimelorRunner.JobId, brimelorRunner.JobName, brimelorRunner.JobDesc, brimelorRunner.customEmail),
												file.fileName, rt.Exports, tested, errFolder, errLog, exc2, dataOnly, replacePath, primary, false, origFile, false);

											if (rt.KeepDate && newFile1.Length > 0 && fd.Dt != DateTime.MaxValue && !testResult.FromTest)
											{
												File.SetCreationTime(newFile1, fd.Dt);
											}

											try
											{
												File.Delete(path1);
											}
											catch
											{
											}

											return exc2;
										}
									}

									// Compression reads the whole output, compresses it in memory
									// and writes it back. The state is polled every 100 ms until
									// it reaches succeeded or beyond, and an error state becomes
									// an exception.
									if (rt.Compress)
									{
										PDFCompress.PDFCompressor comp = new PDFCompress.PDFCompressor();
										comp.LoadProfile(rt.CompressProfile);

										try
										{
											byte[] original = null;

											using (MyFileStream fs = new MyFileStream(path1, FileMode.Open, FileAccess.Read))
											{
												fs.ReadTimeout = 1000 * timeout;

												original = new byte[fs.Length];
												for (int i = 0; i < retries; i++)
												{
													try
													{
														fs.Read(original, 0, (int)fs.Length);
														break;
													}
													catch (Exception x)
													{
														if (i == retries - 1)
														{
															throw x;
														}
													}
												}

												fs.Seek(0, SeekOrigin.Begin);

												using (MemoryStream ms1 = new MemoryStream(original))
												{
													using (MemoryStream ms2 = new MemoryStream())
													{
														PDFCompress.AsyncData ad = comp.CompressAsync(ms1, ms2);

														// Polling every 100 ms continues until the state is
														// succeeded or error. There is no time limit on this
														// wait.
														for (; ; )
														{
															Thread.Sleep(100);

															if (ad.ProcessingStatus >= PDFCompress.AsyncData.Status.succeeded)
															{
																break;
															}
														}

														if (ad.ProcessingStatus == PDFCompress.AsyncData.Status.error)
														{
															throw new Exception("Compression error");
														}

														original = ms2.ToArray();
													}
												}
											}

											using (MyFileStream fs = new MyFileStream(path1, FileMode.Create, FileAccess.Write))
											{
												fs.WriteTimeout = 1000 * timeout;

												for (int i = 0; i < retries; i++)
												{
													fs.Seek(0, SeekOrigin.Begin);
													try
													{
														fs.Write(original, 0, original.Length);
														break;
													}
													catch (Exception x)
													{
														if (i == retries - 1)
														{
															throw x;
														}
													}
												}
											}
										}
										catch (Exception exc)
										{
											procError = exc.Message;
											vinta.Close();

											string newFile1 = HandleError(12, brimelorRunner.Start, new ErrorData(procId, wsName, user, pair.Key, pair.Value, brimelorRunner.JobId, brimelorRunner.JobName, brimelorRunner.JobDesc, brimelorRunner.customEmail),
												file.fileName, rt.Exports, tested, errFolder, errLog, procError, dataOnly, replacePath, primary, false, origFile, false);

											if (rt.KeepDate && newFile1.Length > 0 && fd.Dt != DateTime.MaxValue && !testResult.FromTest)
											{
												File.SetCreationTime(newFile1, fd.Dt);
											}

											try
											{
												File.Delete(path1);
											}
											catch
											{
											}

											return procError;
										}
									}

									// PDF/A level 1, 2 or 3 selects the A-1b, A-2b or A-3b
									// converter. Each uses Zip compression in place of LZW, and
									// the converted bytes replace the output file.
									if (rt.Pdfa > 0)
									{
										try
										{
											byte[] original = null;

											using (MyFileStream fs2 = new MyFileStream(path1, FileMode.Open))
											{
												fs2.ReadTimeout = 1000 * timeout;

												original = new byte[fs2.Length];
												for (int i = 0; i < retries; i++)
												{
													try
													{
														fs2.Read(original, 0, (int)fs2.Length);
														break;
													}
													catch (Exception x)
													{
														if (i == retries - 1)
														{
															throw x;
														}
													}
												}
											}

											using (MemoryStream ms1 = new MemoryStream(original))
											{
												using (MemoryStream ms2 = new MemoryStream())
												{
													ProcessingState progress = new ProcessingState();
													if (rt.Pdfa == 1)
													{
														PdfA1bConverter conv = new PdfA1bConverter();
														conv.LzwFixupCompression = PdfCompression.Zip;
														conv.Convert(ms1, ms2, progress);
													}
													if (rt.Pdfa == 2)
													{
														PdfA2bConverter conv = new PdfA2bConverter();
														conv.LzwFixupCompression = PdfCompression.Zip;
														conv.Convert(ms1, ms2, progress);
													}
													if (rt.Pdfa == 3)
													{
														PdfA3bConverter conv = new PdfA3bConverter();
														conv.LzwFixupCompression = PdfCompression.Zip;
														conv.Convert(ms1, ms2, progress);
													}

													original = ms2.ToArray();
												}
											}

											using (MyFileStream fs = new MyFileStream(path1, FileMode.Create, FileAccess.Write))
											{
												fs.WriteTimeout = 1000 * timeout;

												for (int i = 0; i < retries; i++)
												{
													try
													{
														fs.Write(original, 0, original.Length);
														break;
													}
													catch (Exception x)
													{
														if (i == retries - 1)
														{
															throw x;
														}
													}
												}
											}
										}
										catch (Exception exc)
										{
											procError = exc.Message;
											vinta.Close();

											string newFile1 = HandleError(12, brimelorRunner.Start, new ErrorData(procId, wsName, user, pair.Key, pair.Value, brimelorRunner.JobId, brimelorRunner.JobName, brimelorRunner.JobDesc, brimelorRunner.customEmail),
												file.fileName, rt.Exports, tested, errFolder, errLog, procError, dataOnly, replacePath, primary, false, origFile, false);

											if (rt.KeepDate && newFile1.Length > 0 && fd.Dt != DateTime.MaxValue && !testResult.FromTest)
											{
												File.SetCreationTime(newFile1, fd.Dt);
											}

											try
											{
												File.Delete(path1);
											}
											catch
											{
											}

											return procError;
										}
									}

									// Signing loads the template's profile, runs in service mode
									// when there is no UI, and rewrites the output with the signed
									// bytes. A failure removes the output and returns the message.
									if (rt.SignDocument)
									{
										PDFSign.PDFSign sgn = new PDFSign.PDFSign();
										sgn.Service = !ui;
										sgn.LoadProfile(rt.SignProfile);

										try
										{
											byte[] original = null;

											using (MyFileStream fs = new MyFileStream(path1, FileMode.Open))
											{
												fs.ReadTimeout = 1000 * timeout;

												original = new byte[fs.Length];
												for (int i = 0; i < retries; i++)
												{
													try
													{
														fs.Read(original, 0, (int)fs.Length);
														break;
													}
													catch (Exception x)
													{
														if (i == retries - 1)
														{
															throw x;
														}
													}
												}
											}

											using (MemoryStream ms1 = new MemoryStream(original))
											{
												using (MemoryStream ms2 = new MemoryStream())
												{
													sgn.Sign(ms1, ms2, "", null);
													original = ms2.ToArray();
												}
											}

											using (MyFileStream fs = new MyFileStream(path1, FileMode.Create))
											{
												fs.WriteTimeout = 1000 * timeout;

												for (int i = 0; i < retries; i++)
												{
													try
													{
														fs.Write(original, 0, original.Length);
														break;
													}
													catch (Exception x)
													{
														if (i == retries - 1)
														{
															throw x;
														}
													}
												}
											}
										}
										catch (Exception exc)
										{
											procError = exc.Message;
											vinta.Close();

											string newFile1 = HandleError(12, brimelorRunner.Start, new ErrorData(procId, wsName, user, pair.Key, pair.Value, brimelorRunner.JobId, brimelorRunner.JobName, brimelorRunner.JobDesc, brimelorRunner.customEmail),
												file.fileName, rt.Exports, tested, errFolder, errLog, procError, dataOnly, replacePath, primary, false, origFile, false);

											if (rt.KeepDate && newFile1.Length > 0 && fd.Dt != DateTime.MaxValue && !testResult.FromTest)
											{
												File.SetCreationTime(newFile1, fd.Dt);
											}

											try
											{
												File.Delete(path1);
											}
											catch
											{
											}

											return procError;
										}
									}


									// With KeepDate the finished output takes the source file's
									// creation time.
									if (rt.KeepDate && fd.Dt != DateTime.MaxValue && !testResult.FromTest)
									{
										File.SetCreationTime(path1, fd.Dt);
									}
								}

								//
								// log
								//	
								if (dbParams.errLog && !testResult.FromTest )
								{
									using (DBHelper dbHelper = new DBHelper())
									{
										if (dbHelper.Connect(dbParams.dbSource, dbParams.dbName, dbParams.integrated, dbParams.dbUser, dbParams.dbPassword))
										{
											dbHelper.CreateLog(dbParams.errName);

											string of = origFile;

											if(webServiceFolder.Length > 0)
                                            {
												of = origFile.Replace(@"\In\", @"\Bk\");
                                            }

											dbHelper.WriteLog(dbParams.errName, 0, procId, brimelorRunner.Start, DateTime.Now, wsName,
												user, pair.Key, pair.Value, "OK", of, path1, "", brimelorRunner.JobId, brimelorRunner.JobName, brimelorRunner.JobDesc);
										}
									}

									brimelorRunner.Start = DateTime.Now;
								}
							}

							// Reached for both normal output and document splits. The engine is
							// closed and, unless in data-only mode, the input is consumed: the
							// file deleted or the stream disposed. In test mode this happens only
							// when an error folder is set.
							vinta.Close();

							if (dataOnly == false)
							{
								if (errFolder.Length > 0 || !testResult.FromTest)
								{
									if (file.fileData == null)
									{
										File.Delete(file.fileName);
									}
									else
                                    {
										file.fileData.Dispose();
									}
								}
							}

							// The matched pair is recorded in the TestResult, and the loop stops
							// after the first fully processed pair.
							match = true;

							testResult.Match = true;
							testResult.Template = pair.Key;
							testResult.Layout = pair.Value;
							break;
						}
					}

					// No pair matched, or anchor resolution failed. Resources.temp, extended with
					// any error text from loading or matching, is handled and returned.
					if(!match)
                    {
						string exc = Resources.temp;

						if (errMessage.Length > 0)
						{
							exc = exc + ": " + errMessage;
						}

						vinta.Close();

						string newFile3 = HandleError(6, brimelorRunner.Start, new ErrorData(procId, wsName, user, "", "", brimelorRunner.JobId, brimelorRunner.JobName, brimelorRunner.JobDesc, brimelorRunner.customEmail),
							file.fileName, firstTemplate.Exports, tested, errFolder, errLog, exc, dataOnly, replacePath, primary, false, origFile, false);

						if (newFile3.Length > 0 && fd.Dt != DateTime.MaxValue && !testResult.FromTest)
						{
							File.SetCreationTime(newFile3, fd.Dt);
						}

						return exc;
					}
				}
				else
				{
					// The engine could not open the document, so the file goes to error handling
					// and Resources.extraction is returned.
					HandleError(4, brimelorRunner.Start, new ErrorData(procId, wsName, user, "", "", brimelorRunner.JobId, brimelorRunner.JobName, brimelorRunner.JobDesc, brimelorRunner.customEmail),
						file.fileName, null, false, errFolder, errLog, Resources.extraction, dataOnly, replacePath, primary, false, origFile, false);
					return Resources.extraction;
				}
			}

			// Only callers that ask for it get the result and data folders, joined by ';'; they
			// are empty when the normal output path was not reached.
			if (returnFolder)
			{
				return outResultFolder + ";" + outFolder;
			}

			return "";
		}
    }
}
