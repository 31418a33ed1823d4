/*
 * Declares P/Invoke entry points for Win32 LogonUser, which checks a user's credentials and, on a
 * nonzero return, yields a token handle that must later be released with CloseHandle.
 */
using System;
using System.Data.SqlServerCe;
using WebService.Core;
using System.Data.OleDb;
using System.Runtime.InteropServices;
using System.ServiceModel;

namespace WebService.Core
{
   internal static class LogonClass
   {
       [DllImport("advapi32.dll", EntryPoint = "LogonUser", SetLastError = true)]
       public static extern int LogonUser(string lpszUsername, string lpszDomain, string lpszPassword, int dwLogonType, int dwLogonProvider, out IntPtr phToken);

       [DllImport("kernel32.dll", EntryPoint = "CloseHandle", SetLastError = true)]
       public static extern int CloseHandle(IntPtr handle);
   }
}
