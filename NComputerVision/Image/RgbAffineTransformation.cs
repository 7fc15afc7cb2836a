using System;
using System.Drawing;

namespace NComputerVision.Image
{
    public static class RgbAffineTransformation
    {
        public static Bitmap Translate(Bitmap bmp, double tr, double tc)
        {
            throw new NotImplementedException();
        }

        public static Bitmap Scale(Bitmap bmp, double sr, double sc)
        {
            throw new NotImplementedException();
        }

        public static Bitmap Rotate(Bitmap bmp, double alpha, bool bilinear)
        {
            throw new NotImplementedException();
        }

        public static Bitmap Skew(Bitmap bmp, double theta, bool bilinear)
        {
            throw new NotImplementedException();
        }
    }
}
