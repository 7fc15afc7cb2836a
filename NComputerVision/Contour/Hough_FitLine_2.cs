using System;
using System.Collections.Generic;
using System.Drawing;
using System.Linq;

namespace NComputerVision.Contour
{
    /// <summary>
    /// Finds lines in a gray image: each point of strong Sobel gradient votes for the thetas
    /// within 5 degrees of its gradient direction, and a line spans its edge points.
    /// </summary>
    public class Hough_FitLine_2 : Hough_FitLine
    {
        private readonly double[][] m_gx, m_gy;

        /// <summary>
        /// Votes are summed over three rhos, so the two edges of a thin line meet in its middle.
        /// </summary>
        public Hough_FitLine_2(int[][] data)
            : base(data, GradientPoints(data, out double[][] gx, out double[][] gy), new double[,] { { 0, 0, 0 }, { 1, 1, 1 }, { 0, 0, 0 } })
        {
            m_gx = gx;
            m_gy = gy;
        }

        protected override IEnumerable<int> Thetas(Point p)
        {
            int t = (int)Math.Round(Math.Atan2(m_gy[p.X][p.Y], m_gx[p.X][p.Y]) * 180 / Math.PI);
            return Enumerable.Range(t + 355, 11).Select(a => a % 180);
        }

        protected override IEnumerable<Point> Support(double cos, double sin, double rho)
        {
            return m_points;
        }
    }
}
