/*
 * Builds the DXF ENDBLK element, accepting group codes 0, 5, 8, 102, 330 and 100; the Block
 * overload copies that block's code 5 and 8 data when present.
 */
using System;

namespace DXFLibrary
{
    /// <summary>
    /// Represents an ENDBLK element
    /// </summary>
    public class EndBlk : Element
    {
        public EndBlk()
        {
            dataAcceptanceList.AddRange(new System.Int32[] { 0, 5, 8, 102, 330, 100 });
            startTag = new Data(0, "ENDBLK");
        }
        public EndBlk(Block b):this()
        {
            if (b.GetIndexFor(5) != -1) AddData(b.GetDataFor(5));
            if (b.GetIndexFor(8) != -1) AddData(b.GetDataFor(8));
        }
    }
}
