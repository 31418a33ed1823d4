/*
 * Holds the text-search options (phrases, pages, offsets, runtime flag) and moves them to and from
 * a registry key or an XML element. Each Load method calls Clear first, so a value missing from
 * the store falls back to the same defaults the property initializers set. Registry and XML encode
 * the offsets and the phrase list differently, so each Save pairs only with its own Load.
 */
using System;
using System.Xml;
using Microsoft.Win32;
using System.Collections.Generic;

namespace PDFSign
{
  public class SearchSettings
	{
    #region [.props.]

    /// <summary>
    /// Array of strings to search
    /// </summary>
    public string[] Strings { get; set; } = new string[] { "Mit freundlichen Grüßen", "With kind regards" };

    /// <summary>
    /// Pages to search
    /// </summary>
    public string Pages { get; set; } = "1-$";

    /// <summary>
    /// X-axes alignment to center
    /// </summary>
    public float XOffset { get; set; } = 0;

    /// <summary>
    /// Y-axes alignment to center
    /// </summary>
    public float YOffset { get; set; } = 0;

            /// <summary>
            /// run for all objects at run time or config time
            /// </summary>
            public bool Runtime { get; set; } = false;

    #endregion

    #region [.public methods.]
    public void Clear()
    {
      Strings = new string[] { "Mit freundlichen Grüßen", "With kind regards" };
      Pages = "1-$";
      XOffset = 0;
      YOffset = 0;
      Runtime = false;
    }

    /// <summary>
    /// Strings is assigned by reference, so the copy and the original share one array, and changing
    /// an element of it shows in both.
    /// </summary>
    public SearchSettings Copy()
    {
      SearchSettings ss = new SearchSettings();
      ss.Strings = this.Strings;
      ss.Pages = this.Pages;
      ss.XOffset = this.XOffset;
      ss.YOffset = this.YOffset;
      ss.Runtime = Runtime;
      return ss;
    }
    #endregion

    #region [.Registry.]
    public void SaveToRegistry(RegistryKey rk)
    {
      rk.SetValue("pages", Pages);
      // Offsets are stored as whole tenths, truncated toward zero: 2.37 is written as 23 and reads
      // back as 2.3.
      rk.SetValue("offset-x", (int)(XOffset * 10));
      rk.SetValue("offset-y", (int)(YOffset * 10));

            // A leading tab plus a tab before each phrase, so {"Hello","Bye"} becomes
            // "\t\tHello\tBye"; an empty list still writes "\t", which the loader treats
            // differently from a missing value.
            string texts = "\t";
            foreach (string t in Strings)
        texts += "\t" + t;
            rk.SetValue("strings", texts);

            rk.SetValue("runtime", Runtime ? "yes" : "no");
        }

        public void LoadFromRegistry(RegistryKey rk)
        {
            Clear();

            Pages = rk.GetValue("pages", Pages).ToString();

            XOffset = (int)rk.GetValue("offset-x", (int)(XOffset * 10)) / 10f;
            YOffset = (int)rk.GetValue("offset-y", (int)(YOffset * 10)) / 10f;

            List<string> texts = new List<string>();
            // A missing value yields "~", which restores the two default phrases. Otherwise the
            // text is split on tabs and pieces shorter than two characters are skipped, which
            // drops the empty pieces from the leading tabs.
            string strings = rk.GetValue("strings", "~").ToString();
            if (strings.Length > 0)
            {
                if (strings == "~")
                {
                    texts.Add("Mit freundlichen Grüßen");
                    texts.Add("With kind regards");
                }
                else
                {
                    foreach (string s in strings.Split('\t'))
                        if (s.Length > 1)
                            texts.Add(s);
                }
            }
            Strings = texts.ToArray();

            Runtime = rk.GetValue("runtime", "no").ToString() == "yes";
        }
    #endregion

    #region [.XmlElement.]
    /// <summary>
    /// "save" the settings to XML element
    /// </summary>
    public void SaveToXmlElement(XmlElement xe)
    {
      XmlHelper.AddAttribute(xe, "pages", Pages);
      XmlHelper.AddAttribute(xe, "offset-x", XOffset);
      XmlHelper.AddAttribute(xe, "offset-y", YOffset);

      XmlElement xs = xe.OwnerDocument.CreateElement("strings");
      xe.AppendChild(xs);
      // Empty phrases are skipped without advancing n, so the attribute numbers stay contiguous,
      // as the loader expects.
      int n = 1;
      foreach (string t in Strings)
        if (t.Length > 0)
        {
          XmlHelper.AddAttribute(xs, "string-" + n.ToString(), t);
          n++;
        }

            XmlHelper.AddAttribute(xe, "runtime", Runtime);
    }

    /// <summary>
    /// read the settings from XML file
    /// </summary>
    public void LoadFromXmlElement(XmlElement xe)
    {
      Clear();

      Pages = XmlHelper.GetAttribute(xe, "pages", Pages);
            XOffset = XmlHelper.GetAttribute(xe, "offset-x", XOffset);
            YOffset = XmlHelper.GetAttribute(xe, "offset-y", YOffset);

      List<string> texts = new List<string>();
      XmlElement xs = xe["strings"];
      if (xs != null)
      {
        int n = 1;
                // Reading stops at the first missing or empty string-n attribute, so a gap in the
                // numbering ends the list.
                while (true)
                {
                    string s = XmlHelper.GetAttribute(xs, "string-" + n.ToString(), "");
                    if (s.Length == 0)
                        break;
                    texts.Add(s);
                    n++;
        }
      }
      else
      {
                // Only a missing strings child gives the defaults; a strings child with no
                // attributes gives an empty list.
                texts.Add("Mit freundlichen Grüßen");
                texts.Add("With kind regards");
      }
      Strings = texts.ToArray();

            Runtime = XmlHelper.GetAttribute(xe, "runtime", Runtime);
        }
    #endregion
  }
}
