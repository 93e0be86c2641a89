/*
 * Main window that loads an order from an .xls file, packs its parts onto stock sheets of the
 * entered size, and shows, simulates, saves or exports the result. Opening an order replaces order
 * and clears packing and maps, so every later action works on one order's data. Packing fills
 * packing and maps together. Actions that need them go through the 有订单 or 已排样 guards first, and
 * saving actions then ask for a folder through 选择文件夹. Cutting simulation runs on a background
 * thread that hands each frame back to the UI thread through Invoke.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.IO;
using System.Threading;
using System.Windows.Forms;
using directPacking;
using DXFLibrary;

namespace 订单排样
{
    /// <summary>
    /// 主窗体：打开订单、排样、浏览、模拟切割与保存结果。
    /// </summary>
    public class Mainform : Form
    {
        private MenuStrip menuStrip1;
        private ToolStripMenuItem 打开订单ToolStripMenuItem;
        private ToolStripMenuItem 保存订单ToolStripMenuItem;
        private ToolStripMenuItem 开始排样ToolStripMenuItem;
        private ToolStripMenuItem 全屏浏览ToolStripMenuItem;
        private ToolStripMenuItem 模拟切割ToolStripMenuItem;
        private ToolStripMenuItem 保存排样图ToolStripMenuItem;
        private ToolStripMenuItem 保存条码ToolStripMenuItem;
        private ToolStripMenuItem 保存零件图ToolStripMenuItem;
        private ToolStripMenuItem 导出DXFToolStripMenuItem;
        private Panel panel1;
        private Label label1;
        private Label label2;
        private TextBox textBox1;
        private TextBox textBox2;
        private ProgressBar progressBar1;
        private PictureBox pictureBox1;
        private StatusStrip statusStrip1;
        private ToolStripStatusLabel toolStripStatusLabel1;

        /// <summary>
        /// 排样图，供全屏浏览翻页
        /// </summary>
        public static List<Bitmap> maps = new List<Bitmap>();
        /// <summary>
        /// Null until an order opens successfully; 有订单 blocks every order action while it is null.
        /// </summary>
        private Order order;
        /// <summary>
        /// Null until packing finishes, and reset whenever another order opens, so a layout from
        /// the old order can never be browsed, simulated or saved.
        /// </summary>
        private Packing packing;
        /// <summary>
        /// 上次选择的文件夹
        /// </summary>
        private string folder = "";

        public Mainform()
        {
            InitializeComponent();
        }

        private void 打开订单ToolStripMenuItem_Click(object sender, EventArgs e)
        {
            OpenFileDialog dialog = new OpenFileDialog();
            dialog.Filter = "订单文件 (*.xls)|*.xls";
            if (dialog.ShowDialog() != DialogResult.OK)
                return;
            // The order is read into a new object and assigned only after readFromExcel succeeds,
            // so a file that fails to read leaves the current order, layout and thumbnail
            // unchanged.
            Order newOrder = new Order();
            try
            {
                newOrder.readFromExcel(dialog.FileName);
            }
            catch (Exception)
            {
                MessageBox.Show("不是订单文件：" + dialog.FileName);
                return;
            }
            order = newOrder;
            // The previous layout and its images belong to the old order, so both are dropped
            // here.
            packing = null;
            maps = new List<Bitmap>();
            // Remembered so the folder dialog of a later save starts next to the order file.
            folder = Path.GetDirectoryName(dialog.FileName);
            // 每行4个零件，每格100像素
            Bitmap thumbnail = new Bitmap(450, (order.polygonList.Count + 3) / 4 * 100);
            // The thumbnail has four 100-pixel cells per row, so for example 9 parts give (9 + 3)
            // / 4 = 3 rows and a bitmap 300 pixels high.
            order.drawThumbnail(Graphics.FromImage(thumbnail));
            pictureBox1.Image = thumbnail;
            toolStripStatusLabel1.Text = order.orderName + "：零件数 " + order.polygonList.Count + "，总面积 " + order.sum_area() + " 平米";
        }

        private void 保存订单ToolStripMenuItem_Click(object sender, EventArgs e)
        {
            if (有订单() && 选择文件夹())
                order.writeToExcel(folder, true);
        }

        private void 开始排样ToolStripMenuItem_Click(object sender, EventArgs e)
        {
            if (!有订单())
                return;
            float width, height;
            // Both sizes must parse as float under the current culture and be positive. Otherwise
            // nothing is packed and the previous layout stays. The boxes default to 2440 and 1830.
            if (!float.TryParse(textBox1.Text, out width) || !float.TryParse(textBox2.Text, out height) || width <= 0 || height <= 0)
            {
                MessageBox.Show("原片宽度和高度必须是正数");
                return;
            }
            Stock stockType = new Stock(0, 0, width, height);
            Packing newPacking = new Packing(order, stockType);
            // Packing is refused outright if any single part cannot fit on the stock size.
            newPacking.exceedStockSize = order.exceedStock(stockType);
            if (newPacking.exceedStockSize)
            {
                MessageBox.Show("有零件大于原片，无法排样");
                return;
            }
            // getStock runs inside this click handler, so the message loop cannot paint until it
            // returns. Refresh repaints the bar at once for each reported count.
            progressBar1.Maximum = newPacking.repeat + 1;
            newPacking.onStockChange += count =>
            {
                progressBar1.Value = count;
                progressBar1.Refresh();
            };
            newPacking.getStock();
            // Assigned only after getStock returns, so a failure during packing leaves the old
            // layout in place.
            packing = newPacking;
            foreach (Stock s in packing.stocks)
                s.orderName = order.orderName;
            maps = packing.getPackingImage();
            // PicForm.pagenumber is a static page index shared with PicForm. Setting it to 0 makes
            // browsing and simulation start at the first stock.
            PicForm.pagenumber = 0;
            pictureBox1.Image = maps[0];
            toolStripStatusLabel1.Text = "原片数 " + packing.stocks.Count + "，利用率 " + Math.Round(100 * packing.getUsage(), 2) + "%";
        }

        private void 全屏浏览ToolStripMenuItem_Click(object sender, EventArgs e)
        {
            if (!已排样())
                return;
            PicForm form = new PicForm();
            // The same static page picks the image here and the stock that 模拟切割 simulates.
            form.pictureBox1.Image = maps[PicForm.pagenumber];
            form.AutoScale(form);
            form.Show();
        }

        private void 模拟切割ToolStripMenuItem_Click(object sender, EventArgs e)
        {
            if (!已排样())
                return;
            // Simulates the stock on the page currently selected in PicForm.
            Simulate simulate = new Simulate(packing.stocks[PicForm.pagenumber], true);
            // The view size is read here on the UI thread, because the inform handler runs on the
            // cutting thread and does not touch the control itself.
            Size view = pictureBox1.ClientSize;
            simulate.inform += map =>
            {
                // 在切割线程中按视图大小复制当前帧，再交给界面线程显示
                float ratio = Math.Min((float)view.Width / map.Width, (float)view.Height / map.Height);
                // The frame is scaled to fit the view while keeping its aspect ratio. For example,
                // a 2000×1000 map in an 800×600 view gives ratio min(0.4, 0.6) = 0.4 and an
                // 800×400 frame. Math.Max keeps each side at least 1 pixel.
                Bitmap frame = new Bitmap(map, Math.Max(1, (int)(map.Width * ratio)), Math.Max(1, (int)(map.Height * ratio)));
                // Invoke blocks the cutting thread until 显示帧 has run on the UI thread. Frames
                // produced after the form is disposed are not shown.
                if (!IsDisposed)
                    Invoke(new Action(() => 显示帧(frame)));
            };
            Thread thread = new Thread(simulate.draw);
            // As a background thread, the simulation does not keep the process alive after the
            // main form closes.
            thread.IsBackground = true;
            thread.Start();
        }

        /// <summary>
        /// Swaps in a simulation frame and disposes the image it replaces. Layout images in maps
        /// are kept, because browsing still needs them.
        /// </summary>
        private void 显示帧(Bitmap frame)
        {
            Image old = pictureBox1.Image;
            pictureBox1.Image = frame;
            if (old != null && !maps.Contains((Bitmap)old))
                old.Dispose();
        }

        private void 保存排样图ToolStripMenuItem_Click(object sender, EventArgs e)
        {
            if (已排样() && 选择文件夹())
                packing.savePackingPNG(folder);
        }

        private void 保存条码ToolStripMenuItem_Click(object sender, EventArgs e)
        {
            if (!已排样() || !选择文件夹())
                return;
            List<Bitmap> images = packing.getBarcodeImage();
            // Barcodes are saved as 1.png, 2.png and so on, in the order getBarcodeImage returns
            // them, replacing any files of the same name.
            for (int i = 0; i < images.Count; i++)
                images[i].Save(Path.Combine(folder, (i + 1) + ".png"));
        }

        private void 保存零件图ToolStripMenuItem_Click(object sender, EventArgs e)
        {
            if (有订单() && 选择文件夹())
                order.savePolygonPNG(folder);
        }

        private void 导出DXFToolStripMenuItem_Click(object sender, EventArgs e)
        {
            if (!已排样() || !选择文件夹())
                return;
            // Writes one DXF file per stock, named by its stockNumber, with each cut line as a
            // LINE on layer "0". Writer opens the file with FileMode.Create, so an existing file
            // is replaced.
            foreach (Stock s in packing.stocks)
            {
                Document doc = new Document();
                foreach (CutLine line in s.getCutlines())
                    doc.add(new DXFLibrary.Line("0", line.start.X, line.start.Y, line.end.X, line.end.Y));
                Writer.Write(doc, Path.Combine(folder, s.stockNumber + ".dxf"));
            }
        }

        /// <summary>
        /// Shows a prompt and returns false while no order is open, so callers simply stop.
        /// </summary>
        private bool 有订单()
        {
            if (order == null)
                MessageBox.Show("请先打开订单");
            return order != null;
        }

        /// <summary>
        /// Shows a prompt and returns false until a packing has finished, so callers simply stop.
        /// </summary>
        private bool 已排样()
        {
            if (packing == null)
                MessageBox.Show("请先排样");
            return packing != null;
        }

        /// <summary>
        /// Starts in the last folder used. A cancelled dialog returns false and the caller saves
        /// nothing; only on OK is the new folder remembered.
        /// </summary>
        private bool 选择文件夹()
        {
            FolderBrowserDialog dialog = new FolderBrowserDialog();
            dialog.SelectedPath = folder;
            if (dialog.ShowDialog() != DialogResult.OK)
                return false;
            folder = dialog.SelectedPath;
            return true;
        }

        /// <summary>
        /// Builds the menu, the top panel with the stock width and height boxes and the progress
        /// bar, the zoomed picture box and the status strip. pictureBox1 is added to Controls first
        /// because docking is laid out from the last added control, so its Fill takes only the
        /// space the menu, panel and status strip leave.
        /// </summary>
        private void InitializeComponent()
        {
            this.menuStrip1 = new System.Windows.Forms.MenuStrip();
            this.打开订单ToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.保存订单ToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.开始排样ToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.全屏浏览ToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.模拟切割ToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.保存排样图ToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.保存条码ToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.保存零件图ToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.导出DXFToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.panel1 = new System.Windows.Forms.Panel();
            this.label1 = new System.Windows.Forms.Label();
            this.label2 = new System.Windows.Forms.Label();
            this.textBox1 = new System.Windows.Forms.TextBox();
            this.textBox2 = new System.Windows.Forms.TextBox();
            this.progressBar1 = new System.Windows.Forms.ProgressBar();
            this.pictureBox1 = new System.Windows.Forms.PictureBox();
            this.statusStrip1 = new System.Windows.Forms.StatusStrip();
            this.toolStripStatusLabel1 = new System.Windows.Forms.ToolStripStatusLabel();
            this.menuStrip1.SuspendLayout();
            this.panel1.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.pictureBox1)).BeginInit();
            this.statusStrip1.SuspendLayout();
            this.SuspendLayout();
            // 
            // menuStrip1
            // 
            this.menuStrip1.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.打开订单ToolStripMenuItem,
            this.保存订单ToolStripMenuItem,
            this.开始排样ToolStripMenuItem,
            this.全屏浏览ToolStripMenuItem,
            this.模拟切割ToolStripMenuItem,
            this.保存排样图ToolStripMenuItem,
            this.保存条码ToolStripMenuItem,
            this.保存零件图ToolStripMenuItem,
            this.导出DXFToolStripMenuItem});
            this.menuStrip1.Location = new System.Drawing.Point(0, 0);
            this.menuStrip1.Name = "menuStrip1";
            this.menuStrip1.Size = new System.Drawing.Size(984, 25);
            this.menuStrip1.TabIndex = 0;
            // 
            // 打开订单ToolStripMenuItem
            // 
            this.打开订单ToolStripMenuItem.Name = "打开订单ToolStripMenuItem";
            this.打开订单ToolStripMenuItem.Text = "打开订单";
            this.打开订单ToolStripMenuItem.Click += new System.EventHandler(this.打开订单ToolStripMenuItem_Click);
            // 
            // 保存订单ToolStripMenuItem
            // 
            this.保存订单ToolStripMenuItem.Name = "保存订单ToolStripMenuItem";
            this.保存订单ToolStripMenuItem.Text = "保存订单";
            this.保存订单ToolStripMenuItem.Click += new System.EventHandler(this.保存订单ToolStripMenuItem_Click);
            // 
            // 开始排样ToolStripMenuItem
            // 
            this.开始排样ToolStripMenuItem.Name = "开始排样ToolStripMenuItem";
            this.开始排样ToolStripMenuItem.Text = "开始排样";
            this.开始排样ToolStripMenuItem.Click += new System.EventHandler(this.开始排样ToolStripMenuItem_Click);
            // 
            // 全屏浏览ToolStripMenuItem
            // 
            this.全屏浏览ToolStripMenuItem.Name = "全屏浏览ToolStripMenuItem";
            this.全屏浏览ToolStripMenuItem.Text = "全屏浏览";
            this.全屏浏览ToolStripMenuItem.Click += new System.EventHandler(this.全屏浏览ToolStripMenuItem_Click);
            // 
            // 模拟切割ToolStripMenuItem
            // 
            this.模拟切割ToolStripMenuItem.Name = "模拟切割ToolStripMenuItem";
            this.模拟切割ToolStripMenuItem.Text = "模拟切割";
            this.模拟切割ToolStripMenuItem.Click += new System.EventHandler(this.模拟切割ToolStripMenuItem_Click);
            // 
            // 保存排样图ToolStripMenuItem
            // 
            this.保存排样图ToolStripMenuItem.Name = "保存排样图ToolStripMenuItem";
            this.保存排样图ToolStripMenuItem.Text = "保存排样图";
            this.保存排样图ToolStripMenuItem.Click += new System.EventHandler(this.保存排样图ToolStripMenuItem_Click);
            // 
            // 保存条码ToolStripMenuItem
            // 
            this.保存条码ToolStripMenuItem.Name = "保存条码ToolStripMenuItem";
            this.保存条码ToolStripMenuItem.Text = "保存条码";
            this.保存条码ToolStripMenuItem.Click += new System.EventHandler(this.保存条码ToolStripMenuItem_Click);
            // 
            // 保存零件图ToolStripMenuItem
            // 
            this.保存零件图ToolStripMenuItem.Name = "保存零件图ToolStripMenuItem";
            this.保存零件图ToolStripMenuItem.Text = "保存零件图";
            this.保存零件图ToolStripMenuItem.Click += new System.EventHandler(this.保存零件图ToolStripMenuItem_Click);
            // 
            // 导出DXFToolStripMenuItem
            // 
            this.导出DXFToolStripMenuItem.Name = "导出DXFToolStripMenuItem";
            this.导出DXFToolStripMenuItem.Text = "导出DXF";
            this.导出DXFToolStripMenuItem.Click += new System.EventHandler(this.导出DXFToolStripMenuItem_Click);
            // 
            // panel1
            // 
            this.panel1.Controls.Add(this.label1);
            this.panel1.Controls.Add(this.textBox1);
            this.panel1.Controls.Add(this.label2);
            this.panel1.Controls.Add(this.textBox2);
            this.panel1.Controls.Add(this.progressBar1);
            this.panel1.Dock = System.Windows.Forms.DockStyle.Top;
            this.panel1.Location = new System.Drawing.Point(0, 25);
            this.panel1.Name = "panel1";
            this.panel1.Size = new System.Drawing.Size(984, 32);
            this.panel1.TabIndex = 1;
            // 
            // label1
            // 
            this.label1.AutoSize = true;
            this.label1.Location = new System.Drawing.Point(12, 9);
            this.label1.Name = "label1";
            this.label1.Text = "原片宽度";
            // 
            // textBox1
            // 
            this.textBox1.Location = new System.Drawing.Point(80, 5);
            this.textBox1.Name = "textBox1";
            this.textBox1.Size = new System.Drawing.Size(70, 21);
            this.textBox1.TabIndex = 0;
            this.textBox1.Text = "2440";
            // 
            // label2
            // 
            this.label2.AutoSize = true;
            this.label2.Location = new System.Drawing.Point(170, 9);
            this.label2.Name = "label2";
            this.label2.Text = "原片高度";
            // 
            // textBox2
            // 
            this.textBox2.Location = new System.Drawing.Point(238, 5);
            this.textBox2.Name = "textBox2";
            this.textBox2.Size = new System.Drawing.Size(70, 21);
            this.textBox2.TabIndex = 1;
            this.textBox2.Text = "1830";
            // 
            // progressBar1
            // 
            this.progressBar1.Location = new System.Drawing.Point(330, 5);
            this.progressBar1.Name = "progressBar1";
            this.progressBar1.Size = new System.Drawing.Size(300, 21);
            this.progressBar1.TabIndex = 2;
            // 
            // pictureBox1
            // 
            this.pictureBox1.BackColor = System.Drawing.Color.Black;
            this.pictureBox1.Dock = System.Windows.Forms.DockStyle.Fill;
            this.pictureBox1.Name = "pictureBox1";
            this.pictureBox1.SizeMode = System.Windows.Forms.PictureBoxSizeMode.Zoom;
            this.pictureBox1.TabStop = false;
            // 
            // statusStrip1
            // 
            this.statusStrip1.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.toolStripStatusLabel1});
            this.statusStrip1.Name = "statusStrip1";
            // 
            // toolStripStatusLabel1
            // 
            this.toolStripStatusLabel1.Name = "toolStripStatusLabel1";
            this.toolStripStatusLabel1.Text = "请打开订单";
            // 
            // Mainform
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 12F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(984, 661);
            this.Controls.Add(this.pictureBox1);
            this.Controls.Add(this.panel1);
            this.Controls.Add(this.menuStrip1);
            this.Controls.Add(this.statusStrip1);
            this.MainMenuStrip = this.menuStrip1;
            this.Name = "Mainform";
            this.Text = "订单排样";
            this.menuStrip1.ResumeLayout(false);
            this.menuStrip1.PerformLayout();
            this.panel1.ResumeLayout(false);
            this.panel1.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.pictureBox1)).EndInit();
            this.statusStrip1.ResumeLayout(false);
            this.statusStrip1.PerformLayout();
            this.ResumeLayout(false);
            this.PerformLayout();
        }
    }
}
