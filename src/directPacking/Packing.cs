/*
 * Runs OnePacking repeat times on the same order and stock type, then keeps the stocks of the run
 * with the highest average usage. Progress is reported through onStockChange: 0 before the first
 * run, i after run i, and repeat + 1 at the end. The other methods work on the kept stocks. They
 * draw a label image for each placed part, with a barcode, order details, the part and its stock,
 * and they save layout and cutting images in a choice of format.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Drawing;
using System.IO;
namespace directPacking
{
    /// <summary>
    /// Packing executes the packing algorithm which is up to the Packing.repeat
    /// </summary>
    public class Packing
    {
        private Order order;
        private Stock stockType;
        public List<Stock> stocks = new List<Stock>();
        /// <summary>
        /// Runs occupy slots 1..repeat and slot 0 stays empty, so repeat must stay at most 49 for
        /// this array and the usage array.
        /// </summary>
        private OnePacking[] packs = new OnePacking[50];
        public bool exceedStockSize = false;
        public int repeat = 4;//重复次数
        public delegate void ShowProgress(int count);
        public event ShowProgress onStockChange;
        public Packing(Order order, Stock stock_type)
        {
            this.order = order;
            this.stockType = stock_type;
        }
        public List<Bitmap> getBarcodeImage()
        {
            List<Bitmap> result = new List<Bitmap>();
            // One label is made per placed part, going stock by stock in stock order.
            for (int i = 0; i < stocks.Count; i++)
            {
                for (int j = 0; j < stocks[i].Contains.Count; j++)
                    result.Add(getBarcodeImage(stocks[i].Contains[j].number, stocks[i]));
            }
            return result;
        }
        public List<Bitmap> getPackingImage()
        {
            List<Bitmap> result = new List<Bitmap>();
            for (int i = 0; i < stocks.Count; i++)
                result.Add(stocks[i].getPage());
            return result;
        }
        /// <summary>
        /// 获取条码图片
        /// </summary>
        /// <param name="polyNumber">该板上套排零件标号</param>
        /// <param name="stock"></param>
        /// <returns></returns>
        public Bitmap getBarcodeImage(int polyNumber, Stock stock)
        {
            // The canvas is 1000 by 500. Text and the part are drawn in the left column at x = 50,
            // a divider is drawn at x = 400, and the stock map goes in the right area.
            Bitmap result = new Bitmap(1000, 500);
            Graphics g = Graphics.FromImage(result);
            g.Clear(Color.LightGray);
            //跟条码
            BarCode.Code128 c = new BarCode.Code128();
            c.ValueFont = new Font("宋体", 10);
            string text = order.orderName + "-" + polyNumber;
            Bitmap a = c.GetCodeImage(text, BarCode.Code128.Encode.Code128B);
            g.DrawImage(a, new Rectangle(50, 15, 200, 60));
            //图纸标识号，客户名称，宽高，订单号，送货地址，图案尺寸
            g.DrawString(this.order.customerName, new Font("黑体", 20), new SolidBrush(System.Drawing.Color.Black), 50, 100);
            g.DrawString("原片编号 " + stock.stockNumber, new Font("宋体", 15), new SolidBrush(System.Drawing.Color.Black), 50, 140);
            g.DrawString("订单     " + order.orderName, new Font("宋体", 15), new SolidBrush(System.Drawing.Color.Black), 50, 160);
            g.DrawString("送货地址 未录入", new Font("宋体", 15), new SolidBrush(System.Drawing.Color.Black), 50, 180);
            // Part number n is expected at index n - 1 of order.polygonList. The area is divided
            // by 1000000 before it is printed.
            g.DrawString("零件面积 " + (this.order.polygonList[polyNumber - 1].area / 1000000) + "平米", new Font("宋体", 15), new SolidBrush(System.Drawing.Color.Black), 50, 200);
            Polygon p = this.order.polygonList[polyNumber - 1].getCopy(false);
            // The part is scaled to fit 200 by 200 and keeps its aspect ratio. A 400 by 100 part
            // gives zoom min(0.5, 2) = 0.5, which draws it 200 by 50.
            double zoom = Math.Min(200.0 / p.width, 200.0 / p.height);
            Bitmap polygon = p.getBitmapNoBorder(zoom);
            g.DrawImage(polygon, 50, 250);
            Pen blackPen = new Pen(Color.Black, 1);
            g.DrawLine(blackPen, 400, 0, 400, 500);
            Bitmap stockMap = stock.getbitmap(550, 550, Color.Honeydew);
            // The map is centred in the 600-wide area to the right of the divider. A 550 by 300
            // map lands at (425, 100).
            g.DrawImage(stockMap, 400 + (600 - stockMap.Width) / 2, (500 - stockMap.Height) / 2);
            // The intermediate images, pen and graphics are released here, while the returned
            // bitmap belongs to the caller.
            a.Dispose();
            polygon.Dispose();
            stockMap.Dispose();
            blackPen.Dispose();
            g.Dispose();
            return result;
        }
        public int polyOfStocks()
        {
            int sum = 0;
            for (int i = 0; i < stocks.Count; i++)
                sum += stocks[i].Contains.Count;
            return sum;
        }
        /// <summary>
        /// 方案一,算法路径排样法
        /// </summary>
        public void getStock()
        {
            double[] usage = new double[50];
            if (onStockChange != null)
                onStockChange(0);
            for (int i = 1; i <= repeat; i++)
            {
                packs[i] = new OnePacking(this.order, this.stockType);
                packs[i].getStock();
                // Each run is scored by its average stock usage.
                usage[i] = packs[i].getUsage();
                if (onStockChange != null)
                    onStockChange(i);
            }
            double maxUsage = usage[1];
            int maxIndex = 1;
            // The comparison is strict, so when runs tie the earliest one wins.
            for (int i = 1; i <= repeat; i++)
            {
                if (usage[i] > maxUsage)
                {
                    maxIndex = i;
                    maxUsage = usage[i];
                }
            }
            // The winning run's own list is kept, and the other runs are ignored from here on.
            this.stocks = packs[maxIndex].stocks;
            if (onStockChange != null)
                onStockChange(repeat + 1);
        }
        public int NumofPolygonsInStock()
        {
            int num = 0;
            foreach (Stock s in this.stocks)
                num += s.Contains.Count;
            ;
            return num;
        }
        public float getUsage()
        {
            float result = 0;
            foreach (Stock s in stocks)
                result += s.get_usage();
            // Before getStock has run, stocks is empty and this returns NaN.
            return result / stocks.Count;
        }
        /// <summary>
        ///  将每种出现过的原片样式输出为一张图片
        /// </summary>
        /// <param name="path"></param>
        public void savePackingBMP(string path)
        {
            // The output matches OnePacking's version, with one cutting image and one layout image
            // per kept stock, numbered from 1.
            for (int i = 0; i < this.stocks.Count; i++)
            {
                Directory.CreateDirectory(path + "/排样图");
                Directory.CreateDirectory(path + "/切割图");
                using (Bitmap page = this.stocks[i].getCutPage())
                    page.Save(path + "/切割图/" + (i + 1).ToString() + ".bmp");
                using (Bitmap page = this.stocks[i].getPage())
                    page.Save(path + "/排样图/" + (i + 1).ToString() + ".bmp");
            }
        }
        public void savePackingJPG(string path)
        {
            for (int i = 0; i < this.stocks.Count; i++)
            {
                Directory.CreateDirectory(path + "/排样图");
                Directory.CreateDirectory(path + "/切割图");
                using (Bitmap page = this.stocks[i].getCutPage())
                    page.Save(path + "/切割图/" + (i + 1).ToString() + ".jpg");
                using (Bitmap page = this.stocks[i].getPage())
                    page.Save(path + "/排样图/" + (i + 1).ToString() + ".jpg");
            }
        }
        public void savePackingPNG(string path)
        {
            for (int i = 0; i < this.stocks.Count; i++)
            {
                Directory.CreateDirectory(path + "/排样图");
                Directory.CreateDirectory(path + "/切割图");
                using (Bitmap page = this.stocks[i].getCutPage())
                    page.Save(path + "/切割图/" + (i + 1).ToString() + ".png");
                using (Bitmap page = this.stocks[i].getPage())
                    page.Save(path + "/排样图/" + (i + 1).ToString() + ".png");
            }
        }
    }
}
