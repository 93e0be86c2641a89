/*
 * Holds one point as public float X and Y plus theta, angle and distance values. Each constructor
 * fills a different subset, and any field a constructor leaves unset, such as distance in the
 * four-argument form, keeps its default of zero.
 */
using System.Windows.Forms;

namespace directPacking
{
    public class point
    {
        public float X;
        public float Y;
        public double theta;
        public double angle;
        public float distance;

        //带角度,切褶角构造点
        public point(float x, float y, double t, double Angle)
        {
            X = x;
            Y = y;
            theta = t;
            angle = Angle;
        }

        //带距离,切褶角构造点
        public point(float x, float y, double t, double Angle, float Distance)
        {
            X = x;
            Y = y;
            theta = t;
            angle = Angle;
            distance = Distance;
        }
    
        //坐标构造点
        public point(float x, float y)
        {
            X = x;
            Y = y;
            theta = 0;
            angle = 0;
            distance = 0;
        }

        //空点
        public point() { }
    }
}
