/*
 * Holds the name and default value of one variable; both start empty.
 */
namespace renteBex.Actions.Variables
{
    public class VarDef
    {
        public string Name { get; set; } = "";
        public string Value { get; set; } = "";
    }
}
