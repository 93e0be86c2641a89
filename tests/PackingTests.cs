/*
 * Runs Packing and OnePacking on a 2440 by 1830 sheet and checks that every part lands exactly
 * once inside a sheet, that sheets are numbered and counted, that an oversized part ends the run
 * with an error, and that page images, barcode labels and cut lines come out as expected.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.IO;
using System.Linq;
using directPacking;
using Xunit;
using ZXing;

namespace Tests
{
    public class PackingTests
    {
        static readonly Stock Sheet = new Stock(0, 0, 2440, 1830);

        /// <summary>
        /// getStock fills packing.stocks, which the tests then read.
        /// </summary>
        static Packing Packed(Order order)
        {
            Packing packing = new Packing(order, Sheet);
            packing.getStock();
            return packing;
        }

        /// <summary>
        /// The placed pieces of a sheet, as its cut tree holds them.
        /// </summary>
        static List<Polygon> Placed(cuttingNode node)
        {
            // Collects every node's placed parts, parent before children; a null child ends that
            // branch.
            List<Polygon> pieces = new List<Polygon>();
            if (node != null)
            {
                pieces.AddRange(node.poly.Contains);
                pieces.AddRange(Placed(node.lchild));
                pieces.AddRange(Placed(node.rchild));
            }
            return pieces;
        }

        static void AssertEveryPartPlacedOnceInside(Order order, List<Stock> stocks)
        {
            List<int> numbers = stocks.SelectMany(s => s.Contains).Select(p => p.number).OrderBy(n => n).ToList();
            // Sorted numbers over all sheets must be exactly 1..count: none missing, none twice.
            Assert.Equal(Enumerable.Range(1, order.polygonList.Count), numbers);
            foreach (Stock s in stocks)
            {
                List<Polygon> placed = Placed(s.cutTree.root);
                // A sheet's own list and its cut tree must hold the same parts.
                Assert.Equal(s.Contains.Select(p => p.number).OrderBy(n => n), placed.Select(p => p.number).OrderBy(n => n));
                foreach (Polygon p in placed)
                {
                    // Half a unit of slack absorbs float rounding at the sheet's edges.
                    Assert.InRange(p.min_x, -0.5f, s.Width + 0.5f);
                    Assert.InRange(p.max_x, -0.5f, s.Width + 0.5f);
                    Assert.InRange(p.min_y, -0.5f, s.Height + 0.5f);
                    Assert.InRange(p.max_y, -0.5f, s.Height + 0.5f);
                }
            }
        }

        [Fact]
        public void GetStockPlacesEveryPartOnceOnNumberedSheets()
        {
            Order order = Orders.Mixed();
            Packing packing = new Packing(order, Sheet);
            List<int> progress = new List<int>();
            packing.onStockChange += count => progress.Add(count);

            packing.getStock();

            // onStockChange fires repeat + 2 times with counts 0, 1, 2 and so on, in order.
            Assert.Equal(Enumerable.Range(0, packing.repeat + 2), progress);
            AssertEveryPartPlacedOnceInside(order, packing.stocks);
            int n = packing.stocks.Count;
            // Sheets are numbered 1..n and each records the total n.
            Assert.Equal(Enumerable.Range(1, n), packing.stocks.Select(s => s.stockNumber));
            Assert.All(packing.stocks, s => Assert.Equal(n, s.sumOfStocks));
            Assert.Equal(order.polygonList.Count, packing.polyOfStocks());
            Assert.InRange(packing.getUsage(), 0.1f, 1f);

            // A part larger than the sheet stops the run instead of opening empty sheets forever.
            OnePacking tooLarge = new OnePacking(Orders.Unsaved(Orders.Rect(3000, 500)), Sheet);
            System.Threading.Tasks.Task run = System.Threading.Tasks.Task.Run(() => tooLarge.getStock());
            // 3000 exceeds both 2440 and 1830, so the part fits neither way. Wait rethrows the
            // task's exception inside an AggregateException; if getStock were still running after
            // ten seconds, Wait would just return false and this assertion would fail.
            AggregateException error = Assert.Throws<AggregateException>(() => run.Wait(10000));
            Assert.IsType<InvalidOperationException>(error.InnerException);
        }

        [Fact]
        public void OnePackingWithGivenBlocksPlacesEveryPart()
        {
            Order order = Orders.Mixed();
            List<Polygon> copies = order.polygonList.Select(p => p.getCopy(false)).ToList();
            // getBlocks gets copies without contained parts, while the check runs against the
            // order's parts by number.
            OnePacking one = new OnePacking(order, Forest.getBlocks(copies), Sheet);

            one.getStock();

            AssertEveryPartPlacedOnceInside(order, one.stocks);
        }

        [Fact]
        public void SavePackingPNGWritesPagesInsideTheFolder()
        {
            Packing packing = Packed(Orders.Read(Orders.Rect(800, 500), Orders.Rect(600, 400)));
            string folder = Orders.NewFolder();

            packing.savePackingPNG(folder);

            Assert.True(File.Exists(Path.Combine(folder, "排样图", "1.png")));
            Assert.True(File.Exists(Path.Combine(folder, "切割图", "1.png")));
            // Exactly two entries, the two page subfolders.
            Assert.Equal(2, Directory.GetFileSystemEntries(folder).Length);
            using (Bitmap page = new Bitmap(Path.Combine(folder, "切割图", "1.png")))
                Assert.Equal(packing.stocks[0].getCutPage().Size, page.Size);
            // A small page scales its fonts down to no less than one point.
            using (Bitmap small = packing.stocks[0].getSmallPage(120, 90))
                Assert.Equal(new Size(125, 95), small.Size);
        }

        [Fact]
        public void EachBarcodeLabelReadsAsOrderNameAndPartNumber()
        {
            Packing packing = Packed(Orders.Read(Orders.Rect(800, 500), Orders.Rect(600, 400), Orders.Rect(300, 300)));
            // Labels follow sheet order and, within a sheet, placement order, each reading order
            // name, a dash and the part number.
            List<string> expected = packing.stocks.SelectMany(s => s.Contains).Select(p => "A01-" + p.number).ToList();

            List<Bitmap> labels = packing.getBarcodeImage();

            BarcodeReader reader = new BarcodeReader();
            reader.Options.PossibleFormats = new List<BarcodeFormat> { BarcodeFormat.CODE_128 };
            reader.Options.TryHarder = true;
            // Only the 220 by 70 area at (40,10) is decoded as Code 128; a label that fails to
            // decode gives null, which then shows in the comparison.
            List<string> read = labels.Select(label => label.Clone(new Rectangle(40, 10, 220, 70), label.PixelFormat))
                                      .Select(bars => reader.Decode(bars)?.Text).ToList();
            Assert.Equal(expected, read);
        }

        [Fact]
        public void CutlinesLieInsideTheSheetWithoutBorderLines()
        {
            Packing packing = Packed(Orders.Mixed());
            foreach (Stock s in packing.stocks)
            {
                List<CutLine> lines = s.getCutlines();
                // Each sheet has cut lines, all within half a unit of the sheet.
                Assert.NotEmpty(lines);
                foreach (CutLine line in lines)
                {
                    foreach (point p in new[] { line.start, line.end })
                    {
                        Assert.InRange(p.X, -0.5f, s.Width + 0.5f);
                        Assert.InRange(p.Y, -0.5f, s.Height + 0.5f);
                    }
                    // A vertical line within one unit of the left or right edge, or a horizontal
                    // one within one unit of the top or bottom, counts as a border line and must
                    // not appear.
                    bool onBorder = (Functions.Vline(line) && (line.start.X < 1 || line.start.X > s.Width - 1))
                                 || (Functions.Hline(line) && (line.start.Y < 1 || line.start.Y > s.Height - 1));
                    Assert.False(onBorder);
                }
            }
        }
    }
}
