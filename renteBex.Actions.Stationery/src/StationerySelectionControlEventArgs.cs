using System;

namespace renteBex.Actions.Stationery
{
	/// <summary>
	/// Arguments of StationerySelectionControl.FileDrop: the file dropped on the control.
	/// </summary>
	public class StationerySelectionControlEventArgs : EventArgs
	{
		public StationerySelectionControlEventArgs(string filePath)
		{
			FilePath = filePath;
		}

		public string FilePath { get; private set; }
	}
}
