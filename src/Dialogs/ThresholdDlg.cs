using System;
using System.Windows.Forms;
using NComputerVision.Image;

namespace NComputerVision.TestApp.Dialogs
{
    public class ThresholdDlg : Form
    {
        public bool Simple { get { throw new NotImplementedException(); } }
        public bool Dynamic { get { throw new NotImplementedException(); } }
        public int Gmin { get { throw new NotImplementedException(); } }
        public int Gmax { get { throw new NotImplementedException(); } }
        public int Gdiff { get { throw new NotImplementedException(); } }
        public int K { get { throw new NotImplementedException(); } }
    }
}
