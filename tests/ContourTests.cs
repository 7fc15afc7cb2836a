/*
 * Checks the contour tool and the Hough line and circle fitters, both through menu items and by
 * calling Hough_FitLine, Hough_FitCircle and their _2 variants directly. Run opens a drawing,
 * performs the click and asserts that exactly one history step was added. It then collects every
 * strongly red pixel (R > 150, G < 100) as the overlay the tool drew. Fit asks the Hough dialog
 * for 2 shapes. The assertions require every red pixel to lie close to the drawn geometry.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Linq;
using NComputerVision.Contour;
using NComputerVision.DataStructures;
using NComputerVision.TestApp;
using NComputerVision.TestApp.Dialogs;
using Xunit;

namespace Tests
{
    public class ContourTests
    {
        /// <summary>
        /// The diagonal runs along y = x + 10, which is 10/√2 ≈ 7.07 from the origin at 45°. The
        /// horizontal line is at y = 30.
        /// </summary>
        static readonly Bitmap Lines = Ui.Draw(48, 48, g => { g.DrawLine(Pens.White, 0, 10, 37, 47); g.DrawLine(Pens.White, 0, 30, 47, 30); });
        /// <summary>
        /// The bounding boxes give centre (18,18) with radius 12, and centre (44,46) with radius
        /// 14.
        /// </summary>
        static readonly Bitmap Circles = Ui.Draw(64, 64, g => { g.DrawEllipse(Pens.White, 6, 6, 24, 24); g.DrawEllipse(Pens.White, 30, 32, 28, 28); });

        static List<Point> Run(Bitmap bmp, Action<Mainform> click)
        {
            Mainform form = Ui.Open(bmp);
            click(form);
            Bitmap result = form.ActiveMdiChildImage;
            Assert.Equal(2, Ui.Child(form).History.Count);
            form.Close();
            // Flat index i maps to column i % width and row i / width. With a width of 48, i = 100
            // gives (4,2).
            return Enumerable.Range(0, bmp.Width * bmp.Height).Select(i => new Point(i % bmp.Width, i / bmp.Width))
                .Where(p => result.GetPixel(p.X, p.Y).R > 150 && result.GetPixel(p.X, p.Y).G < 100).ToList();
        }

        static List<Point> Fit(Bitmap bmp, string item)
        {
            return Run(bmp, f => Ui.Click<HoughDlg>(f, item, d => Ui.Set(d, "nudNumber", 2)));
        }

        [Fact]
        public void ContourLiesOnSquareEdges()
        {
            // A few gray levels of noise on every pixel.
            Bitmap bmp = Ui.Draw(48, 48, g => g.FillRectangle(Brushes.White, 12, 12, 24, 24));
            Random r = new Random(1);
            // Seed 1 makes the noise repeatable. Subtracting 0..7 and taking the absolute value
            // keeps white at 248..255 and black at 0..7, never negative.
            for (int i = 0, v; i < 48 * 48; i++)
            {
                v = Math.Abs(bmp.GetPixel(i % 48, i / 48).R - r.Next(8));
                bmp.SetPixel(i % 48, i / 48, Color.FromArgb(v, v, v));
            }
            List<Point> red = Run(bmp, f => Ui.Click(f, "contourToolStripMenuItem"));
            Assert.True(red.Count > 60);
            // The square spans 12..35, so its edges lie 11.5 from the centre 23.5 in Chebyshev
            // distance. The range 9.5..12.5 allows about one pixel either side.
            Assert.All(red, p => Assert.InRange(Math.Max(Math.Abs(p.X - 23.5), Math.Abs(p.Y - 23.5)), 9.5, 12.5));
        }

        [Theory]
        [InlineData("lineToolStripMenuItem")]
        [InlineData("lineToolStripMenuItem1")]
        public void LineIsDrawnOver(string item)
        {
            List<Point> red = Fit(Ui.Draw(48, 48, g => g.DrawLine(Pens.White, 4, 40, 44, 8)), item);
            Assert.True(red.Count > 30);
            // The line through (4,40) and (44,8) has normal (32,40): 32·4 + 40·40 = 1728 = 32·44 +
            // 40·8. Dividing by √2624 gives the pixel distance.
            Assert.All(red, p => Assert.InRange(Math.Abs(32 * p.X + 40 * p.Y - 1728) / Math.Sqrt(32 * 32 + 40 * 40), 0, 1.5));
        }

        [Theory]
        [InlineData("circleToolStripMenuItem")]
        [InlineData("circleToolStripMenuItem1")]
        public void CirclesAreDrawnOver(string item)
        {
            List<Point> red = Fit(Circles, item);
            Func<Point, double, double, double, double> off = (p, x, y, r) => Math.Abs(Math.Sqrt((p.X - x) * (p.X - x) + (p.Y - y) * (p.Y - y)) - r);
            Assert.All(red, p => Assert.InRange(Math.Min(off(p, 18, 18, 12), off(p, 44, 46, 14)), 0, 2));
            // More than 40 red pixels on each side of x = 32 shows that both circles were drawn,
            // not just one.
            Assert.True(red.Count(p => p.X < 32) > 40 && red.Count(p => p.X > 32) > 40);
        }

        [Fact]
        public void LinesHaveTheirAngleAndOffset()
        {
            int[][] data = Ui.Gray(Lines);
            foreach (Hough_FitLine fit in new[] { new Hough_FitLine(data), new Hough_FitLine_2(data) })
            {
                fit.AccumulateLines();
                // Sorting by |dy| puts the horizontal line first and the 45° line second, to match
                // the expected arrays.
                List<LineSegment> lines = fit.FindLines().OrderBy(l => Math.Abs(l.End.Y - l.Start.Y)).ToList();
                Assert.Equal(2, lines.Count);
                for (int i = 0; i < 2; i++)
                {
                    double dx = lines[i].End.X - lines[i].Start.X, dy = lines[i].End.Y - lines[i].Start.Y;
                    // The offset is the cross product of Start with the direction, divided by the
                    // length, which gives the signed distance of the line from the origin.
                    double angle = Math.Atan2(dy, dx) * 180 / Math.PI, offset = (lines[i].Start.Y * dx - lines[i].Start.X * dy) / Math.Sqrt(dx * dx + dy * dy);
                    // Adding 360 and taking the result mod 180 makes both directions of a segment
                    // match. For example, −135° becomes 225 % 180 = 45.
                    Assert.InRange(Math.Abs((angle + 360) % 180 - new[] { 0, 45 }[i]), 0, 2);
                    Assert.InRange(Math.Abs(Math.Abs(offset) - new[] { 30, 7.07 }[i]), 0, 1.5);
                }
            }
            data = Ui.Gray(Ui.Draw(100, 100, g => g.DrawRectangle(Pens.White, 30, 30, 40, 40)));
            foreach (Hough_FitLine fit in new[] { new Hough_FitLine(data), new Hough_FitLine_2(data) })
            {
                fit.AccumulateLines();
                // The square's four sides must come out as exactly four segments that are purely
                // vertical or purely horizontal.
                Assert.Equal(4, fit.FindLines().Count(l => l.Start.X == l.End.X || l.Start.Y == l.End.Y));
            }
        }

        [Fact]
        public void CirclesHaveTheirCentreAndRadius()
        {
            int[][] data = Ui.Gray(Circles);
            Hough_FitCircle fit = new Hough_FitCircle(data) { DetectionNumber = 2 };
            fit.AccumulateCircles();
            Hough_FitCircle_2 fit2 = new Hough_FitCircle_2(data);
            fit2.AccumulateCircles();
            foreach (List<Circle> found in new[] { fit.FindCircles(), fit2.FindCircles() })
            {
                List<Circle> c = found.OrderBy(x => x.Center.X).ToList();
                Assert.Equal(2, c.Count);
                // The summed absolute error of centre x, centre y and radius must stay within 2.
                Assert.InRange(Math.Abs(c[0].Center.X - 18) + Math.Abs(c[0].Center.Y - 18) + Math.Abs(c[0].Radius - 12), 0, 2);
                Assert.InRange(Math.Abs(c[1].Center.X - 44) + Math.Abs(c[1].Center.Y - 46) + Math.Abs(c[1].Radius - 14), 0, 2);
            }
        }

        [Fact]
        public void BlankImageGivesNothing()
        {
            int[][] data = Ui.Gray(Ui.Draw(32, 32, g => { }));
            Hough_FitLine line = new Hough_FitLine(data), line2 = new Hough_FitLine_2(data);
            Hough_FitCircle circle = new Hough_FitCircle(data);
            Hough_FitCircle_2 circle2 = new Hough_FitCircle_2(data);
            line.AccumulateLines();
            line2.AccumulateLines();
            circle.AccumulateCircles();
            circle2.AccumulateCircles();
            // With no bright pixels, none of the four fitters may report a shape.
            Assert.Empty(line.FindLines().Concat(line2.FindLines()));
            Assert.Empty(circle.FindCircles().Concat(circle2.FindCircles()));
        }
    }
}
