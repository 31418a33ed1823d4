/*
 * Encrypts the processed document with a user password, an owner password, an algorithm and
 * printing, changing and copying permissions, as one configurable action. The passwords are held
 * in the settings panel's text boxes. The four choices are the selected indexes of its first four
 * combo boxes, so each enum value equals its combo position. Run applies a batch's action
 * definition to the panel first. It then builds an Encryption from the properties, encrypts the
 * given file path, and treats a false result as an error. The XML stores the enum choices as
 * integers and supplies defaults for missing elements.
 */
using System;
using System.Windows.Forms;
using System.Xml;
using NETCommon;
using NETCommon.DataAccessLayer;
using Pdf.Security;

namespace renteBex.Actions.Security
{
    /// <summary>
    /// Encrypts the document with passwords and permissions through Pdf.Security.Encryption. The
    /// settings live in the settings control.
    /// </summary>
    [Action]
    public class SecurityAction : IAction, IDisposable
    {
        const string strDisplayName = "Security";

        /// <summary>
        /// The only store of the settings; the properties read and write its text boxes and combos
        /// directly.
        /// </summary>
        private SettingsControl full;

        public SecurityAction()
        {
            full = new SettingsControl();
            Enabled = true;
            DisplayName = strDisplayName;
            DisabledOptions = new DisabledOptions();
        }

        #region IAction Members

        public int SortOrder
        {
            get { return 56; }
        }

        public bool ModifyDocument
        {
            // True because, unlike Run and SaveAs, this action changes the document it is given.
            get { return true; }
        }

        public string RelevantInfo
        {
            // The chosen algorithm's enum name serves as the action's detail.
            get { return Algorithm.ToString(); }
        }

        public string DisplayName { get; set; }

        public bool Enabled { get; set; }

        public Guid Guid
        {
            get { return new Guid("{9537D046-83D1-48F3-B7E0-A89D64DD412B}"); }
        }

        public string Name
        {
            get { return "Security"; }
        }

        public string Description
        {
            get { return "Encrypt the document with passwords and permissions"; }
        }

        public Control ReducedUI
        {
            get { return null; }
        }

        public Control FullUI
        {
            get { return full; }
        }

        public void Init()
        {
        }

        public void Run(string filePath, ActionContext context)
        {
            try
            {
                Log.Information(new renteBexLogEntry { FilePath = filePath, Format = "Security" });
                // In a batch the definition replaces the panel's settings first.
                if (context.IsBatch && !string.IsNullOrEmpty(context.ActionDefinition))
                {
                    XmlElement el = context.CreateActionDefinitionElement();
                    if (el == null)
                        throw new ActionException("The action definition could not be read.");
                    ReadFromXml(el);
                }
                // The properties are read only after the definition has been applied, so a batch's
                // passwords and permissions replace the panel's. Encrypt is given only the
                // document path.
                Encryption enc = new Encryption { UserPassword = UserPassword, OwnerPassword = OwnerPassword, Algorithm = Algorithm };
                enc.AllowPrinting(Printing);
                enc.AllowChanges(Changes);
                enc.AllowCopying(Copying);
                // A false result becomes an ActionException, which the catch below logs and
                // rethrows.
                if (!enc.Encrypt(filePath))
                    throw new ActionException("The document could not be encrypted.");
                Log.Information(new renteBexLogEntry { FilePath = filePath, Format = "After Security" });
            }
            catch (Exception ex)
            {
                Log.Error(new renteBexLogEntry { FilePath = filePath, Format = "Security failed", Exception = ex });
                throw;
            }
        }

        public void Done()
        {
        }

        public void SetProperty(string name, object value)
        {
            new Reflection(this)[name] = value;
        }

        public object GetProperty(string name)
        {
            return new Reflection(this)[name];
        }

        #endregion IAction Members

        #region IXmlSerializer Members

        public bool TryReadFromXml(XmlElement el)
        {
            // Compares without regard to case; an element with no type element is refused.
            return el["type"] != null && el["type"].InnerText.ToLower() == Name.ToLower();
        }

        public void ReadFromXml(XmlElement el)
        {
            ElementRW r = new ElementRW(el);
            Enabled = r.GetBool("enabled", true);
            DisplayName = r.GetString("displayname", strDisplayName);
            // A missing password element takes the reader's default string.
            UserPassword = r.GetString("user-password");
            OwnerPassword = r.GetString("owner-password");
            // Enums are stored as integers. Missing elements default to AES_128, HighRes printing,
            // AnyExpectExtrPages changes and Full copying. Each value goes straight into a combo's
            // SelectedIndex through the setters below, so an integer outside a combo's item range
            // makes that setter throw ArgumentOutOfRangeException.
            Algorithm = (EncryptionAlgorithm)r.GetInt32("algorithm", (int)EncryptionAlgorithm.AES_128);
            Printing = (EncryptionPrint)r.GetInt32("printing", (int)EncryptionPrint.HighRes);
            Changes = (EncryptionChanges)r.GetInt32("changes", (int)EncryptionChanges.AnyExpectExtrPages);
            Copying = (EncryptionCopy)r.GetInt32("copying", (int)EncryptionCopy.Full);

            if (el["disabled-options"] != null)
                DisabledOptions.ReadFromXml(el["disabled-options"]);
            // Runs even when there is no disabled-options element, so the panel always matches
            // DisabledOptions.
            full.DisableControls(DisabledOptions);
        }

        public void WriteToXml(XmlWriter writer, bool writeElement)
        {
            using (ElementRW r = new ElementRW(writer, writeElement ? "action" : ""))
            {
                r.WriteString("type", Name.ToLower());
                r.WriteBool("enabled", Enabled);
                r.WriteString("displayname", DisplayName);
                // Uses the same element names that ReadFromXml reads, so a written definition
                // reads back to the same passwords.
                r.WriteString("user-password", UserPassword);
                r.WriteString("owner-password", OwnerPassword);
                r.WriteInt32("algorithm", (int)Algorithm);
                r.WriteInt32("printing", (int)Printing);
                r.WriteInt32("changes", (int)Changes);
                r.WriteInt32("copying", (int)Copying);
                DisabledOptions.WriteToXml(writer, true);
            }
        }

        #endregion IXmlSerializer Members

        public void Dispose()
        {
            // Any exception from disposing the panel is swallowed, so Dispose itself never throws.
            try { full.Dispose(); } catch { }
        }

        #region Public Properties

        /// <summary>
        /// The password that opens the document; empty opens it without one.
        /// </summary>
        public string UserPassword
        {
            // Reads the text box on every access, so the value is whatever the box shows at that
            // moment.
            get { return full.txtUserPassword.Text; }
            set { full.txtUserPassword.Text = value; }
        }

        /// <summary>
        /// The password that lifts the permissions.
        /// </summary>
        public string OwnerPassword
        {
            get { return full.txtOwnerPassword.Text; }
            set { full.txtOwnerPassword.Text = value; }
        }

        public EncryptionAlgorithm Algorithm
        {
            // Combo 0 lists the algorithms in enum order, so index n is the EncryptionAlgorithm
            // whose value is n. Combos 1 to 3 work the same way for printing, changes and copying.
            get { return (EncryptionAlgorithm)full.Combos[0].SelectedIndex; }
            set { full.Combos[0].SelectedIndex = (int)value; }
        }

        public EncryptionPrint Printing
        {
            get { return (EncryptionPrint)full.Combos[1].SelectedIndex; }
            set { full.Combos[1].SelectedIndex = (int)value; }
        }

        public EncryptionChanges Changes
        {
            get { return (EncryptionChanges)full.Combos[2].SelectedIndex; }
            set { full.Combos[2].SelectedIndex = (int)value; }
        }

        public EncryptionCopy Copying
        {
            get { return (EncryptionCopy)full.Combos[3].SelectedIndex; }
            set { full.Combos[3].SelectedIndex = (int)value; }
        }

        #endregion Public Properties

        public DisabledOptions DisabledOptions { get; private set; }

        public void DisableClientFeatures()
        {
        }
    }
}
