/*
 * Represents one document job and keeps it in step with a row in the Jobs table and with a folder
 * under WSTApp.JobsFolder named by the numeric JobID. Register inserts the row and reads back
 * JobID. UploadFile then streams the input into that folder, writes optional .pp and .pssx side
 * files, and sets the status. ProcessJob later reads those side files, signs the input into
 * out\out.pdf, records the result and posts a JSON callback. Status changes in this class go
 * through SetStatus, which rewrites the whole row; the static queries rebuild jobs from rows and
 * turn most failures into empty arrays, null, false or -1.
 */
using System;
using System.Collections.Generic;
using m1;
using System.Text;
using System.Threading;
using System.Data;
using System.Data.SqlClient;
using System.Data.Common;
using System.IO;
using Microsoft.Win32;
using System.Net;
using System.Globalization;
using NETCommon;
using NETCommon.Shell;



namespace WebService.Core
{
    /// <summary>
    /// CLient-input job.
    /// </summary>
    class ServiceJob
    {
        #region ServiceJob properties
        //job unique ID
        public Guid JobGuid
        {
            get;
            set;
        }
        //it obtained from database 
        public int JobID
        {
            get;
            set;
        }
        /// <summary>
        /// Set to the construction time, then stored by _Register and _Update. GetNextJobsOlderThan
        /// filters on this column.
        /// </summary>
        public DateTime DateCreated
        {
            get;
            set;
        }
        //Nr of pages in input document
        public int PageCount
        {
            get;
            set;
        }
        /// <summary>
        /// Reset by ProcessJob just before it writes the Processing status. GetAvgSecPerPage
        /// measures the seconds from this value to DateProcessed.
        /// </summary>
        public DateTime DateProcessingStarted
        {
            get;
            set;
        }
        //time when job was processed (ot error)
        public DateTime DateProcessed
        {
            get;
            set;
        }

        //job input file Path
        public string SrcFilePath
        {
            get;
            set;
        }

        //job status
        public ServiceJobStatus StatusCode
        {
            get;
            set;
        }

        //output document(s) extensions
        public List<string> OutExts
        {
            get;
            private set;
        }

        //settings(OCRProfile) name 
        public string SettingsName
        {
            get;
            internal set;
        }
        //extra label
        public string JobLabel
        {
            get;
            internal set;
        }
        /// <summary>
        /// SetStatus overwrites this on every status change. A later call with "" therefore clears
        /// an earlier error text in memory and, through Update, in the row.
        /// </summary>
        public string ErrorDesc
        {
            get;
            internal set;
        }
        /// <summary>
        /// Defaults to "PDF". Neither _Register nor _Update writes it, and no loader reads it from
        /// a row, so jobs rebuilt from the database keep this default.
        /// </summary>
        public string Dst
        {
            get;
            internal set;
        }

        /// <summary>
        /// Register fills this from the current WCF user. _Register inserts it, but _Update's
        /// column list leaves it out, so a change made after registration is not stored.
        /// </summary>
        public string UserName
        {
            get;
            internal set;
        }

        /// <summary>
        /// Defaults to 5. GetNextJobs orders by Priority descending, so a job with priority 7 is
        /// taken before one with 5, and equal priorities go by lower JobID first.
        /// </summary>
        public int Priority
        {
            get;
            set;
        }
        #endregion ServiceJob properties
        /// <summary>
        /// When set before UploadFile, it is saved as XML next to the input file with a .pp
        /// extension. ProcessJob reads that file back; the object itself is not kept between the
        /// two calls.
        /// </summary>
        internal ProfileParams profileParams = null;
        /// <summary>
        /// When non-empty, UploadFile copies the profile named by SettingsName into a .pssx file
        /// beside the input with the Gfi settings changed. "disabled" or "disable" in any letter
        /// case switches the feature off; any other value becomes GfiName.
        /// </summary>
        internal string gfiName = "";
        /// <summary>
        /// Ctor
        /// </summary>
        public ServiceJob()
        {
            // DateCreated and DateProcessed share one timestamp, while DateProcessingStarted below
            // takes its own DateTime.Now. JobID stays 0 until _Register reads the identity back.
            // Every folder path is built from JobID, so Register has to run before UploadFile or
            // AddResult.
            DateProcessed = DateCreated = DateTime.Now;
            OutExts = new List<string>();
            // Created is the starting status. CancelJob accepts any status whose value is not
            // above Uploaded, so a freshly created job can be cancelled.
            StatusCode = ServiceJobStatus.Created;
            SrcFilePath = "";
            SettingsName = "";
            DateProcessingStarted = DateTime.Now;
            PageCount = 0;
            // Each new instance gets a fresh Guid. The loaders overwrite it with the stored
            // JobGuid, so only _Register stores a value made here.
            JobGuid = Guid.NewGuid();
            JobLabel = "";
            ErrorDesc = "";
            Dst = "PDF";
            UserName = "";
            Priority = 5;
        }
        /// <summary>
        /// Used to store into/get from database output Extensions
        /// </summary>
        /// <returns></returns>
        private string OutExtsToString()
        {
            // Joins with ';' for the OutExts column: ["pdf","txt"] gives "pdf;txt", and an empty
            // list gives "". Trim(';') drops separators left by empty entries at either end, so
            // ["", "pdf"] gives "pdf" and not ";pdf".
            return string.Join(";", OutExts.ToArray()).Trim(';');
        }
        /// <summary>
        /// Inverse of OutExtsToString and used by every loader. The list is cleared first, so
        /// calling it twice does not duplicate entries.
        /// </summary>
        private void OutExtsFromString(string s)
        {
            OutExts.Clear();
            // RemoveEmptyEntries turns "" into an empty list and "pdf;;txt" into ["pdf","txt"].
            // List order matters because AddResult numbers its output files by the list's count.
            OutExts.AddRange(s.Split(new char[] { ';' }, StringSplitOptions.RemoveEmptyEntries));
        }

        /// <summary>
        /// delete all temp files associated with the job
        /// </summary>
        public void RemoveFiles()
        {
            // The folder is located without being created, then deleted with its contents. Unlike
            // Delete, the row is kept and marked Expired through SetStatus, which also writes ""
            // to ErrorDesc.
            string jobf = GetJobFolder(false);
            if (!String.IsNullOrEmpty(jobf))
            {
                FileName.SafeDeleteFolder(jobf, true);
            }
            SetStatus(ServiceJobStatus.Expired, "");
        }

        /// <summary>
        /// Builds JobsFolder\&lt;JobID&gt;; for JobID 42 that is &lt;JobsFolder&gt;\42. Callers
        /// that only delete pass false, so no empty folder is created just to be removed.
        /// </summary>
        private string GetJobFolder(bool create)
        {
            string s = WSTApp.JobsFolder;
            s = Path.Combine(s, JobID.ToString());
            if (create)
            {
                FileName.SafeCreateFolder(s);
            }
            return s;
        }

        /// <summary>
        /// Both the job folder and its out subfolder are created on every call. Any method that
        /// locates outputs this way, including TryDeleteAll and both DownloadFile overloads,
        /// recreates the folders if they were missing.
        /// </summary>
        private string GetJobFolderOut()
        {
            string s = GetJobFolder(true);
            s = Path.Combine(s, "out");
            FileName.SafeCreateFolder(s);

            return s;
        }

        #region static Methods of ServiceJob : select
        /// <summary>
        /// Returns every job created before the cutoff, whatever its status. days=3 gives a cutoff
        /// of three days ago; days of 0 or less gives a cutoff of one hour ago.
        /// </summary>
        public static ServiceJob[] GetNextJobsOlderThan(int days)
        {
            try
            {
                string sql = "select * from Jobs where DateCreated < @lastDate";
                List<ServiceJob> lst = new List<ServiceJob>();
                using (MyDbConnection conn = WSTApp.DbLog.GetConnection())
                {
                    // The inner and outer catches both return an empty array. An error while
                    // opening the connection, running the query or reading any one row therefore
                    // discards the rows already read.
                    try
                    {
                        using (DbCommand cmd = conn.CreateCommand())
                        {
                            cmd.CommandType = CommandType.Text;
                            cmd.CommandText = sql;

                            DateTime lastDate = days > 0 ? DateTime.Now.AddDays(-days) : DateTime.Now.AddMinutes(-1 * 60.0 /* 60 minutes */);
                            conn.AddParameter(cmd, "@lastDate", lastDate);

                            using (DbDataReader dr = cmd.ExecuteReader())
                            {
                                while (dr.Read())
                                {
                                    var job = new ServiceJob();
                                    // This same column-to-property mapping is repeated in every
                                    // loader below. Reading a NULL with GetString, GetGuid,
                                    // GetInt32 or GetDateTime throws, and that sends the method
                                    // into its catch.
                                    job.JobGuid = dr.GetGuid(dr.GetOrdinal("JobGuid"));
                                    job.UserName = dr.GetString(dr.GetOrdinal("UserName"));
                                    job.JobLabel = dr.GetString(dr.GetOrdinal("JobLabel"));
                                    job.ErrorDesc = dr.GetString(dr.GetOrdinal("ErrorDesc"));

                                    job.JobID = dr.GetInt32(dr.GetOrdinal("JobID"));
                                    job.DateCreated = dr.GetDateTime(dr.GetOrdinal("DateCreated"));
                                    job.DateProcessed = dr.GetDateTime(dr.GetOrdinal("DateProcessed"));
                                    job.SrcFilePath = dr.GetString(dr.GetOrdinal("SrcFilePath"));
                                    job.StatusCode = (ServiceJobStatus)dr.GetInt32(dr.GetOrdinal("StatusCode"));
                                    job.OutExtsFromString(dr.GetString(dr.GetOrdinal("OutExts")));
                                    job.SettingsName = dr.GetString(dr.GetOrdinal("SettingsName"));
                                    job.DateProcessingStarted = dr.GetDateTime(dr.GetOrdinal("DateProcessingStarted"));
                                    job.PageCount = dr.GetInt32(dr.GetOrdinal("PageCount"));
                                    job.Priority = dr.GetInt32(dr.GetOrdinal("Priority"));

                                    lst.Add(job);
                                }
                                return lst.ToArray();
                            }
                        }
                    }
                    catch
                    {
                        return new ServiceJob[0];
                    }
                }
            }
            catch
            {
                return new ServiceJob[0];
            }
        }

        /// <summary>
        /// Returns all rows whose raw StatusCode is 3, in whatever order the database gives.
        /// Because the list is created outside both try blocks, an error partway through returns
        /// the rows read before it rather than an empty array.
        /// </summary>
        public static ServiceJob[] GetNextProcessingJobs()
        {
            var arr = new List<ServiceJob>();
            try
            {

                string sql = "select * from Jobs where StatusCode=3";
                using (MyDbConnection conn = WSTApp.DbLog.GetConnection())
                {
                    try
                    {
                        using (DbCommand cmd = conn.CreateCommand())
                        {
                            cmd.CommandType = CommandType.Text;
                            cmd.CommandText = sql;

                            DateTime lastDate = DateTime.Now.AddDays(-WSTApp.DeleteJobsAfterDays);
                            conn.AddParameter(cmd, "@lastDate", lastDate);

                            using (DbDataReader dr = cmd.ExecuteReader())
                            {
                                while (dr.Read())
                                {
                                    var job = new ServiceJob();
                                    job.JobGuid = dr.GetGuid(dr.GetOrdinal("JobGuid"));
                                    job.UserName = dr.GetString(dr.GetOrdinal("UserName"));
                                    job.JobLabel = dr.GetString(dr.GetOrdinal("JobLabel"));
                                    job.ErrorDesc = dr.GetString(dr.GetOrdinal("ErrorDesc"));

                                    job.JobID = dr.GetInt32(dr.GetOrdinal("JobID"));
                                    job.DateCreated = dr.GetDateTime(dr.GetOrdinal("DateCreated"));
                                    job.DateProcessed = dr.GetDateTime(dr.GetOrdinal("DateProcessed"));
                                    job.SrcFilePath = dr.GetString(dr.GetOrdinal("SrcFilePath"));
                                    job.StatusCode = (ServiceJobStatus)dr.GetInt32(dr.GetOrdinal("StatusCode"));
                                    job.OutExtsFromString(dr.GetString(dr.GetOrdinal("OutExts")));
                                    job.SettingsName = dr.GetString(dr.GetOrdinal("SettingsName"));
                                    job.DateProcessingStarted = dr.GetDateTime(dr.GetOrdinal("DateProcessingStarted"));
                                    job.PageCount = dr.GetInt32(dr.GetOrdinal("PageCount"));
                                    job.Priority = dr.GetInt32(dr.GetOrdinal("Priority"));

                                    arr.Add(job);
                                }
                            }
                        }
                    }
                    catch
                    {
                    }
                }
            }
            catch
            {
            }
            return arr.ToArray();

        }
        /// <summary>
        /// Gets next job which must be removed
        /// </summary>
        /// <returns></returns>
        public static ServiceJob GetNextExpiredJob()
        {
            // Picks a single row processed before the cutoff whose raw StatusCode is not 7. With
            // DeleteJobsAfterDays 0 or less the cutoff is one hour ago. No ORDER BY is given, so
            // the database chooses which matching row comes first.
            try
            {
                string sql = "select top(1)* from Jobs where DateProcessed < @lastDate and StatusCode<>7";

                using (MyDbConnection conn = WSTApp.DbLog.GetConnection())
                {
                    try
                    {
                        using (DbCommand cmd = conn.CreateCommand())
                        {
                            cmd.CommandType = CommandType.Text;
                            cmd.CommandText = sql;

                            DateTime lastDate = WSTApp.DeleteJobsAfterDays > 0 ? DateTime.Now.AddDays(-WSTApp.DeleteJobsAfterDays) : DateTime.Now.AddMinutes(-1 * 60.0 /* 60 minutes */);
                            conn.AddParameter(cmd, "@lastDate", lastDate);

                            using (DbDataReader dr = cmd.ExecuteReader())
                            {
                                // null stands both for "no matching row" and, through the catches,
                                // for any error, so callers cannot tell the two apart.
                                if (dr.Read())
                                {
                                    var job = new ServiceJob();
                                    job.JobGuid = dr.GetGuid(dr.GetOrdinal("JobGuid"));
                                    job.UserName = dr.GetString(dr.GetOrdinal("UserName"));
                                    job.JobLabel = dr.GetString(dr.GetOrdinal("JobLabel"));
                                    job.ErrorDesc = dr.GetString(dr.GetOrdinal("ErrorDesc"));

                                    job.JobID = dr.GetInt32(dr.GetOrdinal("JobID"));
                                    job.DateCreated = dr.GetDateTime(dr.GetOrdinal("DateCreated"));
                                    job.DateProcessed = dr.GetDateTime(dr.GetOrdinal("DateProcessed"));
                                    job.SrcFilePath = dr.GetString(dr.GetOrdinal("SrcFilePath"));
                                    job.StatusCode = (ServiceJobStatus)dr.GetInt32(dr.GetOrdinal("StatusCode"));
                                    job.OutExtsFromString(dr.GetString(dr.GetOrdinal("OutExts")));
                                    job.SettingsName = dr.GetString(dr.GetOrdinal("SettingsName"));
                                    job.DateProcessingStarted = dr.GetDateTime(dr.GetOrdinal("DateProcessingStarted"));
                                    job.PageCount = dr.GetInt32(dr.GetOrdinal("PageCount"));
                                    job.Priority = dr.GetInt32(dr.GetOrdinal("Priority"));

                                    return job;
                                }
                                return null;
                            }
                        }
                    }
                    catch
                    {
                        return null;
                    }
                }
            }

            catch
            {
                return null;
            }
        }
        #endregion	//static Methods of ServiceJob : select

        #region ServiceJob Methods
        /// <summary>
        /// Add new file to OUT folder
        /// </summary>
        /// <returns></returns>
        public bool AddResult(byte[] data, string ext, string label2)
        {
            // The first result is named "out" and later ones take the current count as their name.
            // With OutExts ["pdf"], ext "txt" and label2 "ocr", the file is out\1_ocr.txt; with no
            // label it would be out\1.txt.
            string outname = "out";
            if (OutExts.Count > 0)
                outname = OutExts.Count.ToString();

            try
            {
                // Null or empty data writes no file but still records the extension. ProcessJob
                // depends on this: ProcessFile has already written out.pdf, and only the extension
                // needs to be recorded.
                if (data != null && data.Length > 0)
                {
                    string path = GetJobFolderOut();
                    if (!string.IsNullOrEmpty(label2))
                    {
                        path = Path.Combine(path, outname + "_" + label2 + "." + ext);
                    }
                    else
                    {
                        path = Path.Combine(path, outname + "." + ext);
                    }
                    File.WriteAllBytes(path, data);
                }
                // The extension is appended in memory before Update stores OutExts. The return
                // value of Update does not change the true returned here.
                OutExts.Add(ext);
                Update();
                return true;
            }
            catch
            {
                // An I/O error while writing the file returns false before the extension is added,
                // so OutExts and the row stay as they were.
                return false;
            }
        }

        /// <summary>
        /// Save uploaded file in JOB folder and set PageCount
        /// </summary>
        /// <returns></returns>
        public bool UploadFile(Stream stm, int maxPages, string ext, string labelName)
        {
            try
            {
                // Creating the folder here needs JobID to be set already, as Register does;
                // otherwise the folder is named from the default JobID.
                string jobfolder = GetJobFolder(true);
                string path2;
                if (!string.IsNullOrEmpty(labelName))
                {
                    // Everything up to the last backslash is dropped, so "C:\docs\scan.tif"
                    // becomes "scan.tif". Forward slashes are not treated here.
                    int ii = labelName.LastIndexOf('\\');
                    if (ii >= 0)
                    {
                        labelName = labelName.Substring(ii + 1);
                    }
                    // remove path if exists
                    // change extension
                    labelName = Path.GetFileNameWithoutExtension(labelName) + "." + ext;

                    //Make label, no more than 62 characters
                    int lenLabel = 62;
                    // The name is cut to 62 characters and the extension added again, so the
                    // result can be longer than 62. An 80-character stem plus ".pdf" keeps its
                    // first 62 characters, has no dot left, and ends up as a 66-character name.
                    if (labelName.Length > lenLabel)
                    {
                        labelName = labelName.Substring(0, 62);
                        labelName = Path.GetFileNameWithoutExtension(labelName) + "." + ext;
                    }


                    // FileName.ReplaceNotAllowed cleans the name. If nothing is left, "in" is
                    // used, and the check below turns it into "in.<ext>".
                    string jobname = FileName.ReplaceNotAllowed(labelName, "", true);
                    if (string.IsNullOrEmpty(jobname))
                        jobname = "in";

                    // The comparison ignores case, so "Scan.PDF" with ext "pdf" keeps its spelling
                    // and gets no second extension.
                    if (jobname.ToLower().EndsWith("." + ext.ToLower()))
                    {
                        //to not add extension to the end of name
                    }
                    else
                    {
                        jobname = jobname + "." + ext;
                    }
                    path2 = Path.Combine(jobfolder, jobname);
                }
                else
                {
                    // Without a label the input is stored as in.<ext> in the job folder.
                    path2 = Path.Combine(jobfolder, "in." + ext);
                }

                // The stream is copied in 16384-byte blocks until Read returns 0. FileMode.Create
                // overwrites a file of the same name from an earlier upload. The stream is read to
                // its end but not closed here; the caller keeps ownership of it.
                int blocksize = 16384;
                byte[] buff = new byte[blocksize];
                int readed = 0;

                using (FileStream f = new FileStream(path2, FileMode.Create, FileAccess.Write))
                {
                    while ((readed = stm.Read(buff, 0, blocksize)) > 0)
                    {
                        f.Write(buff, 0, readed);
                    }
                }

                SrcFilePath = path2;
                // GetPageCount opens the file as a PDF, so input that PdfReader cannot parse
                // throws here. The catch then marks the job Error, and the written file stays on
                // disk.
                PageCount = GetPageCount(SrcFilePath);
                //save profiling parameters
                if (profileParams != null)
                {
                    // ChangeExtension keeps the folder and stem, so ...\scan.pdf gives
                    // ...\scan.pp, the name ProcessJob looks for.
                    profileParams.WriteToXml(Path.ChangeExtension(SrcFilePath, ".pp"));
                }
                if (!string.IsNullOrEmpty(gfiName))
                {
                    try
                    {
                        // The template is ProfilesFolder\<SettingsName>.xml. A missing file, or a
                        // missing EnableGfi or GfiName element (the indexer then returns null),
                        // throws. The empty catch lets the upload go on without a .pssx file, and
                        // ProcessJob then uses the named or default profile.
                        string profpath = Path.Combine(WSTApp.ProfilesFolder, SettingsName + ".xml");
                        System.Xml.XmlDocument doc = new System.Xml.XmlDocument();
                        doc.Load(profpath);
                        if (gfiName.ToLower() == "disabled" || gfiName.ToLower() == "disable")
                        {
                            doc.DocumentElement["EnableGfi"].InnerText = "False";
                        }
                        else
                        {
                            doc.DocumentElement["EnableGfi"].InnerText = "True";
                            doc.DocumentElement["GfiName"].InnerText = gfiName;
                        }

                        // ChangeExtension adds the dot itself, so "pssx" gives ...\scan.pssx, the
                        // same name ProcessJob builds.
                        string pssxPath = Path.ChangeExtension(SrcFilePath, "pssx");
                        doc.Save(pssxPath);
                    }
                    catch
                    {
                    }
                }

                // The status is set once the side files are written, so the background loop never
                // takes the job without them. A maxPages of zero or less means no limit. The file
                // is kept even when the limit is exceeded, but the job is stored as Error.
                if (maxPages > 0 && PageCount > maxPages)
                {
                    SetStatus(ServiceJobStatus.Error, "There are more pages in the document than specified in the maxPages parameter.");
                }
                // A job the caller processes at once (UploadJobEx4/Ex7) stays Processing, so the
                // background loop does not take it too.
                else
                    SetStatus(StatusCode == ServiceJobStatus.Processing ? ServiceJobStatus.Processing : ServiceJobStatus.Uploaded, "");
                return true;
            }
            catch (Exception ex)
            {
                // The exception text is appended directly after "Upload failed.". SetStatus writes
                // the row, so the Error status is stored even though this method returns false.
                SetStatus(ServiceJobStatus.Error, "Upload failed." + ex.Message);
                return false;
            }
        }
        /// <summary>
        /// Best-effort cleanup after a download: the input file is deleted, then the empty folders
        /// are removed. Any exception stops the sequence and is ignored.
        /// </summary>
        public void TryDeleteAll()
        {
            try
            {
                FileName.SafeDeleteFile(SrcFilePath);

                // The out folder has to go first, because the job folder can only be removed once
                // it is empty. GetJobFolderOut creates both folders if they are missing before
                // they are deleted.
                var jobf = GetJobFolderOut();
                if (!string.IsNullOrEmpty(jobf))
                {
                    // recursive is false, so this throws when out still holds files, for example
                    // other results. The job folder then stays, and so does any .pp or .pssx file
                    // beside the input.
                    Directory.Delete(jobf, false);
                }
                jobf = GetJobFolder(false);
                if (!string.IsNullOrEmpty(jobf))
                {
                    Directory.Delete(jobf);
                }
            }
            catch
            {
            }
        }
        /// <summary>
        /// The label passed in is first mapped through DownloadLabelMap.FindLabel, and the mapped
        /// value decides which file is served.
        /// </summary>
        public byte[] DownloadFile(string label2, bool removeFile)
        {
            try
            {
                label2 = DownloadLabelMap.FindLabel(label2);

                string prefix = GetJobFolderOut();
                string path;
                // "pdf" in any letter case serves out.pdf, the name ProcessJob writes. Any other
                // label matches files like "*_ocr.*" for label "ocr", and the first name
                // Directory.GetFiles returns is used.
                if (label2.ToLower() == "pdf")
                {
                    path = Path.Combine(prefix, "out.pdf");
                }
                else
                {
                    var fnames = Directory.GetFiles(prefix, "*_" + label2 + ".*");
                    if (fnames.Length == 0)
                    {
                        throw new FileNotFoundException("Cannot find file by label");
                    }
                    path = fnames[0];
                }
                // The whole file is read into memory before anything is deleted, so the returned
                // bytes stay valid after removal.
                var data = File.ReadAllBytes(path);
                if (removeFile)
                {
                    FileName.SafeDeleteFile(path);
                }
                // Downloaded is written even when removeFile is false. With removeFile,
                // TryDeleteAll then also removes the input and the folders, while the row remains.
                SetStatus(ServiceJobStatus.Downloaded, "");
                if (removeFile)
                {
                    TryDeleteAll();
                }
                return data;
            }
            catch
            {
                // A missing file, an unmatched label or any other error yields a zero-length array
                // instead of an exception, so callers treat an empty result as failure.
                return new byte[0];
            }
        }

        /// <summary>
        /// Looks outputs up by position. Index 0 serves out.&lt;OutExts[0]&gt;, for example
        /// out.pdf. Index n above 0 serves the first file matching "n_*.*", which is a labelled
        /// result such as 1_ocr.txt.
        /// </summary>
        public byte[] DownloadFile(int index, bool removeFile)
        {
            try
            {
                string str = "out";
                if (index > 0) str = index.ToString();

                var prefix = GetJobFolderOut();
                string path;
                if (index > 0)
                {
                    // When no file matches, fnames[0] throws on the empty array, and the catch
                    // returns an empty array.
                    var fnames = Directory.GetFiles(prefix, str + "_*.*");
                    path = fnames[0];
                }
                else
                {
                    path = Path.Combine(prefix, str + "." + OutExts[index]);
                }
                var data = File.ReadAllBytes(path);
                if (removeFile)
                {
                    FileName.SafeDeleteFile(path);
                }
                SetStatus(ServiceJobStatus.Downloaded, "");
                if (removeFile)
                {
                    TryDeleteAll();
                }
                return data;

            }
            catch
            {
                return new byte[0];
            }
        }

        /// <summary>
        /// olderThan follows GetNextJobsOlderThan, so 0 or less means jobs created more than an
        /// hour ago. Each job is deleted with its files and row.
        /// </summary>
        public static int DeleteJobs(int olderThan)
        {
            int counter = 0;
            try
            {
                ServiceJob[] jobs = GetNextJobsOlderThan(olderThan);
                foreach (ServiceJob job in jobs)
                {
                    try
                    {
                        job.Delete();
                        // counter goes up whenever Delete does not throw, even if Delete returned
                        // false, so it counts attempts rather than confirmed row deletions.
                        counter++;
                    }
                    catch
                    {
                    }
                }
                return counter;

            }
            catch
            {
                return counter;
            }
        }

        /// <summary>
        /// Deletes all jobs except hidden ones
        /// </summary>
        /// <returns></returns>
        public static int RemoveAllJobs()
        {
            // Deletes, files and rows, every job that GetJobs returns for All with no user filter.
            // The count follows the same rule as in DeleteJobs.
            int counter = 0;
            try
            {
                ServiceJob[] jobs = GetJobs(ServiceJobStatus.All, "");
                foreach (ServiceJob job in jobs)
                {
                    try
                    {
                        job.Delete();
                        counter++;
                    }
                    catch
                    {
                    }
                }
                return counter;

            }
            catch
            {
                return counter;
            }
        }

        /// <summary>
        /// Only these column names can reach the ORDER BY text that GetJobs builds by
        /// concatenation.
        /// </summary>
        private static readonly string[] SortableColumns = new string[]
        {
            "JobID", "JobGuid", "DateCreated", "DateProcessed", "DateProcessingStarted", "SrcFilePath",
            "StatusCode", "OutExts", "SettingsName", "PageCount", "ErrorDesc", "JobLabel", "UserName", "Priority"
        };

        /// <summary>
        /// Trims spaces and square brackets, then matches without regard to case and returns the
        /// listed spelling. " [pagecount] " gives "PageCount", null gives "" and so "JobID", and
        /// any unlisted name also falls back to "JobID".
        /// </summary>
        private static string SafeSortColumn(string columnName)
        {
            string name = (columnName ?? "").Trim().Trim('[', ']');
            foreach (string column in SortableColumns)
            {
                if (string.Equals(column, name, StringComparison.OrdinalIgnoreCase)) return column;
            }
            return "JobID";
        }

        /// <summary>
        /// Get ServiceJobs by params.
        /// search for StatusCode equal and Range dates closed. example DateCraeted between '2/4/2012'&'2/4/2012' 
        /// </summary>
        /// <param name="statusCode">if this null statusCode not used </param>
        /// <param name="rangeCreated">if this range has not Defined(rangeCreated.HasValue() == false) dateTimeCreated not used </param>
        /// <param name="rangeConversionStarted">if this range has not Defined(rangeConversionStarted.HasValue() == false) dateTimeCreated not used </param>
        /// <param name="rangeConversionFinished">if this range has not Defined(rangeConversionFinished.HasValue() == false) dateTimeCreated not used </param>
        /// <param name="userName">if this null userName not used</param>
        /// <param name="label">if this label null label not used</param>
        /// <param name="sortInfo">if this null get all result of select</param>
        /// <returns></returns>
        public static ServiceJob[] GetJobs(ServiceJobStatus? statusCode, DateRange rangeCreated, DateRange rangeConversionStarted, DateRange rangeConversionFinished, string userName, string label, SortInfo[] sortInfo)
        {
            // Each filter below adds one WHERE fragment, together with its parameter names and
            // values in the same order. parameterName and parameterValue must stay index-aligned
            // for the binding loop.
            const string sqlSelect = "select * from Jobs";
            var whereSQL = new List<string>();
            var parameterName = new List<string>();
            var parameterValue = new List<object>();
            // A null status or All leaves the status unfiltered. Otherwise the enum is bound as
            // its integer value.
            if (statusCode != null && statusCode != ServiceJobStatus.All)
            {
                whereSQL.Add("StatusCode=@statusCode");
                parameterName.Add("@statusCode");
                parameterValue.Add((int)statusCode);
            }
            // Each range whose HasValue returns true adds a BETWEEN test, which in SQL includes
            // both From and To.
            if (rangeCreated.HasValue())
            {
                whereSQL.Add("DateCreated between @dateCreatedFrom and @dateCreatedTo");
                parameterName.Add("@dateCreatedFrom");
                parameterName.Add("@dateCreatedTo");
                parameterValue.Add(rangeCreated.From);
                parameterValue.Add(rangeCreated.To);
            }
            if (rangeConversionStarted.HasValue())
            {
                whereSQL.Add("DateProcessingStarted between @dateStartFrom and @dateStartTo");
                parameterName.Add("@dateStartFrom");
                parameterName.Add("@dateStartTo");
                parameterValue.Add(rangeConversionStarted.From);
                parameterValue.Add(rangeConversionStarted.To);
            }
            if (rangeConversionFinished.HasValue())
            {
                whereSQL.Add("DateProcessed between @dateConvFrom and @dateConvTo");
                parameterName.Add("@dateConvFrom");
                parameterName.Add("@dateConvTo");
                parameterValue.Add(rangeConversionFinished.From);
                parameterValue.Add(rangeConversionFinished.To);
            }
            if (!string.IsNullOrEmpty(userName))
            {
                // A '*' switches to LIKE and every '*' becomes '%', so "ann*" matches names
                // starting with "ann". Without '*' the match is exact. In the LIKE case, '_' and
                // '%' typed by the caller also act as SQL wildcards.
                if (userName.IndexOf("*") >= 0)
                {
                    whereSQL.Add("UserName like @userName");
                }
                else
                {
                    whereSQL.Add("UserName = @userName");
                }
                parameterName.Add("@userName");
                parameterValue.Add(userName.Replace('*', '%'));
            }
            if (!string.IsNullOrEmpty(label))
            {
                if (label.IndexOf("*") >= 0)
                {
                    whereSQL.Add("JobLabel like @label");
                }
                else
                {
                    whereSQL.Add("JobLabel = @label");
                }
                parameterName.Add("@label");
                parameterValue.Add(label.Replace('*', '%'));
            }
            // Fragments are parenthesised and joined with "and". A status plus a user gives
            // "select * from Jobs where (StatusCode=@statusCode) and (UserName = @userName)".
            string sql = sqlSelect;
            if (whereSQL.Count > 0)
            {
                sql += " where ";
                for (int i = 0; i < whereSQL.Count; i++)
                {
                    sql += "(" + whereSQL[i] + ")";
                    if (i < whereSQL.Count - 1) sql += " and ";
                }
            }

            #region order clouse
            // [{PageCount, Asc}, {JobID, other}] gives " order by PageCount ASC,JobID DESC"; any
            // Type other than Asc sorts descending. With null or empty sortInfo there is no ORDER
            // BY, and the database decides the row order.
            if (sortInfo != null && sortInfo.Length > 0)
            {
                sql += " order by ";
                for (int i = 0; i < sortInfo.Length; i++)
                {
                    sql += SafeSortColumn(sortInfo[i].ColumnName);
                    if (sortInfo[i].Type == SortInfoType.Asc) sql += " ASC";
                    else sql += " DESC";

                    if (i < sortInfo.Length - 1) sql += ",";
                }
            }
            #endregion
            try
            {
                var rowsResult = new List<ServiceJob>();
                using (MyDbConnection conn = WSTApp.DbLog.GetConnection())
                {
                    using (DbCommand cmd = conn.CreateCommand())
                    {
                        cmd.CommandType = CommandType.Text;
                        cmd.CommandText = sql;

                        // Values are bound positionally from the two lists, so a ServiceJobStatus
                        // goes in as int and each DateRange bound as its From then To.
                        for (int i = 0; i < parameterName.Count; i++)
                        {
                            conn.AddParameter(cmd, parameterName[i], parameterValue[i]);
                        }

                        using (DbDataReader dr = cmd.ExecuteReader())
                        {

                            while (dr.Read())
                            {
                                var job = new ServiceJob();

                                job.JobGuid = dr.GetGuid(dr.GetOrdinal("JobGuid"));
                                job.UserName = dr.GetString(dr.GetOrdinal("UserName"));
                                job.JobLabel = dr.GetString(dr.GetOrdinal("JobLabel"));
                                job.ErrorDesc = dr.GetString(dr.GetOrdinal("ErrorDesc"));

                                job.JobID = dr.GetInt32(dr.GetOrdinal("JobID"));
                                job.DateCreated = dr.GetDateTime(dr.GetOrdinal("DateCreated"));
                                job.DateProcessed = dr.GetDateTime(dr.GetOrdinal("DateProcessed"));
                                job.SrcFilePath = dr.GetString(dr.GetOrdinal("SrcFilePath"));
                                job.StatusCode = (ServiceJobStatus)dr.GetInt32(dr.GetOrdinal("StatusCode"));
                                job.OutExtsFromString(dr.GetString(dr.GetOrdinal("OutExts")));
                                job.SettingsName = dr.GetString(dr.GetOrdinal("SettingsName"));
                                job.PageCount = dr.GetInt32(dr.GetOrdinal("PageCount"));
                                job.DateProcessingStarted = dr.GetDateTime(dr.GetOrdinal("DateProcessingStarted"));
                                job.Priority = dr.GetInt32(dr.GetOrdinal("Priority"));

                                rowsResult.Add(job);
                            }
                        }
                    }
                    return rowsResult.ToArray();

                }
            }
            catch
            {
                // This overload has a single catch: any error, including one while reading a row,
                // returns an empty array.
                return new ServiceJob[0];
            }
        }
        /// <summary>
        /// Get ServiceJobs by params.
        /// search for StatusCode equal and userName equal
        /// </summary>
        /// <param name="statusCode">if this -1(ServiceJobStatus.All) StatusCode not used </param>
        /// <param name="userName">if this null userName not used</param>
        /// <returns></returns>
        public static ServiceJob[] GetJobs(ServiceJobStatus statusCode, string userName)
        {
            // Without a user filter the text is just "select * from Jobs where" plus the status
            // test, which is always present.
            string sql = "select * from Jobs where";
            // For All, only raw status 100 is excluded. For any other status its integer value is
            // written into the SQL text; a value of 4 gives " StatusCode=4".
            if (statusCode == ServiceJobStatus.All)
            {
                sql += " StatusCode <> 100"; //hidden jobs ee A1_Worker in this status
            }
            else
            {
                sql += " StatusCode=" + ((int)statusCode).ToString();
            }
            // The user filter is an exact match with no '*' wildcard, unlike the other GetJobs.
            // null or "" skips it.
            if (!string.IsNullOrEmpty(userName))
            {
                sql += " and UserName=@userName";
            }


            try
            {
                var rowsResult = new List<ServiceJob>();
                using (MyDbConnection conn = WSTApp.DbLog.GetConnection())
                {
                    using (DbCommand cmd = conn.CreateCommand())
                    {
                        cmd.CommandType = CommandType.Text;
                        cmd.CommandText = sql;
                        if (!string.IsNullOrEmpty(userName))
                        {
                            conn.AddParameter(cmd, "@userName", userName);
                        }

                        using (DbDataReader dr = cmd.ExecuteReader())
                        {

                            while (dr.Read())
                            {
                                var job = new ServiceJob();

                                job.JobGuid = dr.GetGuid(dr.GetOrdinal("JobGuid"));
                                job.UserName = dr.GetString(dr.GetOrdinal("UserName"));
                                job.JobLabel = dr.GetString(dr.GetOrdinal("JobLabel"));
                                job.ErrorDesc = dr.GetString(dr.GetOrdinal("ErrorDesc"));

                                job.JobID = dr.GetInt32(dr.GetOrdinal("JobID"));
                                job.DateCreated = dr.GetDateTime(dr.GetOrdinal("DateCreated"));
                                job.DateProcessed = dr.GetDateTime(dr.GetOrdinal("DateProcessed"));
                                job.SrcFilePath = dr.GetString(dr.GetOrdinal("SrcFilePath"));
                                job.StatusCode = (ServiceJobStatus)dr.GetInt32(dr.GetOrdinal("StatusCode"));
                                job.OutExtsFromString(dr.GetString(dr.GetOrdinal("OutExts")));
                                job.SettingsName = dr.GetString(dr.GetOrdinal("SettingsName"));
                                job.PageCount = dr.GetInt32(dr.GetOrdinal("PageCount"));
                                job.DateProcessingStarted = dr.GetDateTime(dr.GetOrdinal("DateProcessingStarted"));
                                job.Priority = dr.GetInt32(dr.GetOrdinal("Priority"));

                                rowsResult.Add(job);
                            }
                        }
                    }
                    return rowsResult.ToArray();
                }
            }
            catch
            {
                return new ServiceJob[0];
            }
        }

        /// <summary>
        /// new Guid(jobID) throws for a null or malformed string, and the catch turns that into
        /// null. Callers get null for "not found", "bad id" and "database error" alike.
        /// </summary>
        public static ServiceJob GetJobByGuid(string jobID)
        {
            try
            {
                var sql = "select * from Jobs where JobGuid=@JobID";
                using (var conn = WSTApp.DbLog.GetConnection())
                {
                    try
                    {
                        using (var cmd = conn.CreateCommand())
                        {

                            cmd.CommandType = CommandType.Text;
                            cmd.CommandText = sql;

                            // The string is converted to a Guid before binding, so the column is
                            // compared as a uniqueidentifier rather than as text.
                            conn.AddParameter(cmd, "@JobID", new Guid(jobID));

                            using (DbDataReader dr = cmd.ExecuteReader())
                            {

                                if (dr.Read())
                                {
                                    var job = new ServiceJob();

                                    job.JobGuid = dr.GetGuid(dr.GetOrdinal("JobGuid"));
                                    job.UserName = dr.GetString(dr.GetOrdinal("UserName"));
                                    job.JobLabel = dr.GetString(dr.GetOrdinal("JobLabel"));
                                    job.ErrorDesc = dr.GetString(dr.GetOrdinal("ErrorDesc"));

                                    job.JobID = dr.GetInt32(dr.GetOrdinal("JobID"));
                                    job.DateCreated = dr.GetDateTime(dr.GetOrdinal("DateCreated"));
                                    job.DateProcessed = dr.GetDateTime(dr.GetOrdinal("DateProcessed"));
                                    job.SrcFilePath = dr.GetString(dr.GetOrdinal("SrcFilePath"));
                                    job.StatusCode = (ServiceJobStatus)dr.GetInt32(dr.GetOrdinal("StatusCode"));
                                    job.OutExtsFromString(dr.GetString(dr.GetOrdinal("OutExts")));
                                    job.SettingsName = dr.GetString(dr.GetOrdinal("SettingsName"));
                                    job.PageCount = dr.GetInt32(dr.GetOrdinal("PageCount"));
                                    job.DateProcessingStarted = dr.GetDateTime(dr.GetOrdinal("DateProcessingStarted"));
                                    job.Priority = dr.GetInt32(dr.GetOrdinal("Priority"));

                                    return job;

                                }
                                return null;

                            }
                        }
                    }
                    catch
                    {
                        return null;
                    }
                }
            }
            catch
            {
                return null;
            }
        }


        /// <summary>
        /// Get job by ID
        /// </summary>
        /// <param name="jobID"></param>
        /// <returns></returns>
        public static ServiceJob GetJob(int jobID)
        {
            try
            {
                // Looks up by the numeric JobID that _Register assigned. As with GetJobByGuid,
                // null means no row or any error.
                const string sql = "select * from Jobs where JobID=@JobID";
                using (var conn = WSTApp.DbLog.GetConnection())
                {
                    try
                    {
                        using (var cmd = conn.CreateCommand())
                        {

                            cmd.CommandType = CommandType.Text;
                            cmd.CommandText = sql;

                            conn.AddParameter(cmd, "@JobID", jobID);

                            using (DbDataReader dr = cmd.ExecuteReader())
                            {

                                if (dr.Read())
                                {
                                    var job = new ServiceJob();

                                    job.JobGuid = dr.GetGuid(dr.GetOrdinal("JobGuid"));
                                    job.JobLabel = dr.GetString(dr.GetOrdinal("JobLabel"));
                                    job.UserName = dr.GetString(dr.GetOrdinal("UserName"));
                                    job.ErrorDesc = dr.GetString(dr.GetOrdinal("ErrorDesc"));

                                    job.JobID = dr.GetInt32(dr.GetOrdinal("JobID"));
                                    job.DateCreated = dr.GetDateTime(dr.GetOrdinal("DateCreated"));
                                    job.DateProcessed = dr.GetDateTime(dr.GetOrdinal("DateProcessed"));
                                    job.SrcFilePath = dr.GetString(dr.GetOrdinal("SrcFilePath"));
                                    job.StatusCode = (ServiceJobStatus)dr.GetInt32(dr.GetOrdinal("StatusCode"));
                                    job.OutExtsFromString(dr.GetString(dr.GetOrdinal("OutExts")));
                                    job.SettingsName = dr.GetString(dr.GetOrdinal("SettingsName"));
                                    job.PageCount = dr.GetInt32(dr.GetOrdinal("PageCount"));
                                    job.DateProcessingStarted = dr.GetDateTime(dr.GetOrdinal("DateProcessingStarted"));
                                    job.Priority = dr.GetInt32(dr.GetOrdinal("Priority"));

                                    return job;
                                }
                                return null;

                            }
                        }
                    }
                    catch
                    {
                        return null;
                    }
                }
            }
            catch
            {
                return null;
            }
        }




		/// <summary>
        /// Check or not presence of jobs to process
        /// </summary>
        /// <returns></returns>
        public static bool HasJobsToProcess()
        {
            // Only the count of rows with status Uploaded is read, not the rows themselves. Any
            // error returns false, the same as an empty queue.
            try
            {
                //Return false if WCF host not running.
                if (!Core.WCFHost.IsWCFRunning) return false;

                string sql = String.Format("select count(*) from Jobs where StatusCode=@StatusCode");
                using (MyDbConnection conn = WSTApp.DbLog.GetConnection())
                {
                    try
                    {
                        using (DbCommand cmd = conn.CreateCommand())
                        {
                            cmd.CommandType = CommandType.Text;
                            cmd.CommandText = sql;
                            conn.AddParameter(cmd, "@StatusCode", (int)ServiceJobStatus.Uploaded);

                            object res = cmd.ExecuteScalar();
                            // COUNT always returns a number, and the null/DBNull test also covers
                            // a provider returning nothing. The result is true for one or more
                            // waiting jobs.
                            return (res != null && res != DBNull.Value && Convert.ToInt32(res) > 0);
                        }
                    }
                    catch
                    {
                        return false;
                    }
                }
            }
            catch
            {
                return false;
            }

        }




        /// <summary>
        /// Gets next job which must bu processed.
        /// Selects TOP(1) rows where TopN equal to 1
        /// </summary>
        /// <returns></returns>
        public static ServiceJob GetNextJob()
        {
            // Delegates to GetNextJobs with 1. An empty result, including one caused by an error,
            // becomes null.
            var jobs = GetNextJobs(1);
            return jobs.Length > 0 ? jobs[0] : null;
        }


        /// <summary>
        /// Gets next job which must bu processed
        /// used to get top N jobs
        /// </summary>
        /// <returns></returns>
        public static ServiceJob[] GetNextJobs(int topN)
        {
            // The list lives outside the try blocks, so each catch returns the jobs read before
            // the error.
            var rez = new List<ServiceJob>();
            try
            {

                // topN of 0 or less becomes 1, so GetNextJobs(0) runs "select top(1)...". Jobs
                // come highest Priority first, then lowest JobID. Reading them does not claim
                // them; they stay Uploaded until ProcessJob writes Processing.
                string sql = String.Format("select top({0})* from Jobs where StatusCode=@StatusCode order by Priority desc, JobID asc", (topN <= 0) ? 1 : topN);
                using (MyDbConnection conn = WSTApp.DbLog.GetConnection())
                {
                    try
                    {
                        using (DbCommand cmd = conn.CreateCommand())
                        {
                            cmd.CommandType = CommandType.Text;
                            cmd.CommandText = sql;

                            conn.AddParameter(cmd, "@StatusCode", (int)ServiceJobStatus.Uploaded);

                            using (DbDataReader dr = cmd.ExecuteReader())
                            {
                                while (dr.Read())
                                {
                                    var job = new ServiceJob();
                                    job.JobGuid = dr.GetGuid(dr.GetOrdinal("JobGuid"));
                                    job.JobLabel = dr.GetString(dr.GetOrdinal("JobLabel"));
                                    job.UserName = dr.GetString(dr.GetOrdinal("UserName"));
                                    job.ErrorDesc = dr.GetString(dr.GetOrdinal("ErrorDesc"));

                                    job.JobID = dr.GetInt32(dr.GetOrdinal("JobID"));
                                    job.DateCreated = dr.GetDateTime(dr.GetOrdinal("DateCreated"));
                                    job.DateProcessed = dr.GetDateTime(dr.GetOrdinal("DateProcessed"));
                                    job.SrcFilePath = dr.GetString(dr.GetOrdinal("SrcFilePath"));
                                    job.StatusCode = (ServiceJobStatus)dr.GetInt32(dr.GetOrdinal("StatusCode"));
                                    job.OutExtsFromString(dr.GetString(dr.GetOrdinal("OutExts")));
                                    job.SettingsName = dr.GetString(dr.GetOrdinal("SettingsName"));
                                    job.PageCount = dr.GetInt32(dr.GetOrdinal("PageCount"));
                                    job.DateProcessingStarted = dr.GetDateTime(dr.GetOrdinal("DateProcessingStarted"));
                                    job.Priority = dr.GetInt32(dr.GetOrdinal("Priority"));

                                    rez.Add(job);
                                }

                            }
                        }
                    }
                    catch
                    {
                        return rez.ToArray();
                    }
                }
            }
            catch
            {
                return rez.ToArray();
            }
            return rez.ToArray();
        }

        /// <summary>
        /// Update DB record
        /// </summary>
        /// <param name="job"></param>
        /// <returns></returns>
        private static bool _Update(ServiceJob job)
        {
            #region _
            try
            {
                // Writes every listed column for the row with this JobID. JobGuid and UserName are
                // not in the SET list, so they never change after _Register.
                const string sql = "update Jobs set DateCreated=@dateCreated,DateProcessed=@DateProcessed,SrcFilePath=@SrcFilePath,"
                        + "StatusCode=@StatusCode,OutExts=@OutExts,SettingsName=@settingsName,DateProcessingStarted=@dateProcessingStarted,"
                        + "PageCount=@pageCount,ErrorDesc=@errorDesc,JobLabel=@label,Priority=@priority where JobID=@JobID";
                using (MyDbConnection conn = WSTApp.DbLog.GetConnection())
                {
                    // The single statement runs in a transaction that is committed only after
                    // ExecuteNonQuery returns. The affected-row count is not checked, so an
                    // unknown JobID still returns true.
                    using (DbTransaction tran = conn.BeginTransaction())
                    {
                        try
                        {
                            using (DbCommand cmd = conn.CreateCommand())
                            {
                                cmd.CommandType = CommandType.Text;
                                cmd.CommandText = sql;
                                cmd.Transaction = tran;
                                // Labels longer than 256 characters are cut to their first 256,
                                // and the shortened value is also written back to the job object.
                                string jjobLabel = job.JobLabel;
                                if (jjobLabel.Length > 256)
                                {
                                    jjobLabel = jjobLabel.Substring(0, 256);
                                    job.JobLabel = jjobLabel;
                                }
                                conn.AddParameter(cmd, "@DateCreated", job.DateCreated);
                                conn.AddParameter(cmd, "@DateProcessed", job.DateProcessed);
                                conn.AddParameter(cmd, "@SrcFilePath", job.SrcFilePath);
                                conn.AddParameter(cmd, "@StatusCode", (int)job.StatusCode);
                                conn.AddParameter(cmd, "@OutExts", job.OutExtsToString());
                                conn.AddParameter(cmd, "@settingsName", job.SettingsName);
                                conn.AddParameter(cmd, "@dateProcessingStarted", job.DateProcessingStarted);
                                conn.AddParameter(cmd, "@pageCount", job.PageCount);
                                conn.AddParameter(cmd, "@errorDesc", job.ErrorDesc);
                                conn.AddParameter(cmd, "@label", job.JobLabel);
                                conn.AddParameter(cmd, "@priority", job.Priority);
                                conn.AddParameter(cmd, "@JobID", job.JobID);

                                cmd.ExecuteNonQuery();

                                tran.Commit();
                            }
                            return true;

                        }
                        catch (Exception)
                        {
                            // If Rollback itself throws, the outer catch still returns false.
                            tran.Rollback();
                            return false;

                        }
                    }

                }
            }
            catch
            {
                return false;
            }
            #endregion
        }

        /// <summary>
        /// Delete DB record
        /// </summary>
        /// <param name="job"></param>
        /// <returns></returns>
        private static bool _Delete(ServiceJob job)
        {
            // No transaction is used. The row count is not checked, so a JobID with no row still
            // returns true; false means an exception was thrown.
            try
            {
                const string sql = "delete from Jobs where JobID=@JobID";
                using (MyDbConnection conn = WSTApp.DbLog.GetConnection())
                {
                    try
                    {
                        using (DbCommand cmd = conn.CreateCommand())
                        {
                            cmd.CommandType = CommandType.Text;
                            cmd.CommandText = sql;

                            conn.AddParameter(cmd, "@JobID", job.JobID);

                            cmd.ExecuteNonQuery();
                            return true;

                        }
                    }
                    catch
                    {
                        return false;

                    }
                }
            }
            catch
            {
                return false;
            }
        }

        /// <summary>
        /// New record in DB
        /// </summary>
        /// <param name="job"></param>
        /// <returns></returns>
        private static bool _Register(ServiceJob job)
        {
            #region _
            try
            {
                // JobID is not in the column list; the database assigns it, and it is read back
                // after the insert.
                const string sql = "insert into Jobs(JobGuid,DateCreated,DateProcessed,SrcFilePath,"
                    + "StatusCode,OutExts,SettingsName,DateProcessingStarted,PageCount,ErrorDesc,JobLabel,UserName,Priority)"
                    + "values(@jobGuid,@DateCreated,@DateProcessed,@SrcFilePath,@StatusCode,@OutExts,"
                    + "@settingsName,@dateProcessingStarted,@pageCount,@errorDesc,@label,@userName,@priority)";
                using (MyDbConnection conn = WSTApp.DbLog.GetConnection())
                {
                    using (DbTransaction tran = conn.BeginTransaction())
                    {
                        try
                        {
                            using (DbCommand cmd = conn.CreateCommand())
                            {

                                cmd.CommandType = CommandType.Text;
                                cmd.CommandText = sql;
                                cmd.Transaction = tran;
                                // Same 256-character cut as _Update. Here the label is always
                                // assigned back to the job, shortened or not.
                                string jobLabel = job.JobLabel;
                                if (jobLabel.Length > 256)
                                {
                                    jobLabel = jobLabel.Substring(0, 256);
                                }
                                job.JobLabel = jobLabel;

                                conn.AddParameter(cmd, "@jobGuid", job.JobGuid);
                                conn.AddParameter(cmd, "@DateCreated", job.DateCreated);
                                conn.AddParameter(cmd, "@DateProcessed", job.DateProcessed);
                                conn.AddParameter(cmd, "@SrcFilePath", job.SrcFilePath);
                                conn.AddParameter(cmd, "@StatusCode", (int)job.StatusCode);
                                conn.AddParameter(cmd, "@OutExts", job.OutExtsToString());
                                conn.AddParameter(cmd, "@settingsName", job.SettingsName);
                                conn.AddParameter(cmd, "@dateProcessingStarted", job.DateProcessingStarted);
                                conn.AddParameter(cmd, "@pageCount", job.PageCount);
                                conn.AddParameter(cmd, "@errorDesc", job.ErrorDesc);
                                conn.AddParameter(cmd, "@label", jobLabel);
                                conn.AddParameter(cmd, "@userName", job.UserName);
                                conn.AddParameter(cmd, "@priority", job.Priority);

                                cmd.ExecuteNonQuery();

                                // The same command, connection and transaction are reused to read
                                // @@identity, SQL Server's last identity value on this connection,
                                // so this read has to happen before Commit.
                                cmd.Parameters.Clear();
                                cmd.CommandText = "select @@identity as LastKey";


                                // JobID is set on the object before Commit. If Commit then throws,
                                // the rollback returns false but the object keeps the read-back
                                // JobID.
                                job.JobID = Convert.ToInt32(cmd.ExecuteScalar());

                                tran.Commit();
                            }
                            return true;
                        }
                        catch (Exception)
                        {
                            tran.Rollback();
                            return false;
                        }
                    }
                }
            }
            catch
            {
                return false;
            }
            #endregion
        }

        /// <summary>
        /// Fast version of Setstatus+Update
        /// Call Update member
        /// </summary>
        /// <param name="status"></param>
        /// <param name="errorDesc"></param>
        public void SetStatus(ServiceJobStatus status, string errorDesc)
        {
            // Both values are changed in memory first, then Update writes the full row. The bool
            // from Update is ignored, so in-memory state can differ from the row after a failed
            // write.
            StatusCode = status;
            ErrorDesc = errorDesc;
            Update();
        }

        /// <summary>
        /// Sets processed date and status
        /// Call Update member
        /// </summary>
        /// <param name="errorDesc"></param>
        public void MarkAsProcessed(string errorDesc)
        {
            // The timestamp is set before SetStatus so that its single Update stores DateProcessed
            // and Processed together.
            DateProcessed = DateTime.Now;
            SetStatus(ServiceJobStatus.Processed, errorDesc);
        }

        /// <summary>
        /// Delete all files including output files from folder
        /// Called only in Delete member
        /// </summary>
        private void DeleteFiles()
        {
            // Recursive delete of the whole job folder, which takes the input, side files and out
            // folder with it.
            string jobf = GetJobFolder(false);
            if (!String.IsNullOrEmpty(jobf))
            {
                FileName.SafeDeleteFolder(jobf, true);
            }
        }
        /// <summary>
        /// Member. Call static motod _Register
        /// </summary>
        /// <returns></returns>
        public bool Register()
        {
            // The stored UserName comes from the current WCF user when there is one. Otherwise the
            // existing value, "" by default, is inserted.
            var wu = WCFUser.GetCurrentUser();
            if (wu != null)
                UserName = wu.UserName;
            return _Register(this);
        }

        /// <summary>
        /// Member. Call static motod _Update
        /// </summary>
        /// <returns></returns>
        public bool Update()
        {
            // Rewrites every updatable column from the current properties, so unrelated in-memory
            // changes are saved too.
            return _Update(this);
        }

        /// <summary>
        /// Member. Call static motod _Delete
        /// </summary>
        /// <returns></returns>
        public bool Delete()
        {
            // Files go first, then the row. If _Delete fails, the files are already gone while the
            // row remains.
            DeleteFiles();
            return _Delete(this);
        }

        /// <summary>
        /// Cancels the job if it has not started processing
        /// </summary>
        /// <returns></returns>
        public bool CancelJob()
        {
            // Relies on the enum's numeric order: any status not above Uploaded, Created included,
            // is cancelled and written. Later statuses are left unchanged and false is returned.
            if (this.StatusCode <= ServiceJobStatus.Uploaded)
            {
                SetStatus(ServiceJobStatus.Cancelled, "");
                return true;
            }
            return false;

        }
        #endregion	//ServiceJob Methods

        #region ProcessFile

        /// <summary>
        /// Member for temporary info logging
        /// </summary>
        private static DateTime lastProcesing = DateTime.MinValue;
        /// <summary>
        /// Member for temporary info logging
        /// </summary>
        private static bool info = false;

        /// <summary>
        /// Static worker used by ProcessJob. It returns true on success; on failure it returns
        /// false with the exception text in errors. ppx is accepted, and jobGuid appears only in
        /// the log entry.
        /// </summary>
        internal static bool ProcessFile(string src, string dst
            , EngineSettings prof, ProfileParams ppx, Guid jobGuid, out string errors
            )
        {
            try
            {
                #region
                errors = "";

                // Sets both cultures of the calling thread from the profile's Locale, falling back
                // to "en-US" when prof is null. The change is not undone after the call.
                EnglishCulture(prof != null ? prof.Locale : "en-US");

                #region info
                // lastProcesing starts at DateTime.MinValue, so the first call always refreshes
                // info, and after that at most once every 24 hours. Between refreshes every job
                // reuses the stored flag.
                var span = DateTime.Now - lastProcesing;
                if (span.TotalHours > 24)
                {
                    lastProcesing = DateTime.Now;

                    m1.M1 m = new M1(App.AppID, 0, 4);
                    info = ((int)m.V()) >= 2;//shows advanced info

                }
                #endregion //info

                // info is passed to Unlock before signing. Sign is given src and dst, and
                // ProcessJob treats dst as the produced output.
                PDFSign.PDFSign.Unlock(info);
                prof.PDFSign.Sign(src, dst, "", null);

                return true;
                #endregion
            }
            catch (Exception ex)
            {
                // Every failure is logged with both paths and the job Guid, copied into errors for
                // the caller's Error status, and also written to the event log.
                Log.Error(new LE { Ex = ex, Format = "Failed to process file: {0} to {1}. JobID: {2}", Params = new object[] { src, dst, jobGuid } });
                errors = ex.GetExceptionMessage();
                EventLog.WriteError(errors);
                return false;
            }
        }


        /// <summary>
        /// Applies the named culture to CurrentUICulture and CurrentCulture. A null or unknown name
        /// throws, and "en-US" is applied instead; if that also fails, the thread's cultures stay
        /// as they were.
        /// </summary>
        static void EnglishCulture(string culture)
        {
            try
            {
                System.Threading.Thread thread = System.Threading.Thread.CurrentThread;

                CultureInfo culture2 = Thread.CurrentThread.CurrentUICulture = new CultureInfo(culture);
                thread.CurrentCulture = culture2;
            }
            catch
            {
                try
                {
                    System.Threading.Thread thread = System.Threading.Thread.CurrentThread;
                    CultureInfo culture2 = Thread.CurrentThread.CurrentUICulture = new CultureInfo("en-US");
                    thread.CurrentCulture = culture2;
                }
                catch
                {
                }
            }
        }

        #endregion	//ProcessFile

        #region ConvertJob

        /// <summary>
        /// Current inprocess Jobs dictionary (key - JobID)
        /// </summary>
        internal static CurrentJobsDict InprocessJobs
        {
            get
            {
                return _currentJobs;
            }
        }
        /// <summary>
        /// Shared by all instances. ProcessJob adds the job under its JobID on entry and removes it
        /// in a finally block, so it holds only jobs currently inside ProcessJob.
        /// </summary>
        private static CurrentJobsDict _currentJobs = new CurrentJobsDict();


        internal static void WebCallback(string jobID, string status, string theUrl)
        {
            try
            {
                string WebCallbackUrl = App.Settings.WebCallbackUrl;
                string WebCallbackUser = App.Settings.WebCallbackUser;
                string WebCallbackPass = App.Settings.WebCallbackPass;

                // A URL given by the job overrides the configured one and clears the credentials,
                // so per-job callbacks are sent without authentication.
                if (!string.IsNullOrEmpty(theUrl))
                {
                    WebCallbackUrl = theUrl;
                    WebCallbackUser = WebCallbackPass = "";
                }
                // With neither a job URL nor a configured one, no request is made.
                if (string.IsNullOrEmpty(WebCallbackUrl)) return;
                StringBuilder sb = new StringBuilder();
                sb.AppendLine("{");

                // The body is built by plain string concatenation with no escaping, for example
                // {"guid": "<job guid>", "status": "PROCESSED"} spread over four lines.
                sb.AppendLine("\"guid\": \"" + jobID + "\",");
                sb.AppendLine("\"status\": \"" + status + "\"");

                sb.AppendLine("}");
                string data = sb.ToString();
                byte[] bytes = Encoding.UTF8.GetBytes(data);
                // ContentLength is the UTF-8 byte count, not the character count, so it matches
                // exactly what is written to the stream.
                int contentLength = bytes.Length;

                HttpWebRequest webReq = WebRequest.Create(WebCallbackUrl) as HttpWebRequest;
                if (!string.IsNullOrEmpty(WebCallbackUser))
                {
                    webReq.Credentials = new NetworkCredential(WebCallbackUser, WebCallbackPass);
                }
                webReq.Method = "POST";

                webReq.ContentType = "application/json";
                webReq.ContentLength = contentLength;
                webReq.KeepAlive = true;

                using (Stream requestStream = webReq.GetRequestStream())
                {
                    requestStream.Write(bytes, 0, contentLength);
                }
                // Get Response as we would to the usual HttpWebRequest      
                System.Threading.Thread.Sleep(1000);
                using (var resp = webReq.GetResponse())
                {
                    using (var respStream = resp.GetResponseStream())
                    {
                        using (var respReader = new StreamReader(respStream))
                        {

                            // The response text is only echoed to the console. An error status
                            // code makes GetResponse throw, and that, like any other failure, is
                            // only logged.
                            string sResp = respReader.ReadToEnd();
                            Console.Write(sResp);

                        }
                    }
                }

            }
            catch (Exception ex)
            {
                Log.Error(new LE { Ex = ex, Format = "Error inside callback function" });
            }
        }



        /// <summary>
        /// Convert Job
        /// </summary>
        public void ProcessJob()
        {
            const String formatSetStat = "Settings status. JobID: {0}";
            const String formatProcessing = "Job status is: Processing. JobID: {0}";
            const String formatSrcFile = "Source file. JobID: {0}";
            const String formatDstFile = "Dest file: {0}. JobID: {1}";
            const String formatProfile = "Profile: {0}. JobID: {1}";
            const String formatDefProfile = "Default profile: {0}. JobID: {1}";
            const String formatBeforeConv = "Before ProcessFile {0}, {1}, {2}. JobID: {3}";
            const String formatAfterConvSucc = "After ProcessFile (success), warnings: {0}. JobID: {1}";
            const String formatAfterConvFail = "After ProcessFile (fail), errors: {0}. JobID: {1}";
            const String formatProcess = "Begin ConvertJob: JobID: {0}";

            const String formatPI = "ProfileParams: {0}. JobID: {1}";
            const String formatPP = "Failed to load profile params: {0}. JobID: {1}";
            const String formatPE = "ProcessJob failed. JobID: {0}";

            // The constants above are log formats only. The log lines name the job by JobGuid,
            // while the in-process dictionary and the folders use JobID.
            Log.Information(formatProcess, JobGuid);
            try
            {
                try
                {
                    // The job is registered before the inner try, whose finally removes it. If Add
                    // itself throws, the outer catch marks the job Error.
                    _currentJobs.Add(this.JobID, this);
                    try
                    {

                        #region job processing
                        // The start time is set before SetStatus so the same row write stores it
                        // together with Processing.
                        DateProcessingStarted = DateTime.Now;


                        Log.Information(formatSetStat, JobGuid);
                        SetStatus(ServiceJobStatus.Processing, "");
                        Log.Information(formatProcessing, JobGuid);


                        string src = SrcFilePath;
                        Log.Information(new LE { FilePath = src, Format = formatSrcFile, Params = new object[] { JobGuid } });


                        // The output name is fixed as out.pdf in the out folder. It is the same
                        // name DownloadFile looks for under the label "pdf" and that index 0
                        // reaches once OutExts is ["pdf"].
                        string dst = Path.Combine(GetJobFolderOut(), "out.pdf");
                        Log.Information(formatDstFile, dst, JobGuid);



                        Log.Information(formatProfile, SettingsName, JobGuid);
                        // An unknown SettingsName falls back to the default profile, which may
                        // itself be null. The null checks in the log lines allow for that.
                        var profile = EngineSettings.GetProfile(SettingsName);
                        if (profile == null)
                        {

                            Log.Information("Profile not found. Getting default profile. JobID: {0}", JobGuid);

                            profile = EngineSettings.GetDefaultProfile();

                            Log.Information(formatDefProfile, profile != null ? profile.SettingsName : "", JobGuid);
                        }

                        try
                        {
                            // A .pssx file written by UploadFile replaces the profile chosen
                            // above, but only if it loads. Any exception here is ignored and the
                            // earlier profile is kept.
                            string prof2 = Path.ChangeExtension(SrcFilePath, "pssx");
                            if (FileName.SafeFileExists(prof2))
                            {
                                EngineSettings pdfsettings = new EngineSettings();
                                if (pdfsettings.LoadFromXmlFile(prof2))
                                {
                                    profile = pdfsettings;
                                }
                            }
                            else
                            {
                                // This message is logged whenever no .pssx file exists, including
                                // jobs that never asked for one.
                                Log.Information("A profile selected, but cannot be read: {0}", prof2);
                            }
                        }
                        catch
                        {

                        }
                        string outExt = "pdf";
                        ProfileParams ppx = null;

                        // A .pp file that is missing or fails ReadFromXml leaves ppx null, and the
                        // job goes on without it.
                        var ppFile = Path.ChangeExtension(SrcFilePath, "pp");
                        if (FileName.SafeFileExists(ppFile))
                        {
                            Log.Information(formatPI, ppFile, JobGuid);
                            ppx = new ProfileParams();
                            if (!ppx.ReadFromXml(ppFile))
                            {
                                Log.Information(formatPP, ppFile, JobGuid);
                                ppx = null;
                            }
                        }

                        Log.Information(formatBeforeConv, src, dst, profile != null ? profile.SettingsName : "", JobGuid);

                        string errors = "";
                        if (ProcessFile(src, dst, profile, ppx, JobGuid, out errors))
                        {
                            Log.Information(formatAfterConvSucc, errors, JobGuid);

                            // On success OutExts is reset, and AddResult with null data records
                            // "pdf" without writing a file, because out.pdf already exists. That
                            // is one row write; MarkAsProcessed then makes a second one with
                            // Processed and DateProcessed.
                            OutExts.Clear();
                            AddResult(null, outExt, "");
                            MarkAsProcessed("");
                            //callback
                            try
                            {
                                Log.Information(new LE { Format = "Before callback" });
                                string theUrl = "";
                                // The URL comes from the .pp parameters first, then from the
                                // profile. An empty result makes WebCallback use the configured
                                // App.Settings URL.
                                if (ppx != null && !string.IsNullOrEmpty(ppx.WebCallback))
                                {
                                    Log.Information(new LE { Format = "url from ppx" });

                                    theUrl = ppx.WebCallback;
                                }
                                else if (profile != null)
                                {
                                    if (!string.IsNullOrEmpty(profile.WebCallback))
                                    {
                                        Log.Information(new LE { Format = "Url from profile" });

                                        theUrl = profile.WebCallback;
                                    }
                                }
                                Log.Information(new LE { Format = "Url:" + theUrl });

                                // The status is sent as the upper-cased enum name, for example
                                // "PROCESSED". A callback failure is only logged and does not
                                // change the job's status.
                                WebCallback(this.JobGuid.ToString(), this.StatusCode.ToString().ToUpper(), theUrl);
                            }
                            catch (Exception ex)
                            {
                                Log.Error(new LE { Ex = ex, Format = "Callback error" });
                            }
                        }
                        else
                        {
                            Log.Information(formatAfterConvFail, errors, JobGuid);

                            // On failure no output is recorded, DateProcessed is stamped, and the
                            // Error row carries ProcessFile's message. The callback URL follows
                            // the same order as on success.
                            OutExts.Clear();
                            DateProcessed = DateTime.Now;
                            SetStatus(ServiceJobStatus.Error, errors);
                            try
                            {
                                string theUrll = "";
                                if (ppx != null && !string.IsNullOrEmpty(ppx.WebCallback)) theUrll = ppx.WebCallback;
                                else if (profile != null)
                                {
                                    if (!string.IsNullOrEmpty(profile.WebCallback)) theUrll = profile.WebCallback;
                                }

                                WebCallback(this.JobGuid.ToString(), this.StatusCode.ToString().ToUpper(), theUrll);
                            }
                            catch
                            {
                            }
                        }
                        #endregion //job processing
                    }
                    finally
                    {
                        //exit
                        _currentJobs.Remove(this.JobID);
                    }
                }
                catch (Exception ex)
                {
                    // This branch covers exceptions outside ProcessFile, such as a failing row
                    // write or dictionary Add. The status text here is not upper-cased, and only
                    // the configured URL is used.
                    String s = ("Unknown error." + ex.Message);
                    SetStatus(ServiceJobStatus.Error, s);
                    Log.Error(new LE { Ex = ex, Format = formatPE, Params = new object[] { JobGuid } });
                    try
                    {
                        WebCallback(this.JobGuid.ToString(), this.StatusCode.ToString(), "");
                    }
                    catch
                    {
                    }
                }
            }
            finally
            {
                // Logged on every path, after the dictionary entry has been removed.
                Log.Information("End ProcessJob: JobID: {0}.", JobGuid);
            }

        }
        #endregion	//ConvertJob


        /// <summary>
        /// Get number of Pages for input filename.
        /// </summary>
        /// <param name="filePath"></param>
        /// <returns></returns>
        private static int GetPageCount(string filePath)
        {
            // Opens the file with iTextSharp's PdfReader and disposes it after reading the page
            // count. A file that is not a PDF throws to the caller, which UploadFile turns into an
            // Error status.
            using (iTextSharp.text.pdf.PdfReader reader = new iTextSharp.text.pdf.PdfReader(filePath))
                return reader.NumberOfPages;
        }

        public static int GetNrOfPagesInQueue()
        {

            try
            {

                // Sums pages over raw statuses 2 and 3 (2 inclusive, 4 excluded). SUM over no rows
                // gives NULL, which becomes 0. -1 is kept for errors, so callers can tell a
                // failure from an empty queue.
                const string sql = "select sum(PageCount) from Jobs where StatusCode < 4 and StatusCode >= 2";
                using (MyDbConnection conn = WSTApp.DbLog.GetConnection())
                {
                    using (DbCommand cmd = conn.CreateCommand())
                    {
                        cmd.CommandText = sql;

                        object res = cmd.ExecuteScalar();
                        return (res != null && res != DBNull.Value) ? Convert.ToInt32(res) : 0;
                    }
                }
            }
            catch
            {
                return -1;
            }
        }
        public static int GetNrOfDocumentsInQueue()
        {
            try
            {
                // Same status range as GetNrOfPagesInQueue, but counts rows. It returns 0 for none
                // and -1 on any error.
                const string sql = "select count(*) from Jobs where StatusCode < 4 and StatusCode >= 2";
                using (MyDbConnection conn = WSTApp.DbLog.GetConnection())
                {
                    using (DbCommand cmd = conn.CreateCommand())
                    {

                        cmd.CommandText = sql;

                        object res = cmd.ExecuteScalar();
                        return (res != null && res != DBNull.Value) ? Convert.ToInt32(res) : 0;
                    }
                }
            }
            catch
            {
                return -1;
            }
        }

        public static int GetAvgSecPerPage()
        {
            try
            {
                // Per job, whole seconds are divided by PageCount using integer division, then
                // averaged over raw statuses 4 and 5. A job of 125 seconds and 4 pages counts as
                // 31, and the average of these int values is itself truncated.
                const string sql = @"select avg(datediff(ss, DateProcessingStarted, DateProcessed) / PageCount)
                                from jobs
                                where StatusCode in (4,5) and PageCount > 0";


                using (MyDbConnection conn = WSTApp.DbLog.GetConnection())
                {
                    using (DbCommand cmd = conn.CreateCommand())
                    {

                        cmd.CommandText = sql;

                        object res = cmd.ExecuteScalar();
                        // With no qualifying jobs AVG returns NULL, which becomes 0. Any error
                        // returns -1, as in the other queue statistics.
                        return (res != null && res != DBNull.Value) ? Convert.ToInt32(res) : 0;
                    }
                }
            }
            catch
            {
                return -1;
            }
        }
    }
}
