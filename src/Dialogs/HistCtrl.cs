using System;
using System.Windows.Forms;

namespace NComputerVision.TestApp.Dialogs
{
    public class HistCtrl : UserControl
    {
        public double[] Histogram { get; set; }
    }
}
