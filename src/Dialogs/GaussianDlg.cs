using System;
using System.Windows.Forms;
using NComputerVision.Image;

namespace NComputerVision.TestApp.Dialogs
{
    public class GaussianDlg : Form
    {
        public double Sigma { get { throw new NotImplementedException(); } }
        public bool Color { get { throw new NotImplementedException(); } }
    }
}
