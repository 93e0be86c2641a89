/*
 * Holds a line segment between two point objects and provides in-place transforms: mirroring,
 * translation and rotation about the origin. It also provides two ways to draw the segment scaled
 * by a ratio. The constructor and getCopy build new point instances from the coordinates, so a
 * CutLine never shares point objects with the points it was given, and its transforms only change
 * its own endpoints.
 */
using System;
using System.Drawing;

namespace directPacking
{
    public class CutLine
    {
        public point start;     //直线起点
        public point end;       //直线终点

        public CutLine(point Start, point End)      //构造函数，拷贝构造
        {
            start = new point(Start.X, Start.Y);
            end = new point(End.X, End.Y);
        }

        public void draw(Graphics g,float ratio)        //画图函数，无连线端点编号
        {
            g.DrawLine(Pens.Red, ratio * start.X, ratio * start.Y, ratio * end.X, ratio * end.Y);
        }

        /// <summary>
        /// Draws a 5-pixel green segment and writes depth as a yellow label at the scaled midpoint.
        /// For example, start (0,0), end (100,40) and ratio 0.5 place the label at (25,10).
        /// </summary>
        public void draw(Graphics g, float ratio, int depth)        //画图函数，带连线端点编号
        {
            using (Pen pen = new Pen(Color.Green, 5))
                g.DrawLine(pen, ratio * start.X, ratio * start.Y, ratio * end.X, ratio * end.Y);

            // Uses the fourth installed font family, so it needs at least four families to be
            // installed on the machine.
            Font font = new Font(FontFamily.Families[3], 20, FontStyle.Regular);
            g.DrawString(depth.ToString(), font, Brushes.Yellow, ratio * (start.X + end.X) / 2, ratio * (start.Y + end.Y) / 2);
            font.Dispose();
        }

        public CutLine getCopy()        //深度拷贝
        {
            return new CutLine(start, end);
        }

        public void X_mirror()          //关于X轴翻转
        {
            start.X = -start.X;
            end.X = -end.X;
        }

        public void Y_mirror()          //关于Y轴翻转
        {
            start.Y = -start.Y;
            end.Y = -end.Y;
        }

        public void move(float x, float y)      //平移
        {
            start.X += x;
            start.Y += y;
            end.X += x;
            end.Y += y;
        }

        /// <summary>
        /// Rotates both endpoints by t radians about the origin. The old x and y are saved first
        /// because the new Y still needs the old X. For example, t = π/2 maps (1,0) to about (0,1).
        /// </summary>
        public void rotate(double t)            //旋转
        {
            float temp_x;
            float temp_y;

            temp_x = start.X;
            temp_y = start.Y;
            start.X = (float)(Math.Cos(t) * temp_x - Math.Sin(t) * temp_y);
            start.Y = (float)(Math.Sin(t) * temp_x + Math.Cos(t) * temp_y);

            temp_x = end.X;
            temp_y = end.Y;
            end.X = (float)(Math.Cos(t) * temp_x - Math.Sin(t) * temp_y);
            end.Y = (float)(Math.Sin(t) * temp_x + Math.Cos(t) * temp_y);
        }
    }
}
