/*
 * Opens a handle to the local Windows service control manager and deletes installed services
 * through it. One handle field is shared by the open, delete and close methods, and a zero value
 * means the manager is not open. DeleteService opens the manager itself when needed. It closes the
 * manager again only if this call was the one that opened it, so a handle the caller opened
 * beforehand stays usable. Dispose releases the handle through CloseSCManager.
 */
using System;
using System.Runtime.InteropServices;

namespace renteBex.Setup.Utils
{
    /// <summary>
    /// Wrapper around the Windows service control manager.
    /// </summary>
    public class SCM : IDisposable
    {
        #region dll imports
        [DllImport("advapi32.dll", EntryPoint="OpenSCManager")]
        private static extern IntPtr OpenSCManager(string machineName, string databaseName, uint desiredAccess);

        [DllImport("advapi32.dll", EntryPoint="CloseServiceHandle")]
        private static extern int CloseServiceHandle(IntPtr serviceHandle);

        [DllImport("advapi32.dll", EntryPoint="DeleteService")]
        private static extern int DeleteService(IntPtr serviceHandle);

        [DllImport("advapi32.dll", EntryPoint="ChangeServiceConfig")]
        private static extern 	int ChangeServiceConfig(
			IntPtr	serviceHandle,   
			uint	serviceType,
			uint	startType,
			uint	errorControl,
			string	binaryPath,
			string	loadGroupOrder,
			out uint	tagId,
			string	dependencies,
			string	serviceStartName,
			string	password,
			string	displayName);

        [DllImport("advapi32.dll", EntryPoint="OpenService")]
        private static extern IntPtr OpenService(IntPtr scmHandle, string serviceName, uint desiredAccess);

        public const uint SC_MANAGER_ALL_ACCESS         = 0xF003F;

        public const uint SERVICE_NO_CHANGE              = 0xffffffff;
        public const uint SERVICE_ALL_ACCESS             = 0xF01FF;
	#endregion

        /// <summary>
        /// The single piece of state; every method checks it against IntPtr.Zero instead of keeping
        /// a separate open flag.
        /// </summary>
        private IntPtr	scmHandle	= IntPtr.Zero;

        public SCM()
        {
        }

        /// <summary>
        /// Checks if the SCM has been opened
        /// </summary>
        public bool		IsSCManagerOpen	
        {
            get	{return scmHandle != IntPtr.Zero;}
        }

        /// <summary>
        /// Opens the Service Manager
        /// </summary>
        /// <returns></returns>
        public	bool	OpenSCManager()
        {
            // Repeated calls reuse the existing handle rather than overwriting it with a second
            // one.
            if (IsSCManagerOpen)
                return true;

			// Null machine and database names select the active services database on the local
			// computer; on failure the call returns a null handle, so the field stays Zero and the
			// method reports false.
			scmHandle	= OpenSCManager(null, null, (uint)SC_MANAGER_ALL_ACCESS);

			return scmHandle != IntPtr.Zero;
        }

        /// <summary>
        /// Deletes an installed service.
        /// </summary>
        /// <param name="serviceName"></param>
        /// <returns></returns>
        public	bool	DeleteService(string serviceName)
        {
            // Captured before opening, so the outer finally closes only a manager handle that this
            // call created.
            bool	closeSCManager	= !IsSCManagerOpen;

            try
            {
                if (this.OpenSCManager())
                {
                    IntPtr	serviceHandle	= OpenService(scmHandle, serviceName,
                        SERVICE_ALL_ACCESS);

                    try
                    {
                        // A service that does not exist or cannot be opened leaves the handle Zero
                        // and falls through to return false; the Win32 DeleteService reports
                        // success as nonzero.
                        if (serviceHandle != IntPtr.Zero)
                            return DeleteService(serviceHandle) != 0;
                    }
                    finally
                    {
                        CloseServiceHandle(serviceHandle);
                    }
                }
			
                return false;
            }
            finally
            {
                // Runs on every exit path, including the early return of the delete result.
                if (closeSCManager)
                    CloseSCManager();
            }
        }

        /// <summary>
        /// Closes the SCM handle if open.
        /// </summary>
        public void		CloseSCManager()
        {
            try
            {
                if (scmHandle != IntPtr.Zero)
                    CloseServiceHandle(scmHandle);
            }
            finally
            {
                // Reset in finally so the object reads as closed even if closing throws, and a
                // later call does nothing.
                scmHandle = IntPtr.Zero;
            }
        }

        public void Dispose()
        {
            CloseSCManager();
        }
    }
}
