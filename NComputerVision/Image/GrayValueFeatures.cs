namespace NComputerVision.Image
{
    /// <summary>
    /// The minimum, maximum, mean and standard deviation of an image's gray values.
    /// </summary>
    public class GrayValueFeatures
    {
        public int Min { get; set; }
        public int Max { get; set; }
        public double Mean { get; set; }
        public double StdDev { get; set; }
    }
}
