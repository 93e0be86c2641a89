/*
 * Exercises Order: a round trip through an .xls sheet, building parts from a DataTable, removing,
 * copying and renumbering parts, picking parts by rectangle or point, checking fit on a sheet,
 * summary figures, expansion and PNG pages. Orders supplies the parts, mostly rectangles from
 * Orders.Rect.
 */
using System.Collections.Generic;
using System.Data;
using System.Drawing;
using System.IO;
using System.Linq;
using directPacking;
using Xunit;

namespace Tests
{
    public class OrderTests
    {
        [Fact]
        public void WriteToExcelReadsBackEveryPartAndVertex()
        {
            float[] pentagon = { 0, 0, 500, 0, 500, 300, 250, 450, 0, 300 };
            Order order = Orders.Read(Orders.Rect(800, 500), new float[] { 0, 0, 600, 0, 0, 400 }, pentagon);

            Assert.Equal("A01", order.orderName);
            Assert.Equal("客户甲", order.customerName);
            Assert.Equal("钢化", order.glassType);
            // Vertex counts and part numbers come back in the order written.
            Assert.Equal(new[] { 4, 3, 5 }, order.polygonList.ConvertAll(p => p.point_number));
            Assert.Equal(new[] { 1, 2, 3 }, order.polygonList.ConvertAll(p => p.number));
            // Areas are set on reading: 800×500 = 400000, the right triangle 600×400/2 = 120000,
            // and the pentagon 187500.
            Assert.Equal(400000f + 120000f + 187500f, order.polygonList.Sum(p => p.area));
            // readFromExcel turns each part onto its minimum rectangle, so the pentagon is checked
            // by its size rather than by position.
            Polygon last = order.polygonList[2];
            // 500 by 450 is the pentagon's extent as written, x 0..500 and y 0..450.
            Assert.Equal(500f, last.width, 1);
            Assert.Equal(450f, last.height, 1);
        }

        [Fact]
        public void WriteToExcelNamedFileAndOverwriteRule()
        {
            string folder = Orders.NewFolder();
            Order order = Orders.Unsaved(Orders.Rect(300, 200), Orders.Rect(100, 50));
            // A given name writes that name plus .xls rather than the order name.
            order.writeToExcel(folder, "副本");
            Order read = new Order();
            read.readFromExcel(Path.Combine(folder, "副本.xls"));
            Assert.Equal(2, read.polygonList.Count);
            // 300×200 = 60000 and 100×50 = 5000, in the order written.
            Assert.Equal(60000f, read.polygonList[0].area);
            Assert.Equal(5000f, read.polygonList[1].area);

            // With overwrite true, writing over the existing file a second time succeeds; with
            // false the existing file raises IOException.
            order.writeToExcel(folder, true);
            order.writeToExcel(folder, true);
            Assert.Throws<IOException>(() => order.writeToExcel(folder, false));
        }

        [Fact]
        public void ReadFromDataTableBuildsPartsFromRuns()
        {
            DataTable table = new DataTable();
            foreach (string column in new[] { "part", "vertex", "x", "y" })
                table.Columns.Add(column, typeof(int));
            // Consecutive rows with the same part value form one part, vertices in row order: a
            // 100 by 50 rectangle and a 30 by 40 triangle.
            int[][] rows = { new[] { 1, 0, 0, 0 }, new[] { 1, 1, 100, 0 }, new[] { 1, 2, 100, 50 }, new[] { 1, 3, 0, 50 },
                             new[] { 2, 0, 0, 0 }, new[] { 2, 1, 30, 0 }, new[] { 2, 2, 0, 40 } };
            foreach (int[] row in rows)
                table.Rows.Add(row[0], row[1], row[2], row[3]);

            Order order = new Order();
            order.readFromDataTable(table);

            Assert.Equal(2, order.polygonList.Count);
            Assert.Equal(new[] { 4, 3 }, order.polygonList.ConvertAll(p => p.point_number));
            Assert.Equal(100f, order.polygonList[0].width);
            Assert.Equal(40f, order.polygonList[1].height);
        }

        [Fact]
        public void RemoveRenumbersAndAddCopyByNumberCopies()
        {
            Order order = Orders.Unsaved(Orders.Rect(10, 10), Orders.Rect(20, 20), Orders.Rect(30, 30));
            // Removing number 2 renumbers the rest 1, 2, so the old third part, 30 wide, is now
            // number 2.
            order.remove(2);
            Assert.Equal(new[] { 1, 2 }, order.polygonList.ConvertAll(p => p.number));
            Assert.Equal(30f, order.polygonList[1].width);

            // The given polygon has no vertices; the appended part is a new copy of the order's
            // part 2, 30 wide, and keeps number 2, so two parts share it and getPolygonByNumber
            // returns the later one.
            order.addCopyByNumber(new List<Polygon> { new Polygon(2, 0) });
            Assert.Equal(3, order.polygonList.Count);
            Polygon copy = order.polygonList[2];
            Assert.NotSame(order.polygonList[1], copy);
            Assert.Equal(2, copy.number);
            Assert.Equal(30f, copy.width);
            Assert.Same(copy, order.getPolygonByNumber(2));
            Assert.Null(order.getPolygonByNumber(9));

            // resetNumber numbers parts by position, clearing the duplicate; TrimList(1) then
            // leaves one part.
            order.resetNumber();
            Assert.Equal(new[] { 1, 2, 3 }, order.polygonList.ConvertAll(p => p.number));
            order.TrimList(1);
            Assert.Single(order.polygonList);
        }

        [Fact]
        public void ChooseByRectAndSearchPickAsDocumented()
        {
            Order order = Orders.Unsaved(Orders.Rect(100, 100), new float[] { 50, 50, 150, 50, 150, 150, 50, 150 });

            // A vertex strictly inside counts; one on the border does not.
            Assert.Equal(new[] { 2 }, order.chooseByRect(new Rectangle(140, 140, 20, 20)).ConvertAll(p => p.number));
            // This box spans 100..150, so part 1's corner (100,100) and part 2's (150,150) lie on
            // its border.
            Assert.Empty(order.chooseByRect(new Rectangle(100, 100, 50, 50)));
            // The box spans -1..59 and holds (0,0) and (50,50) strictly.
            Assert.Equal(2, order.chooseByRect(new Rectangle(-1, -1, 60, 60)).Count);

            // The last part holding the point wins; the box border is outside.
            Assert.Equal(2, order.search(75, 75).number);
            Assert.Equal(1, order.search(25, 25).number);
            Assert.Null(order.search(0, 50));
        }

        [Fact]
        public void ExceedStockTakesEitherTurn()
        {
            Stock sheet = new Stock(0, 0, 2440, 1830);
            Order turned = Orders.Unsaved(Orders.Rect(1800, 2400));
            // 1800 by 2400 fits only turned: 2400 ≤ 2440 and 1800 ≤ 1830.
            Assert.False(turned.exceedStock(sheet));

            Order tooLarge = Orders.Unsaved(Orders.Rect(1800, 2400), Orders.Rect(1900, 2000));
            // 1900 by 2000 fails both ways, since 2000 > 1830 upright and 1900 > 1830 turned; an
            // empty order does not exceed.
            Assert.True(tooLarge.exceedStock(sheet));
            Assert.False(new Order().exceedStock(sheet));
        }

        [Fact]
        public void FiguresAndExpand()
        {
            Order order = Orders.Read(Orders.Rect(1000, 1000), new float[] { 0, 0, 1000, 0, 0, 1000 });
            // sum_area gives 1000000 + 500000 as 1.5, avg_area 1500000 / 2 = 750000, and avg_edges
            // (4 + 3) / 2 = 3.5.
            Assert.Equal(1.5f, order.sum_area());
            Assert.Equal(750000f, order.avg_area());
            Assert.Equal(3.5f, order.avg_edges());

            List<Polygon> before = order.polygonList;
            order.Expand(10);
            // Expand replaces polygonList with a new list, the square growing to 1020 by 1020.
            Assert.NotSame(before, order.polygonList);
            Assert.Equal(1020f * 1020f, order.polygonList[0].area, 0);
        }

        [Fact]
        public void SavePolygonPNGWritesAPagePerFifteenPartsInsideTheFolder()
        {
            float[][] parts = new float[16][];
            for (int i = 0; i < parts.Length; i++)
                parts[i] = Orders.Rect(100 + 10 * i, 80);
            Order order = Orders.Unsaved(parts);
            string folder = Orders.NewFolder();

            // Sixteen parts fill two pages of fifteen, and nothing else is written to the folder.
            order.savePolygonPNG(folder);

            Assert.Equal(new[] { "polygon1.png", "polygon2.png" },
                Directory.GetFiles(folder).Select(Path.GetFileName).OrderBy(f => f));
        }
    }
}
