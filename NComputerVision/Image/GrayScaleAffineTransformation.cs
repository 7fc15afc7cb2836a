using System;
using System.Drawing;

namespace NComputerVision.Image
{
    public static class GrayScaleAffineTransformation
    {
        public static Bitmap Mirror(Bitmap bmp)
        {
            throw new NotImplementedException();
        }
    }
}
