using System.Collections.Generic;

namespace DXFLibrary
{
    /// <summary>
    /// Defines a Insert entity.
    /// See DXF Reference documentation.
    /// </summary>
    public class Insert : Entity
    {
        /// <summary>
        /// Creates a new instance of the <see cref="Insert"/> class with the given values.
        /// </summary>
        /// <param name="block">Block name</param>
        /// <param name="x">X- coordinate.</param>
        /// <param name="y">Y- coordinate.</param>
        /// <param name="layer">Name of the layer.</param>
        public Insert(string block, double x, double y, string layer)
            : base("INSERT", layer)
        {
            // Only the block name and the X and Y insertion point are written. Z and the other
            // accepted codes, such as scale and rotation, are not set here.
            dataAcceptanceList.AddRange(new int[] { 66, 2, 10,20,30, 41,42,43, 50, 70, 71, 44, 45, 210, 220, 230 });

            AddData(new Data(2, block));
            AddData(new Data(10, x));
            AddData(new Data(20, y));
        }

    }
}
