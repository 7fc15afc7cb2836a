namespace NComputerVision.DataStructures
{
    public class LineSegment
    {
    }
}
