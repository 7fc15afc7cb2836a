using System;
using System.Collections.Generic;
using System.Drawing;
using NComputerVision.Contour;
using NComputerVision.DataStructures;

namespace NComputerVision.GraphicsLib
{
    /// <summary>
    /// Draws found shapes onto a bitmap, red and one pixel wide.
    /// </summary>
    public static class Drawing
    {
        public static void DrawContour(Bitmap bmp, SubpixelContour contour)
        {
            Draw(bmp, (g, pen) => g.DrawPolygon(pen, contour.Points.ToArray()));
        }

        public static void DrawLines(Bitmap bmp, List<LineSegment> lines)
        {
            Draw(bmp, (g, pen) => lines.ForEach(l => g.DrawLine(pen, l.Start, l.End)));
        }

        public static void DrawCircles(Bitmap bmp, List<Circle> circles)
        {
            Draw(bmp, (g, pen) => circles.ForEach(c => g.DrawEllipse(pen, c.Center.X - c.Radius, c.Center.Y - c.Radius, 2 * c.Radius, 2 * c.Radius)));
        }

        private static void Draw(Bitmap bmp, Action<Graphics, Pen> draw)
        {
            using (Graphics g = Graphics.FromImage(bmp))
            using (Pen pen = new Pen(Color.Red, 1))
            {
                draw(g, pen);
            }
        }
    }
}
