/*
 * Holds one named set of email delivery options and moves it between memory, XML and SMTP. SaveXml
 * and LoadXml embed the settings in an element the caller supplies, with flags written as yes or
 * no and the HTML body Base64-encoded. SaveTemplate and LoadTemplate use files under the shared
 * application data folder, named from Name, so Name must be set first. Those files are an .etx XML
 * file holding the text body, plus an .ebx file holding the raw HTML. SendSMPTMessage either sends
 * at once or, in bulk mode, collects one message per recipient set in a dictionary the caller
 * owns.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Windows.Forms;
using System.Xml;
using EmailEmbeddedImages;
using Vintasoft.Barcode;

namespace PDFmdx
{
    public class EmailSettings
    {
        #region Path to application data folder
        /// <summary>
        /// Static and shared by all instances. Template and HTML body paths are built by appending
        /// a backslash and a file name to it.
        /// </summary>
        static string baseFolder = Environment.GetFolderPath(Environment.SpecialFolder.CommonApplicationData) + "\\" + "PDFmdx";
        #endregion

        #region Fields

        /// <summary>
        /// Forms the file names used by the template methods. Clear does not reset it.
        /// </summary>
        string name;
        bool enableEmail = false;
        bool embedAll = false;
        /// <summary>
        /// Read by SendSMPTMessage to choose between sending at once and storing in the bulk
        /// dictionary. Clear leaves it unchanged, and LoadXml overwrites it only when the bulk
        /// attribute is present.
        /// </summary>
        bool bulk = false;
        bool customFrom = false;
        string from = "";
        /// <summary>
        /// These are null after Clear. The loaders replace to, cc and bcc with arrays that may be
        /// empty but are not null.
        /// </summary>
        string[] to = null;
        string[] cc = null;
        string[] bcc = null;
        string subject = "";
        /// <summary>
        /// htmlBody is stored Base64-encoded by SaveXml and as a separate .ebx file by
        /// SaveTemplate. textBody is written only by SaveTemplate and read back only by
        /// LoadTemplate.
        /// </summary>
        string htmlBody = "";
        string textBody = "";
        string[] attachments = null;
        bool pageMode = true;
        string field = "";
        bool key = false;
        string keyCol = "";
        string emailCol = "";
        string emailPath = "";
        bool emailExtraction = false;
        string pagesList = "1-$";
        /// <summary>
        /// Stays null unless an exclude-list element is loaded. Both savers write that element only
        /// when the list is non-null, so a null list and an empty array reload differently: null
        /// stays null, empty reloads as an empty array.
        /// </summary>
        string[] excludeList = null;
        /// <summary>
        /// Saved with ToString and read back with Int32.Parse, so a non-numeric ocr attribute makes
        /// either loader throw FormatException.
        /// </summary>
        int ocrSettings = 0;
        bool replaceAddresses = false;
        string replacementFile = "";
        bool negativeList = false;
        string negativeFile = "";

        #endregion

        #region Properties

        public string Name { get { return name; } set { name = value; } }
        public bool EnableEmail { get { return enableEmail; } set { enableEmail = value; } }
        public bool EmbedAll { get { return embedAll; } set { embedAll = value; } }
        public bool Bulk { get { return bulk; } set { bulk = value; } }
        public bool CustomFrom { get { return customFrom; } set { customFrom = value; } }
        public string From { get { return from; } set { from = value; } }
        public string[] To { get { return to; } set { to = value; } }
        public string[] Cc { get { return cc; } set { cc = value; } }
        public string[] Bcc { get { return bcc; } set { bcc = value; } }
        public string Subject { get { return subject; } set { subject = value; } }
        public string HtmlBody { get { return htmlBody; } set { htmlBody = value; } }
        public string TextBody { get { return textBody; } set { textBody = value; } }
        public static string BaseFolder { get { return baseFolder; } }
        public string[] Attachments { get { return attachments; } set { attachments = value; } }
        public bool PageMode { get { return pageMode; } set { pageMode = value; } }
        public string Field { get { return field; } set { field = value; } }
        public bool Key { get { return key; } set { key = value; } }
        public string KeyCol { get { return keyCol; } set { keyCol = value; } }
        public string EmailCol { get { return emailCol; } set { emailCol = value; } }
        public string EmailPath { get { return emailPath; } set { emailPath = value; } }
        public bool EmailExtraction { get { return emailExtraction; } set { emailExtraction = value; } }
        public string PagesList { get { return pagesList; } set { pagesList = value; } }
        public string[] ExcludeList { get { return excludeList; } set { excludeList = value; } }
        public int OcrSettings { get { return ocrSettings; } set { ocrSettings = value; } }
        public bool ReplaceAddresses { get { return replaceAddresses; } set { replaceAddresses = value; } }
        public string ReplacementFile { get { return replacementFile; } set { replacementFile = value; } }
        public bool NegativeList { get { return negativeList; } set { negativeList = value; } }
        public string NegativeFile { get { return negativeFile; } set { negativeFile = value; } }

        #endregion

        #region Saving

        /// <summary>
        /// Returns the whole .ebx file for the current name, or an empty string when that file does
        /// not exist. With an empty name the path ends in a file called just .ebx.
        /// </summary>
        string LoadHtmlBody()
        {
            string htmlBody = "";

            string filename = baseFolder + "\\" + name + ".ebx";
            if (File.Exists(filename)) htmlBody = File.ReadAllText(filename);

            return htmlBody;
        }

        /// <summary>
        /// Restores every field to its declared initial value except name and bulk, which keep
        /// their current values. LoadXml calls it first so absent attributes fall back to these
        /// values.
        /// </summary>
        public void Clear()
        {
            enableEmail = false;
            embedAll = false;
            customFrom = false;
            from = "";
            to = null;
            cc = null;
            bcc = null;
            subject = "";
            htmlBody = "";
            textBody = "";
            attachments = null;
            pageMode = true;
            field = "";
            key = false;
            keyCol = "";
            emailCol = "";
            emailPath = "";
            emailExtraction = false;
            pagesList = "1-$";
            excludeList = null;
            ocrSettings = 0;
            replaceAddresses = false;
            negativeList = false;
            replacementFile = "";
            negativeFile = "";
        }

        /// <summary>
        /// Overwrites the .ebx file with the HTML as plain text. The folder must already exist,
        /// since WriteAllText does not create directories; the same holds for doc.Save in
        /// SaveTemplate.
        /// </summary>
        void SaveHtmlBody()
        {
            string filename = baseFolder + "\\" + name + ".ebx";

            File.WriteAllText(filename, htmlBody);
        }

        /// <summary>
        /// Writes the .etx template for the current name. Booleans are written as true or false,
        /// except replace-addresses and negative-list, which use yes and no; LoadTemplate compares
        /// each with the same spelling. The body attribute carries textBody, while the HTML goes to
        /// the .ebx file.
        /// </summary>
        public void SaveTemplate()
        {
            XmlDocument doc = new XmlDocument();

            XmlElement el = doc.CreateElement("email-template");

            XmlAttribute att0 = doc.CreateAttribute("custom-from");
            att0.Value = (customFrom) ? "true" : "false";
            el.Attributes.Append(att0);

            XmlAttribute att1 = doc.CreateAttribute("from");
            att1.Value = from;
            el.Attributes.Append(att1);

            // The to, cc, bcc and attachments containers are always written, empty when the array
            // is null, so reloading yields arrays rather than null.
            XmlElement ell = doc.CreateElement("to");
            if (to != null)
            {
                foreach (string item in to)
                {
                    XmlElement elitem = doc.CreateElement("to-address");
                    XmlAttribute att2 = doc.CreateAttribute("address");
                    att2.Value = item;
                    elitem.Attributes.Append(att2);
                    ell.AppendChild(elitem);
                }
            }
            el.AppendChild(ell);

            XmlElement elc = doc.CreateElement("cc");
            if (cc != null)
            {
                foreach (string item in cc)
                {
                    XmlElement elitem = doc.CreateElement("cc-address");
                    XmlAttribute att2 = doc.CreateAttribute("address");
                    att2.Value = item;
                    elitem.Attributes.Append(att2);
                    elc.AppendChild(elitem);
                }
            }
            el.AppendChild(elc);

            XmlElement elb = doc.CreateElement("bcc");
            if (bcc != null)
            {
                foreach (string item in bcc)
                {
                    XmlElement elitem = doc.CreateElement("bcc-address");
                    XmlAttribute att2 = doc.CreateAttribute("address");
                    att2.Value = item;
                    elitem.Attributes.Append(att2);
                    elb.AppendChild(elitem);
                }
            }
            el.AppendChild(elb);

            XmlAttribute att3 = doc.CreateAttribute("subject");
            att3.Value = subject;
            el.Attributes.Append(att3);

            XmlAttribute att4 = doc.CreateAttribute("body");
            att4.Value = textBody;
            el.Attributes.Append(att4);

            XmlElement ela = doc.CreateElement("attachments");
            if (attachments != null)
            {
                foreach (string item in attachments)
                {
                    XmlElement elitem = doc.CreateElement("attachment");
                    XmlAttribute att2 = doc.CreateAttribute("path");
                    att2.Value = item;
                    elitem.Attributes.Append(att2);
                    ela.AppendChild(elitem);
                }
            }
            el.AppendChild(ela);

            XmlAttribute att5 = doc.CreateAttribute("extract-addresses");
            att5.Value = (emailExtraction) ? "true" : "false";
            el.Attributes.Append(att5);

            XmlAttribute att6 = doc.CreateAttribute("page-mode");
            att6.Value = (pageMode) ? "true" : "false";
            el.Attributes.Append(att6);

            XmlAttribute att7 = doc.CreateAttribute("key");
            att7.Value = (key) ? "true" : "false";
            el.Attributes.Append(att7);

            XmlAttribute att8 = doc.CreateAttribute("field");
            att8.Value = field;
            el.Attributes.Append(att8);

            XmlAttribute att9 = doc.CreateAttribute("key-column");
            att9.Value = keyCol;
            el.Attributes.Append(att9);

            XmlAttribute att10 = doc.CreateAttribute("email-column");
            att10.Value = emailCol;
            el.Attributes.Append(att10);

            XmlAttribute att11 = doc.CreateAttribute("email-path");
            att11.Value = emailPath;
            el.Attributes.Append(att11);

            XmlAttribute att12 = doc.CreateAttribute("ocr");
            att12.Value = ocrSettings.ToString();
            el.Attributes.Append(att12);

            XmlAttribute att13 = doc.CreateAttribute("pages-list");
            att13.Value = pagesList;
            el.Attributes.Append(att13);

            XmlAttribute att14 = doc.CreateAttribute("replace-addresses");
            att14.Value = replaceAddresses ? "yes" : "no";
            el.Attributes.Append(att14);

            XmlAttribute att15 = doc.CreateAttribute("negative-list");
            att15.Value = negativeList ? "yes" : "no";
            el.Attributes.Append(att15);

            XmlAttribute att16 = doc.CreateAttribute("replacement-file");
            att16.Value = replacementFile;
            el.Attributes.Append(att16);

            XmlAttribute att17 = doc.CreateAttribute("negative-file");
            att17.Value = negativeFile;
            el.Attributes.Append(att17);

            if (excludeList != null)
            {
                XmlElement ele = doc.CreateElement("exclude-list");

                foreach (string item in excludeList)
                {
                    XmlElement elitem = doc.CreateElement("exclude-element");
                    XmlAttribute att2 = doc.CreateAttribute("address");
                    att2.Value = item;
                    elitem.Attributes.Append(att2);
                    ele.AppendChild(elitem);
                }

                el.AppendChild(ele);
            }

            doc.AppendChild(el);

            string filename;
            // An empty name falls back to error.erx, and LoadTemplate applies the same rule.
            // GetTemplatePath and the .ebx paths use the name as it is.
            if (name.Length > 0) filename = name + ".etx"; else filename = "error.erx";

            doc.Save(baseFolder + "\\" + filename);

            // With an empty HTML body no .ebx is written, and any file from an earlier save is
            // removed so LoadTemplate does not read it back.
            if (htmlBody.Length > 0) SaveHtmlBody(); else File.Delete(GetHtmlPath());
        }

        #endregion

        #region Loading

        /// <summary>
        /// Builds the .etx path straight from name. For example, a name of Invoices gives
        /// BaseFolder followed by \Invoices.etx.
        /// </summary>
        public string GetTemplatePath()
        {
            return baseFolder + "\\" + name + ".etx";
        }

        /// <summary>
        /// The same path LoadHtmlBody and SaveHtmlBody compute. SaveTemplate uses it to delete a
        /// stale HTML body file; File.Delete does nothing when the file is absent.
        /// </summary>
        public string GetHtmlPath()
        {
            return baseFolder + "\\" + name + ".ebx";
        }

        /// <summary>
        /// Converts to UTF-8 bytes and then to Base64. For example, "Hi" becomes bytes 72 and 105,
        /// then "SGk=". SaveXml uses it so the body is stored as plain ASCII inside an attribute.
        /// </summary>
        public static string Base64Encode(string plainText)
        {
            var plainTextBytes = System.Text.Encoding.UTF8.GetBytes(plainText);
            return System.Convert.ToBase64String(plainTextBytes);
        }

        /// <summary>
        /// Returns the input unchanged when it is not valid Base64, because the exception from
        /// FromBase64String is swallowed; a null input also comes back as null. Plain text that
        /// happens to be valid Base64, such as "abcd", is decoded instead of being returned as it
        /// is.
        /// </summary>
        public static string Base64Decode(string base64EncodedData)
        {
            string plainText = base64EncodedData;

            try
            {
                var bytes = System.Convert.FromBase64String(base64EncodedData);
                plainText = System.Text.Encoding.UTF8.GetString(bytes);
            }
            catch
            {
            }

            return plainText;
        }

        /// <summary>
        /// Adds attributes and child elements to the caller's element and does not write name or
        /// textBody. Appending an attribute whose name already exists replaces it, but child
        /// elements are appended again. After a second call on the same element, LoadXml would read
        /// the first, older to, cc, bcc and attachments children.
        /// </summary>
        public void SaveXml(XmlElement xe)
        {
            XmlAttribute att0 = xe.OwnerDocument.CreateAttribute("send-email");
            att0.Value = (enableEmail) ? "yes" : "no";
            xe.Attributes.Append(att0);

            XmlAttribute att1 = xe.OwnerDocument.CreateAttribute("embed-all");
            att1.Value = (embedAll) ? "yes" : "no";
            xe.Attributes.Append(att1);

            XmlAttribute att2 = xe.OwnerDocument.CreateAttribute("bulk");
            att2.Value = (bulk) ? "yes" : "no";
            xe.Attributes.Append(att2);

            XmlAttribute att3 = xe.OwnerDocument.CreateAttribute("custom-from");
            att3.Value = (customFrom) ? "yes" : "no";
            xe.Attributes.Append(att3);

            XmlAttribute att4 = xe.OwnerDocument.CreateAttribute("from");
            att4.Value = from;
            xe.Attributes.Append(att4);

            XmlElement ell = xe.OwnerDocument.CreateElement("to");
            if (to != null)
            {
                foreach (string item in to)
                {
                    XmlElement elitem = xe.OwnerDocument.CreateElement("to-address");
                    XmlAttribute att5 = xe.OwnerDocument.CreateAttribute("address");
                    att5.Value = item;
                    elitem.Attributes.Append(att5);
                    ell.AppendChild(elitem);
                }
            }
            xe.AppendChild(ell);

            XmlElement elc = xe.OwnerDocument.CreateElement("cc");
            if (cc != null)
            {
                foreach (string item in cc)
                {
                    XmlElement elitem = xe.OwnerDocument.CreateElement("cc-address");
                    XmlAttribute att5 = xe.OwnerDocument.CreateAttribute("address");
                    att5.Value = item;
                    elitem.Attributes.Append(att5);
                    elc.AppendChild(elitem);
                }
            }
            xe.AppendChild(elc);

            XmlElement elb = xe.OwnerDocument.CreateElement("bcc");
            if (bcc != null)
            {
                foreach (string item in bcc)
                {
                    XmlElement elitem = xe.OwnerDocument.CreateElement("bcc-address");
                    XmlAttribute att5 = xe.OwnerDocument.CreateAttribute("address");
                    att5.Value = item;
                    elitem.Attributes.Append(att5);
                    elb.AppendChild(elitem);
                }
            }
            xe.AppendChild(elb);

            XmlAttribute att6 = xe.OwnerDocument.CreateAttribute("subject");
            att6.Value = subject;
            xe.Attributes.Append(att6);

            XmlAttribute att7 = xe.OwnerDocument.CreateAttribute("body");
            // Only the HTML body is stored here. Base64Decode in LoadXml reverses the encoding.
            att7.Value = Base64Encode(htmlBody);
            xe.Attributes.Append(att7);

            XmlElement ela = xe.OwnerDocument.CreateElement("attachments");
            if (attachments != null)
            {
                foreach (string item in attachments)
                {
                    XmlElement elitem = xe.OwnerDocument.CreateElement("attachment");
                    XmlAttribute att5 = xe.OwnerDocument.CreateAttribute("path");
                    att5.Value = item;
                    elitem.Attributes.Append(att5);
                    ela.AppendChild(elitem);
                }
            }
            xe.AppendChild(ela);

            XmlAttribute att8 = xe.OwnerDocument.CreateAttribute("extract-addresses");
            att8.Value = emailExtraction ? "yes" : "no";
            xe.Attributes.Append(att8);

            XmlAttribute att9 = xe.OwnerDocument.CreateAttribute("page-mode");
            att9.Value = pageMode ? "yes" : "no";
            xe.Attributes.Append(att9);

            XmlAttribute att10 = xe.OwnerDocument.CreateAttribute("key");
            att10.Value = key ? "yes" : "no";
            xe.Attributes.Append(att10);

            XmlAttribute att11 = xe.OwnerDocument.CreateAttribute("field");
            att11.Value = field;
            xe.Attributes.Append(att11);

            XmlAttribute att12 = xe.OwnerDocument.CreateAttribute("key-column");
            att12.Value = keyCol;
            xe.Attributes.Append(att12);

            XmlAttribute att13 = xe.OwnerDocument.CreateAttribute("email-column");
            att13.Value = emailCol;
            xe.Attributes.Append(att13);

            XmlAttribute att14 = xe.OwnerDocument.CreateAttribute("email-path");
            att14.Value = emailPath;
            xe.Attributes.Append(att14);

            XmlAttribute att15 = xe.OwnerDocument.CreateAttribute("ocr");
            att15.Value = ocrSettings.ToString();
            xe.Attributes.Append(att15);

            XmlAttribute att16 = xe.OwnerDocument.CreateAttribute("pages-list");
            att16.Value = pagesList;
            xe.Attributes.Append(att16);

            XmlAttribute att17 = xe.OwnerDocument.CreateAttribute("replace-addresses");
            att17.Value = replaceAddresses ? "yes" : "no";
            xe.Attributes.Append(att17);

            XmlAttribute att18 = xe.OwnerDocument.CreateAttribute("negative-list");
            att18.Value = negativeList ? "yes" : "no";
            xe.Attributes.Append(att18);

            XmlAttribute att19 = xe.OwnerDocument.CreateAttribute("replacement-file");
            att19.Value = replacementFile;
            xe.Attributes.Append(att19);

            XmlAttribute att20 = xe.OwnerDocument.CreateAttribute("negative-file");
            att20.Value = negativeFile;
            xe.Attributes.Append(att20);

            if (excludeList != null)
            {
                XmlElement ele = xe.OwnerDocument.CreateElement("exclude-list");

                foreach (string item in excludeList)
                {
                    XmlElement elitem = xe.OwnerDocument.CreateElement("exclude-element");
                    XmlAttribute att5 = xe.OwnerDocument.CreateAttribute("address");
                    att5.Value = item;
                    elitem.Attributes.Append(att5);
                    ele.AppendChild(elitem);
                }

                xe.AppendChild(ele);
            }
        }

        /// <summary>
        /// Calls Clear first, so anything missing from xe takes its default value. Only the exact
        /// value yes turns a flag on; true, Yes or any other text leaves it false.
        /// </summary>
        public void LoadXml(XmlElement xe)
        {
            Clear();

            XmlAttribute att0 = xe.Attributes["send-email"];
            if (att0 != null) enableEmail = (att0.Value == "yes");

            XmlAttribute att1 = xe.Attributes["embed-all"];
            if (att1 != null) embedAll = (att1.Value == "yes");

            XmlAttribute att2 = xe.Attributes["bulk"];
            if (att2 != null) bulk = (att2.Value == "yes");

            XmlAttribute att3 = xe.Attributes["custom-from"];
            if (att3 != null) customFrom = (att3.Value == "yes");

            XmlAttribute att4 = xe.Attributes["from"];
            if (att4 != null) from = att4.Value;

            List<string> list = new List<string>();

            // xe["to"] returns the first child element with that name. Each child's address
            // attribute is read whatever the child's own element name, and children without one
            // are skipped.
            XmlElement ell = xe["to"];
            if (ell != null)
            {
                foreach (XmlNode n in ell.ChildNodes)
                {
                    XmlAttribute att5 = n.Attributes["address"];
                    if (att5 != null) list.Add(att5.Value);
                }
            }
            to = list.ToArray();
            // Clearing the shared list keeps the to addresses out of cc and bcc. ToArray has
            // already copied them.
            list.Clear();

            XmlElement elc = xe["cc"];
            if (elc != null)
            {
                foreach (XmlNode n in elc.ChildNodes)
                {
                    XmlAttribute att6 = n.Attributes["address"];
                    if (att6 != null) list.Add(att6.Value);
                }
            }
            cc = list.ToArray();
            list.Clear();

            XmlElement elb = xe["bcc"];
            if (elb != null)
            {
                foreach (XmlNode n in elb.ChildNodes)
                {
                    XmlAttribute att7 = n.Attributes["address"];
                    if (att7 != null) list.Add(att7.Value);
                }
            }
            bcc = list.ToArray();

            XmlAttribute att8 = xe.Attributes["subject"];
            if (att8 != null) subject = att8.Value;

            XmlAttribute att9 = xe.Attributes["body"];
            // A body attribute written as plain text rather than Base64 still loads as that text,
            // through Base64Decode's fallback.
            if (att9 != null) htmlBody = Base64Decode(att9.Value);

            List<string> list1 = new List<string>();
            XmlElement ela = xe["attachments"];
            if (ela != null)
            {
                foreach (XmlNode n in ela.ChildNodes)
                {
                    XmlAttribute att10 = n.Attributes["path"];
                    if (att10 != null) list1.Add(att10.Value);
                }
            }
            attachments = list1.ToArray();

            XmlAttribute att11 = xe.Attributes["ocr"];
            if (att11 != null) ocrSettings = Int32.Parse(att11.Value);

            XmlAttribute att12 = xe.Attributes["extract-addresses"];
            if (att12 != null) emailExtraction = (att12.Value == "yes");

            XmlAttribute att13 = xe.Attributes["page-mode"];
            if (att13 != null) pageMode = (att13.Value == "yes");

            XmlAttribute att14 = xe.Attributes["key"];
            if (att14 != null) key = (att14.Value == "yes");

            XmlAttribute att15 = xe.Attributes["field"];
            if (att15 != null) field = att15.Value;

            XmlAttribute att16 = xe.Attributes["key-column"];
            if (att16 != null) keyCol = att16.Value;

            XmlAttribute att17 = xe.Attributes["email-column"];
            if (att17 != null) emailCol = att17.Value;

            XmlAttribute att18 = xe.Attributes["email-path"];
            if (att18 != null) emailPath = att18.Value;

            XmlAttribute att19 = xe.Attributes["pages-list"];
            if (att19 != null) pagesList = att19.Value;

            // Each child's address attribute is read without a presence check, so every child
            // needs one. When the element is absent, excludeList stays null from Clear.
            XmlElement ele = xe["exclude-list"];
            if (ele != null)
            {
                List<string> l = new List<string>();

                foreach (XmlNode n in ele.ChildNodes)
                {
                    l.Add(n.Attributes["address"].Value);
                }

                excludeList = l.ToArray();
            }

            XmlAttribute att20 = xe.Attributes["replace-addresses"];
            if (att20 != null) replaceAddresses = (att20.Value == "yes");

            XmlAttribute att21 = xe.Attributes["negative-list"];
            if (att21 != null) negativeList = (att21.Value == "yes");

            XmlAttribute att22 = xe.Attributes["replacement-file"];
            if (att22 != null) replacementFile = att22.Value;

            XmlAttribute att23 = xe.Attributes["negative-file"];
            if (att23 != null) negativeFile = att23.Value;
        }

        /// <summary>
        /// Reads the .etx file for the current name, or error.erx when name is empty, and does
        /// nothing if the file is absent. It does not call Clear, so a setting missing from the
        /// file keeps its current value. It never reads send-email, embed-all or bulk.
        /// </summary>
        public void LoadTemplate()
        {
            string filename;
            if (name.Length > 0) filename = name + ".etx"; else filename = "error.erx";

            string path = baseFolder + "\\" + filename;
            if (File.Exists(path))
            {
                XmlDocument doc = new XmlDocument();
                doc.Load(path);

                // Only custom-from, from and the three address lists depend on the root being
                // named email-template. The reads after this block run for any root element.
                if (doc.DocumentElement.Name == "email-template")
                {
                    XmlAttribute att0 = doc.DocumentElement.Attributes["custom-from"];
                    if (att0 != null) customFrom = (att0.Value == "true");

                    XmlAttribute att1 = doc.DocumentElement.Attributes["from"];
                    if (att1 != null) from = att1.Value;

                    List<string> list = new List<string>();

                    XmlElement ell = doc.DocumentElement["to"];
                    if (ell != null)
                    {
                        foreach (XmlNode n in ell.ChildNodes)
                        {
                            XmlAttribute att2 = n.Attributes["address"];
                            if (att2 != null) list.Add(att2.Value);
                        }
                    }
                    to = list.ToArray();
                    list.Clear();

                    XmlElement elc = doc.DocumentElement["cc"];
                    if (elc != null)
                    {
                        foreach (XmlNode n in elc.ChildNodes)
                        {
                            XmlAttribute att2 = n.Attributes["address"];
                            if (att2 != null) list.Add(att2.Value);
                        }
                    }
                    cc = list.ToArray();
                    list.Clear();

                    XmlElement elb = doc.DocumentElement["bcc"];
                    if (elb != null)
                    {
                        foreach (XmlNode n in elb.ChildNodes)
                        {
                            XmlAttribute att2 = n.Attributes["address"];
                            if (att2 != null) list.Add(att2.Value);
                        }
                    }
                    bcc = list.ToArray();
                }

                XmlAttribute att3 = doc.DocumentElement.Attributes["subject"];
                if (att3 != null) subject = att3.Value;

                XmlAttribute att4 = doc.DocumentElement.Attributes["body"];
                // The body attribute fills textBody. htmlBody comes from the .ebx file instead, or
                // becomes empty when that file is missing.
                if (att4 != null) textBody = att4.Value;

                htmlBody = LoadHtmlBody();

                List<string> list1 = new List<string>();
                XmlElement ela = doc.DocumentElement["attachments"];
                if (ela != null)
                {
                    foreach (XmlNode n in ela.ChildNodes)
                    {
                        XmlAttribute att2 = n.Attributes["path"];
                        if (att2 != null) list1.Add(att2.Value);
                    }
                }
                attachments = list1.ToArray();

                XmlAttribute att5 = doc.DocumentElement.Attributes["ocr"];
                if (att5 != null) ocrSettings = Int32.Parse(att5.Value);

                XmlAttribute att6 = doc.DocumentElement.Attributes["extract-addresses"];
                // These flags are compared with true, matching SaveTemplate. The replace-addresses
                // and negative-list reads below compare with yes, because that is how SaveTemplate
                // writes them.
                if (att6 != null) emailExtraction = (att6.Value == "true");

                XmlAttribute att7 = doc.DocumentElement.Attributes["page-mode"];
                if (att7 != null) pageMode = (att7.Value == "true");

                XmlAttribute att8 = doc.DocumentElement.Attributes["key"];
                if (att8 != null) key = (att8.Value == "true");

                XmlAttribute att9 = doc.DocumentElement.Attributes["field"];
                if (att9 != null) field = att9.Value;

                XmlAttribute att10 = doc.DocumentElement.Attributes["key-column"];
                if (att10 != null) keyCol = att10.Value;

                XmlAttribute att11 = doc.DocumentElement.Attributes["email-column"];
                if (att11 != null) emailCol = att11.Value;

                XmlAttribute att12 = doc.DocumentElement.Attributes["email-path"];
                if (att12 != null) emailPath = att12.Value;

                XmlAttribute att13 = doc.DocumentElement.Attributes["pages-list"];
                if (att13 != null) pagesList = att13.Value;

                XmlAttribute att14 = doc.DocumentElement.Attributes["replace-addresses"];
                if (att14 != null) replaceAddresses = (att14.Value == "yes");

                XmlAttribute att15 = doc.DocumentElement.Attributes["negative-list"];
                if (att15 != null) negativeList = (att15.Value == "yes");

                XmlAttribute att16 = doc.DocumentElement.Attributes["replacement-file"];
                if (att16 != null) replacementFile = att16.Value;

                XmlAttribute att17 = doc.DocumentElement.Attributes["negative-file"];
                if (att17 != null) negativeFile = att17.Value;

                XmlElement ele = doc.DocumentElement["exclude-list"];
                if (ele != null)
                {
                    List<string> l = new List<string>();

                    foreach (XmlNode n in ele.ChildNodes)
                    {
                        l.Add(n.Attributes["address"].Value);
                    }

                    excludeList = l.ToArray();
                }
            }
        }

        /// <summary>
        /// Takes addresses, content and attachments from its parameters; of the instance fields it
        /// reads only bulk. Without bulk, or with a null dictionary, it builds, sends and disposes
        /// the message and returns true, and SMTP exceptions propagate to the caller. In bulk mode
        /// it returns true when it merges into an existing message, and false when it stores a new,
        /// unsent and undisposed one.
        /// </summary>
        public bool SendSMPTMessage(string smtpServer, string smtpAddress,
            string smtpUser, string smtpPassword, int smtpPort, bool ssl, string[] to,
            string[] cc, string[] bcc, string subject, string htmlBody, string textBody,
            string[] attachments, bool embedAll,
            Dictionary<string, System.Net.Mail.MailMessage> bulkMessages)
        {
            bool sent = false;
            string key = "";

            if (bulk && bulkMessages != null)
            {
                List<string> l = new List<string>(to);
                l.Sort();

                foreach (string item in l)
                    key += item.ToLower() + ";";

                if (bulkMessages.ContainsKey(key))
                {
                    System.Net.Mail.MailMessage message = bulkMessages[key];

                    // Each attachment path is compared, ignoring case, with the file name of every
                    // existing attachment's stream, and only new, existing files are added. This
                    // cast assumes each stored attachment was built from a file path, as done
                    // below. The later call's subject, body, cc and bcc are not applied.
                    foreach (string attachment in attachments)
                    {
                        bool found = false;
                        for (int i = 0; i < message.Attachments.Count; i++)
                        {
                            System.Net.Mail.Attachment att = message.Attachments[i];
                            System.IO.FileStream stream = (System.IO.FileStream)att.ContentStream;
                            if (stream.Name.ToLower() == attachment.ToLower()) { found = true; break; }
                        }

                        if (!found && File.Exists(attachment)) message.Attachments.Add(new System.Net.Mail.Attachment(attachment));
                    }

                    return true;
                }
            }

            System.Net.Mail.SmtpClient smtp = new System.Net.Mail.SmtpClient(smtpServer, smtpPort);
            smtp.EnableSsl = ssl;
            if (smtp != null)
            {
                smtp.Credentials = new System.Net.NetworkCredential(smtpUser, smtpPassword);
                // The recipients are passed as one comma-separated string, so to must not be null.
                // cc and bcc are added one address at a time and may be null.
                System.Net.Mail.MailMessage message = new System.Net.Mail.MailMessage(smtpAddress, String.Join(",", to));
                if (cc != null)
                {
                    foreach (string c in cc) message.CC.Add(c);
                }

                if (bcc != null)
                {
                    foreach (string c in bcc) message.Bcc.Add(c);
                }

                message.Subject = subject;

                // htmlBody must not be null, since its Length is read. With an empty htmlBody the
                // message gets no body, and textBody is used only as an argument to EmbedImages.
                if (htmlBody.Length > 0)
                {
                    message.Body = htmlBody;
                    message.IsBodyHtml = true;
                }

                if (attachments != null)
                {
                    foreach (string item in attachments)
                    {
                        // Attachment paths that do not exist are skipped silently here, as in the
                        // merge path above.
                        if (File.Exists(item))
                            message.Attachments.Add(new System.Net.Mail.Attachment(item));
                    }
                }

                // In bulk mode the new message is stored under the key without sending, and sent
                // stays false. A later call with the same recipient set merges its attachments
                // into this message.
                if (bulk && bulkMessages != null) bulkMessages[key] = message;
                else
                {
                    if (htmlBody.Length > 0)
                    {
                        // The disposables returned by EmbedImages are kept until Send has
                        // finished, then disposed one by one, with any exception from Dispose
                        // ignored.
                        List<IDisposable> resources = EmbeddedImages.EmbedImages(message, embedAll, textBody);
                        smtp.Send(message);
                        foreach (IDisposable resource in resources)
                            try { resource.Dispose(); } catch { }
                    }
                    else
                        smtp.Send(message);

                    // Disposing the message after sending releases its attachment streams. Stored
                    // bulk messages are not disposed here.
                    message.Dispose();
                    sent = true;
                }
            }

            return sent;
        }

        #endregion

    }
}
