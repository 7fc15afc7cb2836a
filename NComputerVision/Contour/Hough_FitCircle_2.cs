using System;
using System.Collections.Generic;
using NComputerVision.DataStructures;

namespace NComputerVision.Contour
{
    public class Hough_FitCircle_2
    {
        public Hough_FitCircle_2(int[][] data)
        {
        }

        public int DetectionNumber { get; set; }

        public void AccumulateCircles()
        {
            throw new NotImplementedException();
        }

        public List<Circle> FindCircles()
        {
            throw new NotImplementedException();
        }
    }
}
