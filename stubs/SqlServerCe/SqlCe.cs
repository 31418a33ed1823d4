// Stands in for SQL Server Compact's ADO.NET provider (System.Data.SqlServerCe), which is native
// Windows code. The database file is an SQLite file, opened through Mono's Mono.Data.Sqlite (on
// Debian's libsqlite3). Commands run the SQL the callers give; what SQLite spells otherwise is
// mapped when a command runs: top(n), @@identity, datediff(ss, ...), the INFORMATION_SCHEMA
// look-ups, identity columns, and nvarchar columns compare without case as in SQL Server Compact.
// Readers, parameters and transactions are SQLite's own.
using System.Data.Common;
using System.Text.RegularExpressions;

namespace System.Data.SqlServerCe
{
	public class SqlCeConnection : DbConnection
	{
		const string ProviderType = "Mono.Data.Sqlite.SqliteConnection, Mono.Data.Sqlite, Version=4.0.0.0, Culture=neutral, PublicKeyToken=0738eb9f132ed756";

		internal readonly DbConnection inner;
		string connectionString;

		public SqlCeConnection(string connectionString)
		{
			this.connectionString = connectionString;
			// Like SQL Server Compact, opening a file that does not exist fails.
			inner = (DbConnection)Activator.CreateInstance(Type.GetType(ProviderType, true), connectionString + ";FailIfMissing=True");
		}

		public override string ConnectionString { get { return connectionString; } set { connectionString = value; } }
		public override string Database { get { return inner.Database; } }
		public override string DataSource { get { return inner.DataSource; } }
		public override string ServerVersion { get { return inner.ServerVersion; } }
		public override ConnectionState State { get { return inner.State; } }
		public override void ChangeDatabase(string databaseName) { inner.ChangeDatabase(databaseName); }
		public override void Open() { inner.Open(); }
		public override void Close() { inner.Close(); }
		protected override DbTransaction BeginDbTransaction(IsolationLevel isolationLevel) { return inner.BeginTransaction(isolationLevel); }
		protected override DbCommand CreateDbCommand() { return new SqlCeCommand(this); }

		protected override void Dispose(bool disposing)
		{
			if (disposing) inner.Dispose();
			base.Dispose(disposing);
		}
	}

	public class SqlCeCommand : DbCommand
	{
		const RegexOptions I = RegexOptions.IgnoreCase;
		SqlCeConnection connection;
		readonly DbCommand inner;

		public SqlCeCommand(SqlCeConnection connection)
		{
			this.connection = connection;
			inner = connection.inner.CreateCommand();
		}

		public override string CommandText { get; set; }
		public override int CommandTimeout { get { return inner.CommandTimeout; } set { inner.CommandTimeout = value; } }
		public override CommandType CommandType { get { return inner.CommandType; } set { inner.CommandType = value; } }
		public override UpdateRowSource UpdatedRowSource { get { return inner.UpdatedRowSource; } set { inner.UpdatedRowSource = value; } }
		public override bool DesignTimeVisible { get; set; }
		protected override DbParameterCollection DbParameterCollection { get { return inner.Parameters; } }
		protected override DbTransaction DbTransaction { get { return inner.Transaction; } set { inner.Transaction = value; } }

		protected override DbConnection DbConnection
		{
			get { return connection; }
			set { connection = (SqlCeConnection)value; inner.Connection = connection.inner; }
		}

		public override void Cancel() { inner.Cancel(); }
		public override void Prepare() { }
		protected override DbParameter CreateDbParameter() { return inner.CreateParameter(); }

		public override int ExecuteNonQuery()
		{
			inner.CommandText = ToSqlite(CommandText);
			return inner.ExecuteNonQuery();
		}

		public override object ExecuteScalar()
		{
			inner.CommandText = ToSqlite(CommandText);
			return inner.ExecuteScalar();
		}

		protected override DbDataReader ExecuteDbDataReader(CommandBehavior behavior)
		{
			inner.CommandText = ToSqlite(CommandText);
			return inner.ExecuteReader(behavior);
		}

		internal static string ToSqlite(string sql)
		{
			string s = sql ?? "";
			s = Regex.Replace(s, @"select\s+TABLE_NAME\s+from\s+INFORMATION_SCHEMA\.TABLES",
				"select name as TABLE_NAME from sqlite_master where type='table' and name not like 'sqlite%'", I);
			s = Regex.Replace(s, @"select\s+COLUMN_NAME\s+from\s+INFORMATION_SCHEMA\.COLUMNS\s+where\s+TABLE_NAME\s*=\s*(@\w+)",
				"select name as COLUMN_NAME from pragma_table_info($1)", I);
			s = Regex.Replace(s, @"@@identity", "last_insert_rowid()", I);
			s = Regex.Replace(s, @"datediff\s*\(\s*ss\s*,\s*([^,()]+?)\s*,\s*([^,()]+?)\s*\)", "(strftime('%s', $2) - strftime('%s', $1))", I);
			if (Regex.IsMatch(s, @"^\s*(create|alter)\s+table\b", I))
			{
				// An identity column becomes SQLite's row id, which also never reuses a value.
				s = Regex.Replace(s, @"\bint((?:\s+(?:not\s+null|primary\s+key))*)\s+identity((?:\s+(?:not\s+null|primary\s+key))*)",
					"integer primary key autoincrement not null", I);
				s = Regex.Replace(s, @"\bnvarchar\s*\(\s*\d+\s*\)", "$0 collate nocase", I);
			}
			Match top = Regex.Match(s, @"^(\s*select\s+)top\s*\(\s*(\d+)\s*\)", I);
			if (top.Success)
				s = top.Groups[1].Value + s.Substring(top.Length) + " limit " + top.Groups[2].Value;
			return s;
		}
	}

	public class SqlCeEngine : IDisposable
	{
		public SqlCeEngine(string connectionString)
		{
		}

		/// <summary>
		/// The stand-in knows one file format (SQLite 3), so a file it opens needs no upgrade.
		/// </summary>
		public void Upgrade()
		{
		}

		public void Dispose()
		{
		}
	}

	public class SqlCeInvalidDatabaseFormatException : DbException
	{
		public SqlCeInvalidDatabaseFormatException(string message) : base(message)
		{
		}
	}
}
