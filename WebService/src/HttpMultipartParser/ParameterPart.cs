/*
 * Holds one text form field: its name, which can be changed later, and its fixed value.
 */
namespace HttpMultipartParser
{
    public class ParameterPart
    {
        public ParameterPart(string name, string data)
        {
            Name = name;
            Data = data;
        }

        public string Data { get; private set; }
        public string Name { get; set; }
    }
}
