using System.Collections.Generic;
using System.Drawing;

namespace NComputerVision.Contour
{
    /// <summary>
    /// An ordered, closed list of points: the last one joins the first.
    /// </summary>
    public class SubpixelContour
    {
        public SubpixelContour(IEnumerable<PointF> points)
        {
            Points = new List<PointF>(points);
        }

        public List<PointF> Points { get; private set; }
    }
}
