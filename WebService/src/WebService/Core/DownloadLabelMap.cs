using System;

namespace WebService.Core
{
	/// <summary>
	/// Maps the label a client asks a result by to the label its file was written under, through
	/// the WebServices/LabelMap setting: "label=fileLabel" pairs split by ';', e.g.
	/// "signed=pdf;sig=signature". A label not in the map is used as it is.
	/// </summary>
	internal static class DownloadLabelMap
	{
		internal static string FindLabel(string label)
		{
			foreach (string pair in (App.Settings.WCFLabelMap ?? "").Split(new char[] { ';' }, StringSplitOptions.RemoveEmptyEntries))
			{
				int eq = pair.IndexOf('=');
				if (eq > 0 && string.Equals(pair.Substring(0, eq).Trim(), label, StringComparison.OrdinalIgnoreCase))
					return pair.Substring(eq + 1).Trim();
			}
			return label;
		}
	}
}
