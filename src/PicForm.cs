/*
 * An MDI child form that shows one image, keeps an undo/redo list of bitmaps, and lets the user
 * drag a rectangle, ellipse or free-form selection over the image. LoadImage reads a file and
 * shrinks it by a power of two to fit the parent. It then assigns Image, which resizes the form
 * and has PicForm_Resize draw a 32 bpp copy scaled to the client area. Undo and Redo move m_index
 * and assign Image again, and AddToHistory drops any redo entries before appending. The mouse
 * handlers read Mainform.SelectType: press records the start, each move redraws a reversible
 * preview in screen coordinates, and release raises SelectionCompleted with the shape in
 * picture-box coordinates.
 */
using System;
using System.IO;
using System.Drawing;
using System.Drawing.Drawing2D;
using System.Collections.Generic;
using System.ComponentModel;
using System.Windows.Forms;
using NComputerVision;
namespace NComputerVision.TestApp
{
    /// <summary>
    /// The parent must be a Mainform, because the mouse handlers reach SelectType through the cast
    /// in the Mainform property, and LoadImage reads the parent's client size.
    /// </summary>
    public class PicForm : Form
    {
        /// <summary>
        /// 当前历史（undo/redo）序号
        /// </summary>
        int m_index;       // index for History list
        /// <summary>
        /// 历史（undo/redo）图像列表
        /// </summary>
        List<Bitmap> m_history; // History list
        /// <summary>
        /// 当前图像
        /// </summary>
        Bitmap m_bmp;      // current pic
        /// <summary>
        /// 鼠标是否在按下状态
        /// </summary>
        bool m_bPenDown;
        /// <summary>
        /// 记录原来的鼠标样式
        /// </summary>
        Cursor m_temp;
        /// <summary>
        /// 选择区域结束时触发的事件
        /// </summary>
        public event SelectionCompletedHandler SelectionCompleted;
        /// <summary>
        /// 绘制矩形等区域的画笔
        /// </summary>
        Pen m_pen;         // Pen used to rect
        /// <summary>
        /// 按下鼠标时的起始点
        /// </summary>
        Point m_ptOriginal;
        /// <summary>
        /// 鼠标上一次的位置
        /// </summary>
        Point m_ptLast;
        /// <summary>
        /// 鼠标当前的位置
        /// </summary>
        Point m_ptCurrent;
        /// <summary>
        /// 自由形状的轮廓
        /// </summary>
        List<Point> m_contour;

        /// <summary>
        /// 获取或设置当前图像
        /// </summary>
        public Bitmap Image
        {
            get { return m_bmp; }
            set
            {
                // m_bmp and picBox.Image must be set before ClientSize, because resizing raises
                // Resize, which redraws m_bmp at the new client size. m_bmp keeps the unscaled
                // bitmap, and a null value throws at value.Size.
                m_bmp = value;
                picBox.Image = value;
                this.ClientSize = value.Size;
                // Under Mono a 24 bpp bitmap drawn unscaled in the picture box stays blank, so the
                // box always shows the 32 bpp copy that PicForm_Resize makes, at any size.
                PicForm_Resize(this, EventArgs.Empty);
            }
        }
        /// <summary>
        /// 历史（undo/redo）当前序号
        /// </summary>
        public int Index
        {
            get { return m_index; }
        }
        /// <summary>
        /// 历史（undo/redo）列表
        /// </summary>
        public List<Bitmap> History
        {
            get { return m_history; }
        }
        /// <summary>
        /// 父窗体
        /// </summary>
        public Mainform Mainform
        {
            // The cast throws InvalidCastException when the MDI parent is some other form type,
            // and yields null when there is no parent.
            get { return (Mainform)this.MdiParent; }
        }
        public PicForm(Form parent)
        {
            InitializeComponent();

            // This has to be set here, before LoadImage runs, because LoadImage scales against
            // MdiParent.ClientSize.
            this.MdiParent = parent;
            m_history = new List<Bitmap>();
            m_contour = new List<Point>();
            m_bPenDown = false;
            m_pen = new Pen(Color.Red);
            m_pen.DashStyle = DashStyle.Dash;
        }
        /// <summary>
        /// 从图像文件中加载图像
        /// </summary>
        /// <param name="fileName"></param>
        public void LoadImage(string fileName)
        {
            // GDI+ keeps the file open while a Bitmap loaded from it lives. Copying into a new
            // bitmap and disposing bmp2 releases the file.
            Bitmap bmp2 = new Bitmap(fileName);
            // Capping the rate at 1 means images are only ever shrunk. For example, a parent of
            // 800x600 and an image of 2000x1000 give a rate of 0.25, so the image becomes 500x250.
            double rate = CalcRate(this.MdiParent.ClientSize, new Size(bmp2.Width, bmp2.Height));
            if (rate > 1)
                rate = 1;
            // The casts truncate, so a 1001-pixel width at rate 0.25 becomes 250.
            int width = (int)(bmp2.Width * rate);
            int height = (int)(bmp2.Height * rate);
            Bitmap bmp = new Bitmap(width, height, System.Drawing.Imaging.PixelFormat.Format24bppRgb);
            Graphics g = Graphics.FromImage(bmp);
            g.InterpolationMode = InterpolationMode.HighQualityBicubic;
            g.DrawImage(bmp2, new Rectangle(0, 0, width, height), new Rectangle(0, 0, bmp2.Width, bmp2.Height), GraphicsUnit.Pixel);
            g.Dispose();
            bmp2.Dispose();
            this.Text = Path.GetFileName(fileName);
            this.Image = bmp;
            // This assumes the history is empty, so the appended bitmap is entry 0. A form that
            // already has entries would leave m_index pointing at an older image.
            m_index = 0;
            m_history.Add(bmp);
        }
        /// <summary>
        /// 计算缩放比例
        /// </summary>
        /// <param name="clientSize"></param>
        /// <param name="imageSize"></param>
        /// <returns></returns>
        double CalcRate(Size clientSize, Size imageSize)
        {
            // Returns the largest power of two not above the smaller of the two axis ratios. With
            // ratios 0.4 and 0.6 the smaller is 0.4, log2(0.4) is about -1.32, the floor is -2,
            // and the result is 2^-2 = 0.25.
            double rate;
            double rate1 = 1.0 * clientSize.Width / imageSize.Width;
            double rate2 = 1.0 * clientSize.Height / imageSize.Height;
            rate = rate1 <= rate2 ? rate1 : rate2;
            int index = (int)Math.Floor(Math.Log(rate) / Math.Log(2));
            // exp(index·ln 2) equals 2^index, apart from floating-point rounding.
            return Math.Exp(index * Math.Log(2));
        }
        /// <summary>
        /// 图像子窗体大小改变时的响应代码
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        void PicForm_Resize(object sender, EventArgs e)
        {
            // Minimizing can give a zero client size. The check skips drawing then, because
            // constructing a Bitmap with a zero dimension throws.
            int width = this.ClientSize.Width, height = this.ClientSize.Height;
            if (picBox.Image != null && width != 0 && height != 0)
            {
                // Each resize draws the unscaled m_bmp, not the copy that picBox shows now.
                Bitmap bmp1 = m_bmp, old = (Bitmap)picBox.Image;
                Bitmap bmp = new Bitmap(width, height, System.Drawing.Imaging.PixelFormat.Format32bppRgb);
                Graphics g = Graphics.FromImage(bmp);
                g.InterpolationMode = InterpolationMode.HighQualityBicubic;
                g.DrawImage(bmp1, new Rectangle(0, 0, width, height), new Rectangle(0, 0, bmp1.Width, bmp1.Height), GraphicsUnit.Pixel);
                g.Dispose();
                picBox.Image = bmp;
                // The copy being replaced is disposed unless it is m_bmp itself. That happens on
                // the first resize after Image is set, and m_bmp must survive because it is also
                // held in the history.
                if (old != m_bmp)
                    old.Dispose();
            }
        }
        /// <summary>
        /// 撤消一步操作
        /// </summary>
        public void Undo()
        {
            // At the first entry the index stays put, but the image is still reassigned, which
            // reruns the resize drawing.
            if (m_index > 0)
                m_index--;
            // Throws ArgumentOutOfRangeException when the history is empty, for example before
            // LoadImage has run.
            this.Image = m_history[m_index];
        }
        /// <summary>
        /// 重做一步操作
        /// </summary>
        public void Redo()
        {
            // At the last entry the index stays put and the same image is shown again.
            if (m_index < m_history.Count - 1)
                m_index++;
            this.Image = m_history[m_index];
        }
        /// <summary>
        /// 向历史（undo/redo）列表添加图像
        /// </summary>
        /// <param name="newBmp">待添加的图像</param>
        public void AddToHistory(Bitmap newBmp)
        {
            if (null != newBmp)
            {
                // 当前不是最后一幅图像，中间插入，则自动把当前位置后面的图像自动清除
                if (m_history.Count > 0 && m_index != m_history.Count - 1)
                {
                    // For example, with 5 entries and m_index 2, this removes entries 3 and 4, and
                    // the new bitmap then becomes entry 3.
                    m_history.RemoveRange(m_index + 1, m_history.Count - 1 - m_index);
                }
                m_history.Add(newBmp);
                // Only the list and the index change here; the caller shows the new bitmap by
                // assigning Image.
                m_index = m_history.Count - 1;
            }
        }
        /// <summary>
        /// 按下鼠标建响应代码
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        void picBox_MouseDown(object sender, MouseEventArgs e)
        {
            // MouseMove draws only while this is true, so moving the mouse with no button pressed
            // leaves the image untouched.
            m_bPenDown = true;
            // 切换成十字叉光标样式
            m_temp = this.Cursor;
            this.Cursor = Cursors.Cross;

            // Cleared on every press, so each free-form selection holds only the points of the
            // current drag.
            m_contour.Clear();
            switch (this.Mainform.SelectType)
            {
                case SelectType.RectangleSelect:
                case SelectType.EllipseSelect:
                    {
                        m_ptOriginal.X = e.X;
                        m_ptOriginal.Y = e.Y;
                        // A click with no move ends where it began.
                        m_ptCurrent = m_ptOriginal;
                        // -1 marks that no preview has been drawn yet, so the first move has no
                        // earlier frame to erase.
                        m_ptLast.X = m_ptLast.Y = -1;
                        break;
                    }
                case SelectType.FreeFormSelect:
                    {
                        // The press point starts the contour. m_ptCurrent is not set until the
                        // first move.
                        m_contour.Add(new Point(e.X, e.Y));
                        m_ptOriginal.X = e.X;
                        m_ptOriginal.Y = e.Y;
                        m_ptLast.X = m_ptLast.Y = -1;
                        break;
                    }
            }
        }
        /// <summary>
        /// 鼠标移动的响应代码
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        void picBox_MouseMove(object sender, MouseEventArgs e)
        {
            switch (this.Mainform.SelectType)
            {
                case SelectType.RectangleSelect:
                    {
                        if (m_bPenDown)
                        {
                            m_ptCurrent.X = e.X;
                            m_ptCurrent.Y = e.Y;
                            DrawRectangle();
                            // Storing the point after drawing lets the next move erase exactly
                            // this frame.
                            m_ptLast = m_ptCurrent;
                        }
                        break;
                    }
                case SelectType.EllipseSelect:
                    {
                        if (m_bPenDown)
                        {
                            m_ptCurrent.X = e.X;
                            m_ptCurrent.Y = e.Y;
                            DrawEllipse();
                            m_ptLast = m_ptCurrent;
                        }
                        break;
                    }

                case SelectType.FreeFormSelect:
                    {
                        if (m_bPenDown)
                        {
                            m_ptCurrent.X = e.X;
                            m_ptCurrent.Y = e.Y;
                            // Every move point is appended, so the contour's density follows how
                            // fast the mouse moves.
                            m_contour.Add(new Point(e.X, e.Y));
                            DrawContour();
                            m_ptLast = m_ptCurrent;
                        }
                        break;
                    }
            }
        }
        /// <summary>
        /// 鼠标放开的响应代码
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        void picBox_MouseUp(object sender, MouseEventArgs e)
        {
            m_bPenDown = false;
            this.Cursor = m_temp;

            switch (this.Mainform.SelectType)
            {
                case SelectType.RectangleSelect:
                    {
                        // The rectangle is built from picture-box coordinates, not screen
                        // coordinates, so receivers can map it straight onto the shown bitmap.
                        SelectionCompleted(this, new RectangleSelectionCompletedArgs(CreateRectanglePure(m_ptOriginal, m_ptCurrent)));
                        break;
                    }
                case SelectType.EllipseSelect:
                    {
                        // The circle inscribed in the dragged frame.
                        Rectangle rect = CreateRectanglePure(m_ptOriginal, m_ptCurrent);
                        // Integer division throughout. For example, rect (10,20,40,30) gives
                        // centre (30,35) and radius min(40,30)/2 = 15.
                        SelectionCompleted(this, new EllipseSelectionCompletedArgs(rect.X + rect.Width / 2, rect.Y + rect.Height / 2, Math.Min(rect.Width, rect.Height) / 2));
                        break;
                    }
                case SelectType.FreeFormSelect:
                    {
                        // The list holds the press point followed by every point recorded while
                        // moving.
                        SelectionCompleted(this, new FreeFormSelectionCompletedArgs(m_contour));
                        break;
                    }

            }
        }
        /// <summary>
        /// 根据两个点创建一个矩形
        /// </summary>
        /// <param name="p1"></param>
        /// <param name="p2"></param>
        /// <returns></returns>
        Rectangle CreateRectangle(Point p1, Point p2)
        {
            // The points are converted to screen coordinates because
            // ControlPaint.DrawReversibleFrame draws in screen coordinates. picBox fills the form
            // from (0,0), so its coordinates equal the form's client coordinates.
            Rectangle rect = new Rectangle();
            p1 = this.PointToScreen(p1);
            p2 = this.PointToScreen(p2);
            // Choosing the smaller coordinate as the origin keeps the width and height
            // non-negative whatever the drag direction. For example, p1 (50,10) and p2 (20,40)
            // give X 20, W 30, Y 10, H 30.
            if (p1.X < p2.X)
            {
                rect.X = p1.X;
                rect.Width = p2.X - p1.X;
            }
            else
            {
                rect.X = p2.X;
                rect.Width = p1.X - p2.X;
            }
            if (p1.Y < p2.Y)
            {
                rect.Y = p1.Y;
                rect.Height = p2.Y - p1.Y;
            }
            else
            {
                rect.Y = p2.Y;
                rect.Height = p1.Y - p2.Y;
            }
            return rect;
        }
        /// <summary>
        /// 根据两个点创建一个矩形
        /// </summary>
        /// <param name="p1"></param>
        /// <param name="p2"></param>
        /// <returns></returns>
        Rectangle CreateRectanglePure(Point p1, Point p2)
        {
            // Same normalization as CreateRectangle, but without the screen conversion; used for
            // the data handed to SelectionCompleted.
            Rectangle rect = new Rectangle();
            if (p1.X < p2.X)
            {
                rect.X = p1.X;
                rect.Width = p2.X - p1.X;
            }
            else
            {
                rect.X = p2.X;
                rect.Width = p1.X - p2.X;
            }
            if (p1.Y < p2.Y)
            {
                rect.Y = p1.Y;
                rect.Height = p2.Y - p1.Y;
            }
            else
            {
                rect.Y = p2.Y;
                rect.Height = p1.Y - p2.Y;
            }
            return rect;
        }
        /// <summary>
        /// 绘制矩形
        /// </summary>
        void DrawRectangle()
        {
            Graphics g = picBox.CreateGraphics();
            if (m_ptLast.X != -1)
            {
                // Drawing the same reversible frame a second time restores the pixels underneath,
                // so this erases the frame drawn on the previous move.
                ControlPaint.DrawReversibleFrame(CreateRectangle(m_ptOriginal, m_ptLast), Color.Gray, FrameStyle.Dashed);
            }
            // The new frame stays on screen until the next move redraws it.
            ControlPaint.DrawReversibleFrame(CreateRectangle(m_ptOriginal, m_ptCurrent), Color.Gray, FrameStyle.Dashed);
            g.Dispose();
        }
        /// <summary>
        /// 绘制椭圆形
        /// </summary>
        void DrawEllipse()
        {
            // Ellipse mode previews its bounding box with the same dashed frame as rectangle mode;
            // no ellipse is drawn.
            Graphics g = picBox.CreateGraphics();
            if (m_ptLast.X != -1)
            {
                ControlPaint.DrawReversibleFrame(CreateRectangle(m_ptOriginal, m_ptLast), Color.Gray, FrameStyle.Dashed);
            }
            ControlPaint.DrawReversibleFrame(CreateRectangle(m_ptOriginal, m_ptCurrent), Color.Gray, FrameStyle.Dashed);
            g.Dispose();
        }
        /// <summary>
        /// 绘制轮廓
        /// </summary>
        void DrawContour()
        {
            // Only the newest segment is drawn. Earlier segments are never drawn a second time, so
            // the whole path stays visible.
            Graphics g = picBox.CreateGraphics();
            Point pt1 = this.PointToScreen(m_ptLast);
            Point pt2 = this.PointToScreen(m_ptCurrent);
            // On the first move after a press, m_ptLast is still -1, so no segment is drawn for
            // that move.
            if (m_ptLast.X != -1)
            {
                ControlPaint.DrawReversibleLine(pt1, pt2, Color.Gray);
            }
            g.Dispose();
        }

        protected override void Dispose(bool disposing)
        {
            if (disposing && components != null)
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        /// <summary>
        /// Wires the three mouse handlers to picBox and the Resize handler to the form. With the
        /// FixedSingle border the user cannot drag-resize the form, so Resize comes from the
        /// ClientSize set in the Image setter or from minimizing and restoring.
        /// </summary>
        void InitializeComponent()
        {
            this.picBox = new System.Windows.Forms.PictureBox();
            ((System.ComponentModel.ISupportInitialize)(this.picBox)).BeginInit();
            this.SuspendLayout();
            // 
            // picBox
            // 
            this.picBox.Dock = System.Windows.Forms.DockStyle.Fill;
            this.picBox.Location = new System.Drawing.Point(0, 0);
            this.picBox.Name = "picBox";
            this.picBox.Size = new System.Drawing.Size(294, 298);
            this.picBox.TabIndex = 0;
            this.picBox.TabStop = false;
            this.picBox.MouseMove += new System.Windows.Forms.MouseEventHandler(this.picBox_MouseMove);
            this.picBox.MouseDown += new System.Windows.Forms.MouseEventHandler(this.picBox_MouseDown);
            this.picBox.MouseUp += new System.Windows.Forms.MouseEventHandler(this.picBox_MouseUp);
            // 
            // PicForm
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(294, 298);
            this.Controls.Add(this.picBox);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedSingle;
            this.Name = "PicForm";
            this.ShowIcon = false;
            this.ShowInTaskbar = false;
            this.Text = "PicForm";
            this.Resize += new System.EventHandler(this.PicForm_Resize);
            ((System.ComponentModel.ISupportInitialize)(this.picBox)).EndInit();
            this.ResumeLayout(false);

        }
        /// <summary>
        /// Nothing in this class assigns components, so Dispose skips it.
        /// </summary>
        private System.ComponentModel.IContainer components = null;
        private PictureBox picBox;
    }
}
