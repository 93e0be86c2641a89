/*
 * Computes polygon centroids two ways. simpleGravity splits the region under each edge, down to y
 * = 0, into a rectangle and a triangle with signed weights. It keeps separate running weighted
 * averages for edges running right and edges running left, then combines them. getGravityCenter
 * fans triangles from vertex 0 and blends their centroids by area taken from triangleArea.
 * Gravity2 repeats the same code, except its fan method takes System.Drawing.Point arrays copied
 * into a temporary Polygon.
 */
using System;
 
namespace directPacking
{ 
	internal class Gravity
    {
        /// <summary>
        /// Running centroid and total weight for parts from edges with increasing x; the tl fields
        /// do the same for decreasing x, whose weights are negative.
        /// </summary>
        public double xtr;
        public double ytr;
        public double wtr;
        public double xtl;
        public double ytl;
        public double wtl;

        private float triangleArea(point p1,point p2,point p3)
        {
            Polygon model = new Polygon(0,3);
            model.points[0] = p1;
            model.points[1] = p2;
            model.points[2] = p3;
            model.setArea();
            return model.area;
        }

        private void AddPosPart(double x, double y, double w)
        {
            // A part that would bring the total near zero is skipped, so the division below never
            // divides by about zero. Example: wtr 2 at x 1 plus w 2 at x 3 gives xtr 2 and wtr 4.
            if (Math.Abs(this.wtr + w) < 1E-10)
            {
                return;
            }
            this.xtr = (this.wtr * this.xtr + w * x) / (this.wtr + w);
            this.ytr = (this.wtr * this.ytr + w * y) / (this.wtr + w);
            this.wtr = w + this.wtr;
        }

        private void AddNegPart(double x, double y, double w)
        {
            if (Math.Abs(this.wtl + w) < 1E-10)
            {
                return;
            }
            this.xtl = (this.wtl * this.xtl + w * x) / (this.wtl + w);
            this.ytl = (this.wtl * this.ytl + w * y) / (this.wtl + w);
            this.wtl = w + this.wtl;
        }

        private void AddRegion(double x1, double y1, double x2, double y2)
        {
            // A vertical edge encloses no area and adds nothing.
            if (Math.Abs(x1 - x2) < 1E-10)
            {
                return;
            }
            if (x2 > x1)
            {
                // Example: the edge (0,2) to (4,6) adds a rectangle of weight 8 at (2,1) and a
                // triangle of weight 8 at (8/3,10/3).
                this.AddPosPart((x2 + x1) / 2, y1 / 2, (x2 - x1) * y1);
                this.AddPosPart((x1 + x2 + x2) / 3, (y1 + y1 + y2) / 3, (x2 - x1) * (y2 - y1) / 2);
            }
            else
            {
                this.AddNegPart((x2 + x1) / 2, y1 / 2, (x2 - x1) * y1);
                this.AddNegPart((x1 + x2 + x2) / 3, (y1 + y1 + y2) / 3, (x2 - x1) * (y2 - y1) / 2);
            }
        }


        public point  simpleGravity(Polygon polygon)
        {
            // Both accumulators are reset, so one instance can be reused. The result is the
            // weight-combined mean of both sides, and the common sign of the weights cancels in
            // the ratio.
            this.wtr = this.xtr = this.ytr = 0;
            this.wtl = this.xtl = this.ytl = 0;
            point p1, p2;
            for (int i = 0; i < polygon.point_number; i++)
            {
                p1 = polygon.points[i];
                p2 = polygon.points[(i + 1) % polygon.point_number];
                this.AddRegion(p1.X,p1.Y, p2.X,p2.Y);
            }
            return new point((float)((this.wtr * this.xtr + this.wtl *  this.xtl ) / (this.wtr + this.wtl)), (float)((this.wtr * this.ytr + this.wtl * this.ytl) / (this.wtr + this.wtl)));
        }

        /// <summary>
        /// Fans triangles (0, i, i+1). Each one is blended in with p = its area over the area so
        /// far: center = (old + p·t)/(1 + p). Two triangles of equal area with centroid x 1 and 3
        /// give x 2. A polygon with fewer than three points returns (0,0).
        /// </summary>
        public point getGravityCenter(Polygon polygon)
        {
            float centerX = 0f;
            float centerY = 0f;
            float totalArea = 0f;

            for (int i = 1; i < polygon.point_number-1; i++)
            {
                float tx = (polygon.points[0].X + polygon.points[i].X + polygon.points[i + 1].X) / 3f;
                float ty = (polygon.points[0].Y + polygon.points[i].Y + polygon.points[i + 1].Y) / 3f;
                 
                float area =  triangleArea(polygon.points[i], polygon.points[i + 1],polygon.points[0])/2f;
                // The first triangle seeds the center directly while totalArea is still about
                // zero.
                if (Math.Abs(totalArea) < 1E-20)
                {
                    centerX = tx;
                    centerY = ty;
                    totalArea += area;
                }
                else
                {
                    float p = area / totalArea;
                    centerX = (centerX + p * tx) / (1 + p);
                    centerY = (centerY + p * ty) / (1 + p);
                    totalArea += area;
                }
            }
            return new point(centerX, centerY);
        }


    }


    /// <summary>
    /// Same edge accumulation as Gravity; only the fan method and triangleArea take
    /// System.Drawing.Point values.
    /// </summary>
    internal class Gravity2
    {
        public double xtr;
        public double ytr;
        public double wtr;
        public double xtl;
        public double ytl;
        public double wtl;

        private float triangleArea(System.Drawing.Point p1, System.Drawing.Point p2, System.Drawing.Point p3)
        {
            Polygon model = new Polygon(0, 3);
            model.points[0] =new point(p1.X,p1.Y) ;
            model.points[1] = new point(p2.X, p2.Y);
            model.points[2] = new point(p3.X, p3.Y);
            model.setArea();
            return model.area;
        }

        private void AddPosPart(double x, double y, double w)
        {
            if (Math.Abs(this.wtr + w) < 1E-10)
            {
                return;
            }
            this.xtr = (this.wtr * this.xtr + w * x) / (this.wtr + w);
            this.ytr = (this.wtr * this.ytr + w * y) / (this.wtr + w);
            this.wtr = w + this.wtr;
        }

        private void AddNegPart(double x, double y, double w)
        {
            if (Math.Abs(this.wtl + w) < 1E-10)
            {
                return;
            }
            this.xtl = (this.wtl * this.xtl + w * x) / (this.wtl + w);
            this.ytl = (this.wtl * this.ytl + w * y) / (this.wtl + w);
            this.wtl = w + this.wtl;
        }

        private void AddRegion(double x1, double y1, double x2, double y2)
        {
            if (Math.Abs(x1 - x2) < 1E-10)
            {
                return;
            }
            if (x2 > x1)
            {
                this.AddPosPart((x2 + x1) / 2, y1 / 2, (x2 - x1) * y1);
                this.AddPosPart((x1 + x2 + x2) / 3, (y1 + y1 + y2) / 3, (x2 - x1) * (y2 - y1) / 2);
            }
            else
            {
                this.AddNegPart((x2 + x1) / 2, y1 / 2, (x2 - x1) * y1);
                this.AddNegPart((x1 + x2 + x2) / 3, (y1 + y1 + y2) / 3, (x2 - x1) * (y2 - y1) / 2);
            }
        }


        public point simpleGravity(Polygon polygon)
        {
            this.wtr = this.xtr = this.ytr = 0;
            this.wtl = this.xtl = this.ytl = 0;
             point p1,p2;
            for (int i = 0; i < polygon.point_number; i++)
            {
                p1 = polygon.points[i];
                p2 = polygon.points[(i + 1) % polygon.point_number];
                this.AddRegion(p1.X,p1.Y, p2.X,p2.Y);
            }
            return new point((float)((this.wtr * this.xtr + this.wtl * this.xtl) / (this.wtr + this.wtl)), (float)((this.wtr * this.ytr + this.wtl * this.ytl) / (this.wtr + this.wtl)));
        }

        /// <summary>
        /// Same area-weighted fan blending as Gravity.getGravityCenter, with the array length as
        /// the vertex count.
        /// </summary>
        public point getGravityCenter(System.Drawing.Point [] points)
        {
            float centerX = 0f;
            float centerY = 0f;
            float totalArea = 0f;

            for (int i = 1; i < points.Length - 1; i++)
            {
                float tx = (points[0].X + points[i].X + points[i + 1].X) / 3f;
                float ty = (points[0].Y + points[i].Y + points[i + 1].Y) / 3f;

                float area = triangleArea(points[i], points[i + 1], points[0]) / 2f;
                if (Math.Abs(totalArea) < 1E-20)
                {
                    centerX = tx;
                    centerY = ty;
                    totalArea += area;
                }
                else
                {
                    float p = area / totalArea;
                    centerX = (centerX + p * tx) / (1 + p);
                    centerY = (centerY + p * ty) / (1 + p);
                    totalArea += area;
                }
            }
            return new point(centerX, centerY);
        }


    }

 }
