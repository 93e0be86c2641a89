 
/*
 * Segment geometry on CutLine start and end points. crossPoint meets a line with a polygon edge,
 * and getintersection meets two infinite lines by slope. extendLineInPoly stretches a line along x
 * to crossings with each polygon edge in turn.
 */
namespace directPacking
{
    public static class LineCross
    { 
        /// <summary>
        /// 计算线段与折线的交点坐标
        /// </summary> 
        public static point crossPoint(CutLine line, CutLine polyline)
        {
            point p1 = polyline.start;   // 折线起点                         
            point p2 = polyline.end;     // 折线终点              
            point p3 = line.start;       // 线段起点         
            point p4 = line.end;         // 线段终点
            // r is the position along polyline where it meets the infinite line through p3 and p4;
            // 0 is p1 and 1 is p2. For polyline (0,0)-(10,0) and line (5,-1)-(5,1), r is 0.5 and p
            // is (5,0). Parallel lines give a zero denominator, and the resulting infinity or NaN
            // fails the range test.
            float r = ((p1.Y - p4.Y) * (p3.X - p4.X) - (p1.X - p4.X) * (p3.Y - p4.Y)) /
                    ((p2.X - p1.X) * (p3.Y - p4.Y) - (p2.Y - p1.Y) * (p3.X - p4.X));
           point p = new point(-5f,- 5f,-5,-5);
            p.X = p1.X + (p2.X - p1.X) * r;
            p.Y = p1.Y + (p2.Y - p1.Y) * r; 
            // Only crossings on the edge, with a small tolerance past each end, are returned;
            // otherwise null.
            if (r <= 1.0011 && r >= -0.001)
                return p;
            else
                return null;

        }

        public static point getintersection(CutLine line1, CutLine line2)
        {
            point p1 = line1.start;
            point p2 = line1.end;

            point p3 = line2.start;
            point p4 = line2.end;

            float line1_k = 0, line2_k = 0;
            int mode = 0;
            // mode gets 1 when line1 is not vertical and 2 when line2 is not. Both vertical, or
            // equal slopes, give null; one vertical line fixes x to its own x.
            if (p1.X != p2.X)
            {
                line1_k = (p2.Y - p1.Y) / (p2.X - p1.X);
                mode = 1;
            } if (p3.X != p4.X)
            {
                line2_k = (p4.Y - p3.Y) / (p4.X - p3.X);
                mode += 2;
            }
             

            switch (mode)
            {
                case 0:
                    if (p1.X == p3.X)           // 如果两线段相同
                    {
                        return null;
                    }
                    else {

                        return null;
                    }
                case 1:
                    {
                        float x = p3.X;
                        float y = line1_k * x - line1_k * p1.X + p1.Y;
                        return new point(x, y);
                    }
                case 2:
                    {
                        float x = p1.X;
                        float y = line2_k * x - line2_k * p3.X + p3.Y;
                        return new point(x, y);
                    }


                case 3:
                    if (line1_k == line2_k) return null;
                    float x1 = (line1_k * p1.X - line2_k * p3.X - p1.Y + p3.Y) / (line1_k - line2_k);
                    float y1 = line1_k * x1 - line1_k * p1.X + p1.Y;
                    return new point(x1, y1);
                default:

                    return null;
            }
             
        }



        public static CutLine extendLineInPoly(Polygon poly, CutLine line)
        {
            // Each edge is tested against the line grown so far, so later edges see earlier
            // extensions.
            CutLine result = line;
            for (int i = 0; i < poly.point_number; i++)
            {
                CutLine polyline = new CutLine(poly.points[i], poly.points[(i + 1) % poly.point_number]);
                result = extend(result, polyline);
            }
            return result;
        }


        public static CutLine extend(CutLine line, CutLine polyline)
        {
            point temp;
            // Orders the ends so start has the smaller x; this swaps the points of the CutLine
            // passed in.
            if (line.start.X > line.end.X)
            {
                temp = line.start;
                line.start = line.end;
                line.end = temp;
            }

            point result = crossPoint(line, polyline);

            // A crossing beyond either end replaces that end, and one between the ends leaves the
            // line unchanged.
            if (result != null)
            {
                if (result.X > line.end.X)
                    return new CutLine(line.start, result);

                else if (result.X < line.start.X)
                    return new CutLine(result, line.end);
                else return line;
            }
            return line;

        }
    } 
}
