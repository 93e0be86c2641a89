/*
 * Loads an order of polygon pieces from an .xls sheet or a DataTable, keeps them in polygonList,
 * and then writes them back to .xls, renders them to image pages or Graphics surfaces, and answers
 * queries on them. Both readers group consecutive rows by polygon number, starting a new Polygon
 * whenever that number changes, so rows must be sorted by polygon. Several methods renumber
 * polygons 1..n by list position before they use number, and search, chooseByRect and
 * getPolygonByNumber work on whatever coordinates and numbers the polygons hold at the time of the
 * call.
 */
using System;
using System.Collections.Generic;
using org.in2bits.MyXls;
using System.Data;
using System.Windows.Forms;
using System.Drawing;
using System.Drawing.Drawing2D;

namespace directPacking
{
    public class Order
    {
        /// <summary>
        /// Header values read from or written to column 2 of sheet rows 1, 3 and 4; orderName also
        /// names the worksheet.
        /// </summary>
        public String orderName;
        public String customerName;
        public String glassType;
        /// <summary>
        /// Pieces in input order; several methods reset each piece's number to its 1-based position
        /// in this list.
        /// </summary>
        public List<Polygon> polygonList = new List<Polygon>();
        public Order()
        {
        }
        public void readFromExcel(String filename)
        {
            // Clears earlier pieces first, so reading replaces the order's contents rather than
            // appending to them.
            polygonList.Clear();
            XlsDocument doc = new XlsDocument(filename);
            Worksheet sheet = doc.Workbook.Worksheets[0];
            // Columns的下标从0开始
            // Rows的下标从1开始

            orderName = sheet.Rows[1].GetCell(2).Value.ToString();

            customerName = sheet.Rows[3].GetCell(2).Value.ToString();

            glassType = sheet.Rows[4].GetCell(2).Value.ToString();
            // parse points
            int PointIndex = 0;
            // Seeds the current polygon number from the first data row, so that row always matches
            // and goes into the first polygon.
            int PolygonNumber = Convert.ToInt32(sheet.Rows[7].GetCell(1).Value.ToString());

            Polygon polygon = new Polygon(PolygonNumber, 0);

            // Data rows run from row 7 to MaxRow; any cell that Convert.ToInt32 cannot parse
            // throws FormatException and stops the read partway.
            for (int iter = 7; iter <= sheet.Rows.MaxRow; iter++)
            {
                int tempPolygonNumber = Convert.ToInt32(sheet.Rows[UInt16.Parse(iter.ToString())].GetCell(1).Value.ToString());
                int tempPointIndex = Convert.ToInt32(sheet.Rows[UInt16.Parse(iter.ToString())].GetCell(2).Value.ToString());
                int tempX = Convert.ToInt32(sheet.Rows[UInt16.Parse(iter.ToString())].GetCell(3).Value.ToString());
                int tempY = Convert.ToInt32(sheet.Rows[UInt16.Parse(iter.ToString())].GetCell(4).Value.ToString());

                //   in2bits's rows index from 1 
                if (tempPolygonNumber == PolygonNumber)
                {
                    // Vertices are stored in row order, and point_number is raised with each
                    // vertex added.
                    polygon.points[PointIndex++] = new point(tempX, tempY);
                    polygon.point_number = PointIndex;
                }
                // new polygon
                else
                {
                    // The finished polygon gets setArea, setMinRec, setrecUsage, refreshOnce and
                    // refresh in this order before it joins the list; the same sequence runs again
                    // after the loop.
                    polygon.setArea();
                    polygon.setMinRec();
                    polygon.setrecUsage();
                    polygon.refreshOnce();
                    polygon.refresh();
                    polygonList.Add(polygon);
                    // Rows with polygon numbers 1,1,1,2,2 produce two polygons; if number 1 came
                    // back later it would start a third, separate polygon.
                    PolygonNumber = tempPolygonNumber;
                    PointIndex = 0;
                    polygon = new Polygon(PolygonNumber, 0);
                    polygon.points[PointIndex++] = new point(tempX, tempY);
                }
            }
            // The last polygon is never closed inside the loop, because no further row changes the
            // number, so it is finished and added here.
            polygon.setArea();
            polygon.setMinRec();
            polygon.setrecUsage();
            polygon.refreshOnce();
            polygon.refresh();
            polygonList.Add(polygon);

        }

        /// <summary>
        /// Runs fit, refresh and refreshOnce on every piece and empties each piece's Contains
        /// collection.
        /// </summary>
        public void refresh()
        {
            foreach (Polygon p in polygonList)
            {
                p.fit();
                p.refresh();
                p.refreshOnce();
                p.Contains.Clear();
            }
        }
        /// <summary>
        /// Builds a new list from each piece's Expand(L) result and then swaps it in, so code still
        /// holding the old polygonList reference keeps the unexpanded pieces.
        /// </summary>
        public void Expand(double L)
        {
            List<Polygon> tempList = new List<Polygon>();
            foreach (Polygon p in polygonList)
            {
                tempList.Add(p.Expand(L));
            }
            polygonList = tempList;
        }
        /// <summary>
        /// Returns true as soon as one piece fits the stock in neither orientation; for example a
        /// 3000 by 1000 piece against 2000 by 3210 stock fails upright but fits rotated, so it does
        /// not count.
        /// </summary>
        public bool exceedStock(Stock stockType)
        {
            bool exceed = false;
            foreach (Polygon d in polygonList)
            {
                if (!((d.width <= stockType.Width && d.height <= stockType.Height) || (d.height <= stockType.Width && d.width <= stockType.Height)))
                {
                    exceed = true;
                    break;
                }
            }
            return exceed;
        }

        /// <summary>
        /// Columns 0 to 3 must hold boxed ints (polygon number, point number, X, Y); any other type
        /// makes the cast throw InvalidCastException. Unlike readFromExcel, the list is not cleared
        /// first, so pieces are appended.
        /// </summary>
        public void readFromDataTable(DataTable polygons)
        {
            // An empty table throws here, because row 0 does not exist.
            int PolygonNumber = (int)polygons.Rows[0][0];
            int PolygonPointIndex = 0;
            Polygon polygon = new Polygon(PolygonNumber, 0);

            // parse points
            foreach (DataRow dr in polygons.Rows)
            {
                int tempPolygonNumber = (int)dr[0];
                int tempPointNumber = (int)dr[1];
                int tempX = (int)dr[2];
                int tempY = (int)dr[3];

                if (tempPolygonNumber == PolygonNumber)
                {
                    polygon.points[PolygonPointIndex++] = new point(tempX, tempY);
                    polygon.point_number = PolygonPointIndex;
                }
                // new polygon
                else
                {
                    // Only refreshOnce and refresh run on these polygons; the area and rectangle
                    // setup that readFromExcel performs is not done here.
                    polygon.refreshOnce();
                    polygon.refresh();
                    polygonList.Add(polygon);
                    PolygonNumber = tempPolygonNumber;
                    PolygonPointIndex = 0;
                    polygon = new Polygon(PolygonNumber, 0);
                    polygon.points[PolygonPointIndex++] = new point(tempX, tempY);
                }
            }

            polygon.refreshOnce();
            polygon.refresh();
            polygonList.Add(polygon);

        }

        /// <summary>
        /// Keeps the first n pieces by removing from the end backwards; n at or above Count removes
        /// nothing and n of zero empties the list.
        /// </summary>
        public void TrimList(int n)
        {
            for (int i = polygonList.Count - 1; i >= n; i--)
                polygonList.RemoveAt(i);
        }

        /// <summary>
        /// With no pieces this is 0 divided by 0 in float, which gives NaN rather than throwing.
        /// </summary>
        public float avg_area()
        {
            float sum = 0;
            float numOfPolygon = 0;
            foreach (Polygon p in polygonList)
            {
                numOfPolygon++;
                sum += p.area;

            }
            return sum / numOfPolygon;
        }

        public float sum_area()
        {
            float sum = 0;
            foreach (Polygon d in polygonList)
            {
                sum = sum + d.area;
            }
            // The summed area is truncated before scaling by 1,000,000, so 2,500,000.7 becomes
            // 2.5.
            double cutnumber = Math.Truncate(sum);
            return (float)(cutnumber / 1000000);    //m2
        }


        public float avg_edges()
        {
            float sum = 0;
            float numOfPolygon = 0;
            foreach (Polygon p in polygonList)
            {
                numOfPolygon++;
                sum += p.point_number;
            }
            return sum / numOfPolygon;
        }




        /// <summary>
        /// Saves to filename plus ".xls" under path, always overwriting; the other overload names
        /// the file after orderName and lets the caller choose whether to overwrite.
        /// </summary>
        public void writeToExcel(String path, String filename)
        {
            // Pieces are renumbered 1..n first, so column 1 of the sheet follows list order and
            // not earlier numbering.
            for (int iter = 0; iter < polygonList.Count; iter++)
                polygonList[iter].number = iter + 1;
            XlsDocument doc = new XlsDocument();
            doc.FileName = filename + ".xls";
            Worksheet sheet = doc.Workbook.Worksheets.Add(orderName);
            XF xf = doc.NewXF();
            xf.Font.FontName = "微软雅黑";
            xf.Font.Bold = true;
            // MergeArea arguments are first row, last row, first column, last column, so each
            // header value spans columns 2 to 4 of its own row.
            MergeArea MA1 = new MergeArea(1, 1, 2, 4);
            sheet.AddMergeArea(MA1);
            sheet.Cells.Add(1, 2, orderName, xf);
            MergeArea MA2 = new MergeArea(2, 2, 2, 4);
            sheet.AddMergeArea(MA2);
            sheet.Cells.Add(2, 2, "不规则订单", xf);
            MergeArea MA3 = new MergeArea(3, 3, 2, 4);
            sheet.AddMergeArea(MA3);
            sheet.Cells.Add(3, 2, customerName, xf);
            MergeArea MA4 = new MergeArea(4, 4, 2, 4);
            sheet.AddMergeArea(MA4);
            sheet.Cells.Add(4, 2, glassType, xf);
            sheet.Cells.Add(1, 1, "Order Name");
            sheet.Cells.Add(2, 1, "Packing Type");
            sheet.Cells.Add(3, 1, "Cutomer Name");
            sheet.Cells.Add(4, 1, "Glass Type");
            sheet.Cells.Add(6, 1, "零件编号");
            sheet.Cells.Add(6, 2, "顶点编号");
            sheet.Cells.Add(6, 3, "X坐标");
            sheet.Cells.Add(6, 4, "Y坐标");
            // Data rows start at 7, just under the header row 6, and match the layout that
            // readFromExcel reads back.
            int RowIndex = 6;
            for (int i = 0; i < polygonList.Count; i++)
            {
                for (int p = 0; p < polygonList[i].point_number; p++)
                {
                    RowIndex++;
                    //	把这些东西依次写入excel
                    Cell a = sheet.Cells.Add(RowIndex, 1, polygonList[i].number);
                    // Vertex numbers are written 0-based, in stored order.
                    a = sheet.Cells.Add(RowIndex, 2, p);       // 顶点编号
                    // Coordinates are cast to int, so fractional parts are dropped on export.
                    a = sheet.Cells.Add(RowIndex, 3, (int)polygonList[i].points[p].X);     // 该点的X坐标
                    a = sheet.Cells.Add(RowIndex, 4, (int)polygonList[i].points[p].Y);
                }
            }

            sheet.Protected = true;
            doc.Save(path, true);
        }

        /// <summary>
        /// Apart from the file name and the overwrite flag, the sheet is built the same way as in
        /// the overload above.
        /// </summary>
        public void writeToExcel(String path, bool overwrite)
        {
            for (int iter = 0; iter < polygonList.Count; iter++)
                polygonList[iter].number = iter + 1;
            XlsDocument doc = new XlsDocument();
            doc.FileName = orderName + ".xls";
            Worksheet sheet = doc.Workbook.Worksheets.Add(orderName);
            XF xf = doc.NewXF();
            xf.Font.FontName = "微软雅黑";
            xf.Font.Bold = true;
            MergeArea MA1 = new MergeArea(1, 1, 2, 4);
            sheet.AddMergeArea(MA1);
            sheet.Cells.Add(1, 2, orderName, xf);
            MergeArea MA2 = new MergeArea(2, 2, 2, 4);
            sheet.AddMergeArea(MA2);
            sheet.Cells.Add(2, 2, "不规则订单", xf);
            MergeArea MA3 = new MergeArea(3, 3, 2, 4);
            sheet.AddMergeArea(MA3);
            sheet.Cells.Add(3, 2, customerName, xf);
            MergeArea MA4 = new MergeArea(4, 4, 2, 4);
            sheet.AddMergeArea(MA4);
            sheet.Cells.Add(4, 2, glassType, xf);
            sheet.Cells.Add(1, 1, "Order Name");
            sheet.Cells.Add(2, 1, "Packing Type");
            sheet.Cells.Add(3, 1, "Cutomer Name");
            sheet.Cells.Add(4, 1, "Glass Type");
            sheet.Cells.Add(6, 1, "零件编号");
            sheet.Cells.Add(6, 2, "顶点编号");
            sheet.Cells.Add(6, 3, "X坐标");
            sheet.Cells.Add(6, 4, "Y坐标");
            int RowIndex = 6;
            for (int i = 0; i < polygonList.Count; i++)
            {
                for (int p = 0; p < polygonList[i].point_number; p++)
                {
                    RowIndex++;
                    //	把这些东西依次写入excel
                    Cell a = sheet.Cells.Add(RowIndex, 1, polygonList[i].number);
                    a = sheet.Cells.Add(RowIndex, 2, p);       // 顶点编号
                    a = sheet.Cells.Add(RowIndex, 3, (int)polygonList[i].points[p].X);     // 该点的X坐标
                    a = sheet.Cells.Add(RowIndex, 4, (int)polygonList[i].points[p].Y);
                }
            }

            sheet.Protected = true;
            doc.Save(path, overwrite);
        }
        /// <summary>
        /// Removes every piece with this number, stepping iter back after each removal so the
        /// element that slides into the freed slot is still checked, then renumbers the rest 1..n.
        /// </summary>
        public void remove(int PolygonNumber)
        {
            for (int iter = 0; iter < polygonList.Count; iter++)
            {
                if (polygonList[iter].number == PolygonNumber)
                    polygonList.RemoveAt(iter--);
            }
            for (int iter = 0; iter < polygonList.Count; iter++)
            {
                polygonList[iter].number = iter + 1;
            }
        }

        /// <summary>
        /// Lays out pieces 15 per 1240 by 1754 page, three across and five down, with a 300 by 300
        /// picture per piece; the same layout is used by savePolygonJPG and savePolygonMaps, which
        /// differ only in file extension.
        /// </summary>
        public void savePolygonPNG(String pathName)
        {
            Graphics g;
            Bitmap pic = new Bitmap(1240, 1754);
            g = Graphics.FromImage(pic);
            g.Clear(Colors.color5);
            g.DrawString("订单名：" + this.orderName, new Font("宋体", 18.0f), new SolidBrush(Color.Gray), 120, 50);
            g.DrawString("示例公司 www.company.example", new Font("宋体", 18.0f), new SolidBrush(Color.Gray), 600, 50);
            g.DrawLine(new Pen(Color.Green, 1.0f), 40, 90, 1200, 90);

            for (int i = 0; i < polygonList.Count; i++)
            {
                // When a page is full, it is saved under the page count so far (the 16th piece
                // saves polygon1), and a fresh page with the same header is started.
                if (i != 0 && i % 15 == 0)
                {
                    pic.Save(pathName + "/polygon" + (i / 15).ToString() + ".png");
                    pic.Dispose();
                    g.Dispose();
                    pic = new Bitmap(1240, 1754);
                    g = Graphics.FromImage(pic);
                    g.Clear(Colors.color5);
                    g.DrawString("订单名：" + this.orderName, new Font("宋体", 18.0f), new SolidBrush(Color.Gray), 120, 50);
                    g.DrawString("示例公司 www.company.example", new Font("宋体", 18.0f), new SolidBrush(Color.Gray), 600, 50);
                    g.DrawLine(new Pen(Color.Green, 1.0f), 40, 90, 1200, 90);
                }
                int j = i % 15;    // bitmap index at current pic
                // Despite the names, x is the vertical offset (j / 3 picks rows 0 to 4) and y is
                // the horizontal one (j mod 3 picks columns 0 to 2); for j = 7 the piece lands at
                // left 460, top 790.
                int x = 150 + j / 3 * 320;
                int y = 120 + (j - j / 3 * 3) * 340;
                Bitmap bp = polygonList[i].getBitmap(300, 300);
                // The Graphics object is disposed and rebuilt on every piece, while the page
                // bitmap stays the same.
                g.Dispose();
                g = Graphics.FromImage(pic);
                g.DrawImage(bp, y, x);
                g.DrawRectangle(new Pen(Color.Green, 1.0f), y,
                                 x, 300, 300);
                bp.Dispose();
            }
            // Saves the last page as (Count - 1) / 15 + 1; with 31 pieces that is polygon3, after
            // polygon1 and polygon2 were saved in the loop. With no pieces, -1 / 15 truncates to 0
            // and a blank polygon1 is written.
            pic.Save(pathName + "/polygon" + ((polygonList.Count - 1) / 15 + 1).ToString() + ".png");
            pic.Dispose();
            g.Dispose();
        }

        /// <summary>
        /// Same paging and layout as savePolygonPNG, saving with a .jpg extension.
        /// </summary>
        public void savePolygonJPG(String pathName)
        {
            Graphics g;
            Bitmap pic = new Bitmap(1240, 1754);
            g = Graphics.FromImage(pic);
            g.Clear(Colors.color5);
            g.DrawString("订单名：" + this.orderName, new Font("宋体", 18.0f), new SolidBrush(Color.Gray), 120, 50);
            g.DrawString("示例公司 www.company.example", new Font("宋体", 18.0f), new SolidBrush(Color.Gray), 600, 50);
            g.DrawLine(new Pen(Color.Green, 1.0f), 40, 90, 1200, 90);
            for (int i = 0; i < polygonList.Count; i++)
            {
                if (i != 0 && i % 15 == 0)
                {
                    pic.Save(pathName + "/polygon" + (i / 15).ToString() + ".jpg");
                    pic.Dispose();
                    g.Dispose();
                    pic = new Bitmap(1240, 1754);
                    g = Graphics.FromImage(pic);
                    g.Clear(Colors.color5);
                    g.DrawString("订单名：" + this.orderName, new Font("宋体", 18.0f), new SolidBrush(Color.Gray), 120, 50);
                    g.DrawString("示例公司 www.company.example", new Font("宋体", 18.0f), new SolidBrush(Color.Gray), 600, 50);
                    g.DrawLine(new Pen(Color.Green, 1.0f), 40, 90, 1200, 90);
                }
                int j = i % 15;    // bitmap index at current pic
                int x = 150 + j / 3 * 320;
                int y = 120 + (j - j / 3 * 3) * 340;
                Bitmap bp = polygonList[i].getBitmap(300, 300);
                g.Dispose();
                g = Graphics.FromImage(pic);
                g.DrawImage(bp, y, x);
                g.DrawRectangle(new Pen(Color.Green, 1.0f), y,
                                 x, 300, 300);
                bp.Dispose();
            }
            pic.Save(pathName + "/polygon" + ((polygonList.Count - 1) / 15 + 1).ToString() + ".jpg");
            pic.Dispose();
            g.Dispose();

        }

        /// <summary>
        /// Same paging and layout as savePolygonPNG, saving with a .bmp extension.
        /// </summary>
        public void savePolygonMaps(String pathName)
        {
            Graphics g;
            Bitmap pic = new Bitmap(1240, 1754);
            g = Graphics.FromImage(pic);
            g.Clear(Colors.color5);
            g.DrawString("订单名：" + this.orderName, new Font("宋体", 18.0f), new SolidBrush(Color.Gray), 120, 50);
            g.DrawString("示例公司 www.company.example", new Font("宋体", 18.0f), new SolidBrush(Color.Gray), 600, 50);
            g.DrawLine(new Pen(Color.Green, 1.0f), 40, 90, 1200, 90);
            for (int i = 0; i < polygonList.Count; i++)
            {
                if (i != 0 && i % 15 == 0)
                {
                    pic.Save(pathName + "/polygon" + (i / 15).ToString() + ".bmp");
                    pic.Dispose();
                    g.Dispose();
                    pic = new Bitmap(1240, 1754);
                    g = Graphics.FromImage(pic);
                    g.Clear(Colors.color5);
                    g.DrawString("订单名：" + this.orderName, new Font("宋体", 18.0f), new SolidBrush(Color.Gray), 120, 50);
                    g.DrawString("示例公司 www.company.example", new Font("宋体", 18.0f), new SolidBrush(Color.Gray), 600, 50);
                    g.DrawLine(new Pen(Color.Green, 1.0f), 40, 90, 1200, 90);
                }
                int j = i % 15;    // bitmap index at current pic
                int x = 150 + j / 3 * 320;
                int y = 120 + (j - j / 3 * 3) * 340;
                Bitmap bp = polygonList[i].getBitmap(300, 300);
                g.Dispose();
                g = Graphics.FromImage(pic);
                g.DrawImage(bp, y, x);
                g.DrawRectangle(new Pen(Color.Green, 1.0f), y,
                                 x, 300, 300);
                bp.Dispose();
            }
            pic.Save(pathName + "/polygon" + ((polygonList.Count - 1) / 15 + 1).ToString() + ".bmp");
            pic.Dispose();
            g.Dispose();

        }

        /// <summary>
        /// Changes the colour stored on each piece to Honeydew before drawing, so the change
        /// persists after the call.
        /// </summary>
        public void draw(Graphics g)
        {

            for (int i = 0; i < polygonList.Count; i++)
            {
                polygonList[i].color = Color.Honeydew;
                polygonList[i].drawTemplate(g);
            }

        }

        public void resetNumber()
        {
             for (int i = 0; i < polygonList.Count; i++)
                 polygonList[i].number = i + 1;
        }

        /// <summary>
        /// Draws 80 by 80 thumbnails in a four-column grid of 100-pixel cells, offset 50 pixels
        /// from the left. It changes each piece's font sizes, line width and number as a side
        /// effect.
        /// </summary>
        public void drawThumbnail(Graphics g)
        {
            g.Clear(Color.Black);
            for (int i = 0; i < polygonList.Count; i++)
            {
                polygonList[i].distanceFontsize = 5;
                polygonList[i].numberFontsize = 30;
                polygonList[i].lineWidth = 1;
                polygonList[i].number = i+1;
                using (Bitmap bp = polygonList[i].getBitmap(80, 80))
                    g.DrawImage(bp,  i%4 *100+50, (i/4)*100);
                // After the bitmap is drawn, fit and move are called on the polygon itself with
                // the same cell offset, so later calls to search and chooseByRect test it at that
                // changed state.
                polygonList[i].fit();
                polygonList[i].move(i % 4 * 100 + 50, (i / 4) * 100);
            }
        }
        /// <summary>
        /// Same as drawThumbnail but with two columns, smaller number text and the order name drawn
        /// above the grid, which shifts every cell down by 30 pixels.
        /// </summary>
        public void drawThumbnail2(Graphics g) //大图打印用
        {
            g.Clear(Color.Black);
            g.DrawString(orderName, new Font("黑体",25), new SolidBrush(Color.Tan), 20, 10);
            for (int i = 0; i < polygonList.Count; i++)
            {
                polygonList[i].distanceFontsize = 5;
                polygonList[i].numberFontsize = 15;
                polygonList[i].lineWidth = 1;
                polygonList[i].number = i + 1;
                using (Bitmap bp = polygonList[i].getBitmap(80, 80))
                    g.DrawImage(bp, i % 2 * 100 + 20, (i / 2) * 100+30);
                polygonList[i].fit();
                polygonList[i].move(i % 2 * 100 + 20, (i / 2) * 100+30);
            }
        }

        /// <summary>
        /// Checks every piece and returns the last one whose inPolygon accepts the point, or null
        /// when none does.
        /// </summary>
        public Polygon search(int x, int y)
        {
            Polygon p = null;
            foreach (Polygon d in polygonList)
                if (d.inPolygon(x, y))
                    p = d;
            return p;
        }



        /// <summary>
        /// A piece is selected if any of its vertices lies strictly inside rect, so a vertex
        /// exactly on the border does not count and a piece crossing rect with no vertex inside is
        /// missed.
        /// </summary>
        public List<Polygon> chooseByRect(Rectangle rect)
        {
            List<Polygon> temp = new List<Polygon>();
            for (int i = 0; i < polygonList.Count; i++)
            {
                bool flag = false;
                // 检查点是否在选择范围内
                for (int j = 0; j < polygonList[i].point_number; j++)
                {
                    if (polygonList[i].points[j].X > rect.X && polygonList[i].points[j].X < rect.X + rect.Width
                        && polygonList[i].points[j].Y > rect.Y && polygonList[i].points[j].Y < rect.Y + rect.Height)
                        flag = true;
                }
                if (flag)
                    temp.Add(polygonList[i]);
            }
            return temp;
        }

        /// <summary>
        /// Appends getCopy(true) of each given piece; the copies keep whatever numbers getCopy
        /// gives them until renumbered.
        /// </summary>
        public void addCopy(List<Polygon> needCopyPolygons)
        {
            foreach (Polygon d in needCopyPolygons)
            {
                polygonList.Add(d.getCopy(true));
            }
        }

        /// <summary>
        /// Returns the last piece with this number, or null if there is none.
        /// </summary>
        public Polygon getPolygonByNumber(int number)
        {
            Polygon found = null;
            foreach (Polygon d in polygonList)
                if (d.number == number)
                    found = d;
            return found;
        }

        /// <summary>
        /// Copies the piece in this order that has the same number as each given piece, not the
        /// given piece itself; if no number matches, calling getCopy on null throws
        /// NullReferenceException.
        /// </summary>
        public void addCopyByNumber(List<Polygon> polygons)
        {
            foreach (Polygon d in polygons)
            {
                polygonList.Add(getPolygonByNumber(d.number).getCopy(true));
            }
        }
    }
}
