/*
 * Reads and writes named values as XML text in one of two modes, chosen by the constructor. Around
 * an existing XmlElement it reads child elements or attributes and can update them; around an
 * XmlWriter it writes one child element per value, optionally inside a wrapper element. Each typed
 * getter reads through GetString and parses the text, returning a default when the value is
 * missing or malformed. Each typed writer uses the layout its getter expects: invariant-culture
 * float and double, 'x,y' points and 'left,top,width,height' rectangles. In writer mode the object
 * must be disposed, usually in a using block, so the wrapper element is closed; CreateWriter
 * builds writers with matching settings.
 */
using System;
using System.Xml;

namespace NETCommon.DataAccessLayer {
	public class ElementRW : IDisposable {
		/// <summary>
		/// Set only by the first constructor. When it is null the object is in writer mode, and
		/// every getter returns its default value.
		/// </summary>
		XmlElement el;
		/// <summary>
		/// Set only by the second constructor and cleared by Dispose. Every Write* method except
		/// WriteString uses it without a null check.
		/// </summary>
		XmlWriter writer;
		/// <summary>
		/// When true, the getters and WriteString in element mode use attributes of el instead of
		/// child elements. Writer mode ignores it.
		/// </summary>
		public bool UseAttributes { get; set; }
		/// <summary>
		/// Name of the wrapper element opened by the writer constructor. Null or empty means values
		/// go straight into the writer's current element, with no wrapper.
		/// </summary>
		string elementName = "";

		public ElementRW(XmlElement el) {
			this.el = el;
			UseAttributes = false;
		}

		public ElementRW(XmlWriter writer, string elementName) {
			this.elementName = elementName;
			this.writer = writer;
			// Opening the element here pairs with WriteEndElement in Dispose, so a using block
			// produces one nested element that holds everything written inside it.
			if (elementName != null && elementName != "") writer.WriteStartElement(elementName);
			UseAttributes = false;
		}

		/// <summary>
		/// A missing attribute or child gives defaultValue, but a present and empty one gives the
		/// empty string. In element mode el[colName] is the first child element with that name, and
		/// InnerText joins the text of all its descendants.
		/// </summary>
		public string GetString(string colName, string defaultValue) {
			if (el == null) return defaultValue;
			
			if (UseAttributes) {
				if (el.HasAttribute(colName) && el.Attributes[colName] != null) return el.Attributes[colName].Value;
				else return defaultValue;
			} else {
				if (el[colName] == null) return defaultValue;
				else return el[colName].InnerText;
			}
		}

		public string GetString(string colName) {
			return GetString(colName, "");
		}

		public bool GetBool(string colName, bool defaultValue) {
			bool val = false;
			// bool.TryParse accepts 'True' or 'false' in any letter case, which covers what
			// WriteBool writes. Empty or other text gives the default.
			if (!bool.TryParse(GetString(colName), out val)) val = defaultValue;
			return val;
		}

		public bool GetBool(string colName) {
			return GetBool(colName, false);
		}

		public int GetInt32(string colName, int defaultValue) {
			int val = 0;
			// Parses with the current culture, just as WriteInt32 formats with it.
			if (!int.TryParse(GetString(colName), out val)) val = defaultValue;
			return val;
		}

		public int GetInt32(string colName) {
			return GetInt32(colName, 0);
		}

		public float GetFloat(string colName, float defaultValue) {
			float val = 0;
			// NumberStyles.Any with the invariant culture treats ',' as a group separator, so
			// '1,5' reads as 15, not 1.5. The decimal point is '.'.
			if (!float.TryParse(GetString(colName), System.Globalization.NumberStyles.Any, System.Globalization.CultureInfo.InvariantCulture, out val)) val = defaultValue;
			return val;
		}

		public float GetFloat(string colName) {
			return GetFloat(colName, 0);
		}

		public double GetDouble(string colName, double defaultValue) {
			double val = 0;
			if (!double.TryParse(GetString(colName), System.Globalization.NumberStyles.Any, System.Globalization.CultureInfo.InvariantCulture, out val)) val = defaultValue;
			return val;
		}

		public double GetDouble(string colName) {
			return GetDouble(colName, 0);
		}

		/// <summary>
		/// Accepts only the yyyy/MM/dd text that WriteDate produces. Empty, missing or differently
		/// shaped text returns defaultValue, because the ParseExact exception is swallowed.
		/// </summary>
		public DateTime GetDate(string colName, DateTime defaultValue) {
			string val = GetString(colName);
			if (string.IsNullOrEmpty(val)) return defaultValue;
			else try {
				return DateTime.ParseExact(val, "yyyy/MM/dd", System.Globalization.CultureInfo.InvariantCulture);
			} catch { }
			return defaultValue;
		}

		public DateTime GetDateTime(string colName, DateTime defaultValue) {
			DateTime val;
			// Date and time of day, as WriteDateTime writes them (round-trip format).
			if (!DateTime.TryParse(GetString(colName), System.Globalization.CultureInfo.InvariantCulture, System.Globalization.DateTimeStyles.RoundtripKind, out val)) val = defaultValue;
			return val;
		}

		public DateTime GetDateTime(string colName) {
			// DateTime.MinValue marks a missing or unparsable value.
			return GetDateTime(colName, DateTime.MinValue);
		}

		/// <summary>
		/// Reads the 'x,y' text that WritePoint writes, so '10,20' gives (10,20). Any number of
		/// parts other than two, or a part that int.Parse rejects, returns defVal.
		/// </summary>
		public System.Drawing.Point GetPoint(string colName, System.Drawing.Point defVal) {
			string val = GetString(colName);
			if (string.IsNullOrEmpty(val)) return defVal;
			else {
				string[] arr = val.Split(new char[]  { ',' });
				if (arr.Length != 2) return defVal;
				else {
					try {
						return new System.Drawing.Point(int.Parse(arr[0]), int.Parse(arr[1]));
					} catch { }
				}
			}
			return defVal;
		}

		/// <summary>
		/// Same 'x,y' layout, parsed as invariant floats, so '1.5,2' gives (1.5,2). Because ','
		/// splits the parts, the numbers cannot contain group separators.
		/// </summary>
		public System.Drawing.PointF GetPoint(string colName, System.Drawing.PointF defVal) {
			string val = GetString(colName);
			if (string.IsNullOrEmpty(val)) return defVal;
			else {
				string[] arr = val.Split(new char[] { ',' });
				if (arr.Length != 2) return defVal;
				else {
					try {
						return new System.Drawing.PointF(float.Parse(arr[0], System.Globalization.CultureInfo.InvariantCulture), float.Parse(arr[1], System.Globalization.CultureInfo.InvariantCulture));
					} catch { }
				}
			}
			return defVal;
		}

		/// <summary>
		/// Expects four parts in the order left,top,width,height, as WriteRectangle writes them.
		/// For example, '0,0,100,50' gives a 100 by 50 rectangle at the origin.
		/// </summary>
		public System.Drawing.RectangleF GetRectangle(string colName, System.Drawing.RectangleF defVal) {
			string val = GetString(colName);
			if (string.IsNullOrEmpty(val)) return defVal;
			else {
				string[] arr = val.Split(new char[] { ',' });
				if (arr.Length != 4) return defVal;
				else {
					try {
						return new System.Drawing.RectangleF(float.Parse(arr[0], System.Globalization.CultureInfo.InvariantCulture), float.Parse(arr[1], System.Globalization.CultureInfo.InvariantCulture), float.Parse(arr[2], System.Globalization.CultureInfo.InvariantCulture), float.Parse(arr[3], System.Globalization.CultureInfo.InvariantCulture));
					} catch { }
				}
			}
			return defVal;
		}

		/// <summary>
		/// In element mode the data is updated in place. With UseAttributes a missing attribute is
		/// created through OwnerDocument and any failure is swallowed; otherwise the text of an
		/// existing child is set and no child is added. Writer mode writes a new child element.
		/// </summary>
		public void WriteString(string colName, string value) {
			if (el != null) {
				if (UseAttributes) {
					try {
						if (el.HasAttribute(colName)) {
							el.Attributes[colName].Value = value;
						} else {
							XmlAttribute attr = el.OwnerDocument.CreateAttribute(colName);
							attr.Value = value;
							el.Attributes.Append(attr);
						}
					} catch { }
				} else {
					el[colName].InnerText = value;
				}
			} else {
				writer.WriteElementString(colName, value);
			}
		}

		public void WriteBool(string colName, bool value) {
			// bool.ToString writes 'True' or 'False', which GetBool parses back.
			writer.WriteElementString(colName, value.ToString());
		}

		public void WriteInt32(string colName, int value) {
			writer.WriteElementString(colName, value.ToString());
		}

		public void WriteFloat(string colName, float value) {
			writer.WriteElementString(colName, value.ToString(System.Globalization.CultureInfo.InvariantCulture));
		}

		public void WriteDouble(string colName, double value) {
			writer.WriteElementString(colName, value.ToString(System.Globalization.CultureInfo.InvariantCulture));
		}

		public void WriteDate(string colName, DateTime dt) {
			writer.WriteElementString(colName, dt.ToString("yyyy/MM/dd", System.Globalization.CultureInfo.InvariantCulture));
		}

		public void WriteDateTime(string colName, DateTime dt) {
			// The round-trip 'o' format keeps the full ticks and the DateTimeKind, which
			// GetDateTime restores through RoundtripKind.
			writer.WriteElementString(colName, dt.ToString("o", System.Globalization.CultureInfo.InvariantCulture));
		}

		public void WritePoint(string colName, System.Drawing.PointF p) {
			writer.WriteElementString(colName, p.X.ToString(System.Globalization.CultureInfo.InvariantCulture) + "," + p.Y.ToString(System.Globalization.CultureInfo.InvariantCulture));
		}

		public void WritePoint(string colName, System.Drawing.Point p) {
			writer.WriteElementString(colName, p.X.ToString(System.Globalization.CultureInfo.InvariantCulture) + "," + p.Y.ToString(System.Globalization.CultureInfo.InvariantCulture));
		}

		public void WriteRectangle(string colName, System.Drawing.RectangleF r) {
			// Writes Left and Top rather than X and Y. For RectangleF these are the same values,
			// so GetRectangle rebuilds the same rectangle.
			writer.WriteElementString(colName, r.Left.ToString(System.Globalization.CultureInfo.InvariantCulture) + "," + r.Top.ToString(System.Globalization.CultureInfo.InvariantCulture) + "," + r.Width.ToString(System.Globalization.CultureInfo.InvariantCulture) + "," + r.Height.ToString(System.Globalization.CultureInfo.InvariantCulture));
		}

		/// <summary>
		/// Only writer mode does anything here. Clearing writer makes a second Dispose do nothing,
		/// so the end element is written once. The XmlWriter is not closed and stays with the
		/// caller.
		/// </summary>
		public void Dispose() {
			if (writer != null) {
				if(elementName != null && elementName != "") writer.WriteEndElement();
				writer = null;
				elementName = null;
			}
		}

		/// <summary>
		/// With CloseOutput, disposing the returned writer also closes the file.
		/// ConformanceLevel.Auto lets callers write either a full document or a fragment, such as
		/// several top-level elements.
		/// </summary>
		public static XmlWriter CreateWriter(string filePath, bool omitXmlDecl) {
			XmlWriterSettings ws = new XmlWriterSettings();
			ws.CloseOutput = true;
			ws.Indent = true;
			ws.OmitXmlDeclaration = omitXmlDecl;
			ws.ConformanceLevel = ConformanceLevel.Auto;
			XmlWriter writer = XmlWriter.Create(filePath, ws);
			return writer;
		}

		/// <summary>
		/// Same settings as the file overload, but the output goes into bld, which holds the full
		/// text once the writer is flushed or disposed.
		/// </summary>
		public static XmlWriter CreateWriter(System.Text.StringBuilder bld, bool omitXmlDecl) {
			XmlWriterSettings ws = new XmlWriterSettings();
			ws.CloseOutput = true;
			ws.Indent = true;
			ws.OmitXmlDeclaration = omitXmlDecl;
			ws.ConformanceLevel = ConformanceLevel.Auto;
			XmlWriter writer = XmlWriter.Create(bld, ws);
			return writer;
		}
	}
}
