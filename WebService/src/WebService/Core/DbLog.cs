/*
 * Opens connections to either SQL Server or a SQL Server Compact database file, and creates or
 * extends the tables for the file log, jobs and WCF users. DbLog keeps one connection string and
 * hands out a new MyDbConnection for each unit of work, which the caller disposes through using.
 * BuildSchema fills a shared dictionary of upper-cased table names to upper-cased column names
 * from INFORMATION_SCHEMA. CreateJobsTable rereads that dictionary between steps to decide which
 * create table and alter table statements still need to run. Schema statements sit in empty catch
 * blocks, so a failing one, such as creating an existing table, is skipped and the rest still run.
 */
using System;
using System.Data;
using System.Data.SqlClient;
using System.Data.SqlServerCe;
using System.Data.Common;
using System.Collections.Generic;
using System.Runtime.CompilerServices;
namespace WebService.Core
{
	/// <summary>
	/// Wraps one opened DbConnection whose provider is chosen from the connection string, and owns
	/// it until Dispose.
	/// </summary>
	public class MyDbConnection : IDisposable
	{
		/// <summary>
		/// Synchronized locks on this instance for the call. A case-insensitive search for "Initial
		/// Catalog" picks SQL Server when found; otherwise the string is treated as a SQL Server
		/// Compact one. The connection is open before the constructor returns.
		/// </summary>
		[MethodImpl(MethodImplOptions.Synchronized)]
		private void InitConnection(string connectionString)
		{
			if(connection == null)
			{
				if(connectionString.ToLower().IndexOf("Initial Catalog".ToLower())>=0)
				{
					connection = new SqlConnection(connectionString);
				}
				else
				{
					connection = new SqlCeConnection(connectionString);
				}
				try
				{
					connection.Open();    
				}
				catch (SqlCeInvalidDatabaseFormatException)
				{
					// A Compact file in an older format fails to open with this exception.
					// SqlCeEngine.Upgrade upgrades the file, and the open is retried once, so a
					// second failure reaches the caller.
					using(SqlCeEngine engine = new SqlCeEngine(connectionString))
					{
						engine.Upgrade();
					}
					connection.Open();
				}
			}
		}
		/// <summary>
		/// Set only by InitConnection and never null once the constructor has returned.
		/// </summary>
		private DbConnection connection = null;
		public MyDbConnection(string connectionString)
		{
			InitConnection(connectionString);
		}
		/// <summary>
		/// Disposing the wrapper disposes the connection, so each MyDbConnection belongs in a using
		/// block as DbLog uses it.
		/// </summary>
		public void Dispose()
		{
			connection.Dispose();
		}
		public DbCommand CreateCommand()
		{
			return connection.CreateCommand();
		}
		public DbConnection GetConnection()
		{return connection;}
		public DbTransaction BeginTransaction()
		{return connection.BeginTransaction();}
		/// <summary>
		/// The command's own CreateParameter yields a parameter of the matching provider type. The
		/// name is used as given, including its "@" prefix, and the parameter is not yet added to
		/// the command.
		/// </summary>
		public DbParameter CreateParam(DbCommand cmd, string name, object value)
		{
			DbParameter param = cmd.CreateParameter();
			param.ParameterName = name;
			param.Value = value;
			return param;
		}
		public void AddParameter(DbCommand cmd, string name, object value)
		{
			cmd.Parameters.Add(CreateParam(cmd, name, value));
		}
	}
	public class DbLog
	{
		/// <summary>
		/// A value containing "initial catalog" in any case is a full SQL Server connection string
		/// and is returned unchanged. Anything else is a Compact file path, so "log.sdf" becomes
		/// "Data Source=log.sdf". InitConnection uses the same test, so both agree on the provider.
		/// </summary>
		public string GetConnectionString()
		{
			if(databaseFile.ToLower().IndexOf("initial catalog")>=0)
				return databaseFile;	
			string conn = "Data Source=" + databaseFile;
			return conn;		
		}
		public MyDbConnection GetConnection()
		{ 
			string connectionString = GetConnectionString();          
			return new MyDbConnection(connectionString);          
		}
		private string databaseFile = "";
		public DbLog(string databaseFile)
		{
			this.databaseFile = databaseFile;
		}
		/// <summary>
		/// Filled by BuildSchema and read by CreateJobsTable: upper-cased table name to the
		/// upper-cased names of its columns.
		/// </summary>
		private Dictionary<string, List<string>> schema = new Dictionary<string, List<string>>();
		/// <summary>
		/// Rebuilds the cache from scratch over one connection in two passes: all table names
		/// first, then one parameterised column query per table. Any exception is swallowed, so
		/// after a failure the cache may hold part of the schema or nothing.
		/// </summary>
		internal void BuildSchema()
		{
			try
			{
				schema.Clear();
				using(MyDbConnection conn = GetConnection())
				{
					string sql = "select TABLE_NAME from INFORMATION_SCHEMA.TABLES";
					using(DbCommand cmd = conn.CreateCommand())
					{
						cmd.CommandText = sql; 
						using(DbDataReader r = cmd.ExecuteReader())
						{
							while(r.Read())
							{
								string s = r.GetString(0);
								// Upper-casing lets lookups such as "JOBS" match however the table
								// was named. Two names differing only in case would make Add throw
								// and end the rebuild early.
								schema.Add(s.ToUpper(), new List<string>());
							}
						}
					}
					// The table reader is disposed before this loop, so new commands can run on
					// the same connection. Only the lists change here, not the dictionary, which
					// keeps the enumeration valid.
					foreach(KeyValuePair<string, List<string>> pair in schema)
					{
						sql = "select COLUMN_NAME from INFORMATION_SCHEMA.COLUMNS WHERE TABLE_NAME=@tableName";
						using(DbCommand cmd = conn.CreateCommand())
						{
							cmd.CommandText = sql; 
							conn.AddParameter(cmd, "@tableName", pair.Key);
							using(DbDataReader r = cmd.ExecuteReader())
							{
								while(r.Read())
								{
									string s = r.GetString(0);
									pair.Value.Add(s.ToUpper());
								}
							}
						}
					}
				}
			}
			catch
			{
			}
		}
		/// <summary>
		/// Creates Log, Jobs and WCFUsers with their full column sets, plus an index on
		/// Jobs.JobGuid. Each statement has its own try, so an existing table skips only that
		/// statement. Opening the first connection is outside any try.
		/// </summary>
		public void CreateTables()
		{
			string sql = @"create table Log
(
	ID int not null identity primary key,
	SrcFilePath nvarchar(256) not null,
	DstFilePath nvarchar(256) not null,
	RenamedDstFilePath nvarchar(256) not null,
	ArchiveFilePath nvarchar(256) not null,
	ErrorFilePath nvarchar(256) not null,
	FolderName nvarchar(256) not null,
	FolderPath nvarchar(256) not null,
	EngineID nvarchar(100) not null,
	Errors nvarchar(4000) not null,
	Messages nvarchar(4000) not null,
	Status int not null,
	StartDate datetime not null,
	EndDate datetime not null
)";
			string sql2 = @"create table Jobs
(
	JobID int not null identity primary key,
	DateCreated datetime not null,
	DateProcessed datetime not null,
	SrcFilePath nvarchar(256) not null,
	StatusCode int not null,
	OutExts nvarchar(256) not null,
	SettingsName nvarchar(256) not null,
	DateProcessingStarted datetime not null,
	PageCount int not null,
	JobGuid uniqueidentifier not null,
	JobLabel nvarchar(256) not null,
	ErrorDesc nvarchar(1024) not null,
	UserName nvarchar(256) not null,
	Priority int not null
)";
			string sql3 = @"create table WCFUsers 
(
	UserID int not null identity primary key,
	UserName nvarchar(64) not null,
	Password nvarchar(64) not null,
	Rights int not null
)";
			using(MyDbConnection conn = GetConnection())
			{
				using(DbCommand cmd = conn.CreateCommand())
				{
					try
					{
						// One command object is reused by replacing CommandText for each
						// statement.
						cmd.CommandText = sql; 
						cmd.ExecuteNonQuery();
					}
					catch{}
					try
					{
						cmd.CommandText = sql2; 
						cmd.ExecuteNonQuery();
					}
					catch{}
					try
					{
						cmd.CommandText = sql3; 
						cmd.ExecuteNonQuery();
					}
					catch{}
					try
					{
						// Runs on a second connection opened while the first is still open. Any
						// failure, such as an existing index, is ignored.
						string sql4 = "create index IX_Guid on Jobs (JobGuid)";
						using(MyDbConnection conn2 = GetConnection())
						{
							using(DbCommand cmd2 = conn2.CreateCommand())
							{
								cmd2.CommandText = sql4; 
								cmd2.ExecuteNonQuery();
							}
						}
					}
					catch{}
					
				}
			}
		}
		/// <summary>
		/// Deletes every row of the log table and ignores any error, including a missing table.
		/// </summary>
		public void Clear()
		{
			try
			{
                using(MyDbConnection conn = GetConnection())
                {           
                    using(DbCommand cmd = conn.CreateCommand())
                    {
                        cmd.CommandText = "delete from log";
                        cmd.ExecuteNonQuery();
                    }
                }
			}
			catch
			{}
		}
		/// <summary>
		/// Brings an older database up to the current layout: creates jobs and WCFUsers when
		/// absent, then adds each missing jobs column. The jobs table created here has only the
		/// early columns. The later ones come from the alter statements below, so fresh and
		/// upgraded tables end with the same column names.
		/// </summary>
		public void CreateJobsTable()
		{
			BuildSchema();
			string sql = "";
			if(!schema.ContainsKey("JOBS"))
			{
				sql = "create table jobs("+
					"JobID int primary key identity not null,"+
					"DateCreated datetime null,"+
					"DateProcessed datetime null,"+
					"SrcFilePath nvarchar(260) null,"+
					"StatusCode int null,"+
					"OutExts nvarchar(64) null, "+
					"DateProcessingStarted datetime null, "+
					"PageCount int not null default 0"+
					")";
				try
				{
                    using(MyDbConnection conn = GetConnection())
                    {           
                        using(DbCommand cmd = conn.CreateCommand())
                        {
                            cmd.CommandText = sql;
                            cmd.ExecuteNonQuery();
                        }
                    }
				}
				catch
				{
				}
			}
			// Rebuilt after each create so the next check sees a table just added.
			BuildSchema();
			if(!schema.ContainsKey("WCFUSERS"))
			{
				try
				{
					sql = "create table WCFUsers("+
						"UserID int primary key identity not null,"+
						"UserName nvarchar(64) not null,"+
						"Password nvarchar(64) not null,"+
						"Rights int not null"+
						")";
                    using(MyDbConnection conn = GetConnection())
                    {           
                        using(DbCommand cmd = conn.CreateCommand())
                        {
                            cmd.CommandText = sql;
                            cmd.ExecuteNonQuery();
                        }
                    }
				}
				catch
				{
				}
			}
			BuildSchema();
			List<string> cols = null;
			var st = schema.TryGetValue("JOBS", out cols);
			// If JOBS is absent, for example because its creation failed, cols is empty and every
			// alter below is attempted.
			if(cols == null)cols=new List<string>();
			// Cached names are upper-cased, hence ToUpper on each literal. cols is read once and
			// not refreshed, which suffices because each alter adds a different column.
			if(!cols.Contains("SettingsName".ToUpper()))
			{
				try
				{
					// A not null column added with a default fills existing rows with that
					// default; here that is an empty string.
					sql = "alter table jobs add SettingsName nvarchar(256) not null default ''";
                    using(MyDbConnection conn = GetConnection())
                    {           
                        using(DbCommand cmd = conn.CreateCommand())
                        {
                            cmd.CommandText = sql;
                            cmd.ExecuteNonQuery();
                        }
                    }
				}
				catch
				{
				}
			}
			if(!cols.Contains("DateProcessingStarted".ToUpper()))
			{
				try
				{
					sql = "alter table jobs add DateProcessingStarted datetime not null default '1970-01-01'";
                    using(MyDbConnection conn = GetConnection())
                    {           
                        using(DbCommand cmd = conn.CreateCommand())
                        {
                            cmd.CommandText = sql;
                            cmd.ExecuteNonQuery();
                        }
                    }
				}
				catch
				{
				}
			}
			if(!cols.Contains("PageCount".ToUpper()))
			{
				try
				{
					sql = "alter table jobs add PageCount int not null default 0";
                    using(MyDbConnection conn = GetConnection())
                    {           
                        using(DbCommand cmd = conn.CreateCommand())
                        {
                            cmd.CommandText = sql;
                            cmd.ExecuteNonQuery();
                        }
                    }
				}
				catch
				{
				}
			}
			if(!cols.Contains("JobGuid".ToUpper()))
			{
				try
				{
					// Added as nullable, so existing rows hold null instead of a default value.
					sql = "alter table jobs add JobGuid uniqueidentifier null";
                    using(MyDbConnection conn = GetConnection())
                    {           
                        using(DbCommand cmd = conn.CreateCommand())
                        {
                            cmd.CommandText = sql;
                            cmd.ExecuteNonQuery();
                        }
                    }
				}
				catch
				{
				}
			}
			if(!cols.Contains("JobLabel".ToUpper()))
			{
				try
				{
					sql = "alter table jobs add JobLabel nvarchar(256) not null default ''";
                    using(MyDbConnection conn = GetConnection())
                    {           
                        using(DbCommand cmd = conn.CreateCommand())
                        {
                            cmd.CommandText = sql;
                            cmd.ExecuteNonQuery();
                        }
                    }
				}
				catch
				{
				}
			}
			if(!cols.Contains("ErrorDesc".ToUpper()))
			{
				try
				{
					sql = "alter table jobs add ErrorDesc nvarchar(1024) not null default ''";
                    using(MyDbConnection conn = GetConnection())
                    {           
                        using(DbCommand cmd = conn.CreateCommand())
                        {
                            cmd.CommandText = sql;
                            cmd.ExecuteNonQuery();
                        }
                    }
				}
				catch
				{
				}
			}
			if(!cols.Contains("UserName".ToUpper()))
			{
				try
				{
					sql = "alter table jobs add UserName nvarchar(256) not null default ''";
                    using(MyDbConnection conn = GetConnection())
                    {           
                        using(DbCommand cmd = conn.CreateCommand())
                        {
                            cmd.CommandText = sql;
                            cmd.ExecuteNonQuery();
                        }
                    }
				}
				catch
				{
				}
			}
			if(!cols.Contains("Priority".ToUpper()))
			{
				try
				{
					sql = "alter table jobs add Priority int not null default 5";
                    using(MyDbConnection conn = GetConnection())
                    {           
                        using(DbCommand cmd = conn.CreateCommand())
                        {
                            cmd.CommandText = sql;
                            cmd.ExecuteNonQuery();
                        }
                    }
				}
				catch
				{
				}
			}
			// Runs last, after the table steps, and outside any try block.
			WCFUser.AddDefaultUser();
		}
	}
}
