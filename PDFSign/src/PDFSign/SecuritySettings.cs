using System;
using System.IO;
using System.Xml;
using Microsoft.Win32;

namespace PDFSign
{
  /// <summary>
  /// Encryption and permission settings for the protected PDF. The passwords pass through Crypting
  /// before being stored.
  /// </summary>
  public class SecuritySettings
  {
    /// <summary>
    /// Constructor.
    /// </summary>
    public SecuritySettings()
    {
      // default passwords
      OpenPassword = "";
      MasterPassword = "";

      // default encryption level
      Level = EncLevel.AES_128;

      // default permissions
      Print = PrintPermissions.none;
      Change = ChangePermissions.none;

      Description = "";
      Email = "";
    }

    #region [.public properties.]

      public string Profile { get; set; } = "";
      public string Description { get; set; } = "";
      public string Email { get; set; } = "";

    /// <summary>
    /// Enable content copy option
    /// </summary>
    public bool AllowCopy { get; set; }

    /// <summary>
    /// Enable support for accessibility for disabled users option
    /// </summary>
    public bool AllowAccesibility { get; set; }

    /// <summary>
    /// Gets / sets the masterpassword.
    /// </summary>
    public string MasterPassword { get; set; }

    /// <summary>
    /// Gets / sets the open document password
    /// </summary>
    public string OpenPassword { get; set; }

    /// <summary>
    /// Gets / sets the encryption level (bitstrength / AES / RC4)
    /// </summary>
    public EncLevel Level { get; set; }

    /// <summary>
    /// Gets / sets the allowed print options
    /// </summary>
    public PrintPermissions Print { get; set; }

    /// <summary>
    /// Gets / sets the allowed changes
    /// </summary>
    public ChangePermissions Change { get; set; }

    /// <summary>
    /// Gets / sets whether the document is encrypted
    /// </summary>
    public bool Encrypt { get; set; }
    #endregion

    #region [.save/load.]
    /// <summary>
    /// "save" the settings to registry
    /// </summary>
    public void SaveToRegistry(RegistryKey rk)
    {
      rk.SetValue("profile", Profile);
      rk.SetValue("description", Description);
      rk.SetValue("email", Email);

      rk.SetValue("copy", AllowCopy ? "yes" : "no");
      rk.SetValue("accesibility", AllowAccesibility ? "yes" : "no");

      // Passwords are stored only in the form Crypting.Encrypt returns, and loading reverses this
      // with Decrypt.
      rk.SetValue("open-password", Crypting.Encrypt(OpenPassword));
      rk.SetValue("master-password", Crypting.Encrypt(MasterPassword));

      // the encryption & permisions settings
      rk.SetValue("level", ((int)Level).ToString());
      rk.SetValue("print", ((int)Print).ToString());
      rk.SetValue("change", ((int)Change).ToString());
    }

    /// <summary>
    /// read the settings from the registry
    /// </summary>
    public void LoadFromRegistry(RegistryKey rk)
    {
            Profile = rk.GetValue("profile", "").ToString();
            Description = rk.GetValue("description", "").ToString();
            Email = rk.GetValue("email", "").ToString();

            AllowCopy = rk.GetValue("copy", "no").ToString() == "yes";
      AllowAccesibility = rk.GetValue("accesibility", "no").ToString() == "yes";

      // The missing-value default "" goes through Decrypt, so what comes back depends on Crypting.
      OpenPassword = Crypting.Decrypt( rk.GetValue("open-password", "").ToString() );
      MasterPassword = Crypting.Decrypt( rk.GetValue("master-password", "").ToString() );

      // the encryption & permisions settings
      Level = (EncLevel)int.Parse(rk.GetValue("level", "2").ToString());
      Print = (PrintPermissions)int.Parse(rk.GetValue("print", "2").ToString());
      Change = (ChangePermissions)int.Parse(rk.GetValue("change", "4").ToString());
    }

    /// <summary>
    /// "save" the settings to XML element
    /// </summary>
    public void SaveToXmlElement(XmlElement parent)
    {
      XmlElement xe = parent["security"];
      if (xe == null)
      {
        xe = parent.OwnerDocument.CreateElement("security");
        parent.AppendChild(xe);
      }

      // Profile is not written to XML. LoadFromProfile sets it from the file name instead.
      PDFSign.AddAttribute(xe, "description", Description);
      PDFSign.AddAttribute(xe, "email", Email);

      PDFSign.AddAttribute(xe, "copy", AllowCopy ? "yes" : "no");
      PDFSign.AddAttribute(xe, "accesibility", AllowAccesibility ? "yes" : "no");

      PDFSign.AddAttribute(xe, "open-password", Crypting.Encrypt(OpenPassword));
      PDFSign.AddAttribute(xe, "master-password", Crypting.Encrypt(MasterPassword));

      // the encryption & permisions settings
      PDFSign.AddAttribute( xe, "level", ((int)Level).ToString() );
      PDFSign.AddAttribute( xe, "print", ((int)Print).ToString() );
      PDFSign.AddAttribute( xe, "change", ((int)Change).ToString() );
    }

    /// <summary>
    /// read the settings from XML file
    /// </summary>
    public void LoadFromXmlElement(XmlElement parent)
    {
      XmlElement xe = parent["security"];
      if (xe != null)
      {
                    Description = PDFSign.GetAttributeValue(xe, "description", "");
                    Email = PDFSign.GetAttributeValue(xe, "email", "");

                    AllowCopy = PDFSign.GetAttributeValue(xe, "copy", "no") == "yes";
        AllowAccesibility = PDFSign.GetAttributeValue(xe, "accesibility", "no") == "yes";

        OpenPassword = Crypting.Decrypt(PDFSign.GetAttributeValue(xe, "open-password", ""));
        MasterPassword = Crypting.Decrypt(PDFSign.GetAttributeValue(xe, "master-password", ""));

        // the encryption & permisions settings
        Level = (EncLevel)int.Parse(PDFSign.GetAttributeValue(xe, "level", "2"));
        Print = (PrintPermissions)int.Parse(PDFSign.GetAttributeValue(xe, "print", "2"));
        Change = (ChangePermissions)int.Parse(PDFSign.GetAttributeValue(xe, "change", "4"));
      }
    }
    #endregion

    #region [.profiles.]
    /// <summary>
    /// Save to profile by name
    /// </summary>
    /// <param name="profileName"></param>
    public void SaveToProfile(string profileName)
    {
      // The profiles folder is created if missing; any other failure, such as an invalid file
      // name, is passed on to the caller.
                Directory.CreateDirectory(PDFSign.ProfilesFolder);
                XmlDocument xd = new XmlDocument();
                XmlElement root = xd.CreateElement("security-profile");
                xd.AppendChild(root);
                SaveToXmlElement(root);                
                xd.Save(Path.Combine(PDFSign.ProfilesFolder, profileName + PDFSign.SecurityProfilesExtension));
    }

    /// <summary>
    /// Load from profile by name
    /// </summary>
    /// <param name="profileName"></param>
    public void LoadFromProfile(string profileName)
    {
            string folder = PDFSign.ProfilesFolder;
            // The profiles folder is created before the try block, so a failure there is not
            // caught.
            Directory.CreateDirectory(folder);
            try
            {
                // load the XML
                XmlDocument xd = new XmlDocument();
                try
                {
                    string fileName = Path.Combine(folder, profileName + PDFSign.SecurityProfilesExtension);
                    // If the file is missing, the current settings and Profile are left unchanged.
                    if (File.Exists(fileName))
                    {
                        xd.Load(fileName);
                        // load from the XmlElement
                        LoadFromXmlElement(xd.DocumentElement);

                        // set profile name
                        Profile = profileName;
                    }
                }
                catch { }
            }
            catch { }
        }
        #endregion

        #region [.enums.]
        /// <summary>
        /// Available types of PDF encryption
        /// </summary>
        public enum EncLevel
    {
      RC4_40 = 0,   // 40bit RC4 encryption algorithm
			RC4_128 = 1,  // 128bit RC4 encryption algorithm
			AES_128 = 2,  // 128bit AES encryption algorithm
      AES_256 = 3,  // 256bit AES encryption algorithm 
      AES128 = AES_128,
      AES256 = AES_256,
    }

    /// <summary>
    /// Available printing permissions
    /// </summary>
    public enum PrintPermissions
    {
      none = 0,		  // no print at all
      low = 1,		  // low resolution
      high = 2,		  // high resolution
      None = none,
      AllowPrinting = high
    }

    /// <summary>
    /// Available document changes permissions
    /// </summary>
    public enum ChangePermissions
    {
      none = 0,		  // no changes
      pages = 1,	  // allow page assembly
      forms = 2,	  // allow form editing
      comment = 3,	// allow annotations & form editing
      any = 4,			  // allow all changes
      None = none,
      AllowChangePages = pages
    }
    #endregion
  }
}
