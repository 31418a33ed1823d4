/*
 * Pairs a stationery subtype name with a display label looked up from resources, and exposes
 * shared instances for "color", "bw" and "logo". ToString shows the label when there is one and
 * otherwise falls back to the raw name.
 */
using renteBex.Actions.Properties;

namespace renteBex.Actions.Stationery
{
	/// <summary>
	/// Represents a stationery subtype.
	/// One subtype must be named "logo" or "color" or "bw".
	/// </summary>
	public class StationerySubtype
	{
		public string Name { get; set; }
		public string DisplayName { get; set; }
		
		public StationerySubtype(string name)
		{
			// Names are compared exactly, including case, against the resource strings. A name
			// that matches none of them gets an empty DisplayName.
			if (name == Resources.strColor)
				DisplayName = Resources.strColorLabel;
			else if (name == Resources.strBw)
				DisplayName = Resources.strBwLabel;
			else if (name == Resources.strLogo)
				DisplayName = Resources.strLogoLabel;	
			else
				DisplayName = "";
		
			Name = name;
		}
		
		public override string ToString()
		{
			if(!string.IsNullOrEmpty(DisplayName))
				return DisplayName;
			return Name;
		}
		
		/// <summary>
		/// These shared instances get a label only if the resource strings equal these literals.
		/// </summary>
		static StationerySubtype color = new StationerySubtype("color");
		static StationerySubtype bw = new StationerySubtype("bw");
		static StationerySubtype logo = new StationerySubtype("logo");
		
		public static StationerySubtype Color
		{
			get
			{
				return color;
			}
		}

		public static StationerySubtype Bw
		{
			get
			{
				return bw;
			}
		}

		public static StationerySubtype Logo
		{
			get
			{
				return logo;
			}
		}

		/// <summary>
		/// Does the same lookup as the constructor without creating an instance, and returns an
		/// empty string for an unknown name.
		/// </summary>
		public static string Name2DisplayName(string name)
		{
			if (name == Resources.strColor)
				return Resources.strColorLabel;
			if (name == Resources.strBw)
				return Resources.strBwLabel;
			else if (name == Resources.strLogo)
				return Resources.strLogoLabel;
			else
				return "";
		}
	}
}
