/*
 * Holds the settings for splitting by text: a wildcard pattern and an optional search rectangle in
 * millimetres from the page's top left, with XML reading and writing. DocumentSplitter.Process
 * builds the rectangle in inches from LeftIn, TopIn, WidthIn and HeightIn. It uses IsArea to
 * decide whether text chunks are filtered by position, and passes each page's gathered text to
 * IsMatch.
 */
using NETCommon.DataAccessLayer;
using System;
using System.Xml;

namespace renteBex.SplitByText
{
    /// <summary>
    /// Wraps options governing the text search
    /// </summary>
    public class TextSearchOptions : XmlDataObject
    {
        /// <summary>
        /// Wildcard pattern searched for within a page.
        /// </summary>
        public string Text
        {
            get;
            set;
        }

        #region search region

        /// <summary>
        /// Left and Right bound the area horizontally and Top and Bottom vertically, all in
        /// millimetres; the area counts only when Right exceeds Left and Bottom exceeds Top.
        /// </summary>
        public float Left
        {
            get;
            set;
        }

        public float Top
        {
            get;
            set;
        }

        public float Right
        {
            get;
            set;
        }

        public float Bottom
        {
            get;
            set;
        }

        #endregion

        public bool Enabled
        {
            get;
            set;
        }

        #region internal

        internal float LeftIn
        {
            get
            {
                return Left / (float)25.4;
            }
        }

        internal float TopIn
        {
            get
            {
                return Top / (float)25.4;
            }
        }

        internal float WidthIn
        {
            get
            {
                // Width is derived, not stored: Left 20 and Right 120 give 100 / 25.4, about 3.94
                // inches; a reversed pair gives a negative width, which IsArea rejects.
                return (Right - Left) / (float)25.4;
            }
        }

        internal float HeightIn
        {
            get
            {
                return (Bottom - Top) / (float)25.4;
            }
        }

        public bool IsValid
        {
            get
            {
                return !string.IsNullOrEmpty(Text);
            }
        }

        public bool IsArea
        {
            get
            {
                // Zero on every edge, the constructor and XML default, makes this false, so the
                // whole page's text is searched.
                return ((Right - Left) > 0) && ((Bottom - Top) > 0);
            }
        }

        internal bool IsMatch(string instance)
        {
            // Replacing "\r\n" before the single characters turns a Windows line break into one
            // space rather than two.
            instance = instance.Replace("\r\n", " ");
            instance = instance.Replace("\t", " ");
            instance = instance.Replace("\r", " ");
            instance = instance.Replace("\n", " ");

            return Wildcard.CheckString(instance, Text);
        }

        #endregion

        public TextSearchOptions()
        {
            Enabled = false;
            Text = "";

            Left = 0;
            Top = 0;
            Right = 0;
            Bottom = 0;
        }

        #region XmlDataObject interface

        public override void ReadFromXml(XmlElement el)
        {
            using (ElementRW erw = new ElementRW(el))
            {
                // Missing values fall back to the constructor's defaults: disabled, empty text and
                // a zero area.
                Enabled = erw.GetBool("enabled", false);
                Left = erw.GetFloat("left", 0);
                Top = erw.GetFloat("top", 0);
                Right = erw.GetFloat("right", 0);
                Bottom = erw.GetFloat("bottom", 0);
                Text = erw.GetString("text", "");
            }
        }

        public override void WriteToXml(XmlWriter writer, bool writeElement)
        {
            using (ElementRW erw = new ElementRW(writer, writeElement ? "split-options" : ""))
            {
                erw.WriteBool("enabled", Enabled);
                erw.WriteFloat("left", Left);
                erw.WriteFloat("top", Top);
                erw.WriteFloat("right", Right);
                erw.WriteFloat("bottom", Bottom);
                erw.WriteString("text", Text);
            }
        }

        #endregion
    }
}
