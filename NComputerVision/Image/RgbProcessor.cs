/*
 * Runs per-channel gray-scale filters on colour bitmaps. Each public method passes one
 * GrayScaleProcessor operation to Apply, which splits the bitmap into channel matrices, replaces
 * each channel with the operation's result and builds a new bitmap from them.
 */
using System;
using System.Drawing;
using NComputerVision.Common;

namespace NComputerVision.Image
{
    public static class RgbProcessor
    {
        /// <summary>
        /// Applies op to each colour channel of bmp and returns the result as a new bitmap.
        /// </summary>
        internal static Bitmap Apply(Bitmap bmp, Func<int[][], int[][]> op)
        {
            int[][][] channels = ImageConvert.ReadChannels(bmp);
            // Each channel is filtered on its own, so an operation never sees the other two
            // channels.
            for (int c = 0; c < 3; c++)
            {
                channels[c] = op(channels[c]);
            }
            return ImageConvert.Channels2Bitmap(channels);
        }

        public static Bitmap K_Mean(Bitmap bmp, int k)
        {
            return Apply(bmp, m => GrayScaleProcessor.Mean(m, k));
        }

        public static Bitmap Gaussian(Bitmap bmp, double sigma)
        {
            return Apply(bmp, m => GrayScaleProcessor.Blur(m, sigma));
        }

        public static Bitmap Median(Bitmap bmp, int size)
        {
            return Apply(bmp, m => GrayScaleProcessor.Median(m, size));
        }

        public static Bitmap SharpenEdges(Bitmap bmp)
        {
            // The kernel weights sum to 1 (5 − 4), so a flat region keeps its value while
            // differences from the four neighbours grow. Round turns the convolution results back
            // into integers.
            return Apply(bmp, m => GrayScaleProcessor.Round(
                GrayScaleProcessor.Convolve(m, new double[,] { { 0, -1, 0 }, { -1, 5, -1 }, { 0, -1, 0 } })));
        }

        public static Bitmap Dilation(Bitmap bmp)
        {
            return Apply(bmp, m => GrayScaleProcessor.MinMax(m, true));
        }

        public static Bitmap Erosion(Bitmap bmp)
        {
            return Apply(bmp, m => GrayScaleProcessor.MinMax(m, false));
        }
    }
}
