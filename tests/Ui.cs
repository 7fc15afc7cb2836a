using System;
using System.Drawing;
using System.Drawing.Imaging;
using System.IO;
using System.Reflection;
using System.Windows.Forms;
using NComputerVision.Common;
using NComputerVision.TestApp;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

namespace Tests
{
    /// <summary>
    /// Drives the program as a user does: a shown Mainform, images opened through the drop path,
    /// menu items clicked by Name, modal dialogs answered from Application.Idle.
    /// </summary>
    static class Ui
    {
        public static Mainform Start()
        {
            Mainform form = new Mainform();
            form.Show();
            Application.DoEvents();
            return form;
        }

        /// <summary>
        /// Starts the program and drops bmp, saved to a temporary PNG, on the main window.
        /// </summary>
        public static Mainform Open(Bitmap bmp)
        {
            Mainform form = Start();
            Drop(form, Save(bmp));
            return form;
        }

        public static string Save(Bitmap bmp)
        {
            string file = Path.Combine(Path.GetTempPath(), Guid.NewGuid() + ".png");
            bmp.Save(file, ImageFormat.Png);
            return file;
        }

        public static void Drop(Mainform form, string file)
        {
            DataObject data = new DataObject(DataFormats.FileDrop, new string[] { file });
            DragEventArgs e = new DragEventArgs(data, 0, 0, 0, DragDropEffects.Copy, DragDropEffects.Copy);
            typeof(Control).GetMethod("OnDragDrop", BindingFlags.NonPublic | BindingFlags.Instance).Invoke(form, new object[] { e });
            Application.DoEvents();
        }

        public static PicForm Child(Mainform form)
        {
            return (PicForm)form.ActiveMdiChild;
        }

        public static ToolStripItem Item(Mainform form, string name)
        {
            foreach (Control c in form.Controls)
            {
                ToolStrip strip = c as ToolStrip;
                ToolStripItem found = strip == null ? null : Find(strip.Items, name);
                if (found != null)
                    return found;
            }
            throw new ArgumentException(name);
        }

        static ToolStripItem Find(ToolStripItemCollection items, string name)
        {
            foreach (ToolStripItem item in items)
            {
                if (item.Name == name)
                    return item;
                ToolStripMenuItem menu = item as ToolStripMenuItem;
                ToolStripItem found = menu == null ? null : Find(menu.DropDownItems, name);
                if (found != null)
                    return found;
            }
            return null;
        }

        public static void Click(Mainform form, string name)
        {
            Item(form, name).PerformClick();
            Application.DoEvents();
        }

        /// <summary>
        /// Clicks the item and answers the modal dialog of type T it opens: answer sets the
        /// controls, then the dialog's AcceptButton is clicked (its CancelButton when ok is false),
        /// or the dialog is closed when it has no such button.
        /// </summary>
        public static T Click<T>(Mainform form, string name, Action<T> answer, bool ok = true) where T : Form
        {
            T dialog = null;
            EventHandler idle = null;
            idle = delegate
            {
                foreach (Form f in Application.OpenForms)
                {
                    if (f is T && f.Modal && dialog == null)
                    {
                        Application.Idle -= idle;
                        dialog = (T)f;
                        answer(dialog);
                        IButtonControl button = ok ? dialog.AcceptButton : dialog.CancelButton;
                        if (button != null)
                            button.PerformClick();
                        else
                            dialog.Close();
                        return;
                    }
                }
            };
            Application.Idle += idle;
            Click(form, name);
            Application.Idle -= idle;
            Assert.NotNull(dialog);
            return dialog;
        }

        /// <summary>
        /// Sets a dialog control found by Name: a value for NumericUpDown, Checked for check and
        /// radio boxes.
        /// </summary>
        public static void Set(Form dialog, string name, object value)
        {
            Control c = dialog.Controls.Find(name, true)[0];
            if (c is NumericUpDown)
                ((NumericUpDown)c).Value = Convert.ToDecimal(value);
            else if (c is CheckBox)
                ((CheckBox)c).Checked = (bool)value;
            else
                ((RadioButton)c).Checked = (bool)value;
        }

        /// <summary>
        /// A black 24 bpp image of the given size with what draw paints on it.
        /// </summary>
        public static Bitmap Draw(int width, int height, Action<Graphics> draw)
        {
            Bitmap bmp = new Bitmap(width, height, PixelFormat.Format24bppRgb);
            using (Graphics g = Graphics.FromImage(bmp))
            {
                g.Clear(Color.Black);
                draw(g);
            }
            return bmp;
        }

        /// <summary>
        /// The gray values of a bitmap, data[x][y].
        /// </summary>
        public static int[][] Gray(Bitmap bmp)
        {
            int[][] data;
            int width, height;
            ImageConvert.Bitmap2Mat(bmp, out data, out width, out height);
            return data;
        }
    }
}
