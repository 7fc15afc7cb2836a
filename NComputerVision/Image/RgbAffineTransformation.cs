using System;
using System.Drawing;
using NComputerVision.Common;

namespace NComputerVision.Image
{
    /// <summary>
    /// Affine transformations of each colour channel by inverse mapping; target pixels whose
    /// source lies outside the image are black.
    /// </summary>
    public static class RgbAffineTransformation
    {
        /// <summary>
        /// Moves the image tr rows down and tc columns right.
        /// </summary>
        public static Bitmap Translate(Bitmap bmp, double tr, double tc)
        {
            return Map(bmp, bmp.Width, bmp.Height, (x, y) => (x - tc, y - tr), false);
        }

        /// <summary>
        /// A new bitmap of round(height·sr) rows and round(width·sc) columns.
        /// </summary>
        public static Bitmap Scale(Bitmap bmp, double sr, double sc)
        {
            int width = (int)Math.Round(bmp.Width * sc), height = (int)Math.Round(bmp.Height * sr);
            return Map(bmp, width, height, (x, y) => ((x + 0.5) / sc - 0.5, (y + 0.5) / sr - 0.5), false);
        }

        /// <summary>
        /// Rotates by alpha degrees counterclockwise about the image centre.
        /// </summary>
        public static Bitmap Rotate(Bitmap bmp, double alpha, bool bilinear)
        {
            double a = alpha * Math.PI / 180, cos = Math.Cos(a), sin = Math.Sin(a);
            double cx = (bmp.Width - 1) / 2.0, cy = (bmp.Height - 1) / 2.0;
            return Map(bmp, bmp.Width, bmp.Height,
                (x, y) => (cx + (x - cx) * cos - (y - cy) * sin, cy + (x - cx) * sin + (y - cy) * cos), bilinear);
        }

        /// <summary>
        /// Shears horizontally by theta degrees about the centre row: rows above it move right.
        /// </summary>
        public static Bitmap Skew(Bitmap bmp, double theta, bool bilinear)
        {
            double t = Math.Tan(theta * Math.PI / 180), cy = (bmp.Height - 1) / 2.0;
            return Map(bmp, bmp.Width, bmp.Height, (x, y) => (x - (cy - y) * t, y), bilinear);
        }

        // source maps a target pixel to its source position; nearest neighbour rounds that
        // position, halves down so that a scale's last pixel stays inside, and the bilinear
        // weights become 0 and 1.
        private static Bitmap Map(Bitmap bmp, int width, int height, Func<double, double, (double, double)> source, bool bilinear)
        {
            int[][][] src = ImageConvert.ReadChannels(bmp);
            int[][][] dst = { ImageConvert.NewMat(width, height), ImageConvert.NewMat(width, height), ImageConvert.NewMat(width, height) };
            for (int x = 0; x < width; x++)
            {
                for (int y = 0; y < height; y++)
                {
                    (double sx, double sy) = source(x, y);
                    if (!bilinear)
                    {
                        sx = Math.Ceiling(sx - 0.5);
                        sy = Math.Ceiling(sy - 0.5);
                    }
                    int x0 = (int)Math.Floor(sx), y0 = (int)Math.Floor(sy);
                    double fx = sx - x0, fy = sy - y0;
                    for (int c = 0; c < 3; c++)
                    {
                        int[][] m = src[c];
                        double v = (1 - fy) * ((1 - fx) * Pixel(m, x0, y0) + fx * Pixel(m, x0 + 1, y0))
                            + fy * ((1 - fx) * Pixel(m, x0, y0 + 1) + fx * Pixel(m, x0 + 1, y0 + 1));
                        dst[c][x][y] = (int)Math.Round(v);
                    }
                }
            }
            return ImageConvert.Channels2Bitmap(dst);
        }

        private static int Pixel(int[][] m, int x, int y)
        {
            return x < 0 || y < 0 || x >= m.Length || y >= m[0].Length ? 0 : m[x][y];
        }
    }
}
