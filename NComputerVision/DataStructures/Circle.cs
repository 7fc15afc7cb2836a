using System.Drawing;

namespace NComputerVision.DataStructures
{
    public class Circle
    {
        public Circle(PointF center, float radius)
        {
            Center = center;
            Radius = radius;
        }

        public PointF Center { get; private set; }

        public float Radius { get; private set; }
    }
}
