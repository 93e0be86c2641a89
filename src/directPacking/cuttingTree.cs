/*
 * Wraps a cuttingNode binary tree and walks it recursively in order (left child, node, right
 * child). The walks draw polygons, draw or collect cut segments, collect bounding rectangles,
 * translate every polygon and make deep copies. Each overload without a node argument starts the
 * matching recursion at root, so a null root makes those walks do nothing. drawRootNode, however,
 * dereferences root directly. The collect methods append to a list the caller supplies, so
 * repeated calls accumulate entries.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Drawing;

namespace directPacking
{
    public class cuttingTree
    {
        public cuttingNode root;        //根节点

        public cuttingTree()            //无根节点的构造函数
        {
            root = null;
        }

        public cuttingTree(cuttingNode Root)        //有根节点的构造函数
        {
            root = Root;
        }

        public void draw(cuttingNode p,Graphics g,float ratio)      //输出函数的递归
        {
            if (p != null)
            {
                draw(p.lchild,g,ratio);
                p.poly.draw(g, ratio);              //画自身
                draw(p.rchild,g,ratio);
            }
        }

        public void draw(cuttingNode p, Graphics g, float ratio, double L)  //输出函数的递归
        {
            if (p != null)
            {
                draw(p.lchild,g ,ratio,L);
                p.poly.draw(g, ratio,L);            //画自身
                draw(p.rchild, g, ratio,L);
            }
        }

        public void draw(Graphics g,float ratio)            //输出函数
        {
            draw(root,g,ratio);
        }

        public void draw(Graphics g, float ratio,double L)            //输出函数
        {
            draw(root, g, ratio,L);
        }

        public void draw(Graphics g)                        //输出函数
        {
            draw(root, g, 1);
        }

        public void drawRootNode(Graphics g)                //只输出根节点
        {
            root.poly.draw(g, 1f);
        }

        /// <summary>
        /// Copies the children before building the new node, so the copy has the same shape.
        /// Polygons come from getCopy(true), and each non-null cut line gets new endpoint objects
        /// through the CutLine constructor. number, fitness and lineColor are not carried over and
        /// keep their defaults.
        /// </summary>
        public static cuttingNode getCopy(cuttingNode p)    //递归拷贝
        {
            if (p == null)
                return null;
            else
            {
                cuttingNode temp= new cuttingNode(p.poly.getCopy(true), getCopy(p.lchild), getCopy(p.rchild));
                foreach(CutLine cut in p.cutlines)
                    if (cut != null)
                       temp.cutlines.Add(new CutLine(cut.start, cut.end));
                return temp;
            }
        }

        public cuttingNode getCopy()                        //调用递归
        {

            return getCopy(root);
        }

        public void drawCutline(cuttingNode p,Graphics g,float ratio)   //递归输出线段
        {
            if (p != null)
            {
                drawCutline(p.lchild,g,ratio);
                foreach (CutLine cut in p.cutlines)
                {
                    // A new 2-pixel white pen is created and disposed for each segment, and each
                    // segment is scaled by ratio on both axes.
                    using (Pen pen = new Pen(Color.White, 2))
                        g.DrawLine(pen, cut.start.X * ratio, cut.start.Y*ratio, cut.end.X*ratio, cut.end.Y*ratio);
                }
                drawCutline(p.rchild,g,ratio);
            }
        }

        public void drawCutline(Graphics g, float ratio)        //调用递归
        {
            drawCutline(root, g, ratio);
        }

        /// <summary>
        /// Adds the node's own cut lines and then the closed outline edges: point i to point i+1,
        /// plus the last point back to the first. A polygon with n points therefore yields n
        /// segments.
        /// </summary>
        public void collectCutline(cuttingNode p ,ref List<CutLine> lines)      //递归收集线段
        {
            if (p != null)
            {
                collectCutline(p.lchild, ref lines);
                foreach(CutLine cut in p.cutlines)                                  //收集自身线段
                    lines.Add(cut);
                // When the polygon's Contains list has exactly two entries, the edges come from
                // those two inner polygons instead of from the node's own outline.
                if (p.poly.Contains.Count == 2)                                      //收集awm
                {
                    CutLine newline;
                    foreach (Polygon ply in p.poly.Contains)
                    {
                        for (int i = 0; i < ply.point_number - 1; i++)
                        {
                            newline = new CutLine(ply.points[i], ply.points[i + 1]);
                            lines.Add(newline);
                        }
                        newline = new CutLine(ply.points[ply.point_number - 1], ply.points[0]);
                        lines.Add(newline);
                    }
                }
                else
                {
                    CutLine newline;
                    for (int i = 0; i < p.poly.point_number-1; i++)
                    {
                        newline = new CutLine(p.poly.points[i], p.poly.points[i + 1]);
                        lines.Add(newline);
                    }
                    newline = new CutLine(p.poly.points[p.poly.point_number - 1], p.poly.points[0]);
                    lines.Add(newline);
                }
                collectCutline(p.rchild,ref lines);
            }
        }

        public void collectCutline(ref List<CutLine> lines)
        {
            collectCutline(root, ref lines);
        }

        public void collectUsedRect(cuttingNode p, ref List<Rectangle> usedArea)
        {
            if (p != null)
            {
                collectUsedRect(p.lchild, ref usedArea);

                // Each value is cast to int, which truncates toward zero. For example, min_x 10.7
                // and width 5.9 give a rectangle starting at 10 with width 5.
                usedArea.Add(new Rectangle((int)p.poly.min_x, (int)p.poly.min_y, (int)p.poly.width, (int)p.poly.height));

                collectUsedRect(p.rchild, ref usedArea);
            }
        }

        public void collectUsedRect(ref List<Rectangle> usedArea)
        {
            collectUsedRect(root, ref usedArea);
        }

        public void move(cuttingNode p, float x, float y)
        {
            if (p != null)
            {
                move(p.lchild, x, y);
                p.poly.move(x, y);
                move(p.rchild, x, y);
            }
        }

        public void move(float x, float y)
        {
            move(root, x, y);
        }
    }
}
