namespace ProcessingFramework
{
	/// <summary>
	/// A monitored folder, as ParallelProcessingFunctionDelegate passes it; nothing reads a member
	/// of it.
	/// </summary>
	public class FolderMonitor
	{
	}
}
