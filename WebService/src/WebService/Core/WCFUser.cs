/*
 * Represents a service account stored in the WCFUsers table and provides the database operations
 * used by the host and admin calls: insert, update, delete, lookup by name, credential check and
 * listing. Rights is a bit mask of WCFUserRights flags, tested by HasRights. Each method opens its
 * own connection from WSTApp.DbLog and turns any exception into false, null or an empty array. The
 * user named admin is given every right on insert, update and AddDefaultUser, and Delete refuses
 * to remove it.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using System.Runtime.Serialization;
using System.Data.Common;
using System.ServiceModel;
using System.Data.SqlServerCe;

namespace WebService.Core
{
	[DataContract]
	public class WCFUser
	{
		[DataMember]
		public int UserID { get; set; }

		[DataMember]
		public string UserName { get; set; }

		[DataMember]
		public string Password { get; set; }

		[DataMember]
		public int Rights { get; set; }

		public WCFUser()
		{
			UserName = "";
			Password = "";
		}

		/// <summary>
		/// A user without the Connect bit counts as disabled, and UNPValidator rejects such users.
		/// </summary>
		public bool Enabled
		{
			get { return HasRights(WCFUserRights.Connect); }
		}
		public bool Insert()
		{
			try
			{
				string sql = @"insert into WCFUsers(UserName,Password,Rights)values(@userName,@password,@rights)";
                // The name is compared without regard to case, so "Admin" also receives all
                // rights.
                if (UserName.ToLower() == "admin") Rights = BuildAllRights();
				using (MyDbConnection db = WSTApp.DbLog.GetConnection())
				{
					using (DbCommand cm = db.CreateCommand())
					{
						cm.CommandText = sql;
						db.AddParameter(cm, "@userName", UserName);
						db.AddParameter(cm, "@password", Password);
						db.AddParameter(cm, "@rights", Rights);
						
						cm.ExecuteNonQuery();
						// The same command is reused to read the identity generated by the insert
						// on this connection, which becomes UserID; the parameters are cleared
						// because the second query takes none.
						cm.Parameters.Clear();
						cm.CommandText = "select @@identity as LastKey";
						UserID = Convert.ToInt32(cm.ExecuteScalar());
						return true;
					}
				}
			}
			catch
			{
				return false;
			}
		}
		public bool Delete()
		{
			try
			{
                // Deletion is by UserID, so the object must have been loaded from the table or
                // inserted first.
                if (UserName.ToLower() == "admin") return false;
                string sql = @"delete from WCFUsers where UserID=@userID";
				using (MyDbConnection db = WSTApp.DbLog.GetConnection())
				{
					using (DbCommand cm = db.CreateCommand())
					{
						cm.CommandText = sql;
						db.AddParameter(cm, "@userID", UserID);
						cm.ExecuteNonQuery();
						return true;
					}
				}
			}
			catch
			{
				return false;
			}
		}
		public bool Update()
		{
			try
			{
				// Rows are matched by UserID, which allows renaming. A UserID with no matching row
				// updates nothing and still returns true.
				string sql = @"update WCFUsers set UserName=@userName,Password=@password,Rights=@rights where UserID=@userID";
                if (UserName.ToLower() == "admin")
                {
                    Rights = BuildAllRights();
                }
				using (MyDbConnection db = WSTApp.DbLog.GetConnection())
				{
					using (DbCommand cm = db.CreateCommand())
					{
						cm.CommandText = sql;
						db.AddParameter(cm, "@userName", UserName);
						db.AddParameter(cm, "@password", Password);
						db.AddParameter(cm, "@rights", Rights);
						db.AddParameter(cm, "@userID", UserID);
						cm.ExecuteNonQuery();
					}
					return true;
				}
			}
			catch
			{
				return false;
			}
		}
		public bool HasRights(WCFUserRights r)
		{
			// True only if every bit of r is set in Rights: with Rights 5, a flag value of 1
			// passes and a flag value of 3 fails.
			return (Rights & ((int)r)) == ((int)r);
		}
		/// <summary>
		/// Any error yields an empty array, which can't be told apart from an empty table.
		/// </summary>
		public static WCFUser[] GetUsers()
		{
			try
			{
				List<WCFUser> users = new List<WCFUser>();
				string sql = @"select * from WCFUsers";
				using (MyDbConnection db = WSTApp.DbLog.GetConnection())
				{
					using (DbCommand cm = db.CreateCommand())
					{
						cm.CommandText = sql;
						using (DbDataReader dr = cm.ExecuteReader())
						{
							while (dr.Read())
							{
								users.Add(new WCFUser() { UserName = dr.GetString(dr.GetOrdinal("UserName")), Password = dr.GetString(dr.GetOrdinal("Password")), Rights = dr.GetInt32(dr.GetOrdinal("Rights")), UserID = dr.GetInt32(dr.GetOrdinal("UserID")) });
							}
							return users.ToArray();
						}
					}
				}
			}
			catch
			{
				return new WCFUser[0];
			}
		}

		/// <summary>
		/// Null means either that no such user exists or that the query failed.
		/// </summary>
		public static WCFUser GetUserByName(string userName)
		{
			try
			{
				string sql = @"select * from WCFUsers where UserName=@userName";
				using (MyDbConnection db = WSTApp.DbLog.GetConnection())
				{
					using (DbCommand cm = db.CreateCommand())
					{
						cm.CommandText = sql;
						db.AddParameter(cm, "@userName", userName);
						using (DbDataReader dr = cm.ExecuteReader())
						{
							if (dr.Read())
							{
								WCFUser res = new WCFUser() { UserName = dr.GetString(dr.GetOrdinal("UserName")), Password = dr.GetString(dr.GetOrdinal("Password")), Rights = dr.GetInt32(dr.GetOrdinal("Rights")), UserID = dr.GetInt32(dr.GetOrdinal("UserID")) };
								return res;
							}
							else return null;
						}
					}
				}
			}
			catch
			{
				return null;
			}
		}
        
        

		/// <summary>
		/// Reads the identity of the call in progress. Outside a call, OperationContext.Current is
		/// null, and the resulting exception returns null.
		/// </summary>
		public static WCFUser GetCurrentUser()
		{
			try
			{
				OperationContext c = OperationContext.Current;
				if (c.ServiceSecurityContext.PrimaryIdentity == null || !c.ServiceSecurityContext.PrimaryIdentity.IsAuthenticated)
				{
					return null;
				}
				string userName = c.ServiceSecurityContext.PrimaryIdentity.Name;
				WCFUser currUser = WCFUser.GetUserByName(userName);
                if (currUser == null) return null;
				return currUser;
			}
			catch
			{
				return null;
			}
		}
		/// <summary>
		/// Name and password must both match in the query, and the first matching row is returned.
		/// </summary>
		public static WCFUser Auth(string userName, string password)
		{
			try
			{
				string sql = @"select * from WCFUsers where UserName=@userName and Password=@password";
				using (MyDbConnection db = WSTApp.DbLog.GetConnection())
				{
					using (DbCommand cm = db.CreateCommand())
					{
						cm.CommandText = sql;
						db.AddParameter(cm, "@userName", userName);
						db.AddParameter(cm, "@password", password);
						using (DbDataReader dr = cm.ExecuteReader())
						{
							if (dr.Read())
							{
								WCFUser res = new WCFUser() { UserName = dr.GetString(dr.GetOrdinal("UserName")), Password = dr.GetString(dr.GetOrdinal("Password")), Rights = dr.GetInt32(dr.GetOrdinal("Rights")), UserID = dr.GetInt32(dr.GetOrdinal("UserID")) };
								return res;
							}
							else return null;
						}
					}
				}
			}
			catch
			{
				return null;
			}
		}

		/// <summary>
		/// ORs together every defined flag except None, so new WCFUserRights members are included
		/// without changes here.
		/// </summary>
		public static int BuildAllRights()
		{
			WCFUserRights res=WCFUserRights.None;
			foreach (WCFUserRights v in Enum.GetValues(typeof(WCFUserRights)))
				if (v != WCFUserRights.None) res |= v;
			return (int)res;
		}
		/// <summary>
		/// Makes sure the admin account exists with all rights. An existing admin keeps its
		/// password; only a newly created account gets the built-in one.
		/// </summary>
		public static void AddDefaultUser()
		{
			try
			{
				int rights = BuildAllRights();
				WCFUser u = GetUserByName("admin");
				if (u == null)
				{
                    u = new WCFUser() { UserName = "admin", Password = "pdfsignservice", Rights = rights };
					u.Insert();
				}
				else
				{
                    u.Rights = rights;
					u.Update();
				}

			}
			catch
			{
			}
		}
	}
}
