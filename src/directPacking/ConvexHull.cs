/*
 * Computes the convex hull of two polygons' vertices with a Graham-style scan. The vertex lists
 * are merged with near-duplicates dropped, and the lowest point becomes the pivot. The rest are
 * sorted by cross product around it, and a stack pops points that turn the wrong way. The result
 * is a new Polygon passed through its own eliminatePoint and refresh calls.
 */
using System;
using System.Collections.Generic;
 
namespace directPacking
{
    public class ConvexHull
    {
        public ConvexHull()
        {

        }
        /// <summary>
        /// 求凸包，参考复杂几何计算
        /// </summary>
        /// <param name="p1"></param>
        /// <param name="p2"></param>
        /// <returns></returns>
        public Polygon getConvexed(Polygon p1, Polygon p2)
        {
            int i;
            int j;
            int k;
            int q = 0;
            double ymin = 32767;

            i = 0;
            int len = 0;
            point[] p = new point[p1.point_number + p2.point_number]; 
               
            List<point> points = getPoints(p1,p2);
             
            for (i = 0; i < points.Count; i++)
            {
                // Picks the lowest Y; on a tie with the current pick, the smaller X wins.
                if ((points[i].Y < ymin) || ((points[i].Y == points[q].Y) && (points[i].X < points[q].X)))
                {
                    q = i;
                    ymin = points[i].Y;
                }
            }
   
            Swap(0, q,points);
 
            
            // Selection sort around points[0]: each pass swaps in the point cmp ranks first, with
            // collinear points ordered nearer first.
            for (i = 1; i < points.Count; i++)
            {
                j = i;
                
               for (k = i + 1; k < points.Count; k++)
                  if (cmp(points, points[k], points[j])) { 
                      j = k;
                  } 
                Swap(i, j, points);

             }

            // The first three sorted points seed the stack, so the merged list needs at least
            // three points. len is the index of the stack top.
            for (i = 0; i <= 2; i++) p[i] = points[i];
            len= 2;
        
            for (i = 3; i < points.Count; i++)
            {
                while (len >= 1 && multiplY(points[i], p[len], p[len - 1]) > 0) len--;
                len++;
                p[len] = points[i];
            }
            // The hull gets len+1 points, copied from p[0] to p[len].
            Polygon convex = new Polygon(0,len+1);
            for (i = 0; i <= len; i++) convex.points[i] = p[i];
            convex.eliminatePoint();
            convex.refresh();
            convex.refreshOnce();
            return convex;
            
    
        }

        public List<point> getPoints(Polygon p1, Polygon p2)
        {
            List<point> result = new List<point>();
            for (int i = 0; i < p1.point_number; i++)
                result.Add(p1.points[i]);
            for (int i = 0; i < p2.point_number; i++)
                if (!exits(p2.points[i], result))
                    result.Add(p2.points[i]);

            return result;
        }

        public List<point> getPoints(Polygon p1 )
        {
            List<point> result = new List<point>();
            for (int i = 0; i < p1.point_number; i++)
                result.Add(p1.points[i]);
              return result;
        }


        /// <summary>
        /// Points closer than 1 unit count as the same, so a poly2 vertex within 1 of any kept
        /// point is dropped.
        /// </summary>
        public bool exits(point p, List<point> points)
        {
            bool result = false;
            for (int i = 0; i < points.Count; i++)
                if (Polygon.distance(p, points[i]) < 1f)
                {
                    result = true;
                    break;
                }
            return result;
        }

        /// <summary>
        /// Cross product of (sp−op) and (ep−op); for sp (1,0), ep (0,1) and op (0,0) it is 1.
        /// </summary>
        public double multiplY(point sp, point ep, point op)
        {
            return (sp.X - op.X) * (ep.Y - op.Y) - (ep.X - op.X) * (sp.Y - op.Y);   
        }
        public double distance(point p1, point p2)
        {
            return Math.Sqrt((p1.X - p2.X) * (p1.X - p2.X) + (p1.Y - p2.Y) * (p1.Y - p2.Y));   
        }
        /// <summary>
        /// True when a sorts before b: a positive cross product about the pivot, or, when
        /// collinear, a lying nearer the pivot.
        /// </summary>
        private bool cmp(List<point> points,point a, point b)
        {

            if (multiplY(points[0], a, b) == 0) return distance(points[0], a) < distance(points[0], b);
            return multiplY(points[0], a, b) > 0;
        }

        private void Swap(int px, int py, List<point> points)
        {
            point a = points[px];
            points[px] = points[py];
            points[py] = a;
        }

    }
}
