//////////////////////////////////////////////////
// DXFLibrary.Text		                        //
//                                              //  
// Inherits from DXFLibrary.Entity              //
//                                              //
// Represents a Text entity. Text entities      //  
// corrospond to text strings positioned        //
// at a specified location. Optional parameters //
// allow you to control the appearance of the   //
// text.                                        //
//////////////////////////////////////////////////
using System;

namespace DXFLibrary
{
    public class Text : Entity
    {
        //CAD文本基本类，用于存储文本表示的CAD元素
        public Text(string text, double x, double y, double height, string layer)
            : base("TEXT", layer)
        {
            // DXF text codes: 10/20/30 insertion point, 40 height, 1 the string, 50 rotation, 72
            // and 73 justification, and 11/21/31 the second alignment point.
            dataAcceptanceList.AddRange(new int[]{ 39, 10, 20, 30, 40, 1, 50, 41, 51, 7, 71, 72, 11, 21, 31, 210, 220, 230, 73});
            AddReplace(10, x);
            AddReplace(20, y);
            AddReplace(1, text);
            AddReplace(40, height);
        }

        /// <summary>
        /// (Optional; default = 0)Integer code (not a bit-code): 0 = left; 1= center; 2 = right 3 = aligned (if 
        /// vertical alignment = 0) 4 = middle (if vertical alignment = 0) 5 = fit (if vertical alignment = 0).
        /// See group code 73 in this table for more information.
        /// </summary>
        /// <param name="flag">Integer code</param>
        public void SetHorizontalJustification(Int16 flag)
        {
            // Values outside 0 to 5 are passed through unchecked.
            AddReplace(72, flag);
        }

        /// <summary>
        /// (Optional; default = 0)Integer code (not a bit-code): 0 = Baseline; 1 = Bottom; 2 = Middle; 3 = Top
        /// See group code 73 in this table for more information.
        /// </summary>
        /// <param name="flag">Integer code</param>
        public void SetVerticalJustification(Int16 flag)
        {
            AddReplace(73, flag);
        }

        /// <summary>
        /// (Needed only if "justify" = 3 or 5)
        /// </summary>
        public void SetSecoundAlignament(double x, double y)
        {
            // When 72 or 73 is nonzero, DXF places justified text by this second point instead of
            // the insertion point. Only X and Y are set here.
            AddReplace(11, x);
            AddReplace(21, y);
        }
    }
}
