/*
 * A Windows Forms dialog that shows two intensity charts side by side, one across the image's X
 * axis and one down its Y axis. Callers pass whole-image distributions through IntensityDistX and
 * IntensityDistY, and the pixel matrix through Matrix. Each checkbox switches its chart between
 * the stored whole distribution and the values of one scan line, which the matching track bar
 * selects. Matrix must be set before either checkbox is ticked, because the per-line code reads
 * m_mat and the buffers that Matrix allocates.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;

namespace NComputerVision.TestApp.Dialogs
{
    /// <summary>
    /// 濃淡値の分布を表示するダイアログ
    /// </summary>
    public class IntensityDistDlg : Form
    {
        private HistCtrl histCtrlX;
        private HistCtrl histCtrlY;
        private System.Windows.Forms.Label label1;
        private System.Windows.Forms.Label label2;
        private System.Windows.Forms.Button btnClose;
        private System.Windows.Forms.CheckBox cbXaxisPerScanLine;
        private System.Windows.Forms.TrackBar tbXaxis_Yvalue;
        private System.Windows.Forms.TrackBar tbYaxis_Xvalue;
        private CheckBox cbYaxisPerScanLine;

        /// <summary>
        /// Indexed as [x][y]: the outer array holds columns across the width, and each inner array
        /// holds one column's rows.
        /// </summary>
        private int[][] m_mat;  //画像データ
        private int m_width;    //画像の幅
        private int m_height;   //画像の高さ
        /// <summary>
        /// Buffers that Matrix sizes once and each scan-line move fills again; the same array
        /// reference is passed to the chart every time.
        /// </summary>
        private double[] m_intDistPerLineX;  //横軸のNライン目の分布
        private double[] m_intDistPerLineY;  //縦軸のNライン目の分布
        /// <summary>
        /// Kept so that unticking a checkbox can put the whole-image distribution back on the
        /// chart.
        /// </summary>
        private double[] m_intDistWholeX;  //横軸の全体分布
        private double[] m_intDistWholeY;  //縦軸の全体分布

        /// <summary>
        /// リソースを解放する
        /// </summary>
        /// <param name="disposing"></param>
        protected override void Dispose( bool disposing )
        {
            if( disposing && (components != null) )
            {
                components.Dispose();
            }
            base.Dispose( disposing );
        }

        /// <summary>
        /// 初期化処理
        /// </summary>
        private void InitializeComponent()
        {
            this.label1 = new System.Windows.Forms.Label();
            this.label2 = new System.Windows.Forms.Label();
            this.btnClose = new System.Windows.Forms.Button();
            this.cbXaxisPerScanLine = new System.Windows.Forms.CheckBox();
            this.tbXaxis_Yvalue = new System.Windows.Forms.TrackBar();
            this.tbYaxis_Xvalue = new System.Windows.Forms.TrackBar();
            this.cbYaxisPerScanLine = new System.Windows.Forms.CheckBox();
            this.histCtrlY = new NComputerVision.TestApp.Dialogs.HistCtrl();
            this.histCtrlX = new NComputerVision.TestApp.Dialogs.HistCtrl();
            ((System.ComponentModel.ISupportInitialize)(this.tbXaxis_Yvalue)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.tbYaxis_Xvalue)).BeginInit();
            this.SuspendLayout();
            // 
            // label1
            // 
            this.label1.AutoSize = true;
            this.label1.Location = new System.Drawing.Point(10, 17);
            this.label1.Name = "label1";
            this.label1.Size = new System.Drawing.Size(42, 14);
            this.label1.TabIndex = 2;
            this.label1.Text = "X-axis:";
            // 
            // label2
            // 
            this.label2.AutoSize = true;
            this.label2.Location = new System.Drawing.Point(294, 17);
            this.label2.Name = "label2";
            this.label2.Size = new System.Drawing.Size(42, 14);
            this.label2.TabIndex = 3;
            this.label2.Text = "Y-axis:";
            // 
            // btnClose
            // 
            this.btnClose.Location = new System.Drawing.Point(479, 402);
            this.btnClose.Name = "btnClose";
            this.btnClose.Size = new System.Drawing.Size(75, 23);
            this.btnClose.TabIndex = 4;
            this.btnClose.Text = "Close";
            this.btnClose.UseVisualStyleBackColor = true;
            this.btnClose.Click += new System.EventHandler(this.btnClose_Click);
            // 
            // cbXaxisPerScanLine
            // 
            this.cbXaxisPerScanLine.AutoSize = true;
            this.cbXaxisPerScanLine.Location = new System.Drawing.Point(13, 314);
            this.cbXaxisPerScanLine.Name = "cbXaxisPerScanLine";
            this.cbXaxisPerScanLine.Size = new System.Drawing.Size(97, 18);
            this.cbXaxisPerScanLine.TabIndex = 5;
            this.cbXaxisPerScanLine.Text = "Per Scan Line";
            this.cbXaxisPerScanLine.UseVisualStyleBackColor = true;
            this.cbXaxisPerScanLine.CheckedChanged += new System.EventHandler(this.cbXaxisPerScanLine_CheckedChanged);
            // 
            // tbXaxis_Yvalue
            // 
            this.tbXaxis_Yvalue.Enabled = false;
            this.tbXaxis_Yvalue.Location = new System.Drawing.Point(13, 338);
            this.tbXaxis_Yvalue.Name = "tbXaxis_Yvalue";
            this.tbXaxis_Yvalue.Size = new System.Drawing.Size(257, 42);
            this.tbXaxis_Yvalue.TabIndex = 6;
            this.tbXaxis_Yvalue.Scroll += new System.EventHandler(this.tbXaxis_Yvalue_Scroll);
            // 
            // tbYaxis_Xvalue
            // 
            this.tbYaxis_Xvalue.Enabled = false;
            this.tbYaxis_Xvalue.Location = new System.Drawing.Point(297, 338);
            this.tbYaxis_Xvalue.Name = "tbYaxis_Xvalue";
            this.tbYaxis_Xvalue.Size = new System.Drawing.Size(257, 42);
            this.tbYaxis_Xvalue.TabIndex = 7;
            this.tbYaxis_Xvalue.Scroll += new System.EventHandler(this.tbYaxis_Xvalue_Scroll);
            // 
            // cbYaxisPerScanLine
            // 
            this.cbYaxisPerScanLine.AutoSize = true;
            this.cbYaxisPerScanLine.Location = new System.Drawing.Point(296, 314);
            this.cbYaxisPerScanLine.Name = "cbYaxisPerScanLine";
            this.cbYaxisPerScanLine.Size = new System.Drawing.Size(97, 18);
            this.cbYaxisPerScanLine.TabIndex = 8;
            this.cbYaxisPerScanLine.Text = "Per Scan Line";
            this.cbYaxisPerScanLine.UseVisualStyleBackColor = true;
            this.cbYaxisPerScanLine.CheckedChanged += new System.EventHandler(this.cbYaxisPerScanLine_CheckedChanged);
            // 
            // histCtrlY
            // 
            this.histCtrlY.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            this.histCtrlY.Histogram = null;
            this.histCtrlY.Location = new System.Drawing.Point(296, 41);
            this.histCtrlY.Name = "histCtrlY";
            this.histCtrlY.Size = new System.Drawing.Size(258, 258);
            this.histCtrlY.TabIndex = 1;
            // 
            // histCtrlX
            // 
            this.histCtrlX.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            this.histCtrlX.Histogram = null;
            this.histCtrlX.Location = new System.Drawing.Point(12, 41);
            this.histCtrlX.Name = "histCtrlX";
            this.histCtrlX.Size = new System.Drawing.Size(258, 258);
            this.histCtrlX.TabIndex = 0;
            // 
            // IntensityDistDlg
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 14F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(570, 459);
            this.Controls.Add(this.cbYaxisPerScanLine);
            this.Controls.Add(this.tbYaxis_Xvalue);
            this.Controls.Add(this.tbXaxis_Yvalue);
            this.Controls.Add(this.cbXaxisPerScanLine);
            this.Controls.Add(this.btnClose);
            this.Controls.Add(this.label2);
            this.Controls.Add(this.label1);
            this.Controls.Add(this.histCtrlY);
            this.Controls.Add(this.histCtrlX);
            this.Font = new System.Drawing.Font("Calibri", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.Name = "IntensityDistDlg";
            this.Text = "IntensityDistribution";
            ((System.ComponentModel.ISupportInitialize)(this.tbXaxis_Yvalue)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.tbYaxis_Xvalue)).EndInit();
            this.ResumeLayout(false);
            this.PerformLayout();

        }

        private System.ComponentModel.IContainer components = null;

        /// <summary>
        /// コンストラクタ
        /// </summary>
        public IntensityDistDlg()
        {
            InitializeComponent();
        }

        /// <summary>
        /// 終了ボタンのイベントハンドラ
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void btnClose_Click(object sender, EventArgs e)
        {
            this.Close();
        }


        /// <summary>
        /// 横軸の分布を表示する
        /// </summary>
        /// <params>
        /// value  表示する分布 
        /// </params>
        public double[] IntensityDistX
        {
            set
            {
                histCtrlX.Histogram = value;
                // Storing the reference here is what lets cbXaxisPerScanLine_CheckedChanged
                // restore this distribution later.
                m_intDistWholeX = value;
            }
        }

        /// <summary>
        /// 縦軸の分布を表示する
        /// </summary>
        /// <params>
        /// value  表示する分布 
        /// </params>
        public double[] IntensityDistY
        {
            set
            {
                histCtrlY.Histogram = value;
                m_intDistWholeY = value;
            }
        }

        /// <summary>
        /// 画像(単画素あたりの色はbyte)を設定する
        /// </summary>
        /// <params>
        /// value  画像
        /// </params>
        public int[][] Matrix
        {
            set
            {
                m_mat = value;
                // Width comes from the outer length and height from the first column only, so
                // every column is assumed to be as long as the first; an empty outer array throws
                // here.
                m_width = m_mat.Length;
                m_height = m_mat[0].Length;
                // The X chart's track bar picks a row, so its range is 0 to height-1; for example,
                // a 480-row image gives 0..479.
                tbXaxis_Yvalue.Maximum = m_height - 1;
                tbYaxis_Xvalue.Maximum = m_width - 1;

                m_intDistPerLineX = new double[m_width];
                m_intDistPerLineY = new double[m_height];
            }
        }

        /// <summary>
        /// 横軸にてNライン目の分布を表示ONOFFのイベントハンドラ
        /// </summary>
        /// <params>
        /// sender  
        /// e
        /// </params>
        private void cbXaxisPerScanLine_CheckedChanged(object sender, EventArgs e)
        {
            // The track bar is usable only in per-line mode, so scrolling cannot change the chart
            // while the whole distribution is shown.
            tbXaxis_Yvalue.Enabled = cbXaxisPerScanLine.Checked;
            if( !cbXaxisPerScanLine.Checked )
            {
                //全体の濃淡値分布をセットする
                IntensityDistX = m_intDistWholeX;
            }
            else
            {
                //横軸のN画素目の濃淡値の分布を表示する
                Xaxis_PerLine_Yvalue_MoveTo(tbXaxis_Yvalue.Value);
            }
        }

        /// <summary>
        /// 縦軸にてNライン目の分布を表示ONOFFのイベントハンドラ
        /// </summary>
        /// <params>
        /// sender  
        /// e
        /// </params>
        private void cbYaxisPerScanLine_CheckedChanged(object sender, EventArgs e)
        {
            tbYaxis_Xvalue.Enabled = cbYaxisPerScanLine.Checked;
            if( !cbYaxisPerScanLine.Checked )
            {
                //全体の濃淡値分布をセットする
                IntensityDistY = m_intDistWholeY;
            }
            else
            {
                //縦軸のN画素目の濃淡値の分布を表示する
                Yaxis_PerLine_Xvalue_MoveTo(tbYaxis_Xvalue.Value);
            }
        }

        /// <summary>
        /// 横軸用トラックバーがScrollされたときのイベントハンドラ
        /// </summary>
        /// <params>
        /// sender  
        /// e
        /// </params>
        private void tbXaxis_Yvalue_Scroll(object sender, EventArgs e)
        {
            // The trackbar value is a row index in the range that Matrix set.
            int yvalue = tbXaxis_Yvalue.Value;
            Xaxis_PerLine_Yvalue_MoveTo(yvalue);
        }

        /// <summary>
        /// 縦軸用トラックバーがScrollされたときのイベントハンドラ
        /// </summary>
        /// <params>
        /// sender  
        /// e
        /// </params>
        private void tbYaxis_Xvalue_Scroll(object sender, EventArgs e)
        {
            int xvalue = tbYaxis_Xvalue.Value;
            Yaxis_PerLine_Xvalue_MoveTo(xvalue);
        }

        /// <summary>
        /// 横軸用にY値での移動を行う
        /// </summary>
        /// <params>
        /// y 移動するY値
        /// </params>
        private void Xaxis_PerLine_Yvalue_MoveTo(int y)
        {
            // Walks every column at the fixed row y, giving one value per x position.
            for ( int x = 0; x < m_width; x++ )
            {
                // Scales each pixel by 1/256, so byte values 0..255 map to 0..0.996; for example,
                // 128 becomes 0.5.
                m_intDistPerLineX[x] = (1.0 * m_mat[x][y] / 256.0);
            }
            histCtrlX.Histogram = m_intDistPerLineX;
        }

        /// <summary>
        /// 縦軸用にX値での移動を行う
        /// </summary>
        /// <params>
        /// x 移動するX値
        /// </params>
        private void Yaxis_PerLine_Xvalue_MoveTo(int x)
        {
            for ( int y = 0; y < m_height; y++ )
            {
                // Same scaling as the X axis, but it walks every row of the fixed column x.
                m_intDistPerLineY[y] = (1.0 * m_mat[x][y] / 256.0);
            }
            histCtrlY.Histogram = m_intDistPerLineY;
        }
    }
}
