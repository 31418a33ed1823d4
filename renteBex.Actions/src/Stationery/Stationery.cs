/*
 * Models PDF stationery forms that are placed on documents, saves their settings as XML and finds
 * them among the PDF files in a folder. A Stationery picks its working file from a base path plus
 * optional variant files, named by inserting "_01", "_02" or "_03" before the extension and chosen
 * through Subtype. StationeryCollection.ReadFiles scans a folder and merges variant-only files
 * into one entry per base name. It seeds new entries from StationeryDefaults and drops entries
 * whose files are gone. A plugin entry is driven by an object stored in AppDomain data under
 * "StationeryPluginInterface", which StationeryPluginWrapper calls through reflection for the
 * current path and display name.
 */
using System;
using System.Collections.Generic;
using System.Text;
using System.Xml;
using System.IO;
using System.Reflection;
using NETCommon.Shell;
using NETCommon.DataAccessLayer;
using System.Drawing;
using System.Drawing.Imaging;
using PdfNET;
using renteBex.Actions.Properties;
using renteBex.Core;
using System.ComponentModel;


namespace renteBex.Actions.Stationery
{
/// <summary>
/// Horizontal placement of the stationery; written to XML in lowercase and read back
/// case-insensitively.
/// </summary>
public enum HAlign
{
    Left,
    Center,
    Right
}

/// <summary>
/// Vertical placement, stored in XML the same way as HAlign.
/// </summary>
public enum VAlign
{
    Top,
    Center,
    Bottom
}

/// <summary>
/// One stationery form with placement, page-selection and margin settings; the path and subtype
/// queries check the file system on every call, so results follow the files as they are now rather
/// than any cached state.
/// </summary>
public class Stationery : XmlDataObject
{
    /// <summary>
    /// Backing store for FilePath; ignored while IsPlugin is set.
    /// </summary>
    private string _filePath = "";

    /// <summary>
    /// Sets the same defaults that ReadFromXml falls back to for opacity, alignment, last-page
    /// count and flags; FormName starts as the custom form name, so a fresh instance reports
    /// IsCustom.
    /// </summary>
    public Stationery()
    {
        this.FilePath = "";
        this.FirstPageOnly = false;
        this.Opacity = 100;
        this.VAlign = VAlign.Center;
        this.HAlign = HAlign.Center;
        this.OffsetX = this.OffsetY = 0;
        this.FormName = Resources.strCustom;
        this.Subtype = "";
        this.PrinterMargins = new PrinterMargins();
        this.UseSecondPage = false;
        this.UseLastPage = false;
        this.UseLastNPages = 1;
        this.Overlay = false;
        this.SkipDifferentOrientation = false;
        this.SkipPageRange = "";
        this.UseSecondPageColor = this.UseSecondPageBw = this.UseSecondPageLogo = false;
        ForcePageMargins = false;
        AlternateFilePath = "";
        // The action list starts empty and is exposed only through GetActions, which returns this
        // same instance.
        actions = new ActionCollection(false);
    }

    /// <summary>
    /// Names the form after the file, e.g. "C:\Forms\Letter.pdf" gives FormName "Letter", which is
    /// no longer custom unless the file name matches the custom name.
    /// </summary>
    public Stationery(string filePath)
        :this()
    {
        this.FilePath = filePath;
        this.FormName = Path.GetFileNameWithoutExtension(filePath);
    }

    

    public string FilePath
    {
        get
        {
            // A plugin entry ignores the stored path and asks the plugin on each read, so the
            // value can change between reads and is "" when no plugin object is registered or the
            // call fails.
            if(IsPlugin)
            {
                return StationeryPluginWrapper.GetCurrentStationeryPath();
            }
            return _filePath;
        }
        
        set { _filePath = value; }
    }

    public string AlternateFilePath { get; set; }
    private string _formName = "";
    
    /// <summary>
    /// Returns the literal keys "color", "bw" and "logo" for each variant file that exists; a
    /// custom form yields an empty array.
    /// </summary>
    [Obsolete()]
    public string[] GetSubtypes()
    {
        List<string> subtypes = null;
        {
            subtypes = new List<string>();

            if(HasColor)
                subtypes.Add("color");

            if(HasBW)
                subtypes.Add("bw");

            if(HasLogoOnly)
                subtypes.Add("logo");
        }
        return subtypes.ToArray();
    }

    /// <summary>
    /// Runs the same existence checks as GetSubtypes, but in logo, color, bw order, and wraps the
    /// resource-defined names that IsColor, IsBw and IsLogoOnly compare against.
    /// </summary>
    public StationerySubtype[] GetSubtypesEx()
    {
        List<StationerySubtype> subtypes = new List<StationerySubtype>();
        if (this.HasLogoOnly)
            subtypes.Add(new StationerySubtype(Resources.strLogo));
        if(this.HasColor)
            subtypes.Add(new StationerySubtype(Resources.strColor));
        if (this.HasBW)
            subtypes.Add(new StationerySubtype(Resources.strBw));

        return subtypes.ToArray();

    }

    public bool HasSubtypes()
    {
        // Probes up to three files on disk on each call.
        return GetSubtypes().Length != 0;
    }


    public bool IsCustom
    {
        get
        {
            // Compared case-insensitively; a custom form never reports variant files, so its path
            // lookups fall back to NormalPath.
            return FormName.ToLower() == Resources.strCustom.ToLower();
        }
    }

    public string FormName
    {
        get
        {
            // For a plugin the name starts with "Plugin:", which StationeryCollection.ReadFiles
            // and FindByName use to recognise plugin entries.
            if (IsPlugin)
            {
                return "Plugin:" + StationeryPluginWrapper.GetCurrentStationeryDisplayName();
            }
            return _formName; }
        set { _formName = value; }
    }

    /// <summary>
    /// Set only from XML or by AddPluginStationery; it switches FilePath and FormName over to the
    /// plugin.
    /// </summary>
    public bool IsPlugin { get; internal set; }

    public int Opacity { get; set; }

    public bool FirstPageOnly { get; set; }

    public HAlign HAlign { get; set; }
    
    public VAlign VAlign { get; set; }

    public float OffsetX { get; set; }

    public float OffsetY { get; set; }

    
    public string Subtype { get; set; }

    public bool UseSecondPage { get; set; }

    public bool Overlay { get; set; }

    public bool ForcePageMargins { get; set; }

    public bool SkipDifferentOrientation { get; set; }

    public string SkipPageRange { get; set; }

    public bool UseSecondPageColor { get; set; }

    public bool UseSecondPageBw { get; set; }

    public bool UseSecondPageLogo { get; set; }



    public bool UseLastPage { get; set; }
    /// <summary>
    /// Defaults to 1 in both the constructor and ReadFromXml.
    /// </summary>
    public int UseLastNPages { get; set; }
    #region stationery path info
    /// <summary>
    /// Builds a variant path by inserting "_" plus the type before the last dot, e.g.
    /// "C:\Forms\Letter.pdf" with "02" gives "C:\Forms\Letter_02.pdf"; with no dot at all the
    /// result is "".
    /// </summary>
    private string MakeTypePath(string type)
    {
        int n = FilePath.LastIndexOf('.');
        if (n < 0)
            return "";
        return FilePath.Insert(n, "_" + type);
    }
    /// <summary>
    /// Backed by the "_02" file; false for custom forms whatever files exist.
    /// </summary>
    public bool HasColor
    {
        get
        {
            if (IsCustom)
                return false;
            return FileName.SafeFileExists(MakeTypePath("02"));
        }
    }
    public bool HasBW
    {
        get
        {
            if (IsCustom)
                return false;
            return FileName.SafeFileExists(MakeTypePath("03"));
        }
    }
    public bool HasLogoOnly
    {
        get
        {
            if (IsCustom)
                return false;
            return FileName.SafeFileExists(MakeTypePath("01"));
        }
    }
    #endregion
    /// <summary>
    /// True only when the base file itself exists, whatever the variants.
    /// </summary>
    public bool FileExists 
    {
        get
        {
            return FileName.SafeFileExists(FilePath);
        }
    }   
    /// <summary>
    /// Marks a form that exists only as variant files, as StationeryCollection.ReadFiles builds for
    /// a base name that has no base PDF.
    /// </summary>
    public bool SubtypesOnly
    {
        get
        {
            return !FileExists && (HasColor || HasBW || HasLogoOnly);
        }
    }
    public string NormalPath
    {
        get
        {
            return FilePath;
        }
    }
    public string ColorPath
    {
        get
        {
            return MakeTypePath("02");
        }
    }
    public string BWPath
    {
        get
        {
            return MakeTypePath("03");
        }
    }
    public string LogoOnlyPath
    {
        get
        {
            return MakeTypePath("01");
        }
    }
    /// <summary>
    /// Custom forms use the base path; otherwise the first variant whose name matches Subtype and
    /// whose file exists wins, else the base path.
    /// </summary>
    public string GetFilePath()
    {
        if (IsCustom)
            return NormalPath;

        if (IsColor())
            return ColorPath;

        if (IsBw())
            return BWPath;

        if (IsLogoOnly())
            return LogoOnlyPath;

        return NormalPath;
    }
    /// <summary>
    /// Needs both a non-empty path and an existing file, so a stale alternate path counts as
    /// absent.
    /// </summary>
    public bool HasAltFilePath()
    {
        return !string.IsNullOrEmpty(AlternateFilePath) && FileName.SafeFileExists(AlternateFilePath);
    }
    
    /// <summary>
    /// Created once in the constructor and only changed in place, e.g. by ReadFromXml and
    /// ReadFiles.
    /// </summary>
    public PrinterMargins PrinterMargins { get; private set; }


    /// <summary>
    /// Appends a localized label when Subtype is set, e.g. FormName "Letter" with Subtype "BW"
    /// becomes "Letter - " plus the bw label; any other non-empty subtype still adds " - " with an
    /// empty label.
    /// </summary>
    public string DisplayName
    {
        get
        {
            string str = FormName;
            if (Subtype != null && Subtype != "")
            {
                string subtypeStr = "";
                if (Subtype.ToLower() == "color")
                {
                    subtypeStr = renteBex.Actions.Properties.Resources.strColorLabel;
                }
                else if (Subtype.ToLower() == "bw")
                {
                    subtypeStr = renteBex.Actions.Properties.Resources.strBwLabel;
                }
                else if (Subtype.ToLower() == "logo")
                {
                    subtypeStr = renteBex.Actions.Properties.Resources.strLogoLabel;
                }

                str += " - " + subtypeStr;
            }
            return str;
        }
    }
    public override string ToString()
    {
        return FormName;
    }
    #region IXmlable Members

    /// <summary>
    /// Keys match WriteToXml one for one and missing values take the listed defaults; alignment
    /// text that names no enum member makes Enum.Parse throw.
    /// </summary>
    public override void ReadFromXml(XmlElement el)
    {
        ElementRW rw = new ElementRW(el);
        this.FilePath = rw.GetString("filepath");
        this.AlternateFilePath = rw.GetString("alt-filepath");
        this.Opacity = rw.GetInt32("opacity", 100);
        this.FirstPageOnly = rw.GetBool("firstpageonly");
        this.OffsetX = rw.GetFloat("offsetx");
        this.OffsetY = rw.GetFloat("offsety");
        this.HAlign = (HAlign)Enum.Parse(typeof(HAlign), rw.GetString("halign", "center"), true);
        this.VAlign = (VAlign)Enum.Parse(typeof(VAlign), rw.GetString("valign", "center"), true);
        this.FormName = rw.GetString("name", "Custom");
        this.Subtype = rw.GetString("sub-type", "");
        // Without a printer-margins child the existing margins object keeps its current values.
        if(el["printer-margins"]!=null)
            PrinterMargins.ReadFromXml(el["printer-margins"]);
        this.UseSecondPage = rw.GetBool("usesecondpage", false);
        this.Overlay = rw.GetBool("overlay", false);
        this.UseLastPage = rw.GetBool("uselastpage", false);
        this.UseLastNPages = rw.GetInt32("uselastNpage", 1);
        this.UseSecondPageColor = rw.GetBool("use2ndColor", false);
        this.UseSecondPageBw = rw.GetBool("use2ndBw", false);
        this.UseSecondPageLogo = rw.GetBool("use2ndLogo", false);
        this.ForcePageMargins = rw.GetBool("force-margins", false);
        this.SkipDifferentOrientation = rw.GetBool("skip-different-orientation", false);
        this.SkipPageRange = rw.GetString("skip-page-range", "");
        // Read last; FilePath and FormName were stored in their backing fields above, but while
        // IsPlugin is true their getters return plugin values instead.
        IsPlugin = rw.GetBool("is-plugin", false);
    }

    public override void WriteToXml(XmlWriter writer, bool writeElement)
    {
        // With writeElement false the values are written into whatever element the caller has
        // open.
        using (ElementRW rw = new ElementRW(writer, writeElement ? "stationery" : ""))
        {
            // Written through the getter, so a plugin entry stores the plugin's current path
            // rather than the backing field.
            rw.WriteString("filepath", FilePath);
            rw.WriteString("alt-filepath", AlternateFilePath);
            rw.WriteInt32("opacity", Opacity);
            rw.WriteBool("firstpageonly", FirstPageOnly);
            rw.WriteFloat("offsetx", OffsetX);
            rw.WriteFloat("offsety", OffsetY);
            rw.WriteString("halign", HAlign.ToString().ToLower());
            rw.WriteString("valign", VAlign.ToString().ToLower());
            rw.WriteString("name", FormName);
            rw.WriteString("sub-type", Subtype);

            // Margins go straight to the writer as their own child element inside the stationery
            // element.
            PrinterMargins.WriteToXml(writer, true);
            rw.WriteBool("usesecondpage", UseSecondPage);
            rw.WriteBool("uselastpage", UseLastPage);
            rw.WriteInt32("uselastNpage", UseLastNPages);
            rw.WriteBool("overlay", Overlay);
            rw.WriteBool("use2ndColor", UseSecondPageColor);
            rw.WriteBool("use2ndBw", UseSecondPageBw);
            rw.WriteBool("use2ndLogo", UseSecondPageLogo);
            rw.WriteBool("force-margins", ForcePageMargins);
            rw.WriteBool("skip-different-orientation", SkipDifferentOrientation);
            rw.WriteString("skip-page-range", SkipPageRange);
            rw.WriteBool("is-plugin", IsPlugin);
        }
    }

    #endregion

    /// <summary>
    /// Returns the first page size in millimetres, or an empty size when the file cannot be opened
    /// or read, so callers cannot tell a missing file from a zero-sized page.
    /// </summary>
    public SizeF GetStationerySize(string filePath)
    {
        try
        {
            using (PdfDocument pdf = PdfDocument.Open(filePath, true))
            {
                return pdf.GetPageSizeMM(1, false);
            }
        }
        catch
        {
            return Size.Empty;
        }
    }

    /// <summary>
    /// Also reports the page count, and whether the first page is rotated, found by comparing the
    /// size read with the second argument false and with it true; any failure leaves rotated false
    /// and pageCount 0.
    /// </summary>
    public SizeF GetStationerySize(string filePath, out bool rotated, out int pageCount)
    {
        rotated = false;
        pageCount = 0;
        try
        {
            using (PdfDocument pdf = PdfDocument.Open(filePath, true))
            {
                SizeF sz = pdf.GetPageSizeMM(1, false);
                SizeF sz2 = pdf.GetPageSizeMM(1, true);
                pageCount = pdf.PageCount;
                if (sz.Width != sz2.Width || sz.Height != sz2.Height)
                {
                    rotated = true;
                }
                return sz;
            }
        }
        catch
        {
            return Size.Empty;
        }
    }

    public SizeF GetStationerySize()
    {
        return GetStationerySize(GetPathForStationery());
    }

    /// <summary>
    /// Makes the same kind of choice as GetFilePath but checks bw before color and has no custom
    /// short-circuit; custom forms still end on FilePath because their Has checks are false.
    /// </summary>
    public string GetPathForStationery()
    {
        if (IsBw())
            return BWPath;

        if (IsColor())
            return ColorPath;

        if (IsLogoOnly())
            return LogoOnlyPath;

        return FilePath;
    }

    /// <summary>
    /// Subtype must equal the resource name exactly and the "_03" file must exist.
    /// </summary>
    public bool IsBw()
    {
        return (Subtype == Resources.strBw && HasBW);
    }

    public bool IsColor()
    {
        return (Subtype == Resources.strColor && HasColor);
    }

    public bool IsLogoOnly()
    {
        return (Subtype == Resources.strLogo && HasLogoOnly);
    }

    /// <summary>
    /// First clears a subtype whose variant file has vanished; then, for a form that has only
    /// variant files and no subtype, picks the first one available in color, bw, logo order.
    /// Example: only "Letter_03.pdf" exists and Subtype is empty, so Subtype becomes "bw".
    /// </summary>
    public void AdjustSubtype()
    {
        if (Subtype == Resources.strColor && !HasColor)
            Subtype = "";
        else if (Subtype == Resources.strBw && !HasBW)
            Subtype = "";
        else if (Subtype == Resources.strLogo && !HasLogoOnly)
            Subtype = "";

        if (SubtypesOnly && string.IsNullOrEmpty(Subtype))
        {
            if (HasColor)
                Subtype = "color";
            else if (HasBW)
                Subtype = "bw";
            else if (HasLogoOnly)
                Subtype = "logo";
        }

    }

    /// <summary>
    /// True only when st names a variant through the resource strings and that variant's file
    /// exists.
    /// </summary>
    public bool HasSubtype(string st)
    {
        if (st == Resources.strColor && HasColor)
            return true;

        if (st == Resources.strBw && HasBW)
            return true;

        if (st == Resources.strLogo && HasLogoOnly)
            return true;
        return false;
    }

    /// <summary>
    /// Uses the variant file for the given subtype name if it exists, else the base file; the
    /// rotation flag is computed but not returned.
    /// </summary>
    public SizeF GetPageSize(string subtype, out int pageCount)
    {
        pageCount = 0;
        
        string path;


        bool rotated = false;

        if (subtype == Resources.strColor && HasColor)
            path = ColorPath;
        else if (subtype == Resources.strBw && HasBW)
            path = BWPath;
        else if (subtype == Resources.strLogo && HasLogoOnly)
            path = LogoOnlyPath;
        else
            path = NormalPath;
        return GetStationerySize(path, out rotated, out pageCount);

    }

    public SizeF GetPageSize(string subtype, out bool rotated, out int pageCount)
    {
        string path;

        if (subtype == Resources.strColor && HasColor)
            path = ColorPath;
        else if (subtype == Resources.strBw && HasBW)
            path = BWPath;
        else if (subtype == Resources.strLogo && HasLogoOnly)
            path = LogoOnlyPath;
        else
            path = NormalPath;
        return GetStationerySize(path, out rotated, out pageCount);

    }

    /// <summary>
    /// Chooses the per-variant flag by name alone, without checking that the variant file exists;
    /// any other value selects UseSecondPage.
    /// </summary>
    public bool GetUse2ndPage(string subtype)
    {
        if (subtype == Resources.strColor)
            return UseSecondPageColor;
        if (subtype == Resources.strBw)
            return UseSecondPageBw;
        if (subtype == Resources.strLogo)
            return UseSecondPageLogo;
        return UseSecondPage;
    }

    
    /// <summary>
    /// Uses the current Subtype only when its variant file exists; a subtype with no file falls
    /// back to UseSecondPage.
    /// </summary>
    public bool GetUse2ndPage()
    {
        if (IsColor())
            return UseSecondPageColor;
        if (IsBw())
            return UseSecondPageBw;
        if (IsLogoOnly())
            return UseSecondPageLogo;
        return UseSecondPage;
    }

    /// <summary>
    /// Like GetUse2ndPage, but reads the flag for the current Subtype even when its file is
    /// missing.
    /// </summary>
    public bool GetUse2ndPageNoCheck()
    {
        if (Subtype == Resources.strColor)
            return UseSecondPageColor;
        if (Subtype == Resources.strBw)
            return UseSecondPageBw;
        if (Subtype == Resources.strLogo)
            return UseSecondPageLogo;
        return UseSecondPage;
    }


    /// <summary>
    /// Mirror of GetUse2ndPage(string): an unknown or empty subtype sets the base flag.
    /// </summary>
    public void SetUse2ndPage(bool use, string subtype)
    {
        if (subtype == Resources.strColor)
            UseSecondPageColor = use;
        else if (subtype == Resources.strBw)
            UseSecondPageBw = use;
        else if (subtype == Resources.strLogo)
            UseSecondPageLogo = use;
        else
            UseSecondPage = use;
    }

    public ActionCollection GetActions()
    {
        return actions;
    }
    private ActionCollection actions;

    /// <summary>
    /// Builds a sibling path, e.g. FilePath "C:\Forms\Letter.pdf" with "Invoice" gives
    /// "C:\Forms\Invoice.pdf".
    /// </summary>
    public string GetPath(string typeForm)
    {
        return Path.Combine(Path.GetDirectoryName(FilePath), typeForm + ".pdf");
    }

    /// <summary>
    /// Does nothing for entries that are not plugins; for a plugin it asks the registered plugin
    /// object to run its configuration.
    /// </summary>
    public void PluginConfigure()
    {
        if (!IsPlugin)
            return;

        StationeryPluginWrapper.Configure();
    }

    internal object pluginInterface;

}

/// <summary>
/// Ordered list of stationeries serialized under "stationeries" and "stationery" elements; Folder
/// is the directory that ReadFiles scans.
/// </summary>
public class StationeryCollection : XmlDataObjectsEx<Stationery>
{
    public string Folder { get; set; }
    public StationeryCollection(string folder)
        :base()
    {
        this.Folder = folder;
    }

    protected override string ElementName
    {
        get { return "stationery"; }
    }

    protected override string CollectionName
    {
        get { return "stationeries"; }
    }

    public override Stationery CreateElement()
    {
        return new Stationery();
    }

    
    public void ReadFiles(string newFolder, StationeryDefaults defaults)
    {
        this.Folder = newFolder;
        ReadFiles(defaults);
    }

    /// <summary>
    /// Case-sensitive suffix test on a name without extension, e.g. "Letter_02" is a variant, while
    /// "Letter_2" and "Letter_02a" are not.
    /// </summary>
    public bool IsSubtype(string fileName)
    {
        if (fileName.EndsWith("_01") || fileName.EndsWith("_02") || fileName.EndsWith("_03"))
            return true;
        return false;
    }

    /// <summary>
    /// Empty or unparseable text falls back to Center instead of throwing.
    /// </summary>
    private static HAlign HAlignFromStr(string str)
    {
        try
        {
            if (string.IsNullOrEmpty(str))
                return HAlign.Center;
            return (HAlign)Enum.Parse(typeof(HAlign), str, true);
        }
        catch { return HAlign.Center;}
    }

    private static VAlign VAlignFromStr(string str)
    {
        try
        {
            if (string.IsNullOrEmpty(str))
                return VAlign.Center;
            return (VAlign)Enum.Parse(typeof(VAlign), str, true);
        }
        catch { return VAlign.Center;}
    }


    /// <summary>
    /// Matches the list to the PDFs in Folder: entries found by name keep their settings, new files
    /// become entries seeded from defaults, and entries with no files left are dropped.
    /// Directory.GetFiles throws if Folder does not exist.
    /// </summary>
    public void ReadFiles(StationeryDefaults defaults)
    {
        // Lowercased base names that already have an entry built from variant files, so
        // "Letter_01" and "Letter_02" produce one entry.
        List<string> subtypesDone = new List<string>();
        for (int i = this.Count - 1; i >= 0; i--)
        {
            // Plugin entries report a FormName starting with "Plugin:", so they are cleared here
            // before rebuilding; AddPluginStationery adds one back at the end if a plugin is
            // registered.
            if (this[i].FormName.StartsWith("Plugin:"))
                this.RemoveAt(i);
        }

        string[] files = Directory.GetFiles(this.Folder, "*.pdf");
        foreach (string fileName in files)
        {
            string fileNameOnly = Path.GetFileNameWithoutExtension(fileName);

            string form = fileNameOnly;
            string path = fileName;
            // A variant file is skipped when its base PDF exists, because the base file yields the
            // entry. Otherwise "Letter_03.pdf" on its own creates entry "Letter" whose FilePath is
            // the absent "Letter.pdf", so the entry reports SubtypesOnly.
            if (IsSubtype(fileNameOnly))
            {
                int ind = fileNameOnly.LastIndexOf('_');
                string fnOnly = fileNameOnly.Substring(0, ind);
                if (subtypesDone.Contains(fnOnly.ToLower()))
                    continue;
                string norPath = Path.Combine(this.Folder, fnOnly + ".pdf");
                if (FileName.SafeFileExists(norPath))
                    continue;
                else
                {
                    form = fnOnly;
                    path = norPath;
                    subtypesDone.Add(fnOnly.ToLower());
                }
            }

            // Case-insensitive lookup; an entry that is already present, e.g. one loaded from XML,
            // is left untouched.
            Stationery stat = FindByName(form);
            if (stat == null)
            {
                stat = new Stationery()
                {
                    FormName = form,
                    FilePath = path
                };

                stat.UseSecondPage = defaults.UseSecondPage;
                // All four second-page flags take the same single default.
                stat.UseSecondPageBw = defaults.UseSecondPage;
                stat.UseSecondPageColor = defaults.UseSecondPage;
                stat.UseSecondPageLogo = defaults.UseSecondPage;
                stat.Overlay = defaults.Overlay;
                stat.HAlign = HAlignFromStr(defaults.HorzAlign);
                stat.VAlign = VAlignFromStr(defaults.VertAlign);
                stat.OffsetX = defaults.HorzOffset;
                stat.OffsetY = defaults.VertOffset;
                stat.ForcePageMargins = defaults.UsePageMargins;
                stat.PrinterMargins.Left = defaults.LeftMargin;
                stat.PrinterMargins.Top = defaults.TopMargin;
                stat.PrinterMargins.Bottom = defaults.BottomMargin;
                stat.PrinterMargins.Right = defaults.RightMargin;
                stat.PrinterMargins.Enabled = defaults.UsePageMargins;

                this.Add(stat);

            }

        }
        // Runs backwards so that RemoveAt does not shift entries still to be visited.
        for (int i = this.Count - 1; i >= 0; i--)
        {
            if (!this[i].IsPlugin)
            {
                // Keeps entries whose base file or any variant exists; AdjustSubtype then points a
                // subtype-only entry at an existing variant.
                if (this[i].SubtypesOnly || this[i].FileExists)
                {
                    this[i].AdjustSubtype();

                    if (this[i].SubtypesOnly && string.IsNullOrEmpty(this[i].Subtype))
                    {
                        this.RemoveAt(i);
                    }
                }
                else
                {
                    this.RemoveAt(i);

                }
            }
        }

        AddPluginStationery();
    }


    /// <summary>
    /// Case-insensitive exact match on FormName, except that any name starting with "plugin:"
    /// returns the first plugin entry; the list is walked in order, so an earlier exact match wins.
    /// Returns null when nothing matches.
    /// </summary>
    public Stationery FindByName(string name)
    {
        foreach (Stationery p in this)
        {
            if(name.ToLower().StartsWith("plugin:") && p.IsPlugin)
                return p;


            if (p.FormName.ToLower() == name.ToLower())
                return p;
        }
        return null;
    }

    /// <summary>
    /// Uses the same comparison as FindByName.
    /// </summary>
    public Stationery FindByIdOrName(string idOrName)
    {
        foreach (Stationery p in this)
        {
            if (idOrName.ToLower().StartsWith("plugin:") && p.IsPlugin)
                return p;
            if (p.FormName.ToLower() == idOrName.ToLower())
                return p;
        }
        return null;
    }


    /// <summary>
    /// Keeps the plugin entry in step with the registered plugin object: without the object, the
    /// first plugin entry is removed and null is returned; with it, the first plugin entry is
    /// returned, or a new one is added.
    /// </summary>
    public Stationery AddPluginStationery()
    {
        object obj = AppDomain.CurrentDomain.GetData("StationeryPluginInterface");
        if (obj == null)
        {
            Stationery existing = null;
            foreach (Stationery s in this)
            {
                if (s.IsPlugin)
                {
                    existing = s;
                    break;
                }
            }

            if (existing != null)
                this.Remove(existing);

            return null;
        }
        else
        {
            Stationery plugin = null;
            foreach (Stationery s in this)
            {
                if (s.IsPlugin)
                {
                    plugin = s;
                    break;
                }
            }
            if (plugin == null)
            {

                plugin = new Stationery()
                {
                    IsPlugin = true
                };

                this.Add(plugin);
            }

            return plugin;
        }
    }

}

/// <summary>
/// Late-bound calls to the plugin object stored in AppDomain data under
/// "StationeryPluginInterface", looked up again on every call; members are found by name through
/// reflection, and every failure is swallowed.
/// </summary>
public class StationeryPluginWrapper
{
    public static string GetCurrentStationeryDisplayName()
    {
        try
        {
            object obj = AppDomain.CurrentDomain.GetData("StationeryPluginInterface");
            if (obj == null)
                return "";

            // Reads a public instance property by name; a missing member or a result that is not a
            // string ends in the catch and yields "".
            return (string)obj.GetType().InvokeMember("CurrentStationeryDisplayName", BindingFlags.Public | BindingFlags.Instance | BindingFlags.GetProperty, null, obj, null);
        }
        catch { return ""; }
    }

    public static string GetCurrentStationeryPath()
    {
        try
        {
            object obj = AppDomain.CurrentDomain.GetData("StationeryPluginInterface");
            if (obj == null)
                return "";

            return (string)obj.GetType().InvokeMember("CurrentStationeryPath", BindingFlags.Public | BindingFlags.Instance | BindingFlags.GetProperty, null, obj, null);
        }
        catch { return ""; }
    }

    /// <summary>
    /// Invokes the plugin's parameterless Init method when a plugin object is registered.
    /// </summary>
    public static void Init()
    {
        try
        {
            object obj = AppDomain.CurrentDomain.GetData("StationeryPluginInterface");
            if (obj == null)
                return;

            obj.GetType().InvokeMember("Init", BindingFlags.Public | BindingFlags.Instance | BindingFlags.InvokeMethod, null, obj, null);
        }
        catch { }
    }

    public static void Configure()
    {
        try
        {
            object obj = AppDomain.CurrentDomain.GetData("StationeryPluginInterface");
            if (obj == null)
                return;

            obj.GetType().InvokeMember("Configure", BindingFlags.Public | BindingFlags.Instance | BindingFlags.InvokeMethod, null, obj, null);
        }
        catch { }
    }

}

/// <summary>
/// Settings that ReadFiles applies to stationeries it finds for the first time in the folder;
/// entries already in the collection keep their own values.
/// </summary>
public class StationeryDefaults
{
    public StationeryDefaults()
    {
        // Second-page use is on by default; the alignment strings stay null and so map to Center,
        // and offsets and margins start at 0.
        UseSecondPage = true;
        Overlay = false;
        UsePageMargins = false;
    }
    public bool UseSecondPage { get; set; }
    public bool Overlay { get; set; }
    public bool UsePageMargins { get; set; }
    public string HorzAlign { get; set; }
    public string VertAlign { get; set; }
    /// <summary>
    /// Offsets are whole numbers here but are copied into the float OffsetX and OffsetY.
    /// </summary>
    public int HorzOffset { get; set; }
    public int VertOffset { get; set; }
    public int LeftMargin { get; set; }
    public int RightMargin { get; set; }
    public int TopMargin { get; set; }
    public int BottomMargin { get; set; }


}



}
