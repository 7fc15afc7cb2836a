/*
 * Drives the main window as a user would and checks the resulting state. It covers the start-up
 * menu state, opening images by drop with downscaling, the About and file dialogs, undo and redo,
 * the selection tools and exit. Selections are made by calling the picture box's protected mouse
 * handlers through reflection, and the result is read from Mainform's private m_args field. File
 * dialogs are answered from Application.Idle after the FileName helper has pumped messages so the
 * dialog can fill in its controls.
 */
using System;
using System.Drawing;
using System.Drawing.Imaging;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Threading;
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
            // The toolbar is reached through one of its buttons, whose Owner is the strip.
            Assert.False(Ui.Item(form, "btnRectangleSelect").Owner.Visible);
            form.Close();
        }

        [Fact]
        public void OpenScalesAndEnablesTransform()
        {
            // 800 / 1700 rounds down to the power of two 1/4; a small image keeps its size.
            Mainform form = Ui.Open(Ui.Draw(1700, 100, g => g.FillRectangle(Brushes.Red, 0, 0, 800, 100)));
            // 1700 by 100 scaled by 1/4 gives 425 by 25, and the red 800 columns become 200, so
            // (100, 12) is red.
            Assert.Equal(new Size(425, 25), form.ActiveMdiChildImage.Size);
            PictureBox picBox = (PictureBox)Ui.Child(form).Controls[0];
            Assert.Equal(new Size(425, 25), picBox.Size);
            // The image was drawn as 24 bpp but is shown as 32 bpp RGB.
            Assert.Equal(PixelFormat.Format32bppRgb, picBox.Image.PixelFormat);
            Assert.Equal(Color.FromArgb(255, 0, 0), form.ActiveMdiChildImage.GetPixel(100, 12));
            Ui.Drop(form, Ui.Save(Ui.Draw(40, 30, g => { })));
            Assert.Equal(new Size(40, 30), form.ActiveMdiChildImage.Size);
            Assert.Equal(2, form.MdiChildren.Length);
            Assert.True(Ui.Item(form, "miTransform").Enabled);
            Assert.True(Ui.Item(form, "miSave").Enabled);
            Ui.Child(form).Close();
            // Transform and Save stay enabled while any child is open, and are disabled only once
            // the last one closes.
            Assert.True(Ui.Item(form, "miTransform").Enabled);
            Ui.Child(form).Close();
            Assert.False(Ui.Item(form, "miTransform").Enabled || Ui.Item(form, "miSave").Enabled);
            form.Close();
        }

        [Fact]
        public void AboutOpensAndOkCloses()
        {
            Mainform form = Ui.Start();
            // The answer changes nothing, so Click clicks the AcceptButton, which leaves
            // DialogResult OK and hides the dialog.
            var dlg = Ui.Click<NComputerVision.TestApp.Dialogs.HelpDlg>(form, "aboutToolStripMenuItem", d => { });
            Assert.Equal(DialogResult.OK, dlg.DialogResult);
            Assert.False(dlg.Visible);
            form.Close();
        }

        [Fact]
        public void OpenCancelledOpensNothingAndSaveWritesTheImage()
        {
            // The file dialogs list the current folder on a worker thread: keep it empty and small.
            Directory.SetCurrentDirectory(Directory.CreateDirectory(Path.Combine(Path.GetTempPath(), Guid.NewGuid().ToString())).FullName);
            Mainform form = Ui.Start();
            // FileName is called only to wait for the dialog; with ok false the CancelButton is
            // clicked, so no child opens.
            Ui.Click<Form>(form, "miOpen", d => FileName(d), false);
            Assert.Null(form.ActiveMdiChild);
            Bitmap bmp = Ui.Draw(32, 32, g => g.FillEllipse(Brushes.Yellow, 4, 4, 20, 20));
            Ui.Click<Form>(form, "miOpen", d => FileName(d).Text = Ui.Save(bmp));
            // The path is resolved against the empty temporary folder set as the current directory
            // above.
            string file = Path.GetFullPath("saved.png");
            Ui.Click<Form>(form, "miSave", d => FileName(d).Text = file);
            // The using disposes the bitmap, which releases its hold on the saved file before the
            // form closes.
            using (Bitmap saved = new Bitmap(file))
            {
                for (int x = 0; x < 32; x++)
                    for (int y = 0; y < 32; y++)
                        Assert.Equal(bmp.GetPixel(x, y), saved.GetPixel(x, y));
            }
            form.Close();
        }

        [Fact]
        public void UndoRedoStepThroughHistory()
        {
            Mainform form = Ui.Open(Ui.Draw(32, 32, g => g.FillRectangle(Brushes.Blue, 0, 0, 16, 32)));
            Bitmap colour = form.ActiveMdiChildImage;
            Ui.Click(form, "miGrayScale");
            Bitmap gray = form.ActiveMdiChildImage;
            Ui.Click(form, "miUndo");
            // Undo restores the very bitmap object stored in History, not a copy made by this
            // test.
            Assert.Same(colour, form.ActiveMdiChildImage);
            Ui.Click(form, "miUndo");
            // A second undo at the first entry leaves the index at 0.
            Assert.Equal(0, Ui.Child(form).Index);
            Ui.Click(form, "miRedo");
            Assert.Same(gray, form.ActiveMdiChildImage);
            Ui.Click(form, "miRedo");
            // Redo past the last entry keeps the index at 1.
            Assert.Equal(1, Ui.Child(form).Index);
            form.Close();
        }

        [Fact]
        public void ToolboxAndSelectToolsReachTheMainWindow()
        {
            Mainform form = Ui.Open(Ui.Draw(64, 64, g => { }));
            ToolStripButton rect = (ToolStripButton)Ui.Item(form, "btnRectangleSelect");
            ToolStripButton circle = (ToolStripButton)Ui.Item(form, "btnCircleSelect");
            ToolStripButton free = (ToolStripButton)Ui.Item(form, "btnFreeFormSelect");
            Ui.Click(form, "toolboxToolStripMenuItem");
            Assert.True(rect.Owner.Visible);
            Drag(form);
            // With no tool chosen, a drag produces no selection.
            Assert.Null(Selection(form));
            rect.PerformClick();
            Drag(form);
            // The drag runs from (10, 5) to (40, 20), giving width 30 and height 15.
            Assert.Equal(new Rectangle(10, 5, 30, 15), ((RectangleSelectionCompletedArgs)Selection(form)).Rectangle);
            Mouse(Ui.Child(form).Controls[0], "OnMouseDown", 50, 30);
            Mouse(Ui.Child(form).Controls[0], "OnMouseUp", 50, 30);
            // A press and release at one point gives an empty rectangle there.
            Assert.Equal(new Rectangle(50, 30, 0, 0), ((RectangleSelectionCompletedArgs)Selection(form)).Rectangle);
            circle.PerformClick();
            // Choosing one tool unchecks the previous one.
            Assert.False(rect.Checked);
            Drag(form);
            EllipseSelectionCompletedArgs e = (EllipseSelectionCompletedArgs)Selection(form);
            // The centre is the drag's midpoint, (25, 12.5) truncated to 12, and the radius 7
            // matches half the shorter side, 15 / 2 in integer division.
            Assert.Equal(new[] { 25, 12, 7 }, new[] { e.CX, e.CY, e.Radius });
            free.PerformClick();
            Assert.False(circle.Checked);
            Drag(form);
            // The contour holds the press point and the two move points, with no extra entry for
            // the release at the last move's position.
            Assert.Equal(new[] { new Point(10, 5), new Point(25, 12), new Point(40, 20) }, ((FreeFormSelectionCompletedArgs)Selection(form)).contour);
            free.PerformClick();
            // Clicking the checked tool again turns it off and clears the select type.
            Assert.Equal(SelectType.None, form.SelectType);
            Ui.Click(form, "toolboxToolStripMenuItem");
            Assert.False(rect.Owner.Visible);
            form.Close();
        }

        [Fact]
        public void ExitClosesTheWindows()
        {
            Mainform form = Ui.Open(Ui.Draw(32, 32, g => { }));
            PicForm child = Ui.Child(form);
            EventHandler idle = null;
            // The handler unsubscribes itself before clicking Exit, so the click happens only
            // once, after Application.Run has started its loop.
            idle = delegate
            {
                Application.Idle -= idle;
                Ui.Item(form, "exitToolStripMenuItem").PerformClick();
            };
            Application.Idle += idle;
            // Application.Run installs its own synchronization context; the saved one is put back
            // afterwards so later tests run with the previous context.
            SynchronizationContext context = SynchronizationContext.Current;
            Application.Run(form);
            SynchronizationContext.SetSynchronizationContext(context);
            Assert.True(form.IsDisposed);
            Assert.True(child.IsDisposed);
        }

        static void Drag(Mainform form)
        {
            Control picBox = Ui.Child(form).Controls[0];
            Mouse(picBox, "OnMouseDown", 10, 5);
            Mouse(picBox, "OnMouseMove", 25, 12);
            Mouse(picBox, "OnMouseMove", 40, 20);
            Mouse(picBox, "OnMouseUp", 40, 20);
        }

        /// <summary>
        /// Calling the protected handler raises the control's mouse event with the left button,
        /// without real input.
        /// </summary>
        static void Mouse(Control control, string name, int x, int y)
        {
            MouseEventArgs e = new MouseEventArgs(MouseButtons.Left, 1, x, y, 0);
            typeof(Control).GetMethod(name, BindingFlags.NonPublic | BindingFlags.Instance).Invoke(control, new object[] { e });
        }

        static ISelectionCompletedArgs Selection(Mainform form)
        {
            // m_args holds the last completed selection and stays null when no tool produced one.
            return (ISelectionCompletedArgs)typeof(Mainform).GetField("m_args", BindingFlags.NonPublic | BindingFlags.Instance).GetValue(form);
        }

        static ComboBox FileName(Form fileDialog)
        {
            // Thirty 10 ms pauses with message pumping give the dialog time to fill its list on
            // its worker thread. The file name box is the editable DropDown combo box; First
            // throws if the dialog has none.
            for (int i = 0; i < 30; i++)
            {
                Thread.Sleep(10);
                Application.DoEvents();
            }
            return fileDialog.Controls.OfType<ComboBox>().First(c => c.DropDownStyle == ComboBoxStyle.DropDown);
        }
    }
}
