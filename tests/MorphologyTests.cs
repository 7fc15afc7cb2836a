/*
 * Checks the morphology menus and the gray-scale processor methods. Each menu test draws shapes on
 * a black bitmap, opens it in a shown Mainform through the drop path and clicks menu items by
 * Name, and each click runs on the active child's image. After each click the test reads pixels
 * and the child's History count. History always holds one entry more than the operations clicked,
 * since the opened image is the first entry. The last test calls the GrayScaleProcessor methods
 * directly, without a window.
 */
using System.Drawing;
using NComputerVision.Image;
using NComputerVision.TestApp;
using Xunit;

namespace Tests
{
    public class MorphologyTests
    {
        [Fact]
        public void GrayValueMorphologyMenus()
        {
            Mainform form = Ui.Open(Ui.Draw(40, 40, g => g.FillRectangle(Brushes.Red, 10, 10, 10, 10)));
            Ui.Click(form, "miGrayValueDilation");
            // The red square covers 10..19, so growing (9, 9) shows dilation reaches one pixel
            // diagonally.
            Assert.Equal(Color.FromArgb(255, 0, 0), form.ActiveMdiChildImage.GetPixel(9, 9));
            Ui.Click(form, "miGrayValueErosion");
            Assert.Equal(Color.FromArgb(0, 0, 0), form.ActiveMdiChildImage.GetPixel(9, 9));
            Assert.Equal(Color.FromArgb(255, 0, 0), form.ActiveMdiChildImage.GetPixel(10, 10));
            Ui.Click(form, "miGrayValueOpen");
            Ui.Click(form, "miGrayValueClose");
            // Open and close leave equal channels, so this chain turns the colour image gray.
            Assert.Equal(Color.FromArgb(76, 76, 76), form.ActiveMdiChildImage.GetPixel(10, 10));
            Assert.Equal(5, Ui.Child(form).History.Count);
            form.Close();
        }

        [Fact]
        public void BinaryMorphologyMenus()
        {
            Mainform form = Ui.Open(Ui.Draw(40, 40, g =>
            {
                g.FillRectangle(Brushes.Silver, 10, 10, 10, 10);
                g.FillRectangle(Brushes.Silver, 30, 30, 1, 1);
            }));
            Ui.Click(form, "miBinaryDilation");
            // Silver is 192 gray, and binary results are only 0 or 255.
            Assert.Equal(255, Ui.Gray(form.ActiveMdiChildImage)[9][9]);
            Ui.Click(form, "miErosion");
            int[][] m = Ui.Gray(form.ActiveMdiChildImage);
            // The one-pixel dot at (30, 30) was grown into a block and then shrunk back, so it
            // survives as 255.
            Assert.Equal(new[] { 0, 255, 255 }, new[] { m[9][9], m[10][10], m[30][30] });
            Ui.Click(form, "miInverseBinary");
            Ui.Click(form, "miBinaryOpen");
            m = Ui.Gray(form.ActiveMdiChildImage);
            Assert.Equal(new[] { 255, 0, 0 }, new[] { m[9][9], m[10][10], m[30][30] });
            Ui.Click(form, "miBinaryClose");
            // After the inversion the dot is a one-pixel hole in a white background, and close
            // fills it.
            Assert.Equal(255, Ui.Gray(form.ActiveMdiChildImage)[30][30]);
            Assert.Equal(6, Ui.Child(form).History.Count);
            form.Close();
        }

        [Fact]
        public void SkeletonOfBarIsThinAndInOnePiece()
        {
            Mainform form = Ui.Open(Ui.Draw(64, 32, g => g.FillRectangle(Brushes.White, 8, 8, 48, 12)));
            Ui.Click(form, "miSkeletonExtraction");
            Bitmap skeleton = form.ActiveMdiChildImage;
            int[][] m = Ui.Gray(skeleton);
            int count = 0;
            // The bounds stop one short of 64 and 32, so the x + 1 and y + 1 neighbours stay
            // inside the image.
            for (int x = 0; x < 63; x++)
            {
                for (int y = 0; y < 31; y++)
                {
                    count += m[x][y] / 255;
                    // No 2x2 block is all white, so the skeleton is at most one pixel thick in
                    // every such block.
                    Assert.True(m[x][y] + m[x + 1][y] + m[x][y + 1] + m[x + 1][y + 1] < 4 * 255);
                    Assert.True(m[x][y] == 0 || x >= 8 && x < 56 && y >= 8 && y < 20);
                }
            }
            Assert.True(count > 30);
            // Connected components gives each region its own colour, so a single colour means the
            // skeleton is in one piece.
            Assert.Single(Colours(new ConnectedComponents(skeleton).Caculate()));
            Assert.Equal(2, Ui.Child(form).History.Count);
            form.Close();
        }

        [Fact]
        public void ConnectedComponentsColourEachRegion()
        {
            Mainform form = Ui.Open(Ui.Draw(40, 40, g =>
            {
                g.FillRectangle(Brushes.White, 5, 5, 8, 8);
                g.FillRectangle(Brushes.White, 20, 5, 8, 8);
                g.FillRectangle(Brushes.White, 5, 20, 8, 8);
                g.FillRectangle(Brushes.White, 13, 28, 8, 8);
            }));
            Ui.Click(form, "miConnectedComponents");
            Bitmap bmp = form.ActiveMdiChildImage;
            // The third square spans 5..12 by 20..27 and the fourth 13..20 by 28..35, so they
            // touch only diagonally at (12, 27) and (13, 28). They count as one region, which
            // gives three colours.
            Assert.Equal(3, Colours(bmp).Count);
            Assert.NotEqual(bmp.GetPixel(6, 6), bmp.GetPixel(21, 6));
            // These two pixels lie in the diagonally joined squares, so they get the same colour.
            Assert.Equal(bmp.GetPixel(6, 21), bmp.GetPixel(20, 35));
            Assert.Equal(Color.FromArgb(0, 0, 0), bmp.GetPixel(0, 0));
            Assert.Equal(2, Ui.Child(form).History.Count);
            form.Close();
        }

        [Fact]
        public void OpenRemovesLonePixelAndCloseFillsHole()
        {
            Bitmap peak = Ui.Draw(32, 32, g =>
            {
                g.Clear(Color.DimGray);
                g.FillRectangle(Brushes.Silver, 4, 4, 10, 10);
                g.FillRectangle(Brushes.Silver, 25, 25, 1, 1);
            });
            Bitmap pit = Ui.Draw(32, 32, g =>
            {
                g.Clear(Color.Silver);
                g.FillRectangle(Brushes.DimGray, 25, 25, 1, 1);
            });
            int[][] m = Ui.Gray(GrayScaleProcessor.GrayValueOpen(peak));
            // DimGray is 105 and Silver 192. Open flattens the lone bright pixel to the background
            // but keeps the 10x10 square.
            Assert.Equal(new[] { 105, 192 }, new[] { m[25][25], m[4][4] });
            Assert.Equal(192, Ui.Gray(GrayScaleProcessor.GrayValueClose(pit))[25][25]);
            m = Ui.Gray(GrayScaleProcessor.BinaryOpen(peak));
            // The binary forms map the same scene to 0 and 255.
            Assert.Equal(new[] { 0, 255 }, new[] { m[25][25], m[4][4] });
            Assert.Equal(255, Ui.Gray(GrayScaleProcessor.BinaryClose(pit))[25][25]);
        }

        static System.Collections.Generic.HashSet<Color> Colours(Bitmap bmp)
        {
            var set = new System.Collections.Generic.HashSet<Color>();
            for (int x = 0; x < bmp.Width; x++)
            {
                for (int y = 0; y < bmp.Height; y++)
                {
                    // Color equality also compares the name, so Color.Black is compared by ARGB
                    // value; the GetPixel results added to the set carry no name and compare
                    // consistently.
                    if (bmp.GetPixel(x, y).ToArgb() != Color.Black.ToArgb())
                        set.Add(bmp.GetPixel(x, y));
                }
            }
            return set;
        }
    }
}
