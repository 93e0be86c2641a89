/*
 * Builds a LAYER table entry: it registers its accepted group codes, then stores flags 0 (70),
 * name (2), color (62) and linetype (6).
 */
using System.Collections.Generic;

namespace DXFLibrary
{
    public class Layer : TableEntry
    {
        public Layer(string name, short color, string linetype)
            : base("LAYER")
        {

            dataAcceptanceList.AddRange(new int[] { 2, 70, 62, 6, 290, 370, 390 });
            AddReplace(70, (short)0);
            AddReplace(2, name);
            AddReplace(62, color);
            AddReplace(6, linetype);
        }
    }
}
