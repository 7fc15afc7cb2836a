using System;
using System.Windows.Forms;
using NComputerVision.Image;

namespace NComputerVision.TestApp.Dialogs
{
    public class HoughDlg : Form
    {
        public int DetectionNumber { get { throw new NotImplementedException(); } }
    }
}
