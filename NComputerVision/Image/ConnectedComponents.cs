using System;
using System.Drawing;

namespace NComputerVision.Image
{
    public class ConnectedComponents
    {
        public ConnectedComponents(Bitmap bmp)
        {
        }

        public Bitmap Caculate()
        {
            throw new NotImplementedException();
        }
    }
}
