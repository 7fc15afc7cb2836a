using System;
using System.Collections.Generic;
using System.Drawing;
using System.Linq;
using NComputerVision.Common;
using NComputerVision.DataStructures;
using NComputerVision.Image;

namespace NComputerVision.Contour
{
    /// <summary>
    /// Finds lines through the edge points (gray value 128 or more) of a binary edge image with a
    /// rho-theta accumulator, theta in 1 degree steps, rho in 1 pixel steps.
    /// </summary>
    public class Hough_FitLine
    {
        internal const int MinVotes = 10;
        private readonly int m_width, m_height, m_offset;
        protected readonly List<Point> m_points;
        private readonly double[,] m_mask;
        private readonly int[][] m_acc;

        public Hough_FitLine(int[][] data) : this(data, EdgePoints(data), new double[,] { { 1 } })
        {
        }

        /// <summary>
        /// mask sums the votes of neighbouring cells before the peak search.
        /// </summary>
        protected Hough_FitLine(int[][] data, List<Point> points, double[,] mask)
        {
            m_width = data.Length;
            m_height = data[0].Length;
            m_offset = (int)Math.Ceiling(Math.Sqrt(m_width * m_width + m_height * m_height));
            m_points = points;
            m_mask = mask;
            m_acc = ImageConvert.NewMat(180, 2 * m_offset + 1);
        }

        public void AccumulateLines()
        {
            double[] a = Enumerable.Range(0, 180).Select(t => t * Math.PI / 180).ToArray(), cos = a.Select(Math.Cos).ToArray(), sin = a.Select(Math.Sin).ToArray();
            foreach (Point p in m_points)
            {
                foreach (int t in Thetas(p))
                {
                    m_acc[t][(int)Math.Round(p.X * cos[t] + p.Y * sin[t]) + m_offset]++;
                }
            }
        }

        /// <summary>
        /// The peaks with at least half the votes of the highest, each as the segment over the
        /// Support points within a pixel of its line.
        /// </summary>
        public List<LineSegment> FindLines()
        {
            List<LineSegment> lines = new List<LineSegment>();
            foreach (Point peak in Peaks(m_acc, m_mask, 0.5, int.MaxValue, Near))
            {
                double a = peak.X * Math.PI / 180, rho = peak.Y - m_offset, cos = Math.Cos(a), sin = Math.Sin(a);
                double[] u = Support(cos, sin, rho).Where(p => Math.Abs(p.X * cos + p.Y * sin - rho) <= 1)
                    .Select(p => p.Y * cos - p.X * sin).ToArray();
                Func<double, PointF> at = v => new PointF((float)(rho * cos - v * sin), (float)(rho * sin + v * cos));
                lines.Add(new LineSegment(at(u.Min()), at(u.Max())));
            }
            return lines;
        }

        protected virtual IEnumerable<int> Thetas(Point p)
        {
            return Enumerable.Range(0, 180);
        }

        /// <summary>The pixels near the line, so that a line spans the image.</summary>
        protected virtual IEnumerable<Point> Support(double cos, double sin, double rho)
        {
            bool steep = Math.Abs(sin) >= Math.Abs(cos);
            for (int i = 0; i < (steep ? m_width : m_height); i++)
            {
                int j = (int)Math.Round(steep ? (rho - i * cos) / sin : (rho - i * sin) / cos);
                for (int k = Math.Max(j - 2, 0); k <= j + 2 && k < (steep ? m_height : m_width); k++)
                {
                    yield return steep ? new Point(i, k) : new Point(k, i);
                }
            }
        }

        /// <summary>Within 3 degrees and 3 pixels; past 0 or 180 degrees rho changes sign.</summary>
        private IEnumerable<Point> Near(Point p)
        {
            return Window(p, 3).Select(q => q.X < 0 || q.X >= 180 ? new Point((q.X + 180) % 180, 2 * m_offset - q.Y) : q);
        }

        internal static List<Point> EdgePoints(int[][] data)
        {
            return Cells(data, p => data[p.X][p.Y] >= 128);
        }

        /// <summary>The points of Sobel gradient magnitude 256 or more.</summary>
        internal static List<Point> GradientPoints(int[][] data, out double[][] gx, out double[][] gy)
        {
            GrayScaleProcessor.SobelGradient(data, out gx, out gy);
            double[][] x = gx, y = gy;
            return Cells(data, p => x[p.X][p.Y] * x[p.X][p.Y] + y[p.X][p.Y] * y[p.X][p.Y] >= 256 * 256);
        }

        /// <summary>
        /// Up to count local maxima of the votes summed over mask, strongest first, with at least
        /// MinVotes and fraction of the highest: a cell is left out when one before it is near.
        /// </summary>
        internal static List<Point> Peaks(int[][] votes, double[,] mask, double fraction, int count, Func<Point, IEnumerable<Point>> near)
        {
            double[][] acc = GrayScaleProcessor.Convolve(votes, mask);
            // Of equal cells, the one whose votes and its neighbours' lie in fewest cells comes first: the most squared votes around it.
            double[][] sharp = GrayScaleProcessor.Convolve(votes.Select(col => col.Select(v => v * v).ToArray()).ToArray(), Hough_FitCircle.Box);
            double min = Math.Max(MinVotes, fraction * acc.Max(col => col.Max()));
            List<Point> cells = Cells(acc, p => acc[p.X][p.Y] >= min).OrderByDescending(p => acc[p.X][p.Y]).ThenByDescending(p => sharp[p.X][p.Y]).ToList();
            HashSet<Point> before = new HashSet<Point>();
            List<Point> peaks = new List<Point>();
            for (int i = 0; i < cells.Count && peaks.Count < count; i++)
            {
                if (!near(cells[i]).Any(before.Contains))
                {
                    peaks.Add(cells[i]);
                }
                before.Add(cells[i]);
            }
            return peaks;
        }

        internal static IEnumerable<Point> Window(Point p, int reach)
        {
            int n = 2 * reach + 1;
            return Enumerable.Range(0, n * n).Select(i => new Point(p.X + i % n - reach, p.Y + i / n - reach));
        }

        private static List<Point> Cells<T>(T[][] m, Func<Point, bool> keep)
        {
            return Enumerable.Range(0, m.Length).SelectMany(x => Enumerable.Range(0, m[0].Length).Select(y => new Point(x, y))).Where(keep).ToList();
        }
    }
}
