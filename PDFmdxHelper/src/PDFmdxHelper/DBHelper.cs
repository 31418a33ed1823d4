/*
 * Wraps one SQL Server connection and runs schema and data commands against it: listing tables and
 * columns, creating, altering, clearing and dropping tables, and inserting log and data rows.
 * Connect opens the connection that every other method reuses, and each query method skips its
 * work when no connection object exists. Database failures are caught inside each method: the
 * message is copied into lastError and failure shows up as a false return or an empty array, so
 * callers read GetLasterror after such a result. Table and column names are spliced into SQL
 * inside square brackets after EscapeName, while values travel as command parameters.
 */
using System;
using System.Collections.Generic;
using System.Linq;

using System.Data.SqlClient;
using System.IO;


namespace PDFmdxHelper
{
    /// <summary>
    /// Holds at most one connection object at a time; Connect assigns it and Dispose closes it, so
    /// a using block releases the connection through Dispose.
    /// </summary>
    public class DBHelper : IDisposable
    {
        /// <summary>
        /// Null until Connect runs; every query method checks it and does nothing when it is null.
        /// </summary>
        private SqlConnection connection = null;

        /// <summary>
        /// Disconenct and GetTables clear this first; the other methods only overwrite it on
        /// failure, so an earlier message can remain after a later success and should be read right
        /// after a failing call.
        /// </summary>
        private string lastError = "";

        /// <summary>
        /// Returns the message set by the last failing call, or an empty string if nothing was
        /// recorded since the last clear.
        /// </summary>
        public string GetLasterror()
        {
            return lastError;
        }

        /// <summary>
        /// Doubles every closing bracket so a name stays inside one bracket-quoted identifier; for
        /// example a]b becomes a]]b and is written as [a]]b]. A null name comes back as null, and
        /// string concatenation then turns it into empty brackets.
        /// </summary>
        private static string EscapeName(string name)
        {
            return name == null ? name : name.Replace("]", "]]");
        }


        /// <summary>
        /// Builds the connection string from its parts and opens it, returning false with lastError
        /// set when opening fails. User ID and password are only set when integratedSecurity is
        /// false, so with Windows authentication the userId and password arguments are ignored.
        /// </summary>
        public bool Connect(string dataSource, string initialCatalog, bool integratedSecurity, string userId = "", string password = "")
        {
            var bld = new SqlConnectionStringBuilder();
            bld.DataSource = dataSource;
            bld.InitialCatalog = initialCatalog;
            bld.IntegratedSecurity = integratedSecurity;
            if(!integratedSecurity)
            {
                bld.UserID = userId;
                bld.Password = password;
            }

            try
            {
                // The field is assigned before Open, so when Open throws it still holds the
                // unopened connection and later methods run their commands and record the
                // resulting error.
                connection = new SqlConnection(bld.ToString());
                connection.Open();
            }
            catch (Exception ex)
            {
                lastError = ex.Message;
                return false;
            }

            return true;
        }

        /// <summary>
        /// Closes and disposes the current connection, keeping any failure message in lastError
        /// instead of throwing.
        /// </summary>
        public void Disconenct()
        {
            lastError = "";
            if (connection != null)
            {
                try
                {
                    // The inner try lets Dispose still run when Close fails; the outer catch
                    // covers a failure in Dispose itself.
                    try { connection.Close(); } catch (Exception ex) { lastError = ex.Message; }
                    connection.Dispose();
                }
                catch (Exception ex) { lastError = ex.Message; }
            }
        }
        
        /// <summary>
        /// Lets a using block release the connection through Disconenct.
        /// </summary>
        public void Dispose()
        {
            Disconenct();
        }
        
        
        /// <summary>
        /// Lists every name in INFORMATION_SCHEMA.TABLES, which covers views as well as tables. An
        /// empty array with an empty lastError means no connection; an empty array with a message
        /// means the query failed.
        /// </summary>
        public string[] GetTables()
        {
            lastError = "";


            List<string> lst = new List<string>();

            if (connection != null)
            {
                try
                {
                    using (SqlCommand cmd = new SqlCommand("SELECT TABLE_NAME FROM INFORMATION_SCHEMA.TABLES", connection))
                    {
                        using (SqlDataReader reader = cmd.ExecuteReader())
                        {
                            while (reader.Read())
                            {
                                lst.Add((string)reader["TABLE_NAME"]);
                            }
                        }
                    }
                }
                catch (Exception ex)
                {
                    lastError = ex.Message;
                }
            }

            return lst.ToArray();
        }

        /// <summary>
        /// Creates a table holding only an auto-incrementing ID primary key; data columns are added
        /// afterwards with AddColumn. With no connection it does nothing and returns true.
        /// </summary>
        public bool CreateTable(string tableName)
        {
            bool res = true;
            if (connection != null)
            {
                try
                {
                    using (SqlCommand cmd = new SqlCommand("CREATE TABLE [" + EscapeName(tableName) + "](ID int IDENTITY(1,1) PRIMARY KEY)", connection))
                    {
                        cmd.ExecuteNonQuery();
                    }
                }
                catch (Exception ex)
                {
                    lastError = ex.Message;
                    res = false;
                }
            }

            return res;
        }

        /// <summary>
        /// Returns the table's column names except ID, the identity key that CreateTable and
        /// CreateLog add, so callers see only data columns.
        /// </summary>
        public string[] GetColumns(string tableName)
        {
            List<string> lst = new List<string>();

            if (connection != null)
            {
                try
                {
                    using (SqlCommand cmd = new SqlCommand("SELECT COLUMN_NAME FROM INFORMATION_SCHEMA.COLUMNS WHERE TABLE_NAME=@tableName", connection))
                    {
                        // The name is passed as a parameter, so no escaping is needed; a null name
                        // is sent as an empty string and matches no rows.
                        cmd.Parameters.AddWithValue("@tableName", tableName ?? "");
                        using (SqlDataReader reader = cmd.ExecuteReader())
                        {
                            while (reader.Read())
                            {
                                string colName = (string)reader["COLUMN_NAME"];
                                // The comparison is case-sensitive, so a column named id or Id is
                                // still returned.
                                if (colName != "ID") lst.Add(colName);
                            }
                        }
                    }
                }
                catch (Exception ex)
                {
                    lastError = ex.Message;
                }
            }

            return lst.ToArray();
        }

        /// <summary>
        /// Makes sure a log table with the columns WriteLog inserts exists. When exactly one table
        /// of that name is found, its columns are scanned, the checked columns that are missing are
        /// added, DateTime and Seconds are dropped if present, and the method returns true. When
        /// the count is not 1, it creates the table with the full layout below.
        /// </summary>
        public bool CreateLog(string tableName)
        {
            bool res = true;
            if (connection != null)
            {
                try
                {
                    // Counts tables of that name across all schemas of the current database.
                    using (SqlCommand cmd = new SqlCommand("SELECT COUNT(*) FROM INFORMATION_SCHEMA.TABLES WHERE TABLE_NAME = @tableName", connection))
                    {
                        cmd.Parameters.AddWithValue("@tableName", tableName ?? "");
                        // COUNT(*) comes back as a boxed int, so the cast is exact; a count of 0
                        // or of more than 1 skips the upgrade.
                        if ((int)cmd.ExecuteScalar() == 1)
                        {
                            // One flag per checked column; a flag still false after the scan leads
                            // to an ALTER TABLE that adds that column, while a true hasDateTime or
                            // hasSeconds leads to a drop.
                            bool hasErrorCode = false;

                            bool hasInputPath = false;
                            bool hasInputFileName = false;
                            bool hasInputFolder = false;
                            bool hasOutputPath = false;
                            bool hasOutputFileName = false;
                            bool hasOutputFolder = false;

                            bool hasStartTime = false;
                            bool hasEndTime = false;
                            bool hasSeconds = false;
                            bool hasProcessingTime = false;
                            bool hasDateTime = false;

                            bool hasJobID = false;

                            using (SqlCommand cmd1 = new SqlCommand("SELECT COLUMN_NAME FROM INFORMATION_SCHEMA.COLUMNS WHERE TABLE_NAME=@tableName", connection))
                            {
                                cmd1.Parameters.AddWithValue("@tableName", tableName ?? "");
                                using (SqlDataReader reader = cmd1.ExecuteReader())
                                {
                                    while (reader.Read())
                                    {
                                        // Both sides are lowered, so the match ignores case; a
                                        // column stored as jobid still sets hasJobID and is not
                                        // added a second time.
                                        string colName = ((string)reader["COLUMN_NAME"]).ToLower();

                                        if (colName == "ErrorCode".ToLower()) hasErrorCode = true;

                                        if (colName == "InputPath".ToLower()) hasInputPath = true;
                                        if (colName == "InputFileName".ToLower()) hasInputFileName = true;
                                        if (colName == "InputFolder".ToLower()) hasInputFolder = true;
                                        if (colName == "OutputPath".ToLower()) hasOutputPath = true;
                                        if (colName == "OutputFileName".ToLower()) hasOutputFileName = true;
                                        if (colName == "OutputFolder".ToLower()) hasOutputFolder = true;

                                        if (colName == "StartTime".ToLower()) hasStartTime = true;
                                        if (colName == "EndTime".ToLower()) hasEndTime = true;
                                        if (colName == "Seconds".ToLower()) hasSeconds = true;
                                        if (colName == "ProcessingTime".ToLower()) hasProcessingTime = true;
                                        if (colName == "DateTime".ToLower()) hasDateTime = true;

                                        if (colName == "JobID".ToLower()) hasJobID = true;
                                    }
                                }

                                // Each missing column gets its own ALTER TABLE, with TEXT for
                                // paths, DATETIME for times, NUMERIC(8,2) for ProcessingTime and
                                // Int for codes, matching the types in the CREATE TABLE further
                                // down.
                                if (!hasErrorCode)
                                {
                                    using (SqlCommand cmd2 = new SqlCommand("ALTER TABLE [" + EscapeName(tableName) + "] ADD [ErrorCode] Int", connection))
                                    {
                                        cmd2.ExecuteNonQuery();
                                    }
                                }

                                if (!hasInputPath)
                                {
                                    using (SqlCommand cmd2 = new SqlCommand("ALTER TABLE [" + EscapeName(tableName) + "] ADD [InputPath] Text", connection))
                                    {
                                        cmd2.ExecuteNonQuery();
                                    }
                                }
                                if (!hasInputFileName)
                                {
                                    using (SqlCommand cmd2 = new SqlCommand("ALTER TABLE [" + EscapeName(tableName) + "] ADD [InputFileName] Text", connection))
                                    {
                                        cmd2.ExecuteNonQuery();
                                    }
                                }
                                if (!hasInputFolder)
                                {
                                    using (SqlCommand cmd2 = new SqlCommand("ALTER TABLE [" + EscapeName(tableName) + "] ADD [InputFolder] Text", connection))
                                    {
                                        cmd2.ExecuteNonQuery();
                                    }
                                }
                                if (!hasOutputPath)
                                {
                                    using (SqlCommand cmd2 = new SqlCommand("ALTER TABLE [" + EscapeName(tableName) + "] ADD [OutputPath] Text", connection))
                                    {
                                        cmd2.ExecuteNonQuery();
                                    }
                                }
                                if (!hasOutputFileName)
                                {
                                    using (SqlCommand cmd2 = new SqlCommand("ALTER TABLE [" + EscapeName(tableName) + "] ADD [OutputFileName] Text", connection))
                                    {
                                        cmd2.ExecuteNonQuery();
                                    }
                                }
                                if (!hasOutputFolder)
                                {
                                    using (SqlCommand cmd2 = new SqlCommand("ALTER TABLE [" + EscapeName(tableName) + "] ADD [OutputFolder] Text", connection))
                                    {
                                        cmd2.ExecuteNonQuery();
                                    }
                                }

                                if (!hasStartTime)
                                {
                                    using (SqlCommand cmd2 = new SqlCommand("ALTER TABLE [" + EscapeName(tableName) + "] ADD [StartTime] DATETIME", connection))
                                    {
                                        cmd2.ExecuteNonQuery();
                                    }
                                }
                                if (!hasEndTime)
                                {
                                    using (SqlCommand cmd2 = new SqlCommand("ALTER TABLE [" + EscapeName(tableName) + "] ADD [EndTime] DATETIME", connection))
                                    {
                                        cmd2.ExecuteNonQuery();
                                    }
                                }
                                if (!hasProcessingTime)
                                {
                                    using (SqlCommand cmd2 = new SqlCommand("ALTER TABLE [" + EscapeName(tableName) + "] ADD [ProcessingTime] NUMERIC (8,2)", connection))
                                    {
                                        cmd2.ExecuteNonQuery();
                                    }
                                }
                                // JobName and JobDescription are not scanned on their own: they
                                // are added together with JobID whenever JobID is missing.
                                if (!hasJobID)
                                {
                                    using (SqlCommand cmd2 = new SqlCommand("ALTER TABLE [" + EscapeName(tableName) + "] ADD [JobID] Int", connection))
                                    {
                                        cmd2.ExecuteNonQuery();
                                    }
                                    using (SqlCommand cmd2 = new SqlCommand("ALTER TABLE [" + EscapeName(tableName) + "] ADD [JobName] Text", connection))
                                    {
                                        cmd2.ExecuteNonQuery();
                                    }
                                    using (SqlCommand cmd2 = new SqlCommand("ALTER TABLE [" + EscapeName(tableName) + "] ADD [JobDescription] Text", connection))
                                    {
                                        cmd2.ExecuteNonQuery();
                                    }
                                }

                                // Drops run after all the adds and only for columns the scan
                                // found, so a table without DateTime or Seconds issues no DROP.
                                if (hasDateTime)
                                {
                                    using (SqlCommand cmd2 = new SqlCommand("ALTER TABLE [" + EscapeName(tableName) + "] DROP COLUMN DateTime", connection))
                                    {
                                        cmd2.ExecuteNonQuery();
                                    }
                                }
                                if (hasSeconds)
                                {
                                    using (SqlCommand cmd2 = new SqlCommand("ALTER TABLE [" + EscapeName(tableName) + "] DROP COLUMN Seconds", connection))
                                    {
                                        cmd2.ExecuteNonQuery();
                                    }
                                }
                            }

                            // Returning here ends the method after an upgrade, so the CREATE TABLE
                            // below is not run on this path.
                            return true;
                        }
                    }
                }
                catch (Exception ex)
                {
                    lastError = ex.Message;
                    res = false;
                }

                // Reached when the count was not 1; a failure here overwrites lastError and leaves
                // res false.
                try
                {
                    // The freshly created table holds every column that WriteLog inserts,
                    // including JobID, JobName and JobDescription.
                    string sqlcode = "CREATE TABLE [" + EscapeName(tableName) + "](ID int IDENTITY(1,1) PRIMARY KEY, PROCESS_ID INT, WsName TEXT, UserName TEXT, Template TEXT, Layout TEXT, Status TEXT, InputPath TEXT, InputFileName TEXT, InputFolder TEXT, OutputPath TEXT, OutputFileName TEXT, OutputFolder TEXT, ErrorMessage TEXT, StartTime DATETIME, EndTime DATETIME, ProcessingTime NUMERIC (8,2), ErrorCode INT, JobID INT, JobName TEXT, JobDescription TEXT)";
                    using (SqlCommand cmd = new SqlCommand(sqlcode, connection))
                    {
                        cmd.ExecuteNonQuery();
                    }
                }
                catch (Exception ex)
                {
                    lastError = ex.Message;
                    res = false;
                }

            }

            return res;
        }
        
        /// <summary>
        /// Adds a column of type TEXT; AddData writes only string values, so user data columns are
        /// created with this text type.
        /// </summary>
        public bool AddColumn(string tableName, string columnName)
        {
            bool res = true;
            if (connection != null)
            {
                try
                {
                    using (SqlCommand cmd = new SqlCommand("ALTER TABLE [" + EscapeName(tableName) + "] ADD [" + EscapeName(columnName) + "] Text", connection))
                    {
                        cmd.ExecuteNonQuery();
                    }
                }
                catch (Exception ex)
                {
                    lastError = ex.Message;
                    res = false;
                }
            }

            return res;
        }

        /// <summary>
        /// Drops one column; a SQL Server error such as an unknown column name is kept in lastError
        /// and gives false.
        /// </summary>
        public bool RemoveColumn(string tableName, string columnName)
        {
            bool res = true;
            if (connection != null)
            {
                try
                {
                    using (SqlCommand cmd = new SqlCommand("ALTER TABLE [" + EscapeName(tableName) + "] DROP COLUMN [" + EscapeName(columnName) + "]", connection))
                    {
                        cmd.ExecuteNonQuery();
                    }
                }
                catch (Exception ex)
                {
                    lastError = ex.Message;
                    res = false;
                }
            }

            return res;
        }

        /// <summary>
        /// Deletes every row but keeps the table and its columns; DELETE does not reseed the
        /// IDENTITY counter, so new IDs continue after the last one used.
        /// </summary>
        public bool ClearData(string tableName)
        {
            bool res = true;
            if (connection != null)
            {
                try
                {
                    using (SqlCommand cmd = new SqlCommand("DELETE FROM [" + EscapeName(tableName) + "]", connection))
                    {
                        cmd.ExecuteNonQuery();
                    }
                }
                catch (Exception ex)
                {
                    lastError = ex.Message;
                    res = false;
                }
            }

            return res;
        }

        /// <summary>
        /// Inserts one log row into a table prepared by CreateLog. The caller supplies start and
        /// end times, and the method derives the duration and splits both paths into file name and
        /// folder.
        /// </summary>
        public bool WriteLog(string tableName, int errCode, int id, DateTime dt1, DateTime dt2, string ws, string user, string temp, string lay, string status, string inPath, string erPath, string msg, int jobID, string jobName, string jobDesc)
        {
            bool res = true;
            if (connection != null)
            {
                try
                {
                    // Parameters @p1 to @p20 match the column list by position, so moving a column
                    // here means moving its AddWithValue below to the same place.
                    string sqlcode = "INSERT INTO [" + EscapeName(tableName) + "](PROCESS_ID, StartTime, EndTime, ProcessingTime, WsName, UserName, Template, Layout, Status, InputPath, InputFileName, InputFolder, OutputPath, OutputFilename, OutputFolder, ErrorMessage, ErrorCode, JobID, JobName, JobDescription) VALUES(@p1, @p2, @p3, @p4, @p5, @p6, @p7, @p8, @p9, @p10, @p11, @p12, @p13, @p14, @p15, @p16, @p17, @p18, @p19, @p20)";

                    using (SqlCommand cmd = new SqlCommand(sqlcode, connection))
                    {
                        cmd.Parameters.AddWithValue("p1", id);
                        cmd.Parameters.AddWithValue("p2", dt1);
                        cmd.Parameters.AddWithValue("p3", dt2);
                        // Duration in seconds; a start of 10:00:00 and an end of 10:01:30.5 give
                        // 90.5, which fits the NUMERIC(8,2) column. An end before the start gives
                        // a negative value.
                        cmd.Parameters.AddWithValue("p4", (dt2 - dt1).TotalSeconds);
                        cmd.Parameters.AddWithValue("p5", ws);
                        cmd.Parameters.AddWithValue("p6", user);
                        cmd.Parameters.AddWithValue("p7", temp);
                        cmd.Parameters.AddWithValue("p8", lay);
                        cmd.Parameters.AddWithValue("p9", status);
                        cmd.Parameters.AddWithValue("p10", inPath);
                        // For an inPath of C:\in\a.pdf this stores a, the name without folder or
                        // extension.
                        cmd.Parameters.AddWithValue("p11", Path.GetFileNameWithoutExtension(inPath));
                        // Stores C:\in for that example; an empty or null path, or a root path for
                        // which GetDirectoryName returns null, gives an empty string.
                        cmd.Parameters.AddWithValue("p12", string.IsNullOrEmpty(inPath) ? "" : Path.GetDirectoryName(inPath) ?? "");
                        // erPath fills the Output columns and is split into name and folder the
                        // same way as inPath.
                        cmd.Parameters.AddWithValue("p13", erPath);
                        cmd.Parameters.AddWithValue("p14", Path.GetFileNameWithoutExtension(erPath));
                        cmd.Parameters.AddWithValue("p15", string.IsNullOrEmpty(erPath) ? "" : Path.GetDirectoryName(erPath) ?? "");
                        cmd.Parameters.AddWithValue("p16", msg);
                        cmd.Parameters.AddWithValue("p17", errCode);
                        cmd.Parameters.AddWithValue("p18", jobID);
                        cmd.Parameters.AddWithValue("p19", jobName);
                        cmd.Parameters.AddWithValue("p20", jobDesc);

                        cmd.ExecuteNonQuery();
                    }
                }
                catch (Exception ex)
                {
                    lastError = ex.Message;
                    res = false;
                }
            }

            return res;
        }

        /// <summary>
        /// Inserts one row whose column names are the dictionary keys and whose values are the
        /// dictionary values, with every %PROCESS_ID% in a value replaced by id. An empty
        /// dictionary returns false before the connection is checked, since an INSERT needs at
        /// least one column.
        /// </summary>
        public bool AddData(string tableName, Dictionary<string, string> columnData, int id)
        {
            if (columnData.Count == 0) return false;
            bool res = true;
            if (connection != null)
            {
                try
                {
                    // The keys are enumerated three times, for names, placeholders and values; the
                    // dictionary is not changed in between, so the nth column pairs with @pn.
                    string sqlcode = "INSERT INTO [" + EscapeName(tableName) + "](";
                    foreach (string key in columnData.Keys)
                    {
                        sqlcode += "[" + EscapeName(key) + "],";
                    }
                    // Trim removes the comma after the last name; for keys Name and Ref the text
                    // is now INSERT INTO [T]([Name],[Ref]) VALUES(.
                    sqlcode = sqlcode.Trim(',') + ") VALUES(";
                    int cnt = 1;
                    foreach (string key in columnData.Keys)
                    {
                        sqlcode += "@p" + cnt.ToString() + ",";
                        cnt++;
                    }
                    sqlcode = sqlcode.Trim(',') + ")";

                    using (SqlCommand cmd = new SqlCommand(sqlcode, connection))
                    {
                        cnt = 1;
                        foreach (string key in columnData.Keys)
                        {
                            // For id 42 a value of %PROCESS_ID%-7 is stored as 42-7; values
                            // without the marker pass through as given.
                            cmd.Parameters.AddWithValue("@p" + cnt.ToString(), columnData[key].Replace("%PROCESS_ID%", id.ToString()));
                            cnt++;
                        }

                        cmd.ExecuteNonQuery();
                    }
                }
                catch (Exception ex)
                {
                    lastError = ex.Message;
                    res = false;
                }
            }

            return res;
        }
        
        /// <summary>
        /// Drops the table with all its data; with no connection it does nothing and returns true.
        /// </summary>
        public bool RemoveTable(string tableName)
        {
            bool res = true;
            if (connection != null)
            {
                try
                {
                    using (SqlCommand cmd = new SqlCommand("DROP TABLE [" + EscapeName(tableName) + "]", connection))
                    {
                        cmd.ExecuteNonQuery();
                    }
                }
                catch (Exception ex)
                {
                    lastError = ex.Message;
                    res = false;
                }
            }

            return res;
        }
    }
}
