/*
 * Checks the geometry helpers against hand-worked shapes: sorting and merging cut lines, border
 * removal, cut ordering, polygon area, rotation, growth and copying, convex hulls, line extension,
 * intersection and centres of gravity. Results are compared as numbers or as one Text string, so
 * the order of lines is checked too.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using directPacking;
using Xunit;

namespace Tests
{
    public class GeometryTests
    {
        /// <summary>
        /// Keeps the endpoints in the order given, so a reversed line stays reversed until a helper
        /// normalizes it.
        /// </summary>
        static CutLine L(float x1, float y1, float x2, float y2)
        {
            return new CutLine(new point(x1, y1), new point(x2, y2));
        }

        static string Text(IEnumerable<CutLine> lines)
        {
            return string.Join(" ", lines.Select(l => "(" + l.start.X + "," + l.start.Y + ")-(" + l.end.X + "," + l.end.Y + ")"));
        }

        [Fact]
        public void VlinesAndHlinesMergeOverlapsOnly()
        {
            List<CutLine> lines = new List<CutLine> { L(10, 0, 10, 100), L(11, 150, 11, 50), L(10, 300, 10, 400), L(50, 0, 50, 10), L(0, 0, 40, 30) };
            // (11,150)-(11,50) is one unit off x 10, runs bottom-up and its span 50..150 overlaps
            // 0..100, so the two become 0..150 at x 10; 300..400 overlaps nothing and stays apart,
            // and the diagonal is dropped.
            Assert.Equal("(10,0)-(10,150) (10,300)-(10,400) (50,0)-(50,10)", Text(Functions.Vlines(lines)));

            List<CutLine> rows = new List<CutLine> { L(0, 100, 50, 100), L(90, 102, 40, 102), L(200, 101, 300, 101), L(0, 200, 10, 200) };
            // Rows at y 100 and 102 merge because spans 0..50 and 40..90 overlap, giving 0..90;
            // the row at y 101 is near in height but its span 200..300 overlaps nothing.
            Assert.Equal("(0,100)-(90,100) (200,101)-(300,101) (0,200)-(10,200)", Text(Functions.Hlines(rows)));
            Assert.Equal("(0,0)-(40,30)", Text(Functions.Xlines(lines)));
        }

        [Fact]
        public void RemoveStockLineAndIsSegement()
        {
            Stock sheet = new Stock(0, 0, 100, 50);
            List<CutLine> lines = new List<CutLine> { L(0, 0, 100, 0), L(0, 40, 0, 10), L(20, 0, 20, 50), L(60, 50, 30, 50), L(100, 5, 100, 45) };
            // On the 100 by 50 sheet each line on an edge goes, whether whole, partial or
            // reversed; only the inside line at x 20 remains.
            Assert.Equal("(20,0)-(20,50)", Text(Functions.removeStockLine(lines, sheet)));

            // True when the first line lies within the second, in either direction; swapped roles,
            // a parallel line offset by 5, or a line running past 50 give false.
            Assert.True(Functions.isSegement(L(20, 0, 10, 0), L(0, 0, 100, 0)));
            Assert.False(Functions.isSegement(L(0, 0, 100, 0), L(10, 0, 20, 0)));
            Assert.False(Functions.isSegement(L(10, 5, 20, 5), L(0, 0, 100, 0)));
            Assert.True(Functions.isSegement(L(5, 10, 5, 20), L(5, 0, 5, 50)));
            Assert.False(Functions.isSegement(L(5, 10, 5, 60), L(5, 0, 5, 50)));
        }

        [Fact]
        public void LinesOptiRunsTheNearestLineFromItsNearEnd()
        {
            CutLine first = L(50, 0, 50, 100);
            List<CutLine> lines = new List<CutLine> { L(200, 100, 60, 100), first, L(300, 300, 400, 300) };

            // first leads the result though it is second in the input, and its (50,0) is the
            // endpoint nearest the origin; the next line is flipped to start at (60,100), ten
            // units from first's end (50,100).
            List<CutLine> order = Functions.linesOpti(lines);

            // linesOpti empties the list passed in.
            Assert.Empty(lines);
            Assert.Same(first, order[0]);
            Assert.Equal("(50,0)-(50,100) (60,100)-(200,100) (300,300)-(400,300)", Text(order));
        }

        [Fact]
        public void PolygonAreaRotateExpandAndCopy()
        {
            // A 500 by 300 rectangle (150000) plus a triangle of base 500 and height 150 (37500)
            // gives 187500.
            Polygon pentagon = Orders.Part(1, 0, 0, 500, 0, 500, 300, 250, 450, 0, 300);
            pentagon.setArea();
            Assert.Equal(187500f, pentagon.area);
            Polygon line = Orders.Part(2, 0, 0, 10, 0);
            line.setArea();
            Assert.Equal(0f, line.area);

            Polygon rect = Orders.Part(3, Orders.Rect(800, 500));
            rect.setArea();
            // A quarter turn maps y 0..500 onto x -500..0, so width and height swap and the area
            // stays 400000.
            rect.rotate(Math.PI / 2);
            Assert.Equal(500f, rect.width, 3);
            Assert.Equal(800f, rect.height, 3);
            Assert.Equal(400000f, rect.area, 0);
            Assert.Equal(-500f, rect.min_x, 3);

            Polygon square = Orders.Part(4, Orders.Rect(100, 100));
            square.refreshOnce();
            // Grows by 10 on each side into a new 120 by 120 polygon (14400) starting at -10,
            // leaving square at width 100.
            Polygon grown = square.Expand(10);
            Assert.Equal(14400f, grown.area, 0);
            Assert.Equal(120f, grown.width, 2);
            Assert.Equal(-10f, grown.min_x, 2);
            Assert.Equal(100f, square.width);

            square.Contains.Add(Orders.Part(5, Orders.Rect(40, 40)));
            // The deep copy's contained part moves with it to x 1000 while the originals stay at
            // 0; getCopy(false) keeps no contained parts.
            Polygon copy = square.getCopy(true);
            copy.move(1000, 0);
            Assert.Equal(0f, square.min_x);
            Assert.Equal(0f, square.Contains[0].min_x);
            Assert.Equal(1000f, copy.Contains[0].min_x);
            Assert.Empty(square.getCopy(false).Contains);
        }

        [Fact]
        public void ConvexHullOfTwoParts()
        {
            Polygon hull = new ConvexHull().getConvexed(Orders.Part(1, Orders.Rect(100, 100)), Orders.Part(2, 100, 0, 200, 0, 200, 50, 100, 50));
            hull.setArea();
            // Hull corners (0,0), (200,0), (200,50), (100,100), (0,100): a 10000 base, a 5000
            // block and a 2500 triangle.
            Assert.Equal(17500f, hull.area);
            Assert.Equal(200f, hull.width);
            Assert.Equal(100f, hull.height);

            Polygon rect = new ConvexHull().getConvexed(Orders.Part(1, Orders.Rect(100, 100)), Orders.Part(2, 100, 0, 200, 0, 200, 100, 100, 100));
            // (100,0) and (100,100) lie on straight hull edges and are not kept as corners.
            Assert.Equal(4, rect.point_number);

            // Two 60-sided parts: more than 100 vertices between them.
            float[] circle = new float[120];
            for (int i = 0; i < 60; i++)
            {
                // A circle of radius 100 about (100,100); shifted by 300, the hull spans about 500
                // by 200, short only by float rounding.
                circle[2 * i] = 100 + (float)(100 * Math.Cos(i * Math.PI / 30));
                circle[2 * i + 1] = 100 + (float)(100 * Math.Sin(i * Math.PI / 30));
            }
            Polygon right = Orders.Part(2, circle);
            right.move(300, 0);
            Polygon capsule = new ConvexHull().getConvexed(Orders.Part(1, circle), right);
            Assert.InRange(capsule.width, 499f, 500f);
            Assert.InRange(capsule.height, 199f, 200f);
        }

        [Fact]
        public void ExtendLineInRectThroughACorner()
        {
            // The line meets the right side and the top at the corner (100,0); that point is taken
            // once and the other end is on the bottom.
            CutLine cut = Polygon.extendLineInRect(new System.Drawing.Rectangle(0, 0, 100, 50), L(100, 0, 75, 25));
            Assert.Equal("(100,0)-(50,50)", Text(new[] { cut }));
        }

        [Fact]
        public void GetIntersectionOfLines()
        {
            point p = LineCross.getintersection(L(0, 0, 1, 1), L(0, 2, 2, 0));
            Assert.Equal(1f, p.X, 4);
            Assert.Equal(1f, p.Y, 4);
            // y = 2x meets x = 5 at (5,10), an end of the vertical line.
            p = LineCross.getintersection(L(5, 0, 5, 10), L(0, 0, 10, 20));
            Assert.Equal(new[] { 5f, 10f }, new[] { p.X, p.Y });
            p = LineCross.getintersection(L(0, 3, 10, 3), L(7, 0, 7, 10));
            Assert.Equal(new[] { 7f, 3f }, new[] { p.X, p.Y });
            Assert.Null(LineCross.getintersection(L(1, 0, 1, 5), L(2, 0, 2, 5)));
            Assert.Null(LineCross.getintersection(L(0, 0, 10, 10), L(0, 5, 10, 15)));
        }

        [Fact]
        public void GravityCentre()
        {
            // The square's centre (1,1) and the triangle's (6/3, 3/3) = (2,1) are both vertex
            // means.
            point square = new Gravity().simpleGravity(Orders.Part(1, Orders.Rect(2, 2)));
            Assert.Equal(new[] { 1f, 1f }, new[] { square.X, square.Y });
            point triangle = new Gravity().simpleGravity(Orders.Part(2, 0, 0, 6, 0, 0, 3));
            Assert.Equal(2f, triangle.X, 4);
            Assert.Equal(1f, triangle.Y, 4);
            point fan = new Gravity().getGravityCenter(Orders.Part(3, Orders.Rect(400, 200)));
            Assert.Equal(200f, fan.X, 3);
            Assert.Equal(100f, fan.Y, 3);
            // Gravity2 takes drawing points; the rectangle is checked only to within one unit.
            point corners = new Gravity2().getGravityCenter(new[] { new System.Drawing.Point(0, 0),
                new System.Drawing.Point(400, 0), new System.Drawing.Point(400, 200), new System.Drawing.Point(0, 200) });
            Assert.InRange(corners.X, 199f, 201f);
            Assert.InRange(corners.Y, 99f, 101f);
            point third = new Gravity2().getGravityCenter(new[] { new System.Drawing.Point(0, 0),
                new System.Drawing.Point(4, 0), new System.Drawing.Point(0, 4) });
            Assert.Equal(4f / 3, third.X, 4);
            Assert.Equal(4f / 3, third.Y, 4);
        }
    }
}
