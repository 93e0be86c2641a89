/*
 * Models a flat piece as a fixed array of vertices. It caches the piece's bounds, size, area and
 * per-vertex edge data, and can hold a list of child polygons in Contains that move, rotate and
 * mirror along with it. Move, rotate and mirror calls update the cached bounds; refresh also
 * recomputes width, height and edge directions, and repeats this for each child. The draw methods
 * scale vertices by a ratio onto a GDI+ Graphics, fill and outline the shape, and label its number
 * and each edge length. When Contains holds more than one polygon, the children are drawn and
 * measured instead of this outline. Splite and getCutline take the first two children, extend an
 * edge the two children share across their joint bounding rectangle, cut that rectangle into two
 * pieces, and extend the remaining child edges inside those pieces into cut lines.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Drawing;
using System.Drawing.Drawing2D;
using System.Drawing.Imaging;

namespace directPacking
{
    /// <summary>
    /// Edges run from each vertex to the next, and the last vertex wraps to the first through
    /// modulo point_number, so the vertex order defines the outline.
    /// </summary>
    public class Polygon
    {
        public int number;
        /// <summary>
        /// Count of valid entries in points. Every loop stops here, so array slots at or beyond it
        /// are ignored.
        /// </summary>
        public int point_number;
        /// <summary>
        /// Fixed capacity of 100 slots; callers fill the first point_number entries.
        /// </summary>
        public point[] points = new point[100];
        public Color color = Colors.color2;
        public Color lineColor = Color.White;
        public int lineWidth = 1;
        public int distanceFontsize = 12;
        public int numberFontsize = 50;
        public Color distanceColor = Color.White;
        public Color numberColor = Color.Yellow;
        /// <summary>
        /// Absolute area cached by setArea; rotate refreshes it, but move does not need to because
        /// translation keeps it unchanged.
        /// </summary>
        public float area = 0f;
        public bool used = false;
        /// <summary>
        /// With more than one child, draw, draw with L, setrecUsage and setconvexUsage use the
        /// children instead of this outline.
        /// </summary>
        public List<Polygon> Contains = new List<Polygon>();//记录两个多边形
        /// <summary>
        /// Rectangle built by setMinRec. move and rotate transform it along with this polygon
        /// whenever it is not null.
        /// </summary>
        public Polygon miniOuterRec;
        /// <summary>
        /// Sentinel values, so any real vertex replaces them in setMaxMin; they remain until
        /// setMaxMin runs.
        /// </summary>
        public float min_x = 90000f;
        public float max_x = -90000f;
        public float min_y = 90000f;
        public float max_y = -90000f;
        /// <summary>
        /// Derived from the cached bounds only by setWidth and setHeight, so they are stale until
        /// those run after setMaxMin.
        /// </summary>
        public float width = 0f;
        public float height = 0f;
        public double recUsage = 0;//矩形利用率
        public double convexUsage = 0;//凸包利用率

        /// <summary>
        /// Drawn in green by drawLight on a composite polygon when it is not null.
        /// </summary>
        public CutLine cutline;
        /// <summary>
        /// Stores only the identifier and the vertex count; the caller fills points and then calls
        /// refresh or setArea before using cached values.
        /// </summary>
        public Polygon(int Number, int PointNumber)
        {
            number = Number;
            point_number = PointNumber;
        }

        /// <summary>
        /// Copies the valid vertices into a list and passes it with L to Functions.Change. It
        /// builds a new polygon from the first point_number returned points, so Change must return
        /// at least that many. The original polygon is left untouched.
        /// </summary>
        public Polygon Expand(double L)
        {
            List<point> temp = new List<point>();
                for (int i = 0; i < point_number; i++)
                    temp.Add(points[i]);
            List<point> change=Functions.Change(temp, L);
            Polygon result = new Polygon(number, point_number);
                for (int i = 0; i < point_number; i++)
                    result.points[i] = change[i];
                // The copy gets area, bounds, size, edge directions and edge lengths in turn, so
                // it is ready to draw and measure.
                result.setArea();
                result.refresh();
                result.refreshOnce();
                return result;
           
        }


        //求y=y_0时与白环的两个交点，存到x
        public bool point_x(float y, ref float x, point p1, point p2)
        {
            // Returns true and writes the crossing x when the horizontal line at y crosses edge
            // p1-p2.
            bool flag1 = false;
            // The half-open range (min, max] counts a vertex shared by two edges only once. It
            // also rejects horizontal edges, where min equals max, so the division below never
            // divides by zero.
            if ((y > Math.Min(p1.Y, p2.Y)) && (y <= Math.Max(p1.Y, p2.Y)))
            {
                // Linear interpolation along the edge, truncated to an integer; for p1 (0,0), p2
                // (10,20) and y 5 this gives 10*5/20 = 2.5, stored as 2.
                x = (int)(((p2.X - p1.X) * (y - p1.Y)) / (p2.Y - p1.Y) + p1.X);
                flag1 = true;
            }
            return flag1;
        }
        /// <summary>
        /// Euclidean length between two points, returned as float.
        /// </summary>
        public static float distance(point p1, point p2)
        {
            return (float)Math.Sqrt((p1.Y - p2.Y) * (p1.Y - p2.Y) + (p1.X - p2.X) * (p1.X - p2.X));
        }


        //填充规则
        public void fill_y(float y, Graphics g)
        {
            // Sentinels that any real crossing replaces; they track the leftmost and rightmost
            // crossing over all edges.
            float x_min = 90000f;
            float x_max = -90000f;
            int j;
            float x = 0;
            for (int i = 0; i < point_number; i++)
            {
                j = (i + 1) % (point_number);
                if (point_x(y, ref x, points[i], points[j]))
                {
                    if (x < x_min) x_min = x;
                    if (x > x_max) x_max = x;
                }
            }
            // If no edge crosses y, both sentinels are untouched and nothing is drawn. Otherwise
            // one 4-pixel segment spans from the leftmost to the rightmost crossing.
            if (x_min != 90000f && x_max != -90000f)
            g.DrawLine(new Pen(this.color, 4), x_min, y, x_max, y);
        }

        /// <summary>
        /// Translation keeps edge directions, lengths and area, so only the bounds are recomputed;
        /// width and height stay valid as they are.
        /// </summary>
        public void move(float x, float y)
        {
            for (int i = 0; i < point_number; i++)
            {
                points[i].X += x;
                points[i].Y += y;
            }
            // Children and the minimum rectangle move by the same offset, so they stay aligned
            // with this outline.
            foreach (Polygon poly in this.Contains)
            {
                poly.move(x, y);
            }
            if(miniOuterRec!=null)
            this.miniOuterRec.move(x, y);
            this.setMaxMin();
        }

        /// <summary>
        /// Stores at each vertex the unsigned angle between its two neighbouring edges. Adding
        /// point_number before subtracting 1 keeps the previous index non-negative when i is 0.
        /// </summary>
        public void setAngles()
        {
            for (int i = 0; i < this.point_number; i++)
            {
                this.points[i].angle = Angle(this.points[(i + this.point_number - 1) % this.point_number], this.points[i], this.points[(i + 1) % this.point_number]);

            }
        }

        /// <summary>
        /// Takes the angle in radians in [0, π] from the normalised dot product of the two arms. It
        /// does not tell a reflex corner from its complement: arms (1,0) and (0,1) about the origin
        /// give acos(0) = π/2. It returns -1 when either neighbour coincides with cen.
        /// </summary>
        public static float Angle(point first, point cen, point second) //以cen为顶点，求角度
        {

            float x1 = first.X - cen.X;
            float y1 = first.Y - cen.Y;
            float x2 = second.X - cen.X;
            float y2 = second.Y - cen.Y;

            float cos;
            float distance = (float)Math.Sqrt(x1 * x1 + y1 * y1) * (float)Math.Sqrt(x2 * x2 + y2 * y2);
            if (distance == 0f) return -1;
            else
            {
                cos = (float)Math.Acos((x1 * x2 + y1 * y2) / distance);
                return cos;//c#是返回的弧度数
            }
        }

        /// <summary>
        /// The locals shadow the fields so the scan starts from the sentinels each time; with
        /// point_number 0 the fields are set back to the sentinels.
        /// </summary>
        public void setMaxMin()
        {
            float min_x = 90000f, max_x = -90000f;
            float min_y = 90000f, max_y = -90000f;
            for (int i = 0; i < point_number; i++)
            {
                if (points[i].X < min_x) min_x = points[i].X;
                if (points[i].X > max_x) max_x = points[i].X;
                if (points[i].Y < min_y) min_y = points[i].Y;
                if (points[i].Y > max_y) max_y = points[i].Y;
            }
            this.max_x = max_x;
            this.max_y = max_y;
            this.min_x = min_x;
            this.min_y = min_y;

        }

        /// <summary>
        /// Valid only after setMaxMin, since it reads the cached bounds.
        /// </summary>
        public void setWidth()
        {
            this.width = this.max_x - this.min_x;
        }
        public void setHeight()
        {
            this.height = this.max_y - this.min_y;
        }


        //计算给定点集P{p1,p2...pn}形成多边形的面积公式：
        //S=(p1.y*(pn.x-p2.x)+p2.y*(p1.x-p3.x)+...pn.y*(p(n-1).x-p1.x))/2
        public void setArea()
        {
            // Fewer than three vertices enclose no area.
            if (point_number < 3) area = 0;
            else
            {
                // This local shadows the field. The first term uses the wrapped previous vertex.
                // For the square (0,0),(1,0),(1,1),(0,1) the terms are 0, 0, 1 and 1, so the sum
                // is 2 and the area is 1.
                float area = points[0].Y * (points[point_number - 1].X - points[1].X);
                for (int i = 1; i < point_number; i++)
                    area += points[i].Y * (points[i - 1].X - points[(i + 1) % (point_number)].X);
                // Taking the absolute value makes the result the same for clockwise and
                // counterclockwise vertex order.
                this.area = Math.Abs(area / 2);
            }
        }


        /// <summary>
        /// Each vertex stores the length of the edge that starts at it and ends at the next vertex.
        /// </summary>
        public void setDistance()
        {
            for (int i = 0; i < point_number; i++)
            {
                points[i].distance = distance(points[i], points[(i + 1) % point_number]);
            }
        }

        /// <summary>
        /// fixMiniRec rotates and moves this polygon itself, so after the call width*height is the
        /// area of its aligned bounding box. The used area is the sum of the children's cached
        /// areas when there are two or more children, otherwise this polygon's own area. A zero
        /// width or height gives an infinite or NaN ratio.
        /// </summary>
        public void setrecUsage()
        {
            fixMiniRec();
            double useArea = 0;
            if (this.Contains.Count > 1)
                foreach (Polygon poly in Contains)
                    useArea += poly.area;
            else
                useArea = area;
            recUsage = (float)(useArea / (width * height));

        }

        /// <summary>
        /// Divides the same used area as setrecUsage by this polygon's cached area. With fewer than
        /// two children the ratio is 1 unless the area is zero.
        /// </summary>
        public void setconvexUsage()
        {
            double useArea = 0;
            if (this.Contains.Count > 1)
                foreach (Polygon poly in Contains)
                    useArea += poly.area;
            else
                useArea = area;
            convexUsage = useArea / this.area;
        }

        /// <summary>
        /// Stores the direction of each outgoing edge in radians in (-π, π]. acos of dx over the
        /// edge length gives the size of the angle, and the sign of dy sets its sign. Edge
        /// (0,0)-&gt;(0,5) has dy &gt; 0 and dx 0, so theta = acos(0) = π/2.
        /// </summary>
        public void setTheta()
        {
            for (int i = 0; i < this.point_number; i++)
            {
                int j = (i + 1) % point_number; //向量PiPj;
                // Horizontal edges take 0 or π directly. A zero-length edge falls through to π
                // rather than dividing by zero.
                if (points[j].Y - points[i].Y > 0)
                    points[i].theta = Math.Acos((points[j].X - points[i].X) / distance(points[j], points[i]));
                else if (points[j].Y - points[i].Y < 0)
                    points[i].theta = -Math.Acos((points[j].X - points[i].X) / distance(points[j], points[i]));
                else if (points[j].X - points[i].X > 0)
                    points[i].theta = 0;
                else points[i].theta = Math.PI;

            }
        }

        /// <summary>
        /// Replaces any earlier rectangle; fixMiniRec reads its first vertex's theta and its width
        /// and height.
        /// </summary>
        public void setMinRec()
        {
            this.miniOuterRec = Functions.miniRec(this);
        }


        //当平移和旋转后需要调用这个函数
        public void refresh()
        {
            // Bounds must come first, because setWidth and setHeight read them. Area and edge
            // lengths are not recomputed here.
            this.setMaxMin();
            this.setWidth();
            this.setHeight();
            this.setTheta();
            foreach (Polygon poly in Contains)
            {
                poly.refresh();
            }
        }

        /// <summary>
        /// Truncates both endpoints to integers and returns the edge direction in degrees in [0,
        /// 360), measured from +x with screen y growing downward. For (0,0)-&gt;(0,-10), dy &lt; 0
        /// and dx is 0, so the result is acos(0) = 90.
        /// </summary>
        public double getTheta(point pp1, point pp2)
        {
            point p1 = new point((int)pp1.X, (int)pp1.Y);
            point p2 = new point((int)pp2.X, (int)pp2.Y);
            double theta = 0;
            if (p2.Y - p1.Y > 0)
            {
                // With dy > 0 the edge points down the screen, giving angles in (180, 360).
                if (p2.X < p1.X)
                    theta = Math.PI + Math.Acos((p1.X - p2.X) / distance(p2, p1));
                else
                    theta = Math.PI * 2 - Math.Acos((p2.X - p1.X) / distance(p2, p1));
            }
            else if (p2.Y - p1.Y < 0)
            {
                if (p2.X < p1.X)
                    theta = Math.PI - Math.Acos((p1.X - p2.X) / distance(p2, p1));
                else
                    theta = Math.Acos((p2.X - p1.X) / distance(p2, p1));
            }
            else
            {
                // A horizontal edge is 180 when it runs leftward or has length 0; otherwise it is
                // 0.
                if (p2.X - p1.X < 1)
                    theta = Math.PI;
                else
                    theta = 0;
            }

            return theta * 180 / Math.PI;
        }

        /// <summary>
        /// Draws this outline, number and edge labels only when there are fewer than two children;
        /// a composite polygon draws each child instead.
        /// </summary>
        public void draw(Graphics g, double ratio)
        {
            if (Contains.Count <= 1)
            {
                
                g.SmoothingMode = System.Drawing.Drawing2D.SmoothingMode.AntiAlias;//抗锯齿

                Point[] p = new Point[point_number];

                for (int i = 0; i < point_number; i++)
                {
                    p[i] = new Point((int)(points[i].X * ratio), (int)(points[i].Y * ratio));
                }
                g.FillPolygon(new SolidBrush(color), p, FillMode.Alternate);
                Pen linePen = new Pen(lineColor, lineWidth);
                //画重心编号
                point center = new Gravity().simpleGravity(this);
                // The label sits at the centroid scaled by ratio, moved 20 pixels up.
                g.DrawString(number.ToString(), new Font("宋体", numberFontsize), new SolidBrush(numberColor), (int)(ratio * center.X), (int)(ratio * center.Y - 20));

                for (int i = 0; i < point_number; i++)
                {
                    int j = (i + 1) % point_number;
                    // Edge lengths in the labels are unscaled polygon units truncated to an
                    // integer, while the lines themselves are scaled by ratio.
                    g.DrawLine(linePen, (float)(points[i].X * ratio), (float)(points[i].Y * ratio), (float)(points[j].X * ratio), (float)(points[j].Y * ratio));
                    Matrix myMatrix = new Matrix();
                    // Rotating by 360 minus the edge angle lines the label's baseline up with the
                    // edge direction on screen.
                    float theta = (float)(360 - getTheta(points[i], points[j]));
                    myMatrix.Rotate(theta);//旋转方向是逆时针
                    g.Transform = myMatrix;
                    myMatrix.Dispose();
                    float cenx = (float)(ratio * (points[i].X + points[j].X) / 2);
                    float ceny = (float)(ratio * (points[i].Y + points[j].Y) / 2);
                    // Rotates the midpoint by the inverse angle so that the rotated transform maps
                    // it back onto the edge midpoint, where the top-left corner of the 250x100
                    // label box lands.
                    double phi = -theta / 180 * Math.PI;
                    float x = (float)(Math.Cos(phi) * cenx - Math.Sin(phi) * ceny);
                    float y = (float)(Math.Sin(phi) * cenx + Math.Cos(phi) * ceny);
                    double d = distance(points[i], points[j]);
                    string text = (int)d + "";
                    using (Font distanceFont = new Font("宋体", distanceFontsize))
                        g.DrawString(text, distanceFont, Brushes.Black, new Rectangle((int)x, (int)y, 250, 100));
                    // Sets the transform back to identity so that the next edge and later drawing
                    // are not rotated.
                    Matrix myMatrix2 = new Matrix();
                    g.Transform = myMatrix2;
                    myMatrix2.Dispose();
                }
                linePen.Dispose();
            }
            else
            {
                foreach (Polygon poly in Contains)
                    poly.draw(g, ratio);
            }
        }

        //只填充最外的多边形
        public void drawWithContains(Graphics g, double ratio)
        {
            // Fills and labels this outer outline, then draws every child on top with draw.
            g.SmoothingMode = System.Drawing.Drawing2D.SmoothingMode.AntiAlias;//抗锯齿

            Point[] p = new Point[point_number];

            for (int i = 0; i < point_number; i++)
            {
                p[i] = new Point((int)(points[i].X * ratio), (int)(points[i].Y * ratio));
            }
            g.FillPolygon(new SolidBrush(Colors.color2), p, FillMode.Alternate);
            Pen linePen = new Pen(lineColor, lineWidth);
            //画重心编号
            point center = new Gravity2().getGravityCenter(p);
            // The centroid comes from points already scaled by ratio, so it is not scaled again.
            g.DrawString(number.ToString(), new Font("宋体", numberFontsize), new SolidBrush(Color.Black), center.X, center.Y);

            for (int i = 0; i < point_number; i++)
            {
                int j = (i + 1) % point_number;
                g.DrawLine(linePen, (float)(points[i].X * ratio), (float)(points[i].Y * ratio), (float)(points[j].X * ratio), (float)(points[j].Y * ratio));
                Matrix myMatrix = new Matrix();
                float theta = (float)(360 - getTheta(points[i], points[j]));
                myMatrix.Rotate(theta);//旋转方向是逆时针
                g.Transform = myMatrix;
                float cenx = (float)(ratio * (points[i].X + points[j].X) / 2);
                float ceny = (float)(ratio * (points[i].Y + points[j].Y) / 2);
                double phi = -theta / 180 * Math.PI;
                float x = (float)(Math.Cos(phi) * cenx - Math.Sin(phi) * ceny);
                float y = (float)(Math.Sin(phi) * cenx + Math.Cos(phi) * ceny);
                
                double d = distance(points[i], points[j]);
                string text = (int)d + "";
               
                g.DrawString(text, new Font("宋体", distanceFontsize), new SolidBrush(Color.Black), new Rectangle((int)x,(int)y,250, 100));
                Matrix myMatrix2 = new Matrix();
                g.Transform = myMatrix2;
            }
            // Children are drawn even when there is only one, unlike draw, which draws either the
            // outline or the children.
            foreach (Polygon poly in Contains)
                poly.draw(g, ratio);
        }
        /*
         画正常排版图
         **/
        private int numberFontSize(double ratio)
        {
            // ratio squared times area is the on-screen area in pixels. For example, ratio 0.5 and
            // area 80000 give 20000, below the first threshold, so the font size is 20.
            if (ratio * ratio * area < 22500)
                return 20;
            else if (ratio * ratio * area < 28900)
                return 30;
            else return 50;
        }
        /// <summary>
        /// Draws the outline grown by L. eliminatePoint first removes vertices from this polygon
        /// itself, so point_number can drop before the expanded copy and the point array are built.
        /// </summary>
        public void draw(Graphics g, double ratio, double L)
        {
            if (Contains.Count <= 1)
            {
                g.SmoothingMode = System.Drawing.Drawing2D.SmoothingMode.AntiAlias;//抗锯齿           
                this.eliminatePoint();
                Polygon expand = this.Expand(L);
                Point[] p = new Point[point_number];
                for (int i = 0; i < point_number; i++)
                {
                    p[i] = new Point((int)(expand.points[i].X * ratio), (int)(expand.points[i].Y * ratio));
                }
                g.FillPolygon(new SolidBrush(Colors.color2), p, FillMode.Alternate);
                Pen linePen = new Pen(lineColor, lineWidth);
                //画重心编号
                point center = new Gravity().simpleGravity(this);
                // The number is placed at the centroid of the unexpanded polygon, while the fill
                // and edges use the expanded outline.
                g.DrawString(number.ToString(), new Font("宋体", numberFontSize(ratio)), new SolidBrush(Color.Yellow), (int)(ratio * center.X - 20), (int)(ratio * center.Y - 20));

                for (int i = 0; i < point_number; i++)
                {
                    int j = (i + 1) % point_number;
                    // The edges and their angles use the scaled integer points, so getTheta
                    // receives coordinates that are already whole numbers.
                    g.DrawLine(linePen, p[i].X, p[i].Y, p[j].X, p[j].Y);
                    Matrix myMatrix = new Matrix();
                    float theta = (float)(360 - getTheta(new point(p[i].X, p[i].Y), new point(p[j].X, p[j].Y)));
                    myMatrix.Rotate(theta);//旋转方向是逆时针
                    g.Transform = myMatrix;
                    // The sum of two integers is halved with integer division before conversion to
                    // float, so the midpoint is truncated.
                    float cenx = (p[i].X + p[j].X) / 2;
                    float ceny = (p[i].Y + p[j].Y) / 2;
                    double phi = -theta / 180 * Math.PI;
                    float x = (float)(Math.Cos(phi) * cenx - Math.Sin(phi) * ceny);
                    float y = (float)(Math.Sin(phi) * cenx + Math.Cos(phi) * ceny);
                    // The labels show the lengths of the expanded edges in polygon units.
                    double d = distance(expand.points[i], expand.points[j]);
                    string text = (int)d + "";
                    g.DrawString(text, new Font("宋体", distanceFontsize), new SolidBrush(Color.Black), new Rectangle((int)x, (int)y, 250, 100));
                    Matrix myMatrix2 = new Matrix();
                    g.Transform = myMatrix2;
                }
            }

            else
            {

                // Children are expanded and drawn by this same overload, each removing its own
                // collinear vertices.
                foreach (Polygon poly in Contains) poly.draw(g, ratio,L);
          }
        }

        //画轻量排版图
        public void drawLight(Graphics g, double ratio)
        {
            // A simple polygon uses the lighter fill; a composite polygon draws its children with
            // the normal draw and adds the frame and cut line.
            if (Contains.Count <= 1)
            {
                g.SmoothingMode = System.Drawing.Drawing2D.SmoothingMode.AntiAlias;//抗锯齿

                Point[] p = new Point[point_number];

                for (int i = 0; i < point_number; i++)
                {
                    p[i] = new Point((int)(points[i].X * ratio), (int)(points[i].Y * ratio));
                }
                g.FillPolygon(new SolidBrush(Colors.color5), p, FillMode.Alternate);
                Pen linePen = new Pen(lineColor, lineWidth);
                //画重心编号
                point center = new Gravity2().getGravityCenter(p);
                g.DrawString(number.ToString(), new Font("宋体", numberFontsize), new SolidBrush(Color.Black), center.X - 20, center.Y - 20);

                for (int i = 0; i < point_number; i++)
                {
                    int j = (i + 1) % point_number;
                    g.DrawLine(linePen, (float)(points[i].X * ratio), (float)(points[i].Y * ratio), (float)(points[j].X * ratio), (float)(points[j].Y * ratio));
                    Matrix myMatrix = new Matrix();
                    float theta = (float)(360 - getTheta(points[i], points[j]));
                    myMatrix.Rotate(theta);//旋转方向是逆时针
                    g.Transform = myMatrix;
                    float cenx = (float)(ratio * (points[i].X + points[j].X) / 2);
                    float ceny = (float)(ratio * (points[i].Y + points[j].Y) / 2);
                    double phi = -theta / 180 * Math.PI;
                    float x = (float)(Math.Cos(phi) * cenx - Math.Sin(phi) * ceny);
                    float y = (float)(Math.Sin(phi) * cenx + Math.Cos(phi) * ceny);
                    double d = distance(points[i], points[j]);
                    string text = (int)d + "";
                    g.DrawString(text, new Font("宋体", distanceFontsize), new SolidBrush(Color.Black), new Rectangle((int)x, (int)y, 250, 100));
                    Matrix myMatrix2 = new Matrix();
                    g.Transform = myMatrix2;
                }

            }
            else
            {

                foreach (Polygon poly in Contains) poly.draw(g, ratio);
                // The red frame comes from the cached bounds and size, inset by 2 pixels, so
                // refresh must have run after the last transform.
                g.DrawRectangle(new Pen(Color.Red, 2), (float)(min_x * ratio) + 2, (float)(min_y * ratio + 2), (float)(width * ratio) - 2, (float)(height * ratio) - 2);
                if (cutline != null)
                    g.DrawLine(new Pen(new SolidBrush(Color.Green), 3f), (float)(ratio * (cutline.start.X)), (float)(ratio * (cutline.start.Y)), (float)(ratio * (cutline.end.X)), (float)(ratio * (cutline.end.Y)));
            }
        }

        /// <summary>
        /// Rotates by t radians about the origin with the standard rotation matrix. The children
        /// and the minimum rectangle are rotated the same way. Bounds, size and area are then
        /// recomputed.
        /// </summary>
        public void rotate(double t)
        {
            int i;
            float tempX, tempY;
            for (i = 0; i < point_number; i++)//多边形的点开始变换
            {
                tempX = points[i].X;
                tempY = points[i].Y;
                points[i].X = (float)(Math.Cos(t) * tempX - Math.Sin(t) * tempY);
                points[i].Y = (float)(Math.Sin(t) * tempX + Math.Cos(t) * tempY);
            }

            foreach (Polygon poly in Contains)
            {
                poly.rotate(t);
            }
            if(this.miniOuterRec!=null)
            this.miniOuterRec.rotate(t);
            this.setMaxMin();
            this.setWidth();
            this.setHeight();
            this.setArea();
            // Edge directions are shifted by t instead of recomputed, so after several rotations
            // they can leave (-π, π]. Lengths and vertex angles do not change under rotation and
            // are left alone.
            for (i = 0; i < point_number; i++) points[i].theta += t;
        }

        /// <summary>
        /// The get* extent methods scan the vertices directly and leave the cached bounds
        /// untouched.
        /// </summary>
        public float getMin_x()
        {
            float min_x = 90000;
            for (int i = 0; i < point_number; i++)
            {
                if (points[i].X < min_x) min_x = points[i].X;
            }
            return min_x;
        }
        public float getMin_y()
        {
            float min_y = 90000;
            for (int i = 0; i < point_number; i++)
            {
                if (points[i].Y < min_y) min_y = points[i].Y;
            }
            return min_y;
        }
        public float getMax_y()
        {
            float max_y = -9000;
            for (int i = 0; i < point_number; i++)
            {
                if (points[i].Y > max_y) max_y = points[i].Y;
            }
            return max_y;
        }
        public float getMax_x()
        {
            float max_x = -9000;
            for (int i = 0; i < point_number; i++)
            {
                if (points[i].X > max_x) max_x = points[i].X;
            }
            return max_x;
        }
        public float getWidth()
        {
            return this.getMax_x() - this.getMin_x();
        }
        public float getHeight()
        {
            return this.getMax_y()-this.getMin_y();
        }
        /// <summary>
        /// Chooses the larger scale that still fits both dimensions: a 400x100 polygon in 200x100
        /// gives min(0.5, 1) = 0.5. fit moves this polygon itself to the origin, and move(0,0) only
        /// refreshes the bounds.
        /// </summary>
        public Bitmap getBitmap(int width, int height)//返回一个图片
        {
            double ratio = Math.Min((double)width / getWidth(), (double)height / getHeight());
            // Two extra pixels on each side keep outline strokes at the far edges from being
            // clipped.
            Bitmap bitmap = new Bitmap(width + 2, height + 2);
            Graphics g = Graphics.FromImage(bitmap);
            this.fit();
            this.move(0,0);
            //绘图
            g.DrawRectangle(new Pen(new SolidBrush(Color.Green)), new Rectangle(0, 0, width - 1, height - 1));
            this.draw(g, ratio);
            g.Dispose();
            return bitmap;
        }
        /// <summary>
        /// Sets the style fields on this polygon before drawing; they remain set after the bitmap
        /// is returned.
        /// </summary>
        public Bitmap getBitmapNoBorder(double ratio)
        {
            this.numberFontsize = 20;
            this.numberColor =Color.Black;
            this.color=Color.Honeydew;
            this.lineColor = Color.Black;
            this.lineWidth = 3;
            this.distanceFontsize = 12;
            Bitmap bitmap = new Bitmap((int)(this.getWidth() * ratio + 2), (int)(this.getHeight() * ratio + 2));
            Graphics g=Graphics.FromImage(bitmap);
            this.fit();
            this.move(0, 0);
            //绘图
            this.draw(g, ratio);
            g.Dispose();
            return bitmap;
        }
        /// <summary>
        /// Rotates by t radians about vertex p, which keeps its position. Its coordinates are saved
        /// first because the first move changes them.
        /// </summary>
        public void rotate(int p, double t)//绕设定点旋转
        {
            float p_X = this.points[p].X;
            float p_Y = this.points[p].Y;
            this.move(-points[p].X, -points[p].Y);
            this.rotate(t);
            this.move(p_X, p_Y);
        }
        /// <summary>
        /// Negating X reverses the winding, and reversePoints restores it while keeping vertex 0 in
        /// place. Bounds, lengths and directions are then rebuilt from the new order. Width and
        /// height are unchanged by a mirror.
        /// </summary>
        public void X_mirror()
        {
            for (int i = 0; i < point_number; i++)
                this.points[i].X = -this.points[i].X;
            this.reversePoints();//注意：交换点位置后，就是相反点的距离
            this.setMaxMin();
            this.setDistance();
            this.setTheta();
            foreach (Polygon poly in Contains)
                poly.X_mirror();
        }
        public void Y_mirror()
        {
            for (int i = 0; i < point_number; i++)
                this.points[i].Y = -this.points[i].Y;
            this.reversePoints();
            this.setMaxMin();
            this.setTheta();
            this.setDistance();
            foreach (Polygon poly in Contains)
                poly.Y_mirror();

        }
        /// <summary>
        /// Mirroring on both axes amounts to a half-turn about the origin; the two reversals
        /// cancel, so the vertex order ends as it started.
        /// </summary>
        public void XY_mirror()
        {
            this.X_mirror();
            this.Y_mirror();
        }
        /// <summary>
        /// Moves vertex p to the origin and then rotates by minus its edge direction, so the edge
        /// from p to the next vertex lies along the positive x axis. This needs theta to be
        /// current.
        /// </summary>
        public void along(int p)//相当于最后一个点与上一个点相连
        {
            this.move(-this.points[p].X, -this.points[p].Y);
            this.rotate(-this.points[p].theta);
        }
        /// <summary>
        /// Recomputes only edge lengths; transforms that keep lengths do not call it.
        /// </summary>
        public void refreshOnce()
        {
            this.setDistance();
        }
        /// <summary>
        /// Signed distance from p to the infinite line through p1 and p2; the sign tells the side.
        /// With p1 (0,0), p2 (1,0) and p (0,1), A = -1 and the denominator is 1, so the result is
        /// -1.
        /// </summary>
        public double pointToLine(point p, point p1, point p2)
        {
            double A = (p2.Y - p1.Y) * p.X + (p1.X - p2.X) * p.Y + (p2.X) * p1.Y - (p1.X) * p2.Y;
            return A / Math.Sqrt((p2.Y - p1.Y) * (p2.Y - p1.Y) + (p1.X - p2.X) * (p1.X - p2.X));
        }


        /// <summary>
        /// Draws at unscaled coordinates. The caption is placed 10 units right of and below the
        /// cached minimum x and maximum y, so setMaxMin must have run.
        /// </summary>
        public void drawTemplate(Graphics g)
        {
            g.SmoothingMode = System.Drawing.Drawing2D.SmoothingMode.AntiAlias;//抗锯齿

            Point[] p = new Point[point_number];

            for (int i = 0; i < point_number; i++)
            {
                p[i] = new Point((int)(points[i].X), (int)(points[i].Y));
            }
            g.FillPolygon(new SolidBrush(Colors.color2), p, FillMode.Alternate);
            Pen linePen = new Pen(Color.White, 1);
            Font font = new Font("宋体", 12);
            for (int i = 0; i < point_number; i++)
            {
                int j = (i + 1) % point_number;
                g.DrawLine(linePen, points[i].X, points[i].Y, points[j].X, points[j].Y);
            }

            g.DrawString("模板" + number.ToString(), font, new SolidBrush(Color.White), this.min_x + 10, this.max_y + 10);
        }
        public void drawTemplateLight(Graphics g)
        {
            g.SmoothingMode = System.Drawing.Drawing2D.SmoothingMode.AntiAlias;//抗锯齿
            Point[] p = new Point[point_number];
            for (int i = 0; i < point_number; i++)
            {
                p[i] = new Point((int)(points[i].X), (int)(points[i].Y));
            }
            g.FillPolygon(new SolidBrush(Colors.color5), p, FillMode.Alternate);
            Pen linePen = new Pen(Color.White, 1);
            Font font = new Font("宋体", 12);
            for (int i = 0; i < point_number; i++)
            {
                int j = (i + 1) % point_number;
                g.DrawLine(linePen, points[i].X, points[i].Y, points[j].X, points[j].Y);
            }
            g.DrawString("模板" + number.ToString(), font, new SolidBrush(Color.White), this.min_x + 10, this.max_y + 10);
        }

        //将从逆时针变为顺时针
        public void reversePoints()
        {
            // Vertex 0 stays in place and the rest are reversed: for 5 vertices the swaps are 1-4
            // and 2-3, giving order 0,4,3,2,1.
            for (int i = 1; i <= point_number / 2; i++)
            {
                this.swap(i, point_number - i);
            }
            // Reversing the order reverses every edge, so the directions are recomputed.
            this.setTheta();
        }

        public void swap(int i, int j)
        {
            point temp = points[i];
            points[i] = points[j];
            points[j] = temp;
        }

        //取多边形副本
        public Polygon getCopy(bool withContains)
        {
            // Builds new point objects with coordinates, direction, angle and length. Only color
            // and area are carried over among the other fields; miniOuterRec, cutline and styles
            // are not.
            Polygon copied = new Polygon(this.number, this.point_number);

            for (int i = 0; i < this.point_number; i++)
                copied.points[i] = new point(points[i].X, points[i].Y, points[i].theta, points[i].angle, points[i].distance);
            // Children are deep-copied recursively only when requested; otherwise the copy has no
            // children.
            if (withContains)
                this.Contains.ForEach(it => copied.Contains.Add(it.getCopy(withContains)));

            copied.color = this.color;
            copied.area = this.area;
            // Recomputes bounds, size and directions for the copy; its area stays the copied
            // value.
            copied.refresh();
            return copied;
        }

        //取多边形副本，不刷新
        public Polygon getCopyNofresh(bool withContains)
        {
            // Same copy as getCopy without area or refresh, so the copy's bounds remain at their
            // sentinels until the caller refreshes it. Children are still copied with getCopy, so
            // they are refreshed.
            Polygon copied = new Polygon(this.number, this.point_number);

            for (int i = 0; i < this.point_number; i++)
                copied.points[i] = new point(points[i].X, points[i].Y, points[i].theta, points[i].angle, points[i].distance);
            if (withContains)
                this.Contains.ForEach(it => copied.Contains.Add(it.getCopy(withContains)));

            copied.color = this.color;

            return copied;
        }

        public void fit()
        {
            // Uses the cached minimum corner, so setMaxMin must be current; afterwards this
            // polygon's minimum corner is at the origin.
            this.move(-min_x, -min_y);
            for (int i = 0; i < this.Contains.Count; i++)
                Contains[i].move(-min_x, -min_y);
            
        }

        /// <summary>
        /// Rotates this polygon so that the first edge of its minimum rectangle runs along x. It
        /// then turns a further quarter if the rotated rectangle is taller than wide, so the long
        /// side is horizontal, and finally moves the shape to the origin.
        /// </summary>
        public void fixMiniRec()
        {           
            this.setMinRec();
            double t = this.miniOuterRec.points[0].theta;       
            this.rotate(-t);
            if (this.miniOuterRec.width < this.miniOuterRec.height)
                this.rotate(Math.PI / 2);
            this.fit();
        }


        //轮廓多边形面积
        public float contains_area()
        {
            // Recomputes each child's area before adding it, so stale cached areas are not used.
            float result = 0;
            foreach (Polygon it in Contains)
            {
                it.setArea();
                result += it.area;
            }
            return result;
        }

        /// <summary>
        /// Returns true as soon as p lies on the positive side of any edge line; a point on the
        /// non-positive side of every edge gives false. It stops at the first positive edge.
        /// </summary>
        public bool outsidePolygon(point p)
        {
            bool flag = false;
            for (int i = 0; !flag && i < point_number; i++)
            {
                int j = (i + 1) % point_number;
                if (pointToLine(p, points[i], points[j]) > 0)
                    flag = true;
            }
            return flag;
        }

        /// <summary>
        /// Counts p as on the outline when it lies within the edge's x range and less than 18 units
        /// from that edge's line.
        /// </summary>
        public bool onPolygon(point p)
        {
            bool flag = false;
            for (int i = 0; !flag && i < point_number; i++)
            {
                int j = (i + 1) % point_number;
                if (p.X <= Math.Max(points[i].X, points[j].X) && p.X >= Math.Min(points[i].X, points[j].X) && Math.Abs(pointToLine(p, points[i], points[j])) < 18)
                    flag = true;
            }
            return flag;
        }


        /// <summary>
        /// Tests only the strict interior of the cached bounding box, so points on the box border
        /// give false.
        /// </summary>
        public bool inPolygon(int x, int y)
        {
            if (x < max_x && x > min_x && y < max_y && y > min_y)
                return true;
            else
                return false;
        }

        public bool inPolygon(point p)
        {
            // Vertices are truncated to integers for the GDI+ path; p is also truncated before the
            // test.
            Point[] arr = new Point[point_number];
            for (int i = 0; i < point_number; i++)
                arr[i] = new Point((int)points[i].X, (int)points[i].Y);

            // Type 1 marks each point as a line point, so the path is made of straight segments
            // joining the vertices.
            byte[] apt = new byte[point_number];
            for (int i = 0; i < point_number; i++)
                apt[i] = 1;
            System.Drawing.Drawing2D.GraphicsPath path = new System.Drawing.Drawing2D.GraphicsPath(arr, apt);

            // IsVisible reports whether the point falls inside the path's filled region.
            return path.IsVisible(new Point((int)p.X, (int)p.Y));
        }

        //获取副本 缩放ratio
        public Polygon getCopy(double ratio)
        {
            // Copies only the coordinates scaled by ratio, plus color and line color. refresh then
            // sets bounds, size and directions; area, vertex angles and edge lengths stay at their
            // defaults.
            Polygon result = new Polygon(this.number, this.point_number);
            for (int i = 0; i < this.point_number; i++)
            {
                result.points[i] = new point((float)(this.points[i].X * ratio), (float)(this.points[i].Y * ratio));
            }
            result.color = this.color;
            result.lineColor = this.lineColor;
            result.refresh();
            return result;
            
        }

        public void eliminatePoint()
        {
            // Looks at each run of three vertices i, j, i+2. When Functions.isPointInLine reports
            // that the middle vertex lies on the segment between its neighbours, later vertices
            // shift down one slot and the count drops by one.
            for (int i = 0; i < point_number;i++)
            { int j=(i+1)%point_number;
            int temp=(i+2)%point_number;
            point p=points[j];
            CutLine c=new CutLine(points[i],points[temp]);
            if(Functions.isPointInLine(p,c))
            {
                for(int k=j;k<point_number;k++)
                {
                    points[k]=points[k+1];
                }
                point_number--;
            }
            }
        }

        public static CutLine extendLineInRect(Rectangle rect, CutLine line)
        {
            // Lines with an x span of at most 1 become full-height verticals at start.X. Lines
            // with a y span of at most 1 become full-width horizontals at start.Y.
            float left = rect.X, top = rect.Y, right = rect.X + rect.Width, bottom = rect.Y + rect.Height;
            //若垂直，直接返回
            if (Math.Abs(line.end.X - line.start.X) <= 1)
                return new CutLine(new point(line.start.X, rect.Y), new point(line.start.X, rect.Y + rect.Height));
            else if (Math.Abs(line.end.Y - line.start.Y) <= 1)
                return new CutLine(new point(rect.X, line.start.Y), new point(rect.X + rect.Width, line.start.Y));
            //求直线方程
            double k = (line.end.Y - line.start.Y) / (line.end.X - line.start.X);
            //求直线dd与四条边的四个待选交点
            double p1Y = k * (left - line.start.X) + line.start.Y;
            // The line is intersected with the lines through all four sides; the slope comes from
            // the float endpoints.
            double p2Y = k * (right - line.start.X) + line.start.Y;
            double p3X = (top - line.start.Y) / k + line.start.X;
            double p4X = (bottom - line.start.Y) / k + line.start.X;
            //列出四点
            point p1 = new point(left, (float)p1Y);
            // Candidate points: p1 on the left side, p2 on the right, p3 on the top and p4 on the
            // bottom.
            point p2 = new point(right, (float)p2Y);
            point p3 = new point((float)p3X, top);
            point p4 = new point((float)p4X, bottom);
            //判断交点是否在矩形边框上
            List<point> pList = new List<point>();
            // Candidates are accepted within 0.1 of the border. A line that passes through a
            // corner meets a side and the top or bottom there, so a point within 0.1 of one
            // already accepted is taken once.
            if (p1.X >= left - 0.1 && p1.X <= right + 0.1 && p1.Y >= top - 0.1 && p1.Y <= bottom + 0.1)
                pList.Add(p1);
            // Example: rectangle (0,0,10,10) and line (0,0)->(5,5) give slope 1 and candidates
            // (0,0), (10,10), (0,0) and (10,10). The last two duplicate the first two, so the
            // result runs from (0,0) to (10,10).
            if (p2.X >= left - 0.1 && p2.X <= right + 0.1 && p2.Y >= top - 0.1 && p2.Y <= bottom + 0.1)
                pList.Add(p2);
            if (p3.X >= left - 0.1 && p3.X <= right + 0.1 && p3.Y >= top - 0.1 && p3.Y <= bottom + 0.1 && !pList.Exists(q => distance(q, p3) < 0.1))
                pList.Add(p3);
            if (p4.X >= left - 0.1 && p4.X <= right + 0.1 && p4.Y >= top - 0.1 && p4.Y <= bottom + 0.1 && !pList.Exists(q => distance(q, p4) < 0.1))
                pList.Add(p4);
                // The line must cross the rectangle. If fewer than two candidates are kept,
                // indexing the list throws ArgumentOutOfRangeException.
                return new CutLine(pList[0], pList[1]);
        }

        /// <summary>
        /// Compares every edge of poly1 with every edge of poly2 in both directions using
        /// Functions.isSegement. The last matching pair in loop order decides the result, and the
        /// poly2 edge is taken when isSegement(p1, p2) holds.
        /// </summary>
        public static CutLine getCutline(Polygon poly1, Polygon poly2)
        {
            CutLine result = null;
            for (int i = 0; i < poly1.point_number; i++)
            {
                CutLine p1 = new CutLine(poly1.points[i], poly1.points[(i + 1) % poly1.point_number]);
                for (int j = 0; j < poly2.point_number; j++)
                {
                    CutLine p2 = new CutLine(poly2.points[j], poly2.points[(j + 1) % poly2.point_number]);
                    if (Functions.isSegement(p1, p2))
                        result = p2;
                    else if (Functions.isSegement(p2, p1))
                        result = p1;
                }
            }
            // The matched edge is extended across the joint bounding rectangle of both polygons,
            // whose bounds are truncated to integers; null means no edge matched.
            if (result != null)
            {
                int left = (int)Math.Min(poly1.min_x, poly2.min_x);
                int top = (int)Math.Min(poly1.min_y, poly2.min_y);
                int right = (int)Math.Max(poly1.max_x, poly2.max_x);
                int bottom = (int)Math.Max(poly1.max_y, poly2.max_y);
                return extendLineInRect(new Rectangle(left, top, right - left, bottom - top), result);
            }
            else return null;
        }

        //分割
        public List<Polygon> Splite()
        {
            // Returns an empty list unless there are at least two children; only the first two are
            // used.
            List<Polygon> lit = new List<Polygon>();
            if (this.Contains.Count <= 1) return lit;
            else
            {
                Polygon poly1 = this.Contains[0];
                Polygon poly2 = this.Contains[1];

                // The cut line must exist here, since its ends are read right away.
                CutLine c = getCutline(poly1, poly2);
                int left = (int)Math.Min(poly1.min_x, poly2.min_x);
                int top = (int)Math.Min(poly1.min_y, poly2.min_y);
                int right = (int)Math.Max(poly1.max_x, poly2.max_x);
                int bottom = (int)Math.Max(poly1.max_y, poly2.max_y);
                Rectangle rect = new Rectangle(left, top, right - left, bottom - top);
                point temp;
                // Swaps the ends so start has the smaller x, which halves the number of side
                // combinations to test.
                if (c.start.X > c.end.X)
                {
                    temp = c.start;
                    c.start = c.end;
                    c.end = temp;
                }
                // cutLine0 is the top side, cutLine1 the left, cutLine2 the right and cutLine3 the
                // bottom, where top has the smaller y.
                CutLine cutLine0 = new CutLine(new point(rect.X, rect.Y), new point(rect.X + rect.Width, rect.Y));
                CutLine cutLine1 = new CutLine(new point(rect.X, rect.Y), new point(rect.X, rect.Y + rect.Height));
                CutLine cutLine2 = new CutLine(new point(rect.X + rect.Width, rect.Y), new point(rect.X + rect.Width, rect.Y + rect.Height));
                CutLine cutLine3 = new CutLine(new point(rect.X, rect.Y + rect.Height), new point(rect.X + rect.Width, rect.Y + rect.Height));
                Polygon poly3, poly4;
                // Start on the left side and end on the top side cuts off the top-left corner. For
                // rectangle (0,0,10,10) and cut (0,4)-(6,0), the triangle is (0,4),(0,0),(6,0) and
                // the pentagon is (6,0),(0,4),(0,10),(10,10),(10,0).
                if (Functions.isPointInLine(c.start, cutLine1) && Functions.isPointInLine(c.end, cutLine0))
                {
                    poly3 = new Polygon(0, 3);
                    poly3.points[0] = c.start;
                    poly3.points[1] = new point(rect.X, rect.Y);
                    poly3.points[2] = c.end;
                    poly4 = new Polygon(0, 5);
                    poly4.points[0] = c.end;
                    poly4.points[1] = c.start;
                    poly4.points[2] = new point(rect.X, rect.Y + rect.Height);
                    poly4.points[3] = new point(rect.X + rect.Width, rect.Y + rect.Height);
                    poly4.points[4] = new point(rect.X + rect.Width, rect.Y);
                    lit.Add(poly3);
                    lit.Add(poly4);
                }
                // A cut from the left side to the right side splits the rectangle into an upper
                // and a lower quadrilateral.
                if (Functions.isPointInLine(c.start, cutLine1) && Functions.isPointInLine(c.end, cutLine2))
                {
                    poly3 = new Polygon(0, 4);
                    poly3.points[0] = new point(rect.X, rect.Y);
                    poly3.points[1] = c.start;
                    poly3.points[2] = c.end;
                    poly3.points[3] = new point(rect.X + rect.Width, rect.Y);
                    poly4 = new Polygon(0, 4);
                    poly4.points[0] = c.start;
                    poly4.points[1] = new point(rect.X, rect.Y + rect.Height);
                    poly4.points[2] = new point(rect.X + rect.Width, rect.Y + rect.Height);
                    poly4.points[3] = c.end;
                    lit.Add(poly3);
                    lit.Add(poly4);
                }

                // A cut from the left side to the bottom side cuts off the bottom-left corner as a
                // triangle.
                if (Functions.isPointInLine(c.start, cutLine1) && Functions.isPointInLine(c.end, cutLine3))
                {
                    poly3 = new Polygon(0, 3);
                    poly3.points[0] = c.start;
                    poly3.points[1] = new point(rect.X, rect.Y + rect.Height);
                    poly3.points[2] = c.end;
                    poly4 = new Polygon(0, 5);
                    poly4.points[0] = new point(rect.X, rect.Y);
                    poly4.points[1] = c.start;
                    poly4.points[2] = c.end;
                    poly4.points[3] = new point(rect.X + rect.Width, rect.Y + rect.Height);
                    poly4.points[4] = new point(rect.X + rect.Width, rect.Y);
                    lit.Add(poly3);
                    lit.Add(poly4);
                }

                // A cut from the top side to the right side cuts off the top-right corner as a
                // triangle.
                if (Functions.isPointInLine(c.start, cutLine0) && Functions.isPointInLine(c.end, cutLine2))
                {
                    poly3 = new Polygon(0, 3);
                    poly3.points[0] = c.start;
                    poly3.points[1] = new point(rect.X + rect.Width, rect.Y);
                    poly3.points[2] = c.end;
                    poly4 = new Polygon(0, 5);
                    poly4.points[0] = new point(rect.X, rect.Y);
                    poly4.points[1] = new point(rect.X, rect.Y + rect.Height);
                    poly4.points[2] = new point(rect.X + rect.Width, rect.Y + rect.Height);
                    poly4.points[3] = c.end;
                    poly4.points[4] = c.start;
                    lit.Add(poly3);
                    lit.Add(poly4);
                }
                // A cut from the top side to the bottom side splits the rectangle into a left and
                // a right quadrilateral.
                if (Functions.isPointInLine(c.start, cutLine0) && Functions.isPointInLine(c.end, cutLine3))
                {
                    poly3 = new Polygon(0, 4);
                    poly3.points[0] = new point(rect.X, rect.Y);
                    poly3.points[1] = new point(rect.X, rect.Y + rect.Height);
                    poly3.points[2] = c.end;
                    poly3.points[3] = c.start;
                    poly4 = new Polygon(0, 4);
                    poly4.points[0] = c.start;
                    poly4.points[1] = c.end;
                    poly4.points[2] = new point(rect.X + rect.Width, rect.Y + rect.Height);
                    poly4.points[3] = new point(rect.X + rect.Width, rect.Y);
                    lit.Add(poly3);
                    lit.Add(poly4);
                }

                // A cut from the bottom side to the right side cuts off the bottom-right corner as
                // a triangle.
                if (Functions.isPointInLine(c.start, cutLine3) && Functions.isPointInLine(c.end, cutLine2))
                {
                    poly3 = new Polygon(0, 5);
                    poly3.points[0] = new point(rect.X, rect.Y);
                    poly3.points[1] = new point(rect.X, rect.Y + rect.Height);
                    poly3.points[2] = c.start;
                    poly3.points[3] = c.end;
                    poly3.points[4] = new point(rect.X + rect.Width, rect.Y);
                    poly4 = new Polygon(0, 3);
                    poly4.points[0] = c.start;
                    poly4.points[1] = new point(rect.X + rect.Width, rect.Y + rect.Height);
                    poly4.points[2] = c.end;
                    lit.Add(poly3);
                    lit.Add(poly4);
                }

                // A cut from the bottom side to the top side also splits the rectangle into a left
                // and a right quadrilateral, this time from a start on the bottom.
                if (Functions.isPointInLine(c.start, cutLine3) && Functions.isPointInLine(c.end, cutLine0))
                {
                    poly3 = new Polygon(0, 4);
                    poly3.points[0] = new point(rect.X, rect.Y);
                    poly3.points[1] = new point(rect.X, rect.Y + rect.Height);
                    poly3.points[2] = c.start;
                    poly3.points[3] = c.end;
                    poly4 = new Polygon(0, 4);
                    poly4.points[0] = c.start;
                    poly4.points[1] = new point(rect.X + rect.Width, rect.Y + rect.Height);
                    poly4.points[2] = new point(rect.X + rect.Width, rect.Y);
                    poly4.points[3] = c.end;
                    lit.Add(poly3);
                    lit.Add(poly4);
                }

                // The pieces have number 0 and only their vertices set; their bounds stay at the
                // sentinels. The path-based inPolygon does not read the bounds. If no case
                // matches, the list is empty.
                return lit;
            }
        }
       
        
        /// <summary>
        /// Returns the cut lines for two children packed together. It returns one extended line for
        /// each child edge that does not already lie on a known line, with the shared cut line
        /// last. With fewer than two children the list is empty.
        /// </summary>
        public List<CutLine> getCutline()
        {
            List<CutLine> result = new List<CutLine>();
            if (this.Contains.Count <= 1) return result;
            else
            {
                Polygon poly1 = this.Contains[0];
                Polygon poly2 = this.Contains[1];
                // Known lines start with the shared cut and the four sides of this polygon's
                // cached bounding box; vertices lying on any of them need no new cut.
                CutLine c = getCutline(poly1, poly2);
                CutLine cutLine1 = new CutLine(new point(this.min_x, this.min_y), new point(this.min_x, this.max_y));
                CutLine cutLine0 = new CutLine(new point(this.min_x, this.min_y), new point(this.max_x, this.min_y));
                CutLine cutLine2 = new CutLine(new point(this.max_x, this.min_y), new point(this.max_x, this.max_y));
                CutLine cutLine3 = new CutLine(new point(this.min_x, this.max_y), new point(this.max_x, this.max_y));
                List<CutLine> cList = new List<CutLine>();
                cList.Add(c);
                cList.Add(cutLine0);
                cList.Add(cutLine1);
                cList.Add(cutLine2);
                cList.Add(cutLine3);
                Rectangle rect = new Rectangle((int)min_x, (int)min_y, (int)width, (int)height);
                // temp[0] and temp[1] are the two pieces of the rectangle on either side of the
                // shared cut; each child edge is extended only within the piece that holds its
                // start vertex.
                List<Polygon> temp = this.Splite();
                // For each vertex not on a known line, the edge starting there is extended by
                // LineCross.extendLineInPoly. Each non-null line is added to both lists, so later
                // vertices lying on it are skipped.
                for (int i = 0; i < poly1.point_number; i++)
                    if (!Functions.isPointInLine(poly1.points[i], cList))
                    {       
                            if (temp[0].inPolygon(poly1.points[i]))
                            {
                                CutLine temp1 = LineCross.extendLineInPoly(temp[0], new CutLine(poly1.points[i], poly1.points[(i + 1) % poly1.point_number]));
                                if (temp1 != null)
                                {
                                    result.Add(temp1);
                                    cList.Add(temp1);
                                }
                            }
                            else
                            {
                                CutLine temp2 = LineCross.extendLineInPoly(temp[1], new CutLine(poly1.points[i], poly1.points[(i + 1) % poly1.point_number]));
                                if (temp2 != null)
                                {
                                    result.Add(temp2);
                                    cList.Add(temp2);
                                }
                            }
                      }
                
                // poly2 is handled after poly1, so lines already added for poly1 can make some
                // poly2 vertices be skipped.
                for (int i = 0; i < poly2.point_number; i++)
                    if (!Functions.isPointInLine(poly2.points[i], cList))
                    {

                            if (temp[0].inPolygon(poly2.points[i]))
                            {
                                CutLine temp1 = LineCross.extendLineInPoly(temp[0], new CutLine(poly2.points[i], poly2.points[(i + 1) % poly2.point_number]));
                                if (temp1 != null)
                                {
                                    result.Add(temp1);
                                    cList.Add(temp1);
                                }
                            }
                            else
                            {
                                CutLine temp2 = LineCross.extendLineInPoly(temp[1], new CutLine(poly2.points[i], poly2.points[(i + 1) % poly2.point_number]));
                                if (temp2 != null)
                                {
                                    result.Add(temp2);
                                    cList.Add(temp2);
                                }
                            }
                      }               
              // The shared cut line is appended last, after every extended edge.
              result.Add(c);
              return result;
            }
        }

    }

}
