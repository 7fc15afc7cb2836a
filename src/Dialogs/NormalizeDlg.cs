/*
 * Modal dialog that collects a Robust flag and two percentages. The caller reads Robust, Pl and Pu
 * after OK, and both limits are returned whatever the checkbox state.
 */
using System.Drawing;
using System.Windows.Forms;

namespace NComputerVision.TestApp.Dialogs
{
    /// <summary>
    /// Plain or robust normalization; Pl and Pu are the percentages of pixels clipped below and above.
    /// </summary>
    public class NormalizeDlg : Form
    {
        private CheckBox cbRobust;
        private Label label1;
        private Label label2;
        private NumericUpDown nudPl;
        private NumericUpDown nudPu;
        private Button btnOK;
        private Button btnCancel;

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
            this.cbRobust = new CheckBox();
            this.label1 = new Label();
            this.label2 = new Label();
            this.nudPl = new NumericUpDown();
            this.nudPu = new NumericUpDown();
            this.btnOK = new Button();
            this.btnCancel = new Button();
            this.SuspendLayout();
            // 
            // cbRobust
            // 
            this.cbRobust.AutoSize = true;
            this.cbRobust.Location = new Point(12, 12);
            this.cbRobust.Name = "cbRobust";
            this.cbRobust.TabIndex = 0;
            this.cbRobust.Text = "Robust";
            // 
            // label1
            // 
            this.label1.AutoSize = true;
            this.label1.Location = new Point(12, 44);
            this.label1.Name = "label1";
            this.label1.Text = "Lower limit Pl (%):";
            // 
            // nudPl
            // 
            this.nudPl.DecimalPlaces = 1;
            this.nudPl.Location = new Point(130, 42);
            this.nudPl.Maximum = 49;
            this.nudPl.Name = "nudPl";
            this.nudPl.Size = new Size(70, 22);
            this.nudPl.TabIndex = 1;
            this.nudPl.Value = 5;
            // 
            // label2
            // 
            this.label2.AutoSize = true;
            this.label2.Location = new Point(12, 74);
            this.label2.Name = "label2";
            this.label2.Text = "Upper limit Pu (%):";
            // 
            // nudPu
            // 
            this.nudPu.DecimalPlaces = 1;
            this.nudPu.Location = new Point(130, 72);
            this.nudPu.Maximum = 49;
            this.nudPu.Name = "nudPu";
            this.nudPu.Size = new Size(70, 22);
            this.nudPu.TabIndex = 2;
            this.nudPu.Value = 5;
            // 
            // btnOK
            // 
            this.btnOK.DialogResult = DialogResult.OK;
            this.btnOK.Location = new Point(44, 110);
            this.btnOK.Name = "btnOK";
            this.btnOK.Size = new Size(75, 23);
            this.btnOK.TabIndex = 3;
            this.btnOK.Text = "OK";
            // 
            // btnCancel
            // 
            this.btnCancel.DialogResult = DialogResult.Cancel;
            this.btnCancel.Location = new Point(125, 110);
            this.btnCancel.Name = "btnCancel";
            this.btnCancel.Size = new Size(75, 23);
            this.btnCancel.TabIndex = 4;
            this.btnCancel.Text = "Cancel";
            // 
            // NormalizeDlg
            // 
            this.AcceptButton = this.btnOK;
            this.AutoScaleDimensions = new SizeF(6F, 14F);
            this.AutoScaleMode = AutoScaleMode.Font;
            this.CancelButton = this.btnCancel;
            this.ClientSize = new Size(214, 145);
            this.Controls.Add(this.btnCancel);
            this.Controls.Add(this.btnOK);
            this.Controls.Add(this.nudPu);
            this.Controls.Add(this.label2);
            this.Controls.Add(this.nudPl);
            this.Controls.Add(this.label1);
            this.Controls.Add(this.cbRobust);
            this.Font = new System.Drawing.Font("Calibri", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.FormBorderStyle = FormBorderStyle.FixedDialog;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "NormalizeDlg";
            this.Text = "Normalize";
            this.ResumeLayout(false);
            this.PerformLayout();

        }

        private System.ComponentModel.IContainer components = null;

        public NormalizeDlg()
        {
            InitializeComponent();
        }

        public bool Robust
        {
            get { return cbRobust.Checked; }
        }

        public double Pl
        {
            // Each limit runs from 0 to 49 in steps of 1 with one decimal, starting at 5, so the
            // two together never exceed 98. The value stays a percentage, e.g. 5.0 rather than
            // 0.05.
            get { return (double)nudPl.Value; }
        }

        public double Pu
        {
            get { return (double)nudPu.Value; }
        }
    }
}
