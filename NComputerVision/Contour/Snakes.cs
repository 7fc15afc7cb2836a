using System;
using System.Drawing;
using System.Linq;
using NComputerVision.Image;

namespace NComputerVision.Contour
{
    /// <summary>
    /// A greedy active contour drawn to the gradient magnitude of a gray image.
    /// </summary>
    public class Snakes
    {
        private const int MaxRounds = 500;
        /// <summary>The least range of the edge term, the Sobel response of a 32 gray level step, so that noise counts little.</summary>
        private const double MinEdgeRange = 128;
        private readonly double[][] m_edge;
        private Point[] m_points;

        public Snakes(int[][] data)
        {
            double[][] gx, gy;
            GrayScaleProcessor.SobelGradient(data, out gx, out gy);
            m_edge = gx.Select((col, x) => col.Select((v, y) => Math.Sqrt(v * v + gy[x][y] * gy[x][y])).ToArray()).ToArray();
        }

        /// <summary>The weight of continuity, the squared distance to the previous point.</summary>
        public double Alpha { get; set; }

        /// <summary>The weight of curvature, the squared second difference of the points.</summary>
        public double Beta { get; set; }

        public SubpixelContour Contour
        {
            get { return new SubpixelContour(m_points.Select(p => (PointF)p)); }
        }

        /// <summary>
        /// Puts n points evenly along the rectangle one pixel inside the image border.
        /// </summary>
        public void InitializeRectangle(int n)
        {
            int w = m_edge.Length - 3, h = m_edge[0].Length - 3;
            m_points = new Point[n];
            for (int i = 0; i < n; i++)
            {
                double s = 2.0 * i * (w + h) / n;
                double x = Math.Min(s, w) - Math.Max(0, Math.Min(s - w - h, w));
                double y = Math.Max(0, Math.Min(s - w, h)) - Math.Max(0, s - 2 * w - h);
                m_points[i] = new Point(1 + (int)Math.Round(x), 1 + (int)Math.Round(y));
            }
        }

        /// <summary>
        /// Moves each point in turn to its best place in the 3x3 neighbourhood, round after round,
        /// until at most one point in fifty moves, or for MaxRounds.
        /// </summary>
        public void GreedyOptimize()
        {
            int n = m_points.Length;
            for (int round = 0, moved = n; round < MaxRounds && moved > n / 50; round++)
            {
                moved = 0;
                for (int i = 0; i < n; i++)
                {
                    Point prev = m_points[(i + n - 1) % n], next = m_points[(i + 1) % n], p = m_points[i];
                    Point[] cand = Enumerable.Range(0, 9).Select(k => new Point(p.X + (k + 1) % 3 - 1, p.Y + (k / 3 + 1) % 3 - 1))
                        .Where(c => c.X >= 0 && c.Y >= 0 && c.X < m_edge.Length && c.Y < m_edge[0].Length).ToArray();
                    double[] cont = Scale(cand, c => Square(c.X - prev.X, c.Y - prev.Y));
                    double[] curv = Scale(cand, c => Square(prev.X - 2 * c.X + next.X, prev.Y - 2 * c.Y + next.Y));
                    double[] edge = Scale(cand, c => m_edge[c.X][c.Y], MinEdgeRange);
                    int best = Enumerable.Range(0, cand.Length).OrderBy(k => Alpha * cont[k] + Beta * curv[k] - edge[k]).First();
                    if (best > 0)
                    {
                        m_points[i] = cand[best];
                        moved++;
                    }
                }
            }
        }

        private static double Square(int dx, int dy)
        {
            return dx * dx + dy * dy;
        }

        /// <summary>
        /// f over the candidates, scaled from its minimum onto 0..1 over its range, or minRange where that is larger.
        /// </summary>
        private static double[] Scale(Point[] cand, Func<Point, double> f, double minRange = 0)
        {
            double[] v = cand.Select(f).ToArray();
            double min = v.Min(), range = Math.Max(v.Max() - min, minRange);
            return v.Select(x => range > 0 ? (x - min) / range : 0).ToArray();
        }
    }
}
