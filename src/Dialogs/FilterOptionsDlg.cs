/*
 * Modal dialog that lets the user pick one of two edge filters with radio buttons, with Laplace
 * checked at start. OK and Cancel close it through their DialogResult, and Enter and Esc map to
 * them.
 */
using System.Windows.Forms;
using NComputerVision.Image;

namespace NComputerVision.TestApp.Dialogs
{
    /// <summary>
    /// Edge Extraction > Filter: the filter type.
    /// </summary>
    public class FilterOptionsDlg : Form
    {
        private System.Windows.Forms.RadioButton rbLaplace;
        private System.Windows.Forms.RadioButton rbRoberts;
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
            this.rbLaplace = new System.Windows.Forms.RadioButton();
            this.rbRoberts = new System.Windows.Forms.RadioButton();
            this.btnOK = new System.Windows.Forms.Button();
            this.btnCancel = new System.Windows.Forms.Button();
            this.SuspendLayout();
            // 
            // rbLaplace
            // 
            this.rbLaplace.AutoSize = true;
            this.rbLaplace.Checked = true;
            this.rbLaplace.Location = new System.Drawing.Point(15, 12);
            this.rbLaplace.Name = "rbLaplace";
            this.rbLaplace.TabIndex = 0;
            this.rbLaplace.TabStop = true;
            this.rbLaplace.Text = "Laplace";
            // 
            // rbRoberts
            // 
            this.rbRoberts.AutoSize = true;
            this.rbRoberts.Location = new System.Drawing.Point(15, 38);
            this.rbRoberts.Name = "rbRoberts";
            this.rbRoberts.TabIndex = 1;
            this.rbRoberts.Text = "Roberts";
            // 
            // btnOK
            // 
            this.btnOK.DialogResult = System.Windows.Forms.DialogResult.OK;
            this.btnOK.Location = new System.Drawing.Point(36, 72);
            this.btnOK.Name = "btnOK";
            this.btnOK.Size = new System.Drawing.Size(75, 23);
            this.btnOK.TabIndex = 2;
            this.btnOK.Text = "OK";
            // 
            // btnCancel
            // 
            this.btnCancel.DialogResult = System.Windows.Forms.DialogResult.Cancel;
            this.btnCancel.Location = new System.Drawing.Point(117, 72);
            this.btnCancel.Name = "btnCancel";
            this.btnCancel.Size = new System.Drawing.Size(75, 23);
            this.btnCancel.TabIndex = 3;
            this.btnCancel.Text = "Cancel";
            // 
            // FilterOptionsDlg
            // 
            this.AcceptButton = this.btnOK;
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 14F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.CancelButton = this.btnCancel;
            this.ClientSize = new System.Drawing.Size(204, 107);
            this.Controls.Add(this.btnCancel);
            this.Controls.Add(this.btnOK);
            this.Controls.Add(this.rbRoberts);
            this.Controls.Add(this.rbLaplace);
            this.Font = new System.Drawing.Font("Calibri", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
            this.Name = "FilterOptionsDlg";
            this.Text = "Filter";
            this.ResumeLayout(false);
            this.PerformLayout();

        }

        private System.ComponentModel.IContainer components = null;

        public FilterOptionsDlg()
        {
            InitializeComponent();
        }

        public FilterType FilterType
        {
            // Radio buttons in one container exclude each other, so only Roberts is tested and any
            // other state reports Laplace.
            get { return rbRoberts.Checked ? FilterType.Roberts : FilterType.Laplace; }
        }
    }
}
