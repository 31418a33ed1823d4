using System;

/// <summary>
/// Decorates a LogEntry property or field to
/// include it in the custom fields of the log entry
/// </summary>
[AttributeUsage(AttributeTargets.Property|AttributeTargets.Field)]
public class LogEntryFieldAttribute : Attribute
{
  /// <summary>
  /// Gets or sets the position within the custom fields (zero based)
  /// </summary>
  public int Order { get; set; }

  /// <summary>
  /// Initializes a new instance of the LogEntryFieldAttribute class.
  /// </summary>
  public LogEntryFieldAttribute()
  {
    // Entries without an explicit order all share position 0.
    Order = 0;
  }

  /// <summary>
  /// Initializes a new instance of the LogEntryFieldAttribute class.
  /// </summary>
  /// <param name="order">Sets the Order property</param>
  public LogEntryFieldAttribute(int order)
  {
    // Zero based; no range check is made here.
    Order = order;
  }
}
