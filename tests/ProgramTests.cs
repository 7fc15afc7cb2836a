using System.Drawing;
using System.Windows.Forms;
using NComputerVision.TestApp;
using Xunit;

namespace Tests
{
    public class ProgramTests
    {
        [Fact]
        public void StartsWithMenusDisabledAndToolbarHidden()
        {
            Mainform form = Ui.Start();
            Assert.Equal("Gray Scale", Ui.Item(form, "miGrayScale").Text);
            Assert.False(Ui.Item(form, "miTransform").Enabled);
            Assert.False(Ui.Item(form, "miSave").Enabled);
            Assert.False(Ui.Item(form, "miUndo").Enabled);
            Assert.False(Ui.Item(form, "btnRectangleSelect").Owner.Visible);
            form.Close();
        }

        [Fact]
        public void OpenScalesAndEnablesTransform()
        {
            Mainform form = Ui.Open(Ui.Draw(40, 30, g => g.FillRectangle(Brushes.Red, 5, 5, 10, 10)));
            Assert.Equal(new Size(40, 30), form.ActiveMdiChildImage.Size);
            Assert.Equal(Color.FromArgb(255, 0, 0), form.ActiveMdiChildImage.GetPixel(8, 8));
            Assert.True(Ui.Item(form, "miTransform").Enabled);
            Assert.True(Ui.Item(form, "miSave").Enabled);
            form.Close();
        }

        [Fact]
        public void AboutOpensAndOkCloses()
        {
            Mainform form = Ui.Start();
            var dlg = Ui.Click<NComputerVision.TestApp.Dialogs.HelpDlg>(form, "aboutToolStripMenuItem", d => { });
            Assert.Equal(DialogResult.OK, dlg.DialogResult);
            Assert.False(dlg.Visible);
            form.Close();
        }
    }
}
