/*
 * Pages a PicForm through three blank images in Mainform.maps with its context menu and with
 * double clicks, then drags the picture, checking after each step that the shown image is
 * maps[pagenumber]. Both are static, so they are set before the form is made.
 */
using System.Collections.Generic;
using System.Drawing;
using System.Reflection;
using System.Windows.Forms;
using Xunit;
using 订单排样;

namespace Tests
{
    public class PicFormTests
    {
        static void Mouse(PicForm form, string what, int x, int clicks = 1)
        {
            // Calls the protected mouse handler of Control by reflection on pictureBox1, with the
            // left button at (x, 10).
            typeof(Control).GetMethod(what, BindingFlags.Instance | BindingFlags.NonPublic)
                .Invoke(form.pictureBox1, new object[] { new MouseEventArgs(MouseButtons.Left, clicks, x, 10, 0) });
        }

        static void DoubleClickAt(PicForm form, int x)
        {
            Mouse(form, "OnMouseDoubleClick", x, 2);
        }

        [Fact]
        public void PagesThroughMapsByMenuAndDoubleClickAndStopsAtBothEnds()
        {
            Mainform.maps = new List<Bitmap> { new Bitmap(20, 10), new Bitmap(20, 10), new Bitmap(20, 10) };
            PicForm.pagenumber = 0;
            using (PicForm form = new PicForm())
            {
                form.pictureBox1.Image = Mainform.maps[0];
                form.AutoScale(form);
                form.Show();
                ToolStripItemCollection menu = form.pictureBox1.ContextMenuStrip.Items;
                ToolStripItem next = menu["下一页ToolStripMenuItem"];
                ToolStripItem previous = menu["上一页ToolStripMenuItem"];
                List<int> pages = new List<int>();
                System.Action record = () =>
                {
                    Assert.Same(Mainform.maps[PicForm.pagenumber], form.pictureBox1.Image);
                    pages.Add(PicForm.pagenumber);
                };

                foreach (ToolStripItem item in new[] { next, next, next, previous, previous, previous })
                {
                    item.PerformClick();
                    record();
                }
                foreach (int x in new[] { form.Width - 5, form.Width / 2, form.Width - 5, form.Width - 5, 5, 5, 5 })
                {
                    DoubleClickAt(form, x);
                    record();
                }

                // Menu: next thrice gives 1, 2, 2 and previous thrice 1, 0, 0. Double clicks near
                // the right edge go forward, in the middle do nothing and near the left go back,
                // again stopping at 0 and 2.
                Assert.Equal(new[] { 1, 2, 2, 1, 0, 0, 1, 1, 2, 2, 1, 0, 0 }, pages);

                // Dragging left past the page's width twice still shows its last pixel column.
                for (int i = 0; i < 2; i++)
                {
                    // Pressing at 30 and releasing at 0 drags 30 pixels left, more than the
                    // 20-pixel page.
                    Mouse(form, "OnMouseDown", 30);
                    Mouse(form, "OnMouseUp", 0);
                }
                Assert.Equal(new Size(1, 10), form.pictureBox1.Image.Size);
            }
        }
    }
}
