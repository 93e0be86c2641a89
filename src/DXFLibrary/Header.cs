/*
 * Keeps the HEADER section's variables in the inherited elements list, in the order they were
 * added. valueOf scans that list and returns the first matching value, or null when no name
 * matches.
 */
namespace DXFLibrary
{
    public class Header : Section
    {
        internal Header()
            : base("HEADER")
        {
        }
        public int VariableCount()
        {
            return elements.Count;
        }

        public Variable getVariable(int index)
        {
            return (Variable)elements[index];
        }
        public object valueOf(string varName)
        {

            foreach (Variable var in this.elements)
            {

                // The string comparison is exact and case-sensitive, so with duplicate names the
                // earliest added variable wins.
                if (var.VarName == varName)

                    return var.Value;

            }
            return null;

        }

        /// <summary> 

        /// 添加Header变量
        /// </summary>
        /// <param name="v"></param>
        public void addVariable(Variable v)
        {

            this.elements.Add(v);
        }
    }
}
