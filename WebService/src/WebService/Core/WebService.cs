/*
 * Holds the data types around a web service: event arguments with start/stop request and result
 * flags, a user with a numeric rights value, persistable profile parameters, and a filter for
 * listing jobs. ProfileParams saves and loads itself by reflection over its DataMember properties,
 * storing each int, bool or string value under its property name, so the write and read methods
 * stay symmetric. JobEnumFilter takes a new ID from a shared static counter on construction and
 * turns text date ranges into two-element arrays.
 */
using System;
using System.Linq;
using System.Runtime.Serialization;
using System.Text;
using System.Windows.Forms;
using System.Net.NetworkInformation;
using System.Threading;
using System.IO;
using System.Globalization;
using NETCommon.DataAccessLayer;

namespace WebService.Core {
	public class WCFServiceRequestEventArgs : EventArgs {
		public bool IsStarted { get; set; }
		public bool StartRequest { get; set; }
		public bool StopRequest { get; set; }
		public bool Result { get; set; }

		public WCFServiceRequestEventArgs() {
			this.IsStarted = false;
			this.StopRequest = false;
			this.StartRequest = false;
			this.Result = false;
		}
	}

	public class WebServiceUser {
		public string UserName { get; set; }
		public int Rights { get; set; }

		public WebServiceUser() {
			UserName = "";
			Rights = 0;
		}
	}

	[DataContract]
	public class ProfileParams {
		[DataMember]
		public string SettingsName { get; set; }
		[DataMember]
		public string WebCallback { get; set; }
		[DataMember]
		public int Priority { get; set; }
		[DataMember]
		public string Label { get; set; }
		[DataMember]
		public string Ext { get; set; }
		[DataMember]
		public string OutExts { get; set; }
		[DataMember]
		public int MaxPage { get; set; }

		public ProfileParams() {
			this.SettingsName = "";
			this.WebCallback = "";
			this.Ext = this.OutExts = this.Label = "";
		}

		/// <summary>
		/// Properties whose type is not int, bool or string are skipped even when marked
		/// DataMember, so adding one of another type means extending both this loop and the one in
		/// ReadFromXml.
		/// </summary>
		internal void WriteToXml(string filePath) {
			try {
				System.Xml.XmlWriter writer = System.Xml.XmlWriter.Create(filePath);
				ElementRW obj = new ElementRW(writer, "ProfileParams");

				foreach (System.Reflection.PropertyInfo pi in this.GetType().GetProperties()) {
					object[] attrs = pi.GetCustomAttributes(typeof(DataMemberAttribute), false);
					if (attrs != null && attrs.Length > 0) {
						if (pi.PropertyType == typeof(int)) { obj.WriteInt32(pi.Name, (int)pi.GetValue(this, null)); }
						else if (pi.PropertyType == typeof(bool)) { obj.WriteBool(pi.Name, (bool)pi.GetValue(this, null)); }
						else if (pi.PropertyType == typeof(string)) { obj.WriteString(pi.Name, (string)pi.GetValue(this, null)); }
					}
				}
				obj.Dispose();
				// Any exception is passed on to the caller, and a partial file
				// may remain.
				writer.Flush(); writer.Close();
			} catch {
				throw;
			}
		}

		/// <summary>
		/// Each property's current value is passed as the default, so properties absent from the
		/// file keep what they held before the call.
		/// </summary>
		internal bool ReadFromXml(string filePath) {
			try {
				System.Xml.XmlDocument d = new System.Xml.XmlDocument();
				d.Load(filePath);
				ElementRW obj = new ElementRW(d.DocumentElement);

				foreach (System.Reflection.PropertyInfo pi in this.GetType().GetProperties()) {
					object[] attrs = pi.GetCustomAttributes(typeof(DataMemberAttribute), false);
					if (attrs != null && attrs.Length > 0) {
						if (pi.PropertyType == typeof(int)) { pi.SetValue(this, obj.GetInt32(pi.Name, (int)pi.GetValue(this, null)), null); }
						else if (pi.PropertyType == typeof(bool)) { pi.SetValue(this, obj.GetBool(pi.Name, (bool)pi.GetValue(this, null)), null); }
						else if (pi.PropertyType == typeof(string)) { pi.SetValue(this, obj.GetString(pi.Name, (string)pi.GetValue(this, null)), null); }
					}
				}
				
				// Any failure, such as a missing file or malformed XML, returns false. Properties
				// assigned before the failure keep their newly read values.
				return true;
			} catch {
				return false;
			}
		}
	}

	public class JobEnumFilter
	{
		/// <summary>
		/// Shared by every filter instance. Because of the atomic increment, concurrent
		/// constructors never get the same ID. The first ID handed out is 1.
		/// </summary>
		internal static int currentEnumID = 0;

		public int EnumID { get; set; }

		public int PageSize { get; set; }
		public string Label { get; set; }
		public string UserName { get; set; }
		public int Status { get; set; }
		public DateTime[] DateCreated { get; set; }
		public DateTime[] DateProcessed { get; set; }
		public string[] SortColumns { get; set; }

		internal static int GetNextEnumID()
		{
		   // Interlocked.Increment wraps to int.MinValue after int.MaxValue rather than throwing.
		   return System.Threading.Interlocked.Increment(ref currentEnumID);
		}

		public JobEnumFilter() {
			this.PageSize = 10;
			this.Label = "";
			this.UserName = "";
			this.Status = -1;
			this.DateCreated = new DateTime[] { };
			this.DateProcessed = new DateTime[] { };
			this.SortColumns = new string[] { };
			this.EnumID = GetNextEnumID();
		}

		/// <summary>
		/// Expects "from-to" split at the first hyphen, with each side exactly 14 digits in the
		/// yyyyMMddHHmmss layout. Any other shape gives an empty array: no hyphen, wrong length, an
		/// unparsable value, or null input, since the NullReferenceException is caught. The order
		/// of the two dates is not checked.
		/// </summary>
		internal DateTime[] ParseRange(string strDate) {
			try {
				int indexOf = strDate.IndexOf('-');
				if (indexOf < 0) return new DateTime[] { };

				string from = strDate.Substring(0, indexOf);
				string to = strDate.Substring(indexOf + 1);

				DateTime dtStart, dtEnd;
				if (!DateTime.TryParseExact(from, "yyyyMMddHHmmss",
					 CultureInfo.InvariantCulture, DateTimeStyles.None, out dtStart)) return new DateTime[] { };
				if (!DateTime.TryParseExact(to, "yyyyMMddHHmmss",
					 CultureInfo.InvariantCulture, DateTimeStyles.None, out dtEnd)) return new DateTime[] { };

				return new DateTime[] { dtStart, dtEnd };
			} catch {
				return new DateTime[] { };
			}
		}

		/// <summary>
		/// The previous range is always replaced, so invalid text clears it to an empty array
		/// rather than leaving the old one.
		/// </summary>
		internal void SetDateCreated(string strDate) {
			this.DateCreated = this.ParseRange(strDate);
		}

		internal void SetDateProcessed(string strDate) {
			this.DateProcessed = this.ParseRange(strDate);
		}
	}
}
