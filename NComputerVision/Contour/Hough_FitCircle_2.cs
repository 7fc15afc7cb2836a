using System;
using System.Collections.Generic;
using System.Drawing;
using System.Linq;
using NComputerVision.Common;
using NComputerVision.DataStructures;

namespace NComputerVision.Contour
{
    /// <summary>
    /// Finds circles in a gray image: each point of strong Sobel gradient votes for the centres
    /// along its gradient direction, both ways.
    /// </summary>
    public class Hough_FitCircle_2
    {
        private readonly List<Point> m_points;
        private readonly double[][] m_gx, m_gy;
        private readonly int[][] m_acc;
        private readonly int m_maxRadius;

        public Hough_FitCircle_2(int[][] data)
        {
            m_points = Hough_FitLine.GradientPoints(data, out m_gx, out m_gy);
            m_acc = ImageConvert.NewMat(data.Length, data[0].Length);
            m_maxRadius = Math.Min(data.Length, data[0].Length) / 2;
        }

        public void AccumulateCircles()
        {
            foreach (Point p in m_points)
            {
                double gx = m_gx[p.X][p.Y], gy = m_gy[p.X][p.Y], g = Math.Sqrt(gx * gx + gy * gy);
                for (int r = -m_maxRadius; r <= m_maxRadius; r++)
                {
                    int x = (int)Math.Round(p.X + r * gx / g), y = (int)Math.Round(p.Y + r * gy / g);
                    if (Math.Abs(r) >= Hough_FitCircle.MinRadius && x >= 0 && y >= 0 && x < m_acc.Length && y < m_acc[0].Length)
                    {
                        m_acc[x][y]++;
                    }
                }
            }
        }

        /// <summary>
        /// The centres with at least half the votes of the strongest, each with the radius whose
        /// three nearest pixel distances hold the most edge points.
        /// </summary>
        public List<Circle> FindCircles()
        {
            List<Circle> circles = new List<Circle>();
            foreach (Point c in Hough_FitLine.Peaks(m_acc, Hough_FitCircle.Box, 0.5, int.MaxValue, Hough_FitCircle.Near))
            {
                int[] hist = new int[m_acc.Length + m_acc[0].Length];
                foreach (Point p in m_points)
                {
                    hist[(int)Math.Round(Math.Sqrt((p.X - c.X) * (p.X - c.X) + (p.Y - c.Y) * (p.Y - c.Y)))]++;
                }
                circles.Add(new Circle(c, Enumerable.Range(Hough_FitCircle.MinRadius, m_maxRadius - Hough_FitCircle.MinRadius + 1)
                    .OrderByDescending(r => hist[r - 1] + hist[r] + hist[r + 1]).First()));
            }
            return circles;
        }
    }
}
