/*
 * Models one rectangular stock sheet with its position, size, thickness, placed polygons and a
 * cuttingTree describing the layout, and turns it into images and cut-line lists. The page methods
 * getPage, getSmallPage and getCutPage draw a framed header with size, usage, order and page
 * number, then paste in a scaled sheet image. That image comes from getbitmap or getCutmap, and
 * both paint it through draw. Every cut-line list starts from cutTree.collectCutline and is then
 * split and trimmed by Functions helpers. get_usage uses those lines through maxVline to choose
 * its denominator. Every scale ratio divides by Width and Height.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Drawing.Drawing2D;

namespace directPacking
{
    public class Stock
    {
        //库存编号
        public int stockNumber;

        //总库存数
        public int sumOfStocks;

        //起始点X坐标
        public float X;

        //起始点Y坐标
        public float Y;

        //宽度
        public float Width;
        
        //高度
        public float Height;

        //厚度
        public float Thickness;

        //顶端刀口位置,L=保留L尺寸下结合线,L=0原片下切割线
        public double L;

        //排放的子矩形图样
        public List<Polygon> Contains = new List<Polygon>();

        //排样方案(切割树)
        public cuttingTree cutTree=new cuttingTree();

        //颜色图层
        public Color lineColor=Color.Black;

        //订单名
        public string orderName;

        //主构造函数
        public Stock(float x,float y,float w,float h)
        {
            X = x;
            Y = y;            
            Width = w;            
            Height = h;
            // Thickness is fixed at 0.02 when the four-argument constructor is used; the
            // five-argument form takes it from the caller instead.
            Thickness = 0.02f;
        }

        //带厚度参数构造函数
        public Stock(float x, float y, float w, float h, float t)
        {
            X = x;
            Y = y;
            Width = w;
            Height = h;
            Thickness = t;
        }

        //平移函数,使排样图平移x,y
        public void move(float x,float y)
        {
            // Only the sheet origin and the cut tree are shifted; the polygons in Contains are not
            // moved by this method.
            this.X += x;
            this.Y += y;
            this.cutTree.move(x,y);
        }

        //获取面积
        public float getArea()
        {
            return this.Width * this.Height;
        }

        //在固定宽度/高度内进行缩放，获取母片图片
        public Bitmap getbitmap(float width, float height)
        {
            //缩放比例
            float ratio = Math.Min(width / Width, height / Height);
            // The smaller of the two ratios keeps the whole sheet inside the requested box with
            // its aspect unchanged, and two extra pixels leave room for the outline. Example: a
            // 3000x2000 sheet in a 1500x1500 box gives ratios 0.5 and 0.75, so 0.5 is used and the
            // bitmap is 1502x1002.
            Bitmap bmp = new Bitmap((int)(Width * ratio) + 2, (int)(Height * ratio) + 2);          
            Graphics g = Graphics.FromImage(bmp);
            //画图素材块
            this.draw(g, ratio);
            g.Dispose();
            return bmp;
        }

        //在固定宽度/高度内进行缩放，获取母片图片(指定颜色)
        public Bitmap getbitmap(float width, float height,Color stockColor)
        {
            //缩放比例
            float ratio = Math.Min(width / Width, height / Height);
            Bitmap bmp = new Bitmap((int)(Width * ratio) + 2, (int)(Height * ratio) + 2);
            Graphics g = Graphics.FromImage(bmp);
            //画图素材块
            this.draw(g, ratio,stockColor);
            g.Dispose();
            return bmp;
        }

        //以原尺寸获取排样图片
        public Bitmap getbitmap()
        {
            //画图素材块
            return this.getbitmap(this.Width, this.Height);
        }

        //获取一页排样图
        public Bitmap getPage(float width, float height)
        {
            // Unlike getbitmap, this takes the larger ratio, so the page is at least as large as
            // the requested box in both directions. Example: a 3000x2000 sheet for 1485x1050 gives
            // 0.495 and 0.525, so w=1575, h=1050 and the bitmap is 1580x1055.
            double ratio = Math.Max((double)width / this.Width, (double)height / this.Height);
            int w = Convert.ToInt32(Width * ratio);
            int h = Convert.ToInt32(Height * ratio);
            Bitmap bmp = new Bitmap(w + 5, h + 5);
            // The sheet image is fitted into 90% of the page width and 80% of its height. It is
            // pasted later at (0.1w, 0.2h), which leaves the top band free for the header.
            Bitmap image = getbitmap((int)(0.9 * w), (int)(0.8 * h));
            Graphics g = Graphics.FromImage(bmp);
            g.Clear(Colors.color5);
            g.DrawRectangle(new Pen(Color.Black, 1), 0, 0, w - 1, h + 2);
            // Font sizes scale with the requested width against a 1500-pixel reference and are
            // truncated to whole points, never below 1.
            Font f = new Font("宋体", Math.Max(1, (int)(35 * width / 1500)), FontStyle.Bold);
            Font f2 = new Font("宋体", Math.Max(1, (int)(20 * width / 1500)), FontStyle.Regular);
            // The header rule sits at 0.1*ratio*Height, about a tenth of h. The title is drawn
            // 60*width/1500 pixels above the rule, and the right-hand text column starts a fixed
            // 300 pixels left of the right margin.
            g.DrawLine(new Pen(Color.Green, 4), (int)(0.1 * w), (int)(0.1 * ratio * Height), w - (int)(0.1*w), (int)(0.1 * ratio * Height));
            g.DrawString("MyGlass排样图", f, new SolidBrush(Color.Brown), (int)(0.1 * w), (int)(0.1 * ratio * Height) - (int)(60 * width / 1500));
            g.DrawString("www.layout.example", f2, new SolidBrush(Color.Black), w - (int)(0.1 * w) - 300, (int)(0.1 * ratio * Height) - (int)(60 * width / 1500));
            g.DrawString(DateTime.Now.ToString(), f2, new SolidBrush(Color.Black), w - (int)(0.1 * w) - 300, (int)(0.1 * ratio * Height) - (int)(30 * width / 1500));
            g.DrawString("尺寸: " + Width.ToString() + "x" + Height.ToString(), f2, new SolidBrush(Color.Green), w - (int)(0.1 * w) - 300, (int)(0.12 * ratio * Height));
            // get_usage returns a fraction, which is rounded to four places before being
            // multiplied by 100. So 0.83456 is shown as about 83.46%.
            g.DrawString("利用率:" + (100 * Math.Round(this.get_usage(), 4)).ToString() + "%", f2, new SolidBrush(Color.Green), w - (int)(0.1 * w) - 300, (int)(0.12 * ratio * Height) + (int)(30 * width / 1500));
            g.DrawString("订单: " + orderName, f2, new SolidBrush(Color.Green), (int)(0.1 * w), (int)(0.12 * ratio * Height));
            // A zero sumOfStocks prints only stockNumber; any other value prints the label as
            // stockNumber/sumOfStocks.
            if (sumOfStocks == 0)
                g.DrawString("page" + stockNumber.ToString(), f2, new SolidBrush(Color.Green), (int)(0.1 * w), (int)(0.12 * ratio * Height) + (int)(30 * width / 1500));
            else
                g.DrawString("page" + stockNumber.ToString() + "/" + sumOfStocks.ToString(), f2, new SolidBrush(Color.Green), (int)(0.1 * w), (int)(0.12 * ratio * Height) + (int)(30 * width / 1500));            
            g.DrawImage(image, (int)(0.1 * w), (int)(0.2 * h));
            image.Dispose();
            f.Dispose();
            f2.Dispose();
            g.Dispose();
            return bmp;
        }

        //获取一页排样图(A3纸)
        public Bitmap getPage()
        {
            // The 1485x1050 default keeps the A3 proportion of about 1.414 to 1.
            return this.getPage(1485f,1050f);
        }

        //获取一页排样图(小尺寸)
        public Bitmap getSmallPage(float width, float height)
        {
            // Here the smaller ratio is used, so the page fits inside the requested box. Fonts
            // shrink to 25 and 10 scaled points, and the right-hand column offset scales as
            // 300*width/1500 instead of staying at 300 pixels.
            double ratio = Math.Min((double)width / this.Width, (double)height / this.Height);
            int w = Convert.ToInt32(Width * ratio);
            int h = Convert.ToInt32(Height * ratio);
            Bitmap bmp = new Bitmap(w + 5, h + 5);
            Bitmap image = getbitmap((int)(0.9 * w), (int)(0.8 * h));
            Graphics g = Graphics.FromImage(bmp);
            g.Clear(Colors.color5);
            g.DrawRectangle(new Pen(Color.Black, 1), 0, 0, w - 1, h + 2);
            Font f = new Font("宋体", Math.Max(1, (int)(25 * width / 1500)), FontStyle.Bold);
            Font f2 = new Font("宋体", Math.Max(1, (int)(10 * width / 1500)), FontStyle.Regular);
            g.DrawLine(new Pen(Color.Green, 4), (int)(0.1 * w), (int)(0.1 * ratio * Height), w - (int)(0.1 * w), (int)(0.1 * ratio * Height));
            g.DrawString("MyGlass排样图", f, new SolidBrush(Color.Brown), (int)(0.1 * w), (int)(0.1 * ratio * Height) - (int)(60 * width / 1500));
            g.DrawString("www.layout.example", f2, new SolidBrush(Color.Black), w - (int)(0.1 * w) - (int)(300 * width / 1500), (int)(0.1 * ratio * Height) - (int)(60 * width / 1500));
            g.DrawString(DateTime.Now.ToString(), f2, new SolidBrush(Color.Black), w - (int)(0.1 * w) - (int)(300 * width / 1500), (int)(0.1 * ratio * Height) - (int)(30 * width / 1500));
            g.DrawString("尺寸: " + Width.ToString() + "x" + Height.ToString(), f2, new SolidBrush(Color.Green), w - (int)(0.1 * w) - (int)(300 * width / 1500), (int)(0.12 * ratio * Height));
            g.DrawString("利用率:" + (100 * Math.Round(this.get_usage(), 4)).ToString() + "%", f2, new SolidBrush(Color.Green), w - (int)(0.1 * w) - (int)(300 * width / 1500), (int)(0.12 * ratio * Height) + (int)(30 * width / 1500));
            g.DrawString("订单: " + orderName, f2, new SolidBrush(Color.Green), (int)(0.1 * w), (int)(0.12 * ratio * Height));
            if (sumOfStocks == 0)
                g.DrawString("page" + stockNumber.ToString(), f2, new SolidBrush(Color.Green), (int)(0.1 * w), (int)(0.12 * ratio * Height) + (int)(30 * width / 1500));
            else
                g.DrawString("page" + stockNumber.ToString() + "/" + sumOfStocks.ToString(), f2, new SolidBrush(Color.Green), (int)(0.1 * w), (int)(0.12 * ratio * Height)+(int)(30*width/1500));                        
            g.DrawImage(image, (int)(0.1 * w), (int)(0.2 * h));
            image.Dispose();
            f.Dispose();
            f2.Dispose();
            g.Dispose();
            return bmp;
        }

        //画出素材块
        void draw(Graphics g,float ratio)
        {
            //画出矩形脉络框框线
            g.DrawRectangle(new Pen(Color.Green,1),0,0,(int)(ratio*Width)-2, (int)(ratio * Height)-2);
            //填充素材块
            g.FillRectangle(new SolidBrush(Color.Black), 0, 0, (int)(ratio*Width), (int)(ratio*Height));

            //复制一棵切割树
            cuttingTree ctree = new cuttingTree();
            // The tree is drawn through a new cuttingTree holding the root returned by
            // cutTree.getCopy(), with -L passed as the last draw argument. The fill starts at the
            // bitmap origin, but the final thick border uses X and Y, so after move() the border
            // sits shifted by the scaled offset.
            ctree.root = this.cutTree.getCopy();
            //绘制树图片
            ctree.draw(g, ratio, -this.L);

            //粗体重绘新母片
            g.DrawRectangle(new Pen(Color.Green, 3), X * ratio, Y * ratio, Width * ratio, Height * ratio);
        }

        //画出素材块(指定颜色)
        void draw(Graphics g, float ratio, Color stockColor)
        {
            //画出矩形脉络框框线
            g.DrawRectangle(new Pen(Color.Green, 1), 0, 0, (int)(ratio * Width) - 2, (int)(ratio * Height) - 2);
            //填充素材块
            g.FillRectangle(new SolidBrush(stockColor), 0, 0, (int)(ratio * Width), (int)(ratio * Height));

            //复制一棵切割树
            cuttingTree ctree = new cuttingTree();
            // Follows the same steps as draw(g, ratio), except the sheet is filled with stockColor
            // instead of black.
            ctree.root = this.cutTree.getCopy();
            //绘制树图片
            ctree.draw(g, ratio, -this.L);

            //粗体重绘新母片
            g.DrawRectangle(new Pen(Color.Green, 3), X * ratio, Y * ratio, Width * ratio, Height * ratio);
        }

        //画出切割线
        void drawCutline(Graphics g, float ratio)
        {
            //粗体重绘新母片
            g.DrawRectangle(new Pen(Color.Green, 3), X * ratio, Y * ratio, Width * ratio, Height * ratio);
            // Draws the border, covers the sheet with a light-grey diagonal hatch, then draws and
            // numbers each line returned by getCutlines.
            g.DrawRectangle(new Pen(Color.Green, 1), 0, 0, (int)(ratio * Width) - 2, (int)(ratio * Height) - 2);
            HatchBrush hatch = new HatchBrush(HatchStyle.BackwardDiagonal, Color.LightGray);
            //填充素材块
            g.FillRectangle(hatch,0,0,(int)(ratio*Width),(int)(ratio*Height));
            //获取切割线
            List<CutLine> cutLines = getCutlines();
            //小号字体
            Font font = new Font("宋体", 40, FontStyle.Regular);
            //遍历绘制切割线            
            for (int i = 0; i < cutLines.Count; i++)
            {
                CutLine Cline = cutLines[i];
                g.DrawLine(new Pen(Color.Green, 2), Cline.start.X * ratio, Cline.start.Y * ratio, Cline.end.X * ratio, Cline.end.Y * ratio);
                // Each line's index is written at its midpoint, shifted 20 pixels up and left so
                // the 40-point label sits roughly over the line.
                g.DrawString(i.ToString(), font, new SolidBrush(Color.Yellow), (Cline.start.X * ratio + Cline.end.X * ratio) / 2 - 20, (Cline.start.Y * ratio + Cline.end.Y * ratio) / 2 - 20);
            }
            font.Dispose();
        }

        //获取母片中的所有切割线
        public List<CutLine> getCutlines()
        {
            // Lines collected from the tree are split into vertical, horizontal and remaining
            // lists, and the result is assembled in that order.
            List<CutLine> cutLines = new List<CutLine>();
            cutTree.collectCutline(ref cutLines);
            List<CutLine> vlines = Functions.Vlines(cutLines);
            List<CutLine> hlines = Functions.Hlines(cutLines);
            List<CutLine> xlines = Functions.Xlines(cutLines);
            List<CutLine> lines = new List<CutLine>();
            foreach (CutLine cutline in vlines)
            {
                lines.Add(cutline);
            }
            foreach (CutLine cutline in hlines)
            {
                lines.Add(cutline);
            }
            foreach (CutLine cutline in xlines)
            {
                lines.Add(cutline);
            }
            //获取已使用的小矩形
            List<Rectangle> usedRect = this.getUsedRects();
            //把竖线延拓至需要的长度
            for (int i = 0; i < vlines.Count; i++)
            {
                // CutLine is a reference type (maxVline compares it with null), so Cline and the
                // entry in lines are the same object. Changes extendVline makes to that object
                // appear in the result, but reassigning Cline through ref does not reach the list.
                // Verticals are bounded by Height truncated to an integer.
                CutLine Cline = vlines[i];
                Functions.extendVline(ref Cline, hlines, usedRect, (int)this.Height);
            }
            //把横线延拓至需要的长度
            for (int i = 0; i < hlines.Count; i++)
            {
                CutLine Cline = hlines[i];
                // Vertical lines are extended first, so horizontal extension sees the verticals as
                // extendVline left them. Here the whole stock is passed instead of a height.
                Functions.extendHline(ref Cline, vlines, usedRect, this);
            }

            // Lines lying on the sheet border are removed before linesOpti receives the combined
            // list.
            return Functions.linesOpti(Functions.removeStockLine(lines, this));
            
        }

        //获取水平切割线集合
        public List<CutLine> getHlines()
        {
            List<CutLine> cutLines = new List<CutLine>();
            cutTree.collectCutline(ref cutLines);
            // Unlike getCutlines, border lines are dropped before classification and no extension
            // is applied.
            cutLines = Functions.removeStockLine(cutLines, this);
            List<CutLine> hlines = Functions.Hlines(cutLines);
            return hlines;
        }

        //获取垂直切割线集合
        public List<CutLine> getVlines()
        {
            List<CutLine> cutLines = new List<CutLine>();
            cutTree.collectCutline(ref cutLines);
            // Mirrors getHlines for vertical lines; maxVline and get_usage rely on this unextended
            // list.
            cutLines = Functions.removeStockLine(cutLines, this);
            List<CutLine> vlines = Functions.Vlines(cutLines);
            return vlines;
        }


        //带切割线图样
        Bitmap getCutmap(float width, float height)
        {
            //缩放比例
            float ratio = Math.Min(width / Width, height / Height);
            // The bitmap has no two-pixel margin, unlike getbitmap's, and cut lines are drawn in
            // yellow over the painted sheet.
            Bitmap bmp = new Bitmap((int)(Width * ratio), (int)(Height * ratio));
            Graphics g = Graphics.FromImage(bmp);
            //画图素材块
            this.draw(g, ratio);
            //获取切割线
            List<CutLine> cutLines = getCutlines();
            //遍历绘制切割线            
            for (int i = 0; i < cutLines.Count; i++)
            {
                CutLine Cline = cutLines[i];
                g.DrawLine(new Pen(Color.Yellow, 2), Cline.start.X * ratio, Cline.start.Y * ratio, Cline.end.X * ratio, Cline.end.Y * ratio);
            }
            g.Dispose();
            return bmp;
        }

        //带切割线的排版切割图(一整页)
        public Bitmap getCutPage(float width, float height)
        {
            // Uses the same ratio, layout and header as getPage under a different title, but the
            // pasted image comes from getCutmap and so includes the cut lines.
            double ratio = Math.Max((double)width / this.Width, (double)height / this.Height);
            int w = Convert.ToInt32(Width * ratio);
            int h = Convert.ToInt32(Height * ratio);
            Bitmap bmp = new Bitmap(w + 5, h + 5);
            Bitmap image = this.getCutmap((int)(0.9 * w), (int)(0.8 * h));
            Graphics g = Graphics.FromImage(bmp);
            g.Clear(Colors.color5);
            g.DrawRectangle(new Pen(Color.Black, 1), 0, 0, w - 1, h + 2);
            Font f = new Font("宋体", Math.Max(1, (int)(35 * width / 1500)), FontStyle.Bold);
            Font f2 = new Font("宋体", Math.Max(1, (int)(20 * width / 1500)), FontStyle.Regular);

            g.DrawLine(new Pen(Color.Green, 4), (int)(0.1 * w), (int)(0.1 * ratio * Height), w - (int)(0.1 * w), (int)(0.1 * ratio * Height));
            g.DrawString("MyGlass切割图", f, new SolidBrush(Color.Brown), (int)(0.1 * w), (int)(0.1 * ratio * Height) - (int)(60 * width / 1500));
            g.DrawString("www.layout.example", f2, new SolidBrush(Color.Black), w - (int)(0.1 * w) - 300, (int)(0.1 * ratio * Height) - (int)(60 * width / 1500));
            g.DrawString(DateTime.Now.ToString(), f2, new SolidBrush(Color.Black), w - (int)(0.1 * w) - 300, (int)(0.1 * ratio * Height) - (int)(30 * width / 1500));
            g.DrawString("尺寸: " + Width.ToString() + "x" + Height.ToString(), f2, new SolidBrush(Color.Green), w - (int)(0.1 * w) - 300, (int)(0.12 * ratio * Height));
            g.DrawString("利用率:" + (100 * Math.Round(this.get_usage(), 4)).ToString() + "%", f2, new SolidBrush(Color.Green), w - (int)(0.1 * w) - 300, (int)(0.12 * ratio * Height) + (int)(30 * width / 1500));
            g.DrawString("订单: " + orderName, f2, new SolidBrush(Color.Green), (int)(0.1 * w), (int)(0.12 * ratio * Height));
            if (sumOfStocks == 0)
                g.DrawString("page" + stockNumber.ToString(), f2, new SolidBrush(Color.Green), (int)(0.1 * w), (int)(0.12 * ratio * Height) + (int)(30 * width / 1500));
            else
                g.DrawString("page" + stockNumber.ToString() + "/" + sumOfStocks.ToString(), f2, new SolidBrush(Color.Green), (int)(0.1 * w), (int)(0.12 * ratio * Height) +(int)(30*width/1500));                
            g.DrawImage(image, (int)(0.1 * w), (int)(0.2 * h));
            
            image.Dispose();
            f.Dispose();
            f2.Dispose();
            g.Dispose();
            return bmp;
        }

        //带切割线的排版切割图(一整页)
        public Bitmap getCutPage()
        {
            //获取一页A3尺寸的图片
            return this.getCutPage(1485f, 1050);
        }
        
        //获取小正方形使用情况集合
        List<Rectangle> getUsedRects()
        {
            // Gathers the rectangles the cut tree reports as used; getCutlines passes them to the
            // line-extension helpers.
            List<Rectangle> rects = new List<Rectangle>();
            this.cutTree.collectUsedRect(ref rects);
            return rects;
        }

        //获取矩形块使用率
        public float get_usage()
        {
            // Each polygon's area is recomputed with setArea before it is added, so the sum
            // reflects the current polygon shapes. An empty Contains gives 0.
            float sum = 0;
            foreach (Polygon p in this.Contains)
            {
                p.setArea();
                sum += p.area;                
            }
            // If the rightmost vertical cut lies left of 80% of the width, only the strip up to it
            // is used as the denominator. Example: for a 3000x2000 sheet with its rightmost cut at
            // X=2000 (below 2400), the sum is divided by 4,000,000 instead of 6,000,000. Each
            // maxVline call rebuilds the line lists.
            if (maxVline() != null)
            {
                float max_X = maxVline().start.X;
                if (max_X < 0.8 * this.Width)
                    return sum / (max_X * this.Height);
                else
                    return sum / (this.Width * this.Height);
            }
            return sum / (this.Width * this.Height);
        }

        //获取自身拷贝，不含切割树
        public Stock getCopy()
        {
            // The copy keeps only position, size and L. Thickness resets to 0.02 through the
            // four-argument constructor, and cutTree, lineColor, orderName and the page numbers
            // start at their defaults.
            Stock stock = new Stock(this.X, this.Y, this.Width, this.Height);
            stock.L = this.L;
            stock.Contains = new List<Polygon>();            
            return stock;
        }

        //找到最大的垂直切割线
        public CutLine maxVline()
        {
            // Starting from 0 means a line with start.X at or below 0 is never chosen. With no
            // qualifying line the result is null, and on a tie the first line found is kept.
            CutLine result = null;
            float maxX = 0;
            List<CutLine> vlines = this.getVlines();
            foreach(CutLine Cline in vlines)
                if (Cline.start.X > maxX)
                {
                    maxX = Cline.start.X;
                    result = Cline;
                }
            return result;
        }
    }
}
