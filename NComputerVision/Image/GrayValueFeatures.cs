namespace NComputerVision.Image
{
    public class GrayValueFeatures
    {
    }
}
