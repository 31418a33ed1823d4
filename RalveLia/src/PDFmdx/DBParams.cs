/*
 * Keeps database and error-log settings as public fields and stores them as attributes of one
 * dbParams root element in an XML file. SaveToXml writes every field and passes the password
 * through PDFmdxHelper.Crypt. LoadFromXml reads the fields back, passes the password through
 * Decrypt, and uses each field's default for any missing attribute. Booleans are stored as the
 * text yes or no. Both methods show any exception in a message box instead of throwing it.
 */
using System;
using System.Windows.Forms;
using Vintasoft.Barcode;
using System.Xml;
using System.IO;

namespace PDFmdx
{
    public class DBParams
    {
        public bool useDb = false;
        public bool errLog = false;
        public string errName = "PROC_LOG";
        public string dbSource = "";
        public string dbName = "";
        public bool integrated = true;
        public string dbUser = "";
        public string dbPassword = "";
        public string tbName = "";

        /// <summary>
        /// Reuses the attribute if the element already has one by that name, otherwise creates and
        /// appends it, then sets its value.
        /// </summary>
        private void AddAttribute(XmlElement e, string att, string val)
        {
            XmlAttribute a = e.Attributes[att];
            if (a == null)
            {
                a = e.OwnerDocument.CreateAttribute(att);
                e.Attributes.Append(a);
            }
            a.Value = val;
        }

        /// <summary>
        /// Returns the attribute's value when it exists, else the fallback, so each caller passes
        /// its field's default.
        /// </summary>
        private string GetAttribute(XmlElement e, string att, string val)
        {
            if (e.HasAttribute(att))
            {
                val = e.Attributes[att].Value;
            }
            return val;
        }

        public void SaveToXml(string path)
        {
            try
            {
                XmlDocument xd = new XmlDocument();
                XmlElement e = xd.CreateElement("dbParams");
                xd.AppendChild(e);
                AddAttribute(e, "useDb", useDb ? "yes" : "no");
                AddAttribute(e, "errLog", errLog ? "yes" : "no");
                AddAttribute(e, "errName", errName);
                AddAttribute(e, "dbSource", dbSource);
                AddAttribute(e, "dbName", dbName);
                AddAttribute(e, "integrated", integrated ? "yes" : "no");
                AddAttribute(e, "dbUser", dbUser);
                AddAttribute(e, "dbPassword", PDFmdxHelper.Crypt(dbPassword));
                AddAttribute(e, "tbName", tbName);
                xd.Save(path);
            }
            catch (Exception e)
            {
                MessageBox.Show(e.Message);
            }
        }

        public void LoadFromXml(string path)
        {
            try
            {
                // A missing file is not an error: nothing is assigned and all fields stay as they
                // were.
                if (File.Exists(path))
                {
                    XmlDocument xd = new XmlDocument();
                    xd.XmlResolver = null;
                    xd.Load(path);
                    XmlElement e = xd.DocumentElement;
                    // Only the exact text yes gives true. Because integrated falls back to yes, a
                    // missing attribute leaves it true.
                    useDb = GetAttribute(e, "useDb", "no") == "yes";
                    errLog = GetAttribute(e, "errLog", "no") == "yes";
                    errName = GetAttribute(e, "errName", "PROC_LOG");
                    dbSource = GetAttribute(e, "dbSource", "");
                    dbName = GetAttribute(e, "dbName", "");
                    integrated = GetAttribute(e, "integrated", "yes") == "yes";
                    dbUser = GetAttribute(e, "dbUser", "");
                    // The fallback is the encrypted empty string, so a missing attribute still
                    // goes through Decrypt like a stored one.
                    dbPassword = PDFmdxHelper.Decrypt(GetAttribute(e, "dbPassword", PDFmdxHelper.Crypt("")));
                    tbName = GetAttribute(e, "tbName", "");
                }
            }
            catch (Exception e)
            {
                // Fields assigned before the failure keep their new values, and later ones keep
                // their old values.
                MessageBox.Show(e.Message);
            }
        }
    }
}
