/*
 * Holds the choice of signing certificate, either one in a Windows certificate store or a PFX
 * file, and persists it to a registry key or to a certificate child of an XML element. Password
 * and Pin pass through Crypting.Encrypt on save and Crypting.Decrypt on load, so saved values only
 * read back with the same Crypting key. Enum properties are written by name and read back with
 * Enum.Parse. Only the XML load also opens the certificate to fill From and To. Neither save
 * writes From, To or Enabled.
 */
using System;
using System.Xml;
using Microsoft.Win32;
using System.Security.Cryptography.X509Certificates;
using System.IO;

namespace PDFSign
{
    public class CertificateSettings
    {
        public DateTime From { get; set; }
        public DateTime To { get; set; }
        public bool Enabled = true;
        public CertificateStore Store { get; set; } = CertificateStore.currentUser;
        public CertificateLocation Location { get; set; } = CertificateLocation.windowsStore;
        public string IssuerOrPath { get; set; } = "";
        public string Password { get; set; } = "";
        public string Pin { get; set; } = "";
        public string SN { get; set; } = "";

        /// <summary>
        /// Each alias shares its value with the lowercase name, so Enum.Parse accepts either
        /// spelling when reading saved text; parsing is case-sensitive.
        /// </summary>
        public enum CertificateStore
        {
            currentUser = 0,
            localMachine,
            root,
            CurrentUser = currentUser,
            LocalMachine = localMachine
        }

        /// <summary>
        /// File shares the value of pfxFile, so saved text with either name parses to the same
        /// location.
        /// </summary>
        public enum CertificateLocation
        {
            windowsStore = 0,
            pfxFile,
            File = pfxFile
        }

        /// <summary>
        /// Location names of older profiles
        /// </summary>
        public static class certificateLocation
        {
            /// <summary>
            /// This is a constant, not an enum member, so Enum.Parse still throws for the text
            /// Certificate.
            /// </summary>
            public const CertificateLocation Certificate = CertificateLocation.windowsStore;
        }

        /// <summary>
        /// Store names of older profiles
        /// </summary>
        public static class certificateStore
        {
            public const CertificateStore FromFile = CertificateStore.currentUser;
        }

        public CertificateSettings()
        {
        }

        /// <summary>
        /// Store-based settings; Password keeps its empty default.
        /// </summary>
        public CertificateSettings(CertificateStore store, string issuerOrPath, string pin, string sn, DateTime from, DateTime to)
        {
            Store = store;
            Location = CertificateLocation.windowsStore;
            IssuerOrPath = issuerOrPath;
            Pin = pin;
            SN = sn;
            From = from;
            To = to;
        }

        /// <summary>
        /// PFX-based settings; Store keeps its default currentUser, and From and To stay
        /// DateTime.MinValue until LoadFromXmlElement opens the file.
        /// </summary>
        public CertificateSettings(string path, string password)
        {
            Location = CertificateLocation.pfxFile;
            IssuerOrPath = path;
            Password = password;
        }

        public void SaveToRegistry(RegistryKey rk)
        {
            rk.SetValue("store", Store.ToString());
            rk.SetValue("location", Location.ToString());
            // Null is written as an empty string, and both loaders turn an empty value back into
            // null rather than the "" default.
            rk.SetValue("issuerorpath", string.IsNullOrEmpty(IssuerOrPath) ? "" : IssuerOrPath);
            rk.SetValue("password", Crypting.Encrypt(Password));
            rk.SetValue("pin", Crypting.Encrypt(Pin));
            rk.SetValue("sn", SN);
        }

        public void LoadFromRegistry(RegistryKey rk)
        {
            // A missing store or location value yields "", for which Enum.Parse throws
            // ArgumentException, so the key must hold values written by SaveToRegistry.
            Store = (CertificateStore)Enum.Parse(typeof(CertificateStore), rk.GetValue("store", "").ToString());
            Location = (CertificateLocation)Enum.Parse(typeof(CertificateLocation), rk.GetValue("location", "").ToString());
            IssuerOrPath = rk.GetValue("issuerorpath", "").ToString();
            if (IssuerOrPath.Length == 0) { IssuerOrPath = null; }
            // Crypting.Decrypt returns "" for an empty value and throws for text that is not
            // Base64 or does not decrypt with its key.
            Password = Crypting.Decrypt(rk.GetValue("password", "").ToString());
            Pin = Crypting.Decrypt(rk.GetValue("pin", "").ToString());
            SN = rk.GetValue("sn", "").ToString();
        }

        public void SaveToXmlElement(XmlElement parent)
        {
            // Reuses the first existing certificate child, so repeated saves update one element
            // instead of adding another.
            XmlElement el = parent["certificate"];
            if (el == null)
            {
                el = parent.OwnerDocument.CreateElement("certificate");
                parent.AppendChild(el);
            }
            el.AddAttribute("store", Store.ToString());
            el.AddAttribute("location", Location.ToString());
            el.AddAttribute("issuerorpath", string.IsNullOrEmpty(IssuerOrPath) ? "" : IssuerOrPath);
            el.AddAttribute("password", Crypting.Encrypt(Password));
            el.AddAttribute("pin", Crypting.Encrypt(Pin));
            el.AddAttribute("sn", SN.ToString());
        }

        public void LoadFromXmlElement(XmlElement parent)
        {
            XmlElement el = parent["certificate"];
            // Without a certificate child, every property keeps its current value.
            if (el != null)
            {
                Store = (CertificateStore)Enum.Parse(typeof(CertificateStore), el.GetAttributeValue("store", ""));
                Location = (CertificateLocation)Enum.Parse(typeof(CertificateLocation), el.GetAttributeValue("location", ""));
                IssuerOrPath = el.GetAttributeValue("issuerorpath", "");
                if (IssuerOrPath.Length == 0) { IssuerOrPath = null; }
                Password = Crypting.Decrypt(el.GetAttributeValue("password", ""));
                Pin = Crypting.Decrypt(el.GetAttributeValue("pin", ""));
                SN = el.GetAttributeValue("sn", "");

                // From and To are not stored, so they are refreshed from the certificate itself.
                // If it cannot be found or opened, for example because of a wrong PFX Password,
                // the empty catch leaves them unchanged.
                X509Certificate2 cert = null;
                try
                {
                    if (Location == CertificateLocation.pfxFile)
                    {
                        // File.Exists returns false for a null path, so a profile with no saved
                        // path skips loading.
                        if (File.Exists(IssuerOrPath))
                        {
                            cert = new X509Certificate2(File.ReadAllBytes(IssuerOrPath), Password);
                        }
                    }
                    else
                    {
                        cert = PDFSign.GetCert(Store, IssuerOrPath, SN);
                    }
                    if (cert != null)
                    {
                        From = cert.NotBefore;
                        To = cert.NotAfter;
                    }
                }
                catch { }
            }
        }
    }
}
