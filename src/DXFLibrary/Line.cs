using System.Collections.Generic;

namespace DXFLibrary
{
    /// <summary>
    /// Codes 10/20 hold the start point and 11/21 the end point. The Z codes 30/31 are accepted but
    /// never set here.
    /// </summary>
    public class Line : Entity
    {
        /// <summary> 
        /// Creates a new instance of Line.
        /// </summary>
        public Line(string layer, double xi, double yi, double xf, double yf)
            : base("LINE", layer)
        {

            // Only entity properties accepted by the DXF format for a Line
            dataAcceptanceList.AddRange(new int[] { 39, 10, 20, 30, 11, 21, 31, 210, 220, 230 });

            // A line's properties default according to DXF syntax is the byLayer property value (value = ByLayer). That will be the case if the property does not exist in the dataList collection per the DXF specifications.
            // However, if the following properties are initialized here, they have to be added as data to the entity (AddReplace).

            // X coordinate of first point
            AddReplace(10, xi);
            // Y coordinate of first point
            AddReplace(20, yi);
            // X coordinate of second point
            AddReplace(11, xf);
            // Y coordinate of second point
            AddReplace(21, yf);
        }

        /// <summary> 
        /// Sets the initial point.
        /// </summary>
        public void setInitialPoint(double x, double y)
        {
            // Overwrites the X and Y given to the constructor and leaves any Z untouched.
            AddReplace(10, x);
            AddReplace(20, y);
        }
        /// <summary>
        /// Sets the final point.
        /// </summary>

        public void setFinalPoint(double x, double y)
        {
            // Overwrites the end X and Y given to the constructor.
            AddReplace(11, x);
            AddReplace(21, y);
        }
    }
}
