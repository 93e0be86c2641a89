/*
 * Animates the cutting of a stock sheet. Each cut line the stock returns is drawn into a bitmap
 * piece by piece, and the inform event is raised with that same bitmap after every piece, so a
 * listener can show the blade advancing. The canvas is either a black bitmap the size of the stock
 * or the stock's own layout image. draw runs synchronously on the caller's thread and yields only
 * through Sleep(0). Handlers receive the live bitmap, which is drawn on again after they return.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Drawing;
using System.Drawing.Drawing2D;
using System.Windows.Forms;
using directPacking;

namespace 订单排样
{
    public class Simulate
    {
        //显示割刀运动的代理类
        public delegate void DelegateType(Bitmap map);
        /// <summary>
        /// Raised with the shared cutmap after every drawing step. The null-conditional invoke
        /// means no subscriber is required.
        /// </summary>
        public event DelegateType inform;

        Bitmap cutmap;
        Stock currentStock;

        public Simulate(Stock stock)
        {
            currentStock = stock;
            // The stock's width and height are truncated to int to size the bitmap.
            cutmap = new Bitmap((int)stock.Width, (int)stock.Height);
            using (Graphics g = Graphics.FromImage(cutmap))
                g.Clear(System.Drawing.Color.Black);
        }

        /// <summary>
        /// When withLayout is true, the cuts are drawn over the bitmap from stock.getbitmap(). When
        /// it is false, this behaves like the one-argument constructor.
        /// </summary>
        public Simulate(Stock stock, bool withLayout)
        {
            if (withLayout)
            {
                currentStock = stock;
                cutmap = stock.getbitmap();
            }
            else
            {
                currentStock = stock;
                cutmap = new Bitmap((int)stock.Width, (int)stock.Height);
                using (Graphics g = Graphics.FromImage(cutmap))
                    g.Clear(System.Drawing.Color.Black);
            }
        }
        
        //模拟割刀运动的函数
        public void draw()
        {
            // Draws directly onto the shared cutmap with no clearing, so a second call to draw
            // adds onto what earlier calls drew.
            Graphics g = Graphics.FromImage(cutmap);
            g.SmoothingMode = SmoothingMode.AntiAlias;
            // Frames the sheet in green, inset so that the right and bottom edges fall inside the
            // bitmap.
            g.DrawRectangle(Pens.Green, 0f, 1f, currentStock.Width - 2, currentStock.Height - 2);
            Pen blade = new Pen(System.Drawing.Color.Yellow, 4);


            // Each cut grows from its start point. Every step redraws the segment from start to
            // the current point, first in steps of 50 units and then in finer steps near the end
            // (10 for vertical cuts, 5 otherwise), and a last step reaches the end point.
            foreach (CutLine line in currentStock.getCutlines())
            {
                // Cuts are split into vertical, horizontal and sloped cases so that the loop
                // variable runs along the axis that changes the most.
                if (Functions.Vline(line))
                {
                    if (line.start.Y < line.end.Y)
                    {
                        for (float y = line.start.Y; y <= line.end.Y; y += 50f)
                        {
                            g.DrawLine(blade, line.start.X, line.start.Y, line.end.X, y);
                            // Sleep(0) only gives up the rest of the time slice. The pacing seen
                            // on screen depends mostly on the inform handlers.
                            System.Threading.Thread.Sleep(0);
                            inform?.Invoke(cutmap);
                        }
                        // The fine pass restarts at the multiple of 50 at or below end.Y, but
                        // never before start.Y. Example: with start 30 and end 175, the coarse
                        // steps draw 30, 80, 130, the fine steps draw 150, 160, 170 and the last
                        // step 175.
                        for (float y = Math.Max(line.start.Y, (int)(line.end.Y / 50) * 50); y <= line.end.Y; y += 10f)
                        {
                            g.DrawLine(blade, line.start.X, line.start.Y, line.end.X, y);
                            System.Threading.Thread.Sleep(0);
                            inform?.Invoke(cutmap);
                        }
                    }
                    else
                    {
                        for (float y = line.start.Y; y >= line.end.Y; y -= 50f)
                        {
                            g.DrawLine(blade, line.start.X, line.start.Y, line.end.X, y);
                            System.Threading.Thread.Sleep(0);
                            inform?.Invoke(cutmap);
                        }
                        // Going downward, the fine pass starts at the next multiple of 50 above
                        // end.Y, capped at start.Y. For example, start 175 and end 30 give coarse
                        // steps 175, 125, 75, fine steps 50, 40, 30, and then the final full line.
                        for (float y = Math.Min(line.start.Y, (int)(line.end.Y / 50 + 1) * 50); y >= line.end.Y; y -= 10f)
                        {
                            g.DrawLine(blade, line.start.X, line.start.Y, line.end.X, y);
                            System.Threading.Thread.Sleep(0);
                            inform?.Invoke(cutmap);
                        }
                    }
                }
                else
                {
                    if (Functions.Hline(line))
                    {
                        if (line.start.X < line.end.X)
                        {
                            for (float x = line.start.X; x <= line.end.X; x += 50f)
                            {
                                g.DrawLine(blade, line.start.X, line.start.Y, x, line.end.Y);
                                System.Threading.Thread.Sleep(0);
                                inform?.Invoke(cutmap);
                            }
                            // Horizontal cuts use 5-unit fine steps. For example, start 20 and end
                            // 130 give coarse steps 20, 70, 120 and fine steps 100, 105, …, 130,
                            // so the fine pass redraws part of the coarse range.
                            for (float x = Math.Max(line.start.X, (int)(line.end.X / 50) * 50); x <= line.end.X; x += 5f)
                            {
                                g.DrawLine(blade, line.start.X, line.start.Y, x, line.end.Y);
                                System.Threading.Thread.Sleep(0);
                                inform?.Invoke(cutmap);
                            }
                        }
                        else
                        {
                            for (float x = line.start.X; x >= line.end.X; x -= 50f)
                            {
                                g.DrawLine(blade, line.start.X, line.start.Y, x, line.end.Y);
                                System.Threading.Thread.Sleep(0);
                                inform?.Invoke(cutmap);
                            }
                            // Going leftward mirrors the downward vertical case. For example,
                            // start 130 and end 20 give coarse steps 130, 80, 30 and fine steps
                            // 50, 45, …, 20.
                            for (float x = Math.Min(line.start.X, (int)(line.end.X / 50 + 1) * 50); x >= line.end.X; x -= 5f)
                            {
                                g.DrawLine(blade, line.start.X, line.start.Y, x, line.end.Y);
                                System.Threading.Thread.Sleep(0);
                                inform?.Invoke(cutmap);
                            }
                        }
                    }
                    else
                    {
                        // Slope of the cut. When |k| ≤ 1 the loop steps along x and computes y;
                        // otherwise it steps along y and computes x. Either way, each 50-unit step
                        // moves at most 50 units along the other axis.
                        float k = (line.end.Y - line.start.Y) / (line.end.X - line.start.X);
                        if (Math.Abs(k) <= 1)
                        {
                            if (line.start.X < line.end.X)
                            {
                                for (float x = line.start.X; x <= line.end.X; x += 50f)
                                {
                                    // The point on the line at x. For example, start (0,0), k =
                                    // 0.5 and x = 100 give y = 50.
                                    float y = k * (x - line.start.X) + line.start.Y;
                                    g.DrawLine(blade, line.start.X, line.start.Y, x, y);
                                    System.Threading.Thread.Sleep(0);
                                    inform?.Invoke(cutmap);
                                }
                                for (float x = Math.Max(line.start.X, (int)(line.end.X / 50) * 50); x <= line.end.X; x += 5f)
                                {
                                    float y = k * (x - line.start.X) + line.start.Y;
                                    g.DrawLine(blade, line.start.X, line.start.Y, x, y);
                                    System.Threading.Thread.Sleep(0);
                                    inform?.Invoke(cutmap);
                                }
                            }
                            else
                            {
                                for (float x = line.start.X; x >= line.end.X; x -= 50f)
                                {
                                    float y = k * (x - line.start.X) + line.start.Y;
                                    g.DrawLine(blade, line.start.X, line.start.Y, x, y);
                                    System.Threading.Thread.Sleep(0);
                                    inform?.Invoke(cutmap);
                                }
                                for (float x = Math.Min(line.start.X, (int)(line.end.X / 50 + 1) * 50); x >= line.end.X; x -= 5f)
                                {
                                    float y = k * (x - line.start.X) + line.start.Y;
                                    g.DrawLine(blade, line.start.X, line.start.Y, x, y);
                                    System.Threading.Thread.Sleep(0);
                                    inform?.Invoke(cutmap);
                                }
                            }
                        }
                        else
                        {
                            if (line.start.Y < line.end.Y)
                            {
                                for (float y = line.start.Y; y <= line.end.Y; y += 50f)
                                {
                                    // Solves the line equation for x from y. For example, start
                                    // (0,0), k = 2 and y = 100 give x = 50.
                                    float x = (y - line.start.Y) / k + line.start.X;
                                    g.DrawLine(blade, line.start.X, line.start.Y, x, y);
                                    System.Threading.Thread.Sleep(0);
                                    inform?.Invoke(cutmap);
                                }
                                for (float y = Math.Max(line.start.Y, (int)(line.end.Y / 50) * 50); y <= line.end.Y; y += 5f)
                                {
                                    float x = (y - line.start.Y) / k + line.start.X;
                                    g.DrawLine(blade, line.start.X, line.start.Y, x, y);
                                    System.Threading.Thread.Sleep(0);
                                    inform?.Invoke(cutmap);
                                }
                            }
                            else
                            {
                                for (float y = line.start.Y; y >= line.end.Y; y -= 50f)
                                {
                                    float x = (y - line.start.Y) / k + line.start.X;
                                    g.DrawLine(blade, line.start.X, line.start.Y, x, y);
                                    System.Threading.Thread.Sleep(0);
                                    inform?.Invoke(cutmap);
                                }
                                for (float y = Math.Min(line.start.Y, (int)(line.end.Y / 50 + 1) * 50); y >= line.end.Y; y -= 5f)
                                {
                                    float x = (y - line.start.Y) / k + line.start.X;
                                    g.DrawLine(blade, line.start.X, line.start.Y, x, y);
                                    System.Threading.Thread.Sleep(0);
                                    inform?.Invoke(cutmap);
                                }
                            }
                        }
                    }
                }
                // This last full-length draw makes the segment reach end exactly. The stepped
                // loops can stop short of end when the length is not a multiple of the step size.
                g.DrawLine(blade, line.start.X, line.start.Y, line.end.X, line.end.Y);
                inform?.Invoke(cutmap);
            }
            blade.Dispose();
            g.Dispose();
        }
    }
}
