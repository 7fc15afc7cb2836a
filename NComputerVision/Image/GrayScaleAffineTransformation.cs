using System;
using System.Drawing;
using NComputerVision.Common;

namespace NComputerVision.Image
{
    public static class GrayScaleAffineTransformation
    {
        /// <summary>
        /// A new bitmap mirrored left to right.
        /// </summary>
        public static Bitmap Mirror(Bitmap bmp)
        {
            int[][][] channels = ImageConvert.ReadChannels(bmp);
            foreach (int[][] c in channels)
            {
                Array.Reverse(c);
            }
            return ImageConvert.Channels2Bitmap(channels);
        }
    }
}
