/*
 * Builds candidate blocks for packing from a set of pieces. Each piece is copied into a leaf node,
 * and every pair of non-conflicting leaves is combined into a merged polygon through
 * Functions.Conflicts and Functions.BestPoly. Each leaf and pair node is then matched with a copy
 * rotated a quarter turn, the two linked through their sister fields. The other helpers join node
 * lists and sort them in place by the rectangle usage stored on each polygon, highest first.
 */
using System;
using System.Collections.Generic;

namespace directPacking
{
    public static class Forest
    {
        /// <summary>
        /// The result holds each single piece followed by its rotated twin, then each pair node
        /// followed by its rotated twin; three pieces that all combine give 6 + 6 = 12 nodes.
        /// </summary>
        public static List<evolveNode> getBlocks(List<Polygon> polygons)
        {
            List<evolveNode> blocks = new List<evolveNode>();
            List<evolveNode>[] allSolutions = new List<evolveNode>[3];
            List<evolveNode> oneGeneration = new List<evolveNode>();

            List<Polygon> polys = new List<Polygon>();
            //transform Polygons to Polies

            foreach (Polygon poly in polygons)
            {
                polys.Add(poly.getCopy(false));
            }

            foreach (Polygon poly in polys)
            {
                // Each leaf's Contains gets a copy of its own polygon; Conflicts compares the
                // numbers in these lists to keep next_generation from pairing nodes that share a
                // piece.
                poly.Contains.Add(poly.getCopy(false));
                oneGeneration.Add(new evolveNode(poly, null, null));
            }

            allSolutions[1] = oneGeneration;
            // Passing the same list twice forms each unordered pair of leaves once, because
            // next_generation requires i < j.
            allSolutions[2] = next_generation(allSolutions[1], allSolutions[1]);

            for (int k = 0; k < allSolutions[1].Count; k++)
            {
                evolveNode Mother = allSolutions[1][k];
                Polygon newSolutionPoly = allSolutions[1][k].poly.getCopy(true);
                newSolutionPoly.rotate(Math.PI / 2);
                evolveNode daughter = new evolveNode(newSolutionPoly, null, null);
                Mother.sister = daughter;
                daughter.sister = Mother;
                blocks.Add(Mother);
                blocks.Add(daughter);
            }
            for (int k = 0; k < allSolutions[2].Count; k++)
            {
                blocks.Add(allSolutions[2][k]);
                Polygon newSolutionPoly2 = allSolutions[2][k].poly.getCopy(true);
                newSolutionPoly2.rotate(Math.PI / 2);
                // The rotated pair keeps its original's children, so both twins point to the same
                // unrotated leaf nodes.
                evolveNode daughter = new evolveNode(newSolutionPoly2, allSolutions[2][k].lchild, allSolutions[2][k].rchild);
                daughter.sister = allSolutions[2][k];
                allSolutions[2][k].sister = daughter;
                blocks.Add(daughter);
            }

           return blocks;
        }

        /// <summary>
        /// Tries every pair with i &lt; j, with list1[i] as left child and list2[j] as right child.
        /// Pairs whose Contains lists share a piece number are skipped, and pairs for which
        /// BestPoly finds no vertex match, returning null, are dropped.
        /// </summary>
        public static List<evolveNode> next_generation(List<evolveNode> list1, List<evolveNode> list2)
        {
            List<evolveNode> result = new List<evolveNode>();
            for (int j = 0; j < list2.Count; j++)
            {
                for (int i = 0; i < list1.Count; i++)
                {
                    if (i < j && !Functions.Conflicts(list1[i].poly, list2[j].poly))
                    {
                        Polygon p = Functions.BestPoly(list1[i].poly, list2[j].poly);
                        if (p != null)
                            result.Add(new evolveNode(p, list1[i], list2[j]));
                    }
                }
            }
            return result;
        }

        /// <summary>
        /// Merge two lists into one list
        /// </summary>
        /// <param name="list1"></param>
        /// <param name="list2"></param>
        /// <returns></returns>
        public static List<evolveNode> Merge(List<evolveNode> list1, List<evolveNode> list2)
        {
            List<evolveNode> newList = new List<evolveNode>();
            foreach (evolveNode node in list1)
            {
                newList.Add(node);
            }

            foreach (evolveNode node1 in list2)
            {
                newList.Add(node1);
            }
            return newList;
        }

        /// <summary>
        /// A selection sort swaps nodes in place, largest recUsage first, and then the first n are
        /// kept. Usages 0.5, 0.9, 0.7 with n = 2 end as 0.9, 0.7. Only a strictly larger value
        /// moves maxIndex.
        /// </summary>
        public static void TruncByUsage(List<evolveNode> nodes, int n)
        {
            //选择排序
            for (int i = 0; i < nodes.Count; i++)
            {
                double max = nodes[i].poly.recUsage;
                int maxIndex = i;
                for (int j = i + 1; j < nodes.Count; j++)
                    if (nodes[j].poly.recUsage > max)
                    {
                        max = nodes[j].poly.recUsage;
                        maxIndex = j;
                    }

                evolveNode temp = nodes[i];
                nodes[i] = nodes[maxIndex];
                nodes[maxIndex] = temp;
            }

            // An n at or above the count removes nothing; a negative n makes RemoveRange throw
            // ArgumentOutOfRangeException.
            if (nodes.Count > n)
            {
                nodes.RemoveRange(n, nodes.Count - n);
            }
        }

        /// <summary>
        /// The same in-place descending selection sort as TruncByUsage, without dropping any node.
        /// </summary>
        public static void orderByUsage(List<evolveNode> nodes)
        {
            //选择排序
            for (int i = 0; i < nodes.Count; i++)
            {
                double max = nodes[i].poly.recUsage;
                int maxIndex = i;
                for (int j = i + 1; j < nodes.Count; j++)
                    if (nodes[j].poly.recUsage > max)
                    {
                        max = nodes[j].poly.recUsage;
                        maxIndex = j;
                    }

                evolveNode temp = nodes[i];
                nodes[i] = nodes[maxIndex];
                nodes[maxIndex] = temp;
            }
        }
    }
}
