/*
 * Runs a background loop that visits the configured folders in turn, takes at most one pending
 * file from each enabled folder and has that folder process it, raising events around each file
 * and counting failures. Start loads stationeries, starts all folders and launches the loop on an
 * AsyncFunction. Stop cancels the loop, stops the folders and clears the handle that IsStarted
 * checks. If a file fails and the configuration says to stop on error, the loop exits and a
 * separate thread stops the "renteBexServer" Windows service and kills the current process. A
 * remoting class exposes the queue total and error count, returning 0 on any exception.
 */
using System;
using System.Linq;
using System.Threading;
using NETCommon;
using renteBex.Actions;

namespace renteBex.Core
{
    public class BatchProcessor
    {
        /// <summary>
        /// Non-null exactly while started; the loop reads it on each pass to notice Stop.
        /// </summary>
        private NETCommon.AsyncFunction asyncProcessing;

        public Application Application { get; private set; }

        public int ErrorCount { get; private set; }

        public event EventHandler<BatchProcessorEventArgs> BatchProcessorEvent;
        public event EventHandler<ActionCollectionEventArgs> BatchProcessorActionEvent;

        public BatchProcessor(Application app)
        {
            Application = app;
        }

        /// <summary>
        /// A second Start while running does nothing. The 500 ms pause here and the loop's 2 s
        /// pause delay the first file by about 2.5 s.
        /// </summary>
        public void Start()
        {
            if (IsStarted) return;
            ErrorCount = 0;
            Application.Stationeries.ReadFiles(Application.Config.CreateStationeryDefaults());
            Application.Folders.StartAll();
            Thread.Sleep(500);
            asyncProcessing = new AsyncFunction(ProcessingFunctionCompleted);
            asyncProcessing.Run(ProcessingFunction);
            FireBatchProcessorEvent("", "", BatchProcessorEventType.BatchProcessorStarted);
        }

        /// <summary>
        /// waitSec is handed to Cancel. The finally block clears the handle and fires the Finished
        /// event even if Cancel throws; errors from StopAll are ignored.
        /// </summary>
        public void Stop(int waitSec)
        {
            if (!IsStarted) return;
            try
            {
                asyncProcessing.Cancel(waitSec);
                try { Application.Folders.StopAll(); }
                catch { }
            }
            finally
            {
                asyncProcessing = null;
                FireBatchProcessorEvent("", "", BatchProcessorEventType.BatchProcessorFinished);
            }
        }

        public bool IsStarted
        {
            get { return asyncProcessing != null; }
        }

        private void ProcessingFunctionCompleted(object data)
        {
        }

        private void ProcessingFunction(object data)
        {
            Thread.Sleep(2000);
            int i = 0;
            bool stopService = false;
            while (true)
            {
                AsyncFunction af = asyncProcessing; // just to make the copy (don't want it to become null after the "if" statement)
                // Ends when Stop has cleared the handle or cancellation was requested.
                if (af == null || af.CancellationPending) break;
                try
                {
                    // With no folders the body is skipped and i stays 0, so the loop just sleeps.
                    // With three folders i cycles 0, 1, 2, 0.
                    if (i >= 0 && i < Application.Folders.Count)
                    {
                        renteBexFolder ipf = Application.Folders[i];
                        // Old archive cleanup runs for each folder visited, disabled ones
                        // included.
                        ipf.ProcessDeleteOldArchiveFiles();
                        if (ipf.Enabled)
                        {
                            string filePath = ipf.GetNextFile();
                            if (!string.IsNullOrEmpty(filePath))
                            {
                                if (!ProcessFile(filePath, ipf))
                                {
                                    // Without this setting a failed file is only counted and the
                                    // loop moves to the next folder.
                                    if (renteBex.Core.Application.Current.Config.OnErrorStopService)
                                    {
                                        stopService = true;
                                        break;
                                    }
                                }
                            }
                        }
                        ++i;
                        if (i >= Application.Folders.Count) i = 0;
                    }
                }
                catch
                {
                    // A folder that throws still gives way to the next one.
                    ++i;
                    if (i >= Application.Folders.Count) i = 0;
                }
                // With three folders each one is visited at most about every 300 ms plus
                // processing time.
                Thread.Sleep(100);
            }

            // finished here because of stop service condition...
            try
            {
                if (stopService)
                {
                    Thread serviceThread = new Thread(new ThreadStart(() =>
                    {
                        // n runs from 100 down to 0, giving 101 sleeps of 100 ms, about 10.1 s.
                        int n = 100; // 10 seconds to kill...
                        while (n-- >= 0) Thread.Sleep(100);
                        try
                        {
                            System.ServiceProcess.ServiceController svcCtrl = new System.ServiceProcess.ServiceController("renteBexServer");
                            svcCtrl.Stop();

                            // just try :)
                            try
                            {
                                // The process is killed after the stop request, and also below
                                // when the stop request itself throws.
                                System.Diagnostics.Process.GetCurrentProcess().Kill();
                            }
                            catch { }
                        }
                        catch 
                        {
                            // just try :)
                            try
                            {
                                System.Diagnostics.Process.GetCurrentProcess().Kill();
                            }
                            catch { }
                        }
                    }));
                    serviceThread.Start();
                }
            }
            catch { }
        }

        /// <summary>
        /// The Begin and End events bracket the folder's work even when it throws; the exception
        /// then reaches the loop's catch.
        /// </summary>
        private bool ProcessFile(string filePath, renteBexFolder ipf)
        {
            FireBatchProcessorEvent(ipf.Name, filePath, BatchProcessorEventType.BeginFileProcess);
            try
            {
                if (!ipf.ProcessFile(filePath))
                {
                    ErrorCount++;
                    return false;
                }
                return true;
            }
            finally
            {
                FireBatchProcessorEvent(ipf.Name, filePath, BatchProcessorEventType.EndFileProcess);
            }
        }

        /// <summary>
        /// Returns 0 when not started, so the Finished event raised by Stop after clearing the
        /// handle reports 0.
        /// </summary>
        public int GetTotalFilesInQueue()
        {
            int total = 0;
            if (IsStarted)
            {
                foreach (renteBexFolder f in Application.Folders)
                {
                    total += f.GetTotalFilesInQueue();
                }
            }
            return total;
        }

        /// <summary>
        /// Calls each subscriber separately through reflection, so one handler that throws does not
        /// keep the others from running.
        /// </summary>
        protected virtual void OnBatchProcessorEvent(BatchProcessorEventArgs e)
        {
            try
            {
                var handler = BatchProcessorEvent;
                if (handler != null)
                {
                    foreach (var d in handler.GetInvocationList())
                    {
                        try
                        {
                            d.Method.Invoke(d.Target, new object[] { this, e });
                        }
                        catch { }
                    }
                }
            }
            catch { }
        }

        private void FireBatchProcessorEvent(string folderName, string filePath, BatchProcessorEventType type)
        {
            BatchProcessorEventArgs e = new BatchProcessorEventArgs()
            {
                FolderName = string.IsNullOrEmpty(folderName) ? "" : folderName,
                FilePath = string.IsNullOrEmpty(filePath) ? "" : filePath,
                Type = type,
                TotalFilesInQueue = GetTotalFilesInQueue()
            };
            OnBatchProcessorEvent(e);
        }




        /// <summary>
        /// Unlike OnBatchProcessorEvent, a handler that throws stops the later handlers; the
        /// exception is swallowed.
        /// </summary>
        protected virtual void OnBatchProcessorActionEvent(ActionCollectionEventArgs e)
        {
            try
            {
                var handler = BatchProcessorActionEvent;
                if (handler != null) handler(this, e);
            }
            catch { }
        }

        internal void FireBatchProcessorActionEvent(renteBex.Actions.IAction action, bool success, bool skipped)
        {
            ActionCollectionEventArgs e = new ActionCollectionEventArgs(action);
            e.Success = success;
            e.Skipped = skipped;
            OnBatchProcessorActionEvent(e);
        }

    }


    /// <summary>
    /// Reads the processor through Application.Current rather than holding its own reference.
    /// </summary>
    public class renteBexServerRemoting : MarshalByRefObject
    {
        public renteBexServerRemoting()
        {
        }

        public int GetTotalFilesInQueue()
        {
            try
            {
                return Application.Current.BatchProcessor.GetTotalFilesInQueue();
            }
            catch { return 0; }
        }
        public int GetErrorsCount()
        {
            try
            {
                return Application.Current.BatchProcessor.ErrorCount;
            }
            catch { return 0; }
        }
    }

    public class BatchProcessorEventArgs : EventArgs
    {
        public string FolderName { get; internal set; }
        public string FilePath { get; internal set; }
        public BatchProcessorEventType Type { get; internal set; }
        public int TotalFilesInQueue { get; internal set; }

        public BatchProcessorEventArgs()
        {
            FolderName = FilePath = "";
            TotalFilesInQueue = 0;
            Type = BatchProcessorEventType.BatchProcessorStarted;
        }
    }

    public enum BatchProcessorEventType
    {
        BatchProcessorStarted,
        BatchProcessorFinished,
        BeginFileProcess,
        EndFileProcess
    }
}
