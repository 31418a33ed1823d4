/*
 * Sends a processed file by email as a pluggable action, either in batch mode from an XML action
 * definition or interactively, optionally through a MailForm dialog. Most settings live on the
 * SettingsControl held in full, and the public and internal properties read and write through it,
 * so the control stores them even when no UI is shown. Init must run before Run because it creates
 * the VariableSolver. PrepareVariables fills that solver before the subject, body, recipients and
 * attachments are resolved, either by SendEmail over SMTP or by SendMapiOrOutlook through an
 * engine factory. ReadFromXml and WriteToXml persist the settings, and NotesSettings carries the
 * options for the Notes engine.
 */
using NETCommon.DataAccessLayer;
using NETCommon.Shell;
using NETCommon.Variables;
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.IO;
using System.Net;
using System.Net.Mail;
using System.Text;
using System.Windows.Forms;
using System.Xml;
using EmailEmbeddedImages;

namespace renteBex.Actions.Email
{
	[ActionAttribute()]
	public class EmailAction : IAction2
	{
		/// <summary>
		/// Settings control that backs Subject, AttName, the SMTP fields, EngineType, Silent and
		/// WaitForOutlook. Body and Signature are constructed with it, so it must exist before they
		/// are.
		/// </summary>
		private SettingsControl full;
		/// <summary>
		/// Created only in Init and used by Run and every Prepare method, so calling Run before
		/// Init fails on a null solver. It is kept across runs, so its entries persist between
		/// files.
		/// </summary>
		private VariableSolver variableSolver;

		/// <summary>
		/// The control is created first because the Body and Signature constructors receive it.
		/// </summary>
		public EmailAction()
		{
			//controls
			full = new SettingsControl();
			//dataobjects
			Recipients = new RecipientCollection();
			Subject = "";
			Body = new Body(full);
			Signature = new Signature(full);
			Variables = new VariableCollection();
			Attachments = new AttachmentCollection();
			Enabled = true;
			DisplayName = Properties.Resources.strDisplayName;
			NotesSettings = new NotesSettings();
			DisabledOptions = new DisabledOptions();

			DoNotSendAttachment = false;
		}

		#region IAction Members

		public bool ModifyDocument
		{
			get { return false; }
		}

		public int SortOrder
		{
			get { return 60; }
		}

		/// <summary>
		/// Joins recipient addresses with ';' and trims the separator from both ends; for addresses
		/// "a@x" and "b@y" the loop gives "a@x;b@y;", which becomes "a@x;b@y". With no recipients
		/// the result is an empty string.
		/// </summary>
		public string RelevantInfo
		{
			get
			{
				string s = "";
				if (this.Recipients != null && this.Recipients.Count > 0)
					foreach (Recipient rec in Recipients)
						s += rec.Address + ";";
				return s.Trim(';');
			}
		}

		public string DisplayName { get; set; }

		public bool Enabled { get; set; }

		public Guid Guid
		{
			get { return new Guid("{34DDED07-F787-437c-A560-D987399354ED}"); }
		}

		public string Name
		{
			get { return "Email"; }
		}

		public string Description
		{
			get { return Properties.Resources.strDescr; }
		}

		public Control ReducedUI
		{
			get { return null; }
		}

		public Control FullUI
		{
			get { return full; }
		}

		/// <summary>
		/// Must be called before Run, since it creates the solver that every send path depends on.
		/// </summary>
		public void Init()
		{
			variableSolver = new VariableSolver(true);
		}

		/// <summary>
		/// Chooses batch mode only when the context is a batch and carries an action definition;
		/// otherwise the stored settings are used, possibly edited in a dialog, and then restored
		/// afterwards. Any failure is logged with the file path and rethrown to the caller.
		/// </summary>
		public void Run(string filePath, ActionContext context)
		{
			try
			{
				Log.Information(new renteBexLogEntry { FilePath = filePath, Format = "RunEmailAction" });

				if (context.IsBatch && !string.IsNullOrEmpty(context.ActionDefinition))
				{
					//****************BATCH SETTINGS
					Log.Information("IsBatch and ActionDefinition is not empty");
					XmlElement actionEl = context.CreateActionDefinitionElement();
					if (actionEl == null)
						throw new ActionException(Properties.Resources.strFailedToReadActionDefinition);
					// Replaces every setting, including recipients, attachments and variables,
					// with the values from the definition element before anything is checked or
					// sent.
					ReadBatch(context, actionEl);

					Attachment att = null;
					// In batch mode the processed file is attached only when the EmailAddFileToAtt
					// property is true, and it goes at the end of the list with the raw AttName
					// template as its display name.
					if (context.Props.ReadBool("EmailAddFileToAtt", false))
					{
						att = new Attachment { DisplayName = AttName, FilePath = filePath };
						Attachments.Add(att);
					}

					// Checked after ReadBatch, because the recipients come from the definition.
					if (Recipients.Count == 0)
						throw new ActionException(Properties.Resources.strRecipientMissing);

					//**************BATCH EXECUTE!
					PrepareVariables(filePath, context);

					// Batch runs accept only the SMTP engine setting. The check comes after
					// recipients and variables have been prepared.
					if (EngineType != EmailEngineType.Smtp)
						throw new Exception(Properties.Resources.strEmailEngineNotSupportedInBatch);

					Log.Information("Before SendMail");
					SendEmail(filePath, context);
					Log.Information(new renteBexLogEntry { FilePath = filePath, Format = "After SendMail" });
				}
				else
				{
					//****************NORMAL SETTINGS
					Log.Information("No batch, normal action");
					// These values are snapshotted so that the finally block can undo any edits
					// made in the dialog; the stored settings change only for this run.
					string bodyText = Body.TemplateText;
					string bodyHtml = Body.TemplateHtml;
					string subject = Subject;
					int notesSendingOption = NotesSettings.SendingOption;
					AttachmentCollection origAtts;

					// The dialog is offered only for the Smtp and Notes engines; the other engines
					// go straight to SendMapiOrOutlook, which decides on its own whether to show
					// UI.
					if (EngineType == EmailEngineType.Smtp || EngineType == EmailEngineType.Notes)
					{
						// The dialog appears when the action is not silent, or when no recipient
						// has a destination, so a silent action with no destination still asks the
						// user.
						if (!Silent || !Recipients.HasDestination())
						{
							// The form receives the Recipients collection itself. The sending
							// option is passed only for Notes, and -1 is passed for the other
							// engines.
							MailForm fm = new MailForm(Recipients,
																				 EngineType == EmailEngineType.Notes ? NotesSettings.SendingOption : -1)
																{
																	IsHtml = Body.IsHtml,
																	BodyText =
																		Body.IsHtml ? Body.TemplateHtml : Body.TemplateText,
																	Subject = Subject
																};

							if (fm.ShowDialog() != DialogResult.OK)
								throw new Exception(Properties.Resources.strUserCancelled);

							// Recipients are rechecked after the dialog because the form holds the
							// live collection.
							if (Recipients.Count == 0)
								throw new ActionException(Properties.Resources.strRecipientMissing);

							Body.IsHtml = fm.IsHtml;
							if (Body.IsHtml)
								Body.TemplateHtml = fm.BodyText;
							else
								Body.TemplateText = fm.BodyText;
							Subject = fm.Subject;
							NotesSettings.SendingOption = fm.SendingOption;
						}
					}

					// Copies the attachment list, so the processed file inserted below can be
					// removed again in the finally block.
					origAtts = new AttachmentCollection();
					origAtts.AddRange(Attachments.ToArray());
					try
					{
						// Inserting the processed file at index 0 makes it ATT_DISPLAY1 and
						// ATT_PATH1 in PrepareVariables.
						if (!DoNotSendAttachment)
							Attachments.Insert(0, new Attachment { FilePath = filePath, DisplayName = AttName });

						PrepareVariables(filePath, context);

						//this has to be after PrepareVariables because we need DisplayName of att #0
						if (!DoNotSendAttachment)
						{
							// The display name is resolved again now that FILENAME and the other
							// variables are set, using the same solver arguments that
							// SendMapiOrOutlook uses for display names.
							Attachments[0].DisplayName = variableSolver.Solve(AttName, "_", true);

							if (string.IsNullOrEmpty(Attachments[0].DisplayName))
								//security
								Attachments[0].DisplayName = Path.GetFileName(Attachments[0].FilePath);
						}

						if (EngineType == EmailEngineType.Smtp)
						{
							Log.Information("Before SendMail");
							SendEmail(filePath, context);
							Log.Information(new renteBexLogEntry { FilePath = filePath, Format = "After SendMail" });
						}
						else
						//not smtp, so we can send somewhat with different attach name/tmp file
						{
							if (!DoNotSendAttachment)
							{
								// For the other engines the file is copied under its resolved
								// display name into a timestamped subfolder, so the attachment
								// file name matches the display name.
								string tmpFile = filePath;
								if (EngineType != EmailEngineType.Smtp)
								{
									//copy attachment to new name by storing it to temp folder
									tmpFile = CopyToSubfolder(tmpFile, Attachments[0].DisplayName);
									Attachments[0].FilePath = tmpFile;
								}
							}
							Log.Information("Before SendMapiOrOutlook");
							// The engine name is the enum name in lower case, for example
							// EmailEngineType.Notes gives "notes", which SendMapiOrOutlook matches
							// when it configures the Notes engine.
							SendMapiOrOutlook(EngineType.ToString().ToLower(), context);
							Log.Information(new renteBexLogEntry
																{ FilePath = filePath, Format = "After SendMapiOrOutlook" });
						}
					}
					finally
					{
						// Runs even on cancel or failure, so the dialog edits and the inserted
						// attachment never reach a later WriteToXml.
						Body.TemplateText = bodyText;
						Body.TemplateHtml = bodyHtml;
						Subject = subject;
						NotesSettings.SendingOption = notesSendingOption;

						//restore original attachments so batch's not UI won't save our stuff
						Attachments.Clear();
						Attachments.AddRange(origAtts.ToArray());
					}
				}
			}
			catch (Exception x)
			{
				Log.Error(new renteBexLogEntry { FilePath = filePath, Exception = x, Format = "RunEmailAction failed" });
				// A bare throw rethrows the original exception with its stack trace, after
				// logging.
				throw;
			}
		}

		public void Done()
		{
			//Nothing to do
		}

		public void SetProperty(string name, object value)
		{
			// Sets a member by its name through the NETCommon.Reflection indexer; GetProperty
			// reads one the same way.
			new NETCommon.Reflection(this)[name] = value;
		}

		public object GetProperty(string name)
		{
			return new NETCommon.Reflection(this)[name];
		}

		/// <summary>
		/// Reads nothing; it only reports whether the element's type child matches "email",
		/// compared case-insensitively.
		/// </summary>
		public bool TryReadFromXml(XmlElement el)
		{
			return (el["type"] != null && el["type"].InnerText.ToLower() == Name.ToLower());
		}

		#endregion

		#region Internal properties
		internal RecipientCollection Recipients { get; private set; }

		internal string Subject
		{
			get { return full.Subject; }
			set { full.Subject = value; }
		}

		internal string AttName
		{
			get { return full.AttName; }
			set { full.AttName = value; }
		}

		internal Body Body { get; private set; }

		internal Signature Signature { get; private set; }

		internal VariableCollection Variables { get; private set; }

		internal AttachmentCollection Attachments { get; private set; }

		internal NotesSettings NotesSettings { get; private set; }


		public string SmtpServer
		{
			get { return full.SmtpServer; }
			set { full.SmtpServer = value; }
		}

		public int SmtpPort
		{
			get { return full.SmtpPort; }
			set { full.SmtpPort = value; }
		}

		public string SmtpSender
		{
			get { return full.SmtpSender; }
			set { full.SmtpSender = value; }
		}

		public string SmtpUser
		{
			get { return full.SmtpUser; }
			set { full.SmtpUser = value; }
		}

		public string SmtpPassword
		{
			get { return full.SmtpPassword; }
			set { full.SmtpPassword = value; }
		}
		public EmailEngineType EngineType
		{
			get { return full.EngineType; }
			set { full.EngineType = value; }
		}

		public bool Silent
		{
			get { return full.Silent; }
			set { full.Silent = value; }
		}

		/// <summary>
		/// Integer view of EngineType; the cast does not check whether the value is a defined enum
		/// member.
		/// </summary>
		private int EngineTypeInt
		{
			get { return (int)EngineType; }
			set { EngineType = (EmailEngineType)value; }
		}
		public bool WaitForOutlook
		{
			get { return full.WaitForOutlook; }
			set { full.WaitForOutlook = value; }
		}

		/// <summary>
		/// Held on the action itself rather than on the control, and persisted as "no-attach".
		/// </summary>
		public bool DoNotSendAttachment { get; set; }
		#endregion

		#region Private methods
		/// <summary>
		/// The assignment order sets precedence: action variables first, then file and recipient
		/// and attachment values, then context variables last, so these override any entry with the
		/// same name. For "C:\in\report.pdf", FILENAME and ORIGNAME are "report" and FILEEXT and
		/// ORIGEXT are "pdf". Recipients and attachments are numbered from 1, so the first
		/// recipient sets RECIP_ADDR1. Attachment templates are solved with the values assigned so
		/// far in this call.
		/// </summary>
		private void PrepareVariables(string filePath, ActionContext context)
		{
			//Predefined
			foreach (Variable var in Variables)
				variableSolver[var.Name] = var.Value;
			variableSolver["FILE"] = filePath;
			variableSolver["FILENAME"] = Path.GetFileNameWithoutExtension(filePath);
			variableSolver["FILEEXT"] = Path.GetExtension(filePath).TrimStart('.');
			variableSolver["ORIGNAME"] = Path.GetFileNameWithoutExtension(filePath);
			variableSolver["ORIGEXT"] = Path.GetExtension(filePath).TrimStart('.');

			//_DISPLAY, _ADDR, _PATH and so on
			for (int i = 0; i < Recipients.Count; i++)
			{
				variableSolver["RECIP_DISPLAY" + (i + 1)] = Recipients[i].GetDisplayName();
				variableSolver["RECIP_ADDR" + (i + 1)] = Recipients[i].Address;
			}
			for (int i = 0; i < Attachments.Count; i++)
			{
				variableSolver["ATT_DISPLAY" + (i + 1)] = variableSolver.Solve(Attachments[i].DisplayName);
				variableSolver["ATT_PATH" + (i + 1)] = variableSolver.Solve(Attachments[i].FilePath);
			}
			//Other variables
			if (context.Variables != null)
				foreach (Variable var in context.Variables)
					variableSolver[var.Name] = var.Value;
		}

		private SmtpClient PrepareClient()
		{
			// Credentials are attached only when a user name is set; the password is used only
			// together with that user name.
			SmtpClient client = new SmtpClient(full.SmtpServer, full.SmtpPort);
			if (!string.IsNullOrEmpty(full.SmtpUser))
				client.Credentials = new NetworkCredential(full.SmtpUser, full.SmtpPassword);
			return client;
		}

		/// <summary>
		/// From and the read-receipt header are set only when a sender is configured, so a read
		/// recipient without a sender adds no header. A recipient of type From can still replace
		/// From in PrepareRecipients.
		/// </summary>
		private MailMessage PrepareMessage()
		{
			MailMessage message = new MailMessage();
			if (!string.IsNullOrEmpty(full.SmtpSender))
			{
				message.From = new MailAddress(full.SmtpSender);
				if (full.RequestReadReciptient && !string.IsNullOrEmpty(full.ReadRecipient))
					message.Headers.Add("Disposition-Notification-To", full.ReadRecipient);
			}

			return message;
		}

		private void PrepareRecipients(MailMessage message)
		{
			foreach (Recipient rec in Recipients)
			{
				// Each address is resolved through the solver before parsing. A MailAddress that
				// cannot be parsed throws, and SendEmail wraps the exception in an
				// ActionException.
				MailAddress mail = new MailAddress(variableSolver.Solve(rec.Address),
																					 rec.GetDisplayName());
				switch (rec.Type)
				{
					case RecipientType.To:
						message.To.Add(mail);
						break;
					case RecipientType.Cc:
						message.CC.Add(mail);
						break;
					case RecipientType.Bcc:
						message.Bcc.Add(mail);
						break;
					case RecipientType.From:
						message.From = mail;
						break;
				}
			}
		}

		private void PrepareSubject(MailMessage message)
		{
			string subject = variableSolver.Solve(Subject);
			// CRLF is replaced first so that one line break becomes one space: "A\r\nB" gives "A
			// B" rather than "A  B".
			subject = subject.Replace("\r\n", " "); //single line
			subject = subject.Replace("\r", " "); //single line
			subject = subject.Replace("\n", " "); //single line
			message.Subject = subject;
		}

		private void PrepareBody(MailMessage message)
		{
			// The message becomes HTML if either the body or an enabled signature is HTML.
			if (Body.IsHtml || (Signature.Enabled && Signature.IsHtml))
				message.IsBodyHtml = true;

			// Only the exact names "UTF8" and "ASCII" set an encoding; any other value leaves the
			// MailMessage default.
			if (Body.Encoding == "UTF8")
				message.BodyEncoding = Encoding.UTF8;
			else if (Body.Encoding == "ASCII")
				message.BodyEncoding = Encoding.ASCII;

			message.Body = variableSolver.Solve(Body.IsHtml ? Body.TemplateHtml : Body.TemplateText);
			//sometimes, the solved text is actually a file spec
			try
			{
				// If the resolved body names an existing .htm or .html file, the file's text
				// replaces it. Any error here is ignored and leaves the path text as the body.
				if (!string.IsNullOrEmpty(message.Body) && File.Exists(message.Body))
					if (message.Body.ToLower().EndsWith(".htm") || message.Body.ToLower().EndsWith(".html"))
						message.Body = File.ReadAllText(message.Body);
			}
			catch { }
			if (Signature.Enabled)
			{
				// The signature template and the separator are chosen by Body.IsHtml, not by
				// Signature.IsHtml. Unlike SendMapiOrOutlook, the separator is appended even when
				// the signature text is empty.
				string sig = variableSolver.Solve(Body.IsHtml ? Signature.TemplateHtml : Signature.TemplateText);
				//sometimes, the solved text is actually a file spec
				try
				{
					if (!string.IsNullOrEmpty(sig) && File.Exists(sig))
						if (sig.ToLower().EndsWith(".htm") || sig.ToLower().EndsWith(".html"))
							sig = File.ReadAllText(sig);
				}
				catch { }
				// The separator follows the body format.
				message.Body += (Body.IsHtml ? "<br />" : "\r\n") + sig;
			}
		}

		private void PrepareAttachments(MailMessage message)
		{
			foreach (Attachment att in Attachments)
			{
				// The path is resolved and has environment variables expanded. An empty display
				// name falls back to the file name. A display name that does not end in ".pdf"
				// gets the file's extension appended: "Invoice" with "C:\t\a.docx" becomes
				// "Invoice.docx".
				string fname = variableSolver.Solve(att.FilePath);
				fname = FileName.ExpandENV(fname);
				string display = variableSolver.Solve(att.DisplayName);
				if (string.IsNullOrEmpty(display))
					display = Path.GetFileName(fname);
				else if (!display.ToLower().EndsWith(".pdf"))
					display += Path.GetExtension(fname);
				// The stream opened here stays open until the finally block in SendEmail disposes
				// it; a missing file throws at this point.
				System.Net.Mail.Attachment sa = new System.Net.Mail.Attachment(File.OpenRead(fname), display);
				message.Attachments.Add(sa);
			}
		}

		private void SendMapiOrOutlook(string engine, ActionContext context)
		{
			// The factory returns an engine by lower-case name. A null result becomes an exception
			// that names the engine.
			EmailEngines.IEmailEngine eng = EmailEngines.EmailEngineFactory.GetInstance(engine);
			if (eng == null) throw new Exception(string.Format(Properties.Resources.strFmtFailedToSendMail2, engine));
			if (engine.ToLower() == "lotus" || engine.ToLower() == "notes")
				(eng as EmailEngines.LotusEngine).notesSettings = this.NotesSettings;

			//collect data
			List<string> to = new List<string>(),
									 cc = new List<string>(),
									 bcc = new List<string>();

			// Only To, Cc and Bcc are collected here; a recipient of type From has no effect on
			// this path.
			foreach (Recipient rec in Recipients)
				if (rec.Type == RecipientType.To)
					to.Add(variableSolver.Solve(rec.Address));
				else if (rec.Type == RecipientType.Cc)
					cc.Add(variableSolver.Solve(rec.Address));
				else if (rec.Type == RecipientType.Bcc)
					bcc.Add(variableSolver.Solve(rec.Address));

			//pass to the engine
			eng.IsHtmlBody = Body.IsHtml;
			string subject = variableSolver.Solve(Subject);
			string body = variableSolver.Solve(Body.IsHtml ? Body.TemplateHtml : Body.TemplateText);
			//sometimes, the solved text is actually a file spec
			try
			{
				// Applies the same rule as PrepareBody: an existing .html or .htm path is replaced
				// by the file's contents, and errors are ignored.
				if (!string.IsNullOrEmpty(body) && File.Exists(body))
					if (body.ToLower().EndsWith(".html") || body.ToLower().EndsWith(".htm"))
						body = File.ReadAllText(body);
			}
			catch { }
			string sig = "";
			if (Signature.Enabled)
			{
				sig = variableSolver.Solve(Body.IsHtml ? Signature.TemplateHtml : Signature.TemplateText);
				//sometimes, the solved text is actually a file spec
				try
				{
					if (!string.IsNullOrEmpty(sig) && File.Exists(sig))
						if (sig.ToLower().EndsWith(".htm") || sig.ToLower().EndsWith(".html"))
							sig = File.ReadAllText(sig);
				}
				catch { }
				// Here the separator and signature are added only when the signature is not empty.
				if (!string.IsNullOrEmpty(sig))
				{
					if (Body.IsHtml)
						body += "<br />" + sig;
					else
						body += "\r\n" + sig;
				}
			}

			List<string> files = new List<string>(),
									 displays = new List<string>();
			foreach (Attachment att in Attachments)
			{
				// Unlike PrepareAttachments, the paths are not expanded for environment variables
				// and no extension is appended to the display names.
				string fname = variableSolver.Solve(att.FilePath);
				string disp = variableSolver.Solve(att.DisplayName, "_", true);
				if (string.IsNullOrEmpty(disp))
					disp = Path.GetFileName(fname);

				files.Add(fname);
				displays.Add(disp);
			}

			// Silent is overridden to false when no addresses were collected, so the engine can
			// show its UI.
			bool silent = this.Silent;
			//never show UI if there is no recipient given
			if (to.Count == 0 && cc.Count == 0 && bcc.Count == 0)
				silent = false;
			//send
			eng.WaitForOutlook = this.WaitForOutlook;
			eng.SendMessage(
					silent,
					null,
					to.ToArray(), cc.ToArray(), bcc.ToArray(),
					subject, body, files.ToArray(), displays.ToArray()
				);
		}

		/// <summary>
		/// Appends sep after each string and trims it from both ends; {"a","b"} with ';' gives
		/// "a;b".
		/// </summary>
		private static string ConcatStrings(string[] strings, char sep)
		{
			string s = "";
			foreach (string str in strings)
				s += str + sep;
			return s.Trim(sep);
		}

		/// <summary>
		/// Matches the names case-insensitively, so "MAPI" gives Mapi and "lotus" gives Notes; any
		/// other string, including an empty one, gives Smtp.
		/// </summary>
		private int GetEngineFromString(string engine)
		{
			engine = engine.ToLower();
			if (engine == "outlook")
				return (int)EmailEngineType.Outlook;
			if (engine == "lotus")
				return (int)EmailEngineType.Notes;
			if (engine == "mapi")
				return (int)EmailEngineType.Mapi;
			return (int)EmailEngineType.Smtp;
		}

		/// <summary>
		/// Creates a folder beside the source file, named from the current date and time parts
		/// joined without zero padding, then copies the file into it under newFileName and returns
		/// the new path.
		/// </summary>
		private string CopyToSubfolder(string f, string newFileName)
		{
			DateTime now = DateTime.Now;
			string sfold = String.Format("tmpmail_{0}{1}{2}{3}{4}{5}{6}", now.Year, now.Month, now.Day, now.Hour, now.Minute, now.Second, now.Millisecond);
			string tmpfold = Path.Combine(Path.GetDirectoryName(f), sfold);
			FileName.SafeCreateFolder(tmpfold);
			string tmpFile = Path.Combine(tmpfold, newFileName);
			FileName.SafeCopyFile(f, tmpFile, true);
			return tmpFile;
		}
		/// <summary>
		/// The Prepare calls run in order: recipients can set From, and PrepareBody sets
		/// IsBodyHtml, which the image-embedding check then reads. Every failure, including a
		/// timeout, reaches the caller as an ActionException wrapping the original exception.
		/// </summary>
		private void SendEmail(string filePath, ActionContext context)
		{
			//try to send

			try
			{
				using (SmtpClient client = PrepareClient())
				{
					List<IDisposable> objToDispose = null;
					using (MailMessage message = PrepareMessage())
					{
						try
						{
							PrepareRecipients(message);
							PrepareSubject(message);
							PrepareBody(message);
							PrepareAttachments(message);

							//embedded image handling
							bool doEmbedImages = true;
							// If reading the setting throws, images are still embedded, because
							// the default stays true.
							try { doEmbedImages = full.EmbedImages; } catch { }
							if (message.IsBodyHtml && doEmbedImages)
							{
								try
								{
									// Failures while embedding are ignored and the message is sent
									// without them. Any objects it returns are disposed in the
									// finally block.
									objToDispose = EmbeddedImages.EmbedImages(message, true, ""); //adds LinkedResources, as well as mutates message.Body and subject if needed
								}
								catch { }
							}

							//send!
							bool completed = false;
							Exception sendError = null;
							// The handler records the error and sets the flag; the loop below
							// polls that flag.
							client.SendCompleted += new SendCompletedEventHandler(
								delegate(object x, AsyncCompletedEventArgs y) { sendError = y.Error; completed = true; }
							);
							client.SendAsync(message, null);
							int k = 30000; //30 sec timeout
							// Waits for completion for at most 30000 passes, each sleeping at
							// least 1 ms and pumping Windows messages with DoEvents, so the
							// elapsed time can be longer than the count suggests.
							while (!completed && (k--) > 0)
							{
								System.Threading.Thread.Sleep(1);
								Application.DoEvents();
							}
							// The counter is at or below zero only after the loop ran out of
							// passes, which is treated as a timeout: the send is cancelled and an
							// exception is thrown.
							if (k <= 0)
							{
								try { client.SendAsyncCancel(); }
								catch { }
								throw new Exception("Timeout");
							}
							// A send error reported through the event is rethrown here, so the
							// catch below wraps it.
							if (sendError != null)
								throw sendError;
						}
						finally
						{
							//close attachment files
							if (message.Attachments != null)
								foreach (System.Net.Mail.Attachment att in message.Attachments)
									try { if (att.ContentStream != null) att.ContentStream.Dispose(); }
									catch { }
							//close log files and delete temporary files
							if (objToDispose != null)
								foreach (IDisposable o in objToDispose)
									try { o.Dispose(); }
									catch { }
						}
					} //using
				} //using
			}
			catch (Exception x)
			{
				throw new ActionException(Properties.Resources.strFailedToSendMail, x);
			}
		}

		/// <summary>
		/// The context is not used; all settings come from the element.
		/// </summary>
		private void ReadBatch(ActionContext context, XmlElement actionElement)
		{
			ReadFromXml(actionElement);
		}

		#endregion

		#region persistence
		/// <summary>
		/// Absent entries get the defaults given in the calls, with the engine defaulting to the
		/// integer 2. Recipients, variables and attachments are cleared before they are read, so
		/// their entries are replaced, not merged. The control is reloaded after each collection so
		/// the UI matches. Missing body, signature, smtp or notes elements reset the matching
		/// fields.
		/// </summary>
		public void ReadFromXml(XmlElement el)
		{
			XmlElement actionEl = el;
			ElementRW rw = new ElementRW(el);
			Enabled = rw.GetBool("enabled", true);
			DisplayName = rw.GetString("displayname", Properties.Resources.strDisplayName);
			AttName = rw.GetString("attname", "");
			EngineType = (EmailEngineType)rw.GetInt32("engine", 2);
			Silent = rw.GetBool("silent", false);
			WaitForOutlook = rw.GetBool("wait-for-outlook", true);
			DoNotSendAttachment = rw.GetBool("no-attach", false);
			full.RequestReadReciptient = rw.GetBool("req-read-recip", false);
			full.ReadRecipient = rw.GetString("read-recip", "");
			full.EmbedImages = rw.GetBool("embed-images", true);

			Subject = rw.GetString("subject");

			Recipients.Clear();
			XmlElement e = actionEl["recipients"];
			if (e != null)
				Recipients.ReadFromXml(e);
			full.LoadRecipients(Recipients);

			if (actionEl["body"] != null) Body.ReadFromXml(actionEl["body"]);
			else { full.MessageText = ""; full.MessageHtml = ""; }
			if (actionEl["signature"] != null) Signature.ReadFromXml(actionEl["signature"]);
			else { full.SignatureEnabled = false; full.SignatureText = ""; full.SignatureHtml = ""; }

			Variables.Clear();
			if (actionEl["variables"] != null)
				Variables.ReadFromXml(actionEl["variables"]);

			Attachments.Clear();
			if (actionEl["attachments"] != null)
				Attachments.ReadFromXml(actionEl["attachments"]);
			full.LoadAttachments(Attachments);

			if (el["smtp"] != null)
			{
				rw = new ElementRW(el["smtp"]);
				full.SmtpServer = rw.GetString("server");
				full.SmtpPort = rw.GetInt32("port", 25);
				full.SmtpUser = rw.GetString("user");
				full.SmtpPassword = rw.GetString("password");
				full.SmtpSender = rw.GetString("sender");
			}
			else
			{
				full.SmtpServer = "";
				full.SmtpPort = 25;
				full.SmtpUser = "";
				full.SmtpPassword = "";
				full.SmtpSender = "";
			}
			if (el["notes"] != null)
				NotesSettings.ReadFromXml(el["notes"]);
			else
				NotesSettings.Clear();
			full.NotesSettingsControl.LoadFrom(NotesSettings);

			//read disabled options
			if (el["disabled-options"] != null)
				DisabledOptions.ReadFromXml(el["disabled-options"]);
			full.DisableControls(DisabledOptions);
		}

		/// <summary>
		/// The control's state is copied into the collections and NotesSettings before each one is
		/// written, so unsaved UI edits reach the XML. Recipients, variables and attachments are
		/// written only when not empty, which ReadFromXml reads back as empty. The smtp element is
		/// always written, and writeElement chooses whether the wrapper element is named "action".
		/// </summary>
		public void WriteToXml(XmlWriter writer, bool writeElement)
		{
			using (ElementRW rw = new ElementRW(writer, writeElement ? "action" : ""))
			{
				rw.WriteString("type", Name.ToLower());
				rw.WriteBool("enabled", Enabled);
				rw.WriteString("subject", Subject);
				rw.WriteString("attname", AttName);
				rw.WriteString("displayname", DisplayName);
				rw.WriteInt32("engine", (int)EngineType);
				rw.WriteBool("silent", Silent);
				rw.WriteBool("wait-for-outlook", WaitForOutlook);
				rw.WriteBool("no-attach", DoNotSendAttachment);
				rw.WriteBool("req-read-recip", full.RequestReadReciptient);
				rw.WriteString("read-recip", full.ReadRecipient);
				rw.WriteBool("embed-images", full.EmbedImages);
				full.SaveRecipients(Recipients);
				if (Recipients.Count > 0)
					Recipients.WriteToXml(writer, true);
				Body.WriteToXml(writer, true);
				Signature.WriteToXml(writer, true);
				if (Variables.Count > 0)
					Variables.WriteToXml(writer, true);
				full.SaveAttachments(Attachments);
				if (Attachments.Count > 0)
					Attachments.WriteToXml(writer, true);
				using (ElementRW rw2 = new ElementRW(writer, "smtp"))
				{
					rw2.WriteString("server", full.SmtpServer);
					rw2.WriteInt32("port", full.SmtpPort);
					rw2.WriteString("user", full.SmtpUser);
					rw2.WriteString("password", full.SmtpPassword);
					rw2.WriteString("sender", full.SmtpSender);
				}
				full.NotesSettingsControl.SaveTo(NotesSettings);
				NotesSettings.WriteToXml(writer, true);

				DisabledOptions.WriteToXml(writer, true);
			}
		}
		#endregion

		public void Dispose()
		{
		}

		public DisabledOptions DisabledOptions { get; private set; }

		public void DisableClientFeatures()
		{
			full.DisableClientFeatures();
		}

		public void ReInitControls()
		{
			// Errors from reinitialising the control are ignored.
			try
			{
				if (full != null)
					full.ReinitControls();
			}
			catch { }
		}

		public bool NotifySave()
		{
			return full.NotifySave();
		}

		public void EnableSmtpOnly()
		{ full.EnableSmtpOnly(); }
	}

	#region NotesSettings

	/// <summary>
	/// Holds the Notes engine options, persisted under a "notes" element and passed to the engine
	/// by SendMapiOrOutlook.
	/// </summary>
	public class NotesSettings : XmlDataObject
	{
		public string ServerName { get; set; }
		public string DatabaseFile { get; set; }
		public string Password { get; set; }
		public string From { get; set; }
		public int SendingOption { get; set; }

		public NotesSettings()
		{
			ServerName = "";
			DatabaseFile = "";
			Password = "";
			From = "";
			SendingOption = 0;
		}

		public override void ReadFromXml(XmlElement el)
		{
			ElementRW rw = new ElementRW(el);
			ServerName = rw.GetString("server");
			DatabaseFile = rw.GetString("database");
			Password = rw.GetString("password");
			From = rw.GetString("from");
			SendingOption = rw.GetInt32("sendingoption", 0);
		}

		public override void WriteToXml(XmlWriter writer, bool writeElement)
		{
			using (ElementRW rw = new ElementRW(writer, (writeElement ? "notes" : "")))
			{
				rw.WriteString("server", ServerName);
				rw.WriteString("database", DatabaseFile);
				rw.WriteString("password", Password);
				rw.WriteString("from", From);
				rw.WriteInt32("sendingoption", SendingOption);
			}
		}

		/// <summary>
		/// Used by ReadFromXml when no notes element exists; it empties the server, database and
		/// password fields and resets SendingOption to 0.
		/// </summary>
		internal void Clear()
		{
			DatabaseFile = Password = ServerName = "";
			SendingOption = 0;
		}
	}
	#endregion
}
