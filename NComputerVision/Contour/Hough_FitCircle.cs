using System;
using System.Collections.Generic;
using System.Drawing;
using System.Linq;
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
            int w = m_votes.Length, h = m_votes[0].Length;
            for (int r = MinRadius; r <= Math.Min(w, h) / 2; r++)
            {
                int[][] acc = ImageConvert.NewMat(w, h);
                double step = Math.PI / (4 * r);
                foreach (Point d in Enumerable.Range(0, 8 * r).Select(k => new Point((int)Math.Round(r * Math.Cos(k * step)), (int)Math.Round(r * Math.Sin(k * step)))).Distinct())
                {
                    foreach (Point p in m_points)
                    {
                        int x = p.X + d.X, y = p.Y + d.Y;
                        if (x >= 0 && y >= 0 && x < w && y < h && ++acc[x][y] > m_votes[x][y])
                        {
                            m_votes[x][y] = acc[x][y];
                            m_radius[x][y] = r;
                        }
                    }
                }
            }
        }

        /// <summary>
        /// The DetectionNumber strongest centres, none near a stronger one.
        /// </summary>
        public List<Circle> FindCircles()
        {
            return Hough_FitLine.Peaks(m_votes, Box, 0, DetectionNumber, Near).Select(c => new Circle(c, m_radius[c.X][c.Y])).ToList();
        }

        internal static bool Near(Point p, Point q)
        {
            return Math.Abs(p.X - q.X) <= MinRadius && Math.Abs(p.Y - q.Y) <= MinRadius;
        }
    }
}
