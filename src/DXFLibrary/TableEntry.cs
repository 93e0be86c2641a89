using System.Collections.Generic;

namespace DXFLibrary
{
    /// <summary>
    /// Base class for classes that can be used in this table.
    /// </summary>
    public class TableEntry : Element
    {
        internal TableEntry(string type)
        {
            // Group codes every table entry accepts; subclasses add their own to this list.
            dataAcceptanceList.AddRange(new int[] { 0, 5, 105, 102, 330, 360, 100 });

            startTag = new Data(0, type);
        }

        internal TableEntry(string dxfcode, bool withDxfCode)
            : base(dxfcode)
        {
        }
    }
}
