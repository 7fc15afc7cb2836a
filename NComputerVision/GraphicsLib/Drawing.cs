using System;
using System.Collections.Generic;
using System.Drawing;
using NComputerVision.Contour;
using NComputerVision.DataStructures;

namespace NComputerVision.GraphicsLib
{
    public static class Drawing
    {
        public static void DrawContour(Bitmap bmp, SubpixelContour contour)
        {
            throw new NotImplementedException();
        }

        public static void DrawLines(Bitmap bmp, List<LineSegment> lines)
        {
            throw new NotImplementedException();
        }

        public static void DrawCircles(Bitmap bmp, List<Circle> circles)
        {
            throw new NotImplementedException();
        }
    }
}
