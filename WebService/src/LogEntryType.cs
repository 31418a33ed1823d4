/// <summary>
/// Log entry severities, numbered 0 for Information up to 2 for Error.
/// </summary>
public enum LogEntryType
{
	Information,
	Warning, 
	Error
}
