/*
 * Dialog that collects the settings for two threshold tests: a band test on Gmin..Gmax and a
 * dynamic test with Gdiff and window size K. Each test is switched on by its own check box, and
 * each value comes from a spin box. The caller shows the dialog and, after OK, reads the read-only
 * properties, which read the controls directly. OK and Cancel set DialogResult and act as the
 * Accept and Cancel buttons, so Enter and Escape also close the dialog. By default the simple test
 * is on with 128..255, and the dynamic test is off with Gdiff 10 and K 15.
 */
using System.Drawing;
using System.Windows.Forms;

namespace NComputerVision.TestApp.Dialogs
{
    /// <summary>
    /// Simple threshold (Gmin..Gmax) and dynamic threshold (Gdiff above the mean of a K×K window).
    /// </summary>
    public class ThresholdDlg : Form
    {
        private CheckBox cbSimple;
        private Label label1;
        private NumericUpDown nudGmin;
        private Label label2;
        private NumericUpDown nudGmax;
        private CheckBox cbDynamic;
        private Label label3;
        private NumericUpDown nudGdiff;
        private Label label4;
        private NumericUpDown nudK;
        private Button btnOK;
        private Button btnCancel;

        /// <summary>
        /// Releases the component container only on an explicit Dispose, not from the finalizer,
        /// then lets the base form dispose its controls.
        /// </summary>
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
            this.cbSimple = new CheckBox();
            this.label1 = new Label();
            this.nudGmin = new NumericUpDown();
            this.label2 = new Label();
            this.nudGmax = new NumericUpDown();
            this.cbDynamic = new CheckBox();
            this.label3 = new Label();
            this.nudGdiff = new NumericUpDown();
            this.label4 = new Label();
            this.nudK = new NumericUpDown();
            this.btnOK = new Button();
            this.btnCancel = new Button();
            this.SuspendLayout();
            // 
            // cbSimple
            // 
            this.cbSimple.AutoSize = true;
            this.cbSimple.Checked = true;
            this.cbSimple.Location = new Point(12, 12);
            this.cbSimple.Name = "cbSimple";
            this.cbSimple.TabIndex = 0;
            this.cbSimple.Text = "Simple";
            // 
            // label1
            // 
            this.label1.AutoSize = true;
            this.label1.Location = new Point(30, 42);
            this.label1.Name = "label1";
            this.label1.Text = "Gmin:";
            // 
            // nudGmin
            // 
            this.nudGmin.Location = new Point(90, 40);
            this.nudGmin.Maximum = 255;
            this.nudGmin.Name = "nudGmin";
            this.nudGmin.Size = new Size(60, 22);
            this.nudGmin.TabIndex = 1;
            this.nudGmin.Value = 128;
            // 
            // label2
            // 
            this.label2.AutoSize = true;
            this.label2.Location = new Point(30, 70);
            this.label2.Name = "label2";
            this.label2.Text = "Gmax:";
            // 
            // nudGmax
            // 
            this.nudGmax.Location = new Point(90, 68);
            this.nudGmax.Maximum = 255;
            this.nudGmax.Name = "nudGmax";
            this.nudGmax.Size = new Size(60, 22);
            this.nudGmax.TabIndex = 2;
            this.nudGmax.Value = 255;
            // 
            // cbDynamic
            // 
            this.cbDynamic.AutoSize = true;
            this.cbDynamic.Location = new Point(12, 100);
            this.cbDynamic.Name = "cbDynamic";
            this.cbDynamic.TabIndex = 3;
            this.cbDynamic.Text = "Dynamic";
            // 
            // label3
            // 
            this.label3.AutoSize = true;
            this.label3.Location = new Point(30, 130);
            this.label3.Name = "label3";
            this.label3.Text = "Gdiff:";
            // 
            // nudGdiff
            // 
            this.nudGdiff.Location = new Point(90, 128);
            this.nudGdiff.Maximum = 255;
            this.nudGdiff.Name = "nudGdiff";
            this.nudGdiff.Size = new Size(60, 22);
            this.nudGdiff.TabIndex = 4;
            this.nudGdiff.Value = 10;
            // 
            // label4
            // 
            this.label4.AutoSize = true;
            this.label4.Location = new Point(30, 158);
            this.label4.Name = "label4";
            this.label4.Text = "K (odd):";
            // 
            // nudK
            // 
            this.nudK.Increment = 2;
            this.nudK.Location = new Point(90, 156);
            this.nudK.Maximum = 31;
            this.nudK.Minimum = 3;
            this.nudK.Name = "nudK";
            this.nudK.Size = new Size(60, 22);
            this.nudK.TabIndex = 5;
            this.nudK.Value = 15;
            // 
            // btnOK
            // 
            this.btnOK.DialogResult = DialogResult.OK;
            this.btnOK.Location = new Point(12, 192);
            this.btnOK.Name = "btnOK";
            this.btnOK.Size = new Size(75, 23);
            this.btnOK.TabIndex = 6;
            this.btnOK.Text = "OK";
            // 
            // btnCancel
            // 
            this.btnCancel.DialogResult = DialogResult.Cancel;
            this.btnCancel.Location = new Point(93, 192);
            this.btnCancel.Name = "btnCancel";
            this.btnCancel.Size = new Size(75, 23);
            this.btnCancel.TabIndex = 7;
            this.btnCancel.Text = "Cancel";
            // 
            // ThresholdDlg
            // 
            this.AcceptButton = this.btnOK;
            this.AutoScaleDimensions = new SizeF(6F, 14F);
            this.AutoScaleMode = AutoScaleMode.Font;
            this.CancelButton = this.btnCancel;
            this.ClientSize = new Size(180, 227);
            this.Controls.Add(this.btnCancel);
            this.Controls.Add(this.btnOK);
            this.Controls.Add(this.nudK);
            this.Controls.Add(this.label4);
            this.Controls.Add(this.nudGdiff);
            this.Controls.Add(this.label3);
            this.Controls.Add(this.cbDynamic);
            this.Controls.Add(this.nudGmax);
            this.Controls.Add(this.label2);
            this.Controls.Add(this.nudGmin);
            this.Controls.Add(this.label1);
            this.Controls.Add(this.cbSimple);
            this.Font = new System.Drawing.Font("Calibri", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.FormBorderStyle = FormBorderStyle.FixedDialog;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "ThresholdDlg";
            this.Text = "Threshold";
            this.ResumeLayout(false);
            this.PerformLayout();

        }

        private System.ComponentModel.IContainer components = null;

        public ThresholdDlg()
        {
            InitializeComponent();
        }

        public bool Simple
        {
            get { return cbSimple.Checked; }
        }

        public bool Dynamic
        {
            get { return cbDynamic.Checked; }
        }

        public int Gmin
        {
            // The spin box allows 0..255 with no decimal places, so the cast keeps the whole
            // value.
            get { return (int)nudGmin.Value; }
        }

        public int Gmax
        {
            get { return (int)nudGmax.Value; }
        }

        public int Gdiff
        {
            get { return (int)nudGdiff.Value; }
        }

        /// <summary>
        /// The window size, made odd (a typed even value counts as the next odd one).
        /// </summary>
        public int K
        {
            // Setting the low bit turns 4 into 5 and leaves 15 as 15. The arrows step by 2 from a
            // minimum of 3 up to 31, so only a typed value can be even.
            get { return (int)nudK.Value | 1; }
        }
    }
}
