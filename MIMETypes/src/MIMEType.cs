/*
 * Represents one media type parsed from a semicolon-separated line of the form
 * type/subtype;extensions;registered flag;link, and exposes its parts read-only. Two instances are
 * equal when their lowercased type/subtype text matches, which lets MIMETypes skip duplicates.
 */
using System;
using System.Collections.Generic;
using System.Linq;

namespace MIMETypes
{
    public class MIMEType
    {
        private ContentType contentType;                    
        private string contentSubtype = "";                 
        private string link = "";                           
        private string full = "";                           
        private List<string> extensionList = new List<string>();    
        private bool isRegistered;                          

        /// <summary>
        /// Needs at least four semicolon fields; the type half must name a ContentType value,
        /// matched ignoring case, and the third field must parse as a bool, otherwise parsing
        /// throws. Example: "text/plain;TXT, log;true;x" gives extensions txt and log.
        /// </summary>
        internal MIMEType(string line)
        {
            string[] parts = line.Split(';');
            string left = parts[0];
            int slash = left.IndexOf('/');
            contentType = (ContentType)Enum.Parse(typeof(ContentType), left.Substring(0, slash), true);
            contentSubtype = left.Substring(slash + 1);
            foreach (string e in parts[1].Split(new char[] {','}))
            {
                extensionList.Add(e.Trim().ToLower());
            }
            isRegistered = bool.Parse(parts[2]);
            link = parts[3];
            // Built from the enum name, so its spelling comes from ContentType rather than the
            // input; ToString, Equals and GetHashCode all use it.
            full = string.Format("{0}/{1}", contentType, contentSubtype).ToLower();
        }

        public ContentType ContentType
        {
            get
            {
                return contentType;
            }
        }

        public string ContentSubtype
        {
            get
            {
                return contentSubtype;
            }
        }

        public string AdditionalInfo
        {
            get
            {
                return link;
            }
        }

        public string[] Extensions
        {
            get
            {
                return extensionList.ToArray();
            }
        }

        public bool IsRegistered
        {
            get
            {
                return isRegistered;
            }
        }

        /// <summary>
        /// Matches exact lowercased extensions without a leading dot, so "TXT" matches but ".txt"
        /// does not.
        /// </summary>
        public bool IsExtensionSupported(string ext)
        {
            return extensionList.Contains(ext.ToLower());
        }

        public override string ToString()
        {
            return full;
        }

        public override bool Equals(object obj)
        {
            return 
                obj != null &&
                obj is MIMEType &&
                (obj as MIMEType).full == full;
        }

        public override int GetHashCode()
        {
            return full.GetHashCode();
        }
    }
}
