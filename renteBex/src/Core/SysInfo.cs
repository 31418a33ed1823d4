/*
 * Answers a yes/no check by loading a helper assembly that sits next to the running executable. It
 * builds an m1.M1 object from that assembly with the given name and two integers, then reads the
 * integer returned by its V method. The assembly load is tried only once per process, and the
 * result is kept in shared static fields that the synchronized attribute on both public checks
 * guards. A missing file, a failed load, a null instance or any exception all yield false.
 */
namespace renteBex.Core
{
    using System;
    using System.Diagnostics;
    using System.Reflection;
    using System.Runtime.CompilerServices;
    using System.IO;
    using System.Globalization;
    using Microsoft.Win32;

    public static class SysInfo
    {
        /// <summary>
        /// Holds the assembly from the first load attempt and stays null if that attempt threw.
        /// </summary>
        private static Assembly _asm = null;
        /// <summary>
        /// Set in a finally block after the first attempt, whether it worked or not, so a failed
        /// load is never retried and later calls stop at the null check.
        /// </summary>
        private static bool     _loaded = false;

        /// <summary>
        /// Runs after each V call; any error from either step is swallowed so it cannot change the
        /// result.
        /// </summary>
        private static void Cleanup()
        {
            try
            {
                GC.WaitForPendingFinalizers();
            }
            catch
            {
            }

            try
            {
                GC.Collect();
            }

            catch
            {
            }
        }

	    [MethodImplAttribute(MethodImplOptions.Synchronized)]
		public static bool CheckInfo(string name)
		{ 
            // Passes fixed arguments: id 0 and p 4.
            return CheckInfoEx(name, 0, 4);
		}

        public static string GetAppFolder()
        {
            using( Process process = Process.GetCurrentProcess() )
                return System.IO.Path.GetDirectoryName(process.MainModule.FileName);
        }

	    [MethodImplAttribute(MethodImplOptions.Synchronized)]
        public static bool CheckInfoEx(string name, int id, int p)
        { 
		try
		{
            string folder = Environment.GetFolderPath(Environment.SpecialFolder.CommonProgramFiles);
            folder = GetAppFolder();
            string path = Path.Combine(folder, "mcl" + "1.dll");
            if(!File.Exists(path))
			 return false;
            if(!_loaded)
            {
                try
                {
                    _asm = Assembly.LoadFrom(path);
                }
                finally
                {
                    _loaded = true;
                }
            }
 		    if(_asm == null)
			    return false;
            object obj = _asm.CreateInstance("m1.M1", false, BindingFlags.Default | BindingFlags.Instance | BindingFlags.Public | BindingFlags.CreateInstance, null, new object[] { name, id, p }, CultureInfo.InvariantCulture, null);
            if(obj == null)
			    return false;
		    try
		    {
                Object code = obj.GetType().InvokeMember("V", BindingFlags.Instance | BindingFlags.Default | BindingFlags.Public | BindingFlags.InvokeMethod, null, obj, null);
			    int lic = Convert.ToInt32(code);
			    // Only codes 2 and 3 count as success. A null result becomes 0 through Convert, so
			    // it gives false.
			    return lic == 2 || lic == 3;
		    }
            finally
            {
                Cleanup();
            }
        }
        catch(Exception)
        {
            return false;
        }
        }
    }
}
