using System;
using System.Collections.Generic;
using System.Linq;

namespace DXFLibrary
{
    /// <summary>
    /// Line Type class represents the single line type entry in the LTYPE table of the DXF file.
    /// It  defines property of a linetype (dash, dot pattern) associated with layers and entities.
    /// </summary>
    public class LineType : TableEntry
    {
        /// <summary>
        /// Mirrors group 73: every AddElement increments it and rewrites 73, so the count matches
        /// the number of elements added.
        /// </summary>
        private Int16 nrElements;

        /// <summary>
        /// Creates a new linetype with the given name, description and length of the line.
        /// </summary>
        /// <param name="name">The name of the line type.</param>
        /// <param name="description">The description of the line type.</param>
        /// <param name="patternLength">The total length of the line.</param>
        public LineType(string name, string description, double patternLength)
            : base("LTYPE")
        {
            dataAcceptanceList.AddRange(new int[] { 2, 70, 3, 72, 73, 40, 49, 74, 75, 340, 46, 50, 44, 45, 9 });

            AddReplace (2, name); // name
            AddData(70, (Int16)0);  // standard flags
            AddData(3, description);  // description
            AddData(72, (Int16)65);   // alignment code? ASCII for capital A
        
            nrElements = 0;
            // Group 73 starts at 0 and is rewritten through AddReplace on every AddElement.
            AddReplace (73, nrElements);	// number of elements 
			AddReplace (40, patternLength); // pattern length
		}

        /// <summary>
        /// This form writes no LTYPE groups and leaves nrElements at 0, so AddElement counts from
        /// 1.
        /// </summary>
        public LineType(string s) : base(s, true)
        {
        }

        /// <summary>
        /// Add a dash or a dot to a line. Positive values produce dashes, negative values produce dots.
        /// </summary>
        /// <param name="length">The dash/dot length.</param>
        public void AddElement(double length)
        {
            // Each element starts with its 49 length group. The text and shape forms add their 74,
            // 75, 50 and 9 groups right after it, so those groups stay tied to the length before
            // them.
            AddData(49, length);	// Add a length/dot element
            nrElements++;
            AddReplace(73, nrElements);	// update number of elements 
        }

        /// <summary>
        /// Add a text element to the line.
        /// </summary>
        /// <param name="length">Just like <see cref="LineType.AddElement(double)"/>.</param>
        /// <param name="text">The text to print the lines/dots with.</param>
        /// <param name="absoluteRotation">Determines wether the text should be printed with a absolute or a relative rotation.
        /// Absolute means horizontal, relative means parallel to the line.</param>
        /// <param name="rotation">The rotation in degrees. Normally 0.</param>
        public void AddElement(double length, string text, bool absoluteRotation, double rotation)
        {
            AddData(49, length);	// Add a length/dot element
            if (absoluteRotation)
                AddData(74, (Int16)3);	// Add a string element, absolute rotation
            else
                AddData(74, (Int16)2);	// Add a string element, relative roration
            AddData(75, (Int16)0);	// dummy (unused) shape number value = 0
            AddData(50, rotation);	// rotation angle in radians for shape or text
            AddData(9, text);		// Text to be drawn

            nrElements++;
            AddReplace(73, nrElements);	// update number of elements 
        }

        /// <summary>
        /// Add a shape (from an SHX file) to a line. See DXF Reference on "Embedded Shapes and Textures" for more information.
        /// </summary>
        /// <param name="length">Just like <see cref="LineType.AddElement(double)"/>.</param>
        /// <param name="shapeNumber">The shape number. (Normally 0 in font files SHX.)</param>
        /// <param name="absoluteRotation">Determines wether the shape should be printed with a absolute or a relative rotation.
        /// Absolute means horizontal, relative means parallel to the line.</param>
        /// <param name="rotation">The rotation in degrees. Normally 0 or 270.</param>
        public void AddElement(double length, Int16 shapeNumber, bool absoluteRotation, double rotation)
        {
            AddData(49, length);	// Add a length/dot element

            if (absoluteRotation)
                AddData(74, (Int16)5);// Add a string element (using 5 and not 3 for some reason...), absolute rotation
            else
                AddData(74, (Int16)4);	// Add a string element (using 4 and not 2 for some reason...), relative roration

            AddData(75, shapeNumber);			// shape number (0 in font file because they contain only 1 shape)

            // Passing -1000 as rotation leaves group 50 out for this element.
            if (rotation != -1000)// special code
                AddData(50, rotation);// rotation angle in radians for shape or text

            nrElements++;
            AddReplace(73, nrElements);	// update number of elements 

        }

    }
}
