using Microsoft.Win32;

namespace PDFmdx
{
    /// <summary>
    /// The program-wide PDFmdx settings (mail server, printing, address lists), kept per user
    /// under Software\PDFmdx in the registry beside the timeout and retries.
    /// </summary>
    public static class Settings
    {
        public static string GetValue(string name, string defaultValue)
        {
            using (RegistryKey rk = Registry.CurrentUser.OpenSubKey(@"Software\PDFmdx"))
            {
                object value = rk == null ? null : rk.GetValue(name);
                return value == null ? defaultValue : value.ToString();
            }
        }
    }
}
