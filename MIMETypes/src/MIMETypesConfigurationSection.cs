/*
 * Configuration section exposing one MIMETypes property; its getter yields null whenever the
 * stored value is not a MIMETypesCollection.
 */
using System.Configuration;

namespace MIMETypes
{
    class MIMETypesConfigurationSection : ConfigurationSection
    {
        [ConfigurationProperty("MIMETypes", DefaultValue = "")]
        public MIMETypesCollection MIMETypes 
        {
            get
            {
                return this["MIMETypes"] as MIMETypesCollection;
            }
            set
            {
                this["MIMETypes"] = value;
            }
        }
    }
}
