/*
 * Reads and writes typed values as string attributes of an XmlElement, with an AddAttribute and
 * GetAttribute overload for each value type. Every writer goes through the string AddAttribute,
 * which creates or overwrites the attribute. Every reader goes through the string GetAttribute,
 * which returns the given default when the attribute is absent. The non-string getters first
 * format their default the way the writer would, so present and missing attributes share one parse
 * path.
 */
using System;
using System.Xml;
using System.Drawing;
using System.Globalization;

namespace PDFSign
{
    public class XmlHelper
    {
        public static void AddAttribute(XmlElement e, String att, String val)
        {
            // Reuses an existing attribute of that name, so repeated writes overwrite the value
            // rather than add a duplicate.
            XmlAttribute a = e.Attributes[att];
            if (a == null)
            {
                a = e.OwnerDocument.CreateAttribute(att);
                e.Attributes.Append(a);
            }
            a.Value = val;
        }

        public static String GetAttribute(XmlElement e, String att, String val)
        {
            // An attribute that is present but has an empty value still wins over the default.
            if (e.HasAttribute(att)) val = e.Attributes[att].Value;
            return val;
        }
        public static void AddAttribute(XmlElement e, String att, bool val)
        {
            // Booleans are stored as "yes" or "no".
            AddAttribute(e, att, val ? "yes" : "no");
        }
        public static void AddAttribute(XmlElement e, String att, int val)
        {
            AddAttribute(e, att, val.ToString());
        }
        public static void AddAttribute(XmlElement e, String att, float val)
        {
            AddAttribute(e, att, val.ToString(CultureInfo.InvariantCulture.NumberFormat));
        }
        public static void AddAttribute(XmlElement e, String att, Color val)
        {
            AddAttribute(e, att, ColorTranslator.ToHtml(val));
        }
        public static Color GetAttribute(XmlElement e, String att, Color val)
        {
            // Colors are stored in HTML form such as "#FF8000" or a known color name. The default
            // is converted to that form and back, so its alpha is not kept.
            return ColorTranslator.FromHtml(GetAttribute(e, att, ColorTranslator.ToHtml(val)));
        }
        public static void AddAttribute(XmlElement e, String att, RectangleF val)
        {
            // Stored as "Left;Top;Width;Height" with invariant numbers, so RectangleF(1.5, 2, 10,
            // 20) becomes "1.5;2;10;20".
            String str = val.Left.ToString(CultureInfo.InvariantCulture.NumberFormat) + ";" +
            val.Top.ToString(CultureInfo.InvariantCulture.NumberFormat) + ";" +
            val.Width.ToString(CultureInfo.InvariantCulture.NumberFormat) + ";" +
            val.Height.ToString(CultureInfo.InvariantCulture.NumberFormat);
            AddAttribute(e, att, str);
        }
        public static void AddAttribute(XmlElement e, String att, SizeF val)
        {
            String str = val.Width.ToString(CultureInfo.InvariantCulture.NumberFormat) + ";" +
            val.Height.ToString(CultureInfo.InvariantCulture.NumberFormat);
            AddAttribute(e, att, str);
        }
        public static RectangleF GetAttribute(XmlElement e, String att, RectangleF val)
        {
            string str = val.Left.ToString(CultureInfo.InvariantCulture.NumberFormat) + ";" +
            val.Top.ToString(CultureInfo.InvariantCulture.NumberFormat) + ";" +
            val.Width.ToString(CultureInfo.InvariantCulture.NumberFormat) + ";" +
            val.Height.ToString(CultureInfo.InvariantCulture.NumberFormat);
            // A stored value with fewer than four parts throws IndexOutOfRangeException, and a
            // non-numeric part makes float.Parse throw FormatException.
            string[] strNew = GetAttribute(e, att, str).Split(';');
            return new RectangleF(
                float.Parse(strNew[0], CultureInfo.InvariantCulture.NumberFormat),
                float.Parse(strNew[1], CultureInfo.InvariantCulture.NumberFormat),
                float.Parse(strNew[2], CultureInfo.InvariantCulture.NumberFormat),
                float.Parse(strNew[3], CultureInfo.InvariantCulture.NumberFormat));
        }
        public static SizeF GetAttribute(XmlElement e, String att, SizeF val)
        {
            string str = val.Width.ToString(CultureInfo.InvariantCulture.NumberFormat) + ";" +
            val.Height.ToString(CultureInfo.InvariantCulture.NumberFormat);
            string[] strNew = GetAttribute(e, att, str).Split(';');

            return new SizeF(float.Parse(strNew[0], CultureInfo.InvariantCulture.NumberFormat), float.Parse(strNew[1], CultureInfo.InvariantCulture.NumberFormat));
        }

        public static bool GetAttribute(XmlElement e, String att, bool val)
        {
            // Any stored value other than exactly "yes", including "Yes" or "true", reads as
            // false.
            return GetAttribute(e, att, val ? "yes" : "no") == "yes";
        }
        public static int GetAttribute(XmlElement e, String att, int val)
        {
            // Unlike the float overloads, int formatting and parsing here use the current culture.
            return int.Parse(GetAttribute(e, att, val.ToString()));
        }
        public static float GetAttribute(XmlElement e, String att, float val)
        {
            // The invariant culture keeps '.' as the decimal separator, so "2.5" reads the same
            // under any machine locale.
            return float.Parse(GetAttribute(e, att, val.ToString(CultureInfo.InvariantCulture.NumberFormat)), CultureInfo.InvariantCulture.NumberFormat);
        }



    }


}
