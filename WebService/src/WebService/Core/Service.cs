/*
 * Exposes the job-processing and administration operations as WCF service classes. Almost every
 * member forwards its call to a shared host object (WCFHost.CurrentService), to static job and
 * profile helpers, or to the user store. WSTService2 and its http subclass delegate job upload,
 * status, result download and queue statistics, while the admin classes manage engine profiles
 * stored as XML files and service users. WSTAdmin holds the internal static Process* helpers and
 * WSTAdmin2 reuses them, so the user and start/stop rules live in one place. Every service class
 * is marked InstanceContextMode.Single, so one object serves all callers and any field on it is
 * shared; WSTService2 also allows concurrent calls. DateRange and SortInfo are small holders for
 * job search filters and sort columns.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.ServiceModel;
using System.IO;
using System.Xml.Serialization;
using System.Threading;

namespace WebService.Core
{
    /// <summary>
    /// Implements the Http variant of the WSTService
    /// </summary>
    [ServiceBehavior(InstanceContextMode = InstanceContextMode.Single, ConcurrencyMode = ConcurrencyMode.Multiple)]
    public class WSTServiceHttp : WSTService
    {
    }

    /// <summary>
    /// Implements the IWSTService2 interface
    /// </summary>
    [ServiceBehavior(InstanceContextMode = InstanceContextMode.Single, ConcurrencyMode = ConcurrencyMode.Multiple)]
    public class WSTService2: IWSTService2
	{
		#region IWSTService2 Members

		/// <summary>
		/// Shared by every caller because the service runs as a single instance; 0 means not yet
		/// set, and GetServerHash replaces it with -1 on first use.
		/// </summary>
		private int _hash = 0;		
		public WSTService2()
		{
		}

        /// <summary>
        /// Each forwarding member below passes its arguments unchanged to WCFHost.CurrentService,
        /// so validation, authentication and errors come from that host object; the upload variants
        /// differ only in which parameters they carry.
        /// </summary>
        public string GetServerVersion()
		{
			return WCFHost.CurrentService.GetServerVersion();
		}

		public JobResult UploadJob(string ext, byte[] data)
		{
			return WCFHost.CurrentService.UploadJob(ext, data);
		}

        public string Auth(string userName, string password)
        {
            return WCFHost.CurrentService.Auth(userName, password);
        }

        public JobResult UploadJobEx(string ext, string settingsName, int maxPage, byte[] data)
        {
            return WCFHost.CurrentService.UploadJobEx(ext, settingsName, maxPage, data);
        }

        public JobResult UploadJobEx2(string ext, string settingsName, int maxPage, string outExts, byte[] data)
        {
            return WCFHost.CurrentService.UploadJobEx2(ext, settingsName, maxPage, outExts, data);
        }

        public JobResult UploadJobEx3(string ext, string settingsName, int maxPage, string outExts, string label, byte[] data)
        {
            return WCFHost.CurrentService.UploadJobEx3(ext, settingsName, maxPage, outExts, label, data);
        }

        public JobResult UploadJobEx4(string ext, string settingsName, int maxPage, string outExts, string label, byte[] data)
        {
            return WCFHost.CurrentService.UploadJobEx4(ext, settingsName, maxPage, outExts, label, data);
        }

		public JobResult UploadJobEx5(string ext, string settingsName, int maxPage, string outExts, string label, int priority, byte[] data)
		{
			return WCFHost.CurrentService.UploadJobEx5(ext, settingsName, maxPage, outExts, label, priority, data);
		}

        /// <summary>
        /// Unlike the other uploads, this one hands the host a stream rather than the byte array.
        /// </summary>
        public JobResult UploadJobEx7(string ext, string settingsName, int maxPages, string outExts, string label, bool returnPDF, byte[] data)
        {
            // The MemoryStream wraps data and is disposed as soon as UploadJobEx7 returns, so the
            // host must finish reading it inside that call; a null data array makes the
            // constructor throw before the host is reached.
            using (MemoryStream ms = new MemoryStream(data))
            {
                return WCFHost.CurrentService.UploadJobEx7(ext, settingsName, maxPages, outExts, label, returnPDF, ms);
            }
        }

		public int GetNrOfPages(string jobID)
		{
			return WCFHost.CurrentService.GetNrOfPages(jobID);
		}

		public int GetStatus(string jobID)
		{
			return WCFHost.CurrentService.GetStatus(jobID);
		}

		public JobResult GetJob(string jobID)
		{
			return WCFHost.CurrentService.GetJob(jobID);
		}

		/// <summary>
		/// The status filter is passed to the host unchanged, as in GetAllJobs below.
		/// </summary>
		public JobResult[] GetOwnJobs(int status)
		{
			return WCFHost.CurrentService.GetOwnJobs(status);
		}

		public JobResult[] GetAllJobs(int status)
		{			
			return WCFHost.CurrentService.GetAllJobs(status);
		}

		public int GetResultCount(string jobID)
		{
			return WCFHost.CurrentService.GetResultCount(jobID);
		}

		public string GetResultExt(string jobID, int index)
		{
			return WCFHost.CurrentService.GetResultExt(jobID, index);
		}

		public string GetResultMimeType(string jobID, int index)
		{
			return WCFHost.CurrentService.GetResultMimeType(jobID, index);
		}

		/// <summary>
		/// removeFile is forwarded as is; whether the stored result is deleted after the download
		/// is decided by the host.
		/// </summary>
		public byte[] DownloadResult(string jobID, int index, bool removeFile)
		{
			return WCFHost.CurrentService.DownloadResult(jobID, index, removeFile);
		}

        public byte[] DownloadResultByLabel(string jobID, string label, bool removeFile)
        {
            return WCFHost.CurrentService.DownloadResultByLabel(jobID, label, removeFile);
        }

		public void RemoveJob(string jobID)
		{
			WCFHost.CurrentService.RemoveJob(jobID);
		}

		public EngineSettings[] GetSettingsCollection()
		{
			return WCFHost.CurrentService.GetSettingsCollection();
		}

		public int GetAvailablePages()
		{
			return WCFHost.CurrentService.GetAvailablePages();
		}

		public int GetNrOfPagesInQueue()
		{
			return WCFHost.CurrentService.GetNrOfPagesInQueue();
		}

		public int GetNrOfDocumentsInQueue()
		{
			return WCFHost.CurrentService.GetNrOfDocumentsInQueue();
		}

		public int GetAvgSecPerPage()
		{
			return WCFHost.CurrentService.GetAvgSecPerPage();
		}

		public string CancelJob(string jobID)
		{
			return WCFHost.CurrentService.CancelJob(jobID);
		}

		/// <summary>
		/// Returns -1 from the first call on: a zero field is turned into -1 and that value is then
		/// returned every time, so concurrent first calls also agree.
		/// </summary>
		public int GetServerHash()
		{
			try
			{
				if (_hash == 0)
				{
					this._hash = -1;
				}
				return this._hash;
			}
			catch
			{
				return this._hash;
			}
		}

		public int DeleteAllJobs()
		{
			return ServiceJob.RemoveAllJobs();
		}

		/// <summary>
		/// Starts a paged enumeration; the returned JobEnumID is what EnumJobsGetPage expects
		/// later, so callers must call this first and keep the ID.
		/// </summary>
		public JobEnum EnumJobs(JobEnumFilter jef)
		{
			try
			{
				JobEnum jobEnum = new JobEnum();
				// Each enumeration gets a fresh ID from JobEnumFilter, so the pages of separate
				// searches stay apart.
				jobEnum.JobEnumID = JobEnumFilter.GetNextEnumID();
				jobEnum.PageSize = jef.PageSize;
				jobEnum.ProcessAdd(jef);
				return jobEnum;
			}
			catch
			{
				// On any failure, for example a null jef at the PageSize read, the caller gets a
				// default JobEnum rather than a WCF fault.
				return new JobEnum();
			}
		}

		/// <summary>
		/// Looks up the enumeration by the ID that EnumJobs handed out; pageIndex is passed to
		/// JobEnum.GetNextJobs unchanged.
		/// </summary>
		public JobResult[] EnumJobsGetPage(int enumID, int pageIndex)
		{
			return JobEnum.GetNextJobs(enumID, pageIndex);
		}		

		/// <summary>
		/// The days argument goes straight to ServiceJob.DeleteJobs, and its return value is passed
		/// back as the caller's result.
		/// </summary>
		public int DeleteJobs(int days)
		{
			return ServiceJob.DeleteJobs(days);
		}

		/// <summary>
		/// Profile listing and download turn any exception into an empty array, so an empty result
		/// can mean either no profiles or a failure.
		/// </summary>
		public string[] EnumProfiles()
		{
			try
			{
				return WSTApp.EnumProfiles();
			}
			catch
			{
				return new string[0];
			}
		}

		public byte[] DownloadProfile(string profileName)
		{
			try
			{
				return WSTApp.DownloadProfile(profileName);
			}
			catch(Exception)
			{
				return new byte[0];
			}
		}

		/// <summary>
		/// Errors are rethrown, so unlike the neighbouring profile calls a failed upload reaches
		/// the client as a fault.
		/// </summary>
		public void UploadProfile(string profileName, byte[] data)
		{
			try
			{
				WSTApp.UploadProfile(profileName, data);
			}
			catch
			{
				throw;
			}
		}

		public bool DeleteProfile(string profileName)
		{
			return WSTApp.DeleteProfile(profileName);
		}

        public JobResult UploadJobEx8(string ext, string settingsName, string gfiName, int maxPage, string outExts, string label, int priority, byte[] data)
        {
            return WCFHost.CurrentService.UploadJobEx8(ext, settingsName, gfiName, maxPage, outExts, label, priority, data);
        }

        /// <summary>
        /// The PDF export settings calls go through App rather than WSTApp or the host, with no
        /// exception handling here.
        /// </summary>
        public string[] EnumPdfExportSettings()
        {
            return App.EnumPdfExportSettingsForWCF();
        }

        public byte[] DownloadPdfExportSettings(string profileName)
        {
            return App.DownloadPdfExportSettings(profileName);
        }

        public void UploadPdfExportSettings(string profileName, byte[] data)
        {
            App.UploadPdfExportSettings(profileName, data);
        }

        public bool DeletePdfExportSettings(string profileName)
        {
            return App.DeletePdfExportSettings(profileName);
        }
        #endregion        
	}

	/// <summary>
	/// Wraps an already created JobResult as an IAsyncResult: it reports synchronous completion and
	/// exposes the result itself, but works out IsCompleted from the live job record.
	/// </summary>
	internal class CompletedAsyncResult<T> : IAsyncResult where T : JobResult
    {
        private T data;

        public CompletedAsyncResult(T data)
        {
            this.data = data;
        }

        public T Data
        {
            get { return data; }
        }

        /// <summary>
        /// Returns the wrapped JobResult itself, not a caller-supplied state object.
        /// </summary>
        public object AsyncState
        {
            get { return (Object)data; }
        }

        public System.Threading.WaitHandle AsyncWaitHandle
        {
            get { throw new Exception("The method or operation is not implemented."); }
        }

        public bool CompletedSynchronously
        {
            get { return true; }
        }

        /// <summary>
        /// Reads the job again by its JobID on each call, so the answer changes as processing moves
        /// on; it is true once StatusCode reaches Processed or any later status in the enum order.
        /// </summary>
        public bool IsCompleted
        {
            get
            {
				ServiceJob job = ServiceJob.GetJob(data.JobID);
				return job.StatusCode >= ServiceJobStatus.Processed;
            }
        }
    }

    /// <summary>
    /// Implements the IWSTService2 interface of the Http Service
    /// </summary>
    [ServiceBehavior(InstanceContextMode = InstanceContextMode.Single, ConcurrencyMode = ConcurrencyMode.Multiple)]
    public class WSTService2http : WSTService2
    {
    }

    /// <summary>
    /// Implements the WSTAdmin service.
    /// Do not use this service anymore since this service is obsolete.
    /// </summary>
    [ServiceBehavior(InstanceContextMode = InstanceContextMode.Single)]
    public class WSTAdmin: IWSTAdmin
    {
        #region IWSTAdmin Members

        /// <summary>
        /// Returns the profile serialized as XML, or an empty string when no profile of that name
        /// exists.
        /// </summary>
        public string DownloadProfile(string profileName)
        {
            EngineSettings settings = EngineSettings.GetProfile(profileName);
            if (settings != null)
                return settings.SaveToXml();
            else
                return "";
        }

        /// <summary>
        /// An existing profile is overwritten in place at its own FilePath. Only a new name builds
        /// a path under ProfilesFolder, and that path must pass IsInsideFolder before anything is
        /// written.
        /// </summary>
        public bool UploadProfile(string profileName, string content)
        {
            EngineSettings settings = EngineSettings.GetProfile(profileName);
            if (settings == null)
            {
                // Path.Combine returns the second part alone when it is rooted, and '..' segments
                // survive until GetFullPath, which is why the result is checked next.
                string filePath = Path.Combine(WSTApp.ProfilesFolder, profileName + ".xml");
                if (!IsInsideFolder(WSTApp.ProfilesFolder, filePath))
                    return false;

                settings = new EngineSettings();
                settings.Name = profileName;
                settings.FilePath = filePath;
            }

            // Content that LoadFromXml rejects returns false before Save, so nothing is written;
            // otherwise the result is whatever Save reports.
            if (settings.LoadFromXml(content))
            {
                return settings.Save();
            }
            else
                return false;
        }

        /// <summary>
        /// Normalizes both paths and checks that path starts with folder plus a trailing separator.
        /// Example: folder C:\Profiles and path C:\Profiles\..\x.xml resolve to C:\Profiles\ and
        /// C:\x.xml, so the answer is false.
        /// </summary>
        private static bool IsInsideFolder(string folder, string path)
        {
            try
            {
                // An empty or null folder resolves to the current working directory.
                string basePath = Path.GetFullPath(string.IsNullOrEmpty(folder) ? "." : folder);
                // The added separator stops a sibling such as C:\ProfilesOld\a.xml from matching
                // the prefix C:\Profiles.
                if (!basePath.EndsWith(Path.DirectorySeparatorChar.ToString()))
                    basePath += Path.DirectorySeparatorChar;
                string fullPath = Path.GetFullPath(path);
                // Case is ignored in the comparison; invalid path characters or other GetFullPath
                // errors end in the catch and count as outside.
                return fullPath.StartsWith(basePath, StringComparison.OrdinalIgnoreCase);
            }
            catch (Exception)
            {
                return false;
            }
        }

        /// <summary>
        /// A missing profile gives false rather than an error.
        /// </summary>
        public bool DeleteProfile(string profileName)
        {
            EngineSettings settings = EngineSettings.GetProfile(profileName);
            if (settings != null)
                return settings.Delete();
            else
                return false;
        }

        /// <summary>
        /// The public members from here on delegate to the internal static Process* helpers, which
        /// WSTAdmin2 also calls.
        /// </summary>
        public bool AddUser(string userName, string password, int rights)
        {
            return ProcessAddUser(userName, password, rights);            
        }

        public bool IsStarted()
        {            
            return ProcessIsStarted();            
        }

        public void Start()
        {
            ProcessStart();            
        }

        public void Stop()
        {
            ProcessStop();            
        }

        public bool ChangeUserPassword(string userName, string newPassword)
        {
            return ProcessChangeUserPassword(userName, newPassword);
        }

        public bool DeleteUser(string userName)
        {
            return ProcessDeleteUser(userName);
        }

        public bool ModifyUserRights(string userName, int rights)
        {
            return ProcessModifyUserRights(userName, rights);
        }

        public WebServiceUser[] GetUsers()
        {
            return ProcessGetUsers();
        }

        public EngineSettings[] GetProfiles()
        {
            return ProcessGetOCRProfiles();
        }

		internal static EngineSettings[] ProcessGetOCRProfiles()
        {
            return EngineSettings.GetProfiles();
        }

		/// <summary>
		/// Copies only the name and rights of each stored user into WebServiceUser objects, so
		/// passwords are not part of the result; an empty store gives an empty array.
		/// </summary>
		internal static WebServiceUser[] ProcessGetUsers()
        {
            List<WebServiceUser> users = new List<WebServiceUser>();
            foreach (WCFUser wcfUser in WCFUser.GetUsers())
            {
                WebServiceUser user = new WebServiceUser();
                user.UserName = wcfUser.UserName;
                user.Rights = wcfUser.Rights;

                users.Add(user);
            }
            return users.ToArray();
        }

		/// <summary>
		/// The three user-changing helpers share their guards: empty names return false, and
		/// 'admin' is matched through ToLower, so 'Admin' or 'ADMIN' is refused too.
		/// </summary>
		internal static bool ProcessModifyUserRights(string userName, int rights)
        {
            if (string.IsNullOrEmpty(userName))
                return false;
            else if (userName.ToLower() == "admin")
                return false; //we never change admin information
            else
            {
                // An unknown user gives false; otherwise the result is whatever Update reports.
                WCFUser wcfUser = WCFUser.GetUserByName(userName);
                if (wcfUser == null)
                    return false;

                wcfUser.Rights = rights;
                return wcfUser.Update();
            }
        }

		internal static bool ProcessDeleteUser(string userName)
        {
            if (string.IsNullOrEmpty(userName))
                return false;
            else if (userName.ToLower() == "admin")
                return false; //we never delete admin
            else
            {
                WCFUser wcfUser = WCFUser.GetUserByName(userName);
                if (wcfUser == null)
                    return false;

                return wcfUser.Delete();
            }
        }

		/// <summary>
		/// An empty new password is refused before the user is looked up.
		/// </summary>
		internal static bool ProcessChangeUserPassword(string userName, string newPassword)
        {
            if (string.IsNullOrEmpty(userName))
                return false;
            else if (string.IsNullOrEmpty(newPassword))
                return false;
            else if (userName.ToLower() == "admin")
                return false; //we never change admin information
            else
            {
                WCFUser wcfUser = WCFUser.GetUserByName(userName);
                if (wcfUser == null)
                    return false;

                wcfUser.Password = newPassword;
                return wcfUser.Update();
            }
        }

		/// <summary>
		/// Adds a user only when GetUserByName finds none, so a duplicate name returns false and
		/// the existing record stays as it is; any exception, including one from Insert, also
		/// becomes false.
		/// </summary>
		internal static bool ProcessAddUser(string userName, string password, int rights)
        {
            try
            {
                WCFUser wcfUser = WCFUser.GetUserByName(userName);
                if (wcfUser == null)
                {
                    wcfUser = new WCFUser();
                    wcfUser.UserName = userName;
                    wcfUser.Password = password;
                    wcfUser.Rights = rights;

                    // True follows any Insert call that does not throw.
                    wcfUser.Insert();
                    return true;
                }
                return false;
            }
            catch
            {
                return false;
            }
        }

		/// <summary>
		/// A failure while reading the state is reported as not started.
		/// </summary>
		internal static bool ProcessIsStarted()
        {
            try
            {
                return WSTApp.GetIsStarted();
            }
            catch
            {
                return false;
            }
        }

		/// <summary>
		/// Start and Stop swallow every exception, so callers get no error and must use IsStarted
		/// to learn the outcome.
		/// </summary>
		internal static void ProcessStart()
        {
            try
            {
                WSTApp.StartService();
            }
            catch
            {
            }
        }

		internal static void ProcessStop()
        {
            try
            {
                WSTApp.StopService();
            }
            catch
            {
            }
        }

        #endregion
    }


    /// <summary>
    /// Implements the IWSTAdmin2 service.
    /// </summary>
    [ServiceBehavior(InstanceContextMode = InstanceContextMode.Single)]
    public class WSTAdmin2 : IWSTAdmin2
    {
        #region IWSTAdmin Members

        /// <summary>
        /// Same behaviour as WSTAdmin.DownloadProfile: XML text for a known profile, an empty
        /// string otherwise.
        /// </summary>
        public string DownloadProfile(string profileName)
        {
            EngineSettings settings = EngineSettings.GetProfile(profileName);
            if (settings != null)
                return settings.SaveToXml();
            else
                return "";
        }

        /// <summary>
        /// Mirrors WSTAdmin.UploadProfile, including the folder check for new profile names; a
        /// change to one copy needs the same change in the other.
        /// </summary>
        public bool UploadProfile(string profileName, string content)
        {
            EngineSettings settings = EngineSettings.GetProfile(profileName);
            if (settings == null)
            {
                string filePath = Path.Combine(WSTApp.ProfilesFolder, profileName + ".xml");
                if (!IsInsideFolder(WSTApp.ProfilesFolder, filePath))
                    return false;

                settings = new EngineSettings();
                settings.Name = profileName;
                settings.FilePath = filePath;
            }

            if (settings.LoadFromXml(content))
            {
                return settings.Save();
            }
            else
                return false;
        }

        /// <summary>
        /// Same containment test as WSTAdmin.IsInsideFolder; because both are private, each class
        /// carries its own copy.
        /// </summary>
        private static bool IsInsideFolder(string folder, string path)
        {
            try
            {
                string basePath = Path.GetFullPath(string.IsNullOrEmpty(folder) ? "." : folder);
                if (!basePath.EndsWith(Path.DirectorySeparatorChar.ToString()))
                    basePath += Path.DirectorySeparatorChar;
                string fullPath = Path.GetFullPath(path);
                return fullPath.StartsWith(basePath, StringComparison.OrdinalIgnoreCase);
            }
            catch (Exception)
            {
                return false;
            }
        }

        public bool DeleteProfile(string profileName)
        {
            EngineSettings settings = EngineSettings.GetProfile(profileName);
            if (settings != null)
                return settings.Delete();
            else
                return false;
        }

        /// <summary>
        /// Calls EngineSettings directly, which is also what WSTAdmin.ProcessGetOCRProfiles does.
        /// </summary>
        public EngineSettings[] GetProfiles()
        {
            return EngineSettings.GetProfiles();
        }

        /// <summary>
        /// The user and start/stop calls reuse WSTAdmin's static helpers, so both admin services
        /// apply the same admin-name and empty-input rules.
        /// </summary>
        public bool AddUser(string userName, string password, int rights)
        {
            return WSTAdmin.ProcessAddUser(userName, password, rights);
        }

        public bool IsStarted()
        {
            return WSTAdmin.ProcessIsStarted();
        }

        public void Start()
        {
			WSTAdmin.ProcessStart();            
        }

        public void Stop()
        {
			WSTAdmin.ProcessStop();            
        }

        public bool ChangeUserPassword(string userName, string newPassword)
        {
            return WSTAdmin.ProcessChangeUserPassword(userName, newPassword);
        }

        public bool DeleteUser(string userName)
        {
            return WSTAdmin.ProcessDeleteUser(userName);
        }

        public bool ModifyUserRights(string userName, int rights)
        {
            return WSTAdmin.ProcessModifyUserRights(userName, rights);
        }

        public WebServiceUser[] GetUsers()
        {
            return WSTAdmin.ProcessGetUsers();
        }

        #endregion
    }

    /// <summary>
    /// Implements the IWSTAdmin interface (Don't use anymore. This service interface is obsolete)
    /// </summary>
    [ServiceBehavior(InstanceContextMode = InstanceContextMode.Single)]
    public class WSTAdminHttp : WSTAdmin
    {
    }

    /// <summary>
    /// Implements the IWSTAdmin2 interface
    /// </summary>
    [ServiceBehavior(InstanceContextMode = InstanceContextMode.Single)]
    public class WSTAdmin2Http : WSTAdmin2
    {
    }

    /// <summary>
    /// Helper class for searching jobs.
    /// </summary>
    internal class DateRange
    {
        /// <summary>
        /// None means no date filter; From and To are plain holders, and nothing checks their
        /// order.
        /// </summary>
        public DateRangeType Type
        {
            get;
            set;
        }

        public DateTime From
        {
            get;
            set;
        }

        public DateTime To
        {
            get;
            set;
        }

        public DateRange()
        {
            Type = DateRangeType.None;
        }

        /// <summary>
        /// Only Type decides this; From and To are ignored, so a range with dates but Type None
        /// counts as unset.
        /// </summary>
        public bool HasValue()
        {
            return Type != DateRangeType.None;
        }

    }

    /// <summary>
    /// Helper class for sorting jobs for WCF API
    /// </summary>
    internal class SortInfo
    {
        public string ColumnName
        {
            get;
            set;
        }

        public SortInfoType Type
        {
            get;
            set;
        }

        /// <summary>
        /// Defaults to no column and ascending order; the empty name fails IsValidColumn.
        /// </summary>
        public SortInfo()
        {
            ColumnName = "";
            Type = SortInfoType.Asc;
        }

        /// <summary>
        /// Compares the lower-cased ColumnName against each allowed name, also lower-cased, so
        /// 'datecreated' or 'DATECREATED' both match DateCreated; anything else, including the
        /// empty default, returns false.
        /// </summary>
        public bool IsValidColumn()
        {
            string columnNameLower = ColumnName.ToLower();

            string[] validColumnNames = new string[]
            {
                "DateCreated",
                "DateProcessed",
                "DateProcessingStarted",
                "StatusCode",
                "UserName",
                "JobLabel"
            };

            foreach (string columnName in validColumnNames)
            {
                if (columnNameLower == columnName.ToLower())
                    return true;
            }

            return false;
        }
    }
}
