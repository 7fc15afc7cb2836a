/*
 * Dialog for choosing one affine transformation and its parameters, which the caller reads through
 * the read-only properties once the dialog closes. Each property reads its control's current value
 * and converts NumericUpDown decimals to double. OK and Cancel set DialogResult and serve as the
 * Accept and Cancel buttons, so Enter and Escape also close the dialog.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;

namespace NComputerVision.TestApp.Dialogs
{
    /// <summary>
    /// Chooses an affine transformation (translate, scale, rotate or skew) and its parameters.
    /// </summary>
    public class AffineTransDlg : Form
    {
        private System.Windows.Forms.RadioButton rbTranslate;
        private System.Windows.Forms.RadioButton rbScale;
        private System.Windows.Forms.RadioButton rbRotate;
        private System.Windows.Forms.RadioButton rbSkew;
        private System.Windows.Forms.NumericUpDown nudTr;
        private System.Windows.Forms.NumericUpDown nudTc;
        private System.Windows.Forms.NumericUpDown nudSr;
        private System.Windows.Forms.NumericUpDown nudSc;
        private System.Windows.Forms.NumericUpDown nudAlpha;
        private System.Windows.Forms.NumericUpDown nudTheta;
        private System.Windows.Forms.CheckBox cbRotateBI;
        private System.Windows.Forms.CheckBox cbSkewBI;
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
            this.rbTranslate = new System.Windows.Forms.RadioButton();
            this.rbScale = new System.Windows.Forms.RadioButton();
            this.rbRotate = new System.Windows.Forms.RadioButton();
            this.rbSkew = new System.Windows.Forms.RadioButton();
            this.nudTr = new System.Windows.Forms.NumericUpDown();
            this.nudTc = new System.Windows.Forms.NumericUpDown();
            this.nudSr = new System.Windows.Forms.NumericUpDown();
            this.nudSc = new System.Windows.Forms.NumericUpDown();
            this.nudAlpha = new System.Windows.Forms.NumericUpDown();
            this.nudTheta = new System.Windows.Forms.NumericUpDown();
            this.cbRotateBI = new System.Windows.Forms.CheckBox();
            this.cbSkewBI = new System.Windows.Forms.CheckBox();
            this.btnOK = new System.Windows.Forms.Button();
            this.btnCancel = new System.Windows.Forms.Button();
            ((System.ComponentModel.ISupportInitialize)(this.nudTr)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.nudTc)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.nudSr)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.nudSc)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.nudAlpha)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.nudTheta)).BeginInit();
            this.SuspendLayout();
            // 
            // rbTranslate
            // 
            this.rbTranslate.AutoSize = true;
            this.rbTranslate.Location = new System.Drawing.Point(12, 14);
            this.rbTranslate.Name = "rbTranslate";
            this.rbTranslate.TabIndex = 0;
            this.rbTranslate.Text = "Translate (rows, columns)";
            // 
            // rbScale
            // 
            this.rbScale.AutoSize = true;
            this.rbScale.Location = new System.Drawing.Point(12, 44);
            this.rbScale.Name = "rbScale";
            this.rbScale.TabIndex = 3;
            this.rbScale.Text = "Scale (rows, columns)";
            // 
            // rbRotate
            // 
            this.rbRotate.AutoSize = true;
            this.rbRotate.Location = new System.Drawing.Point(12, 74);
            this.rbRotate.Name = "rbRotate";
            this.rbRotate.TabIndex = 6;
            this.rbRotate.Text = "Rotate (degrees)";
            // 
            // rbSkew
            // 
            this.rbSkew.AutoSize = true;
            this.rbSkew.Location = new System.Drawing.Point(12, 104);
            this.rbSkew.Name = "rbSkew";
            this.rbSkew.TabIndex = 9;
            this.rbSkew.Text = "Skew (degrees)";
            // 
            // nudTr
            // 
            this.nudTr.Location = new System.Drawing.Point(190, 12);
            this.nudTr.Maximum = new decimal(new int[] { 4000, 0, 0, 0 });
            this.nudTr.Minimum = new decimal(new int[] { 4000, 0, 0, -2147483648 });
            this.nudTr.Name = "nudTr";
            this.nudTr.Size = new System.Drawing.Size(60, 22);
            this.nudTr.TabIndex = 1;
            this.nudTr.Value = new decimal(new int[] { 20, 0, 0, 0 });
            // 
            // nudTc
            // 
            this.nudTc.Location = new System.Drawing.Point(260, 12);
            this.nudTc.Maximum = new decimal(new int[] { 4000, 0, 0, 0 });
            this.nudTc.Minimum = new decimal(new int[] { 4000, 0, 0, -2147483648 });
            this.nudTc.Name = "nudTc";
            this.nudTc.Size = new System.Drawing.Size(60, 22);
            this.nudTc.TabIndex = 2;
            this.nudTc.Value = new decimal(new int[] { 20, 0, 0, 0 });
            // 
            // nudSr
            // 
            this.nudSr.DecimalPlaces = 2;
            this.nudSr.Increment = new decimal(new int[] { 1, 0, 0, 65536 });
            this.nudSr.Location = new System.Drawing.Point(190, 42);
            this.nudSr.Maximum = new decimal(new int[] { 10, 0, 0, 0 });
            this.nudSr.Minimum = new decimal(new int[] { 1, 0, 0, 65536 });
            this.nudSr.Name = "nudSr";
            this.nudSr.Size = new System.Drawing.Size(60, 22);
            this.nudSr.TabIndex = 4;
            this.nudSr.Value = new decimal(new int[] { 1, 0, 0, 0 });
            // 
            // nudSc
            // 
            this.nudSc.DecimalPlaces = 2;
            this.nudSc.Increment = new decimal(new int[] { 1, 0, 0, 65536 });
            this.nudSc.Location = new System.Drawing.Point(260, 42);
            this.nudSc.Maximum = new decimal(new int[] { 10, 0, 0, 0 });
            this.nudSc.Minimum = new decimal(new int[] { 1, 0, 0, 65536 });
            this.nudSc.Name = "nudSc";
            this.nudSc.Size = new System.Drawing.Size(60, 22);
            this.nudSc.TabIndex = 5;
            this.nudSc.Value = new decimal(new int[] { 1, 0, 0, 0 });
            // 
            // nudAlpha
            // 
            this.nudAlpha.Location = new System.Drawing.Point(190, 72);
            this.nudAlpha.Maximum = new decimal(new int[] { 360, 0, 0, 0 });
            this.nudAlpha.Minimum = new decimal(new int[] { 360, 0, 0, -2147483648 });
            this.nudAlpha.Name = "nudAlpha";
            this.nudAlpha.Size = new System.Drawing.Size(60, 22);
            this.nudAlpha.TabIndex = 7;
            this.nudAlpha.Value = new decimal(new int[] { 30, 0, 0, 0 });
            // 
            // nudTheta
            // 
            this.nudTheta.Location = new System.Drawing.Point(190, 102);
            this.nudTheta.Maximum = new decimal(new int[] { 60, 0, 0, 0 });
            this.nudTheta.Minimum = new decimal(new int[] { 60, 0, 0, -2147483648 });
            this.nudTheta.Name = "nudTheta";
            this.nudTheta.Size = new System.Drawing.Size(60, 22);
            this.nudTheta.TabIndex = 10;
            this.nudTheta.Value = new decimal(new int[] { 15, 0, 0, 0 });
            // 
            // cbRotateBI
            // 
            this.cbRotateBI.AutoSize = true;
            this.cbRotateBI.Location = new System.Drawing.Point(260, 74);
            this.cbRotateBI.Name = "cbRotateBI";
            this.cbRotateBI.TabIndex = 8;
            this.cbRotateBI.Text = "Bilinear";
            // 
            // cbSkewBI
            // 
            this.cbSkewBI.AutoSize = true;
            this.cbSkewBI.Location = new System.Drawing.Point(260, 104);
            this.cbSkewBI.Name = "cbSkewBI";
            this.cbSkewBI.TabIndex = 11;
            this.cbSkewBI.Text = "Bilinear";
            // 
            // btnOK
            // 
            this.btnOK.DialogResult = System.Windows.Forms.DialogResult.OK;
            this.btnOK.Location = new System.Drawing.Point(174, 140);
            this.btnOK.Name = "btnOK";
            this.btnOK.Size = new System.Drawing.Size(75, 23);
            this.btnOK.TabIndex = 12;
            this.btnOK.Text = "OK";
            // 
            // btnCancel
            // 
            this.btnCancel.DialogResult = System.Windows.Forms.DialogResult.Cancel;
            this.btnCancel.Location = new System.Drawing.Point(255, 140);
            this.btnCancel.Name = "btnCancel";
            this.btnCancel.Size = new System.Drawing.Size(75, 23);
            this.btnCancel.TabIndex = 13;
            this.btnCancel.Text = "Cancel";
            // 
            // AffineTransDlg
            // 
            this.AcceptButton = this.btnOK;
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 14F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.CancelButton = this.btnCancel;
            this.ClientSize = new System.Drawing.Size(342, 175);
            this.Controls.Add(this.btnCancel);
            this.Controls.Add(this.btnOK);
            this.Controls.Add(this.cbSkewBI);
            this.Controls.Add(this.cbRotateBI);
            this.Controls.Add(this.nudTheta);
            this.Controls.Add(this.nudAlpha);
            this.Controls.Add(this.nudSc);
            this.Controls.Add(this.nudSr);
            this.Controls.Add(this.nudTc);
            this.Controls.Add(this.nudTr);
            this.Controls.Add(this.rbSkew);
            this.Controls.Add(this.rbRotate);
            this.Controls.Add(this.rbScale);
            this.Controls.Add(this.rbTranslate);
            this.Font = new System.Drawing.Font("Calibri", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "AffineTransDlg";
            this.Text = "Affine Transformation";
            ((System.ComponentModel.ISupportInitialize)(this.nudTr)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.nudTc)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.nudSr)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.nudSc)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.nudAlpha)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.nudTheta)).EndInit();
            this.ResumeLayout(false);
            this.PerformLayout();

        }

        private System.ComponentModel.IContainer components = null;

        public AffineTransDlg()
        {
            InitializeComponent();
            // A radio button that gets the focus on opening would be checked by it.
            this.ActiveControl = this.btnOK;
        }

        /// <summary>
        /// No radio button starts checked, so all four of these flags can be false if the user
        /// confirms without picking one.
        /// </summary>
        public bool Translate { get { return rbTranslate.Checked; } }
        public bool ScaleTrans { get { return rbScale.Checked; } }
        public bool Rotate { get { return rbRotate.Checked; } }
        public bool Skew { get { return rbSkew.Checked; } }
        /// <summary>
        /// Translations range from −4000 to 4000 whole pixels.
        /// </summary>
        public double Tr { get { return (double)nudTr.Value; } }
        public double Tc { get { return (double)nudTc.Value; } }
        /// <summary>
        /// Scale factors range from 0.1 to 10 in steps of 0.1, so Sr and Sc are never zero or
        /// negative.
        /// </summary>
        public double Sr { get { return (double)nudSr.Value; } }
        public double Sc { get { return (double)nudSc.Value; } }
        public double Alpha { get { return (double)nudAlpha.Value; } }
        /// <summary>
        /// Theta is limited to −60 to 60 degrees, which keeps its tangent finite.
        /// </summary>
        public double Theta { get { return (double)nudTheta.Value; } }
        public bool RotateBI { get { return cbRotateBI.Checked; } }
        public bool SkewBI { get { return cbSkewBI.Checked; } }
    }
}
