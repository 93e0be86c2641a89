/*
 * Builds test orders and parts and gives each caller a fresh folder. Read writes an order with
 * writeToExcel and reads A01.xls back, so parts pass through the same .xls path the program uses.
 * The assembly attribute runs tests one at a time, as PicFormTests sets static fields of the
 * forms.
 */
using System;
using System.IO;
using directPacking;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

namespace Tests
{
    /// <summary>
    /// Builds orders the way the program gets them: written to an .xls sheet by writeToExcel and
    /// read back by readFromExcel.
    /// </summary>
    static class Orders
    {
        public static string NewFolder()
        {
            // A new GUID folder starts empty, so tests can count the files written into it.
            string folder = Path.Combine(Path.GetTempPath(), "packing-tests", Guid.NewGuid().ToString("N"));
            Directory.CreateDirectory(folder);
            return folder;
        }

        public static Polygon Part(int number, params float[] xy)
        {
            // Coordinates come as x, y pairs; refresh runs after the points are set so bounds such
            // as width and min_x match them.
            Polygon p = new Polygon(number, xy.Length / 2);
            for (int i = 0; i < xy.Length / 2; i++)
                p.points[i] = new point(xy[2 * i], xy[2 * i + 1]);
            p.refresh();
            return p;
        }

        public static Order Unsaved(params float[][] parts)
        {
            Order order = new Order();
            order.orderName = "A01";
            order.customerName = "客户甲";
            order.glassType = "钢化";
            for (int i = 0; i < parts.Length; i++)
                order.polygonList.Add(Part(i + 1, parts[i]));
            return order;
        }

        public static Order Read(params float[][] parts)
        {
            string folder = NewFolder();
            Unsaved(parts).writeToExcel(folder, true);
            Order order = new Order();
            order.readFromExcel(Path.Combine(folder, "A01.xls"));
            return order;
        }

        public static float[] Rect(float w, float h)
        {
            return new float[] { 0, 0, w, 0, w, h, 0, h };
        }

        /// <summary>
        /// Rectangles, triangles and a five-sided part.
        /// </summary>
        public static Order Mixed()
        {
            return Read(Rect(800, 500), Rect(800, 500), Rect(1200, 700), Rect(400, 400),
                new float[] { 0, 0, 600, 0, 0, 400 }, new float[] { 0, 0, 600, 0, 0, 400 },
                new float[] { 0, 0, 500, 0, 500, 300, 250, 450, 0, 300 }, Rect(1500, 1000));
        }
    }
}
