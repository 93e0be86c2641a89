/*
 * Holds five fixed RGB colors as shared public static fields; they are not readonly, so any code
 * can reassign them for every user.
 */
using System.Drawing;

namespace directPacking
{
    public static class Colors
    {
        public static Color color1 = Color.FromArgb(33, 38, 64);
        public static Color color2 = Color.FromArgb(93, 113, 140);
        public static Color color3 = Color.FromArgb(75, 149, 66);
        public static Color color4 = Color.FromArgb(96, 191, 191);
        public static Color color5 = Color.FromArgb(239, 242, 216);
        
    }
}
