using System;
using System.Collections.Generic;
using System.Reflection;

/// <summary>
/// This is the base log entry class, just extend it to add more data;
/// by default the class has a TimeStamp, a Format, a Params member
/// and an EntryType
/// </summary>
public class LogEntry
{
  /// <summary>
  /// Initializes the log entry
  /// </summary>
  public LogEntry()
  {
    EntryType = LogEntryType.Information;
    TimeStamp = DateTime.Now;
  }

  /// <summary>
  /// Gets the entry type
  /// </summary>
  public LogEntryType EntryType { get; internal set; }

  /// <summary>
  /// Gets or sets the format string sent to String.Format in order to get the log entry message
  /// </summary>
  public string Format { get; set; }

  /// <summary>
  /// Gets or sets the params to be used in String.Format in order to format the log entry message
  /// </summary>
  public object[] Params { get; set; }

  /// <summary>
  /// Gets the timestamp of this entry, set when the class is constructed
  /// </summary>
  public DateTime TimeStamp { get; internal set; }

  /// <summary>
  /// Method to return the formatted message of this log entry
  /// </summary>
  internal string FormattedMessage
  {
    get
    {
      if (Params != null && Params.Length > 0)
        return string.Format(Format, Params);
      else
        return Format;
    }
  }

  private class Field
  {
    public Field()
    {
      Order = 0;
      Value = "";
    }

    public int Order { get; set; }
    public string Name { get; set; }
    public string Value { get; set; }
  }

  /// <summary>
  /// This method returns the custom data fields of this log entry
  /// </summary>
  /// <returns>the values of the custom fields, sorted by their order</returns>
  internal string[] GetFields()
  {
    try
    {
      List<Field> fList = new List<Field>();

      List<MemberInfo> t = new List<MemberInfo>(GetType().GetProperties());
      t.AddRange(GetType().GetFields());

      foreach (MemberInfo f in t)
      {
        object[] attrib = f.GetCustomAttributes(typeof(LogEntryFieldAttribute), true);
        foreach (object att in attrib)
        {
          if (att is LogEntryFieldAttribute)
          {
            object val = null;
            try
            {
              val = (f is PropertyInfo) ? ((PropertyInfo)f).GetValue(this, null) : ((FieldInfo)f).GetValue(this);
            }
            catch
            { }

            string sVal = (val != null ? val.ToString() : "");

            Field field = new Field()
            {
              Name = f.Name,
              Order = ((LogEntryFieldAttribute)att).Order,
              Value = sVal
            };
            fList.Add(field);
          }
        }
      }
      fList.Sort(delegate(Field f1, Field f2)
      {
        return f1.Order.CompareTo(f2.Order);
      });

      List<string> fieldValues = new List<string>();
      foreach (Field f in fList)
        fieldValues.Add(f.Value);

      return fieldValues.ToArray();
    }
    catch
    {
      return new string[] {};
    }
  }
}
