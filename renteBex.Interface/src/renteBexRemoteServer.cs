/*
 * Controls the renteBex.UI desktop application from outside its process. It finds the executable,
 * first from a running process and then from the Program Files folder. It can start the
 * application and poll until its local WCF net.tcp endpoint answers. Every remote wrapper builds a
 * new client through GetInterface, makes one call, disposes the client, and swallows any
 * exception. A failure therefore comes back as a default value (false, 0, -1, "", null or an empty
 * array), or as nothing for void methods. The constructor also registers an assembly resolver that
 * loads missing dependencies from the application folder.
 */
using System;
using System.ServiceModel;
using System.ServiceModel.Channels;
using System.Security.Authentication;
using System.Diagnostics;
namespace renteBex.Interface
{
    public class renteBexRemoteServer
    {
        const string ExeName = "renteBex.UI.exe";
        const string ProcessName = "renteBex.UI";
        /// <summary>
        /// Holds the full path to the executable, and becomes empty if InitPath fails.
        /// </summary>
        string exePath = "";
        bool server = false;

        /// <summary>
        /// InitPath runs before the resolver is registered, so exePath and IsInstalled are already
        /// set when the resolver first fires. Each new instance adds one more handler to the
        /// current AppDomain.
        /// </summary>
        public renteBexRemoteServer()
        {
            server = false;
            InitPath(server);
            AppDomain.CurrentDomain.AssemblyResolve += CurrentDomain_AssemblyResolve;
        }
        System.Reflection.Assembly CurrentDomain_AssemblyResolve(object sender, ResolveEventArgs args)
        {
            if (!IsInstalled)
                return null;
            var exedir = GetExeDirectory();
            var delimiter = args.Name.IndexOf(',');
            var name = delimiter > 0 ? args.Name.Substring(0, delimiter) + ".dll" : args.Name + ".dll";
            var target = System.IO.Path.Combine(exedir, name);

            System.Reflection.Assembly asm;
            try
            {
                asm = System.Reflection.Assembly.LoadFrom(target);
            }
            catch
            {
                asm = null;
            }
            return asm;
        }
        internal string GetExeDirectory()
        {
            return System.IO.Path.GetDirectoryName(exePath);
        }
        /// <summary>
        /// Disposes each process handle separately and ignores errors, so cleanup inside a finally
        /// block never throws.
        /// </summary>
        private static void DisposeProcesses(params Process[] processes)
        {
            try
            {
                if (processes == null || processes.Length == 0)
                    return;
                foreach (var p in processes)
                {
                    try { p.Dispose(); }
                    catch { }
                }
            }
            catch { }
        }
        /// <summary>
        /// Returns true as soon as any process named renteBex.UI exists, even one from another
        /// folder. Otherwise it launches exePath only when IsInstalled is true. The using block
        /// disposes the Process handle, not the application. A true result does not mean the
        /// endpoint is ready yet; WaitWhileReady covers that.
        /// </summary>
        public bool Start()
        {
            try
            {
                var procs = Process.GetProcessesByName(ProcessName);
                try
                {
                    if (procs.Length != 0)
                        return true;
                    if (IsInstalled)
                    {
                        using (var proc = Process.Start(exePath))
                        {
                            return true;
                        }
                    }
                    return false;
                }
                finally
                {
                    DisposeProcesses(procs);
                }
            }
            catch { return false; }
        }
        /// <summary>
        /// A true result only means the ExitApp call returned without error; it does not wait for
        /// the process to end.
        /// </summary>
        public bool Exit()
        {
            try
            {
                using (var nt = GetInterface())
                {
                    nt.ExitApp();
                    return true;
                }
            }
            catch { return false; }
        }
        /// <summary>
        /// Creates a new client per call with security off, 30-second open, close, send and receive
        /// timeouts, and a fixed endpoint on localhost port 14321. If connecting or the probe
        /// fails, the exception reaches the caller, and every public wrapper catches it.
        /// </summary>
        private static ServiceReference1.IiPaperWebServiceClient GetInterface()
        {
            NetTcpBinding binding = new NetTcpBinding();
            binding.Security.Mode = SecurityMode.None;
            binding.Security.Transport.ClientCredentialType = TcpClientCredentialType.None;
            binding.Security.Transport.ProtectionLevel = System.Net.Security.ProtectionLevel.None;
            binding.OpenTimeout = TimeSpan.FromSeconds(30);
            binding.CloseTimeout = TimeSpan.FromSeconds(30);
            binding.SendTimeout = TimeSpan.FromSeconds(30);
            binding.ReceiveTimeout = TimeSpan.FromSeconds(30);
            binding.TransferMode = TransferMode.Buffered;
            binding.TransactionFlow = false;

            EndpointAddress endpoint = new EndpointAddress("net.tcp://localhost:14321/renteBexNET");
            try
            {
                ServiceReference1.IiPaperWebServiceClient c = new ServiceReference1.IiPaperWebServiceClient(binding, endpoint);
                // The probe call makes an unreachable application fail here, before the caller's
                // actual remote method runs.
                c.IsClient();
                return c;
            }
            catch (Exception ex)
            {
                throw ex;
            }
        }
        /// <summary>
        /// Makes two remote calls on one client: the probe inside GetInterface and then this one.
        /// </summary>
        public bool IsClient()
        {
            try
            {
                using (var nt = GetInterface())
                {
                    return nt.IsClient();
                }
            }
            catch { return false; }
        }
        public bool ImportConfiguration(string configurationFilePath)
        {
            try
            {
                using (var nt = GetInterface())
                {
                    return nt.ImportSettings(configurationFilePath);
                }
            }
            catch { return false; }
        }
        public bool ExportConfiguration(string configurationFilePath)
        {
            try
            {
                using (var nt = GetInterface())
                {
                    return nt.ExportSettings(configurationFilePath);
                }
            }
            catch { return false; }
        }
        /// <summary>
        /// Each loop pass tries to connect once and sleeps one second after a failure. With seconds
        /// = 10, i runs from 0 to 9, giving at most ten attempts. Connection time comes on top of
        /// the sleeps, so the total wait can exceed the given number of seconds. A value of zero or
        /// less returns false without trying.
        /// </summary>
        public bool WaitWhileReady(int seconds = 10)
        {
            int i = 0;
            while (i++ < seconds)
            {
                try
                {
                    using (var nt = GetInterface())
                    {
                        return true;
                    }
                }
                catch { System.Threading.Thread.Sleep(1000); }
            }
            return false;
        }
        /// <summary>
        /// Set only by InitPath at construction and not checked again, so an install or uninstall
        /// done afterwards is not seen.
        /// </summary>
        public bool IsInstalled { get; private set; }
        private void InitPath(bool server)
        {
            try
            {
                // see if it's running
                try
                {
                    var procs = Process.GetProcessesByName(ProcessName);
                    try
                    {
                        if (procs != null && procs.Length != 0)
                        {
                            // If reading MainModule throws, the empty catch below falls through to
                            // the folder search instead of failing the whole method.
                            var _path = procs[0].MainModule.FileName;
                            exePath = _path;
                            IsInstalled = true;
                            return;
                        }
                    }
                    finally
                    {
                        DisposeProcesses(procs);
                    }
                }
                catch { }

                // not running, so look for it.
                var path = "";
                // A 64-bit Windows uses the 32-bit Program Files folder, and a 32-bit one uses the
                // only Program Files folder.
                if (Environment.Is64BitOperatingSystem)
                {
                    path = Environment.GetFolderPath(Environment.SpecialFolder.ProgramFilesX86);
                }
                else
                {
                    path = Environment.GetFolderPath(Environment.SpecialFolder.ProgramFiles);
                }
                // The constructor always passes false, so only the "renteBex.NET" folder is used
                // here.
                if (!server)
                    exePath = System.IO.Path.Combine(path, "renteBex.NET", ExeName);
                else
                    exePath = System.IO.Path.Combine(path, "renteBexNET Server", ExeName);
                // The install counts as present only if the file exists at this path.
                IsInstalled = System.IO.File.Exists(exePath);
            }
            catch
            {
                // After any failure, GetExeDirectory and Start have no usable path to work from.
                exePath = "";
                IsInstalled = false;
            }
        }
        /// <summary>
        /// On failure it returns an empty array, so callers can iterate without a null check.
        /// Whatever the remote side returns is passed through unchanged.
        /// </summary>
        public string[] EnumStationeries()
        {
            try
            {
                using (var nt = GetInterface())
                {
                    return nt.EnumStationeries();
                }
            }
            catch { return new string[0]; }
        }
        public bool SelectStationery(string stationeryName)
        {
            try
            {
                using (var nt = GetInterface())
                {
                    return nt.SelectStationery(stationeryName);
                }
            }
            catch { return false; }
        }
        /// <summary>
        /// On failure it returns an empty string, which cannot be told apart from "no stationery
        /// selected".
        /// </summary>
        public string GetSelectedStationery()
        {
            try
            {
                using (var nt = GetInterface())
                {
                    return nt.GetSelectedStationery();
                }
            }
            catch { return ""; }
        }
        public string[] EnumActions()
        {
            try
            {
                using (var nt = GetInterface())
                {
                    return nt.EnumActions();
                }
            }
            catch { return new string[0]; }
        }
        public bool IsActionEnabled(string name)
        {
            try
            {
                using (var nt = GetInterface())
                {
                    return nt.IsActionEnabled(name);
                }
            }
            catch { return false; }
        }
        /// <summary>
        /// Failures are ignored, so the caller cannot tell whether the action state changed.
        /// </summary>
        public void EnableAction(string name, bool enable)
        {
            try
            {
                using (var nt = GetInterface())
                {
                    nt.EnableAction(name, enable);
                }
            }
            catch { }
        }
        public bool IsQueueEnabled()
        {
            try
            {
                using (var nt = GetInterface())
                {
                    return nt.IsQueueEnabled();
                }
            }
            catch { return false; }
        }
        public void EnableQueue(bool enable)
        {
            try
            {
                using (var nt = GetInterface())
                {
                    nt.EnableQueue(enable);
                }
            }
            catch { }
        }
        /// <summary>
        /// Forwards to the remote ProcessQueue operation even though its name differs from that
        /// call.
        /// </summary>
        public bool ShowFileQueue()
        {
            try
            {
                using (var nt = GetInterface())
                {
                    return nt.ProcessQueue();
                }
            }
            catch { return false; }
        }
        public bool IsAskOptionsEnabled()
        {
            try
            {
                using (var nt = GetInterface())
                {
                    return nt.IsAskOptionsEnabled();
                }
            }
            catch { return false; }
        }
        public void EnableAskOptions(bool enable)
        {
            try
            {
                using (var nt = GetInterface())
                {
                    nt.EnableAskOptions(enable);
                }
            }
            catch { }
        }
        public bool SetActionPropertyString(string action, string name, string value)
        {
            try
            {
                using (var nt = GetInterface())
                {
                    return nt.SetActionPropertyString(action, name, value);
                }
            }
            catch { return false; }
        }
        public bool SetActionPropertyBool(string action, string name, bool value)
        {
            try
            {
                using (var nt = GetInterface())
                {
                    return nt.SetActionPropertyBool(action, name, value);
                }
            }
            catch { return false; }
        }
        public bool SetActionPropertyInt32(string action, string name, int value)
        {
            try
            {
                using (var nt = GetInterface())
                {
                    return nt.SetActionPropertyInt32(action, name, value);
                }
            }
            catch { return false; }
        }
        /// <summary>
        /// Unlike the other string getters, which return "", this one returns null on failure.
        /// </summary>
        public string GetActionPropertyString(string action, string name)
        {
            try
            {
                using (var nt = GetInterface())
                {
                    return nt.GetActionPropertyString(action, name);
                }
            }
            catch { return null; }
        }
        public bool GetActionPropertyBool(string action, string name)
        {
            try
            {
                using (var nt = GetInterface())
                {
                    return nt.GetActionPropertyBool(action, name);
                }
            }
            catch { return false; }
        }
        /// <summary>
        /// Returns 0 on failure, which looks the same as a stored value of 0.
        /// </summary>
        public int GetActionPropertyInt32(string action, string name)
        {
            try
            {
                using (var nt = GetInterface())
                {
                    return nt.GetActionPropertyInt32(action, name);
                }
            }
            catch { return 0; }
        }
        public bool IsDropZoneDisplayed()
        {
            try
            {
                using (var nt = GetInterface())
                {
                    return nt.IsDropZoneDisplayed();
                }
            }
            catch { return false; }
        }
        public void ShowDropZone(bool show)
        {
            try
            {
                using (var nt = GetInterface())
                {
                    nt.ShowDropZone(show);
                }
            }
            catch { }
        }
        /// <summary>
        /// Sends both paths as plain strings, so they must make sense on the machine running
        /// renteBex.UI, which GetInterface makes the local one.
        /// </summary>
        public bool ProcessFile(string pdfFile, string attachmentFile)
        {
            try
            {
                using (var nt = GetInterface())
                {
                    return nt.ProcessFile(pdfFile, attachmentFile);
                }
            }
            catch { return false; }
        }
        public string GetStationeryPath(string name)
        {
            try
            {
                using (var nt = GetInterface())
                {
                    return nt.GetStationeryPath(name);
                }
            }
            catch { return ""; }
        }
        public bool LoadActionsFromXML(string xml)
        {
            try
            {
                using (var nt = GetInterface())
                {
                    return nt.LoadActionsFromXML(xml);
                }
            }
            catch { return false; }
        }
        public string[] GetActionProfiles()
        {
            try
            {
                using (var nt = GetInterface())
                {
                    return nt.GetActionProfiles();
                }
            }
            catch { return new string[0]; }
        }
        public string GetCurrentActionProfile()
        {
            try
            {
                using (var nt = GetInterface())
                {
                    return nt.GetCurrentActionProfile();
                }
            }
            catch { return ""; }
        }
        public void SetCurrentActionProfile(string actionProfile)
        {
            try
            {
                using (var nt = GetInterface())
                {
                    nt.SetCurrentActionProfile(actionProfile);
                }
            }
            catch { }
        }
        /// <summary>
        /// Asks the running application to configure its stationery plug-in. Any failure is
        /// swallowed, so callers get no signal.
        /// </summary>
        public void ConfigureStationeryPlugin()
        {
            try
            {
                using (var nt = GetInterface())
                {
                    nt.ConfigureStationeryPlugin();
                }
            }
            catch { }
        }
        /// <summary>
        /// Returns -1 on failure, so callers can tell it apart from a real count of zero or more.
        /// </summary>
        public int GetStationeryRepeatLastPages(string name)
        {
            try
            {
                using (var nt = GetInterface())
                {
                    return nt.GetStationeryRepeatLastPages(name);
                }
            }
            catch { return -1; }
        }
        /// <summary>
        /// Any failure is swallowed here as well, so a rejected value leaves no trace for the
        /// caller.
        /// </summary>
        public void SetStationeryRepeatLastPages(string name, int value)
        {
            try
            {
                using (var nt = GetInterface())
                {
                    nt.SetStationeryRepeatLastPages(name, value);
                }
            }
            catch { }
        }
        public bool GetStationeryIsOverlay(string name)
        {
            try
            {
                using (var nt = GetInterface())
                {
                    return nt.GetStationeryIsOverlay(name);
                }
            }
            catch { return false; }
        }
        public void SetStationeryIsOverlay(string name, bool value)
        {
            try
            {
                using (var nt = GetInterface())
                {
                    nt.SetStationeryIsOverlay(name, value);
                }
            }
            catch { }
        }
        public bool GetStationeryDoNotApplyDiffOrientation(string name)
        {
            try
            {
                using (var nt = GetInterface())
                {
                    return nt.GetStationeryDoNotApplyDiffOrientation(name);
                }
            }
            catch { return false; }
        }
        public void SetStationeryDoNotApplyDiffOrientation(string name, bool value)
        {
            try
            {
                using (var nt = GetInterface())
                {
                    nt.SetStationeryDoNotApplyDiffOrientation(name, value);
                }
            }
            catch { }
        }
        /// <summary>
        /// Returns "" on failure, the same as a stationery that has no skip range.
        /// </summary>
        public string GetStationerySkipPageRange(string name)
        {
            try
            {
                using (var nt = GetInterface())
                {
                    return nt.GetStationerySkipPageRange(name);
                }
            }
            catch { return ""; }
        }
        /// <summary>
        /// The range string goes to the application unchanged; this wrapper does not parse or check
        /// it.
        /// </summary>
        public void SetStationerySkipPageRange(string name, string range)
        {
            try
            {
                using (var nt = GetInterface())
                {
                    nt.SetStationerySkipPageRange(name, range);
                }
            }
            catch { }
        }
    }
}
