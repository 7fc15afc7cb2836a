using System;
using System.Windows.Forms;
using NComputerVision.Image;

namespace NComputerVision.TestApp.Dialogs
{
    public class FilterOptionsDlg : Form
    {
        public FilterType FilterType { get { throw new NotImplementedException(); } }
    }
}
