namespace NComputerVision.Contour
{
    public class SubpixelContour
    {
    }
}
