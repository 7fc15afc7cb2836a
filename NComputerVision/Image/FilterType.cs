namespace NComputerVision.Image
{
    public enum FilterType
    {
        Laplace,
        Roberts
    }
}
