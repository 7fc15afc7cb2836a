using System;
using System.Windows.Forms;
using NComputerVision.Image;

namespace NComputerVision.TestApp.Dialogs
{
    public class HelpDlg : Form
    {
    }
}
