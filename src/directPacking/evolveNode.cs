/*
 * A node in a binary tree of polygons with child links and a sister link that this code never
 * sets. The ratio overload calls poly.fit() before drawing; the other overload draws at scale 1.
 */
using System.Drawing;

namespace directPacking
{
    //NFP树树节点
    public class evolveNode
    {
        public Polygon poly;    //多边形
        public int number;      //编号
        public double fitness;  //适应度
        public evolveNode lchild = null;    //左孩子
        public evolveNode rchild = null;    //右孩子
        public evolveNode sister = null;    //兄弟（并不需要）

        public evolveNode(Polygon node, evolveNode lnode, evolveNode rnode)
        {
            poly = node;
            lchild = lnode;
            rchild = rnode;
        }

        public void draw(Graphics g)            //画图函数
        {
            poly.draw(g, 1);
        }

        public void draw(Graphics g, double ratio)
        {
            poly.fit();
            poly.draw(g, ratio);
        }

    }
}
