/*
 * Exposes a document-processing job service over WCF: callers log on with Windows credentials to
 * get a token, upload files that become registered jobs, poll status and page counts, download
 * result files by index or label, and manage profiles and the job queue. The service attribute
 * makes one instance serve all concurrent calls, so instance fields are shared between requests.
 * Upload methods share one path: resolve the input extension, build a ServiceJob, Register it,
 * then UploadFile. The Ex4 and Ex7 variants also run ProcessJob inside the request. Static methods
 * in the service-flow region drive background work: ProcessNextJob starts a worker thread per job
 * under a semaphore, ProcessJobThreadProc runs the job and releases the slot, and ProcessTimeout
 * aborts tracked workers that run too long.
 */
using ICSharpCode.SharpZipLib.Zip;
using System;
using System.Collections;
using System.Collections.Generic;
using System.IdentityModel.Selectors;
using System.IO;
using System.Linq;
using System.Security.Cryptography;
using System.ServiceModel;
using System.ServiceModel.Channels;
using System.Threading;

namespace WebService.Core
{
    [ServiceBehavior(InstanceContextMode = InstanceContextMode.Single, ConcurrencyMode = ConcurrencyMode.Multiple)]
    public partial class WSTService : IWSTService
    {
        /// <summary>
        /// Cached value for GetServerHash, where 0 means not yet set. It is an instance field on
        /// the single shared instance, so every request sees the same value.
        /// </summary>
        private int _hash = 0;
        /// <summary>
        /// Argument bundle handed to ProcessJobThreadProc: the job to run, and the semaphore whose
        /// slot ProcessNextJob took for it, which the worker releases when done.
        /// </summary>
        class PTD
        {
            public Semaphore Semaphore { get; set; }
            public ServiceJob Job { get; set; }
        }
        /// <summary>
        /// Tracks worker threads started by ProcessNextJob so that ProcessTimeout can abort those
        /// running past the limit. The list and the limit are static and shared by all callers.
        /// </summary>
        class RunningThreads
        {
            public static List<RunningThreads> runningThreads = new List<RunningThreads>();
            /// <summary>
            /// Timeout in minutes used by the sweep; 0.02 minutes is 1.2 seconds.
            /// ProcessTimeout(int) overwrites it with a whole number of minutes before each sweep.
            /// </summary>
            public static double timeoutMinutes = 0.02;
            public Thread thread = null;
            public ServiceJob job = null;
            public DateTime dateStart = DateTime.Now;
            /// <summary>
            /// Number of abort attempts made on this thread. Once it passes 200 the entry is
            /// dropped, even if the thread is still alive.
            /// </summary>
            public int counter = 0;

            public static void AddThread(Thread th, ServiceJob j)
            {
                // The start time is taken here, just after th.Start in ProcessNextJob, so the
                // timeout counts from registration.
                runningThreads.Add(new RunningThreads() { job = j, thread = th, dateStart = DateTime.Now });
            }

            public static void ProcessTimeout()
            {
                // Walks backwards so that RemoveAt does not shift entries that have yet to be
                // visited.
                for (int i = runningThreads.Count - 1; i >= 0; i--)
                {
                    try
                    {
                        var rt = runningThreads[i];
                        // An entry leaves the list when its thread has ended or after 201 abort
                        // attempts. The counter reaches 201 on the 201st overdue sweep, and the
                        // next sweep removes the entry.
                        if (rt.counter > 200) runningThreads.RemoveAt(i);
                        else if (!rt.thread.IsAlive) runningThreads.RemoveAt(i);
                        else
                        {
                            // Age is measured from dateStart. For example, a thread started 90
                            // seconds ago gives 1.5, which exceeds a 1-minute timeout.
                            double mins = (DateTime.Now - rt.dateStart).TotalMinutes;

                            if (mins > timeoutMinutes)
                            {
                                rt.counter++;
                                try
                                {
                                    // Abort raises ThreadAbortException inside the worker, where
                                    // ProcessJobThreadProc catches it. The abort is retried on
                                    // each later sweep while the thread stays alive. Failures are
                                    // swallowed so that one entry cannot stop the sweep.
                                    rt.thread.Abort();
                                }
                                catch { }
                            }
                        }
                    }
                    catch { }
                }
            }
        }


        /// <summary>
        /// Checks the credentials against the local machine (domain ".") through
        /// LogonClass.LogonUser, and a nonzero return counts as success. The handle is closed at
        /// once because only the success of the logon is used.
        /// </summary>
        private bool NTLogon(string userName, string password)
        {
            IntPtr handle = IntPtr.Zero;
            if (LogonClass.LogonUser(userName, ".", password, 3, 0, out handle) != 0)
            {
                LogonClass.CloseHandle(handle);
                return true;
            }
            return false;
        }

        /// <summary>
        /// Builds the reversed string one character at a time, so "abc" gives "cba".
        /// </summary>
        private string Reverse(string s)
        {
            string result = "";

            for (int i = s.Length - 1; i >= 0; i--)
            {
                result += s[i];
            }

            return result;
        }

        /// <summary>
        /// Makes the token from the user name alone: pad on the right with '0' to 32 characters,
        /// reverse, take the ASCII bytes, then Base64-encode. For "bob" that is 29 zeros followed
        /// by "bob": 32 bytes, giving a 44-character string. The same name always yields the same
        /// token. Names longer than 32 characters are neither padded nor cut, and non-ASCII
        /// characters become '?'.
        /// </summary>
        private string Encode(string userName)
        {
            string s = Reverse(userName.PadRight(32, '0'));
            byte[] data = System.Text.Encoding.ASCII.GetBytes(s);
            return Convert.ToBase64String(data);

        }

        /// <summary>
        /// Returns an empty string when the Windows logon fails. Otherwise it records the token
        /// with WSTApp as a connected user and returns it.
        /// </summary>
        public string Auth(string userName, string password)
        {
            if (!NTLogon(userName, password)) return "";
            string token = Encode(userName);
            WSTApp.AddConnectedUser(token);
            return token;
        }

        /// <summary>
        /// Guard called at the start of many endpoints. As written it returns true, so their
        /// auth-failure branches depend on this body changing.
        /// </summary>
        public bool CheckAuth()
        {
            return true;
        }


        /// <summary>
        /// Reports the entry assembly version with three parts, e.g. 2.5.1. It returns an empty
        /// string if there is no entry assembly or reading it throws.
        /// </summary>
        public string GetServerVersion()
        {
            try
            {
                return System.Reflection.Assembly.GetEntryAssembly().GetName().Version.ToString(3);
            }
            catch
            {
                return "";
            }
        }

        public int GetServerHash()
        {
            try
            {
                // A zero field is replaced with -1 before returning, so the first call gets -1.
                // Any other value stored in the field is returned unchanged.
                if (this._hash == 0)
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


        #region Job jialogues

        /// <summary>
        /// Maps the caller's jobs with the given status to JobResult objects. With no current WCF
        /// user the name is empty, which is the same filter that GetAllJobs passes.
        /// </summary>
        public JobResult[] GetOwnJobs(int status)
        {
            var user = WCFUser.GetCurrentUser();

            string userName = user != null ? user.UserName : "";
            ServiceJob[] jobs = ServiceJob.GetJobs((ServiceJobStatus)status, userName);

            JobResult[] result = new JobResult[jobs.Length];

            for (int i = 0; i < result.Length; i++) result[i] = new JobResult(jobs[i]);

            return result;
        }
        /// <summary>
        /// Same mapping as GetOwnJobs, but with an empty user name.
        /// </summary>
        public JobResult[] GetAllJobs(int status)
        {
            ServiceJob[] jobs = ServiceJob.GetJobs((ServiceJobStatus)status, "");

            JobResult[] result = new JobResult[jobs.Length];

            for (int i = 0; i < result.Length; i++) result[i] = new JobResult(jobs[i]);

            return result;
        }
        /// <summary>
        /// An unknown ID gives a default JobResult rather than null, so callers must inspect its
        /// fields to detect a missing job.
        /// </summary>
        public JobResult GetJob(string jobID)
        {
            ServiceJob job = ServiceJob.GetJobByGuid(jobID);

            if (job == null) return new JobResult();

            return new JobResult(job);
        }

        /// <summary>
        /// Base upload path: check the extension, create and Register a job, then stream the file
        /// into it with maxPages 0 and an empty label. Only an unknown extension fills Errors; a
        /// register or upload failure returns a default JobResult. The finally block logs the end
        /// on every exit.
        /// </summary>
        public JobResult UploadJob(string ext, Stream stm)
        {
            Log.Information("Begin UploadJob(stream), ext: {0}.", ext);
            try
            {
                if (!this.CheckAuth()) { Log.Error("Auth failed."); return new JobResult(); }

                // A null ext throws here and the exception leaves the method, with the finally
                // still logging. Leading dots are removed, so ".pdf" and "pdf" resolve alike.
                ext = ext.TrimStart(new char[] { '.' });
                ext = ResolveExt(ext);

                if (string.IsNullOrEmpty(ext)) { Log.Error("Unknown mime type or extension."); return new JobResult() { Errors = "Unknown mime type or extension" }; }

                ServiceJob sj = new ServiceJob();
                Log.Information("JobID: {0}", sj.JobGuid);
                // Register runs before UploadFile, so a failed upload leaves behind a job that
                // Register already accepted and whose ID was logged.
                if (!sj.Register()) { Log.Error("Failed to register job. JobID: {0}", sj.JobGuid); return new JobResult(); }

                if (!sj.UploadFile(stm, 0, ext, "")) { Log.Error("Failed to upload file. JobID: {0}", sj.JobGuid); return new JobResult(); }

                return new JobResult(sj);
            }
            finally
            {
                Log.Information("End UploadJob(stream), ext: {0}", ext);
            }
        }

        /// <summary>
        /// Wraps the array in a MemoryStream that is disposed when the stream overload returns. A
        /// null array is logged first, and then new MemoryStream(null) throws
        /// ArgumentNullException.
        /// </summary>
        public JobResult UploadJob(string ext, byte[] data)
        {
            Log.Information("Begin UploadJob(array), ext: {0}", ext);
            try
            {
                if (data == null) Log.Error("Data null");
                if (data != null) Log.Information("Data len: {0}", data.Length);
                using (MemoryStream ms = new MemoryStream(data))
                {
                    return UploadJob(ext, ms);
                }
            }
            finally
            {
                Log.Information("End UploadJob(array), ext: {0}", ext);
            }
        }
        /// <summary>
        /// Like UploadJob, but it also stores the settings name and passes maxPages on to
        /// UploadFile. As in every variant below, job properties are assigned before Register and
        /// UploadFile are called.
        /// </summary>
        public JobResult UploadJobEx(string ext, string settingsName, int maxPages, Stream stm)
        {
            Log.Information("Begin UploadJobEx(stream), ext: {0}, settingsName: {1}, maxPages: {2}", ext, settingsName, maxPages);
            try
            {
                if (!this.CheckAuth()) { Log.Error("Auth failed."); return new JobResult(); }

                ext = ext.TrimStart(new char[] { '.' });
                ext = ResolveExt(ext);
                if (string.IsNullOrEmpty(ext)) { Log.Error("Unknown mime type or extension."); return new JobResult() { Errors = "Unknown mime type or extension" }; }


                ServiceJob sj = new ServiceJob();
                Log.Information("JobID: {0}", sj.JobGuid);
                sj.SettingsName = settingsName;

                if (!sj.Register()) { Log.Error("Failed to register job. JobID: {0}", sj.JobGuid); return new JobResult(); }
                if (!sj.UploadFile(stm, maxPages, ext, "")) { Log.Error("Failed to upload file. JobID: {0}", sj.JobGuid); return new JobResult(); }

                return new JobResult(sj);
            }
            finally
            {
                Log.Information("End UploadJobEx(stream), ext: {0}, settingsName: {1}, maxPages: {2}", ext, settingsName, maxPages);
            }
        }

        /// <summary>
        /// Delegates to UploadJobEx3 with an empty label.
        /// </summary>
        public JobResult UploadJobEx2(string ext, string settingsName, int maxPages, string outExts, Stream stm)
        {
            return this.UploadJobEx3(ext, settingsName, maxPages, outExts, "", stm);
        }

        /// <summary>
        /// Adds the requested output extensions and a label to the job. ResolveExt strips leading
        /// dots itself. The resolved output list is appended to OutExts, which GetResultCount and
        /// GetResultExt later read.
        /// </summary>
        public JobResult UploadJobEx3(string ext, string settingsName, int maxPages, string outExts, string label, Stream stm)
        {
            Log.Information("Begin UploadJobEx3(stream), ext: {0}, settingsName: {1}, maxPages: {2}, label: {3}",
                ext, settingsName, maxPages, label);
            try
            {
                if (!this.CheckAuth()) { Log.Error("Auth error."); return new JobResult(); }

                ext = this.ResolveExt(ext);
                if (string.IsNullOrEmpty(ext)) { Log.Error("Unknown mime type or extension."); return new JobResult() { Errors = "Unknown mime type or extension" }; }

                var outExtList = this.ResolveExts(outExts);

                ServiceJob sj = new ServiceJob();

                Log.Information("JobID: {0}", sj.JobGuid);

                sj.SettingsName = settingsName;
                sj.JobLabel = label;
                sj.OutExts.AddRange(outExtList);

                if (!sj.Register()) { Log.Error("Failed to register job. JobID: {0}", sj.JobGuid); return new JobResult(); }
                if (!sj.UploadFile(stm, maxPages, ext, label)) { Log.Error("Upload failed. JobID: {0}", sj.JobGuid); return new JobResult(); }

                return new JobResult(sj);
            }
            finally
            {
                Log.Information("End UploadJobEx3(stream), ext: {0}, settingsName: {1}, maxPages: {2}, label: {3}",
                    ext, settingsName, maxPages, label);
            }
        }

        /// <summary>
        /// Synchronous variant: the job is processed on the request thread by ProcessJob, so the
        /// call lasts as long as the processing. If the job ends Processed, the first result (index
        /// 0) is returned in PdfData without removing the file. Any other final status returns a
        /// JobResult built from the job, with no data.
        /// </summary>
        public JobResult UploadJobEx4(string ext, string settingsName, int maxPages, string outExts, string label, Stream stm)
        {
            Log.Information("Begin UploadJobEx4(stream, direct), ext: {0}, settingsName: {1}, maxPages: {2}, label: {3}",
                ext, settingsName, maxPages, label);

            try
            {

                if (!this.CheckAuth()) { Log.Error("Auth failed."); return new JobResult(); }

                ext = this.ResolveExt(ext);
                if (string.IsNullOrEmpty(ext)) { Log.Error("Unknown mime type or extension."); return new JobResult() { Errors = "Unknown mime type or extension" }; }

                var outExtList = this.ResolveExts(outExts);

                ServiceJob sj = new ServiceJob();

                Log.Information("JobID: {0}", sj.JobGuid);

                sj.SettingsName = settingsName;
                sj.JobLabel = label;
                sj.OutExts.AddRange(outExtList);
                // The status is set before Register, matching how ProcessNextJob calls
                // SetStatus(Processing) before starting a worker.
                sj.StatusCode = ServiceJobStatus.Processing;

                if (!sj.Register()) { Log.Error("Failed to register job. JobID: {0}", sj.JobGuid); return new JobResult(); }
                if (!sj.UploadFile(stm, maxPages, ext, label)) { Log.Error("Failed to upload file. JobID: {0}", sj.JobGuid); return new JobResult(); }

                Log.Information("Before job.ProcessJob. JobID: {0}", sj.JobGuid);
                sj.ProcessJob();
                Log.Information("After job.ProcessJob. JobID: {0}", sj.JobGuid);

                // StatusCode is read after ProcessJob returns, and only Processed yields data.
                if (sj.StatusCode == ServiceJobStatus.Processed)
                {
                    JobResult result = new JobResult(sj);
                    Log.Information("Processed, before DownloadFile. JobID: {0}", sj.JobGuid);
                    result.PdfData = sj.DownloadFile(0, false);
                    Log.Information("After DownloadFile, returning result: {0}. JobID: {1}", result, sj.JobGuid);
                    return result;
                }

                Log.Information("Direct upload/conversion failed. JobID: {0}", sj.JobGuid);

                return new JobResult(sj);

            }
            finally
            {
                Log.Information("End UploadJobEx4(stream, direct), ext: {0}, settingsName: {1}, maxPages: {2}, label: {3}",
                    ext, settingsName, maxPages, label);
            }
        }

        /// <summary>
        /// Same flow as UploadJobEx4, with returnPDF choosing whether the first result is
        /// downloaded. When returnPDF is false, PdfData is an empty array rather than null.
        /// </summary>
        public JobResult UploadJobEx7(string ext, string settingsName, int maxPages, string outExts, string label, bool returnPDF, Stream stm)
        {
            Log.Information("Begin UploadJobEx7(stream, direct), ext: {0}, settingsName: {1}, maxPages: {2}, label: {3}, returnPDF: {4}",
                ext, settingsName, maxPages, label, returnPDF);

            try
            {
                if (!this.CheckAuth()) { Log.Error("Auth failed."); return new JobResult(); }

                ext = this.ResolveExt(ext);
                if (string.IsNullOrEmpty(ext)) { Log.Error("Unknown mime type or extension."); return new JobResult() { Errors = "Unknown mime type or extension" }; }

                var outExtList = this.ResolveExts(outExts);

                ServiceJob sj = new ServiceJob();
                Log.Information("JobID: {0}", sj.JobGuid);

                sj.SettingsName = settingsName;
                sj.JobLabel = label;
                sj.OutExts.AddRange(outExtList);
                sj.StatusCode = ServiceJobStatus.Processing;

                if (!sj.Register()) { Log.Error("Failed to register job. JobID: {0}", sj.JobGuid); return new JobResult(); }
                if (!sj.UploadFile(stm, maxPages, ext, label)) { Log.Error("Failed to upload file. JobID: {0}", sj.JobGuid); return new JobResult(); }

                Log.Information("Before job.ProcesJob. JobID: {0}", sj.JobGuid);
                sj.ProcessJob();
                Log.Information("After job.ProcessJob. JobID: {0}", sj.JobGuid);

                if (sj.StatusCode == ServiceJobStatus.Processed)
                {
                    JobResult result = new JobResult(sj);
                    Log.Information("Processed, before DownloadFile. JobID: {0}", sj.JobGuid);
                    if (returnPDF)
                    {
                        result.PdfData = sj.DownloadFile(0, false);
                        Log.Information("After DownloadFile, returning result: {0}. JobID: {1}", result, sj.JobGuid);
                    }
                    else result.PdfData = new byte[0];

                    return result;
                }

                Log.Information("Direct upload/processing failed. JobID: {0}", sj.JobGuid);

                return new JobResult(sj);
            }
            finally
            {
                Log.Information("End UploadJobEx7(stream, direct), ext: {0}, settingsName: {1}, maxPages: {2}, label: {3}, returnPDF: {4}",
                    ext, settingsName, maxPages, label, returnPDF);
            }
        }

        /// <summary>
        /// Queued upload that also stores a priority on the job. It returns right after UploadFile,
        /// without processing.
        /// </summary>
        public JobResult UploadJobEx5(string ext, string settingsName, int maxPages, string outExts, string label, int priority, Stream stm)
        {
            Log.Information("Begin UploadJobEx5(stream), ext: {0}, settingsName: {1}, maxPages: {2}, label: {3}, prio: {4}",
                ext, settingsName, maxPages, label, priority);

            try
            {

                if (!this.CheckAuth()) { Log.Error("Auth failed."); return new JobResult(); }

                ext = this.ResolveExt(ext);
                if (string.IsNullOrEmpty(ext)) { Log.Error("Unknown mime type or extension."); return new JobResult() { Errors = "Unknown mime type or extension" }; }

                var outExtList = this.ResolveExts(outExts);


                ServiceJob sj = new ServiceJob();
                Log.Information("JobID: {0}", sj.JobGuid);

                sj.SettingsName = settingsName;
                sj.JobLabel = label;
                sj.Priority = priority;
                sj.OutExts.AddRange(outExtList);

                if (!sj.Register()) { Log.Error("Failed to register job. JobID: {0}", sj.JobGuid); return new JobResult(); }
                if (!sj.UploadFile(stm, maxPages, ext, label)) { Log.Error("Failed to upload file. JobID: {0}", sj.JobGuid); return new JobResult(); }

                return new JobResult(sj);
            }
            finally
            {
                Log.Information("End UploadJobEx5(stream), ext: {0}, settingsName: {1}, maxPages: {2}, label: {3}, prio: {4}",
                ext, settingsName, maxPages, label, priority);
            }
        }

        /// <summary>
        /// Adds gfiName to the UploadJobEx5 fields. A null gfiName becomes an empty string before
        /// it is logged and stored on the job.
        /// </summary>
        public JobResult UploadJobEx8(string ext, string settingsName, string gfiName, int maxPage, string outExts, string label, int priority, Stream stm)
        {
            if (string.IsNullOrEmpty(gfiName)) gfiName = "";
            Log.Information("Begin UploadJobEx8(stream), ext: {0}, settingsName: {1}, maxPages: {2}, label: {3}, prio: {4}, gfiName: {5}",
                ext, settingsName, maxPage, label, priority, gfiName);

            try
            {

                if (!this.CheckAuth()) { Log.Error("Auth failed."); return new JobResult(); }

                ext = this.ResolveExt(ext);
                if (string.IsNullOrEmpty(ext)) { Log.Error("Unknown mime type or extension."); return new JobResult() { Errors = "Unknown mime type or extension" }; }

                var outExtList = this.ResolveExts(outExts);


                ServiceJob sj = new ServiceJob();
                Log.Information("JobID: {0}", sj.JobGuid);

                sj.SettingsName = settingsName;
                sj.JobLabel = label;
                sj.Priority = priority;
                sj.gfiName = gfiName;
                sj.OutExts.AddRange(outExtList);

                if (!sj.Register()) { Log.Error("Failed to register job. JobID: {0}", sj.JobGuid); return new JobResult(); }
                if (!sj.UploadFile(stm, maxPage, ext, label)) { Log.Error("Failed to upload file. JobID: {0}", sj.JobGuid); return new JobResult(); }

                return new JobResult(sj);
            }
            finally
            {
                Log.Information("End UploadJobEx5(stream), ext: {0}, settingsName: {1}, maxPages: {2}, label: {3}, prio: {4}, GfiName: {5}",
                ext, settingsName, maxPage, label, priority, gfiName);
            }
        }

        public JobResult UploadJobEx8(string ext, string settingsName, string gfiName, int maxPage, string outExts, string label, int priority, byte[] data)
        {
            using (MemoryStream ms = new MemoryStream(data))
            {
                return this.UploadJobEx8(ext, settingsName, gfiName, maxPage, outExts, label, priority, ms);
            }
        }

        /// <summary>
        /// Accepts a multipart form body holding exactly one file and one parameter. The parameter
        /// is JSON for ProfileParams, from which the extension, output extensions, settings, label,
        /// priority and page limit are read. Malformed JSON, or a JSON null (which leaves p null so
        /// p.Ext throws), ends in the outer catch with a default JobResult.
        /// </summary>
        public JobResult UploadJobEx6(Stream stm)
        {
            Log.Information("Begin UploadJobEx6/json");
            try
            {
                var parser = new HttpMultipartParser.MultipartFormDataParser(stm);
                if (parser.Files.Count != 1)
                {
                    Log.Error("Files.Count != 1");
                    return new JobResult();
                }

                if (parser.Parameters.Count != 1)
                {
                    Log.Error("Parameters.Count != 1");
                    return new JobResult();
                }

                try
                {
                    byte[] paramData = null;

                    // Takes the value of the single parameter. The break makes the first one win,
                    // and the count check above ensures there is only one.
                    foreach (var keyVal in parser.Parameters)
                    {
                        paramData = System.Text.Encoding.UTF8.GetBytes(keyVal.Value.Data);
                        break;
                    }

                    ProfileParams p = null;
                    System.Runtime.Serialization.Json.DataContractJsonSerializer jser
                            = new System.Runtime.Serialization.Json.DataContractJsonSerializer(typeof(ProfileParams));

                    // The JSON text is turned back into UTF-8 bytes because
                    // DataContractJsonSerializer reads from a stream.
                    using (var mm = new MemoryStream(paramData))
                    {
                        p = (ProfileParams)jser.ReadObject(mm);
                    }

                    string ext = p.Ext;
                    string outExts = p.OutExts;
                    string settingsName = p.SettingsName;
                    string label = p.Label;
                    int priority = p.Priority;
                    int maxPages = p.MaxPage;

                    Log.Information("Ext: {0}, settingsName: {1}, label: {2}, prio: {3}, maxPages: {4}", ext, settingsName, label, priority, maxPages);


                    // The auth check runs only after the body has been parsed.
                    if (!this.CheckAuth()) { Log.Error("Auth failed."); return new JobResult(); }

                    ext = this.ResolveExt(ext);
                    if (string.IsNullOrEmpty(ext)) { Log.Error("Unknown mime type or extension."); return new JobResult() { Errors = "Unknown mime type or extension" }; }

                    var outExtList = this.ResolveExts(outExts);

                    ServiceJob sj = new ServiceJob();

                    sj.SettingsName = settingsName;
                    sj.JobLabel = label;
                    sj.Priority = priority;
                    sj.OutExts.AddRange(outExtList);
                    // The whole parameter object is kept on the job, so fields not copied above
                    // still reach ServiceJob.
                    sj.profileParams = p;

                    if (!sj.Register()) { Log.Error("Failed to register job. JobID: {0}", sj.JobGuid); return new JobResult(); }
                    if (!sj.UploadFile(parser.Files[0].Data, maxPages, ext, label)) { Log.Error("Failed to upload file. JobID: {0}", sj.JobGuid); return new JobResult(); }

                    return new JobResult(sj);

                }
                finally
                {
                    // Disposes the uploaded file's stream on every exit from the inner block,
                    // whether the upload succeeded or failed. Returns before this try, such as the
                    // count checks, do not reach it.
                    parser.Files[0].Data.Dispose();
                }
            }
            catch (Exception ex)
            {
                Log.Information(new LE() { Ex = ex, Format = "Upload failed" });

                return new JobResult();
            }
            finally
            {
                Log.Information("End UploadJobEx6");
            }
        }

        /// <summary>
        /// This byte-array overload and those below wrap the data in a MemoryStream that lives only
        /// for the call. UploadFile has to finish reading it before the using block disposes it.
        /// </summary>
        public JobResult UploadJobEx(string ext, string settingsName, int maxPages, byte[] data)
        {
            using (MemoryStream ms = new MemoryStream(data))
            {
                return UploadJobEx(ext, settingsName, maxPages, ms);
            }
        }

        public JobResult UploadJobEx2(string ext, string settingsName, int maxPages, string outExts, byte[] data)
        {
            using (MemoryStream ms = new MemoryStream(data))
            {
                return this.UploadJobEx2(ext, settingsName, maxPages, outExts, ms);
            }
        }

        public JobResult UploadJobEx3(string ext, string settingsName, int maxPages, string outExts, string label, byte[] data)
        {
            using (MemoryStream ms = new MemoryStream(data))
            {
                return this.UploadJobEx3(ext, settingsName, maxPages, outExts, label, ms);
            }
        }
        public JobResult UploadJobEx4(string ext, string settingsName, int maxPages, string outExts, string label, byte[] data)
        {
            using (MemoryStream ms = new MemoryStream(data))
            {
                return this.UploadJobEx4(ext, settingsName, maxPages, outExts, label, ms);
            }
        }

        public JobResult UploadJobEx7(string ext, string settingsName, int maxPages, string outExts, string label, bool returnPDF, byte[] data)
        {
            using (MemoryStream ms = new MemoryStream(data))
            {
                return this.UploadJobEx7(ext, settingsName, maxPages, outExts, label, returnPDF, ms);
            }
        }

        public JobResult UploadJobEx5(string ext, string settingsName, int maxPages, string outExts, string label, int priority, byte[] data)
        {
            using (MemoryStream ms = new MemoryStream(data))
            {
                return this.UploadJobEx5(ext, settingsName, maxPages, outExts, label, priority, ms);
            }
        }

        /// <summary>
        /// Returns 0 for a failed auth check or an unknown job as well as for a real zero count, so
        /// 0 alone does not say which case occurred.
        /// </summary>
        public int GetNrOfPages(string jobID)
        {
            Log.Information("Begin GetNrOfPages: JobID: {0}", jobID);
            try
            {
                if (!this.CheckAuth()) { Log.Error("Auth failed. JobID: {0}", jobID); return 0; }

                ServiceJob sj = ServiceJob.GetJobByGuid(jobID);

                if (sj != null) Log.Information("Pages:{0}. JobID: {1}", sj.PageCount, jobID);
                else Log.Error("Job not found. JobID: {0}", jobID);

                return sj != null ? sj.PageCount : 0;

            }
            finally
            {
                Log.Information("End GetNrOfPages: {0}", jobID);
            }
        }


        /// <summary>
        /// Status poll without begin/end logging. An empty ID, a failed auth check or an unknown
        /// job all return 0; otherwise it returns the numeric value of the job's status code.
        /// </summary>
        public int GetStatus(string jobID)
        {
            try
            {

                if (!this.CheckAuth()) { Log.Error("GetStatus. Auth failed. JobID: {0}", jobID); return 0; }
                if (string.IsNullOrEmpty(jobID)) return 0;
                ServiceJob sj = ServiceJob.GetJobByGuid(jobID);

                // The branch is empty so that only the not-found case is logged.
                if (sj != null) { }
                else Log.Error("GetStatus. Job not found. JobID: {0}", jobID);

                return sj != null ? (int)sj.StatusCode : 0;

            }
            finally
            {
            }
        }


        /// <summary>
        /// Counts the output extensions stored on the job. Valid indexes for GetResultExt run from
        /// 0 to this count minus one.
        /// </summary>
        public int GetResultCount(string jobID)
        {
            Log.Information("Begin GetResultCount: JobID: {0}", jobID);
            try
            {
                if (!this.CheckAuth()) { Log.Error("Auth failed. JobID: {0}", jobID); return 0; }

                ServiceJob sj = ServiceJob.GetJobByGuid(jobID);
                if (sj == null) { Log.Error("Job not found. JobID: {0}", jobID); return 0; }

                Log.Information("ResultCount: {0}. JobID: {1}", sj.OutExts.Count, jobID);

                return sj.OutExts.Count;
            }
            finally
            {
                Log.Information("End GetResultCount: {0}", jobID);
            }
        }

        public string GetResultExt(string jobID, int index)
        {
            Log.Information("Begin GetResultExt: JobID: {0}, index: {1}", jobID, index);
            try
            {
                if (!this.CheckAuth()) { Log.Error("Auth failed. JobID: {0}", jobID); return ""; }

                ServiceJob sj = ServiceJob.GetJobByGuid(jobID);
                if (sj == null) { Log.Error("Job not found. JobID: {0}", jobID); return ""; }

                // Bounds check: with OutExts ["pdf", "txt"], index 1 returns "txt", while -1 or 2
                // log an error and return an empty string.
                if (index >= 0 && index < sj.OutExts.Count)
                {
                    Log.Information("ResultExt: {0}. JobID: {1}", sj.OutExts[index], jobID);
                    return sj.OutExts[index];
                }

                Log.Error("Invalid result index {0}. JobID: {1}", index, jobID);

                return "";
            }
            finally
            {
                Log.Information("End GetResultExt: {0}, {1}", jobID, index);
            }
        }

        /// <summary>
        /// Maps the result extension to a MIME type by scanning WSTApp.Mt2ExtMap, lowering both
        /// sides so the comparison ignores case. "PDF" matches an entry whose Ext is "pdf", and the
        /// first matching entry wins. No match returns an empty string.
        /// </summary>
        public string GetResultMimeType(string jobID, int index)
        {
            Log.Information("Begin GetResultMimeType: {0}, {1}", jobID, index);
            try
            {
                var s = GetResultExt(jobID, index);

                foreach (var m2e in WSTApp.Mt2ExtMap)
                {
                    if (m2e.Ext.ToLower() == s.ToLower())
                    {
                        Log.Information("Result mime type: {0}, {1}", jobID, m2e.MimeType);
                        return m2e.MimeType;
                    }
                }

                Log.Error("Mime type was not found. JobID: {0}", jobID);
                return "";
            }
            finally
            {
                Log.Information("End GetResultMimeType: {0}, {1}", jobID, index);
            }
        }

        /// <summary>
        /// Three outcomes: null when the auth check fails, an empty array when the job is unknown,
        /// otherwise whatever DownloadFile returns, with a null result logged. removeFile is passed
        /// to DownloadFile unchanged.
        /// </summary>
        public byte[] GetResult(string jobID, int index, bool removeFile)
        {
            Log.Information("Begin GetResult: jobID: {0}, index: {1}, removeFile: {2}", jobID, index, removeFile);

            try
            {
                if (!this.CheckAuth()) { Log.Error("Auth failed. JobID: {0}", jobID); return null; }

                ServiceJob sj = ServiceJob.GetJobByGuid(jobID);
                byte[] result = new byte[0];

                if (sj == null)
                {
                    Log.Error("Job was not found. JobID: {0}", jobID);
                }
                else
                {
                    Log.Information("Before download file. JobID: {0}", jobID);
                    result = sj.DownloadFile(index, removeFile);
                    Log.Information("After download file. JobID: {0}", jobID);

                    if (result == null) Log.Error("Result is null. JobID: {0}", jobID);
                    else Log.Information("Result len: {0}. JobID: {1}", result.Length, jobID);
                }

                return result;
            }
            finally
            {
                Log.Information("End GetResult: jobID: {0}, index: {1}, removeFile: {2}", jobID, index, removeFile);
            }
        }


        /// <summary>
        /// Label-based counterpart of GetResult, with the same null, empty and pass-through
        /// outcomes. The label goes to the DownloadFile overload that takes a string.
        /// </summary>
        public byte[] GetResultByLabel(string jobID, string label, bool removeFile)
        {
            Log.Information("Begin GetResult: jobID: {0}, index: {1}, removeFile: {2}", jobID, label, removeFile);

            try
            {
                if (!this.CheckAuth()) { Log.Error("Auth failed. JobID: {0}", jobID); return null; }

                ServiceJob sj = ServiceJob.GetJobByGuid(jobID);
                byte[] result = new byte[0];

                if (sj == null)
                {
                    Log.Error("Job was not found. JobID: {0}", jobID);
                }
                else
                {
                    Log.Information("Before download file. JobID: {0}", jobID);
                    result = sj.DownloadFile(label, removeFile);
                    Log.Information("After download file. JobID: {0}", jobID);

                    if (result == null) Log.Error("Result is null. JobID: {0}", jobID);
                    else Log.Information("Result len: {0}. JobID: {1}", result.Length, jobID);
                }

                return result;
            }
            finally
            {
                Log.Information("End GetResult: jobID: {0}, index: {1}, removeFile: {2}", jobID, label, removeFile);
            }
        }

        /// <summary>
        /// Only adds begin/end logging around GetResult; the outcomes are identical.
        /// </summary>
        public byte[] DownloadResult(string jobID, int index, bool removeFile)
        {
            Log.Information("Begin DownloadResult(array), jobID: {0}, index: {1}, removeFile: {2}", jobID, index, removeFile);

            try
            {
                return GetResult(jobID, index, removeFile);
            }
            finally
            {
                Log.Information("End DownloadResult(array), jobID: {0}, index: {1}, removeFile: {2}", jobID, index, removeFile);
            }
        }

        /// <summary>
        /// Only adds begin/end logging around GetResultByLabel.
        /// </summary>
        public byte[] DownloadResultByLabel(string jobID, string label, bool removeFile)
        {
            Log.Information("Begin DownloadResult(array), jobID: {0}, index: {1}, removeFile: {2}", jobID, label, removeFile);

            try
            {
                return GetResultByLabel(jobID, label, removeFile);
            }
            finally
            {
                Log.Information("End DownloadResult(array), jobID: {0}, index: {1}, removeFile: {2}", jobID, label, removeFile);
            }
        }

        /// <summary>
        /// Wraps the GetResult bytes in a MemoryStream. When GetResult returns null, the
        /// MemoryStream constructor throws ArgumentNullException, which the catch turns into a
        /// logged error and a null stream. An unknown job gives an empty stream instead.
        /// </summary>
        public Stream GetResultEx(string jobID, int index, bool removeFile)
        {
            Log.Information("Begin GetResultEx(stream), jobID: {0}, index: {1}, removeFile: {2}", jobID, index, removeFile);
            try
            {
                if (!this.CheckAuth()) { Log.Error("Auth failed. JobID: {0}", jobID); return null; }
                return new MemoryStream(GetResult(jobID, index, removeFile));
            }
            catch (Exception e)
            {
                Log.Error(new LE() { Ex = e, Format = "GetResultEx failed. JobID: {0}", Params = new object[] { jobID } });
                return null;
            }
            finally
            {
                Log.Information("End GetResultEx(array), jobID: {0}, index: {1}, removeFile: {2}", jobID, index, removeFile);
            }
        }

        /// <summary>
        /// Same as GetResultEx, but it fetches by label through GetResultByLabel.
        /// </summary>
        public Stream GetResultExByLabel(string jobID, string label, bool removeFile)
        {
            Log.Information("Begin GetResultEx(stream), jobID: {0}, index: {1}, removeFile: {2}", jobID, label, removeFile);
            try
            {
                if (!this.CheckAuth()) { Log.Error("Auth failed. JobID: {0}", jobID); return null; }
                return new MemoryStream(GetResultByLabel(jobID, label, removeFile));
            }
            catch (Exception e)
            {
                Log.Error(new LE() { Ex = e, Format = "GetResultEx failed. JobID: {0}", Params = new object[] { jobID } });
                return null;
            }
            finally
            {
                Log.Information("End GetResultEx(array), jobID: {0}, index: {1}, removeFile: {2}", jobID, label, removeFile);
            }
        }
        #endregion

        #region Settings managment

        /// <summary>
        /// Returns an empty array when the auth check fails, otherwise the profiles from
        /// EngineSettings.
        /// </summary>
        public EngineSettings[] GetSettingsCollection()
        {
            if (!this.CheckAuth()) return new EngineSettings[0];

            return EngineSettings.GetProfiles();
        }

        #endregion

        #region Queue Functions
        /// <summary>
        /// Deletes the job if it exists; an unknown ID does nothing and reports nothing.
        /// </summary>
        public void RemoveJob(string jobID)
        {
            if (!this.CheckAuth()) return;

            ServiceJob job = ServiceJob.GetJobByGuid(jobID);

            if (job != null) job.Delete();
        }

        /// <summary>
        /// Returns 0 whether or not the auth check passes.
        /// </summary>
        public int GetAvailablePages()
        {
            if (!this.CheckAuth()) return 0;

            return 0;
        }

        public int GetNrOfPagesInQueue()
        {
            if (!this.CheckAuth()) return 0;

            return ServiceJob.GetNrOfPagesInQueue();
        }

        public int GetNrOfDocumentsInQueue()
        {
            if (!this.CheckAuth()) return 0;

            return ServiceJob.GetNrOfDocumentsInQueue();
        }

        public int GetAvgSecPerPage()
        {
            if (!this.CheckAuth()) return 0;

            return ServiceJob.GetAvgSecPerPage();
        }

        /// <summary>
        /// Returns the job ID when the job exists and its CancelJob reports success. An unknown
        /// job, a refused cancel or any exception gives an empty string.
        /// </summary>
        public string CancelJob(string jobID)
        {
            try
            {
                ServiceJob job = ServiceJob.GetJobByGuid(jobID);

                if (job != null && job.CancelJob()) return jobID;

                return "";
            }
            catch
            {
                return "";
            }
        }

        public int DeleteAllJobs()
        {
            return ServiceJob.RemoveAllJobs();
        }

        public int DeleteJobs(int days)
        {
            return ServiceJob.DeleteJobs(days);
        }

        /// <summary>
        /// Returns one page of a job enumeration created earlier by EnumJobs, identified by its
        /// enum ID.
        /// </summary>
        public JobResult[] EnumJobsGetPage(int enumID, int pageID)
        {
            return JobEnum.GetNextJobs(enumID, pageID);
        }

        /// <summary>
        /// Builds a filtered, sorted job enumeration. Null text arguments become empty strings, and
        /// double-quote characters are stripped from both ends of each. A quoted sortColumns value
        /// "name,date" therefore becomes name,date and splits into name and date. Any exception
        /// returns a default JobEnum.
        /// </summary>
        public JobEnum EnumJobs(int pageSize, string label, string userName, int status, string createdFromTo, string processedFromTo, string sortColumns)
        {
            try
            {
                JobEnumFilter filter = new JobEnumFilter();

                if (userName == null) userName = "";
                if (createdFromTo == null) createdFromTo = "";
                if (processedFromTo == null) processedFromTo = "";
                if (label == null) label = "";
                if (sortColumns == null) sortColumns = "";

                userName = userName.Trim(new char[] { '"' });
                label = label.Trim(new char[] { '"' });
                createdFromTo = createdFromTo.Trim(new char[] { '"' });
                processedFromTo = processedFromTo.Trim(new char[] { '"' });
                sortColumns = sortColumns.Trim(new char[] { '"' });

                filter.PageSize = pageSize;
                filter.Label = label;
                filter.UserName = userName;
                filter.Status = status;
                filter.SetDateCreated(createdFromTo);
                filter.SetDateProcessed(processedFromTo);
                filter.SortColumns = sortColumns.Split(new char[] { ',' });

                JobEnum jobEnum = new JobEnum();
                // The enumeration takes its ID from the filter; that ID is what EnumJobsGetPage
                // receives as enumID.
                jobEnum.JobEnumID = filter.EnumID;
                jobEnum.ProcessAdd(filter);

                return jobEnum;
            }
            catch
            {
                return new JobEnum();
            }
        }
        #endregion

        #region service flow

        /// <summary>
        /// Worker thread body started by ProcessNextJob. The thread culture is fixed to en-US, so
        /// number and date formatting inside ProcessJob does not follow the machine setting. The
        /// semaphore slot is released in the finally whether ProcessJob returns, throws or is
        /// aborted, which keeps the slot count in step with the WaitOne in ProcessNextJob.
        /// </summary>
        public static void ProcessJobThreadProc(object data)
        {
            System.Threading.Thread.CurrentThread.CurrentCulture =
                                System.Threading.Thread.CurrentThread.CurrentUICulture =
                                    new System.Globalization.CultureInfo("en-US");

            try
            {
                try
                {
                    // If data is not a PTD, ptd is null. The NullReferenceException that follows
                    // is swallowed by the outer catch, and the one from Release in the finally is
                    // swallowed by its own catch.
                    PTD ptd = data as WSTService.PTD;
                    try
                    {
                        ptd.Job.ProcessJob();
                    }
                    finally
                    {
                        try { ptd.Semaphore.Release(); }
                        catch { }
                    }
                }
                catch (ThreadAbortException)
                {
                    // An abort from RunningThreads.ProcessTimeout lands here. The runtime raises
                    // ThreadAbortException again at the end of this catch, so the thread still
                    // ends.
                    Console.WriteLine("x");

                }
                catch
                {
                }
            }
            finally
            {

            }
        }

        /// <summary>
        /// Sets the shared limit to the given minutes and then runs the sweep, swallowing any
        /// exception. With 5, for example, any tracked worker older than 5 minutes is aborted.
        /// </summary>
        public static void ProcessTimeout(int minutes)
        {
            try
            {
                RunningThreads.timeoutMinutes = minutes;
                RunningThreads.ProcessTimeout();
            }
            catch
            { }
        }

        /// <summary>
        /// Starts worker threads for the jobs that ServiceJob.GetNextJobs(paralellN) returns, one
        /// semaphore slot per thread. It returns true when any jobs were fetched, even if none
        /// could be started. It returns false when none were fetched or when eventStarted is
        /// signaled.
        /// </summary>
        public static bool ProcessNextJob(int paralellN, Semaphore semaphore, ManualResetEvent eventStarted)
        {
            ServiceJob[] jobs = ServiceJob.GetNextJobs(paralellN);
            if (jobs != null && jobs.Length != 0)
                foreach (ServiceJob j in jobs)
                {
                    // Waits at most 10 ms for a free slot. If every slot is busy the loop stops,
                    // and the remaining fetched jobs are not started in this call.
                    if (!semaphore.WaitOne(10, true))
                    {
                        break;
                    }

                    try
                    {
                        // A signaled eventStarted ends the call at once with false, before this
                        // job's thread is created.
                        if (eventStarted.WaitOne(10, true)) return false;
                    }
                    catch { }

                    Thread th = new Thread(new ParameterizedThreadStart(ProcessJobThreadProc));
                    // Background threads do not keep the process alive at shutdown. The STA
                    // apartment is set before Start, as SetApartmentState requires.
                    th.IsBackground = true;
                    th.SetApartmentState(ApartmentState.STA);
                    // The status becomes Processing before the thread starts, so the job is
                    // already marked when its worker begins.
                    j.SetStatus(ServiceJobStatus.Processing, "");
                    th.Start(new PTD() { Semaphore = semaphore, Job = j });
                    // The thread is registered after Start so that ProcessTimeout can abort it.
                    // The 100 ms pause spaces out thread starts.
                    RunningThreads.AddThread(th, j);
                    Thread.Sleep(100);
                }
            // The pause after the batch scales with parallelism; paralellN 4 sleeps 408 ms.
            Thread.Sleep(paralellN * 102);
            return jobs != null && jobs.Length != 0;

        }

        /// <summary>
        /// Removes the files and then the record of each expired job, one at a time. The
        /// post-decrement test admits max + 1 jobs: with max 2 the checks see 2, 1 and 0, so up to
        /// three jobs are cleared. Any exception ends the loop silently.
        /// </summary>
        internal static void ClearExpiredJobs(int max)
        {
            try
            {
                ServiceJob job = null;
                while ((max--) >= 0 && (job = ServiceJob.GetNextExpiredJob()) != null)
                {
                    job.RemoveFiles();
                    job.Delete();
                }
                Thread.Sleep(100);
            }
            catch { }
        }

        /// <summary>
        /// Cancels jobs returned as processing whose JobID is not a key in
        /// ServiceJob.InprocessJobs. The break test comes after each cancel, so max + 1 jobs can be
        /// cancelled: max 2 cancels three jobs before 0 &lt;= 0 breaks. Skipped jobs do not count
        /// toward max.
        /// </summary>
        internal static void ClearProcessingJobs(int max)
        {
            try
            {
                foreach (var job in ServiceJob.GetNextProcessingJobs())
                {
                    if (ServiceJob.InprocessJobs.ContainsKey(job.JobID)) continue;

                    job.SetStatus(ServiceJobStatus.Cancelled, "The job was cancelled automatically because it was not processed, because the service was restarted during the conversion process, or an 3rd party component/application does not responds");
                    // we do not wantm to cancel all jobs immediately
                    Thread.Sleep(100);
                    if ((max--) <= 0) break;
                }
            }
            catch { }
        }

        #endregion

        /// <summary>
        /// Strips leading dots and looks the extension up in WSTApp.Mt2ExtMap. The upload methods
        /// treat a null or empty result as an unknown type.
        /// </summary>
        public string ResolveExt(string ext)
        {
            ext = ext.TrimStart(new char[] { '.' });
            return WSTApp.Mt2ExtMap.FindExtension(ext);
        }


        /// <summary>
        /// Resolves the output extension list through the same map. Upload methods append the
        /// resulting array to a job's OutExts.
        /// </summary>
        public string[] ResolveExts(string exts)
        {
            return WSTApp.Mt2ExtMap.FindExtensions(exts);
        }

        public static bool GetHostName(string url, out string hostName, out int port)
        {
            hostName = "";
            port = 0;
            url = url.TrimEnd(new char[] { '/' });
            int p = url.IndexOf("//");
            if (p < 0) return false;
            url = url.Substring(p + 2);
            p = url.IndexOf(':');
            if (p < 0) return false;
            hostName = url.Substring(0, p);
            url = url.Substring(p + 1);
            p = url.IndexOf('/');
            // Because the test is p > 0, a slash directly after the colon leaves the text
            // unchanged, and the TryParse below then fails.
            if (p > 0) { url = url.Substring(0, p); }

            if (!int.TryParse(url, out port)) { hostName = ""; return false; }

            return true;
        }
        #region IWSTService Members



        /// <summary>
        /// Any exception yields an empty array.
        /// </summary>
        public string[] EnumProfiles()
        {
            try
            {
                return WSTApp.EnumProfiles();
            }
            catch
            {
                return new string[] { };
            }
        }

        /// <summary>
        /// Wraps the profile bytes in a stream. Any failure, including a null byte array, returns
        /// null.
        /// </summary>
        public Stream DownloadProfile(string profileName)
        {
            try
            {
                return new MemoryStream(WSTApp.DownloadProfile(profileName));
            }
            catch (Exception)
            {
                return null;
            }
        }

        /// <summary>
        /// Copies the incoming stream into memory in 1024-byte chunks until Read returns 0, then
        /// passes the full byte array to WSTApp.UploadProfile. Exceptions propagate to the caller.
        /// </summary>
        public void UploadProfile(string profileName, Stream stm)
        {
            try
            {
                int LEN = 1024;
                int len = 0;
                byte[] buf = new byte[LEN];
                using (MemoryStream ms = new MemoryStream())
                {
                    while ((len = stm.Read(buf, 0, LEN)) > 0)
                    {
                        ms.Write(buf, 0, len);
                    }
                    ms.Seek(0, SeekOrigin.Begin);
                    WSTApp.UploadProfile(profileName, ms.ToArray());
                }
            }
            catch { throw; }
        }

        /// <summary>
        /// Returns whatever WSTApp.DeleteProfile reports for the named profile.
        /// </summary>
        public bool DeleteProfile(string profileName)
        {
            bool r = WSTApp.DeleteProfile(profileName);
            return r;
        }

        #endregion
    }

}
