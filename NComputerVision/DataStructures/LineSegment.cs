using System.Drawing;

namespace NComputerVision.DataStructures
{
    public class LineSegment
    {
        public LineSegment(PointF start, PointF end)
        {
            Start = start;
            End = end;
        }

        public PointF Start { get; private set; }

        public PointF End { get; private set; }
    }
}
