/*
 * Holds an evolveNode binary tree and offers recursive in-order drawing, translation and deep
 * copying. Each overload without a node argument starts at root, so an empty tree (null root) does
 * nothing and a copy of it is null.
 */
using System.Drawing;

namespace directPacking
{
    //NFP树
    public class evolveTree
    {
        public evolveNode root;     //根节点

        public evolveTree()         //无根节点的构造函数
        {
            root = null;
        }

        public evolveTree(evolveNode Root)      //有根节点的构造函数
        {
            root = Root;
        }

        public void draw(evolveNode p,Graphics g,float ratio)    //每叶节点的画图函数
        {
            if (p != null)
            {
                draw(p.lchild,g,ratio);
                p.poly.draw(g, ratio);          //画自身
                draw(p.rchild,g,ratio);
            }
        }

        /// <summary>
        /// Draws every polygon at scale 1, in the same left, node, right order as the ratio
        /// version.
        /// </summary>
        public void draw(evolveNode p,Graphics g)
        {
            if (p != null)
            {
                draw(p.lchild,g);
                p.poly.draw(g, 1);
                draw(p.rchild,g);
            }
        }

        public void draw(Graphics g,float ratio)                 //画图函数，用于递归
        {
            draw(root,g,ratio);
        }

        /// <summary>
        /// Builds the copy bottom-up, taking each polygon from getCopy(true). Only poly and the
        /// child links are set, so number, fitness and sister stay at their defaults in the copy.
        /// </summary>
        public static evolveNode getCopy(evolveNode p)      //深度拷贝的递归
        {
            if (p == null)
                return null;
            else
                return new evolveNode(p.poly.getCopy(true), getCopy(p.lchild), getCopy(p.rchild));

        }

        public evolveNode getCopy()                         //深度拷贝的函数
        {

            return getCopy(root);       //调用拷贝的递归
        }

        //下连的两个move函数不进行具体的分析
        public void move(evolveNode p, float x, float y)
        {
            if (p != null)
            {
                move(p.lchild,x, y);
                p.poly.move(x, y);
                move(p.rchild,x, y);
            }
        }
        public void move(float x, float y)
        {
            move(root, x, y);
        }
    }
}
