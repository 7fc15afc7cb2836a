using System;
using System.Collections.Generic;
using System.Drawing;
using NComputerVision.Common;

namespace NComputerVision.Image
{
    public class ConnectedComponents
    {
        private int[][] m_data;

        public ConnectedComponents(Bitmap bmp)
        {
            int width, height;
            ImageConvert.Bitmap2Mat(bmp, out m_data, out width, out height);
        }

        /// <summary>
        /// Labels the 8-connected foreground regions and paints each in a colour of its own on black.
        /// </summary>
        public Bitmap Caculate()
        {
            int w = m_data.Length, h = m_data[0].Length, label = 0;
            int[][] labels = ImageConvert.NewMat(w, h);
            int[][][] ch = { ImageConvert.NewMat(w, h), ImageConvert.NewMat(w, h), ImageConvert.NewMat(w, h) };
            Stack<Point> stack = new Stack<Point>();
            for (int x = 0; x < w; x++)
            {
                for (int y = 0; y < h; y++)
                {
                    if (m_data[x][y] < 128 || labels[x][y] != 0)
                        continue;
                    // An odd multiplier is a bijection modulo 2^24, so every label gets its own non-black colour.
                    long colour = ++label * 2654435761L & 0xFFFFFF;
                    labels[x][y] = label;
                    stack.Push(new Point(x, y));
                    while (stack.Count > 0)
                    {
                        Point p = stack.Pop();
                        for (int c = 0; c < 3; c++)
                        {
                            ch[c][p.X][p.Y] = (int)((colour >> (16 - 8 * c)) & 255);
                        }
                        for (int u = Math.Max(0, p.X - 1); u <= Math.Min(w - 1, p.X + 1); u++)
                        {
                            for (int v = Math.Max(0, p.Y - 1); v <= Math.Min(h - 1, p.Y + 1); v++)
                            {
                                if (m_data[u][v] >= 128 && labels[u][v] == 0)
                                {
                                    labels[u][v] = label;
                                    stack.Push(new Point(u, v));
                                }
                            }
                        }
                    }
                }
            }
            return ImageConvert.Channels2Bitmap(ch);
        }
    }
}
