/*
 * Makes one greedy packing run for an order. It copies the order's parts and groups them into
 * candidate blocks, and getStock opens one stock copy after another. For each stock, fill splits
 * the free area guillotine-style and calls select, which picks the best-scoring block that fits.
 * The used array records placed part numbers and is shared by all these calls. A stock that takes
 * no block stops the run with an exception. When all parts are marked used, every stock is
 * numbered and told the final stock count.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.IO;
using System.Drawing;

namespace directPacking
{
    /// <summary>
    /// 执行一次排样算法
    /// </summary>
    public class OnePacking
    {
        public List<Polygon> polygonList = new List<Polygon>();//Polygon表
        public List<evolveNode> blocks;//连通分量
        public Stock stock_type;//原片类型
        public List<Stock> stocks = new List<Stock>();//用到的原片列表
        /// <summary>
        /// This array is indexed by part number, so each part number must lie in 0..999. It starts
        /// all false, so the constructors' resets only repeat that state.
        /// </summary>
        private bool[] used = new bool[1000];//排样零件是否被使用
        /// <summary>
        /// Each instance has its own generator and breaks ties in select at random, so two runs on
        /// the same order can give different layouts.
        /// </summary>
        public System.Random random = new System.Random();
        public OnePacking() { }
        public OnePacking(Order order, Stock stock)
        {
            this.stocks.Clear();
            foreach (Polygon p in order.polygonList)
                this.polygonList.Add(p.getCopy(false));//Polygon列表
            this.stock_type = stock;
            for (int i = 0; i < polygonList.Count; i++)//将所有零件设置成未使用
            {
                used[polygonList[i].number] = false;
            }
            blocks = Forest.getBlocks(polygonList);
        }
        public OnePacking(Order order, List<evolveNode> evolvedBlocks, Stock stock)
        {
            this.stocks.Clear();
            // The blocks are used exactly as supplied. select marks the chosen block's polygon as
            // used, and fill moves that same polygon object.
            this.blocks = evolvedBlocks;
            foreach (Polygon p in order.polygonList)
                this.polygonList.Add(p.getCopy(false));//Polygon列表
            this.stock_type = stock;
            for (int i = 0; i < polygonList.Count; i++)//将所有零件设置成未使用
            {
                used[polygonList[i].number] = false;
            }
        }
        /// <summary>
        /// 为评价函数，初始解时的需要
        /// </summary>
        /// <param name="poly"></param>
        /// <param name="box"></param>
        /// <returns></returns>
        public double matchDegree(Polygon poly, Stock box)
        {
            double result = 0;
            // The result is twice the covered area minus the bounding area. For example, a 100 by
            // 50 block covering 4000 scores 8000 - 5000 = 3000, while a block covering only 2000
            // of the same box scores -1000.
            result = 2 * poly.contains_area() - poly.width * poly.height;
            return result;
        }
        /// <summary>
        /// 匹配度
        /// </summary>
        /// <param name="width"></param>
        /// <param name="Width"></param>
        /// <returns></returns>
		public double match(float width, float Width)
        {
            // Only the size of the gap decides, and negative gaps count too. Width 1000 with width
            // 985 gives 1, with 980 it gives 0, and with 1010 it gives 1.
            if ((Width - width) < 20)
                return 1;
            else
                return 0;
        }
        /// <summary>
        /// 一次排样算法，得到一张切板
        /// </summary>
        public void getStock()
        {

            int num = 1;
            // Each pass opens a fresh copy of the stock type. The loop ends once every part number
            // is marked used; a fresh stock that takes no part means the rest can never be placed.
            while (!this.finised())
            {
                Stock s = this.stock_type.getCopy();
                // The whole stock is passed as the first free box. root is passed by ref so that
                // fill can assign the new tree's root in place.
                this.fill(s, ref s.cutTree.root, s);
                if (s.cutTree.root == null)
                    throw new InvalidOperationException("有零件大于原片，无法排样");
                s.stockNumber = num++;//从1开始编号
                this.stocks.Add(s);
            }
            // The count is written only after the loop, because the total is unknown until the
            // last stock is added.
            for (int i = 0; i < this.stocks.Count; i++)
                this.stocks[i].sumOfStocks = this.stocks.Count;
        }
        /// <summary>
        /// 将node及node的子孙的节点均设置为已用
        /// </summary>
        /// <param name="poly"></param>
        public void set_used(Polygon poly)
        {
            // A block may hold several parts, and each one is marked by its number, which later
            // makes any block that shares one of them infeasible.
            foreach (Polygon p in poly.Contains)
                this.used[p.number] = true;
        }
        /// <summary>
        /// 判断一块原片是否已经排满了
        /// </summary>
        /// <returns></returns>
        public bool finised()
        {
            // An empty polygon list counts as finished, so getStock then adds no stock at all.
            bool finished = true;
            for (int i = 0; i < this.polygonList.Count; i++)
                if (this.used[this.polygonList[i].number] == false)
                {
                    finished = false;
                    break;
                }
            return finished;
        }
        /// <summary>
        /// 判断一个节点是否可以使用
        /// </summary>
        /// <param name="node"></param>
        /// <returns></returns>
        public bool feasible(Polygon poly)
        {
            bool feasible = true;
            // A block is rejected as soon as any of its parts has already been placed, so no part
            // is placed twice.
            foreach (Polygon p in poly.Contains)
            {
                if (this.used[p.number] == true)
                {
                    feasible = false;
                    break;
                }
            }
            return feasible;
        }
        public bool select(Stock box, ref Polygon poly, Stock currentStock)
        {
            bool found = false;
            int index = -1;//记录下角标
            // The search starts from minus the full stock area. For a 2000 by 1000 stock that is
            // -2000000, so a fitting block scoring higher than that replaces it.
            double maxDegree = -this.stock_type.Width * this.stock_type.Height;
            for (int i = 0; i < this.blocks.Count; ++i)
            {
                // Each side has a tolerance of one unit, so a box 500 wide still accepts a block
                // 501 wide.
                if (feasible(this.blocks[i].poly) && this.blocks[i].poly.width <= box.Width + 1 && this.blocks[i].poly.height <= box.Height + 1)
                {
                    if (matchDegree(blocks[i].poly, box) > maxDegree)
                    {
                        maxDegree = matchDegree(blocks[i].poly, box);
                        index = i;
                    }
                    // This check also holds right after a strict improvement, but then it can only
                    // set the same index again. For equal scores, each later tie replaces the
                    // choice with probability 1/2. With ties at i = 2, 5 and 7, index 7 wins half
                    // the time and 2 and 5 a quarter each.
                    if (matchDegree(blocks[i].poly, box) == maxDegree)
                    {
                        double k = random.NextDouble();//产生一个随机数
                        if (k < 0.5)
                            index = i;
                    }
                }

            }

            // When index is still -1 nothing fits, so poly stays null and fill adds no node.
            if (index != -1)
            {
                poly = this.blocks[index].poly;
                this.blocks[index].poly.used = true;//该零件使用
                // Each contained part is copied into the stock's list unless Functions.exits
                // reports that its number is already there.
                foreach (Polygon p in poly.Contains)
                {
                    if (!Functions.exits(currentStock.Contains, p.number))
                    {
                        currentStock.Contains.Add(p.getCopy(false));
                    }
                }
                this.set_used(poly);
                found = true;
            }
            return found;
        }
        /// <summary>
        /// 排样算法，根据贪心法取节点,root为一个节点
        /// </summary>
        /// <param name="box"></param>
        /// <param name="node"></param>
        public void fill(Stock box, ref cuttingNode node, Stock currentStock)
        {
            Polygon poly = null;
            if (this.select(box, ref poly, currentStock))
            {
                // This shifts the block so that its bounding box's minimum corner sits at the free
                // box's corner.
                poly.move(box.X - poly.min_x, box.Y - poly.min_y);//移动零件
                node = new cuttingNode(poly, null, null);
                // Y grows downward here: the top edge lies at box.Y and the bottom edge at box.Y +
                // height. These four cuts frame the block's bounding rectangle.
                node.cutlines.Add(new CutLine(new point(box.X, box.Y), new point(poly.width + box.X, box.Y)));//上边界
                node.cutlines.Add(new CutLine(new point(box.X, box.Y), new point(box.X, box.Y + poly.height)));//左边界
                node.cutlines.Add(new CutLine(new point(poly.width + box.X, box.Y), new point(box.X + poly.width, box.Y + poly.height)));//右边界	
                node.cutlines.Add(new CutLine(new point(box.X, box.Y + poly.height), new point(box.X + poly.width, box.Y + poly.height)));//下边界
                //内顶点切割线
                if (poly.Contains.Count >= 2)
                {
                    List<CutLine> cuts = poly.getCutline();
                    foreach (CutLine c in cuts)
                        node.cutlines.Add(c);
                }
                // The bottom piece is only as wide as the block, and the right piece keeps the
                // full box height. For a 1000 by 600 box at (0,0) and a 300 by 200 block, the
                // bottom piece is (0,200) 300 by 400 and the right piece is (300,0) 700 by 600.
                Stock p_bottom = new Stock(box.X, (box.Y + poly.height), poly.width, box.Height - poly.height);//给下角切割
                Stock p_right = new Stock((box.X + poly.width), box.Y, box.Width - poly.width, box.Height);//给右边切割
                // The bottom piece is filled before the right one, so it gets first pick of the
                // remaining blocks. The recursion stops where select finds nothing and leaves the
                // child null.
                fill(p_bottom, ref node.lchild, currentStock);
                fill(p_right, ref node.rchild, currentStock);
            }
        }
        /// <summary>
        /// 将每种出现过的原片样式输出为一张图片
        /// </summary>
        /// <param name="path"></param>
        public void savePackingBMP(string path)
        {
            for (int i = 0; i < this.stocks.Count; i++)
            {
                // CreateDirectory does nothing when the folder already exists. Images are named 1,
                // 2 and so on in stock order, and nothing is created when there are no stocks.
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
        /// <summary>
        /// Counts the part copies listed on every stock of this run.
        /// </summary>
        public int polyOfStocks()
        {
            int sum = 0;
            for (int i = 0; i < this.stocks.Count; i++)
                sum += this.stocks[i].Contains.Count;
            return sum;
        }
        public float getUsage()
        {
            float result = 0;
            for (int i = 0; i < stocks.Count; i++)
                result += stocks[i].get_usage();
            // This is the plain average of the per-stock usages. With no stocks, 0f / 0 gives NaN
            // rather than an exception.
            return result / stocks.Count;
        }
    }
}
