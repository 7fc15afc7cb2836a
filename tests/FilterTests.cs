/*
 * Runs the smoothing, median, edge, sharpening and Fourier commands through the main window,
 * checking exact pixel values. It also calls GrayScaleProcessor and RgbProcessor directly on flat
 * and step images. Run requires each command to add exactly one history step and to display that
 * same step. Square is a red 20×20 block at (10,10) on black. Step is black on the left with gray
 * 50 from column 20.
 */
using System;
using System.Drawing;
using NComputerVision.Image;
using NComputerVision.TestApp;
using NComputerVision.TestApp.Dialogs;
using Xunit;

namespace Tests
{
    public class FilterTests
    {
        static readonly Bitmap Square = Ui.Draw(40, 40, g => g.FillRectangle(Brushes.Red, 10, 10, 20, 20));
        static readonly Bitmap Step = Ui.Draw(40, 40, g => g.FillRectangle(new SolidBrush(Color.FromArgb(50, 50, 50)), 20, 0, 20, 40));

        /// <summary>
        /// Opens bmp, runs act on the main window and returns the new image, checking it was recorded.
        /// </summary>
        static Bitmap Run(Bitmap bmp, Action<Mainform> act)
        {
            Mainform form = Ui.Open(bmp);
            act(form);
            Bitmap result = form.ActiveMdiChildImage;
            Assert.Equal(2, Ui.Child(form).History.Count);
            Assert.Same(result, Ui.Child(form).History[1]);
            form.Close();
            return result;
        }

        [Fact]
        public void KMeanSmoothsGrayOrEachChannel()
        {
            Bitmap gray = Run(Square, f => Ui.Click<K_MeanDlg>(f, "miKMean", d => Ui.Set(d, "nudK", 5)));
            // Red turns into gray 76. At the left edge column 10, a 5-wide window covers columns
            // 8..12, of which 3 are red: 3/5 × 76 = 45.6, which rounds to 46.
            Assert.Equal(Color.FromArgb(46, 46, 46), gray.GetPixel(10, 20));
            Assert.Equal(Color.FromArgb(76, 76, 76), gray.GetPixel(20, 20));
            Bitmap color = Run(Square, f => Ui.Click<K_MeanDlg>(f, "miKMean", d => { Ui.Set(d, "nudK", 5); Ui.Set(d, "cbColor", true); }));
            // In colour, the same window gives 3/5 × 255 = 153 in red only.
            Assert.Equal(Color.FromArgb(153, 0, 0), color.GetPixel(10, 20));
            Assert.Equal(Color.FromArgb(255, 0, 0), color.GetPixel(20, 20));
        }

        [Fact]
        public void GaussianSmoothsGrayOrEachChannel()
        {
            Bitmap gray = Run(Square, f => Ui.Click<GaussianDlg>(f, "miGaussian", d => Ui.Set(d, "nudSigma", 2)));
            Color c = gray.GetPixel(10, 20);
            // R == B means the pixel is gray, and a partly red window puts the edge value well
            // below 76.
            Assert.True(c.R == c.B && c.R > 20 && c.R < 60, c.ToString());
            Bitmap color = Run(Square, f => Ui.Click<GaussianDlg>(f, "miGaussian", d => Ui.Set(d, "cbColor", true)));
            c = color.GetPixel(10, 20);
            // The green channel must stay 0, showing that each channel is smoothed on its own.
            Assert.True(c.G == 0 && c.R > 128 && c.R < 255, c.ToString());
            Assert.Equal(Color.FromArgb(255, 0, 0), color.GetPixel(20, 20));
        }

        [Fact]
        public void MedianRemovesLoneOutlierAndKeepsColour()
        {
            Bitmap bmp = Ui.Draw(40, 40, g =>
            {
                g.FillRectangle(Brushes.Red, 10, 10, 20, 20);
                g.FillRectangle(Brushes.White, 4, 4, 1, 1);
            });
            Bitmap result = Run(bmp, f => Ui.Click(f, "miMedian"));
            // The single white pixel is removed. The black corner just outside the square stays
            // black, while the inside stays red.
            Assert.Equal(Color.FromArgb(0, 0, 0), result.GetPixel(4, 4));
            Assert.Equal(Color.FromArgb(255, 0, 0), result.GetPixel(10, 20));
            Assert.Equal(Color.FromArgb(0, 0, 0), result.GetPixel(9, 9));
        }

        [Theory]
        [InlineData("miPrewitt", null, 20, 150)]
        [InlineData("miSobel", null, 20, 200)]
        [InlineData("miFilter", "rbLaplace", 20, 50)]
        [InlineData("miFilter", "rbRoberts", 19, 71)]
        [InlineData("miSharpenEdges", null, 20, 100)]
        [InlineData("miSharpenMore", null, 20, 200)]
        public void EdgeExtractionOnStep(string item, string radio, int x, int expected)
        {
            Bitmap result = Run(Step, f =>
            {
                if (radio == null)
                    Ui.Click(f, item);
                else
                    Ui.Click<FilterOptionsDlg>(f, item, d => Ui.Set(d, radio, true));
            });
            // The expected values are multiples of the 50 step: 3×50 for Prewitt and 4×50 for
            // Sobel. The Roberts value 71 ≈ 50√2 is read one column earlier, at 19.
            Assert.Equal(Color.FromArgb(expected, expected, expected), result.GetPixel(x, 20));
        }

        [Fact]
        public void FourierTransformShowsSpectrumOfSameSize()
        {
            Bitmap result = Run(Ui.Draw(40, 30, g => g.FillRectangle(Brushes.White, 10, 5, 8, 12)), f => Ui.Click(f, "miFourierTransform"));
            Assert.Equal(new Size(40, 30), result.Size);
            Assert.Equal(255, Ui.Gray(result)[20][15]);
            // R equal to G means the spectrum is displayed as gray.
            Assert.Equal(result.GetPixel(3, 4).R, result.GetPixel(3, 4).G);
        }

        [Fact]
        public void EdgeFiltersAreZeroOnFlatAndStrongOnStep()
        {
            Bitmap flat = Ui.Draw(32, 32, g => g.Clear(Color.FromArgb(80, 80, 80)));
            Bitmap step = Ui.Draw(32, 32, g => g.FillRectangle(Brushes.White, 16, 0, 16, 32));
            foreach (Func<Bitmap, Bitmap> f in new Func<Bitmap, Bitmap>[] { GrayScaleProcessor.Prewitt, GrayScaleProcessor.Sobel,
                b => GrayScaleProcessor.Filter(b, FilterType.Laplace), b => GrayScaleProcessor.Filter(b, FilterType.Roberts) })
            {
                Assert.All(Ui.Gray(f(flat)), col => Assert.All(col, v => Assert.Equal(0, v)));
                int[][] r = Ui.Gray(f(step));
                // One of the two columns next to the step must reach 255, while columns far from
                // it stay 0.
                Assert.Equal(255, Math.Max(r[15][10], r[16][10]));
                Assert.Equal(0, r[5][10] + r[26][10]);
            }
            Assert.Equal(80, Ui.Gray(GrayScaleProcessor.SharpenMore(flat))[0][0]);
            // On a flat image, sharpening must leave the corner pixels at 80.
            Assert.Equal(80, Ui.Gray(RgbProcessor.SharpenEdges(flat))[31][31]);
        }

        [Fact]
        public void MeanAndGaussianKeepFlatImage()
        {
            Bitmap flat = Ui.Draw(32, 32, g => g.Clear(Color.FromArgb(90, 150, 30)));
            Color c = flat.GetPixel(0, 0);
            int gray = Ui.Gray(flat)[0][0];
            // Flat colour must come back unchanged, including at the corner and the bottom edge,
            // so the window sums must not be darkened at the borders.
            foreach (Bitmap b in new[] { RgbProcessor.K_Mean(flat, 7), RgbProcessor.Gaussian(flat, 3) })
            {
                Assert.Equal(c, b.GetPixel(0, 0));
                Assert.Equal(c, b.GetPixel(16, 31));
            }
            foreach (Bitmap b in new[] { GrayScaleProcessor.K_Mean(flat, 7), GrayScaleProcessor.Gaussian(flat, 3) })
            {
                Assert.All(Ui.Gray(b), col => Assert.All(col, v => Assert.Equal(gray, v)));
            }
        }

        [Fact]
        public void FourierOfFlatImagePeaksAtCentre()
        {
            // Odd and even sizes are both tested. With integer division, the peak is expected at
            // (16,10) for both 33×20 and 32×21.
            foreach (Size s in new[] { new Size(33, 20), new Size(32, 21) })
            {
                int[][] r = Ui.Gray(GrayScaleProcessor.FourierTransform(Ui.Draw(s.Width, s.Height, g => g.Clear(Color.Gray))));
                for (int x = 0; x < s.Width; x++)
                {
                    for (int y = 0; y < s.Height; y++)
                    {
                        Assert.Equal(x == s.Width / 2 && y == s.Height / 2 ? 255 : 0, r[x][y]);
                    }
                }
            }
        }
    }
}
