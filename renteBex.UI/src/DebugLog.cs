namespace renteBex.UI
{
	/// <summary>
	/// Names the process's debug log: setting the name opens Log2's debug log of that name, which
	/// writes only while its file exists in the temp folder.
	/// </summary>
	internal static class DebugLog
	{
		private static string name = "";

		public static string Name
		{
			get { return name; }
			set
			{
				name = value;
				Log2.Common.LogFileEx.Init(value);
			}
		}
	}
}
