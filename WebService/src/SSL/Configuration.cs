using System;
using System.Linq;
using System.Security.Cryptography.X509Certificates;
using System.Diagnostics;

namespace SSL
{
    public class Configuration
    {
        public string CommonName { get; set; }

        public string Organization { get; set; }
        public string Location { get; set; }
        public string State { get; set; }
        public string Country { get; set; }

        /// <summary>
        /// Enum names parsed without regard to case in FindCert; a name that does not parse makes
        /// FindCert return null.
        /// </summary>
        public String StoreName { get; set; }
        public String StoreLocation { get; set; }
        public int SSLPort { get; set; }

        /// <summary>
        /// Written inside braces in the binding command; defaults to Guid.Empty.
        /// </summary>
        public Guid AppID { get; set; }

        /// <summary>
        /// Given to the process start as is; a bare name is resolved the usual way, through the
        /// working folder and PATH.
        /// </summary>
        public string MakeCertPath { get; set; }


        public Configuration()
        {
            State = Country = Location = Organization = CommonName = "";
            MakeCertPath = "makecert.exe";
            StoreName = "Root";
            StoreLocation = "LocalMachine";
            AppID = Guid.Empty;
        }


        /// <summary>
        /// CN is always present, even when empty; other parts are added only when set, so
        /// CommonName "host" with Country "US" gives "CN=host, C=US".
        /// </summary>
        private string MakeSubject()
        {
            String subject = "CN=" + CommonName;
            if (!String.IsNullOrEmpty(Organization)) subject += ", O=" + Organization;
            if (!String.IsNullOrEmpty(Location)) subject += ", L=" + Location;
            if (!String.IsNullOrEmpty(State)) subject += ", S=" + State;
            if (!String.IsNullOrEmpty(Country)) subject += ", C=" + Country;
            return subject;
        }


        /// <summary>
        /// Removes quotes and whitespace so a value stays a single command-line argument: "My
        /// Store" becomes "MyStore". Null or empty input is returned unchanged.
        /// </summary>
        private static string SafeArg(string value)
        {
            if (String.IsNullOrEmpty(value)) return value;
            return new String(value.Where(ch => ch != '"' && !Char.IsWhiteSpace(ch)).ToArray());
        }


        /// <summary>
        /// Opens the store without creating it and returns the first certificate whose subject
        /// matches exactly and that passes validation (validOnly is true); any failure along the
        /// way returns null.
        /// </summary>
        private X509Certificate2 FindCert()
        {
            try
            {
                StoreName st = ((StoreName)Enum.Parse(typeof(StoreName), StoreName, true));
                StoreLocation loc = ((StoreLocation)Enum.Parse(typeof(StoreLocation), StoreLocation, true));

                X509Store store = new X509Store(st, loc);
                store.Open(OpenFlags.OpenExistingOnly);

                try
                {
                    String subject = MakeSubject();

                    var certColl = store.Certificates.Find(X509FindType.FindBySubjectDistinguishedName,
                        subject, true);

                    if (certColl.Count > 0)
                    {
                        return certColl[0];
                    }

                    return null;
                }
                finally
                {
                    store.Close();
                }
            }
            catch { return null; }
        }



        private bool IsNetsh()
        {
            // Major version 6 and above uses netsh; earlier versions use httpcfg.
            return Environment.OSVersion.Version.Major > 5;
        }


        /// <summary>
        /// Runs makecert with stdout captured and reports success when the exit code is 0; any
        /// exception, such as a missing executable, gives false. Output is read to the end before
        /// waiting for exit, so the child cannot block on a full pipe.
        /// </summary>
        private bool WrapMakecert(String commandLine, out String result)
        {
            result = "";
            try
            {
                using (var proc = new Process())
                {
                    proc.StartInfo = new ProcessStartInfo(MakeCertPath, commandLine);
                    proc.StartInfo.UseShellExecute = false;
                    proc.StartInfo.RedirectStandardOutput = true;
                    proc.StartInfo.CreateNoWindow = true;
                    if (!proc.Start())
                    {
                        return false;
                    }

                    try
                    {
                        // Waits up to one second; this throws for a process without a message
                        // loop, which is ignored.
                        proc.WaitForInputIdle(1000);
                    }
                    catch { }

                    String b;
                    String sb = "";
                    while ((b = proc.StandardOutput.ReadLine()) != null)
                    {
                        sb = sb + b + "\r\n";
                    }

                    if (!proc.HasExited) proc.WaitForExit();
                    result = sb;
                    return proc.ExitCode == 0;
                }
            }
            catch { return false; }
        }


        /// <summary>
        /// Runs the given program in the same way as WrapMakecert, without the idle wait, returning
        /// its output and whether it exited with code 0.
        /// </summary>
        private bool WrapNetsh(String program,String commandLine, out String result)
        {
            result = "";
            try
            {
                using (var proc = new Process())
                {

                    proc.StartInfo = new ProcessStartInfo(program,commandLine);
                    proc.StartInfo.UseShellExecute = false;
                    proc.StartInfo.RedirectStandardOutput = true;
                    proc.StartInfo.CreateNoWindow = true;
                    if (!proc.Start())
                    {
                        return false;
                    }

                    try { }
                    catch { }

                    String b;
                    String sb = "";
                    while ((b = proc.StandardOutput.ReadLine()) != null)
                    {
                        sb = sb + b + "\r\n";
                    }

                    if (!proc.HasExited) proc.WaitForExit();
                    result = sb;
                    return proc.ExitCode == 0;
                }
            }
            catch { return false; }
        }



        /// <summary>
        /// First queries the port's current binding; if the output contains the thumbprint, in any
        /// case, nothing is changed and true is returned. A failed query leaves the output empty
        /// and falls through to adding. A different certificate already bound to the port is not
        /// deleted first. Only the netsh add is checked; on the httpcfg branch the command's result
        /// is ignored and true is returned.
        /// </summary>
        public bool SetupSSL(X509Certificate2 existing)
        {
            String res = "";
            if (IsNetsh())
            {
                WrapNetsh("netsh.exe",
                    @"http show sslcert ipport=0.0.0.0:" + SSLPort.ToString(),
                    out res);
            }
            else
            {
                WrapNetsh("httpcfg.exe",
                   @"query ssl -i 0.0.0.0:" + SSLPort.ToString(),
                   out res);
            }

            res = res.ToLower();
            if (res.IndexOf(existing.Thumbprint.ToLower()) >= 0)
            {
                return true;
            }

            /* https://support.microsoft.com/en-us/kb/931437*/
            res = "";
            if (IsNetsh())
            {
                if (!WrapNetsh("netsh.exe",
                    @"http add sslcert ipport=0.0.0.0:" + SSLPort.ToString() + 
                    @" certhash=" + existing.Thumbprint + 
                    @" appid={" + AppID.ToString() + "}" +
                    @" certstorename=" + SafeArg(StoreName),
                    out res))
                {
                    return false;
                }
            }
            else
            {
                WrapNetsh("httpcfg.exe",
                    @"set ssl -i 0.0.0.0:" + SSLPort.ToString() + @" -h " + existing.Thumbprint + @" -g {" + AppID.ToString() + @"} -c " + SafeArg(StoreName),
                    out res);
            }
            return true;
        }


        /// <summary>
        /// Returns whether the delete command exited with code 0.
        /// </summary>
        public bool ClearSSL()
        {
            String res = "";
            if (IsNetsh())
            {
                return WrapNetsh("netsh.exe",
                    @"http delete sslcert ipport=0.0.0.0:" + SSLPort.ToString(),
                    out res);
            }
            else
            {
                return WrapNetsh("httpcfg.exe",
                    @"delete ssl -i 0.0.0.0:" + SSLPort.ToString(),
                    out res);
            }
        }


        /// <summary>
        /// Returns the existing certificate when there is one; otherwise it creates one with
        /// makecert and looks it up again, returning null if it still cannot be found.
        /// </summary>
        public X509Certificate2 InstallCert()
        {
            X509Certificate2 ex = FindCert();
            if (ex == null)
            {
                String str = "";
                // Flags: -pe makes the private key exportable, -ss and -sr choose the store and
                // location, -sky exchange sets the key type, -a sha1 sets the hash, and -r makes
                // the certificate self-signed. Quotes are stripped from the subject because it is
                // wrapped in quotes here. makecert's result is not checked; the second lookup
                // decides the outcome.
                if (!WrapMakecert(String.Format(
                    @"-n ""{0}"" -pe -ss {1} -sr {2} -sky exchange -a sha1 -r",
                    MakeSubject().Replace("\"", ""), SafeArg(StoreName), SafeArg(StoreLocation)),
                    out str))
                {

                }
                ex = FindCert();
            }
            return ex;
        }


        public bool ConfigureSSL()
        {
            // Returns false when no certificate could be found or created; otherwise returns the
            // result of SetupSSL.
            X509Certificate2 ex = InstallCert();
            if (ex == null) return false;
            else return SetupSSL(ex);
        }
    }
   
  
}
