/*
 * A node in a binary tree of polygons. Each node owns one Polygon, links to its two children, and
 * keeps a list of cut segments that cuttingTree copies, draws and collects in order.
 */
using System.Collections.Generic;
using System.Drawing;

namespace directPacking
{
    public class cuttingNode
    {
        public Polygon poly;            //多边形
        public int number;              //编号
        public double fitness;          //适应度

        public List<CutLine> cutlines = new List<CutLine>();        //排样图中的线段

        public cuttingNode lchild = null;       //左孩子
        public cuttingNode rchild = null;       //右孩子

        public Color lineColor = Color.Red;     //线段颜色

        public cuttingNode(Polygon node, cuttingNode lnode, cuttingNode rnode)
        {
            poly = node;
            lchild = lnode;
            rchild = rnode;
        }

        public void draw(Graphics g)            //画图函数
        {
            poly.draw(g, 1f);
        }

    }
}
