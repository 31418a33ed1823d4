/*
 * Holds the database and logging settings and persists them as attributes of a single dbParams
 * root element in an XML file. SaveToXml writes every field, booleans as yes or no and the
 * password passed through PDFmdx.PDFmdxHelper.Crypt; LoadFromXml reads them back, passing the
 * password through Decrypt and falling back to a default for each missing attribute. Both show any
 * exception in a message box instead of throwing.
 */
using System;
using System.IO;
using System.Xml;
using System.Windows.Forms;

namespace PDFmdxHelper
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
        /// Reuses an existing attribute of that name, so saving never creates a duplicate.
        /// </summary>
        private void AddAttribute(XmlElement e, string att, string val)
        {
            XmlAttribute at = e.Attributes[att];
            if (at == null)
            {
                at = e.OwnerDocument.CreateAttribute(att);
                e.Attributes.Append(at);
            }
            at.Value = val;
        }

        /// <summary>
        /// Returns the attribute's value, or the supplied default val when the element lacks the
        /// attribute.
        /// </summary>
        private string GetAttribute(XmlElement e, string att, string val)
        {
            if (e.HasAttribute(att))
            {
                val = e.Attributes[att].Value;
            }
            return val;
        }

        internal void SaveToXml(string path)
        {
            try
            {
                XmlDocument doc = new XmlDocument();
                XmlElement xml = doc.CreateElement("dbParams");
                doc.AppendChild(xml);
                AddAttribute(xml, "useDb", (useDb) ? "yes" : "no");
                AddAttribute(xml, "errLog", (errLog) ? "yes" : "no");
                AddAttribute(xml, "errName", errName);
                AddAttribute(xml, "dbSource", dbSource);
                AddAttribute(xml, "dbName", dbName);
                AddAttribute(xml, "integrated", (integrated) ? "yes" : "no");
                AddAttribute(xml, "dbUser", dbUser);
                AddAttribute(xml, "dbPassword", PDFmdx.PDFmdxHelper.Crypt(dbPassword));
                AddAttribute(xml, "tbName", tbName);
                doc.Save(path);
            }
            catch (Exception ex) { MessageBox.Show(ex.Message); }
        }

        /// <summary>
        /// A missing file leaves every field at its current value.
        /// </summary>
        internal void LoadFromXml(string path)
        {
            try
            {
                if (File.Exists(path))
                {
                    XmlDocument doc = new XmlDocument();
                    // With no resolver, loading does not fetch external DTDs or entities the file
                    // refers to.
                    doc.XmlResolver = null;
                    doc.Load(path);
                    XmlElement xml = doc.DocumentElement;
                    // Only the exact text yes counts as true; anything else, including Yes, gives
                    // false.
                    useDb = (GetAttribute(xml, "useDb", "no") == "yes") ? true : false;
                    errLog = (GetAttribute(xml, "errLog", "no") == "yes") ? true : false;
                    errName = GetAttribute(xml, "errName", "PROC_LOG");
                    dbSource = GetAttribute(xml, "dbSource", "");
                    dbName = GetAttribute(xml, "dbName", "");
                    // Unlike the other flags, integrated defaults to yes, so a file without it
                    // keeps integrated security on.
                    integrated = (GetAttribute(xml, "integrated", "yes") == "yes") ? true : false;
                    dbUser = GetAttribute(xml, "dbUser", "");
                    // A missing attribute falls back to Crypt of an empty string, so Decrypt gets
                    // a value in the form Crypt produces.
                    dbPassword = PDFmdx.PDFmdxHelper.Decrypt(GetAttribute(xml, "dbPassword", PDFmdx.PDFmdxHelper.Crypt("")));
                    tbName = GetAttribute(xml, "tbName", "");
                }
            }
            catch (Exception ex) { MessageBox.Show(ex.Message); }
        }
    }
}
