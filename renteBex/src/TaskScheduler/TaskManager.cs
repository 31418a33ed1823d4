/*
 * Keeps an in-memory list of Task objects mirrored as "<ID>.task" files in one folder. The
 * constructor can load them from that folder, and Dispose can save them back; the static AutoLoad
 * and AutoSave flags decide this and are shared by every instance. Start and Stop pass to all
 * tasks, guarded by a started flag. AddTask and DeleteTask keep the list, the files and the
 * running state in step.
 */
using System;
using System.Collections.Generic;
using System.IO;

namespace TaskScheduler
{
    public class TaskManager : IDisposable
    {
        public string TasksFolder { get; private set; }

        /// <summary>
        /// Shared by all instances; checked on Dispose and on each AddTask.
        /// </summary>
        public static bool AutoSave { get; set; }

        /// <summary>
        /// Read only inside the constructor, so it must be set before a TaskManager is created.
        /// </summary>
        public static bool AutoLoad { get; set; }

        /// <summary>
        /// Both flags default to true.
        /// </summary>
        static TaskManager()
        {
            AutoSave = true;
            AutoLoad = true;
        }

        List<Task> tasks;

        public TaskManager(string tasksFolder)
        {
            tasks = new List<Task>();
            this.TasksFolder = tasksFolder;
            // A null or empty folder falls back to the entry assembly's directory; CodeBase is a
            // URI, so Uri.LocalPath turns it into a file path first.
            if (string.IsNullOrEmpty(TasksFolder))
            {
                TasksFolder = Path.GetDirectoryName(
                    new Uri(System.Reflection.Assembly.GetEntryAssembly().CodeBase).LocalPath);
            }
            if (AutoLoad)
            {
                ReadTasks();
            }
        }

        public TaskManager()
            : this("")
        {
        }

        public void Dispose()
        {
            if (AutoSave)
            {
                SaveTasks();
            }
        }

        public void ReadTasks()
        {
            // Clearing first makes a reload replace the list rather than add duplicates; files
            // that fail to parse are skipped without notice.
            tasks.Clear();
            foreach(string filePath in Directory.GetFiles(TasksFolder, "*.task"))
            {
                try
                {
                    Task task = Task.FromFile(filePath);
                    tasks.Add(task);
                }
                catch
                {
                }
            }
        }

        public void SaveTask(Task task)
        {
            // For example, ID "job1" gives "<TasksFolder>\job1.task"; an existing file with that
            // name is overwritten.
            string filePath = Path.Combine(TasksFolder, task.ID + ".task");
            task.ToFile(filePath);
        }

        public void SaveTasks()
        {
            foreach (Task task in tasks)
            {
                SaveTask(task);
            }
        }

        bool started = false;

        public void Start()
        {
            if (started)
                return;
            try
            {
                foreach(Task task in tasks)
                {
                    task.Start();
                }
            }
            finally
            {
                // Set in finally, so if one task's Start throws, the manager still counts as
                // started and a later Start returns early without starting the remaining tasks.
                started = true;
            }
        }

        public void Stop()
        {
            if (!started)
                return;
            try
            {
                foreach (Task task in tasks)
                {
                    task.Stop();
                }
            }
            finally
            {
                // Same rule as Start: a throwing Stop still leaves the manager marked stopped.
                started = false;
            }
        }

        public void AddTask(Task task)
        {
            // Uniqueness is by ID, ignoring case, through GetTask.
            if (GetTask(task.ID) != null)
                throw new InvalidOperationException("The task already exists");
            tasks.Add(task);
            // A task added while running starts at once, so it matches the others.
            if (started)
                task.Start();
            if (AutoSave)
            {
                SaveTask(task);
            }
        }

        public void DeleteTask(Task task)
        {
            try
            {
                string filePath = Path.Combine(TasksFolder, task.ID + ".task");
                // The file is deleted before list membership is checked, so a task that is not in
                // the list still loses its file and the call then throws.
                if (File.Exists(filePath))
                    File.Delete(filePath);
                if (tasks.Remove(task))
                {
                    try
                    {
                        // A Stop failure is ignored so that removal still completes.
                        task.Stop();
                    }
                    catch
                    {
                    }
                }
                else
                    throw new Exception("The task does not exists");
            }
            catch (Exception ex)
            {
                // Every failure, including the not-found case, is rethrown wrapped with the cause
                // as inner exception.
                throw new Exception("Failed to delete the task", ex);
            }
        }

        public Task GetTask(string id)
        {
            // Both sides are lowercased, so "Job1" matches "JOB1"; returns the first match or
            // null.
            return tasks.Find(delegate(Task task)
            {
                if (task.ID.ToLower() == id.ToLower())
                    return true;
                else
                    return false;
            });
        }

        public Task GetTaskByName(string name)
        {
            // Same case-insensitive first-match rule as GetTask, applied to Name.
            return tasks.Find(delegate(Task task)
            {
                if (task.Name.ToLower() == name.ToLower())
                    return true;
                else
                    return false;
            });
        }
    }
}
