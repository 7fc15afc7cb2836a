/*
 * Dialog that shows a histogram and its cumulative form side by side, with minimum, maximum, mean
 * and standard deviation beneath. The caller sets the three write-only properties before showing
 * it, and each one pushes its data straight into the controls.
 */
using System.Drawing;
using System.Linq;
using System.Windows.Forms;
using NComputerVision.Image;

namespace NComputerVision.TestApp.Dialogs
{
    /// <summary>
    /// Shows the histogram, the cumulative histogram and the gray value features of an image.
    /// </summary>
    public class HistDlg : Form
    {
        private HistCtrl histCtrlHist;
        private HistCtrl histCtrlCumulative;
        private Label label1;
        private Label label2;
        private Label lblMin;
        private Label lblMax;
        private Label lblMean;
        private Label lblStdDev;
        private Button btnClose;

        protected override void Dispose( bool disposing )
        {
            if( disposing && (components != null) )
            {
                components.Dispose();
            }
            base.Dispose( disposing );
        }

        private void InitializeComponent()
        {
            this.histCtrlHist = new HistCtrl();
            this.histCtrlCumulative = new HistCtrl();
            this.label1 = new Label();
            this.label2 = new Label();
            this.lblMin = new Label();
            this.lblMax = new Label();
            this.lblMean = new Label();
            this.lblStdDev = new Label();
            this.btnClose = new Button();
            this.SuspendLayout();
            // 
            // histCtrlHist
            // 
            this.histCtrlHist.BorderStyle = BorderStyle.FixedSingle;
            this.histCtrlHist.Location = new Point(12, 41);
            this.histCtrlHist.Name = "histCtrlHist";
            this.histCtrlHist.Size = new Size(258, 258);
            this.histCtrlHist.TabIndex = 0;
            // 
            // histCtrlCumulative
            // 
            this.histCtrlCumulative.BorderStyle = BorderStyle.FixedSingle;
            this.histCtrlCumulative.Location = new Point(296, 41);
            this.histCtrlCumulative.Name = "histCtrlCumulative";
            this.histCtrlCumulative.Size = new Size(258, 258);
            this.histCtrlCumulative.TabIndex = 1;
            // 
            // label1
            // 
            this.label1.AutoSize = true;
            this.label1.Location = new Point(10, 17);
            this.label1.Name = "label1";
            this.label1.Text = "Histogram:";
            // 
            // label2
            // 
            this.label2.AutoSize = true;
            this.label2.Location = new Point(294, 17);
            this.label2.Name = "label2";
            this.label2.Text = "Cumulative Histogram:";
            // 
            // lblMin
            // 
            this.lblMin.AutoSize = true;
            this.lblMin.Location = new Point(10, 314);
            this.lblMin.Name = "lblMin";
            // 
            // lblMax
            // 
            this.lblMax.AutoSize = true;
            this.lblMax.Location = new Point(150, 314);
            this.lblMax.Name = "lblMax";
            // 
            // lblMean
            // 
            this.lblMean.AutoSize = true;
            this.lblMean.Location = new Point(294, 314);
            this.lblMean.Name = "lblMean";
            // 
            // lblStdDev
            // 
            this.lblStdDev.AutoSize = true;
            this.lblStdDev.Location = new Point(434, 314);
            this.lblStdDev.Name = "lblStdDev";
            // 
            // btnClose
            // 
            this.btnClose.DialogResult = DialogResult.OK;
            this.btnClose.Location = new Point(479, 345);
            this.btnClose.Name = "btnClose";
            this.btnClose.Size = new Size(75, 23);
            this.btnClose.TabIndex = 8;
            this.btnClose.Text = "Close";
            // 
            // HistDlg
            // 
            this.AcceptButton = this.btnClose;
            this.AutoScaleDimensions = new SizeF(6F, 14F);
            this.AutoScaleMode = AutoScaleMode.Font;
            this.CancelButton = this.btnClose;
            this.ClientSize = new Size(570, 380);
            this.Controls.Add(this.btnClose);
            this.Controls.Add(this.lblStdDev);
            this.Controls.Add(this.lblMean);
            this.Controls.Add(this.lblMax);
            this.Controls.Add(this.lblMin);
            this.Controls.Add(this.label2);
            this.Controls.Add(this.label1);
            this.Controls.Add(this.histCtrlCumulative);
            this.Controls.Add(this.histCtrlHist);
            this.Font = new System.Drawing.Font("Calibri", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.Name = "HistDlg";
            this.Text = "Histogram";
            this.ResumeLayout(false);
            this.PerformLayout();

        }

        private System.ComponentModel.IContainer components = null;

        public HistDlg()
        {
            InitializeComponent();
        }

        public double[] Histogram
        {
            set
            {
                // Scales the counts so the largest becomes 1 and fills the control, e.g. {2, 4, 8}
                // draws as {0.25, 0.5, 1}. It needs a non-null, non-empty array, since Max throws
                // otherwise.
                double max = value.Max();
                histCtrlHist.Histogram = value.Select(v => v / max).ToArray();
            }
        }

        public double[] CumulativeHistogram
        {
            // Passed on unscaled, so its values are drawn directly as fractions of the control
            // height.
            set { histCtrlCumulative.Histogram = value; }
        }

        public GrayValueFeatures FeatureSet
        {
            set
            {
                lblMin.Text = "Min: " + value.Min;
                lblMax.Text = "Max: " + value.Max;
                // Mean and deviation are shown with two decimals via F2, e.g. 3.14159 as 3.14,
                // while min and max use default formatting.
                lblMean.Text = "Mean: " + value.Mean.ToString("F2");
                lblStdDev.Text = "Std. Dev.: " + value.StdDev.ToString("F2");
            }
        }
    }
}
