namespace NComputerVision.DataStructures
{
    public class Circle
    {
    }
}
