/*
 * Modal dialog that collects a Gaussian sigma and a Color flag. The caller shows it, checks for
 * DialogResult.OK and then reads Sigma and Color, which reflect the controls' current state.
 */
using System.Windows.Forms;

namespace NComputerVision.TestApp.Dialogs
{
    /// <summary>
    /// Smoothing > Gaussian: sigma; Color smooths each channel.
    /// </summary>
    public class GaussianDlg : Form
    {
        private System.Windows.Forms.Label lblSigma;
        private System.Windows.Forms.NumericUpDown nudSigma;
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
            this.lblSigma = new System.Windows.Forms.Label();
            this.nudSigma = new System.Windows.Forms.NumericUpDown();
            this.cbColor = new System.Windows.Forms.CheckBox();
            this.btnOK = new System.Windows.Forms.Button();
            this.btnCancel = new System.Windows.Forms.Button();
            ((System.ComponentModel.ISupportInitialize)(this.nudSigma)).BeginInit();
            this.SuspendLayout();
            // 
            // lblSigma
            // 
            this.lblSigma.AutoSize = true;
            this.lblSigma.Location = new System.Drawing.Point(12, 14);
            this.lblSigma.Name = "lblSigma";
            this.lblSigma.TabIndex = 0;
            this.lblSigma.Text = "Sigma:";
            // 
            // nudSigma
            // 
            this.nudSigma.DecimalPlaces = 1;
            this.nudSigma.Location = new System.Drawing.Point(80, 12);
            this.nudSigma.Increment = 0.5m;
            this.nudSigma.Maximum = 10;
            this.nudSigma.Minimum = 0.5m;
            this.nudSigma.Name = "nudSigma";
            this.nudSigma.Size = new System.Drawing.Size(60, 22);
            this.nudSigma.TabIndex = 1;
            this.nudSigma.Value = 1;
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
            // GaussianDlg
            // 
            this.AcceptButton = this.btnOK;
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 14F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.CancelButton = this.btnCancel;
            this.ClientSize = new System.Drawing.Size(204, 107);
            this.Controls.Add(this.btnCancel);
            this.Controls.Add(this.btnOK);
            this.Controls.Add(this.cbColor);
            this.Controls.Add(this.nudSigma);
            this.Controls.Add(this.lblSigma);
            this.Font = new System.Drawing.Font("Calibri", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
            this.Name = "GaussianDlg";
            this.Text = "Gaussian";
            ((System.ComponentModel.ISupportInitialize)(this.nudSigma)).EndInit();
            this.ResumeLayout(false);
            this.PerformLayout();

        }

        private System.ComponentModel.IContainer components = null;

        public GaussianDlg()
        {
            InitializeComponent();
        }

        public double Sigma
        {
            // The up-down keeps sigma between 0.5 and 10 in steps of 0.5 with one decimal,
            // starting at 1, and the decimal converts directly, e.g. 2.5m gives 2.5.
            get { return (double)nudSigma.Value; }
        }

        public bool Color
        {
            get { return cbColor.Checked; }
        }
    }
}
