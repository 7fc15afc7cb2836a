using System;
using System.Windows.Forms;
using NComputerVision.Image;

namespace NComputerVision.TestApp.Dialogs
{
    public class AffineTransDlg : Form
    {
        public bool Translate { get { throw new NotImplementedException(); } }
        public bool ScaleTrans { get { throw new NotImplementedException(); } }
        public bool Rotate { get { throw new NotImplementedException(); } }
        public bool Skew { get { throw new NotImplementedException(); } }
        public double Tr { get { throw new NotImplementedException(); } }
        public double Tc { get { throw new NotImplementedException(); } }
        public double Sr { get { throw new NotImplementedException(); } }
        public double Sc { get { throw new NotImplementedException(); } }
        public double Alpha { get { throw new NotImplementedException(); } }
        public double Theta { get { throw new NotImplementedException(); } }
        public bool RotateBI { get { throw new NotImplementedException(); } }
        public bool SkewBI { get { throw new NotImplementedException(); } }
    }
}
