/*
 * Tests the gray-value commands through menu items and dialogs, and the GrayScaleProcessor rules
 * directly, with values traced by hand. Images are built from gray levels, either as a 40×30
 * background with one filled rectangle or as a 4-row strip with one level per column that is read
 * back along its top row. For dialogs, the tests read the Histogram array of a HistCtrl found by
 * name, or measure the height of a drawn bar. Menu tests also check Undo and how many history
 * steps a command leaves.
 */
using System;
using System.Drawing;
using System.Linq;
using System.Reflection;
using System.Windows.Forms;
using NComputerVision.Image;
using NComputerVision.TestApp;
using NComputerVision.TestApp.Dialogs;
using Xunit;

namespace Tests
{
    public class GrayValueTests
    {
        static Color C(int v)
        {
            return Color.FromArgb(v, v, v);
        }

        static Bitmap Img(int bg, int fg, int x, int y, int w, int h)
        {
            return Ui.Draw(40, 30, g =>
            {
                g.Clear(C(bg));
                g.FillRectangle(new SolidBrush(C(fg)), x, y, w, h);
            });
        }

        /// <summary>
        /// There is one column per value, so Columns(99,100,150,151) is four columns wide.
        /// </summary>
        static Bitmap Columns(params int[] v)
        {
            return Ui.Draw(v.Length, 4, g =>
            {
                for (int x = 0; x < v.Length; x++)
                    g.FillRectangle(new SolidBrush(C(v[x])), x, 0, 1, 4);
            });
        }

        /// <summary>
        /// Takes element 0 of each column array, which is the top row read from left to right.
        /// </summary>
        static int[] Row(Bitmap bmp)
        {
            return Ui.Gray(bmp).Select(c => c[0]).ToArray();
        }

        static int[][] Shown(Mainform form)
        {
            return Ui.Gray(form.ActiveMdiChildImage);
        }

        static double[] Hist(Form dlg, string name)
        {
            // The search covers nested controls. Indexing [0] throws if no control has that name.
            return ((HistCtrl)dlg.Controls.Find(name, true)[0]).Histogram;
        }

        [Fact]
        public void GrayScaleShowsGrayAndUndoBringsColourBack()
        {
            Mainform form = Ui.Open(Ui.Draw(40, 30, g => g.FillRectangle(Brushes.Red, 5, 5, 10, 10)));
            Ui.Click(form, "miGrayScale");
            // Pure red comes out as gray 76, and Undo must bring back the red.
            Assert.Equal(Color.FromArgb(76, 76, 76), form.ActiveMdiChildImage.GetPixel(8, 8));
            Assert.Same(form.ActiveMdiChildImage, Ui.Child(form).History[1]);
            Ui.Click(form, "miUndo");
            Assert.Equal(Color.FromArgb(255, 0, 0), form.ActiveMdiChildImage.GetPixel(8, 8));
            form.Close();
        }

        [Fact]
        public void NormalizePlainAndRobustStretch()
        {
            Mainform form = Ui.Open(Img(100, 150, 0, 0, 20, 30));
            Ui.Click<NormalizeDlg>(form, "miNormalize", d => { });
            // A two-level image must stretch to exactly 0 and 255, whether the stretch is plain or
            // robust.
            Assert.Equal(new[] { 0, 255 }, Shown(form).SelectMany(c => c).Distinct().OrderBy(v => v));
            Ui.Click(form, "miUndo");
            Ui.Click<NormalizeDlg>(form, "miNormalize", d => Ui.Set(d, "cbRobust", true));
            Assert.Equal(new[] { 0, 255 }, Shown(form).SelectMany(c => c).Distinct().OrderBy(v => v));
            form.Close();
        }

        [Fact]
        public void HistogramShowsBothHistogramsAndFeatures()
        {
            Mainform form = Ui.Open(Img(0, 255, 0, 0, 20, 30));
            Ui.Click<HistDlg>(form, "miHistogram", d =>
            {
                Assert.Equal(1, Hist(d, "histCtrlHist")[0]);
                Assert.Equal(1, Hist(d, "histCtrlHist")[255]);
                Assert.Equal(0.5, Hist(d, "histCtrlCumulative")[254]);
                Assert.Equal(1, Hist(d, "histCtrlCumulative")[255]);
                // The number is formatted with the current culture, as the labels are, rather than
                // compared to a fixed "127.50". A 50/50 image of 0 and 255 has mean 127.5 and
                // standard deviation 127.5.
                string f = 127.5.ToString("F2");
                Assert.Equal(new[] { "Min: 0", "Max: 255", "Mean: " + f, "Std. Dev.: " + f },
                    new[] { "lblMin", "lblMax", "lblMean", "lblStdDev" }.Select(n => d.Controls.Find(n, true)[0].Text));
            });
            // Showing the histogram must not add a history step.
            Assert.Single(Ui.Child(form).History);
            form.Close();
        }

        static double Bar(Form dlg, string name)
        {
            Control c = dlg.Controls.Find(name, true)[0];
            Bitmap b = new Bitmap(c.Width, c.Height);
            c.DrawToBitmap(b, new Rectangle(Point.Empty, c.Size));
            // Renders the control and counts the black pixels in column 2, as a fraction of the
            // client height rounded to 2 places.
            return Math.Round(Enumerable.Range(0, c.Height).Count(y => b.GetPixel(2, y).ToArgb() == Color.Black.ToArgb()) / (double)c.ClientSize.Height, 2);
        }

        static void Slide(Form dlg, string name, int value)
        {
            TrackBar tb = (TrackBar)dlg.Controls.Find(name, true)[0];
            tb.Value = value;
            // Setting Value alone does not raise Scroll, so the protected OnScroll is called
            // through reflection to run the dialog's handler.
            typeof(TrackBar).GetMethod("OnScroll", BindingFlags.NonPublic | BindingFlags.Instance).Invoke(tb, new object[] { EventArgs.Empty });
        }

        [Fact]
        public void IntensityDistributionShowsProfilesAndScanLines()
        {
            Mainform form = Ui.Open(Img(0, 255, 0, 0, 10, 15));
            Ui.Click<IntensityDistDlg>(form, "intensityDistributionToolStripMenuItem", d =>
            {
                // The white block is 10×15 on a 40×30 image. Column 0 averages 15 white rows out
                // of 30, giving 127.5, and row 0 averages 10 white columns out of 40, giving
                // 63.75. Both are divided by 256.
                Assert.Equal(127.5 / 256, Hist(d, "histCtrlX")[0], 9);
                Assert.Equal(63.75 / 256, Hist(d, "histCtrlY")[0], 9);
                Assert.Equal(new[] { 0.5, 0.25 }, new[] { Bar(d, "histCtrlX"), Bar(d, "histCtrlY") });
                Ui.Set(d, "cbXaxisPerScanLine", true);
                Ui.Set(d, "cbYaxisPerScanLine", true);
                // Per scan line, row 0 and column 0 start inside the block, so each reads 255.
                Assert.Equal(255 / 256.0, Hist(d, "histCtrlX")[0]);
                Assert.Equal(255 / 256.0, Hist(d, "histCtrlY")[0]);
                Slide(d, "tbXaxis_Yvalue", 20);
                Slide(d, "tbYaxis_Xvalue", 20);
                // Row 20 and column 20 lie outside the block, so both read 0.
                Assert.Equal(0, Hist(d, "histCtrlX")[0]);
                Assert.Equal(0, Hist(d, "histCtrlY")[0]);
                Ui.Set(d, "cbXaxisPerScanLine", false);
                Ui.Set(d, "cbYaxisPerScanLine", false);
                Assert.Equal(127.5 / 256, Hist(d, "histCtrlX")[0], 9);
                Assert.Equal(63.75 / 256, Hist(d, "histCtrlY")[0], 9);
            });
            form.Close();
        }

        [Fact]
        public void ThresholdSimpleDynamicAndBoth()
        {
            Bitmap bmp = Img(0, 100, 0, 0, 20, 30);
            // The left 20 columns are 100 on a background of 0, with a lone 200 at (30,5).
            bmp.SetPixel(30, 5, C(200));
            Mainform form = Ui.Open(bmp);
            Func<int[]> probe = () => new[] { Shown(form)[10][10], Shown(form)[19][10], Shown(form)[20][10], Shown(form)[30][5] };
            Action<ThresholdDlg> simple = d => { Ui.Set(d, "nudGmin", 50); Ui.Set(d, "nudGmax", 150); };
            Action<ThresholdDlg> dynamic = d => { Ui.Set(d, "cbDynamic", true); Ui.Set(d, "nudGdiff", 20); Ui.Set(d, "nudK", 3); };
            Ui.Click(form, "miThreshold", simple);
            // The band 50..150 keeps the two 100 pixels and rejects the 0 and the 200.
            Assert.Equal(new[] { 255, 255, 0, 0 }, probe());
            Ui.Click(form, "miUndo");
            Ui.Click<ThresholdDlg>(form, "miThreshold", d => { Ui.Set(d, "cbSimple", false); dynamic(d); });
            // With K 3, an interior 100 equals its window mean and fails. At column 19 the mean is
            // 600/9 ≈ 66.7, and 100 − 66.7 > 20 passes. The lone 200 beats its mean of 22 and also
            // passes.
            Assert.Equal(new[] { 0, 255, 0, 255 }, probe());
            Ui.Click(form, "miUndo");
            // The combined delegate sets both groups. Only column 19 passes both tests, and the
            // result is still one history step.
            Ui.Click(form, "miThreshold", simple + dynamic);
            Assert.Equal(new[] { 0, 255, 0, 0 }, probe());
            Assert.Equal(2, Ui.Child(form).History.Count);
            form.Close();
        }

        [Fact]
        public void GrayValueInverse()
        {
            Mainform form = Ui.Open(Img(0, 100, 0, 0, 20, 30));
            Ui.Click(form, "grayValueInverseToolStripMenuItem");
            // Inversion gives 255 − v, so 100 becomes 155 and 0 becomes 255.
            Assert.Equal(new[] { 155, 255 }, new[] { Shown(form)[5][5], Shown(form)[30][5] });
            form.Close();
        }

        [Fact]
        public void MirrorKeepsColours()
        {
            Mainform form = Ui.Open(Ui.Draw(40, 30, g => g.FillRectangle(Brushes.Red, 0, 0, 10, 30)));
            Ui.Click(form, "mirrorToolStripMenuItem");
            // The red band at columns 0..9 must move to 30..39.
            Assert.Equal(new[] { Color.FromArgb(0, 0, 0), Color.FromArgb(255, 0, 0) }, new[] { 5, 35 }.Select(x => form.ActiveMdiChildImage.GetPixel(x, 5)));
            form.Close();
        }

        [Fact]
        public void MomentCrossOnCentreOfGravity()
        {
            // The white 31×11 block at (10,20) has its centre of gravity at (25,25). The cross
            // must be red along row 25 far out to x=3 and x=60, and at (25,22) and (25,28). The
            // white pixel at (30,22), off the cross, and the black pixel at (25,10) must stay as
            // they were.
            Mainform form = Ui.Open(Ui.Draw(64, 48, g => g.FillRectangle(Brushes.White, 10, 20, 31, 11)));
            Ui.Click(form, "momentToolStripMenuItem");
            Bitmap bmp = form.ActiveMdiChildImage;
            foreach (Point p in new[] { new Point(25, 25), new Point(25, 22), new Point(25, 28), new Point(3, 25), new Point(60, 25) })
                Assert.Equal(Color.FromArgb(255, 0, 0), bmp.GetPixel(p.X, p.Y));
            Assert.Equal(Color.FromArgb(255, 255, 255), bmp.GetPixel(30, 22));
            Assert.Equal(Color.FromArgb(0, 0, 0), bmp.GetPixel(25, 10));
            form.Close();
        }

        [Fact]
        public void NormalizeRules()
        {
            // A flat image has no range to stretch and must stay at 77.
            Assert.Equal(new[] { 77, 77 }, Row(GrayScaleProcessor.Normalize(Columns(77, 77))));
            int[] ramp = Enumerable.Range(100, 40).ToArray();
            // The ramp 100..139 cut by 5 on each side fits a stretch of 102..137 onto 0..255. This
            // gives (103−102)·255/35 ≈ 7 and (136−102)·255/35 ≈ 248.
            int[] robust = Row(GrayScaleProcessor.RobustNormalize(Columns(ramp), 5, 5));
            Assert.Equal(new[] { 0, 0, 0, 7 }, robust.Take(4));
            Assert.Equal(new[] { 248, 255, 255, 255 }, robust.Skip(36));
            // A plain stretch maps 100..139 onto 0..255, so 101 becomes 255/39 ≈ 6.5, rounded to
            // 7.
            Assert.Equal(new[] { 0, 7, 255 }, Row(GrayScaleProcessor.Normalize(Columns(ramp))).Where((v, i) => i == 0 || i == 1 || i == 39));
        }

        [Fact]
        public void ThresholdRules()
        {
            // Both bounds are inclusive: 100 and 150 pass, while 99 and 151 fail.
            Assert.Equal(new[] { 0, 255, 255, 0 }, Row(GrayScaleProcessor.ThresholdSimple(Columns(99, 100, 150, 151), 100, 150)));
            Assert.Equal(new[] { 0, 0, 0 }, Row(GrayScaleProcessor.ThresholdDynamic(Columns(90, 90, 90), 1, 3)));
            int[] step = { 50, 50, 50, 100, 100, 100 };
            // For the first 100, a 3-wide window averages 50, 100 and 100 to 83.3, a gap of 16.7.
            // So a Gdiff of 16 passes and 17 fails.
            Assert.Equal(new[] { 0, 0, 0, 255, 0, 0 }, Row(GrayScaleProcessor.ThresholdDynamic(Columns(step), 16, 3)));
            Assert.Equal(new[] { 0, 0, 0, 0, 0, 0 }, Row(GrayScaleProcessor.ThresholdDynamic(Columns(step), 17, 3)));
        }

        [Fact]
        public void FeaturesOfKnownImage()
        {
            GrayValueFeatures f;
            // Ten columns of 200 and thirty of 40 give a mean of (2000 + 1200)/40 = 80. The
            // variance is ¼·120² + ¾·40² = 4800.
            GrayScaleProcessor.RetrieveFeatureSet(Img(40, 200, 0, 0, 10, 30), out f);
            Assert.Equal(new[] { 40, 200 }, new[] { f.Min, f.Max });
            Assert.Equal(80, f.Mean, 9);
            Assert.Equal(Math.Sqrt(4800), f.StdDev, 9);
        }
    }
}
