/*
 * Builds a pair of polygons for packing. The pair is a copy of the stationary polygon plus a
 * reversed, optionally mirrored copy of the movable one, translated so a chosen vertex of the
 * second sits on a chosen vertex of the first. The copy is then rotated about that vertex by their
 * theta difference. refresh derives the joint bounding box, a convex hull parent carrying both
 * polygons' contained polygons, its minimal rectangle and the usage ratios. The getConnect
 * overloads and move reposition poly2 or both; move and the float getConnect rerun refresh
 * themselves, the other repositioning methods do not.
 */
using System;
 
using System.Windows.Forms;
using System.Drawing;
namespace directPacking
{
    /// <summary>
    /// 由两个多边形组成的组合体，参照ALP的定义，第一个多边形为固定，第二个多边形可移动，通常中第二个多边形应该包括MIR属性
    /// </summary>
    public class ConvexCombination
    {
        /// <summary>
        /// 组合体第一个多边形
        /// </summary>
        public Polygon poly1;
        /// <summary>
        /// 组合体第二个多边形
        /// </summary>
        public Polygon poly2;
        /// <summary>
        /// Hull of both polygons built by setParent, with getCopy(true) results of every polygon
        /// either part contains added to its Contains.
        /// </summary>
        public Polygon convexParent;
        /// <summary>
        /// Minimal rectangle around convexParent from Functions.miniRec, also stored as the hull's
        /// miniOuterRec.
        /// </summary>
        public Polygon recParent;
        /// <summary>
        /// Combined area of both polygons over recParent's area; areas 30 and 20 in a rectangle of
        /// area 100 give 0.5.
        /// </summary>
        public double recUsage;
        /// <summary>
        /// Combined area of both polygons over the hull's area, so it is at least recUsage when the
        /// hull lies inside its rectangle.
        /// </summary>
        public double convexUsage;
        /// <summary>
        /// Bounding-box area from setMinMax minus both polygon areas; it does not use recParent.
        /// </summary>
        public double waste;

        public int number;

        public float width;
        public float height;

        /// <summary>
        /// Vertex indices the constructor joined at.
        /// </summary>
        private int pp1;
        private int pp2;
        /// <summary>
        /// 分别生成两个多边形构造自己
        /// </summary>
        /// <param name="withContains"></param>
        /// <param name="stationary"></param>
        /// <param name="moveble"></param>
        /// <param name="mirror_type"></param>
        /// <param name="p1"></param>
        /// <param name="p2"></param>
        public ConvexCombination(bool withContains, Polygon stationary, Polygon moveble, int mirror_type, int p1, int p2)
        {
            poly1 = stationary.getCopy(withContains);
            poly2 = moveble.getCopy(withContains);
            // p2 is applied after reversePoints and mirroring, so it indexes poly2's point order
            // as those calls leave it.
            poly2.reversePoints();

            mirror_operate(mirror_type);
            pp1 = p1;
            pp2 = p2;
            getUpConnect(p1, p2);
            // With contents, the full refresh builds the hull and usages. Without contents, only
            // the bounding box is set, so convexParent, recParent and the usage fields keep their
            // defaults.
            if (withContains)
                refresh();
            else setMinMax();



        }

        public void refresh()
        {
            setMinMax();

            setParent();
            // The usage ratios divide by recParent and convexParent areas, so they must run after
            // setParent.
            setRecUsage();
            setConvexUsage();
            setWaste();
        }

        /// <summary>
        /// Starting extremes; setMinMax overwrites all four outright from the two polygons' own
        /// bounds.
        /// </summary>
        public float min_x = 90000;
        public float min_y = 90000;
        public float max_x = 0;
        public float max_y = 0;

        public void setMinMax()
        {
            // Example: poly1 x from 0 to 50 and poly2 x from 30 to 90 give min_x 0, max_x 90 and
            // width 90.
            max_x = Math.Max(poly1.max_x, poly2.max_x);
            min_x = Math.Min(poly1.min_x, poly2.min_x);
            max_y = Math.Max(poly1.max_y, poly2.max_y);
            min_y = Math.Min(poly1.min_y, poly2.min_y);
            width = max_x - min_x;
            height = max_y - min_y;
        }

        public void setParent()
        {
            ConvexHull convex = new ConvexHull();


            this.convexParent = convex.getConvexed(poly1, poly2);
            foreach (Polygon p1 in this.poly1.Contains)
            {
                this.convexParent.Contains.Add(p1.getCopy(true));
            }
            foreach (Polygon p2 in this.poly2.Contains)
            {
                this.convexParent.Contains.Add(p2.getCopy(true));
            }

            // The rectangle is computed from the hull after contents are added, and is attached as
            // miniOuterRec before the hull's own refresh runs.
            recParent = Functions.miniRec(convexParent);
            convexParent.miniOuterRec = recParent;
            convexParent.refresh();


        }

        public void setRecUsage()
        {
            recUsage = (poly1.area + poly2.area) / recParent.area;
        }

        public void setConvexUsage()
        {
            convexUsage = (poly1.area + poly2.area) / convexParent.area;
        }

        public void setWaste()
        {
            // Example: a 10 by 8 box holding areas 30 and 20 gives waste 30.
            waste = (max_x - min_x) * (max_y - min_y) - (poly1.area + poly2.area);
        }

        public void setConvexParent(int p1, int p2)
        {
            int p11 = (p1 + 1) % poly1.point_number;
            int p22 = (p2 + 1) % poly2.point_number;
            int p0 = (p1 + poly1.point_number - 1) % poly1.point_number;
            int p00 = (p2 + poly2.point_number - 1) % poly2.point_number;
        }

        /// <summary>
        /// Returns the longer of two edges, each running from the given vertex to the next one with
        /// wrap-around. The edges are poly1's from p1 and poly2's from p2; a tie goes to poly2's
        /// edge.
        /// </summary>
        public CutLine getCutLine(int p1, int p2)
        {

            int p11 = (p1 + 1) % poly1.point_number;
            int p22 = (p2 + 1) % poly2.point_number;

            CutLine line;
            if (Polygon.distance(poly1.points[p1], poly1.points[p11]) > Polygon.distance(poly2.points[p2], poly2.points[p22]))
                line = new CutLine(poly1.points[p1], poly1.points[p11]);
            else
                line = new CutLine(poly2.points[p2], poly2.points[p22]);

            return line;
        }


        public void draw(Graphics g)
        {
            poly1.draw(g, 1);
            poly2.draw(g, 1);
        }


        public void draw(Graphics g, double ratio)
        {
            poly1.draw(g, ratio);
            poly2.draw(g, ratio);

        }

        public void displayToScreen(Graphics g)
        {
            // Shifts both polygons so the box's top-left corner lands at (30,30). This changes
            // their coordinates for good and, through move, reruns refresh.
            move(-min_x + 30, -min_y + 30);
            this.draw(g);
        }

       
        /// <summary>
        /// 采用指定的点以顶部切割线类型生成组合体
        /// </summary>
        /// <param name="p1"></param>
        /// <param name="p2"></param>
        public void getUpConnect(int p1, int p2)
        {
            // Translates all of poly2 so vertex p2 coincides with poly1's vertex p1, then rotates
            // it about p2 by the difference of the two vertices' theta values.
            poly2.move(poly1.points[p1].X - poly2.points[p2].X, poly1.points[p1].Y - poly2.points[p2].Y);
            poly2.rotate(p2, poly1.points[p1].theta - poly2.points[p2].theta);

        }
        /// <summary>
        /// 采用指定的点生成下边线切割的组合体
        /// </summary>
        /// <param name="p1"></param>
        /// <param name="p2"></param>
        public void getDownConnect(int p1, int p2)
        {
            int p11 = (p1 + 1) % poly1.point_number;
            int p22 = (p2 + 1) % poly2.point_number;

            getUpConnect(p1, p2);


            // After the join at p1/p2, poly2 is shifted again so its next vertex lands on poly1's
            // next vertex. With a 5-point poly1 and p1 = 4, p11 wraps to 0.
            poly2.move(poly1.points[p11].X - poly2.points[p22].X, poly1.points[p11].Y - poly2.points[p22].Y);

        }



        public void getConnect(int p1, int p2, int operate_type)
        {
            // Types other than EquerTop and PolyLine leave poly2 unchanged, and neither branch
            // calls refresh.
            switch (operate_type)
            {
                case (int)CuttingLine.EquerTop:
                    getUpConnect(p1, p2);
                    break;
                case (int)CuttingLine.PolyLine:
                    getDownConnect(p1, p2);
                    break;
            }

        }


        public void mirror_operate(int mirror_type)
        {
            // 0 or any value outside 1 to 3 leaves poly2 as it is.
            switch (mirror_type)
            {
                case 0:
                    break;
                case 1:
                    poly2.X_mirror();
                    break;
                case 2:
                    poly2.Y_mirror();
                    break;
                case 3:
                    poly2.XY_mirror();
                    break;
            }

        }


        /// <summary>
        /// 取一定角度时的组合体，y_trans是第二个多边形相对于第一个多边形 的向上平移量，用于检测是否与多边形有交集
        /// </summary>
        /// <param name="p1"></param>
        /// <param name="p2"></param>
        /// <param name="y_trans"></param>
        public void getConnect(int p1, int p2, float y_trans)
        {
            int p11 = (p1 + 1) % poly1.point_number;
            int p22 = (p2 + 1) % poly2.point_number;
            float up = 0;
            // If either end of poly2's joining edge has an angle below 0.55, both join targets are
            // offset 20 units along the newTheta direction. Otherwise up stays 0 and source and
            // target are poly1's own vertices p1 and p11.
            if (poly2.points[p2].angle < 0.55 || poly2.points[p22].angle < 0.55)
                up = 20f;
            double newTheta;

            // A theta above π/2 is reduced by π/2 before the sine and cosine of the offset are
            // taken.
            if (poly1.points[p1].theta > Math.PI / 2)
                newTheta = poly1.points[p1].theta - Math.PI / 2;
            else
                newTheta = poly1.points[p1].theta;

            float x1 = poly1.points[p1].X + up * (float)Math.Sin(newTheta);
            float y1 = poly1.points[p1].Y - up * (float)Math.Cos(newTheta);
            point source = new point(x1, y1);

            x1 = poly1.points[p11].X + up * (float)Math.Sin(newTheta);
            y1 = poly1.points[p11].Y - up * (float)Math.Cos(newTheta);
            point target = new point(x1, y1);

            poly2.move(source.X - poly2.points[p2].X, source.Y - poly2.points[p2].Y);
            poly2.rotate(p2, poly1.points[p1].theta - poly2.points[p2].theta);

            // The wanted Y is p22's Y after the join plus y_trans. point_x tries to find an X at
            // that Y from p22 and target, and only on success is all of poly2 shifted so p22
            // reaches (newX, newY); refresh runs either way.
            float newY = y_trans + poly2.points[p22].Y;

            float newX = 0f;
            if (poly1.point_x(newY, ref newX, poly2.points[p22], target))
                poly2.move(newX - poly2.points[p22].X, newY - poly2.points[p22].Y);
            refresh();

        }



        /// <summary>
        /// 组合体移动
        /// </summary>
        /// <param name="x"></param>
        /// <param name="y"></param>
        public void move(float x, float y)
        {
            // Both polygons shift by the same offset, so their relative placement and the usage
            // ratios keep their values while the box and hull are rebuilt.
            poly1.move(x, y);
            poly2.move(x, y);
            refresh();

        }


    }
}
