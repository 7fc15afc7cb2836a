using System;
using System.Collections.Generic;
using System.Drawing;
using System.Linq;
using System.Threading.Tasks;
using NComputerVision.Common;
using NComputerVision.DataStructures;

namespace NComputerVision.Contour
{
    /// <summary>
    /// Finds circles through the edge points (gray value 128 or more) of a binary edge image with
    /// votes in centre and radius.
    /// </summary>
    public class Hough_FitCircle
    {
        /// <summary>The smallest radius, and how near two centres count as one.</summary>
        internal const int MinRadius = 4;
        internal static readonly double[,] Box = { { 1, 1, 1 }, { 1, 1, 1 }, { 1, 1, 1 } };
        private readonly List<Point> m_points;
        private readonly int[][] m_votes, m_radius;

        public Hough_FitCircle(int[][] data)
        {
            m_points = Hough_FitLine.EdgePoints(data);
            m_votes = ImageConvert.NewMat(data.Length, data[0].Length);
            m_radius = ImageConvert.NewMat(data.Length, data[0].Length);
            DetectionNumber = 1;
        }

        public int DetectionNumber { get; set; }

        /// <summary>
        /// Votes for each radius up to half the smaller image side, and keeps for each centre the
        /// votes of its best radius and that radius.
        /// </summary>
        public void AccumulateCircles()
        {
            int w = m_votes.Length, h = m_votes[0].Length, max = Math.Min(w, h) / 2, s = h + 2 * max;
            // a margin of max around the image takes the votes that miss it
            int[] at = m_points.Select(p => (p.X + max) * s + p.Y + max).ToArray();
            Parallel.For(MinRadius, max + 1, r =>
            {
                int[] acc = new int[(w + 2 * max) * s];
                double step = Math.PI / (4 * r);
                Vote(acc, at, Enumerable.Range(0, 8 * r).Select(k => (int)Math.Round(r * Math.Cos(k * step)) * s + (int)Math.Round(r * Math.Sin(k * step))).Distinct().ToArray());
                lock (m_votes)
                {
                    for (int i = 0; i < w * h; i++)
                    {
                        int x = i / h, y = i % h, v = acc[(x + max) * s + y + max];
                        if (v > m_votes[x][y] || v == m_votes[x][y] && r < m_radius[x][y])
                        {
                            m_votes[x][y] = v;
                            m_radius[x][y] = r;
                        }
                    }
                }
            });
        }

        /// <summary>
        /// The DetectionNumber strongest centres, none near a stronger one.
        /// </summary>
        public List<Circle> FindCircles()
        {
            return Hough_FitLine.Peaks(m_votes, Box, 0, DetectionNumber, Near).Select(c => new Circle(c, m_radius[c.X][c.Y])).ToList();
        }

        /// <summary>Votes at each point plus each offset, two offsets per pass.</summary>
        private static void Vote(int[] acc, int[] at, int[] d)
        {
            for (int i = 0; i < d.Length; i += 2)
            {
                int o = d[i], q = d[Math.Min(i + 1, d.Length - 1)], n = i + 1 < d.Length ? 1 : 0;
                foreach (int a in at)
                {
                    acc[a + o]++;
                    acc[a + q] += n;
                }
            }
        }

        internal static readonly Func<Point, IEnumerable<Point>> Near = p => Hough_FitLine.Window(p, MinRadius);
    }
}
