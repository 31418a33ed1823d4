/*
 * Schedules a repeating job in-process and saves its settings. Start takes the next due time from
 * LastRun (or from StartDate before the first run) and moves it forward past the present. It then
 * arms a one-shot System.Timers.Timer. When the timer fires, timer_Elapsed either re-arms for the
 * wait that remains or calls the virtual Run, records status and count, tears down the timer and
 * calls Start again, so each run schedules the next. A task with no future due time, or whose due
 * time passes EndDate, is marked Closed, and Start then does nothing. The same fields are saved
 * and restored through BinaryFormatter (streams, files, registry values) and through XML; NextRun,
 * IsRunning and the timer are not stored and are rebuilt by Start.
 */
using System;
using System.Text;
using System.Xml;
using System.Runtime.Serialization;
using System.Runtime.Serialization.Formatters.Binary;
using System.IO;
using NETCommon.DataAccessLayer;

namespace TaskScheduler
{
    /// <summary>
    /// Represents a single task.
    /// </summary>
    [Serializable]
    public class Task : ISerializable, IXmlDataObject
    {
        /// <summary>
        /// ID.
        /// </summary>
        public string ID { get; set; }
        /// <summary>
        /// Repeat mode.
        /// </summary>
        public RepeatTask Repeat { get; set; }
        /// <summary>
        /// Repeat interval.
        /// </summary>
        public int Interval { get; set; }
        /// <summary>
        /// Start date.
        /// </summary>
        public DateTime StartDate { get; set; }
        /// <summary>
        /// End date.
        /// </summary>
        public DateTime EndDate { get; set; }
        /// <summary>
        /// Repeat task endlessly?
        /// </summary>
        public bool NeverEnd { get; set; }
        /// <summary>
        /// Last run time.
        /// </summary>
        public DateTime LastRun { get; private set; }
        /// <summary>
        /// Next run time.
        /// </summary>
        public DateTime NextRun { get; private set; }
        /// <summary>
        /// Last run status.
        /// </summary>
        public int LastStatus { get; private set; }
        /// <summary>
        /// Run count.
        /// </summary>
        public int RunCount { get; private set; }
        /// <summary>
        /// Is enabled?
        /// </summary>
        public bool Enabled { get; set; }
        /// <summary>
        /// Is closed?
        /// </summary>
        public bool Closed { get; private set; }
        /// <summary>
        /// Task name.
        /// </summary>
        public string Name { get; set; }
        /// <summary>
        /// Task description.
        /// </summary>
        public string Description { get; set; }

        /// <summary>
        /// Stays true while Run executes, so Stop leaves the timer alone during a run.
        /// </summary>
        internal bool IsRunning { get; set; }

        /// <summary>
        /// Initializes a instance of the class.
        /// </summary>
        public Task()
            : this(true)
        {
        }

        /// <summary>
        /// Null whenever no run is scheduled; IsStarted reports exactly this.
        /// </summary>
        private System.Timers.Timer timer = null;

        /// <summary>
        /// Upper bound, in milliseconds, for a single timer interval. Longer waits are covered in
        /// steps, because timer_Elapsed re-arms with the remaining time until NextRun is reached.
        /// </summary>
        private const double TenSeconds = 2147483646.0;

        /// <summary>
        /// Shared by both constructors: newId true gives a fresh GUID, while false leaves ID empty
        /// for the deserialization constructor to fill. DateTime.Now is read once, so EndDate,
        /// LastRun and StartDate start equal. With Repeat None, calling Start on such a fresh task
        /// finds the start time already past and closes it.
        /// </summary>
        private Task(bool newId)
        {
            this.Name = this.Description = "";
            this.RunCount = 0;
            this.Enabled = true;
            this.EndDate = this.LastRun = DateTime.Now;
            this.StartDate = this.LastRun;
            this.NeverEnd = true;
            this.LastStatus = 0;
            this.Interval = 0;
            this.Repeat = RepeatTask.None;
            this.Closed = false;
            if (newId)
            {
                this.ID = System.Guid.NewGuid().ToString();
            }
            else
                this.ID = "";
        }

        /// <summary>
        /// Initializes a instance of the class.
        /// </summary>
        /// <param name="info"></param>
        /// <param name="context"></param>
        protected Task(SerializationInfo info, StreamingContext context)
            : this(false)
        {
            // Values are read under the names GetObjectData writes. NextRun is not among them and
            // stays at its default until Start computes it.
            this.Repeat = (RepeatTask)info.GetInt32("Repeat");
            this.Interval = info.GetInt32("Interval");
            this.StartDate = info.GetDateTime("StartDate");
            this.EndDate = info.GetDateTime("EndDate");
            this.NeverEnd = info.GetBoolean("NeverEnd");
            this.LastRun = info.GetDateTime("LastRun");
            this.LastStatus = info.GetInt32("LastStatus");
            this.RunCount = info.GetInt32("RunCount");
            this.Enabled = info.GetBoolean("Enabled");
            this.Closed = info.GetBoolean("Closed");
            this.Name = info.GetString("Name");
            this.Description = info.GetString("Description");
            // SerializationInfo.GetString throws when the name is absent, so data stored without
            // an ID gets a new GUID instead of failing.
            try
            {
                this.ID = info.GetString("ID");
            }
            catch
            {
                this.ID = System.Guid.NewGuid().ToString();
            }
        }

        /// <summary>
        /// Moves a past due time forward by whole steps until it is after now. Example: Minutely,
        /// Interval 5, nextRun 10:05, now 10:12 gives 10:10, then 10:15, which is returned. Cases
        /// that cannot advance return at once with the time still past: Repeat None returns
        /// StartDate, and a non-positive Interval for any mode but None and Weekly returns nextRun
        /// unchanged. Start treats such a past result as the end of the task.
        /// </summary>
        private DateTime Adjust(DateTime now, DateTime nextRun)
        {
            while (nextRun <= now)
            {
                if (Interval <= 0 && Repeat != RepeatTask.None && Repeat != RepeatTask.Weekly)
                    return nextRun;
                switch (Repeat)
                {
                    case RepeatTask.None:
                        return nextRun = StartDate;
                    case RepeatTask.Minutely:
                        nextRun = nextRun.AddMinutes((double)Interval);
                        break;
                    case RepeatTask.Hourly:
                        nextRun = nextRun.AddHours((double)Interval);
                        break;
                    case RepeatTask.Daily:
                        nextRun = nextRun.AddDays((double)Interval);
                        break;
                    // Weekly always steps seven days and ignores Interval, here and in GetNextRun.
                    case RepeatTask.Weekly:
                        nextRun = nextRun.AddDays(7.0);
                        break;
                    case RepeatTask.Monthly:
                        nextRun = nextRun.AddMonths(Interval);
                        break;
                    case RepeatTask.Yearly:
                        nextRun = nextRun.AddYears(Interval);
                        break;
                    default:
                        throw new InvalidOperationException();
                }
            }

            return nextRun;
        }

        /// <summary>
        /// Each teardown call has its own empty catch, so a failure in one still lets the later
        /// ones run. The finally clears the field in every case, which is what IsStarted checks.
        /// </summary>
        private void CloseTimer()
        {
            try
            {
                if (timer != null)
                {
                    try
                    {
                        timer.Enabled = false;
                    }
                    catch
                    {
                    }
                    try
                    {
                        timer.Stop();
                    }
                    catch
                    {
                    }
                    try
                    {
                        timer.Close();
                    }
                    catch
                    {
                    }
                    try
                    {
                        timer.Dispose();
                    }
                    catch
                    {
                    }
                }
            }
            finally
            {
                timer = null;
            }
        }

        /// <summary>
        /// Adds one step to LastRun, or to StartDate while RunCount is 0, so the first run comes
        /// one interval after StartDate rather than at it; Repeat None is the exception and uses
        /// StartDate itself. Example: Daily, Interval 2, StartDate 08:00 on day 1, RunCount 0 gives
        /// 08:00 on day 3. A result that is not in the future goes through Adjust.
        /// </summary>
        private DateTime GetNextRun()
        {
            DateTime result;
            DateTime lastRun = LastRun;
            if (RunCount == 0)
            {
                lastRun = StartDate;
            }

            switch (Repeat)
            {
                case RepeatTask.None:
                    result = StartDate;
                    break;
                case RepeatTask.Minutely:
                    result = lastRun.AddMinutes((double)Interval);
                    break;
                case RepeatTask.Hourly:
                    result = lastRun.AddHours((double)Interval);
                    break;
                case RepeatTask.Daily:
                    result = lastRun.AddDays((double)Interval);
                    break;
                case RepeatTask.Weekly:
                    result = lastRun.AddDays(7.0);
                    break;
                case RepeatTask.Monthly:
                    result = lastRun.AddMonths(Interval);
                    break;
                case RepeatTask.Yearly:
                    result = lastRun.AddYears(Interval);
                    break;
                default:
                    throw new InvalidOperationException();
            }
            DateTime now = DateTime.Now;
            if (now >= result)
            {
                result = Adjust(now, result);
            }

            return result;
        }

        /// <summary>
        /// The timer is one-shot and may fire before NextRun when the wait was capped by
        /// TenSeconds. An early firing therefore only re-arms for the remaining time, again capped.
        /// </summary>
        private void timer_Elapsed(object sender, System.Timers.ElapsedEventArgs e)
        {
            DateTime now = DateTime.Now;
            timer.Enabled = false;
            if (now < NextRun)
            {
                double ms = (NextRun - now).TotalMilliseconds;
                timer.Interval = (ms < TenSeconds ? ms : TenSeconds);
                timer.Enabled = true;
                Console.WriteLine("{0} was rescheduled: {1}", Name, timer.Interval);

            }
            else
            {
                // Set before Run so that a Stop call during the run returns without closing the
                // timer.
                IsRunning = true;

                try
                {
                    try
                    {
                        Run();
                        LastStatus = 0;
                    }
                    catch
                    {
                        // Any exception from Run is swallowed and recorded as LastStatus 1;
                        // success records 0.
                        LastStatus = 1;
                    }
                }
                finally
                {
                    // The finally updates RunCount and LastRun even when Run fails. The next due
                    // time is therefore computed from when this run ended, not from when it was
                    // scheduled. CloseTimer before Start replaces this timer with a fresh one.
                    ++RunCount;
                    IsRunning = false;
                    Console.WriteLine((now - LastRun).TotalSeconds);
                    LastRun = DateTime.Now;

                    CloseTimer();
                    Start();
                }
            }

        }

        /// <summary>
        /// Stop task.
        /// </summary>
        public void Stop()
        {
            // Stop is ignored while Run executes. Closed is not changed, so a later Start can
            // schedule again.
            if (IsRunning)
                return;

            CloseTimer();
        }

        /// <summary>
        /// Start task.
        /// </summary>
        public void Start()
        {
            // Once set, Closed is only cleared by restoring saved data through deserialization or
            // ReadFromXml.
            if (Closed)
                return;

            DateTime now = DateTime.Now;

            DateTime nextRun = this.GetNextRun();
            // A due time that is still not in the future after Adjust means the schedule cannot
            // advance, so the task closes.
            if (now >= nextRun)
            {
                Closed = true;
                return;
            }

            // With NeverEnd false, the task closes once the next due time passes EndDate; a due
            // time equal to EndDate still runs.
            if (!NeverEnd)
                if (nextRun > EndDate)
                {
                    Closed = true;
                    return;
                }

            this.NextRun = nextRun;

            Console.WriteLine(
                "Task '{0}' started. Last run: {2:HH:mm:ss}, Next run: {1:HH:mm:ss}.",
                Name, NextRun, LastRun);
            // The wait is recomputed from a fresh clock reading and capped; timer_Elapsed covers
            // any remainder.
            double mseconds = (nextRun - System.DateTime.Now).TotalMilliseconds;
            double imseconds = mseconds < TenSeconds ? mseconds : TenSeconds;

            timer = new System.Timers.Timer();
            timer.Interval = imseconds;
            timer.AutoReset = false;
            timer.Elapsed += new System.Timers.ElapsedEventHandler(timer_Elapsed);
            timer.Enabled = Enabled;

            timer.Start();
        }

        /// <summary>
        /// Executed when a task starts.
        /// </summary>
        public virtual void Run()
        {
        }

        /// <summary>
        /// Is started?
        /// </summary>
        /// <returns></returns>
        public bool IsStarted()
        {
            // True from Start until CloseTimer, including while Run executes, since the timer is
            // cleared only after Run returns. It is false after Start closes the task.
            return timer != null;
        }

        // ISerializable members
        /// <summary>
        /// ISerializable 
        /// </summary>
        /// <param name="info"></param>
        /// <param name="context"></param>
        public virtual void GetObjectData(SerializationInfo info, StreamingContext context)
        {
            // Enums are stored as int, so the order of RepeatTask members must stay fixed for
            // stored data to read back. NextRun, IsRunning and the timer are not written.
            info.AddValue("Repeat", (int)Repeat);
            info.AddValue("Interval", Interval);
            info.AddValue("StartDate", StartDate);
            info.AddValue("EndDate", EndDate);
            info.AddValue("NeverEnd", NeverEnd);
            info.AddValue("LastRun", LastRun);
            info.AddValue("LastStatus", LastStatus);
            info.AddValue("RunCount", RunCount);
            info.AddValue("Enabled", Enabled);
            info.AddValue("Closed", Closed);
            info.AddValue("Name", Name);
            info.AddValue("Description", Description);
            info.AddValue("ID", ID);
        }

        /// <summary>
        /// Save to stream.
        /// </summary>
        /// <param name="stm"></param>
        public virtual void ToStream(Stream stm)
        {
            // Flushes but does not close the stream; the caller keeps ownership of it.
            BinaryFormatter bf = new BinaryFormatter();
            bf.Serialize(stm, this);
            stm.Flush();
        }

        /// <summary>
        /// Save to file.
        /// </summary>
        /// <param name="filePath"></param>
        public void ToFile(string filePath)
        {
            // FileMode.Create replaces any existing file at the path.
            using (FileStream fs = new FileStream(filePath, FileMode.Create))
            {
                ToStream(fs);
            }
        }

        /// <summary>
        /// Returns a byte array.
        /// </summary>
        /// <returns></returns>
        public byte[] ToByteArray()
        {
            using (System.IO.MemoryStream ms = new System.IO.MemoryStream())
            {
                this.ToStream(ms);

                // ToArray copies the written bytes, so the array stays valid after the stream is
                // disposed.
                return ms.ToArray();
            }
        }

        /// <summary>
        /// Retrieves a instance from a stream.
        /// </summary>
        /// <param name="stm"></param>
        /// <returns></returns>
        public static Task FromStream(Stream stm)
        {
            // The binder resolves each type named in the data, and a non-Task type makes
            // Deserialize throw SerializationException. The as-cast gives null if the result is
            // not a Task.
            BinaryFormatter bf = new BinaryFormatter();
            bf.Binder = new TaskBinder();
            return bf.Deserialize(stm) as Task;
        }

        /// <summary>
        /// Lets the formatter build tasks only, so a file or registry value cannot make it create
        /// any other type.
        /// </summary>
        private class TaskBinder : SerializationBinder
        {
            public override Type BindToType(string assemblyName, string typeName)
            {
                // The type is resolved from both names together. A name that cannot be resolved,
                // or one outside the Task hierarchy, is rejected by throwing.
                Type type = Type.GetType(typeName + ", " + assemblyName);
                if (type == null || !typeof(Task).IsAssignableFrom(type))
                    throw new SerializationException("Not a task: " + typeName);
                return type;
            }
        }

        /// <summary>
        /// Retrieves a instance from a file.
        /// </summary>
        /// <param name="filePath"></param>
        /// <returns></returns>
        public static Task FromFile(string filePath)
        {
            using (FileStream fs = new FileStream(filePath, FileMode.Open, FileAccess.Read))
            {
                return Task.FromStream(fs);
            }
        }

        /// <summary>
        /// Stores a task in registry.
        /// </summary>
        /// <param name="path"></param>
        /// <param name="valueName"></param>
        /// <param name="localMachine"></param>
        public bool ToRegistry(string path, string valueName, bool localMachine)
        {
            Microsoft.Win32.RegistryKey key = null;
            try
            {
                // CreateSubKey opens the key and creates it if missing. Any exception, including
                // denied access, gives false, and the finally closes the key on every path.
                key = localMachine
                    ? Microsoft.Win32.Registry.LocalMachine.CreateSubKey(path)
                    : Microsoft.Win32.Registry.CurrentUser.CreateSubKey(path);
                if (key == null)
                    return false;
                key.SetValue(valueName, this.ToByteArray(), Microsoft.Win32.RegistryValueKind.Binary);
                return true;
            }
            catch
            {
                return false;
            }
            finally
            {
                if (key != null)
                {
                    key.Close();
                }
            }
        }

        /// <summary>
        /// Retrieves a instance from registry.
        /// </summary>
        public static Task FromRegistry(string path, string valueName, bool localMachine)
        {
            Microsoft.Win32.RegistryKey key = null;
            try
            {
                // Reading also uses CreateSubKey, so a missing key gets created. A missing value,
                // a non-binary value, or any failure while deserializing returns null instead of
                // throwing.
                key = localMachine
                    ? Microsoft.Win32.Registry.LocalMachine.CreateSubKey(path)
                    : Microsoft.Win32.Registry.CurrentUser.CreateSubKey(path);
                if (key == null)
                    return null;
                byte[] bytes = key.GetValue(valueName, null) as byte[];
                if (bytes == null)
                    return null;

                using (System.IO.MemoryStream ms = new System.IO.MemoryStream(bytes))
                {
                    return Task.FromStream(ms);
                }
            }
            catch
            {
                return null;
            }
            finally
            {
                if (key != null)
                {
                    key.Close();
                }
            }
        }

        #region IXmlDataObject Members

        /// <summary>
        /// Load a instance from a xml element.
        /// </summary>
        /// <param name="el"></param>
        public virtual void ReadFromXml(System.Xml.XmlElement el)
        {
            // Reads the same names WriteToXml writes. NextRun is left as it was, and Start
            // recomputes it.
            ElementRW e = new ElementRW(el);
            Repeat = (RepeatTask)e.GetInt32("Repeat");
            Interval = e.GetInt32("Interval");
            StartDate = e.GetDateTime("StartDate");
            EndDate = e.GetDateTime("EndDate");
            NeverEnd = e.GetBool("NeverEnd");
            LastRun = e.GetDateTime("LastRun");
            LastStatus = e.GetInt32("LastStatus");
            RunCount = e.GetInt32("RunCount");
            Enabled = e.GetBool("Enabled");
            Closed = e.GetBool("Closed");
            Name = e.GetString("Name");
            Description = e.GetString("Description");
            // If reading ID throws, a fresh GUID is assigned, as the deserialization constructor
            // does.
            try
            {
                ID = e.GetString("ID");
            }
            catch
            {
                ID = System.Guid.NewGuid().ToString();
            }
        }
        /// <summary>
        /// Save a instance in a xml.
        /// </summary>
        /// <param name="writer"></param>
        public virtual void WriteToXml(System.Xml.XmlWriter writer, bool writeElement)
        {
            // writeElement chooses which of the two element names is passed to ElementRW.
            using (ElementRW e = new ElementRW(writer, writeElement ? "stationery-refresh" : ""))
            {
                e.WriteInt32("Repeat", (int)Repeat);
                e.WriteInt32("Interval", Interval);
                e.WriteDateTime("StartDate", StartDate);
                e.WriteDateTime("EndDate", EndDate);
                e.WriteBool("NeverEnd", NeverEnd);
                e.WriteDateTime("LastRun", LastRun);
                e.WriteInt32("LastStatus", LastStatus);
                e.WriteInt32("RunCount", RunCount);
                e.WriteBool("Enabled", Enabled);
                e.WriteBool("Closed", Closed);
                e.WriteString("Name", Name);
                e.WriteString("Description", Description);
                e.WriteString("ID", ID);
            }
        }

        #endregion
   }

    /// <summary>
    /// How often a task repeats.
    /// </summary>
    public enum RepeatTask
    {
        /// <summary>
        /// The numeric values, counting from 0, are what GetObjectData and WriteToXml store.
        /// Inserting or reordering members changes how saved tasks are read.
        /// </summary>
        None,
        Minutely,
        Hourly,
        Daily,
        Weekly,
        Monthly,
        Yearly
    }
}
