/*
 * Data records for a template match. Each MatchingValue pairs a field name with its raw and
 * processed value, and a MatchingResult groups those values under the template and layout names.
 * All properties are read-only from outside, and only code in this assembly can create these
 * objects.
 */
namespace PDFmdx
{
	public class MatchingValue
	{
		public string FieldName { get; private set; }
		public string Value { get; private set; }
		public string ProcessedValue { get; private set; }

		internal MatchingValue(string fieldName, string value, string processedValue)
		{
			this.FieldName = fieldName;
			this.Value = value;
			this.ProcessedValue = processedValue;
		}
	}

	public class MatchingResult
	{
		public string TemplateName { get; private set; }
		public string LayoutName { get; private set; }
		public MatchingValue[] MatchingValues { get; private set; }

		internal MatchingResult(string templateName, string layoutName, MatchingValue[] matchingValues)
		{
			this.TemplateName = templateName;
			this.LayoutName = layoutName;
			this.MatchingValues = matchingValues;
		}
	}
}
