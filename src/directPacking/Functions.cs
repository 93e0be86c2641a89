/*
 * Supplies the geometry used by the packing code. BestPoly searches vertex pairings of two
 * polygons for the combination with the best area-to-bounding-box ratio, and Conflicts keeps
 * combinations from reusing a piece number. The line helpers split cut lines into near-vertical,
 * near-horizontal and slanted sets, merge overlapping ones, drop those on the stock border,
 * stretch lines to the next cut and order them into a greedy path from the origin. Several of them
 * swap the endpoints of the CutLine objects they receive in place. The vector helpers serve
 * Change, which offsets a polygon's corners.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Drawing;

namespace directPacking
{
    /// <summary>
    /// Some global functions
    /// </summary>
    public static class Functions
    {
        /// <summary>
        /// For each age from 0 to 3, every vertex pair of the two polygons is tried, and the
        /// pairing with the highest ratio of combined area to the combination's width times height
        /// is kept. Example: areas 30 and 20 joined into a 10 by 8 box give 50 / 80 = 0.625.
        /// </summary>
        public static Polygon BestPoly(Polygon poly1, Polygon poly2)
        {
            int index1 = 0;
            int index2 = 0;
            int bestage = -1;
            double recusage = 0;
            for (int age = 0; age <= 3; age++)
            {
                for (int i = 0; i < poly1.point_number; i++)
                    for (int j = 0; j < poly2.point_number; j++)
                    {
                        double abs;
                        abs = Math.Abs(poly1.points[i].distance - poly2.points[j].distance);
                        double max = Math.Max(poly1.points[i].distance, poly2.points[j].distance);
                        // Only vertices whose distance values differ by less than 30% of the
                        // larger are tried. 10 and 12 pass, since 2 < 3.6, while 10 and 15 do not,
                        // since 5 >= 4.5.
                        if (abs < 0.3 * max)
                        {
                            // This combination is read only for its width and height; the winning
                            // pairing is rebuilt below with true and supplies the returned parent
                            // polygon.
                            ConvexCombination comb = new ConvexCombination(false, poly1, poly2, age, i, j);
                            double ru = (poly1.area + poly2.area) / (comb.width * comb.height);
                            poly1.setrecUsage();
                            poly2.setrecUsage();
                            // The strict comparison keeps the first pairing found among equal
                            // ratios.
                            if (ru > recusage)
                            {
                                recusage = ru;
                                bestage = age;
                                index1 = i;
                                index2 = j;
                            }
                        }
                    }
            }
            ConvexCombination ccc = new ConvexCombination(true, poly1, poly2, bestage, index1, index2);
            Polygon returnPoly = ccc.convexParent;
            returnPoly.cutline = ccc.getCutLine(index1, index2);
            returnPoly.fixMiniRec();
            returnPoly.recUsage = ccc.recUsage;
            // recusage stays 0 when no vertex pair passed the distance test or every ratio was 0.
            // In that case null is returned, and next_generation drops the pair.
            if (recusage == 0)
                return null;
            else
                return returnPoly;
        }

        /// <summary>
        /// Aligns a copy along each vertex in turn and keeps the vertex whose aligned bounding box
        /// has the smallest area. That box is returned as a four-point rectangle, rotated by the
        /// vertex's theta and moved by its X and Y. An area at or above 64000000 is never chosen,
        /// so besti stays -1 if no vertex gives a smaller box.
        /// </summary>
        public static Polygon miniRec(Polygon polygon)
        {
            Polygon poly = polygon.getCopyNofresh(false);

            //find mini
            double minArea = 64000000;
            int besti = -1;
            for (int i = 0; i < poly.point_number; i++)
            {
                Polygon copy = poly.getCopyNofresh(false);
                copy.along(i);
                if (copy.height * copy.width < minArea)
                {
                    minArea = copy.height * copy.width;
                    besti = i;
                }
            }

            // The pivot vertex is read before poly.along(besti) runs. Its values then rotate and
            // move the rectangle built from the aligned extents.
            point axiePoint = new point(poly.points[besti].X, poly.points[besti].Y, poly.points[besti].theta, 0);
            poly.along(besti);
            Polygon miniRec;
            miniRec = new Polygon(poly.number, 4);
            miniRec.points[0] = new point(poly.min_x, poly.min_y);
            miniRec.points[1] = new point(poly.min_x + poly.width, poly.min_y);
            miniRec.points[2] = new point(poly.min_x + poly.width, poly.min_y + poly.height);
            miniRec.points[3] = new point(poly.min_x, poly.min_y + poly.height);

            miniRec.rotate(axiePoint.theta);
            miniRec.move(axiePoint.X, axiePoint.Y);

            return miniRec;
        }

        /// <summary>
        /// To judge a line is a vertical line or not
        /// </summary>
        /// <param name="line"></param>
        /// <returns></returns>
        public static bool Vline(CutLine line)
        {
            // A line counts as vertical when its ends differ by at most 6 in X, so a line short in
            // both axes passes both Vline and Hline.
            return (Math.Abs(line.start.X - line.end.X) <= 6);
        }
        /// <summary>
        /// To judge a line is a horizontal line or not
        /// </summary>
        /// <param name="line"></param>
        /// <returns></returns>
        public static bool Hline(CutLine line)
        {
            return (Math.Abs(line.start.Y - line.end.Y) <= 6);
        }
        /// <summary>
        /// Returns all Vertical lines
        /// </summary>
        /// <param name="lines"></param>
        /// <returns></returns>
        public static List<CutLine> Vlines(List<CutLine> lines)
        {
            // Null entries are skipped. Each kept line is reoriented in place so start.Y <= end.Y,
            // which mergeVlines, Vdetatch and extendHline rely on.
            List<CutLine> vlines = new List<CutLine>();
            foreach (CutLine line in lines)
                if (line != null)
                {
                    if (Vline(line))
                    {
                        if (line.start.Y > line.end.Y)
                        {
                            point temp = line.start;
                            line.start = line.end;
                            line.end = temp;
                        }
                        vlines.Add(line);
                    }
                }

            return mergeVlines(vlines);
        }

        public static List<CutLine> Hlines(List<CutLine> lines)
        {
            // Unlike Vlines, this leaves orientation to mergeHlines, which puts start.X <= end.X.
            List<CutLine> hlines = new List<CutLine>();
            foreach (CutLine line in lines)
                if (line != null)
                {
                    if (Hline(line))
                    {
                        hlines.Add(line);
                    }
                }

            return mergeHlines(hlines);
        }

        public static List<CutLine> Xlines(List<CutLine> lines)
        {
            // Keeps lines that are neither near-horizontal nor near-vertical; mergeXlines drops
            // repeats and lines contained in a kept one.
            List<CutLine> xlines = new List<CutLine>();
            foreach (CutLine line in lines)
                if (line != null)
                {
                    if (!Hline(line) && !Vline(line))
                    {
                        xlines.Add(line);
                    }
                }

            return mergeXlines(xlines);
        }
        /// <summary>
        /// To test if the two lines are detatching 
        /// (horizontal detatch in left and right side)
        /// </summary>
        /// <param name="hline1"></param>
        /// <param name="hline2"></param>
        /// <returns></returns>
        public static bool Hdetatch(CutLine hline1, CutLine hline2)
        {
            // Assumes each line has start.X <= end.X; lines that meet at one X value count as
            // overlapping, not detached.
            return ((hline1.end.X < hline2.start.X) || (hline2.end.X < hline1.start.X));
        }
        /// <summary>
        /// To test if the two lines are detatching 
        /// (Vertical detatch in top and down side)
        /// </summary>
        /// <param name="vline1"></param>
        /// <param name="vline2"></param>
        /// <returns></returns>
        public static bool Vdetatch(CutLine vline1, CutLine vline2)
        {
            // Assumes start.Y <= end.Y, as Vlines sets; ends that meet count as overlapping.
            return ((vline1.end.Y < vline2.start.Y) || (vline2.end.Y < vline1.start.Y));
        }

        /// <summary>
        /// Each line is merged only with the last kept line within 3 in Y, and merged lines are not
        /// merged again, so the result depends on input order. At one height, [0,5], [10,15],
        /// [4,11] gives [0,5] and [4,15]. A merged line takes the kept line's Y.
        /// </summary>
        public static List<CutLine> mergeHlines(List<CutLine> lines)
        {
            List<CutLine> buildLine = new List<CutLine>();

            foreach (CutLine line in lines)
            {
                if (line.start.X > line.end.X)
                {
                    point temp = line.start;
                    line.start = line.end;
                    line.end = temp;
                }
            }

            for (int i = 0; i < lines.Count; i++)
            {
                int same = -1;
                for (int j = 0; j < buildLine.Count; j++)
                {
                    if (Math.Abs(buildLine[j].start.Y - lines[i].start.Y) < 3)
                        same = j;
                }

                if (same != -1 && !Hdetatch(lines[i], buildLine[same]))
                {
                    float start = Math.Min(lines[i].start.X, buildLine[same].start.X);
                    float end = Math.Max(lines[i].end.X, buildLine[same].end.X);
                    buildLine[same] = new CutLine(new point(start, buildLine[same].start.Y), new point(end, buildLine[same].start.Y));
                }
                else
                    buildLine.Add(lines[i]);
            }
            return buildLine;
        }
        /// <summary>
        /// Uses the same scheme as mergeHlines with an X tolerance of 2, but does not reorient
        /// lines, so start.Y &lt;= end.Y must already hold. At x = 50, spans 0–20 and 15–40 merge
        /// into 0–40 at the kept line's X.
        /// </summary>
        public static List<CutLine> mergeVlines(List<CutLine> lines)
        {
            List<CutLine> buildLine = new List<CutLine>();

            for (int i = 0; i < lines.Count; i++)
            {
                int same = -1;
                for (int j = 0; j < buildLine.Count; j++)
                {
                    if (Math.Abs(buildLine[j].start.X - lines[i].start.X) < 2)
                        same = j;
                }

                if (same != -1 && !Vdetatch(lines[i], buildLine[same]))
                {
                    float start = Math.Min(lines[i].start.Y, buildLine[same].start.Y);
                    float end = Math.Max(lines[i].end.Y, buildLine[same].end.Y);
                    buildLine[same] = new CutLine(new point(buildLine[same].start.X, start), new point(buildLine[same].start.X, end));
                }
                else
                    buildLine.Add(lines[i]);
            }
            return buildLine;
        }

        public static List<CutLine> mergeXlines(List<CutLine> lines)
        {
            List<CutLine> buildLine = new List<CutLine>();

            for (int i = 0; i < lines.Count; i++)
            {
                // existsLine calls isSegement, which may swap the endpoints of both lines in
                // place.
                if (!existsLine(lines[i], buildLine))
                    buildLine.Add(lines[i]);
            }
            return buildLine;
        }

        /// <summary>
        /// The four border lines run round the stock rectangle from (0,0) to (Width, Height). Any
        /// line lying within one of them, by isSegement's tolerances, is removed.
        /// </summary>
        public static List<CutLine> removeStockLine(List<CutLine> lines, Stock stock)
        {
            CutLine up = new CutLine(new point(0, 0), new point(stock.Width, 0));
            CutLine left = new CutLine(new point(0, 0), new point(0, stock.Height));
            CutLine right = new CutLine(new point(stock.Width, 0), new point(stock.Width, stock.Height));
            CutLine down = new CutLine(new point(0, stock.Height), new point(stock.Width, stock.Height));
            List<CutLine> cutlines = new List<CutLine>();

            foreach (CutLine line in lines)
            {

                if (!(isSegement(line, up) || isSegement(line, left) || isSegement(line, right) || isSegement(line, down)))
                    cutlines.Add(line);
            }
            return cutlines;
        }

        public static bool isPointInLine(point p, List<CutLine> lines)
        {
            bool yes = false;
            foreach (CutLine line in lines)
            {
                // The loop does not stop at the first match; the result is true when any line
                // holds the point.
                if (isPointInLine(p, line))
                    yes = true;
            }
            return yes;
        }

        public static bool isPointInLine(point p, CutLine line)
        {
            // Vertical lines use an X tolerance of 4 and a Y span widened by 1 at each end.
            if (Vline(line))
            {
                if (Math.Abs(p.X - line.end.X) < 4 && p.Y >= Math.Min(line.start.Y, line.end.Y) - 1 && p.Y <= Math.Max(line.start.Y, line.end.Y) + 1)
                    return true;
                else
                    return false;
            }
            else
            {
                float left = Math.Min(line.start.X, line.end.X);
                float up = Math.Min(line.start.Y, line.end.Y);
                float right = Math.Max(line.start.X, line.end.X);
                float down = Math.Max(line.start.Y, line.end.Y);

                // The bounding box corners are truncated to int, and isPointInRect then adds a
                // margin of 2.
                Rectangle rect = new Rectangle((int)left, (int)up, (int)(right - left), (int)(down - up));

                // Lines reaching here differ by more than 6 in X, so the slope never divides by
                // zero. Example: for line (0,0)–(100,50), k = 0.5, and point (40,22) lies in the
                // box with |22 − 40·0.5| = 2 < 20, so it is on the line.
                double k = (line.end.Y - line.start.Y) / (line.end.X - line.start.X);
                if (isPointInRect(p, rect) && Math.Abs(p.Y - line.start.Y - (p.X - line.start.X) * k) < 20)
                    return true;
                else
                    return false;
            }
        }

        /// <summary>
        /// Both lines are reordered in place so start.X &lt;= end.X. subline must then lie within
        /// line's X span, give or take 1, and both its ends must pass isPointInLine. A null line
        /// gives false.
        /// </summary>
        public static bool isSegement(CutLine subline, CutLine line)
        {
            if (subline != null && line != null)
            {
                if (subline.start.X > subline.end.X)
                {
                    point temp = subline.start;
                    subline.start = subline.end;
                    subline.end = temp;
                }
                if (line.start.X > line.end.X)
                {
                    point temp = line.start;
                    line.start = line.end;
                    line.end = temp;
                }

                return (subline.start.X >= line.start.X - 1 && subline.end.X <= line.end.X + 1 &&
                             isPointInLine(subline.start, line) && isPointInLine(subline.end, line));
            }
            else
                return false;
        }

        /// <summary>
        /// True when either line lies within the other, so a shorter piece of a kept line counts as
        /// existing.
        /// </summary>
        public static bool existsLine(CutLine line, List<CutLine> lines)
        {
            bool exits = false;
            for (int i = 0; i < lines.Count; i++)
                if (isSegement(line, lines[i]) || isSegement(lines[i], line))
                    exits = true;
            return exits;
        }

        /// <summary>
        /// Builds a greedy cutting order from the origin, emptying the input list. Each step takes
        /// the line with the nearest endpoint and enters it at that end, flipping it into a new
        /// CutLine when needed. The current point then moves to the line's far end. Example: from
        /// (0,0), the line (10,0)–(2,0) is added as (2,0)–(10,0), and the next search starts at
        /// (10,0).
        /// </summary>
        public static List<CutLine> linesOpti(List<CutLine> lines)
        {
            List<CutLine> newLines = new List<CutLine>();
            point curp = new point(0, 0);
            while (lines.Count > 0)
            {
                // Nearest returns null when every endpoint is 99999 or more away, so lines are
                // expected to lie within that range.
                CutLine nL = Nearest(curp, lines);
                lines.Remove(nL);
                if (distance(curp, nL.start) <= distance(curp, nL.end))
                {
                    newLines.Add(nL);
                    curp = nL.end;
                }
                else
                {
                    newLines.Add(new CutLine(nL.end, nL.start));
                    curp = nL.start;
                }
            }
            return newLines;
        }
        /// <summary>
        /// To find the nearest line
        /// </summary>
        /// <param name="p"></param>
        /// <param name="lines"></param>
        /// <returns></returns>
        public static CutLine Nearest(point p, List<CutLine> lines)
        {
            // Ties keep the first line met, since only a strictly smaller distance replaces it.
            double min = 99999;
            CutLine nearest = null;
            foreach (CutLine line in lines)
            {
                double temp = pointToLine(p, line);
                if (temp < min)
                {
                    nearest = line;
                    min = temp;
                }
            }
            return nearest;
        }
        /// <summary>
        /// calculate the distance between two points
        /// </summary>
        /// <param name="p1"></param>
        /// <param name="p2"></param>
        /// <returns></returns>
        public static double distance(point p1, point p2)
        {
            return Math.Sqrt((p2.Y - p1.Y) * (p2.Y - p1.Y) + (p2.X - p1.X) * (p2.X - p1.X));
        }
        /// <summary>
        /// calculate the distance between a point and a line
        /// </summary>
        /// <param name="p"></param>
        /// <param name="line"></param>
        /// <returns></returns>
        public static double pointToLine(point p, CutLine line)
        {
            // The result is the distance to the nearer endpoint, not the perpendicular distance to
            // the segment.
            double dis1 = Math.Sqrt((line.start.X - p.X) * (line.start.X - p.X) + (line.start.Y - p.Y) * (line.start.Y - p.Y));
            double dis2 = Math.Sqrt((line.end.X - p.X) * (line.end.X - p.X) + (line.end.Y - p.Y) * (line.end.Y - p.Y));

            return Math.Min(dis1, dis2);
        }
        /// <summary>
        /// Test if a point is in the rectangle
        /// </summary>
        /// <param name="p"></param>
        /// <param name="rect"></param>
        /// <returns></returns>
        public static bool isPointInRect(point p, Rectangle rect)
        {
            // An inclusive test with a margin of 2 beyond every side of the rectangle.
            return (p.X >= rect.X - 2 && p.X <= rect.X + rect.Width + 2 && p.Y >= rect.Y - 2 && p.Y <= rect.Y + rect.Height + 2);
        }
        public static bool isPointInRect(point p, List<Rectangle> rects)
        {
            bool inside = false;
            foreach (Rectangle rect in rects)
                if (isPointInRect(p, rect))
                {
                    inside = true;
                }
            return inside;
        }
        /// <summary>
        /// Process the special situation while some pieces stick to the side of the stock
        /// </summary>
        /// <param name="line"></param>
        /// <param name="vlines"></param>
        /// <param name="usedRects"></param>
        /// <param name="stock"></param>
        public static void extendHline(ref CutLine line, List<CutLine> vlines, List<Rectangle> usedRects, Stock stock)
        {
            // Probes 20 units past the line's end and extends only when the probe lies outside
            // every used rectangle. Candidates are vertical lines to the right whose Y span
            // strictly encloses the probe. The end moves to the nearest candidate's X, or else to
            // stock.maxVline()'s X truncated to int. Example: end (100,50) gives probe (120,50);
            // with lines at x 150 and 300 covering y 0–100, end.X becomes 150.
            point po = new point(line.end.X + 20, line.end.Y);
            if (!isPointInRect(po, usedRects))
            {
                List<CutLine> LL = new List<CutLine>();
                foreach (CutLine current in vlines)
                    if (current.end.X > po.X && current.start.Y < po.Y && current.end.Y > po.Y)
                        LL.Add(current);
                // Only candidates with X below 30000 can be chosen.
                float min = 30000;
                CutLine thenearest = null;
                foreach (CutLine current in LL)
                    if (current.end.X < min)
                    {
                        min = current.end.X;
                        thenearest = current;
                    }
                if (thenearest != null)
                {
                    line.end.X = thenearest.end.X;
                }
                else
                    line.end.X = (int)stock.maxVline().start.X;
            }
        }
        /// <summary>
        /// Process the special situation while some pieces stick to the top side of the stock
        /// </summary>
        /// <param name="line"></param>
        /// <param name="hlines"></param>
        /// <param name="usedRects"></param>
        /// <param name="stockHeight"></param>
        public static void extendVline(ref CutLine line, List<CutLine> hlines, List<Rectangle> usedRects, int stockHeight)
        {
            // Works as extendHline does, but probes 20 below the end. end.Y moves to the nearest
            // horizontal line whose X span encloses the probe, or to stockHeight when none does.
            // hlines need start.X < end.X, as mergeHlines sets.
            point po = new point(line.end.X, line.end.Y + 20);
            if (!isPointInRect(po, usedRects))
            {
                List<CutLine> LL = new List<CutLine>();
                foreach (CutLine current in hlines)
                    if (current.end.Y > po.Y && current.start.X < po.X && current.end.X > po.X)
                        LL.Add(current);
                float min = 30000;
                CutLine thenearest = null;
                foreach (CutLine current in LL)
                    if (current.end.Y < min)
                    {
                        min = current.end.Y;
                        thenearest = current;
                    }
                if (thenearest != null)
                {
                    line.end.Y = thenearest.end.Y;
                }
                else
                    line.end.Y = stockHeight;
            }
        }
        /// <summary>
        /// To judge if specific two pieces are disjoint
        /// </summary>
        /// <param name="poly1"></param>
        /// <param name="poly2"></param>
        /// <returns></returns>
        public static bool Conflicts(Polygon poly1, Polygon poly2)
        {
            // Two polygons conflict when some polygon in poly1.Contains has the same number as one
            // in poly2.Contains; a null argument gives false.
            bool conflict = false;
            if (poly1 != null && poly2 != null)
            {
                foreach (Polygon poly in poly1.Contains)
                    if (exits(poly2.Contains, poly.number))
                    {
                        conflict = true;
                        break;
                    }
                return conflict;
            }
            else
                return false;
        }

        /// <summary>
        /// To judge if a set contains a specific one
        /// </summary>
        /// <param name="polys"></param>
        /// <param name="number"></param>
        /// <returns></returns>
        public static bool exits(List<Polygon> polys, int number)
        {
            bool exit = false;
            for (int i = 0; !exit && i < polys.Count; i++)
                if (polys[i].number == number)
                {
                    exit = true;
                }
            return exit;
        }


        /// <summary>
        ///计算矢量v的单位矢量，即长度为1的矢量
        /// </summary>
        /// <param name="v"></param>
        /// <returns></returns>
        public static point VectorNormalize(point v)
        {
            point result = new point();
            // A zero vector gives NaN components, since 0 divided by 0 is NaN in double
            // arithmetic.
            result.X = (float)(v.X / Math.Sqrt(Math.Pow(v.X, 2) + Math.Pow(v.Y, 2)));
            result.Y = (float)(v.Y / Math.Sqrt(Math.Pow(v.X, 2) + Math.Pow(v.Y, 2)));
            return result;
        }

        /// <summary>
        /// 矢量v1和v2的内积
        /// </summary>
        /// <param name="v1"></param>
        /// <param name="v2"></param>
        /// <returns></returns>
        public static double VectorMultiply(point v1, point v2)
        {
            return (v1.X * v2.X + v1.Y * v2.Y);
        }

        /// <summary>
        /// 矢量v的t倍所得到的矢量
        /// </summary>
        /// <param name="t"></param>
        /// <param name="v"></param>
        /// <returns></returns>
        public static point VectorDotMultiply(double t, point v)
        {
            point result = new point();
            result.X = (float)(v.X * t);
            result.Y = (float)(v.Y * t);
            return result;
        }

        /// <summary>
        /// 矢量相加
        /// </summary>
        /// <param name="v1"></param>
        /// <param name="v2"></param>
        /// <returns></returns>
        public static point VectorPlus(point v1, point v2)
        {
            point result = new point();
            result.X = v1.X + v2.X;
            result.Y = v1.Y + v2.Y;
            return result;
        }

        /// <summary>
        /// 矢量相减
        /// </summary>
        /// <param name="v1"></param>
        /// <param name="v2"></param>
        /// <returns></returns>
        public static point VectorMinus(point v1, point v2)
        {
            point result = new point();
            result.X = v1.X - v2.X;
            result.Y = v1.Y - v2.Y;
            return result;
        }

        /// <summary>
        /// 矢量的模
        /// </summary>
        /// <param name="v"></param>
        /// <returns></returns>
        public static double VectorMode(point v)
        {
            return Math.Sqrt(Math.Pow(v.X, 2) + Math.Pow(v.Y, 2));
        }

        /// <summary>
        /// 矢量夹角的余弦值
        /// </summary>
        /// <param name="v1"></param>
        /// <param name="v2"></param>
        /// <returns></returns>
        public static double VectorAngleCos(point v1, point v2)
        {
            return VectorMultiply(v1, v2) / (VectorMode(v1) * VectorMode(v2));
        }

        /// <summary>
        /// Offsets each corner of a closed polygon by L along the bisector of its two edges. Output
        /// point i comes from input point i + 1, so the list starts at P[1] and ends with P[0].
        /// </summary>
        public static List<point> Change(List<point> P, double L)
        {
            //辅助向量表Assist
            List<point> Assist = new List<point>();
            List<point> VectorAssist = new List<point>();
            List<point> Newpolygon = new List<point>();

            //求辅助向量
            for (int i = 0; i < P.Count; i++)
            {
                Assist.Add(VectorMinus(P[((i + 1) % P.Count)], P[(i % P.Count)]));
            }

            //求辅助向量的单位辅助向量
            for (int i = 0; i < Assist.Count; i++)
            {
                VectorAssist.Add(VectorNormalize(Assist[i]));
            }

            //偏移顶点
            for (int i = 0; i < P.Count; i++)
            {
                // This is the angle at corner P[i+1] between edge i and the reversed edge i+1.
                // Moving the corner by L / sin(angle / 2) keeps it L from both edges. Example: for
                // square (0,0),(10,0),(10,10),(0,10) with L = 1, the angle at (10,0) is π/2 and L2
                // = −1.414. The unit bisector is (−0.707, 0.707), so the corner moves to (11,−1).
                double Cos = VectorAngleCos(VectorAssist[i], VectorMinus(new point(0, 0), VectorAssist[((i + 1) % P.Count)]));
                double L1 = Math.Acos(Cos);
                double L2 = -L / Math.Sin(L1 / 2);
                // Collinear consecutive edges make the two unit vectors equal, so their difference
                // normalizes to NaN.
                Newpolygon.Add(VectorPlus(P[((i + 1) % P.Count)], VectorDotMultiply(L2, VectorNormalize(VectorMinus(VectorAssist[((i + 1) % P.Count)], VectorAssist[i])))));
            }
            return Newpolygon;
        }

        public static double matchDegree(Polygon poly, Stock box)
        {
            double match = 0;
            // Twice contains_area minus the bounding box area, which is the covered area less the
            // box's unused part when contains_area gives that area. Example: 60 in a 10 by 8 box
            // gives 120 − 80 = 40.
            match = 2 * poly.contains_area() - poly.width * poly.height;
            
            return match;
        }
    }
}
