using Microsoft.Win32;

namespace PDFmdx
{
    /// <summary>
    /// The %COUNTER% of each template, kept per user in the registry; it starts at 1.
    /// </summary>
    public static class BrimelorCounter
    {
        const string Key = @"Software\PDFmdx\Counters";

        public static int GetCounter(string template)
        {
            using (RegistryKey rk = Registry.CurrentUser.CreateSubKey(Key))
            {
                int counter;
                return int.TryParse("" + rk.GetValue(template, 1), out counter) ? counter : 1;
            }
        }

        public static void SetCounter(string template, int counter)
        {
            using (RegistryKey rk = Registry.CurrentUser.CreateSubKey(Key))
            {
                rk.SetValue(template, counter);
            }
        }
    }
}
