/*
 * Keeps a process-wide list of MIMEType entries, loaded once from an embedded resource by the
 * static constructor, and answers lookups by extension, file name or type/subtype text. Configure
 * can append entries from an application configuration section, skipping any that equal one
 * already loaded. Lookups walk the list in order, so resource entries come before configured ones.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.IO;
using System.Configuration;

namespace MIMETypes
{
    public static class MIMETypes
    {
        private static List<MIMEType> mimeTypes;

        static MIMETypes()
        {
            mimeTypes = new List<MIMEType>();
            using (var reader = new StringReader(global::MIMETypes.Properties.Resources.final))
            {
                string line = "";
                // Loading stops at the first empty line as well as at the end of the text, so
                // entries after a blank line are never read.
                while (!string.IsNullOrEmpty(line = reader.ReadLine()))
                {
                    mimeTypes.Add(new MIMEType(line));
                }
            }
        }

        public static MIMEType[] GetMIMETypes()
        {
            return mimeTypes.ToArray();
        }

        public static MIMEType[] FindMIMETypes(string fileNameOrExt)
        {
            // The text after the last dot is treated as the extension: "Report.PDF" becomes "PDF",
            // which IsExtensionSupported lowercases to "pdf". Input with no dot is used whole.
            int i = fileNameOrExt.LastIndexOf('.');
            if (i >= 0)
            {
                fileNameOrExt = fileNameOrExt.Substring(i + 1);
            }
            return mimeTypes.FindAll(mt =>
            {
                if (mt.IsExtensionSupported(fileNameOrExt))
                {
                    return true;
                }
                return false;
            }).ToArray();
        }

        public static MIMEType FindMIMEType(string fileNameOrExt)
        {
            int i = fileNameOrExt.LastIndexOf('.');
            if (i >= 0)
            {
                fileNameOrExt = fileNameOrExt.Substring(i + 1);
            }
            // Takes the first match in list order; with no match it falls back to the octet-stream
            // entry, which is null if that type is not in the list.
            MIMEType mt = mimeTypes.Find(type =>
                {
                    if (type.IsExtensionSupported(fileNameOrExt))
                    {
                        return true;
                    }
                    return false;
                });
            if (mt == null)
            {
                return GetMIMEType("application/octet-stream");
            }
            return mt;
        }

        public static MIMEType GetMIMEType(string mimeType)
        {
            return mimeTypes.Find(mt =>
                {
                    // Only the argument is lowercased here, and it is compared with the lowercased
                    // type/subtype text, so the argument's case does not matter.
                    if (mt.ToString() == mimeType.ToLower())
                    {
                        return true;
                    }
                    return false;
                });
        }

        /// <summary>
        /// Returns the live list rather than a copy, unlike GetMIMETypes.
        /// </summary>
        internal static IList<MIMEType> MIMETypesList
        {
            get
            {
                return mimeTypes;
            }
        }

        public static void Configure(string configFile, string sectionName)
        {
            Configuration cfg = null;
            // A null or empty section name falls back to "MIMETypes". A null or empty file means
            // the running executable's own configuration.
            if (string.IsNullOrEmpty(sectionName))
            {
                sectionName = "MIMETypes";
            }
            if (!string.IsNullOrEmpty(configFile))
            {
                ExeConfigurationFileMap map = new ExeConfigurationFileMap();
                map.ExeConfigFilename = configFile;
                cfg = ConfigurationManager.OpenMappedExeConfiguration(map, ConfigurationUserLevel.None);
            }
            else
            {
                cfg = ConfigurationManager.OpenExeConfiguration(ConfigurationUserLevel.None);
            }
            if (cfg == null)
            {
                throw new ConfigurationErrorsException("Invalid MIMETypes configuration");
            }
            var section = cfg.GetSection(sectionName) as MIMETypesConfigurationSection;
            if (section == null)
            {
                throw new ConfigurationErrorsException("Invalid MIMETypes configuration");
            }
            foreach (MIMEType type in section.MIMETypes)
            {
                // Contains uses MIMEType equality on type/subtype, so a configured entry that
                // repeats a loaded type is dropped even if its extensions differ.
                if (!mimeTypes.Contains(type))
                {
                    mimeTypes.Add(type);
                }
            }
        }

        public static void Configure(string configFile)
        {
            Configure(configFile, null);
        }

        public static void Configure()
        {
            Configure(null);
        }
    }
}
