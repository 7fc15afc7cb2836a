using System;
using System.Windows.Forms;
using NComputerVision.Image;

namespace NComputerVision.TestApp.Dialogs
{
    public class HistDlg : Form
    {
        public double[] Histogram { set { throw new NotImplementedException(); } }
        public double[] CumulativeHistogram { set { throw new NotImplementedException(); } }
        public GrayValueFeatures FeatureSet { set { throw new NotImplementedException(); } }
    }
}
