/*
 * Holds every setting for signing a PDF: certificate, time stamp, appearance, security and output
 * options. It loads and saves these settings as XML profile files in a shared folder, next to
 * separate security profiles, and can pack profiles into zip files or unpack them again. Each Sign
 * overload first calls LoadSettings, which turns the settings into a SignLib PdfSignature and may
 * show dialogs for a security profile or passwords. Sign then opens the document to check
 * passwords and look for anchor text, optionally cleans it up and lets the user place the
 * signature, and writes the signed bytes. A few static fields shared by every instance (the
 * debugging flag, the runtime permission and the parent form) change how each signature is
 * produced, so AllowRuntime and Unlock should be called before signing.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Xml;
using System.Security.Cryptography.X509Certificates;
using System.Reflection;
using System.Windows.Forms;
using Microsoft.Win32;
using SignLib;
using SignLib.Certificates;
using SignLib.Pdf;
using PDFSign.Properties;
using System.IO.Compression;
using System.Drawing;
using System.Security.AccessControl;
using System.Security.Principal;
using System.Text;
using iTextSharp.text;

using Vintasoft.Imaging;
using Vintasoft.Imaging.Pdf;
using Vintasoft.Imaging.Pdf.Processing;
using Vintasoft.Imaging.Pdf.Tree;
using Vintasoft.Imaging.Pdf.Security;
using Vintasoft.Imaging.Text;

using System.Security.Cryptography;

using Log2.Common;
using AppearanceSettings = PDFSign.AppearanceSettings;

namespace PDFSign
{
    /// <summary>
    /// One instance keeps a full set of signing options, usually filled by LoadProfile, and is
    /// reused across Sign calls. The settings objects it owns are changed during signing:
    /// LoadSettings can reset CertifyDocument and reload the security settings, and ProcessRuntime
    /// changes the appearance page level.
    /// </summary>
    public class PDFSign
    {
        /// <summary>
        /// Static, so it is shared by every instance in the process. It starts true and only Unlock
        /// can clear it; LoadSettings sets PdfSignature.Debugging to true whenever it is set.
        /// </summary>
        static bool debugging = true;

        public object UserData { get; set; } = null;

        /// <summary>
        /// Set only by AllowRuntime. ProcessRuntime shows the layout dialog only while this is
        /// true, whatever the profile's RuntimeEnabled says.
        /// </summary>
        static bool runtimeAllowed = false;

        /// <summary>
        /// Owner of the layout dialog that ProcessRuntime shows, and brought to the front after
        /// that dialog closes; it stays null until AllowRuntime is called.
        /// </summary>
        static Form Parent = null;

        /// <summary>
        /// Process-wide switch: once called, every instance may show the runtime positioning
        /// dialog, owned by the given form.
        /// </summary>
        public static void AllowRuntime(Form parent)
        {
            runtimeAllowed = true;
            Parent = parent;
        }

        public static void SetParent(Control parent)
        {
        }

        /// <summary>
        /// Raised from LoadSettings only after the password dialog is confirmed. It gets the
        /// passwords as typed, before any ResolvePasswordVariables handler rewrites them.
        /// </summary>
        public delegate void TemporaryPasswordsDelegate(string openPassword, string masterPassword);
        /// <summary>
        /// Emitted after the user enters the password and before signing
        /// </summary>
        public event TemporaryPasswordsDelegate TemporaryPasswords = null;

        /// <summary>
        /// Called once for the open password and once for the master password; the returned string
        /// replaces the one passed in, so a handler must return the input unchanged when it has
        /// nothing to substitute.
        /// </summary>
        public delegate string ResolvePasswordVariablesDelegate(string password, PDFSign sender);

        /// <summary>
        /// Read from the "runtime-enabled" profile attribute. ProcessRuntime shows the layout
        /// dialog when this is true and text search is off, or when the caller forces it.
        /// </summary>
        public bool RuntimeEnabled { get; set; } = false;

        /// <summary>
        /// Both Sign overloads pass the backing field by reference to LoadSettings and the password
        /// dialogs. Empty means each dialog is owned by the parent form or centred on screen. Once
        /// it is set, each dialog opens at this point and the point where the user left the dialog
        /// is written back, so later prompts appear in the same place.
        /// </summary>
        public System.Drawing.Point PopupLocation {
            get => popupLocation;
            set => popupLocation = value;
        }
        System.Drawing.Point popupLocation = System.Drawing.Point.Empty;

        /// <summary>
        /// Compared case-insensitively in Unlock with a value taken from the calling assembly's
        /// name; a match clears the static debugging flag.
        /// </summary>
        internal static string[] debugStrings = new string[] {
"4f71a9487a5242ef", "49837534fb655232", "0d2c7577ae2bc642", "d4005454c072ee96",
"46f1c031e4d88cae", "cbecde571cb0bb5d", "b4b462a4b3e189cb", "7e236b48150ca048",
"b09f3c1176274a52", "f25bb46f683f1737", "83a459d99fb64d95", "2acfa799e51d4d7d"};

        /// <summary>
        /// Starts the log, then decides the static debugging flag. Passing false keeps debugging
        /// on. Passing true clears it only when the calling assembly's identity matches an entry in
        /// debugStrings, and any exception while checking keeps it on. The result holds for every
        /// instance until Unlock is called again.
        /// </summary>
        public static void Unlock(bool unlock)
        {
            LogFileEx.Init("debug_log2");

            bool value = true;
            if (!unlock)
            {
                value = true;
            }
            else
            {
                try
                {
                    // GetCallingAssembly gives the assembly whose code called Unlock. Its display
                    // name ends with the PublicKeyToken part, so the text after the last '=' is
                    // that token, or "null" for an assembly without a strong name.
                    string t = Assembly.GetCallingAssembly().GetName().ToString();
                    string u = t.Substring(t.LastIndexOf('=') + 1).ToLower();
                    foreach (string v in debugStrings)
                    {
                        if (v.ToLower() == u)
                        {
                            value = false;
                            break;
                        }
                    }
                }
                catch
                {
                    value = true;
                }
            }
            debugging = value;
        }

        /// <summary>
        /// When true and encryption is on, LoadSettings asks the user which security profile to
        /// use, unless Service is set or the caller turned dialogs off.
        /// </summary>
        public bool AskSecurityProfile { get; set; } = false;
        /// <summary>
        /// When true and encryption is on, LoadSettings shows the open/master password dialog,
        /// unless the Service, Pdfa or no-dialog conditions stop it.
        /// </summary>
        public bool AskPassword { get; set; } = false;
        /// <summary>
        /// When the input needs a user password that no known password opens, Sign shows the
        /// AskMaster dialog instead of failing at once; the Stream overload also retries once with
        /// the typed password.
        /// </summary>
        public bool AskMasterPassword { get; set; } = false;
        /// <summary>
        /// Fallback open password that the file-based Sign tries after the caller's password fails.
        /// Profiles store it encrypted through Crypting in the "try-password" attribute.
        /// </summary>
        public string Password { get; set; } = "";
        public string Application { get; set; } = "";
        public string Producer { get; set; } = "";
        /// <summary>
        /// A true value turns off every interactive prompt in LoadSettings (security profile and
        /// passwords), so the method can run without a user.
        /// </summary>
        public bool Service { get; set; } = false;

        /// <summary>
        /// Individual settings for signature time stamp
        /// </summary>
        public TimeStampSettings TimeStampSettings {
            get { return timeStamp; }
            set { timeStamp = value; }
        }
        /// <summary>
        /// Each settings object reads and writes its own attributes on the same profile root
        /// element, in LoadProfile and SaveProfile.
        /// </summary>
        private TimeStampSettings timeStamp = new TimeStampSettings();

        /// <summary>
        /// Individual settings for signature appearance
        /// </summary>
        public AppearanceSettings AppearanceSettings {
            get { return appearance; }
            set { appearance = value; }
        }
        private AppearanceSettings appearance = new AppearanceSettings();

        /// <summary>
        /// Individual settings for signature security
        /// </summary>
        public SecuritySettings SecuritySettings {
            get { return security; }
            set { security = value; }
        }
        private SecuritySettings security = new SecuritySettings();

        /// <summary>
        /// Individual settings for the certificate
        /// </summary>
        public CertificateSettings CertificateSettings {
            get { return certificate; }
            set { certificate = value; }
        }
        private CertificateSettings certificate = new CertificateSettings();

        /// <summary>
        /// Set by the static constructor to the PDFSign folder under CommonApplicationData. Callers
        /// may change it; the profile methods either trim a trailing backslash or add one, so both
        /// forms work.
        /// </summary>
        public static string ProfilesFolder { get; set; }

        /// <summary>
        /// These defaults apply until LoadProfile runs. LoadProfile's own fallbacks differ for
        /// Reason: a profile without a "reason" attribute sets it to an empty string, not the
        /// resource text.
        /// </summary>
        public PDFSign()
        {
            Reason = global::PDFSign.Properties.Resources.reason;
            Location = "";
            HashAlgorithm = Hash.SHA512;
            CertifyDocument = CertifyRights.none;
            SignatureVisible = false;
            EncryptOnly = false;
            ApplyTimeStamp = false;
            EncryptDocument = false;
            Pdfa = true;
            SignedAction = Action.suffix;
            Suffix = "-signed";
            OutputFolder = "";
            Preprocess = false;
        }

        /// <summary>
        /// Runs once per AppDomain, before the first use of the type. It fixes the profile folder
        /// and the four file extensions, and hooks assembly resolution so iTextSharp can load from
        /// an embedded resource when no copy is found on disk.
        /// </summary>
        static PDFSign()
        {
            ProfilesFolder = Environment.GetFolderPath(Environment.SpecialFolder.CommonApplicationData) + "\\PDFSign";
            ProfilesExtension = ".psn";
            ZipProfilesExtension = ".psnx";
            SecurityProfilesExtension = ".pss";
            ZipSecurityProfilesExtension = ".pssx";

            AppDomain.CurrentDomain.AssemblyResolve += CurrentDomain_AssemblyResolve;
        }

        /// <summary>
        /// Returns null when the resource name is missing. Otherwise it reads the whole stream into
        /// an array of exactly Length bytes.
        /// </summary>
        static byte[] ExtractResource(string filename)
        {
            Assembly a = Assembly.GetExecutingAssembly();
            using (Stream resFilestream = a.GetManifestResourceStream(filename))
            {
                if (resFilestream == null) return null;
                byte[] ba = new byte[resFilestream.Length];
                resFilestream.Read(ba, 0, ba.Length);
                return ba;
            }
        }

        /// <summary>
        /// Handles only requests whose name starts with "iTextSharp"; it loads the embedded DLL
        /// bytes. It returns null for every other name, or when the resource is missing or empty,
        /// so normal resolution failure goes on.
        /// </summary>
        static Assembly CurrentDomain_AssemblyResolve(object sender, ResolveEventArgs args)
        {
            if (args.Name.StartsWith("iTextSharp"))
            {
                byte[] ba = ExtractResource("PDFSign.iTextSharp-4.1.6.dll");
                if (ba != null && ba.Length > 0)
                {
                    return Assembly.Load(ba);
                }
            }

            return null;
        }

        /// <summary>
        /// Profile extensions
        /// </summary>
        public static string ProfilesExtension { get; }

        /// <summary>
        /// Profile extensions for compressed files
        /// </summary>
        public static string ZipProfilesExtension { get; }

        /// <summary>
        /// Security profile extensions
        /// </summary>
        public static string SecurityProfilesExtension { get; }

        /// <summary>
        /// Security profile extensions for compressed files
        /// </summary>
        public static string ZipSecurityProfilesExtension { get; }

        /// <summary>
        /// Which hash algorithm will be used to calculate digest from pdf to be signed
        /// </summary>
        public enum Hash { SHA1, SHA256, SHA384, SHA512, Sha512 = SHA512 };

        /// <summary>
        /// Set the document certification: what could be changed after signature application
        /// </summary>
        public enum CertifyRights { none, noChanges, annotationsAndFormFill, formFill, None = none, NoChanges = noChanges };

        /// <summary>
        /// Certification names of older profiles
        /// </summary>
        public static class Certify
        {
            /// <summary>
            /// Older profiles used this name for an uncertified signature; it is the same value as
            /// CertifyRights.none.
            /// </summary>
            public const CertifyRights NotCertified = CertifyRights.none;
        }

        /// <summary>
        /// What action should be performed form the signed file
        /// </summary>
        public enum Action { overwrite, suffix, outputFolder, None, Open, CertifyForbidChange };

        /// <summary>
        /// Get profile names
        /// </summary>
        /// <returns></returns>
        public static string[] GetProfiles()
        {
            // Lists the .psn files in the profile folder by name without extension. The extension
            // is lowercased before comparing, so "A.PSN" is listed as "A". The folder is created
            // if missing. When nothing is found a default profile is written, and "default" is
            // added whatever CreateDefaultProfile returns.
            List<string> list = new List<string>();

            string folder = PDFSign.ProfilesFolder;
            folder = folder.TrimEnd(new[] { '\\' });

            Directory.CreateDirectory(folder);

            foreach (string file in Directory.GetFiles(folder))
            {
                string extension = Path.GetExtension(file).ToLower();
                if (extension == ProfilesExtension)
                    list.Add(Path.GetFileNameWithoutExtension(file));
            }

            if (list.Count == 0)
            {
                CreateDefaultProfile(folder);
                list.Add("default");
            }

            // ProfilesComparer decides the order of the returned names.
            list.Sort(new ProfilesComparer());

            return list.ToArray();
        }

        /// <summary>
        /// Create default profile
        /// </summary>
        public static string CreateDefaultProfile(string folder)
        {
            // Returns "" on success or the exception message on failure; it never throws.
            string error = "";

            try
            {
                // The test certificate always goes under
                // CommonApplicationData\PDFSign\Certificates, whatever folder is passed in; only
                // default.psn is written to that folder.
                string path = Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.CommonApplicationData), "PDFSign", "Certificates", "Test - Certificate for PDFSign.pfx");
                Directory.CreateDirectory(Path.GetDirectoryName(path));

                if (!File.Exists(path))
                {
                    // Written only when missing, so a certificate already at that path is kept.
                    File.WriteAllBytes(path, global::PDFSign.Properties.Resources.Test___Certificate_for_PDFSign);
                }

                // The embedded profile holds a fixed certificate path. It is replaced with the
                // path actually used, so the profile points to the right file on machines with a
                // different CommonApplicationData location.
                File.WriteAllText(Path.Combine(folder, "default.psn"), Encoding.UTF8.GetString(global::PDFSign.Properties.Resources._default).Replace(@"C:\ProgramData\PDFSign\Certificates\Test - Certificate for PDFSign.pfx", path));
            }
            catch (Exception ex)
            {
                error = ex.Message;
            }

            return error;
        }

        /// <summary>
        /// Get security profile names
        /// </summary>
        /// <returns></returns>
        public static string[] GetSecurityProfiles()
        {
            // Same scan as GetProfiles but for .pss files, and no default is created, so the
            // result can be empty.
            List<string> list = new List<string>();

            string folder = PDFSign.ProfilesFolder;
            folder = folder.TrimEnd(new[] { '\\' });

            Directory.CreateDirectory(folder);

            foreach (string file in Directory.GetFiles(folder))
            {
                string extension = Path.GetExtension(file).ToLower();
                if (extension == SecurityProfilesExtension)
                    list.Add(Path.GetFileNameWithoutExtension(file));
            }

            list.Sort(new ProfilesComparer());

            return list.ToArray();
        }

        /// <summary>
        /// Get the profile names for the compressed profiles file
        /// </summary>
        /// <param name="filePath">The path to the compressed profiles file</param>
        /// <returns></returns>
        public static string[] GetProfileNamesFromZip(string filePath)
        {
            // Lists profile names from the zip's central directory without extracting anything.
            // The extension comparison here is case-sensitive, so only entries ending exactly in
            // ".psn" are returned.
            List<string> list = new List<string>();

            using (ZipStorer zip = ZipStorer.Open(filePath, FileAccess.Read))
            {
                List<ZipStorer.ZipFileEntry> dir = zip.ReadCentralDir();

                foreach (ZipStorer.ZipFileEntry file in dir)
                {
                    string extension = Path.GetExtension(file.FilenameInZip);
                    if (extension == ProfilesExtension)
                        list.Add(Path.GetFileNameWithoutExtension(file.FilenameInZip));
                }
            }

            return list.ToArray();
        }

        /// <summary>
        /// Get the profile names for the compressed profiles file
        /// </summary>
        /// <param name="filePath">The path to the compressed profiles file</param>
        /// <returns></returns>
        public static string[] GetSecurityProfileNamesFromZip(string filePath)
        {
            // Same as GetProfileNamesFromZip but for entries ending exactly in ".pss".
            List<string> list = new List<string>();

            using (ZipStorer zip = ZipStorer.Open(filePath, FileAccess.Read))
            {
                List<ZipStorer.ZipFileEntry> dir = zip.ReadCentralDir();

                foreach (ZipStorer.ZipFileEntry file in dir)
                {
                    string extension = Path.GetExtension(file.FilenameInZip);
                    if (extension == SecurityProfilesExtension)
                        list.Add(Path.GetFileNameWithoutExtension(file.FilenameInZip));
                }
            }

            return list.ToArray();
        }

        /// <summary>
        /// Import profiles from compressed file
        /// </summary>
        /// <param name="filePath">The path to the compressed profiles file</param>
        /// <param name="profiles">List of profiles to import</param>
        public static void ImportProfiles(string filePath, string[] profiles)
        {
            // Creates the profile folder with Fonts, Images and Certificates subfolders. Profile
            // entries are imported only when their name is in profiles. Files that belong to a
            // profile are sorted by the entry comment that ExportProfiles wrote ("font", "image",
            // "certificate"), and every such entry is extracted whichever profiles were chosen.
            string folder = PDFSign.ProfilesFolder;
            folder = folder.TrimEnd(new[] { '\\' });

            Directory.CreateDirectory(folder);

            string fontsFolder = folder + "\\Fonts";
            Directory.CreateDirectory(fontsFolder);

            string imagesFolder = folder + "\\Images";
            Directory.CreateDirectory(imagesFolder);

            string certFolder = folder + "\\Certificates";
            Directory.CreateDirectory(certFolder);

            using (ZipStorer zip = ZipStorer.Open(filePath, FileAccess.Read))
            {
                List<ZipStorer.ZipFileEntry> dir = zip.ReadCentralDir();

                foreach (ZipStorer.ZipFileEntry file in dir)
                {
                    string extension = Path.GetExtension(file.FilenameInZip);

                    if (extension == ProfilesExtension) // if this is a profile file
                    {
                        string name = Path.GetFileNameWithoutExtension(file.FilenameInZip);

                        bool imported = false;

                        // Exact, case-sensitive match of the entry name against the requested
                        // names.
                        foreach (string s in profiles)
                        {
                            if (s == name)
                            {
                                imported = true;
                                break;
                            }
                        }

                        if (!imported)
                            continue;

                        // Rejects entry names that would resolve outside the profile folder, for
                        // example "..\x.psn".
                        if (!IsInsideFolder(folder, folder + "\\" + file.FilenameInZip))
                            continue;

                        using (MemoryStream ms = new MemoryStream())
                        {
                            zip.ExtractFile(file, ms);
                            XmlDocument doc = new XmlDocument();
                            doc.LoadXml(System.Text.Encoding.UTF8.GetString(ms.ToArray()));

                            // ExportProfiles stores referenced files flat under their file names,
                            // so each path in the profile is rewritten to the matching import
                            // subfolder. For example image-path "D:\logos\seal.png" becomes
                            // "<folder>\Images\seal.png".
                            XmlElement el = doc.DocumentElement["appearance"];
                            if (el != null)
                            {
                                if (el.HasAttribute("image-path"))
                                {
                                    string imagePath = el.Attributes["image-path"].Value;
                                    imagePath = imagesFolder + "\\" + Path.GetFileName(imagePath);
                                    el.Attributes["image-path"].Value = imagePath;
                                }
                                if (el.HasAttribute("custom-font") && el.HasAttribute("font-name"))
                                {
                                    // The font path is rewritten only for custom fonts; otherwise
                                    // font-name holds a font name, not a file.
                                    if (el.Attributes["custom-font"].Value == "yes")
                                    {
                                        string fontPath = el.Attributes["font-name"].Value;
                                        fontPath = fontsFolder + "\\" + Path.GetFileName(fontPath);
                                        el.Attributes["font-name"].Value = fontPath;
                                    }
                                }
                            }

                            el = doc.DocumentElement["certificate"];
                            if (el != null)
                            {
                                // Only profiles that take the certificate from a PFX file have a
                                // file path to rewrite; store-based profiles keep the issuer name.
                                if (el.HasAttribute("location") && el.Attributes["location"].Value == "pfxFile")
                                {
                                    if (el.HasAttribute("issuerorpath"))
                                    {
                                        string certPath = el.Attributes["issuerorpath"].Value;
                                        certPath = certFolder + "\\" + Path.GetFileName(certPath);
                                        el.Attributes["issuerorpath"].Value = certPath;
                                    }
                                }
                            }

                            // The profile is saved from the edited XML, not extracted byte for
                            // byte. After saving, its access list is opened to all users.
                            doc.Save(folder + "\\" + file.FilenameInZip);
                            AllowFileEveryone(folder + "\\" + file.FilenameInZip);
                        }
                    }
                    else
                    {
                        // Each extracted file gets the same path check and access change as the
                        // profiles. An entry with another comment, for example an empty comment on
                        // a non-profile file, is skipped.
                        if (file.Comment == "font" && IsInsideFolder(fontsFolder, fontsFolder + "\\" + file.FilenameInZip))
                        {
                            zip.ExtractFile(file, fontsFolder + "\\" + file.FilenameInZip);
                            AllowFileEveryone(fontsFolder + "\\" + file.FilenameInZip);
                        }

                        if (file.Comment == "image" && IsInsideFolder(imagesFolder, imagesFolder + "\\" + file.FilenameInZip))
                        {
                            zip.ExtractFile(file, imagesFolder + "\\" + file.FilenameInZip);
                            AllowFileEveryone(imagesFolder + "\\" + file.FilenameInZip);
                        }

                        if (file.Comment == "certificate" && IsInsideFolder(certFolder, certFolder + "\\" + file.FilenameInZip))
                        {
                            zip.ExtractFile(file, certFolder + "\\" + file.FilenameInZip);
                            AllowFileEveryone(certFolder + "\\" + file.FilenameInZip);
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Import security profiles from compressed file
        /// </summary>
        /// <param name="filePath">The path to the compressed profiles file</param>
        /// <param name="profiles">List of profiles to import</param>
        public static void ImportSecurityProfiles(string filePath, string[] profiles)
        {
            // Unlike ImportProfiles, this neither trims the folder path nor creates the folder,
            // and the extracted files keep their access lists. Only selected .pss entries that
            // resolve inside the folder are written.
            string folder = PDFSign.ProfilesFolder;

            using (ZipStorer zip = ZipStorer.Open(filePath, FileAccess.Read))
            {
                List<ZipStorer.ZipFileEntry> dir = zip.ReadCentralDir();

                foreach (ZipStorer.ZipFileEntry file in dir)
                {
                    string extension = Path.GetExtension(file.FilenameInZip);
                    if (extension == SecurityProfilesExtension) // if this is a profile file
                    {
                        string name = Path.GetFileNameWithoutExtension(file.FilenameInZip);

                        bool imported = false;

                        foreach (string s in profiles)
                        {
                            if (s == name)
                            {
                                imported = true;
                                break;
                            }
                        }

                        if (!imported)
                            continue;

                        {
                            string path = folder + "\\" + file.FilenameInZip;
                            if (!IsInsideFolder(folder, path))
                                continue;
                            zip.ExtractFile(file, path);
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Checks whether the path resolves to a location inside the folder
        /// </summary>
        private static bool IsInsideFolder(string folder, string path)
        {
            // The separator is added before resolving, so the root "C:\P\PDFSign\" does not match
            // a sibling such as "C:\P\PDFSign2\x". GetFullPath collapses ".." parts before the
            // prefix check, and the check ignores case.
            string root = Path.GetFullPath(folder + "\\");
            return Path.GetFullPath(path).StartsWith(root, StringComparison.OrdinalIgnoreCase);
        }

        /// <summary>
        /// Export profiles to compressed file
        /// </summary>
        /// <param name="profiles">List of profiles to export</param>
        /// <param name="filePath">The path to the compressed profiles file</param>
        public static void ExportProfiles(string[] profiles, string filePath)
        {
            // Writes each named profile with an empty comment, then adds the image, custom font
            // and PFX certificate files the profile points to, each tagged with its kind in the
            // comment for ImportProfiles. The profile file must exist, because XmlDocument.Load
            // throws otherwise.
            string folder = PDFSign.ProfilesFolder;
            folder = folder.TrimEnd(new[] { '\\' });

            Directory.CreateDirectory(folder);

            using (ZipStorer zip = ZipStorer.Create(filePath, "PDFSign profiles"))
            {
                // Referenced files are stored under their file name only. The set keeps one copy
                // per name across all exported profiles, so two different files named "seal.png"
                // end up as the first one only.
                HashSet<string> files = new HashSet<string>();

                foreach (string profile in profiles)
                {
                    zip.AddFile(ZipStorer.Compression.Deflate, folder + "\\" + profile + ProfilesExtension,
                        profile + ProfilesExtension, "");

                    XmlDocument doc = new XmlDocument();
                    doc.Load(folder + "\\" + profile + ProfilesExtension);

                    XmlElement el = doc.DocumentElement["appearance"];
                    if (el != null)
                    {
                        if (el.HasAttribute("image-path"))
                        {
                            string imagePath = el.Attributes["image-path"].Value;
                            // Referenced files that are missing or empty paths are skipped
                            // silently; the profile is still exported with the old path.
                            if (imagePath.Length > 0 && File.Exists(imagePath))
                            {
                                string name = Path.GetFileName(imagePath);
                                if (!files.Contains(name))
                                {
                                    zip.AddFile(ZipStorer.Compression.Deflate, imagePath, name, "image");
                                    files.Add(name);
                                }
                            }
                        }
                        if (el.HasAttribute("custom-font") && el.HasAttribute("font-name"))
                        {
                            if (el.Attributes["custom-font"].Value == "yes")
                            {
                                string fontPath = el.Attributes["font-name"].Value;
                                if (fontPath.Length > 0 && File.Exists(fontPath))
                                {
                                    string name = Path.GetFileName(fontPath);
                                    if (!files.Contains(name))
                                    {
                                        zip.AddFile(ZipStorer.Compression.Deflate, fontPath, name, "font");
                                        files.Add(name);
                                    }
                                }
                            }
                        }
                    }

                    el = doc.DocumentElement["certificate"];
                    if (el != null)
                    {
                        if (el.HasAttribute("location") && el.Attributes["location"].Value == "pfxFile")
                        {
                            if (el.HasAttribute("issuerorpath"))
                            {
                                string certFile = el.Attributes["issuerorpath"].Value;
                                if (certFile.Length > 0 && File.Exists(certFile))
                                {
                                    string name = Path.GetFileName(certFile);
                                    if (!files.Contains(name))
                                    {
                                        zip.AddFile(ZipStorer.Compression.Deflate, certFile, name, "certificate");
                                        files.Add(name);
                                    }
                                }
                            }
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Export profiles to compressed file
        /// </summary>
        /// <param name="securityProfiles">List of security profiles to export</param>
        /// <param name="filePath">The path to the compressed profiles file</param>
        public static void ExportSecurityProfiles(string[] securityProfiles, string filePath)
        {
            // Packs only the .pss files themselves; security profiles reference no extra files.
            string folder = PDFSign.ProfilesFolder;
            folder = folder.TrimEnd(new[] { '\\' });

            Directory.CreateDirectory(folder);

            using (ZipStorer zip = ZipStorer.Create(filePath, "PDFSign profiles"))
            {
                HashSet<string> files = new HashSet<string>();

                foreach (string profile in securityProfiles)
                {
                    zip.AddFile(ZipStorer.Compression.Deflate, folder + "\\" + profile + SecurityProfilesExtension,
                        profile + SecurityProfilesExtension, "");
                }
            }
        }

        /// <summary>
        /// Load a profile
        /// </summary>
        /// <param name="nameOrPath">The name or full path to a profile</param>
        public void LoadProfile(string nameOrPath)
        {
            // A value without a backslash is a profile name, so "Office" becomes
            // "<ProfilesFolder>\Office.psn". Any value containing a backslash is loaded as a full
            // path, and an empty string does nothing.
            if (nameOrPath.Length > 0 && !nameOrPath.Contains("\\"))
            {
                string folder = PDFSign.ProfilesFolder;
                if (!folder.EndsWith("\\"))
                    folder += "\\";

                nameOrPath = folder + nameOrPath + ProfilesExtension;
            }

            if (nameOrPath.Length > 0)
            {
                XmlDocument xd = new XmlDocument();
                xd.Load(nameOrPath);
                LoadProfile(xd.DocumentElement);
            }
        }

        /// <summary>
        /// Load a profile from XML element
        /// </summary>
        /// <param name="xe">The source XML element</param>
        public void LoadProfile(XmlElement xe)
        {
            // Each settings object reads its own attributes first. The named security profile is
            // applied after the element's own security attributes.
            certificate.LoadFromXmlElement(xe);
            timeStamp.LoadFromXmlElement(xe);
            appearance.LoadFromXmlElement(xe);
            security.LoadFromXmlElement(xe);

            this.SecuritySettings.LoadFromProfile(GetAttributeValue(xe, "security-profile"));

            AskSecurityProfile = GetAttributeValue(xe, "ask-security", "no") == "yes";
            RuntimeEnabled = GetAttributeValue(xe, "runtime-enabled", "no") == "yes";

            this.AskPassword = GetAttributeValue(xe, "ask-password", "no") == "yes";
            AskMasterPassword = GetAttributeValue(xe, "ask-master-password", "no") == "yes";
            // Stored encrypted by SaveProfile; Crypting.Decrypt reverses Crypting.Encrypt.
            Password = Crypting.Decrypt(GetAttributeValue(xe, "try-password"));

            Reason = GetAttributeValue(xe, "reason");
            Location = GetAttributeValue(xe, "location");
            // Enum.Parse is case-sensitive and throws on unknown names. The alias values (Sha512,
            // None, NoChanges) let older profiles with those spellings still load. An attribute
            // that is present but empty throws, because the default applies only when the
            // attribute is missing.
            HashAlgorithm = (Hash)Enum.Parse(typeof(Hash), GetAttributeValue(xe, "hash", "SHA512"));
            CertifyDocument = (CertifyRights)Enum.Parse(typeof(CertifyRights),
                GetAttributeValue(xe, "certify", "none"));
            SignatureVisible = GetAttributeValue(xe, "visible", "no") == "yes";
            Prototype = GetAttributeValue(xe, "prototype");
            EncryptOnly = GetAttributeValue(xe, "encrypt-only", "no") == "yes";
            ApplyTimeStamp = GetAttributeValue(xe, "time-stamp", "no") == "yes";
            EncryptDocument = GetAttributeValue(xe, "encrypt", "no") == "yes";
            Pdfa = GetAttributeValue(xe, "pdfa", "yes") == "yes";
            Preprocess = GetAttributeValue(xe, "preprocess", "no") == "yes";

            // Throws for an action name that is not in Action; a missing attribute gives suffix.
            SignedAction = (Action)Enum.Parse(typeof(Action), GetAttributeValue(xe, "action", "suffix"));
            Suffix = GetAttributeValue(xe, "suffix", "-signed");
            // A blank or whitespace-only suffix would make the output name the same as the input,
            // so it falls back to "-signed".
            if (Suffix.Trim().Length == 0)
                Suffix = "-signed";
            OutputFolder = GetAttributeValue(xe, "folder");
        }

        /// <summary>
        /// The file or directory at the specified <paramref name="filePath"/> grant read-write 
        /// access to all users in local machine.
        /// </summary>
        /// <remarks>
        /// Errors are ignored.
        /// </remarks>
        public static void AllowFileEveryone(string filePath)
        {
            // Adds an Allow FullControl rule for the local name of the world SID to whatever the
            // file already has. Any failure, such as a missing file or denied access, is ignored.
            try
            {
                // the received access control list
                FileSecurity acl = File.GetAccessControl(filePath);

                // the everyone sid
                var sid = new SecurityIdentifier(WellKnownSidType.WorldSid, null);
                // Translating the well-known SID gives the local account name, so the rule works
                // on systems where that group has a translated name.
                var account = sid.Translate(typeof(NTAccount)) as NTAccount;

                // add the everyone read-write rule
                acl.AddAccessRule(new FileSystemAccessRule(account.ToString(),
                    FileSystemRights.FullControl, AccessControlType.Allow));

                // update the access control list to the file
                File.SetAccessControl(filePath, acl);
            }
            catch
            {
            }
        }

        /// <summary>
        /// Save a profile to XML element
        /// </summary>
        /// <param name="xe">The destination XML element</param>
        public void SaveProfile(XmlElement xe)
        {
            // Writes the same attribute names that LoadProfile(XmlElement) reads; AddAttribute
            // overwrites existing attributes, so saving into an element that was loaded before
            // updates it in place.
            certificate.SaveToXmlElement(xe);
            timeStamp.SaveToXmlElement(xe);
            appearance.SaveToXmlElement(xe);
            security.SaveToXmlElement(xe);

            AddAttribute(xe, "security-profile", this.SecuritySettings.Profile);

            AddAttribute(xe, "ask-security", AskSecurityProfile ? "yes" : "no");
            AddAttribute(xe, "runtime-enabled", RuntimeEnabled ? "yes" : "no");
            // Paired with Crypting.Decrypt in LoadProfile, so the plain password is never written
            // to the profile file.
            AddAttribute(xe, "try-password", Crypting.Encrypt(Password));
            AddAttribute(xe, "ask-password", this.AskPassword ? "yes" : "no");
            AddAttribute(xe, "ask-master-password", AskMasterPassword ? "yes" : "no");

            AddAttribute(xe, "reason", Reason);
            AddAttribute(xe, "location", Location);
            AddAttribute(xe, "hash", HashAlgorithm.ToString());
            AddAttribute(xe, "certify", CertifyDocument.ToString());
            AddAttribute(xe, "visible", SignatureVisible ? "yes" : "no");
            AddAttribute(xe, "prototype", Prototype);
            AddAttribute(xe, "encrypt-only", EncryptOnly ? "yes" : "no");
            AddAttribute(xe, "time-stamp", ApplyTimeStamp ? "yes" : "no");
            AddAttribute(xe, "encrypt", EncryptDocument ? "yes" : "no");
            AddAttribute(xe, "pdfa", Pdfa ? "yes" : "no");
            AddAttribute(xe, "preprocess", Preprocess ? "yes" : "no");

            AddAttribute(xe, "action", SignedAction.ToString());
            AddAttribute(xe, "suffix", Suffix);
            AddAttribute(xe, "folder", OutputFolder);
        }

        /// <summary>
        /// Save a profile
        /// </summary>
        /// <param name="profileOrPath">The name or full path to a profile</param>
        public void SaveProfile(string profileOrPath)
        {
            // Path.GetDirectoryName returns "" for a bare name, so "Office" is saved as
            // "<ProfilesFolder>\Office.psn". A value with a directory is used exactly as given,
            // with no extension added. An empty value saves nothing.
            if (profileOrPath.Length > 0)
            {
                string folder = Path.GetDirectoryName(profileOrPath);
                if (folder.Length == 0)
                {
                    profileOrPath = Path.Combine(PDFSign.ProfilesFolder, profileOrPath + ProfilesExtension);
                }

                XmlDocument xd = new XmlDocument();
                // The root element name is not read back: LoadProfile uses DocumentElement
                // whatever its name.
                XmlElement x = xd.CreateElement("PDFSign");
                xd.AppendChild(x);
                SaveProfile(x);
                xd.Save(profileOrPath);

                // Opens the saved file to all users so other accounts on the same machine can edit
                // it.
                AllowFileEveryone(profileOrPath);
            }
        }

        /// <summary>
        /// Load a security profile
        /// </summary>
        /// <param name="name">The name of a security profile</param>
        public void LoadSecurityProfile(string name)
        {
            this.SecuritySettings.LoadFromProfile(name);
        }

        /// <summary>
        /// Save a security profile
        /// </summary>
        /// <param name="name">The name of a security profile</param>
        public void SaveSecurityProfile(string name)
        {
            this.SecuritySettings.SaveToProfile(name);
        }

        /// <summary>
        /// Delete a profile
        /// </summary>
        /// <param name="name">The name of a profile</param>
        public static void DeleteProfile(string name)
        {
            // File.Delete does not throw when the file is missing, so deleting an unknown profile
            // does nothing; an empty name is ignored.
            if (name.Length > 0)
            {
                string folder = PDFSign.ProfilesFolder;
                if (!folder.EndsWith("\\"))
                    folder += "\\";

                name = folder + name + ProfilesExtension;

                File.Delete(name);
            }
        }

        /// <summary>
        /// Delete a security profile
        /// </summary>
        /// <param name="name">The name of a security profile</param>
        public static void DeleteSecurityProfile(string name)
        {
            if (name.Length > 0)
            {
                string folder = PDFSign.ProfilesFolder;
                if (!folder.EndsWith("\\"))
                    folder += "\\";

                name = folder + name + SecurityProfilesExtension;

                File.Delete(name);
            }
        }

        /// <summary>
        /// Rename a profile
        /// </summary>
        /// <param name="oldName">The current name of a profile</param>
        /// <param name="newName">The new name of a profile</param>
        public static void RenameProfile(string oldName, string newName)
        {
            if (oldName.Length > 0 && newName.Length > 0)
            {
                string folder = PDFSign.ProfilesFolder;
                if (!folder.EndsWith("\\"))
                    folder += "\\";

                // File.Move throws when the old profile is missing or a profile with the new name
                // already exists.
                File.Move(folder + oldName + ProfilesExtension, folder + newName + ProfilesExtension);
            }
        }

        /// <summary>
        /// Rename a security profile
        /// </summary>
        /// <param name="oldName">The current name of a security profile</param>
        /// <param name="newName">The new name of a security profile</param>
        public static void RenameSecurityProfile(string oldName, string newName)
        {
            if (oldName.Length > 0 && newName.Length > 0)
            {
                string folder = PDFSign.ProfilesFolder;
                if (!folder.EndsWith("\\"))
                    folder += "\\";

                File.Move(folder + oldName + SecurityProfilesExtension, folder + newName + SecurityProfilesExtension);
            }
        }

        /// <summary>
        /// Get a certificate from a store
        /// </summary>
        /// <param name="store">Required certificate store</param>
        /// <param name="issuer">Issuer CN</param>
        /// <param name="sn">Serial number</param>
        /// <returns>The certificate object or NULL</returns>
        public static X509Certificate2 GetCert(CertificateSettings.CertificateStore store, string issuer, string sn)
        {
            // Returns the first certificate whose issuer CN equals the issuer's CN. With a serial
            // number given, it must also match, ignoring case; an empty serial accepts the first
            // issuer match. Errors such as a missing store are swallowed and give null.
            X509Certificate2 result = null;

            issuer = GetCN(issuer);

            try
            {
                X509Certificate2Collection certs = null;

                // The root value opens the Root store, anything else opens My. A store value of 0
                // means CurrentUser, any other means LocalMachine.
                X509Store xStore = new X509Store(store == CertificateSettings.CertificateStore.root ? StoreName.Root :
                    StoreName.My,
                    (int)store == 0 ? StoreLocation.CurrentUser : StoreLocation.LocalMachine);

                // OpenExistingOnly keeps the store from being created; a missing store throws and
                // the catch returns null.
                xStore.Open(OpenFlags.OpenExistingOnly);

                certs = xStore.Certificates.Find(X509FindType.FindByIssuerName, "", false);

                if (certs != null)
                {
                    foreach (X509Certificate2 cert in certs)
                    {
                        if (GetCN(cert.Issuer) == issuer)
                            if (sn.Length == 0 || sn.ToLower() == cert.SerialNumber.ToLower())
                            {
                                result = cert;
                                break;
                            }
                    }
                }
                xStore.Close();
            }
            catch
            {
            }

            return result;
        }

        /// <summary>
        /// Get CN from certificate issuer name
        /// </summary>
        /// <param name="cert">Certificate object</param>
        /// <returns>CN string</returns>
        public static string GetCN(X509Certificate2 cert)
        {
            // Takes the first comma-separated part of the issuer that starts with "CN=". For
            // example "CN=Test CA, O=Org" gives "Test CA". Without a CN part the whole issuer
            // string is returned.
            string result = "";

            foreach (string s in cert.Issuer.Split(new[] { ',' }))
            {
                if (s.Trim().StartsWith("CN="))
                {
                    result = s.Trim().Substring(3);
                    break;
                }
            }

            if (result.Length == 0)
            {
                result = cert.Issuer;
            }

            return result;
        }

        /// <summary>
        /// Get CN from certificate issuer name
        /// </summary>
        /// <param name="issuer">Certificate issuer</param>
        /// <returns>CN string</returns>
        public static string GetCN(string issuer)
        {
            // Same as the certificate overload, but also strips surrounding quotes, so "CN=\"Test
            // CA\", O=Org" gives Test CA. Null or empty input gives "".
            string result = "";

            if (!string.IsNullOrEmpty(issuer))
            {
                foreach (string s in issuer.Split(new[] { ',' }))
                {
                    if (s.Trim().StartsWith("CN="))
                    {
                        result = s.Trim().Substring(3);
                        result = result.Trim(new[] { '\"' });
                        break;
                    }
                }

                if (result.Length == 0)
                {
                    result = issuer;
                }
            }


            return result;
        }

        /// <summary>
        /// Add or modify XML attribute of element
        /// </summary>
        /// <param name="el">XML element</param>
        /// <param name="name">Atribute name</param>
        /// <param name="value">Atribute value</param>
        internal static void AddAttribute(XmlElement el, string name, string value)
        {
            // Reuses an existing attribute so saving twice into the same element replaces values
            // instead of adding duplicates.
            XmlAttribute attr;

            if (el.HasAttribute(name))
                attr = el.Attributes[name];
            else
            {
                attr = el.OwnerDocument.CreateAttribute(name);
                el.Attributes.Append(attr);
            }

            attr.Value = value;
        }

        /// <summary>
        /// Get XML element attribute value
        /// </summary>
        /// <param name="el">XML element</param>
        /// <param name="name">Atribute name</param>
        /// <param name="def">Default value</param>
        internal static string GetAttributeValue(XmlElement el, string name, string def = "")
        {
            // The default applies only when the attribute is missing; an attribute that is present
            // but empty returns "".
            string result = def;

            if (el.HasAttribute(name))
                result = el.Attributes[name].Value;

            return result;
        }

        /// <summary>
        /// Set the signature Reason text
        /// </summary>
        public string Reason { get; set; }

        /// <summary>
        /// Set the signature Location text
        /// </summary>
        public string Location { get; set; }

        /// <summary>
        /// Select hash algorithm
        /// </summary>
        public Hash HashAlgorithm { get; set; }

        /// <summary>
        /// Set the signature document certification
        /// </summary>
        public CertifyRights CertifyDocument { get; set; }

        /// <summary>
        /// Show signature graphic in the document
        /// </summary>
        public bool SignatureVisible { get; set; }

        /// <summary>
        /// Prototype name
        /// </summary>
        public string Prototype { get; set; }

        /// <summary>
        /// Apply the timestamp to the signature
        /// </summary>
        public bool ApplyTimeStamp { get; set; }

        /// <summary>
        /// Encrypt the document
        /// </summary>
        public bool EncryptDocument { get; set; }

        /// <summary>
        /// Perform encryption without signing
        /// </summary>
        public bool EncryptOnly { get; set; }

        /// <summary>
        /// Save signed document as PDFa
        /// </summary>
        public bool Pdfa { get; set; }

        /// <summary>
        /// Pre-processing, delete inaccessible pages, rebuild resources, ...
        /// </summary>
        public bool Preprocess { get; set; }

        /// <summary>
        /// Action to be performed with the signed pdf
        /// </summary>
        public Action SignedAction { get; set; }

        /// <summary>
        /// Suffix of the output file
        /// </summary>
        public string Suffix { get; set; }

        /// <summary>
        /// Folder of the output file
        /// </summary>
        public string OutputFolder { get; set; }
        /// <summary>
        /// Lets the host replace placeholders in the open and master passwords just before they are
        /// put on the signature. It runs on every LoadSettings call, whether or not a dialog was
        /// shown.
        /// </summary>
        public event ResolvePasswordVariablesDelegate ResolvePasswordVariables = null;

        /// <summary>
        /// Load the signature settings without performing a signature
        /// </summary>
        /// <param name="masterPassword">If the document is encrypted, the master password</param>
        /// <param name="parentForm">Parent window to display possible certificate selection dialog</param>
        /// <param name="location">Settings dialog (ask password, select security profile) will be positioned to this location
        /// and updated to latest location</param>
        /// <param name="password">false - don't offer the password dialog</param>
        /// <returns>Ready to use SignLib.PdfSignature object</returns>
        private PdfSignature LoadSettings(string masterPassword, Form parentForm, ref System.Drawing.Point location, bool password)
        {
            // Reloads the named security profile so its current stored values are used for this
            // signature, not those kept from an earlier load.
            if (this.SecuritySettings.Profile.Length > 0)
                LoadSecurityProfile(this.SecuritySettings.Profile);

            PdfSignature sig = new PdfSignature();

            // Maps the alignment setting to SignLib's numeric codes: left 1, right 2, center 3,
            // justify 4. Any other value falls back to 1.
            switch (appearance.TextAlign)
            {
                case AppearanceSettings.SignatureTextAlign.left:
                    sig.SignatureTextAlign = 1;
                    break;
                case AppearanceSettings.SignatureTextAlign.center:
                    sig.SignatureTextAlign = 3;
                    break;
                case AppearanceSettings.SignatureTextAlign.right:
                    sig.SignatureTextAlign = 2;
                    break;
                case AppearanceSettings.SignatureTextAlign.justify:
                    sig.SignatureTextAlign = 4;
                    break;
                default:
                    sig.SignatureTextAlign = 1;
                    break;
            }

            // The security-profile prompt needs encryption, AskSecurityProfile, no Service mode
            // and dialogs allowed by the caller (the Stream overload passes false). Cancelling
            // returns null, which callers treat as "not signed".
            if (EncryptDocument && AskSecurityProfile && !Service && password)
            {
                using (AskProfile ap = new AskProfile(this.SecuritySettings.Profile))
                {
                    bool updateLocation = false;
                    // A remembered position places the dialog manually and is updated from where
                    // the user left it; otherwise the parent form owns it or it is centred.
                    if (location != System.Drawing.Point.Empty)
                    {
                        ap.StartPosition = FormStartPosition.Manual;
                        ap.Location = location;
                        updateLocation = true;
                    }
                    else if (parentForm != null)
                    {
                        ap.Owner = parentForm;
                    }
                    else
                    {
                        ap.StartPosition = FormStartPosition.CenterScreen;
                    }

                    if (ap.ShowDialog() == DialogResult.OK)
                    {
                        if (ap.CrtProfile.Length > 0)
                            this.SecuritySettings.LoadFromProfile(ap.CrtProfile);

                        if (updateLocation)
                            location = ap.FinalLocation;
                    }
                    else
                        return null;
                }

                string temp = "";
                if (temp.ToLower() != this.SecuritySettings.Profile.ToLower())
                {
                    this.SecuritySettings.LoadFromProfile(temp);
                }
            }

            // Both Sign overloads pass their own password argument here; when it is given, it is
            // used to open an encrypted input.
            if (!string.IsNullOrEmpty(masterPassword))
                sig.DocumentProperties.Password = masterPassword;

            // Appending is used only when the document is not being encrypted.
            sig.AppendSignature = !EncryptDocument;

            // PDF/A output never certifies. This changes the CertifyDocument property itself, so a
            // profile saved afterwards keeps "none".
            if (Pdfa) CertifyDocument = CertifyRights.none;

            if (CertifyDocument == CertifyRights.none)
                sig.CertifySignature = CertifyMethod.NotCertified;
            if (CertifyDocument == CertifyRights.noChanges)
                sig.CertifySignature = CertifyMethod.NoChangesAllowed;
            if (CertifyDocument == CertifyRights.annotationsAndFormFill)
                sig.CertifySignature = CertifyMethod.AnnotationsAndFormFilling;
            if (CertifyDocument == CertifyRights.formFill)
                sig.CertifySignature = CertifyMethod.FormFilling;

            // A PFX file is read with the profile password; otherwise the store is searched by
            // issuer CN and serial. Either way, a missing certificate ends in the exception below
            // instead of an unsigned result.
            if (certificate.Location == CertificateSettings.CertificateLocation.pfxFile)
            {
                sig.DigitalSignatureCertificate =
                    new X509Certificate2(File.ReadAllBytes(certificate.IssuerOrPath), certificate.Password);
            }
            else
            {
                X509Certificate2 cert = GetCert(certificate.Store, certificate.IssuerOrPath, certificate.SN);
                if (cert != null)
                {
                    sig.DigitalSignatureCertificate = cert;
                }
            }

            if (sig.DigitalSignatureCertificate == null)
            {
                throw new Exception("Cannot find the digital certificate \"" + certificate.IssuerOrPath + "\"");
            }

            // Passwords start from the security settings. The dialog may replace them, and
            // ResolvePasswordVariables rewrites them last. The final values go onto the signature
            // even when encryption is off.
            string openPassword = security.OpenPassword;
            string masterPass = security.MasterPassword;
            // The password dialog is also skipped in PDF/A mode, so the security settings'
            // passwords are used unchanged there.
            if (EncryptDocument && AskPassword && !Service && !Pdfa && password)
            {
                using (AskPassword ap = new AskPassword())
                {
                    bool updateLocation = false;

                    ap.PasswordOpen = openPassword;
                    ap.PasswordMaster = masterPass;

                    if (location != System.Drawing.Point.Empty)
                    {
                        ap.StartPosition = FormStartPosition.Manual;
                        ap.Location = location;
                        updateLocation = true;
                    }
                    else if (parentForm != null)
                    {
                        ap.Owner = parentForm;
                    }
                    else
                    {
                        ap.StartPosition = FormStartPosition.CenterScreen;
                    }

                    if (ap.ShowDialog() == DialogResult.OK)
                    {
                        if (updateLocation)
                            location = ap.FinalLocation;

                        openPassword = ap.PasswordOpen;
                        masterPass = ap.PasswordMaster;

                        if (this.TemporaryPasswords != null)
                            this.TemporaryPasswords.Invoke(openPassword, masterPass);
                    }
                    else
                        return null;
                }
            }

            if (this.ResolvePasswordVariables != null)
            {
                openPassword = this.ResolvePasswordVariables.Invoke(openPassword, this);
                masterPass = this.ResolvePasswordVariables.Invoke(masterPass, this);
            }

            sig.Encryption.OwnerPassword = masterPass;
            sig.Encryption.UserPassword = openPassword;

            // Restrictions start from none allowed. With a master password, each permission from
            // the security settings is added. Without one, every permission is granted.
            if (EncryptDocument)
            {
                sig.Encryption.DocumentRestrictions = PdfDocumentRestrictions.AllowNone;

                if (masterPass.Length > 0)
                {
                    if (security.AllowAccesibility)
                        sig.Encryption.DocumentRestrictions |= PdfDocumentRestrictions.AllowContentCopyingForAccessibility;

                    // Change levels add up: pages gives assembly; forms adds form filling; comment
                    // adds annotations; any adds signing forms as well.
                    if (security.Change == SecuritySettings.ChangePermissions.pages)
                        sig.Encryption.DocumentRestrictions |= PdfDocumentRestrictions.AllowDocumentAssembly;

                    if (security.Change == SecuritySettings.ChangePermissions.forms)
                        sig.Encryption.DocumentRestrictions |= PdfDocumentRestrictions.AllowFillingInForms
                            | PdfDocumentRestrictions.AllowDocumentAssembly;

                    if (security.Change == SecuritySettings.ChangePermissions.comment)
                        sig.Encryption.DocumentRestrictions |= PdfDocumentRestrictions.AllowDocumentAssembly
                            | PdfDocumentRestrictions.AllowModifyingAnnotations
                            | PdfDocumentRestrictions.AllowFillingInForms;

                    if (security.Change == SecuritySettings.ChangePermissions.any)
                        sig.Encryption.DocumentRestrictions |= PdfDocumentRestrictions.AllowDocumentAssembly
                            | PdfDocumentRestrictions.AllowSigningForms
                            | PdfDocumentRestrictions.AllowModifyingAnnotations
                            | PdfDocumentRestrictions.AllowFillingInForms;

                    if (security.AllowCopy)
                        sig.Encryption.DocumentRestrictions |= PdfDocumentRestrictions.AllowContentCopying;

                    if (security.Print == SecuritySettings.PrintPermissions.low)
                        sig.Encryption.DocumentRestrictions |= PdfDocumentRestrictions.AllowPrintingLowRes;

                    if (security.Print == SecuritySettings.PrintPermissions.high)
                        sig.Encryption.DocumentRestrictions |= PdfDocumentRestrictions.AllowPrinting;
                }
                else
                {
                    sig.Encryption.DocumentRestrictions |= PdfDocumentRestrictions.AllowDocumentAssembly
                            | PdfDocumentRestrictions.AllowContentCopyingForAccessibility
                            | PdfDocumentRestrictions.AllowContentCopying;

                    sig.Encryption.DocumentRestrictions |= PdfDocumentRestrictions.AllowPrinting
                            | PdfDocumentRestrictions.AllowPrintingLowRes
                            | PdfDocumentRestrictions.AllowFillingInForms
                            | PdfDocumentRestrictions.AllowModifyingAnnotations
                            | PdfDocumentRestrictions.AllowSigningForms;
                }

                // The encryption algorithm and method are set only when at least one password is
                // non-empty; otherwise the PdfSignature defaults are kept.
                if (openPassword.Length > 0 || masterPass.Length > 0)
                {
                    if (security.Level == SecuritySettings.EncLevel.RC4_40)
                        sig.Encryption.EncryptionAlgorithm = PdfEncryptionAlgorithm.StandardEncryption40BitRC4;
                    if (security.Level == SecuritySettings.EncLevel.RC4_128)
                        sig.Encryption.EncryptionAlgorithm = PdfEncryptionAlgorithm.StandardEncryption128BitRC4;
                    if (security.Level == SecuritySettings.EncLevel.AES_128)
                        sig.Encryption.EncryptionAlgorithm = PdfEncryptionAlgorithm.EnhancedEncryption128BitAES;
                    if (security.Level == SecuritySettings.EncLevel.AES_256)
                        sig.Encryption.EncryptionAlgorithm = PdfEncryptionAlgorithm.EnhancedEncryption256BitAES;
                    sig.Encryption.EncryptionMethod = PdfEncryptionMethod.PasswordSecurity;
                }
            }

            // Looks for the font file through the registry's installed-font list. For an entry
            // "Arial (TrueType)", IndexOf gives 6 and the name before the space, "Arial", is
            // compared case-insensitively with CustomFontName. The loop does not stop at a match,
            // so the last matching entry wins; with no match FontFile keeps its previous value.
            if (appearance.CustomFont || Pdfa)
            {
                using (RegistryKey key
                    = Registry.LocalMachine.OpenSubKey("SOFTWARE\\Microsoft\\Windows NT\\CurrentVersion\\Fonts"))
                {
                    if (key != null)
                    {
                        foreach (string name in key.GetValueNames())
                        {
                            int i = name.IndexOf("(TrueType)");
                            if (i > 0)
                            {
                                if (name.Substring(0, i - 1).ToLower() == appearance.CustomFontName.ToLower())
                                {
                                    sig.FontFile = Environment.GetFolderPath(Environment.SpecialFolder.Fonts)
                                        + "\\" + key.GetValue(name).ToString();
                                }
                            }
                        }
                    }
                }
            }
            else
            {
                // Built-in fonts: hyphens become underscores before parsing the name as a FontName
                // value, for example "a-b" becomes "a_b". A name that fails to parse leaves the
                // signature's default font.
                sig.FontFile = null;

                try
                {
                    sig.FontName = (FontName)Enum.Parse(typeof(FontName), appearance.FontName.Replace("-", "_"));
                }
                catch
                {
                }
            }

            // The size is truncated, so 9.7 becomes 9.
            sig.FontSize = (int)appearance.FontSize;
            sig.FontColor = new BaseColor(appearance.FontColor);

            sig.SaveAsPdfA = Pdfa;

            // A value outside these four leaves the PdfSignature default hash.
            if (HashAlgorithm == Hash.SHA1) sig.HashAlgorithm = SignLib.HashAlgorithm.SHA1;
            if (HashAlgorithm == Hash.SHA256) sig.HashAlgorithm = SignLib.HashAlgorithm.SHA256;
            if (HashAlgorithm == Hash.SHA384) sig.HashAlgorithm = SignLib.HashAlgorithm.SHA384;
            if (HashAlgorithm == Hash.SHA512) sig.HashAlgorithm = SignLib.HashAlgorithm.SHA512;

            // Appearance values are in millimetres and SignLib takes points, so each is multiplied
            // by 72/25.4. For example 25.4 mm becomes 72 and 10 mm becomes 28 after truncation.
            if (appearance.Position == AppearanceSettings.PagePosition.custom)
                sig.SignatureAdvancedPosition = new System.Drawing.Rectangle(
                (int)(appearance.CustomPosition.X * 72.0f / 25.4f),
                 (int)(appearance.CustomPosition.Y * 72.0f / 25.4f),
                (int)(appearance.CustomPosition.Width * 72.0f / 25.4f),
                 (int)(appearance.CustomPosition.Height * 72.0f / 25.4f));

            sig.SignatureOffset = new System.Drawing.Point((int)(appearance.Offset.X * 72.0f / 25.4f),
                (int)(appearance.Offset.Y * 72.0f / 25.4f));
            sig.Border = (int)(appearance.Border * 72.0f / 25.4f);

            // A placeholder only: PagesToSign is overwritten from the appearance settings a few
            // steps below.
            sig.PagesToSign = "1";
            sig.SignatureDate = DateTime.Now;

            // The image is loaded only when the file exists. Zoom and alignment are applied
            // whenever a path is set, even if the file is missing.
            if (!string.IsNullOrEmpty(appearance.ImagePath))
            {
                if (File.Exists(appearance.ImagePath))
                {
                    if (sig.SignatureImage != null)
                    {
                        sig.SignatureImage.Dispose();
                        sig.SignatureImage = null;
                    }

                    sig.SignatureImage = (System.Drawing.Bitmap)System.Drawing.Image.FromFile(appearance.ImagePath);

                    if (appearance.ImageTextRelation == AppearanceSettings.imageTextRelation.imageAndText)
                    {
                        sig.SignatureImageType = SignLib.Pdf.SignatureImageType.ImageAndText;
                    }
                    if (appearance.ImageTextRelation == AppearanceSettings.imageTextRelation.imageAsBackground)
                    {
                        sig.SignatureImageType = SignLib.Pdf.SignatureImageType.ImageAsBackground;
                    }
                    if (appearance.ImageTextRelation == AppearanceSettings.imageTextRelation.imageOnly)
                    {
                        sig.SignatureImageType = SignLib.Pdf.SignatureImageType.ImageWithNoText;
                    }
                }

                sig.ImageZoom = appearance.ImageZoom;
                sig.ImageAlign = appearance.ImageAlign;
            }

            sig.PagesToSign = this.AppearanceSettings.PagesToSign;
            sig.PagesOffset = this.AppearanceSettings.PagesOffset;
            sig.PageLevel = this.AppearanceSettings.PageLevel;

            // Custom and any other positions leave SignaturePosition at its default, and the
            // custom rectangle set earlier places the box instead.
            if (appearance.Position == AppearanceSettings.PagePosition.bottomLeft) sig.SignaturePosition = SignaturePosition.BottomLeft;
            if (appearance.Position == AppearanceSettings.PagePosition.bottomMiddle) sig.SignaturePosition = SignaturePosition.BottomMiddle;
            if (appearance.Position == AppearanceSettings.PagePosition.bottomRight) sig.SignaturePosition = SignaturePosition.BottomRight;
            if (appearance.Position == AppearanceSettings.PagePosition.topLeft) sig.SignaturePosition = SignaturePosition.TopLeft;
            if (appearance.Position == AppearanceSettings.PagePosition.topMiddle) sig.SignaturePosition = SignaturePosition.TopMiddle;
            if (appearance.Position == AppearanceSettings.PagePosition.topRight) sig.SignaturePosition = SignaturePosition.TopRight;

            // Builds one line per selected field of the SignatureBox flags. With labels, each line
            // is "Label: value"; TrimEnd(':') keeps a label "Reason:" from showing as "Reason::".
            // The subject line reuses the signer label.
            string signText = string.Empty;
            if (appearance.Labels)
            {
                if ((appearance.SignatureBox & AppearanceSettings.signatureBox.signer) == AppearanceSettings.signatureBox.signer)
                {
                    signText = appearance.LabelSigner.TrimEnd(':') + ": "
                        + sig.DigitalSignatureCertificate.GetNameInfo(X509NameType.SimpleName, false);
                }
                if ((appearance.SignatureBox & AppearanceSettings.signatureBox.subject) == AppearanceSettings.signatureBox.subject)
                {
                    signText += Environment.NewLine + appearance.LabelSigner.TrimEnd(':') + ": "
                        + sig.DigitalSignatureCertificate.Subject;
                }
                if ((appearance.SignatureBox & AppearanceSettings.signatureBox.reason) == AppearanceSettings.signatureBox.reason)
                {
                    signText += Environment.NewLine + appearance.LabelReason.TrimEnd(':') + ": " + Reason;
                }
                if ((appearance.SignatureBox & AppearanceSettings.signatureBox.location) == AppearanceSettings.signatureBox.location)
                {
                    signText += Environment.NewLine + appearance.LabelLocation.TrimEnd(':') + ": " + Location;
                }
                if ((appearance.SignatureBox & AppearanceSettings.signatureBox.date) == AppearanceSettings.signatureBox.date)
                {
                    signText += Environment.NewLine + appearance.LabelDate.TrimEnd(':') + ": " +
                        sig.SignatureDate.ToString(appearance.DateFormat);
                }
            }
            else
            {
                // Without labels only the values are joined. Every line after the signer starts
                // with a newline, so an unselected signer leaves a leading newline that the trim
                // below removes.
                if ((appearance.SignatureBox & AppearanceSettings.signatureBox.signer) == AppearanceSettings.signatureBox.signer)
                {
                    signText +=
                        sig.DigitalSignatureCertificate.GetNameInfo(X509NameType.SimpleName, false);
                }
                if ((appearance.SignatureBox & AppearanceSettings.signatureBox.subject) == AppearanceSettings.signatureBox.subject)
                {
                    signText += Environment.NewLine +
                        sig.DigitalSignatureCertificate.Subject;
                }
                if ((appearance.SignatureBox & AppearanceSettings.signatureBox.reason) == AppearanceSettings.signatureBox.reason)
                {
                    signText += Environment.NewLine + Reason;
                }
                if ((appearance.SignatureBox & AppearanceSettings.signatureBox.location) == AppearanceSettings.signatureBox.location)
                {
                    signText += Environment.NewLine + Location;
                }
                if ((appearance.SignatureBox & AppearanceSettings.signatureBox.date) == AppearanceSettings.signatureBox.date)
                {
                    signText += Environment.NewLine +
                        sig.SignatureDate.ToString(appearance.DateFormat);
                }
            }

            if (appearance.CustomText.Length > 0 && appearance.UseCustomText)
                signText += Environment.NewLine + appearance.CustomText;

            // Collapses runs of blank lines made by empty values. For example "A\r\n\r\n\r\nB"
            // becomes "A\r\n\r\nB" and then "A\r\nB", and the loop ends when no double newline is
            // left.
            for (; ; )
            {
                if (signText.IndexOf(Environment.NewLine + Environment.NewLine) < 0)
                    break;
                signText = signText.Replace(Environment.NewLine + Environment.NewLine, Environment.NewLine);
            }

            sig.SignatureText = signText.Trim();
            sig.OldStyleAdobeSignature = appearance.StatusImage;

            // The signer name comes from the certificate subject's simple name. The contact field
            // takes the email from the issuer, because the second argument asks for the issuer's
            // name.
            sig.SignedBy = sig.DigitalSignatureCertificate.GetNameInfo(X509NameType.SimpleName, false);
            if (debugging)
                sig.Debugging = true;
            sig.SignerContactInformation =
                sig.DigitalSignatureCertificate.GetNameInfo(X509NameType.EmailName, true);
            sig.SigningLocation = Location;
            sig.SigningReason = Reason;
            sig.TextDirection = appearance.Right2LeftText ? SignLib.Pdf.TextDirection.RightToLeft : SignLib.Pdf.TextDirection.LeftToRight;

            // Unrecognised algorithm names keep the time-stamp default hash. An empty policy
            // clears the policy OID. new Uri throws for an empty or malformed server URL, so
            // enabling time stamps needs a valid URL.
            if (ApplyTimeStamp)
            {
                if (timeStamp.Algorythm == "SHA1") sig.TimeStamping.HashAlgorithm = SignLib.HashAlgorithm.SHA1;
                if (timeStamp.Algorythm == "SHA256") sig.TimeStamping.HashAlgorithm = SignLib.HashAlgorithm.SHA256;
                if (timeStamp.Algorythm == "SHA384") sig.TimeStamping.HashAlgorithm = SignLib.HashAlgorithm.SHA384;
                if (timeStamp.Algorythm == "SHA512") sig.TimeStamping.HashAlgorithm = SignLib.HashAlgorithm.SHA512;

                sig.TimeStamping.Password = timeStamp.Password;

                if (string.IsNullOrEmpty(timeStamp.Policy))
                {
                    sig.TimeStamping.PolicyOid = null;
                }
                else
                {
                    sig.TimeStamping.PolicyOid = new System.Security.Cryptography.Oid(timeStamp.Policy);
                }

                sig.TimeStamping.ServerUrl = new Uri(timeStamp.Url);
                sig.TimeStamping.UseNonce = timeStamp.Nonce;
                sig.TimeStamping.UserName = timeStamp.User;
            }

            sig.VisibleSignature = SignatureVisible;
            sig.LargeSignatureRectangle = appearance.LargeBox;
            sig.Border = (int)(appearance.Border * 72.0f / 25.4f);

            // SmartCardPin is static on DigitalCertificate, so it applies to every later signature
            // in the process; it is cleared when the profile has no PIN, so a stale PIN is not
            // reused.
            if (certificate.Pin != null && certificate.Pin.Length > 0)
                DigitalCertificate.SmartCardPin = certificate.Pin;
            else
                DigitalCertificate.SmartCardPin = null;

            // PDF/A needs an embedded font file. When no existing font file was found, the
            // embedded sans font is written once to "SignLib.ttf" in the temp folder and reused on
            // later calls.
            if (Pdfa)
            {
                bool fontFile = false;
                if (!string.IsNullOrEmpty(sig.FontFile))
                {
                    if (System.IO.File.Exists(sig.FontFile))
                        fontFile = true;
                }
                if (!fontFile)
                {
                    string ttf = Path.GetTempPath() + "SignLib.ttf";
                    if (!File.Exists(ttf))
                    {
                        Stream str = GetType().Assembly.GetManifestResourceStream("PDFSign.sans.ttf");
                        byte[] ba = new byte[str.Length];
                        str.Read(ba, 0, (int)str.Length);
                        File.WriteAllBytes(ttf, ba);
                    }

                    sig.FontFile = ttf;
                }
            }

            return sig;
        }

        /// <summary>
        /// Show signature position runtime
        /// </summary>
        /// <param name="pdfSignature">Pdf signature object</param>
        /// <param name="pdfPath">File to display position</param>
        /// <param name="force"></param>
        /// <param name="password"></param>
        /// <returns></returns>
        private bool ProcessRuntime(PdfSignature pdfSignature, string pdfPath, bool force, string password)
        {
            // Shows the layout dialog when AllowRuntime was called, and either runtime is enabled
            // without text search or the caller forces it. Returns whether the dialog was shown.
            // Cancelling throws with the Resources.user message.
            if (runtimeAllowed && ((RuntimeEnabled && !this.AppearanceSettings.UseSearch) || force))
            {
                // The stored offset is passed to the dialog as its starting point and zeroed while
                // the dialog is open. It is restored on both OK and cancel, so the profile's
                // offset never changes.
                PointF offset = this.AppearanceSettings.Offset;
                this.AppearanceSettings.Offset = PointF.Empty;

                using (LayoutViewer lv =
                new LayoutViewer(pdfSignature.PagesToSign, new PointF(offset.X, offset.Y), pdfPath, this, password, this.AppearanceSettings.PageLevel, false))
                {
                    lv.RuntimeVisible = false;
                    lv.SetRuntime();

                    lv.Owner = Parent;
                    if (lv.ShowDialog() == DialogResult.OK)
                    {
                        pdfSignature.PagesToSign = lv.GetPages();
                        PointF off = lv.GetOffset();
                        // The dialog reports the offset in millimetres; it is converted to points
                        // like every other appearance measure.
                        pdfSignature.SignatureOffset = new System.Drawing.Point((int)(off.X * 72.0f / 25.4f), (int)(off.Y * 72.0f / 25.4f));
                        this.AppearanceSettings.PageLevel = lv.GetPageLevel();
                    }
                    else
                    {
                        this.AppearanceSettings.Offset = offset;
                        throw new Exception(Resources.user);
                    }
                }

                this.AppearanceSettings.Offset = offset;
                if (Parent != null)
                    Parent.BringToFront();
                return true;
            }

            return false;
        }

        /// <summary>
        /// Returns the first anchor text found, or null when search is off or nothing matches.
        /// Strings are tried in order and, for each, pages in the order from the page spec. The
        /// first hit records the text, its rectangle, the configured X/Y offsets and that single
        /// page, then both loops stop.
        /// </summary>
        private SearchData GetSearchData(PdfDocument pdf)
        {
            SearchData result = null;

            int total = 0;
            // Turns the search page spec into page numbers for a document of this length; the
            // numbers are 1-based, hence the "page - 1" index below.
            int[] pages = PdfSignature.GetSignaturePages(AppearanceSettings.Search.Pages, pdf.Pages.Count, ref total);

            if (this.AppearanceSettings.UseSearch)
            {
                foreach (var text in this.AppearanceSettings.Search.Strings)
                {
                    foreach (var page in pages)
                    {
                        int searchPos = 0;
                        var region = pdf.Pages[page - 1].TextRegion.FindText(text, true, ref searchPos, false);
                        if (region != null)
                        {
                            if (result == null)
                            {
                                result = new SearchData();
                                result.Text = text;
                                result.Rect = region.Rectangle;
                                result.OffsetX = this.AppearanceSettings.Search.XOffset;
                                result.OffsetY = this.AppearanceSettings.Search.YOffset;

                                result.Pages.Add(page);
                                break;
                            }
                        }
                    }

                    if (result != null)
                        break;
                }
            }

            return result;
        }

        /// <summary>
        /// Signs the PDF file
        /// </summary>
        /// <param name="inPath">Path to the input file</param>
        /// <param name="outPath">Path to the output file</param>
        /// <param name="password">If the input document is encrypted, open password</param>
        /// <param name="parentForm">Parent window to display possible certificate selection dialog</param>
        /// <returns></returns>
        public bool Sign(string inPath, string outPath, string password = "", Form parentForm = null)
        {
            // LoadSettings runs first, so its dialogs appear before the document is opened. The
            // input is then opened only to check the user password and search for anchor text.
            // Signing happens when CertificateSettings.Enabled is set; otherwise the file is only
            // encrypted.
            try
            {
                SearchData searchData = null;

                PdfSignature pdfSignature = LoadSettings(password, parentForm, ref popupLocation, true);

                using (PdfDocument pdf = new PdfDocument(inPath, true))
                {
                    bool canSign = true;
                    // Passwords are tried in order: the caller's, then the profile's Password,
                    // then one typed into AskMaster when that is enabled. Any result other than
                    // UserPasswordIsRequired counts as opened, and the password that worked is
                    // kept for signing.
                    if (pdf.AuthorizationResult == AuthorizationResult.UserPasswordIsRequired)
                    {
                        canSign = false;
                        if (password.Length > 0)
                        {
                            if (pdf.Authenticate(password) != AuthorizationResult.UserPasswordIsRequired)
                                canSign = true;
                            else
                                password = "";
                        }

                        if (!canSign)
                        {
                            if (Password.Length > 0)
                            {
                                password = Password;
                                if (pdf.Authenticate(password) != AuthorizationResult.UserPasswordIsRequired)
                                    canSign = true;
                                else
                                    password = "";
                            }
                        }

                        if (!canSign && AskMasterPassword)
                        {
                            bool updateLocation = false;
                            AskMaster am = new AskMaster();

                            if (popupLocation != System.Drawing.Point.Empty)
                            {
                                am.StartPosition = FormStartPosition.Manual;
                                am.Location = popupLocation;
                                updateLocation = true;
                            }
                            else if (parentForm != null)
                            {
                                am.Owner = parentForm;
                            }
                            else
                            {
                                am.StartPosition = FormStartPosition.CenterScreen;
                            }

                            if (am.ShowDialog() == DialogResult.OK)
                            {
                                if (updateLocation)
                                    popupLocation = am.FinalLocation;

                                password = am.Password;

                                if (pdf.Authenticate(password) != AuthorizationResult.UserPasswordIsRequired)
                                    canSign = true;
                            }
                        }
                    }

                    // The document still needs a password nobody supplied, so nothing is written
                    // and the Resources.pass message is thrown.
                    if (!canSign)
                    {
                        throw new Exception(Resources.pass);
                    }

                    if (this.AppearanceSettings.UseSearch)
                    {
                        searchData = GetSearchData(pdf);
                    }
                }

                // The password that opened the document replaces the one LoadSettings set, so the
                // profile password or a typed one also works for SignLib.
                if (password.Length > 0 && pdfSignature != null)
                    pdfSignature.DocumentProperties.Password = password;

                // When LoadSettings returned null because a dialog was cancelled, this branch
                // writes nothing and the method returns false.
                if (this.CertificateSettings.Enabled)
                {
                    if (pdfSignature != null)
                    {
                        if (Producer.Length > 0)
                            pdfSignature.Producer = Producer;

                        if (Application.Length > 0)
                            pdfSignature.Application = Application;

                        byte[] result = null;

                        // Preprocessing
                        if (Preprocess)
                        {
                            // Preprocessing loads the file into memory, cleans it with the cleanup
                            // command, packs it into a new stream, and signs a temporary copy
                            // instead of the original.
                            using (MemoryStream ms = new MemoryStream(File.ReadAllBytes(inPath)))
                            {
                                PdfDocument pdf = new PdfDocument(ms);

                                using (MemoryStream ms1 = new MemoryStream())
                                {
                                    PdfDocumentCleanupCommand command = new PdfDocumentCleanupCommand();

                                    // Remove invalid bookmarks, e.g. linking to an inaccessible page
                                    command.RemoveInvalidBookmarks = true;
                                    // Remove links to an inaccessible page
                                    command.RemoveInvalidLinks = true;
                                    // Remove inaccessible pages
                                    command.RemoveUnusedPages = true;
                                    // Remove unused names from dictionary
                                    command.RemoveUnusedNames = true;
                                    // Resources with identical content are merged, so repeated
                                    // images or fonts are stored once.
                                    command.RemoveDuplicateResources = true;
                                    // Remove unused named objects for page resources
                                    command.RemoveUnusedNamedResources = true;

                                    Vintasoft.Imaging.Processing.ProcessingResult pr = command.Execute(pdf);

                                    pdf.Pack(ms1);
                                    pdf.Dispose();

                                    // For PDF/A, each page's metadata stream is rebuilt from its
                                    // bytes with Flate compression, and the changes are saved back
                                    // into the same stream.
                                    if (Pdfa)
                                    {
                                        using (pdf = new PdfDocument(ms1))
                                        {
                                            foreach (var pg in pdf.Pages)
                                            {
                                                if (pg.Metadata != null)
                                                {
                                                    var bytes = pg.Metadata.GetBytes();
                                                    pg.Metadata = new global::Vintasoft.Imaging.Pdf.Tree.PdfMetadataResource(pdf, bytes);
                                                    pg.Metadata.Compression = PdfCompression.Flate;
                                                }
                                            }

                                            pdf.SaveChanges();
                                        }
                                    }

                                    // The cleaned copy goes to "<temp>\PDFSign\<input file name>".
                                    // Inputs with the same file name share this path and overwrite
                                    // each other's copy.
                                    string temp = System.IO.Path.Combine(System.IO.Path.GetTempPath(), "PDFSign", System.IO.Path.GetFileName(inPath));
                                    System.IO.Directory.CreateDirectory(System.IO.Path.GetDirectoryName(temp));
                                    System.IO.File.WriteAllBytes(temp, ms1.ToArray());

                                    // When search found no anchor, the box falls back to the top
                                    // right with no offset. The layout dialog is then forced if
                                    // Search.Runtime is set, so the user can place it.
                                    if (this.AppearanceSettings.UseSearch && searchData == null)
                                    {
                                        pdfSignature.SignaturePosition = SignaturePosition.TopRight;
                                        pdfSignature.SignatureOffset = System.Drawing.Point.Empty;
                                    }

                                    ProcessRuntime(pdfSignature, temp,
                                        this.AppearanceSettings.UseSearch && searchData == null && this.AppearanceSettings.Search.Runtime, password);

                                    pdfSignature.LoadPdfDocument(temp);
                                }
                            }
                        }
                        else
                        {
                            if (this.AppearanceSettings.UseSearch && searchData == null)
                            {
                                pdfSignature.SignatureOffset = System.Drawing.Point.Empty;
                                pdfSignature.SignaturePosition = SignaturePosition.TopRight;
                            }

                            // The layout viewer opens the document with the owner password when
                            // one is set, then the user password, and otherwise the password that
                            // opened the input.
                            string rtPassword = password;
                            if (!string.IsNullOrEmpty(pdfSignature.Encryption.OwnerPassword))
                                rtPassword = pdfSignature.Encryption.OwnerPassword;
                            else if (!string.IsNullOrEmpty(pdfSignature.Encryption.UserPassword))
                                rtPassword = pdfSignature.Encryption.UserPassword;

                            ProcessRuntime(pdfSignature, inPath,
                                this.AppearanceSettings.UseSearch && searchData == null && this.AppearanceSettings.Search.Runtime, rtPassword);

                            // Search found nothing and the user may not place the box by hand, so
                            // signing stops with the Resources.search message instead of guessing
                            // a position.
                            if (this.AppearanceSettings.UseSearch && searchData == null && !this.AppearanceSettings.Search.Runtime)
                            {
                                throw new Exception(Resources.search);
                            }

                            pdfSignature.LoadPdfDocument(inPath);
                        }

                        // EncryptOnly and the search result are passed to SignLib, and the whole
                        // signed file is returned as bytes and written to outPath.
                        result = pdfSignature.ApplyDigitalSignature(EncryptOnly, searchData);
                        
                        System.IO.File.WriteAllBytes(outPath, result);
                        return true;
                    }
                }
                else
                {
                    // Encryption without a signature: the security settings are turned into viewer
                    // permissions and the document is repacked to outPath with a password
                    // encryption system.
                    using (MemoryStream ms = new MemoryStream(File.ReadAllBytes(inPath)))
                    {
                        using (PdfDocument pdf = new PdfDocument(ms, false))
                        {
                            UserAccessPermissions userAccessPerms = 0;
                            if (this.SecuritySettings.Print == global::PDFSign.SecuritySettings.PrintPermissions.low)
                                userAccessPerms |= UserAccessPermissions.PrintDocument;

                            if (this.SecuritySettings.Print == global::PDFSign.SecuritySettings.PrintPermissions.high)
                                userAccessPerms |= UserAccessPermissions.FullPrintDocument;

                            // The any level adds document change, form filling, comments and
                            // markup access; pages, forms and comment each add their own single
                            // permission.
                            if (this.SecuritySettings.Change == SecuritySettings.ChangePermissions.pages
                                || this.SecuritySettings.Change == SecuritySettings.ChangePermissions.any)
                                userAccessPerms |= UserAccessPermissions.ChangeDocument;

                            if (this.SecuritySettings.Change == SecuritySettings.ChangePermissions.forms
                                || this.SecuritySettings.Change == SecuritySettings.ChangePermissions.any)
                                userAccessPerms |= UserAccessPermissions.FillFormFields;

                            if (this.SecuritySettings.Change == SecuritySettings.ChangePermissions.comment
                                || this.SecuritySettings.Change == SecuritySettings.ChangePermissions.any)
                                userAccessPerms |= UserAccessPermissions.ChangeCommentsAndFormFields;

                            if (this.SecuritySettings.Change == SecuritySettings.ChangePermissions.any)
                            {
                                userAccessPerms |= UserAccessPermissions.ChangeDocument;
                                userAccessPerms |= UserAccessPermissions.AccessMarkup;
                            }

                            if (this.SecuritySettings.AllowAccesibility)
                                userAccessPerms |= UserAccessPermissions.AccessDocumentForAccessibility;

                            if (this.SecuritySettings.AllowCopy)
                                userAccessPerms |= UserAccessPermissions.CopyContentsForAccessibility;

                            // Default is RC4 at 40 bits. RC4_128 raises the length to 128, AES_128
                            // switches to AES 128, and AES_256 to AES 256.
                            EncryptionAlgorithm algorithm = EncryptionAlgorithm.Rc4;
                            int length = 40;

                            if (this.SecuritySettings.Level == SecuritySettings.EncLevel.RC4_128)
                                length = 128;
                            if (this.SecuritySettings.Level == SecuritySettings.EncLevel.AES_128)
                            {
                                algorithm = EncryptionAlgorithm.Aes;
                                length = 128;
                            }
                            if (this.SecuritySettings.Level == SecuritySettings.EncLevel.AES_256)
                            {
                                algorithm = EncryptionAlgorithm.Aes;
                                length = 256;
                            }

                            var encryption = new EncryptionSystem(algorithm, length,
                                    this.SecuritySettings.OpenPassword, this.SecuritySettings.MasterPassword,
                                    userAccessPerms);

                            // Writes straight to outPath in the document's current format.
                            pdf.Pack(outPath, pdf.Format, encryption);
                        }
                    }
                }
            }
            catch (Exception ex)
            {
                throw ex;
            }

            // Reached after the encryption-only branch, and when signing was enabled but
            // LoadSettings returned null, so callers get false in both cases.
            return false;
        }

        /// <summary>
        /// Signes the PDF file
        /// </summary>
        /// <param name="input">Genericstream of input PDF file</param>
        /// <param name="output">Generic stream of the signed output PDF file</param>
        /// <param name="password">If the input document is encrypted, open password</param>
        /// <param name="parentForm">Parent window to display possible certificate selection dialog</param>
        /// <returns></returns>
        public bool Sign(Stream input, Stream output, string password = "", Form parentForm = null)
        {
            // Search runs on the input before its bytes are copied, and the bytes are then read
            // from position 0, so the input must be seekable. Dialogs are turned off in
            // LoadSettings for this overload, so only the AskMaster prompt below can appear.
            SearchData searchData = null;

            if (this.AppearanceSettings.UseSearch)
            {
                using (PdfDocument pdf = new PdfDocument(input))
                {
                    searchData = GetSearchData(pdf);
                }
            }

            byte[] ba = new byte[input.Length];
            input.Seek(0, SeekOrigin.Begin);
            input.Read(ba, 0, (int)input.Length);

            PdfSignature pdfSignature = LoadSettings(password, parentForm, ref popupLocation, false);

            if (pdfSignature != null)
            {
                if (Producer.Length > 0)
                    pdfSignature.Producer = Producer;

                if (Application.Length > 0)
                    pdfSignature.Application = Application;

                byte[] result = null;

                // The encryption passwords are saved so they can be put back after the signing
                // attempt, whether it works or fails.
                string upw = pdfSignature.Encryption.UserPassword;
                string opw = pdfSignature.Encryption.OwnerPassword;

                try
                {
                    // This loads the PDF without asking a password - and if a password is missing,
                    // an exception will result with the ApplyDigitalSignature
                    pdfSignature.LoadPdfDocument(ba);
                    // Clear passwords to avoid the call of ApplyDigitalSignature ask a password
                    pdfSignature.Encryption.UserPassword = null;
                    pdfSignature.Encryption.OwnerPassword = null;

                    result = pdfSignature.ApplyDigitalSignature(EncryptOnly, searchData);
                    pdfSignature.Encryption.UserPassword = upw;
                    pdfSignature.Encryption.OwnerPassword = opw;
                }
                catch (Exception ex)
                {
                    pdfSignature.Encryption.UserPassword = upw;
                    pdfSignature.Encryption.OwnerPassword = opw;

                    // Without AskMasterPassword the failure goes to the caller. With it, the typed
                    // password becomes the document password and signing is retried once, this
                    // time with the encryption passwords kept.
                    if (!AskMasterPassword)
                    {
                        throw ex;
                    }
                    else
                    {
                        bool updateLocation = false;
                        AskMaster am = new AskMaster();

                        if (popupLocation != System.Drawing.Point.Empty)
                        {
                            am.StartPosition = FormStartPosition.Manual;
                            am.Location = popupLocation;
                            updateLocation = true;
                        }
                        else if (parentForm != null)
                        {
                            am.Owner = parentForm;
                        }
                        else
                        {
                            am.StartPosition = FormStartPosition.CenterScreen;
                        }

                        if (am.ShowDialog() == DialogResult.OK)
                        {
                            if (updateLocation)
                                popupLocation = am.FinalLocation;

                            pdfSignature.DocumentProperties.Password = am.Password;

                            pdfSignature.LoadPdfDocument(ba);
                            result = pdfSignature.ApplyDigitalSignature(EncryptOnly, searchData);
                        }
                        else
                        {
                            throw ex;
                        }
                    }
                }

                // The signed bytes are written at the output stream's current position; the stream
                // is neither rewound nor closed here.
                output.Write(result, 0, result.Length);

                return true;
            }

            return false;
        }
    }
}
