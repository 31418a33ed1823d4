using System;
using Microsoft.Win32;
using System.Drawing;
using System.Reflection;
using System.IO;


namespace SampleStationeryPlugin
{
    #region class Reg
    /// <summary>
    /// Handles access to Windows registry for your application
    /// </summary>
    public static class Reg
    {
        /// <summary>
        /// Both names start non-empty, so IsInitialized is already true and Initialize returns at
        /// once without reading the entry assembly. Setting either to null or empty through the
        /// properties makes the next call derive them.
        /// </summary>
        static string companyName = "Example Vendor";
        static string appName = "renteBexSamplePlugin";

        public static string CompanyName
        {
            get { return Reg.companyName;}
            set { Reg.companyName = value;}
        }

        public static string AppName
        {
            get { return Reg.appName;}
            set { Reg.appName = value;}
        }


        public static bool IsInitialized()
        {
            return !string.IsNullOrEmpty(companyName) && !string.IsNullOrEmpty(appName);
        }
        
        /// <summary>
        /// Initializes the helper class
        /// </summary>
        /// <returns>true if the helper class is initialized properly; otherwise false</returns>
        public static bool Initialize()
        {
            //If we're already initialized, return true
            if (IsInitialized())
                return true;
           
            Assembly entryAssembly = Assembly.GetEntryAssembly();
            // The entry assembly's file name without extension becomes the key name.
            // GetEntryAssembly can be null when called from unmanaged hosts.
            appName = Path.GetFileNameWithoutExtension(new System.Uri(entryAssembly.GetName().CodeBase).LocalPath);

            //determine company name, assuming it's specified
            object[] attributes = entryAssembly.GetCustomAttributes(typeof(AssemblyCompanyAttribute), true);
            // Without an AssemblyCompanyAttribute the company name stays empty and Initialize
            // returns false. Every read then gives its default and every write is dropped.
            if (attributes.Length > 0)
            {
                companyName = ((AssemblyCompanyAttribute)attributes[0]).Company;              
            }

            //return whether we're initialized or not
            return IsInitialized();
        }

        /// <summary>
        /// Retrieves full path of where to read/write data in the registry
        /// </summary>
        static string FormatPath()
        {
            // Example: company "Example Vendor", app "renteBexSamplePlugin" gives
            // HKEY_CURRENT_USER\Software\Example Vendor\renteBexSamplePlugin.
            return @"HKEY_CURRENT_USER\Software\" + Reg.companyName + @"\" + Reg.appName;
        }

        /// <summary>
        /// Writes any old value to registry
        /// </summary>
        /// <param name="name">Name of the value to set</param>
        /// <param name="value">Value to set</param>
        public static void WriteValue(string name, object value)
        {
            try
            {
                //before doing anything, let's make sure we're initialized
                if (!Initialize())
                    return;

                // SetValue creates the key if needed. Any failure, including a null value, is
                // silently ignored.
                Registry.SetValue(FormatPath(), name, value);  
            }
            catch
            {

            }
        }

        /// <summary>
        /// Writes a rectangle to registry
        /// </summary>
        /// <param name="name">Name of the value to set</param>
        /// <param name="rect">Value to set</param>
        public static void WriteRect(string name, Rectangle rect)
        {            
            // Stored as "X,Y,Width,Height", for example "10,20,300,200". ReadRect expects exactly
            // this four-part form.
            WriteValue(name, String.Format("{0},{1},{2},{3}", rect.X, rect.Y, rect.Width, rect.Height));
        }

        /// <summary>
        /// Writes a bool to registry
        /// </summary>
        /// <param name="name">Name of the value to set</param>
        /// <param name="value">Value to set</param>
        public static void WriteBool(string name, bool value)
        {
            // Bools are stored as the strings "true" and "false" rather than numbers, and read
            // back case-insensitively.
            WriteValue(name, value ? "true" : "false");            
        }

        /// <summary>
        /// Writes an integer in registry
        /// </summary>
        /// <param name="name">Name of the value to set</param>
        /// <param name="value">Value to set</param>
        public static void WriteInt32(string name, int value)
        {
            WriteValue(name, value);            
        }

        /// <summary>
        /// Writes a string to registry
        /// </summary>
        /// <param name="name">Name of the value to set</param>
        /// <param name="value">Value to set</param>
        public static void WriteString(string name, string value)
        {
            WriteValue(name, value);
        }

        /// <summary>
        /// Reads a bool from registry
        /// </summary>
        /// <param name="name">Value to read</param>       
        /// <param name="defValue">Default value</param>
        /// <returns>Value read</returns>
        public static bool ReadBool(string name, bool defValue = false)
        { 
            //before doing anything, let's make sure we're initialized
            if (!Initialize())
                return defValue;

            // The default goes through the same string path: false becomes "false". Any stored
            // text other than "true" in any case reads as false.
            return ReadString(name, defValue.ToString().ToLower()).ToLower() == "true";
        }

        /// <summary>
        /// Reads an integer from registry
        /// </summary>
        /// <param name="name">Value to read</param>       
        /// <param name="defValue">Default value</param>
        /// <returns>Value read</returns>
        public static Int32 ReadInt32(string name, int defValue = 0)
        {
            try
            {
                //before doing anything, let's make sure we're initialized
                if (!Initialize())
                    return defValue;                

                // Convert accepts a stored DWORD or numeric string. Non-numeric text or an
                // overflow throws and yields the default.
                return Convert.ToInt32(Registry.GetValue(FormatPath(), name, defValue));
            }
            catch
            {
                return defValue;
            }
        }

        /// <summary>
        /// Reads a rectangle from registry
        /// </summary>
        /// <param name="name">Value to read</param>        
        /// <returns>Value read</returns>
        public static Rectangle ReadRect(string name)
        {
            //before doing anything, let's make sure we're initialized
            if (!Initialize())
                return Rectangle.Empty;
            
            string val;    

            //actually read it
            val = ReadString(name, "");
            if (string.IsNullOrEmpty(val))
                return Rectangle.Empty;
            
            string[] arr = val.Split(new char[] { ',' });
            // Anything but exactly four comma-separated parts, or a part that fails int.Parse,
            // gives Rectangle.Empty.
            if (arr.Length != 4)
                return Rectangle.Empty;

            try
            {
                return new Rectangle(int.Parse(arr[0]), int.Parse(arr[1]), 
                    int.Parse(arr[2]), int.Parse(arr[3]));
            }
            catch
            {
                return Rectangle.Empty;
            }            
        }

        /// <summary>
        /// Reads a string from registry
        /// </summary>
        /// <param name="name">Value to read</param>       
        /// <param name="defValue">Default value</param>
        /// <returns>Value read</returns>
        public static string ReadString(string name, string defValue = "")
        {
            try
            {
                //before doing anything, let's make sure we're initialized
                if (!Initialize())
                    return defValue;

                // GetValue returns null when the key itself is missing, hence the fallback. A
                // non-string value such as a DWORD makes the cast throw, which also yields the
                // default.
                string val = (string)Registry.GetValue(FormatPath(), name, defValue);

                if (val == null)
                    val = defValue;

                return val;
            }
            catch
            {
                return defValue;
            }            
        }
    }
    #endregion
}
