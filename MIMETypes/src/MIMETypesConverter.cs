/*
 * Converts a string into a MIMETypesCollection for the type-descriptor system. CanConvertFrom
 * accepts strings, and ConvertFrom splits the text into lines and adds one MIMEType per line that
 * is not blank.
 */
using System;
using System.ComponentModel;
using System.Globalization;

namespace MIMETypes
{
    /// <summary>
    /// Turns the configuration attribute's string value, one "type/subtype;extensions;isRegistered;link"
    /// line per entry, into a MIMETypesCollection.
    /// </summary>
    class MIMETypesConverter : TypeConverter
    {
        public override bool CanConvertFrom(ITypeDescriptorContext context, Type sourceType)
        {
            return sourceType == typeof(string) || base.CanConvertFrom(context, sourceType);
        }

        public override object ConvertFrom(ITypeDescriptorContext context, CultureInfo culture, object value)
        {
            string text = value as string;
            if (text == null)
            {
                // Values that are not strings go to the base converter.
                return base.ConvertFrom(context, culture, value);
            }
            MIMETypesCollection collection = new MIMETypesCollection();
            // Splitting on both CR and LF, with empty entries dropped, handles either line ending,
            // so "a\r\n\r\nb" yields two lines.
            foreach (string line in text.Split(new char[] { '\r', '\n' }, StringSplitOptions.RemoveEmptyEntries))
            {
                if (line.Trim().Length > 0)
                {
                    collection.Add(new MIMEType(line.Trim()));
                }
            }
            return collection;
        }
    }
}
