using System;

namespace NComputerVision.Contour
{
    public class Snakes
    {
        public Snakes(int[][] data)
        {
        }

        public double Alpha { get; set; }

        public double Beta { get; set; }

        public SubpixelContour Contour
        {
            get { throw new NotImplementedException(); }
        }

        public void InitializeRectangle(int n)
        {
            throw new NotImplementedException();
        }

        public void GreedyOptimize()
        {
            throw new NotImplementedException();
        }
    }
}
