/*
 * Modal dialog that collects a window size K and a Color flag. The up-down runs from 3 to 31 in
 * steps of 2, starting at 3, and the caller reads K and Color after OK.
 */
using System.Windows.Forms;

namespace NComputerVision.TestApp.Dialogs
{
    /// <summary>
    /// Smoothing > K-Mean: the odd window size; Color smooths each channel.
    /// </summary>
    public class K_MeanDlg : Form
    {
        private System.Windows.Forms.Label lblK;
        private System.Windows.Forms.NumericUpDown nudK;
        private System.Windows.Forms.CheckBox cbColor;
        private System.Windows.Forms.Button btnOK;
        private System.Windows.Forms.Button btnCancel;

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
            this.lblK = new System.Windows.Forms.Label();
            this.nudK = new System.Windows.Forms.NumericUpDown();
            this.cbColor = new System.Windows.Forms.CheckBox();
            this.btnOK = new System.Windows.Forms.Button();
            this.btnCancel = new System.Windows.Forms.Button();
            ((System.ComponentModel.ISupportInitialize)(this.nudK)).BeginInit();
            this.SuspendLayout();
            // 
            // lblK
            // 
            this.lblK.AutoSize = true;
            this.lblK.Location = new System.Drawing.Point(12, 14);
            this.lblK.Name = "lblK";
            this.lblK.TabIndex = 0;
            this.lblK.Text = "K (odd):";
            // 
            // nudK
            // 
            this.nudK.Increment = 2;
            this.nudK.Location = new System.Drawing.Point(80, 12);
            this.nudK.Maximum = 31;
            this.nudK.Minimum = 3;
            this.nudK.Name = "nudK";
            this.nudK.Size = new System.Drawing.Size(60, 22);
            this.nudK.TabIndex = 1;
            this.nudK.Value = 3;
            // 
            // cbColor
            // 
            this.cbColor.AutoSize = true;
            this.cbColor.Location = new System.Drawing.Point(15, 42);
            this.cbColor.Name = "cbColor";
            this.cbColor.TabIndex = 2;
            this.cbColor.Text = "Color";
            // 
            // btnOK
            // 
            this.btnOK.DialogResult = System.Windows.Forms.DialogResult.OK;
            this.btnOK.Location = new System.Drawing.Point(36, 72);
            this.btnOK.Name = "btnOK";
            this.btnOK.Size = new System.Drawing.Size(75, 23);
            this.btnOK.TabIndex = 3;
            this.btnOK.Text = "OK";
            // 
            // btnCancel
            // 
            this.btnCancel.DialogResult = System.Windows.Forms.DialogResult.Cancel;
            this.btnCancel.Location = new System.Drawing.Point(117, 72);
            this.btnCancel.Name = "btnCancel";
            this.btnCancel.Size = new System.Drawing.Size(75, 23);
            this.btnCancel.TabIndex = 4;
            this.btnCancel.Text = "Cancel";
            // 
            // K_MeanDlg
            // 
            this.AcceptButton = this.btnOK;
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 14F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.CancelButton = this.btnCancel;
            this.ClientSize = new System.Drawing.Size(204, 107);
            this.Controls.Add(this.btnCancel);
            this.Controls.Add(this.btnOK);
            this.Controls.Add(this.cbColor);
            this.Controls.Add(this.nudK);
            this.Controls.Add(this.lblK);
            this.Font = new System.Drawing.Font("Calibri", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
            this.Name = "K_MeanDlg";
            this.Text = "K-Mean";
            ((System.ComponentModel.ISupportInitialize)(this.nudK)).EndInit();
            this.ResumeLayout(false);
            this.PerformLayout();

        }

        private System.ComponentModel.IContainer components = null;

        public K_MeanDlg()
        {
            InitializeComponent();
        }

        /// <summary>
        /// The window size; an even value typed in is taken as the next odd one.
        /// </summary>
        public int K
        {
            // OR-ing with 1 sets the lowest bit, so odd values pass unchanged (7 | 1 = 7) and even
            // ones move up by one (10 | 1 = 11). The result never exceeds the maximum of 31.
            get { return (int)nudK.Value | 1; }
        }

        public bool Color
        {
            get { return cbColor.Checked; }
        }
    }
}
