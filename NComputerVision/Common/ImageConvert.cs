using System;
using System.Drawing;
using System.Drawing.Imaging;
using System.Runtime.InteropServices;

namespace NComputerVision.Common
{
    /// <summary>
    /// Conversions between bitmaps and the matrices the library works on. Every matrix is indexed
    /// [x][y], columns first.
    /// </summary>
    public static class ImageConvert
    {
        /// <summary>
        /// Reads the gray value (luminance) of each pixel.
        /// </summary>
        public static void Bitmap2Mat(Bitmap bmp, out int[][] data, out int width, out int height)
        {
            int[][][] ch = ReadChannels(bmp);
            width = bmp.Width;
            height = bmp.Height;
            data = NewMat(width, height);
            for (int x = 0; x < width; x++)
            {
                for (int y = 0; y < height; y++)
                {
                    data[x][y] = (299 * ch[0][x][y] + 587 * ch[1][x][y] + 114 * ch[2][x][y] + 500) / 1000;
                }
            }
        }

        /// <summary>
        /// A new 24 bpp bitmap with R = G = B = the gray value, clipped to 0..255.
        /// </summary>
        public static Bitmap Mat2Bitmap(int[][] data)
        {
            return Channels2Bitmap(new int[][][] { data, data, data });
        }

        /// <summary>
        /// A new 24 bpp bitmap from the red, green and blue matrices, clipped to 0..255.
        /// </summary>
        public static Bitmap Channels2Bitmap(int[][][] channels)
        {
            Bitmap bmp = new Bitmap(channels[0].Length, channels[0][0].Length, PixelFormat.Format24bppRgb);
            WriteChannels(bmp, channels);
            return bmp;
        }

        /// <summary>
        /// Reads the red, green and blue matrices: channels[0] red, [1] green, [2] blue.
        /// </summary>
        public static int[][][] ReadChannels(Bitmap bmp)
        {
            int width = bmp.Width, height = bmp.Height;
            Bitmap src = bmp.PixelFormat == PixelFormat.Format24bppRgb ? bmp
                : bmp.Clone(new Rectangle(0, 0, width, height), PixelFormat.Format24bppRgb);
            BitmapData bd = src.LockBits(new Rectangle(0, 0, width, height), ImageLockMode.ReadOnly, PixelFormat.Format24bppRgb);
            byte[] bytes = new byte[bd.Stride * height];
            Marshal.Copy(bd.Scan0, bytes, 0, bytes.Length);
            src.UnlockBits(bd);
            int[][][] channels = { NewMat(width, height), NewMat(width, height), NewMat(width, height) };
            for (int y = 0; y < height; y++)
            {
                for (int x = 0; x < width; x++)
                {
                    int i = y * bd.Stride + 3 * x;
                    for (int c = 0; c < 3; c++)
                    {
                        channels[c][x][y] = bytes[i + 2 - c];
                    }
                }
            }
            return channels;
        }

        /// <summary>
        /// Writes the red, green and blue matrices into a 24 bpp bitmap of the same size, in place.
        /// </summary>
        public static void WriteChannels(Bitmap bmp, int[][][] channels)
        {
            int width = bmp.Width, height = bmp.Height;
            BitmapData bd = bmp.LockBits(new Rectangle(0, 0, width, height), ImageLockMode.WriteOnly, PixelFormat.Format24bppRgb);
            byte[] bytes = new byte[bd.Stride * height];
            for (int y = 0; y < height; y++)
            {
                for (int x = 0; x < width; x++)
                {
                    int i = y * bd.Stride + 3 * x;
                    for (int c = 0; c < 3; c++)
                    {
                        bytes[i + 2 - c] = (byte)Math.Max(0, Math.Min(255, channels[c][x][y]));
                    }
                }
            }
            Marshal.Copy(bytes, 0, bd.Scan0, bytes.Length);
            bmp.UnlockBits(bd);
        }

        /// <summary>
        /// A zeroed matrix of width columns and height rows.
        /// </summary>
        public static int[][] NewMat(int width, int height)
        {
            int[][] mat = new int[width][];
            for (int x = 0; x < width; x++)
            {
                mat[x] = new int[height];
            }
            return mat;
        }
    }
}
