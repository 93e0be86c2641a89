// Stand-in for the BarCode.Code128 code snippet, which no package registry serves. It offers only
// the members that directPacking's Packing calls and hands the barcode itself on to ZXing.Net.
using System.Drawing;
using ZXing;
using ZXing.OneD;

namespace BarCode
{
    public class Code128
    {
        public enum Encode
        {
            Code128B
        }

        /// <summary>
        /// The font of the text drawn under the bars.
        /// </summary>
        public Font ValueFont = new Font("宋体", 10);

        /// <summary>
        /// The Code 128 barcode of text, with text written under it in ValueFont.
        /// </summary>
        public Bitmap GetCodeImage(string text, Encode type)
        {
            BarcodeWriter writer = new BarcodeWriter
            {
                Format = BarcodeFormat.CODE_128,
                Options = new Code128EncodingOptions { Height = 60, Margin = 10, PureBarcode = true, ForceCodesetB = type == Encode.Code128B }
            };
            Bitmap bars = writer.Write(text);
            int textHeight = (int)System.Math.Ceiling(ValueFont.GetHeight()) + 2;
            Bitmap image = new Bitmap(bars.Width, bars.Height + textHeight);
            using (Graphics g = Graphics.FromImage(image))
            {
                g.Clear(Color.White);
                g.DrawImage(bars, 0, 0, bars.Width, bars.Height);
                StringFormat centre = new StringFormat { Alignment = StringAlignment.Center };
                g.DrawString(text, ValueFont, Brushes.Black, new RectangleF(0, bars.Height, bars.Width, textHeight), centre);
            }
            bars.Dispose();
            return image;
        }
    }
}
