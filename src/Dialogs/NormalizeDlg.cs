using System;
using System.Windows.Forms;
using NComputerVision.Image;

namespace NComputerVision.TestApp.Dialogs
{
    public class NormalizeDlg : Form
    {
        public bool Robust { get { throw new NotImplementedException(); } }
        public double Pl { get { throw new NotImplementedException(); } }
        public double Pu { get { throw new NotImplementedException(); } }
    }
}
