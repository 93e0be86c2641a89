/*
 * Packs two parts, plays the first sheet's cutting with Simulate and checks that draw sends more
 * than one frame and that the last frame is yellow at the midpoint of every cut line.
 */
using System.Drawing;
using directPacking;
using Xunit;
using 订单排样;

namespace Tests
{
    public class SimulateTests
    {
        [Fact]
        public void DrawInformsFramesAndCutsEveryLineOfTheSheet()
        {
            Packing packing = new Packing(Orders.Read(Orders.Rect(800, 500), Orders.Rect(600, 400)), new Stock(0, 0, 2440, 1830));
            packing.getStock();
            Stock sheet = packing.stocks[0];
            Simulate simulate = new Simulate(sheet, true);
            int frames = 0;
            Bitmap last = null;
            simulate.inform += map =>
            {
                frames++;
                last = map;
            };

            simulate.draw();

            Assert.True(frames > 1);
            // Midpoints are truncated to whole pixel coordinates.
            foreach (CutLine line in sheet.getCutlines())
                Assert.Equal(Color.Yellow.ToArgb(), last.GetPixel((int)((line.start.X + line.end.X) / 2), (int)((line.start.Y + line.end.Y) / 2)).ToArgb());
        }
    }
}
