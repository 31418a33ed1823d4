/*
 * Holds the options for requesting a timestamp from a timestamp server and persists them to a
 * registry key or a timestamp child element, in the same layout as CertificateSettings. Booleans
 * are written as yes or no, and any other stored text reads back as false. Password passes through
 * Crypting on save and load.
 */
using System.Xml;
using Microsoft.Win32;

namespace PDFSign
{
    public class TimeStampSettings
    {
        public string Url { get; set; }
        public bool Authentication { get; set; }
        public string User { get; set; }
        public string Password { get; set; }
        public string Policy { get; set; }
        public string Algorythm { get; set; }
        public bool Nonce { get; set; }

        /// <summary>
        /// The loaders overwrite these values, so a missing stored value does not always fall back
        /// to the default set here.
        /// </summary>
        public TimeStampSettings()
        {
            Url = "http://ca.signfiles.com/TSAServer.aspx";
            Authentication = false;
            User = "";
            Password = "";
            Policy = "";
            Algorythm = "SHA1";
            Nonce = false;
        }

        public void SaveToRegistry(RegistryKey rk)
        {
            rk.SetValue("url", Url);
            rk.SetValue("auth", Authentication ? "yes" : "no");
            rk.SetValue("policy", Policy);
            rk.SetValue("user", User);
            rk.SetValue("password", Crypting.Encrypt(Password));
            rk.SetValue("algorythm", Algorythm);
            rk.SetValue("nonce", Nonce ? "yes" : "no");
        }

        public void LoadFromRegistry(RegistryKey rk)
        {
            // Only Url falls back to its current value when missing. A missing algorythm becomes
            // "" rather than SHA1.
            Url = rk.GetValue("url", Url).ToString();
            Authentication = rk.GetValue("auth", "").ToString() == "yes";
            Policy = rk.GetValue("policy", "").ToString();
            User = rk.GetValue("user", "").ToString();
            Password = Crypting.Decrypt(rk.GetValue("password", "").ToString());
            Algorythm = rk.GetValue("algorythm", "").ToString();
            Nonce = rk.GetValue("nonce", "").ToString()=="yes";
        }

        public void SaveToXmlElement(XmlElement parent)
        {
            // Reuses an existing timestamp child, so repeated saves update one element.
            XmlElement el = parent["timestamp"];
            if (el == null)
            {
                el = parent.OwnerDocument.CreateElement("timestamp");
                parent.AppendChild(el);
            }
            el.AddAttribute("url", Url);
            el.AddAttribute("auth", Authentication ? "yes" : "no");
            el.AddAttribute("policy", Policy);
            el.AddAttribute("user", User);
            el.AddAttribute("password", Crypting.Encrypt(Password));
            el.AddAttribute("algorythm", Algorythm);
            el.AddAttribute("nonce", Nonce ? "yes" : "no");
        }

        public void LoadFromXmlElement(XmlElement parent)
        {
            XmlElement el = parent["timestamp"];
            // Without a timestamp child, all properties keep their values. With one, a missing url
            // attribute becomes "", unlike the registry load.
            if (el != null)
            {
                Url = el.GetAttributeValue("url", "");
                Authentication = el.GetAttributeValue("auth", "") == "yes";
                Policy = el.GetAttributeValue("policy", "");
                User = el.GetAttributeValue("user", "");
                Password = Crypting.Decrypt(el.GetAttributeValue("password", ""));
                Algorythm = el.GetAttributeValue("algorythm", "");
                Nonce = el.GetAttributeValue("nonce", "") == "yes";
            }
        }        
    }
}
