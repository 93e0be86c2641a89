/*
 * Full-screen viewer for the page bitmaps in Mainform.maps. The static pagenumber, shared by every
 * PicForm, picks the page. Double-clicking near the right or left edge, or the menu items, step it
 * by one. Dragging pans the view by showing a clone of the page from the accumulated offset mapX,
 * mapY. Load and AutoScale rescale child controls by the ratio of the new form size to the size
 * saved in Tag.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;

namespace 订单排样
{
    /// <summary>
    /// 用于直接浏览排样结果图片的类。
    /// </summary>
    public class PicForm : Form
    {
        private int startX;
        private int startY;
        public PictureBox pictureBox1;
        private ContextMenuStrip contextMenuStrip1;
        private ToolStripMenuItem 关闭ToolStripMenuItem;
        private ToolStripMenuItem 下一页ToolStripMenuItem;
        private ToolStripMenuItem 上一页ToolStripMenuItem;
        string[] tmp = new string[2];
        int mapX = 0;
        int mapY = 0;
        private System.ComponentModel.IContainer components = null;
        /// <summary>
        /// 当前要显示的图片编号
        /// </summary>
        public static int pagenumber = 0;
        /// <summary>
        /// 构造函数
        /// </summary>
        public PicForm()
        {
            InitializeComponent();
        }

        private void LoadForm(object sender, EventArgs e)
        {
            // Tag is first forced to a fixed 876 by 482 reference, so on load controls scale by
            // the current size over it; width 1752 gives wlevel 2. Tag then stores the current
            // size for later ratios.
            this.Tag = 876 + "," + 482;

            string[] x = ((Form)sender).Tag.ToString().Split(',');
            float wlevel = (float)((Form)sender).Width / (float)(Convert.ToInt16(x[0]));
            float hlevel = (float)((Form)sender).Height / (float)(Convert.ToInt16(x[1]));
            ((Form)sender).Tag = ((Form)sender).Width.ToString() + "," + ((Form)sender).Height;

            foreach (Control con in ((Form)sender).Controls)
            {
                con.Scale(new SizeF(wlevel, hlevel));
            }
        }

        /// <summary>
        /// 缩放窗体
        /// </summary>
        /// <param name="frm"></param>
        public void AutoScale(Form frm)
        {
            // Saves the current size as the baseline and hooks SizeChanged, so each resize scales
            // controls by the new size over the last saved one and then resaves it.
            frm.Tag = frm.Width.ToString() + "," + frm.Height.ToString();
            frm.SizeChanged += new EventHandler(Form1_SizeChanged);
        }

        private void Form1_SizeChanged(object sender, EventArgs e)
        {
            try
            {
                tmp = ((Form)sender).Tag.ToString().Split(',');
                // Widths of 200 or less skip scaling and keep the old Tag, so the next larger size
                // is measured from the last size above 200. Any exception from parsing or scaling
                // is swallowed.
                if (((Form)sender).Width > 200)
                {
                    float wlevel = (float)((Form)sender).Width / (float)(Convert.ToInt16(tmp[0]));
                    float hlevel = (float)((Form)sender).Height / (float)(Convert.ToInt16(tmp[1]));
                    ((Form)sender).Tag = ((Form)sender).Width.ToString() + "," + ((Form)sender).Height;
                    foreach (Control con in ((Form)sender).Controls)
                    {
                        con.Scale(new SizeF(wlevel, hlevel));
                    }
                }
            }
            catch
            {
            }
        }

        private void pictureBox1_Click(object sender, EventArgs e)
        {

        }

        private void pictureBox1_MouseDown(object sender, MouseEventArgs e)
        {
            // The press position is the drag start that MouseUp subtracts from.
            startX = e.X;
            startY = e.Y;
        }

        private void pictureBox1_DoubleClick(object sender, EventArgs e)
        {

        }

        private void pictureBox1_MouseUp(object sender, MouseEventArgs e)
        {
            // Dragging left or up shows more of the right or bottom; offsets never go below 0, and
            // stay below the image size so at least one pixel column and row is shown.
            // Example: mapX 0, press at 300, release at 100 gives mapX 200.
            mapX = Math.Max(0, mapX + startX - e.X);
            mapY = Math.Max(0, mapY + startY - e.Y);
            Bitmap temp = Mainform.maps[pagenumber];
            mapX = Math.Min(mapX, temp.Width - 1);
            mapY = Math.Min(mapY, temp.Height - 1);

            int sizeX = Math.Max(0, temp.Width - mapX);
            int sizeY = Math.Max(0, temp.Height - mapY);

            // Clone returns a new bitmap each time, cut from the offset to the right and bottom
            // edges; the clone shown before it is released, a page of maps is not.
            Image shown = pictureBox1.Image;
            pictureBox1.Image = temp.Clone(new Rectangle(mapX, mapY, sizeX, sizeY), System.Drawing.Imaging.PixelFormat.Format24bppRgb);
            if (shown is Bitmap clone && !Mainform.maps.Contains(clone))
                clone.Dispose();
        }

        private void pictureBox1_MouseDoubleClick(object sender, MouseEventArgs e)
        {
            //我们如果想要实现点击进行切换我们应该拿到图片，因为他是连续图片而且每张图片只在一个pictureBox中显示所以我们可以考虑pictureBox
            //图片编号pagenumber
            if (e.X > 0.7 * this.Width && pagenumber < Mainform.maps.Count - 1)
            {
                pictureBox1.Image = Mainform.maps[pagenumber + 1];
                pagenumber++;
            }
            if (e.X < 0.3 * this.Width && pagenumber >= 1)
            {
                pictureBox1.Image = Mainform.maps[pagenumber - 1];
                pagenumber--;
            }
        }

        private void pictureBox1_MouseMove(object sender, MouseEventArgs e)
        {

        }

        private void 关闭ToolStripMenuItem_Click(object sender, EventArgs e)
        {
            // Hides instead of closing, so this form instance can be shown again.
            this.Hide();
        }

        private void 下一页ToolStripMenuItem_Click(object sender, EventArgs e)
        {
            // Same bounds as the double-click: no step past the last page or before the first.
            if (pagenumber < Mainform.maps.Count - 1)
            {
                pictureBox1.Image = Mainform.maps[pagenumber + 1];
                pagenumber++;
            }
        }

        private void 上一页ToolStripMenuItem_Click(object sender, EventArgs e)
        {
            if (pagenumber >= 1)
            {
                pictureBox1.Image = Mainform.maps[pagenumber - 1];
                pagenumber--;
            }
        }
        #region
        /// <summary> 
        /// 清理所有正在使用的资源。
        /// </summary>
        /// <param name="disposing">如果应释放托管资源，为 true；否则为 false。</param>
        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }
        #endregion

        /// <summary>
        /// pictureBox1 fills the borderless, maximized form; its context menu holds the close,
        /// next-page and previous-page items wired to the handlers above.
        /// </summary>
        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(PicForm));
            this.pictureBox1 = new System.Windows.Forms.PictureBox();
            this.contextMenuStrip1 = new System.Windows.Forms.ContextMenuStrip(this.components);
            this.关闭ToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.下一页ToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.上一页ToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            ((System.ComponentModel.ISupportInitialize)(this.pictureBox1)).BeginInit();
            this.contextMenuStrip1.SuspendLayout();
            this.SuspendLayout();
            // 
            // pictureBox1
            // 
            this.pictureBox1.ContextMenuStrip = this.contextMenuStrip1;
            this.pictureBox1.Dock = System.Windows.Forms.DockStyle.Fill;
            this.pictureBox1.Location = new System.Drawing.Point(0, 0);
            this.pictureBox1.Name = "pictureBox1";
            this.pictureBox1.Size = new System.Drawing.Size(860, 444);
            this.pictureBox1.TabIndex = 0;
            this.pictureBox1.TabStop = false;
            this.pictureBox1.DoubleClick += new System.EventHandler(this.pictureBox1_DoubleClick);
            this.pictureBox1.MouseDoubleClick += new System.Windows.Forms.MouseEventHandler(this.pictureBox1_MouseDoubleClick);
            this.pictureBox1.MouseDown += new System.Windows.Forms.MouseEventHandler(this.pictureBox1_MouseDown);
            this.pictureBox1.MouseMove += new System.Windows.Forms.MouseEventHandler(this.pictureBox1_MouseMove);
            this.pictureBox1.MouseUp += new System.Windows.Forms.MouseEventHandler(this.pictureBox1_MouseUp);
            // 
            // contextMenuStrip1
            // 
            this.contextMenuStrip1.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.关闭ToolStripMenuItem,
            this.下一页ToolStripMenuItem,
            this.上一页ToolStripMenuItem});
            this.contextMenuStrip1.Name = "contextMenuStrip1";
            this.contextMenuStrip1.Size = new System.Drawing.Size(153, 92);
            // 
            // 关闭ToolStripMenuItem
            // 
            this.关闭ToolStripMenuItem.Name = "关闭ToolStripMenuItem";
            this.关闭ToolStripMenuItem.Size = new System.Drawing.Size(152, 22);
            this.关闭ToolStripMenuItem.Text = "关闭";
            this.关闭ToolStripMenuItem.Click += new System.EventHandler(this.关闭ToolStripMenuItem_Click);
            // 
            // 下一页ToolStripMenuItem
            // 
            this.下一页ToolStripMenuItem.Name = "下一页ToolStripMenuItem";
            this.下一页ToolStripMenuItem.Size = new System.Drawing.Size(152, 22);
            this.下一页ToolStripMenuItem.Text = "下一页";
            this.下一页ToolStripMenuItem.Click += new System.EventHandler(this.下一页ToolStripMenuItem_Click);
            // 
            // 上一页ToolStripMenuItem
            // 
            this.上一页ToolStripMenuItem.Name = "上一页ToolStripMenuItem";
            this.上一页ToolStripMenuItem.Size = new System.Drawing.Size(152, 22);
            this.上一页ToolStripMenuItem.Text = "上一页";
            this.上一页ToolStripMenuItem.Click += new System.EventHandler(this.上一页ToolStripMenuItem_Click);
            // 
            // PicForm
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 12F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(860, 444);
            this.Controls.Add(this.pictureBox1);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.None;
            this.Icon = ((System.Drawing.Icon)(resources.GetObject("$this.Icon")));
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "PicForm";
            this.Text = "全屏浏览";
            this.WindowState = System.Windows.Forms.FormWindowState.Maximized;
            this.Load += new System.EventHandler(this.LoadForm);
            ((System.ComponentModel.ISupportInitialize)(this.pictureBox1)).EndInit();
            this.contextMenuStrip1.ResumeLayout(false);
            this.ResumeLayout(false);
        }
    }
}
