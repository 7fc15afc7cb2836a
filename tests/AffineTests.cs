/*
 * Runs affine transforms through the main window's dialog and through RgbAffineTransformation
 * directly, then checks where a single white pixel on a black 41×41 image ends up. Run opens the
 * image, picks a radio button and fills spin boxes by name. Lands then asserts that the expected
 * pixel is 255, checks how long the child's history is and closes the form. A history of 2 is
 * expected after one transform and 3 after two. When OK is pressed with no choice made, the
 * history stays at 1.
 */
using System;
using System.Drawing;
using NComputerVision.Common;
using NComputerVision.Image;
using NComputerVision.TestApp;
using NComputerVision.TestApp.Dialogs;
using Xunit;

namespace Tests
{
    public class AffineTests
    {
        static Bitmap Mark(int x, int y)
        {
            Bitmap bmp = Ui.Draw(41, 41, g => { });
            bmp.SetPixel(x, y, Color.White);
            return bmp;
        }

        static Mainform Run(Bitmap bmp, string radio, params object[] values)
        {
            Mainform form = Ui.Open(bmp);
            Ui.Click<AffineTransDlg>(form, "miAffineTrans", d =>
            {
                if (radio != null)
                    Ui.Set(d, radio, true);
                // The values alternate between a control name and its value, so i steps by 2. For
                // example, "nudTr", 5, "nudTc", -7 sets two controls.
                for (int i = 0; i < values.Length; i += 2)
                    Ui.Set(d, (string)values[i], values[i + 1]);
            });
            return form;
        }

        static void Lands(Mainform form, int x, int y, int history)
        {
            Assert.Equal(255, Ui.Gray(form.ActiveMdiChildImage)[x][y]);
            Assert.Equal(history, Ui.Child(form).History.Count);
            form.Close();
        }

        [Fact]
        public void TranslateMovesImage()
        {
            // A row shift of 5 and a column shift of -7 move the mark from (10,10) to x=3, y=15.
            Lands(Run(Mark(10, 10), "rbTranslate", "nudTr", 5, "nudTc", -7), 3, 15, 2);
        }

        [Fact]
        public void ScaleResizesWindow()
        {
            // Sr scales the height and Sc the width. The expected size is 41×3 = 123 wide and
            // 41×1.5 = 61.5 high, rounded up to 62. The window's client area must match it.
            Mainform form = Run(Mark(10, 10), "rbScale", "nudSr", 1.5, "nudSc", 3);
            Assert.Equal(new Size(123, 62), form.ActiveMdiChildImage.Size);
            Assert.Equal(new Size(123, 62), Ui.Child(form).ClientSize);
            Lands(form, 31, 15, 2);
        }

        [Fact]
        public void RotateNearestThenBilinear()
        {
            // Turning 90° about the centre (20,20) takes (30,20) to (20,10). A second bilinear
            // turn, made as a further history step, takes it on to (10,20).
            Mainform form = Run(Mark(30, 20), "rbRotate", "nudAlpha", 90);
            Assert.Equal(255, Ui.Gray(form.ActiveMdiChildImage)[20][10]);
            Ui.Click<AffineTransDlg>(form, "miAffineTrans", d =>
            {
                Ui.Set(d, "rbRotate", true);
                Ui.Set(d, "nudAlpha", 90);
                Ui.Set(d, "cbRotateBI", true);
            });
            Lands(form, 10, 20, 3);
        }

        [Fact]
        public void SkewShearsRows()
        {
            // The tests expect each row to shift by (20 − y)·tan θ. At 45°, row 0 moves right by
            // 20, so (10,0) lands at (30,0). Row 40 moves left by 20, as checked below.
            Lands(Run(Mark(10, 0), "rbSkew", "nudTheta", 45), 30, 0, 2);
        }

        [Fact]
        public void OkWithoutChoiceKeepsImage()
        {
            Bitmap bmp = Mark(10, 10);
            Mainform form = Ui.Open(bmp);
            Bitmap before = form.ActiveMdiChildImage;
            // OK is pressed with nothing chosen, so the same Bitmap instance must stay shown.
            Ui.Click<AffineTransDlg>(form, "miAffineTrans", d => { });
            Assert.Same(before, form.ActiveMdiChildImage);
            Lands(form, 10, 10, 1);
        }

        [Fact]
        public void MarkedPixelLandsWhereSent()
        {
            Func<Bitmap, int, int, bool> white = (b, x, y) => Ui.Gray(b)[x][y] == 255;
            Assert.True(white(RgbAffineTransformation.Translate(Mark(10, 10), -3, 4), 14, 7));
            Bitmap s = RgbAffineTransformation.Scale(Mark(10, 10), 2, 3);
            Assert.Equal(new Size(123, 82), s.Size);
            // A factor of 3 in columns and 2 in rows turns the pixel at (10,10) into the block x
            // 30..32, y 20..21. The pixels just outside it, at (33,20) and (30,22), must stay
            // black.
            Assert.True(white(s, 30, 20) && white(s, 32, 21) && !white(s, 33, 20) && !white(s, 30, 22));
            Assert.True(white(RgbAffineTransformation.Rotate(Mark(30, 20), -90, false), 20, 30));
            Assert.True(white(RgbAffineTransformation.Skew(Mark(30, 40), 45, true), 10, 40));
            // Shifting 31 columns pushes the mark from x=10 to 41, off the image. With wrap-around
            // it would reach column 0, so that column must stay 0.
            Assert.Equal(0, Ui.Gray(RgbAffineTransformation.Translate(Mark(10, 10), 0, 31))[0][10]);
            // A white 101×7 image scaled by 0.5 in rows and 1.5 in columns is 151.5 by 3.5.
            // Reading [151][3] as white shows that both sizes round up and that the last column
            // and row are filled.
            Assert.Equal(255, Ui.Gray(RgbAffineTransformation.Scale(Ui.Draw(101, 7, g => g.Clear(Color.White)), 0.5, 1.5))[151][3]);
        }

        [Fact]
        public void RotationsComposeAndInterpolationsAgree()
        {
            Bitmap bmp = Ui.Draw(41, 41, g =>
            {
                g.FillEllipse(Brushes.Orange, 3, 5, 20, 12);
                g.FillRectangle(Brushes.Blue, 25, 20, 10, 15);
            });
            // The channels are compared in full, so colour differences count, not only gray ones.
            Func<Bitmap, int[][][]> ch = ImageConvert.ReadChannels;
            Bitmap half = RgbAffineTransformation.Rotate(bmp, 180, false);
            // Two 90° turns must equal one 180° turn. At these exact angles and at a 45° skew,
            // bilinear and nearest interpolation must agree. The last assertion makes sure the
            // drawing is not symmetric, so that the equalities are not trivial.
            Assert.Equal(ch(half), ch(RgbAffineTransformation.Rotate(RgbAffineTransformation.Rotate(bmp, 90, false), 90, false)));
            Assert.Equal(ch(half), ch(RgbAffineTransformation.Rotate(bmp, 180, true)));
            Assert.Equal(ch(RgbAffineTransformation.Rotate(bmp, 90, false)), ch(RgbAffineTransformation.Rotate(bmp, 90, true)));
            Assert.Equal(ch(RgbAffineTransformation.Skew(bmp, 45, false)), ch(RgbAffineTransformation.Skew(bmp, 45, true)));
            Assert.NotEqual(ch(bmp), ch(half));
        }
    }
}
