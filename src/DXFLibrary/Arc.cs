using System.Collections.Generic;

namespace DXFLibrary
{
    /// <summary>
    /// Has no access modifier, so it is internal to this assembly. The layer comes last here,
    /// unlike Line.
    /// </summary>
    class Arc : Entity
    {
        public Arc(double x, double y, double radius, double startAngle, double endAngle, string layer)
            : base("ARC", layer)
        {
            // The DXF acceptance data for an Arch entity
            dataAcceptanceList.AddRange(new int[] { 39, 10, 20, 30, 40, 100, 50, 51, 210, 220, 230 });

            AddReplace(10, x);                  // X coordinate of the center point 
            AddReplace(20, y);                   // Y coordinate of the center point 
            AddReplace(40, radius);             // Radius of arc 
            // DXF draws arcs counterclockwise from start to end, so 0 to 90 is the first quadrant.
            AddReplace(50, startAngle);         // Initial angle measured in degrees (0 to 360) 
            AddReplace(51, endAngle);           // Final angle measured in degrees (0 to 360) 
        }
    }
}
