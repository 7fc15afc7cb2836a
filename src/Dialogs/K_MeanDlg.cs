using System;
using System.Windows.Forms;
using NComputerVision.Image;

namespace NComputerVision.TestApp.Dialogs
{
    public class K_MeanDlg : Form
    {
        public int K { get { throw new NotImplementedException(); } }
        public bool Color { get { throw new NotImplementedException(); } }
    }
}
