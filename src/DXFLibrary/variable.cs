namespace DXFLibrary
{
    /// <summary>
    /// Represents a header variable
    /// </summary>
    public class Variable : Element
    {
        /// <summary>
        /// The name is stored under group code 9, and the value under the code given as dataType.
        /// </summary>
        public Variable(string nume, int dataType, object val)
        {
            startTag = new Data(0, 0);
            endTag = new Data(0, 0);
            data.Add(new Data(9, nume));
            data.Add(new Data(dataType, val));
        }

        /// <summary>
        /// Returns the variable's name
        /// </summary>
        public string VarName
        {
            get
            {
                // VarName and Value read entries 0 and 1, so these must stay the first two entries
                // in data.
                return (string)((Data)data[0]).data;
            }
        }
        /// <summary>
        /// Value the variable holds
        /// </summary>
        public object Value
        {
            get
            {
                return ((Data)data[1]).data;
            }
        }
    }
}
