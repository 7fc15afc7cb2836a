using System;
using System.Collections.Generic;
using NComputerVision.DataStructures;

namespace NComputerVision.Contour
{
    public class Hough_FitLine_2
    {
        public Hough_FitLine_2(int[][] data)
        {
        }

        public void AccumulateLines()
        {
            throw new NotImplementedException();
        }

        public List<LineSegment> FindLines()
        {
            throw new NotImplementedException();
        }
    }
}
