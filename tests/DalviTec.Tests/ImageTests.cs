/*
 * Draws synthetic sheets and checks two image routines: FindBundingBox, which finds a grid of
 * marks and reports its column and row positions and the mark size, and ImageBarcode, which reads
 * a Code 128 code from one rectangle of a bitmap.
 */
using CutImage;
using CutImageUnits;
using System.Collections.Generic;
using System.Drawing;
using Xunit;

namespace DalviTec.Tests
{
    public class ImageTests
    {
        [Fact]
        public void FindBundingBoxGivesTheGridsColumnsRowsAndMarkSize()
        {
            // Four columns and three rows; each found position may lie up to 3 pixels either side
            // of these values.
            int[] xs = { 40, 100, 160, 220 };
            int[] ys = { 30, 80, 130 };
            Size size;
            List<int> lsX, lsY;
            using (Bitmap sheet = Helpers.Grid(300, 200, xs, ys, new Size(30, 22)))
            {
                PicHelper.FindBundingBox(sheet, out size, out lsX, out lsY);
            }
            Assert.Equal(xs.Length, lsX.Count);
            Assert.Equal(ys.Length, lsY.Count);
            for (int i = 0; i < xs.Length; i++)
            {
                Assert.InRange(lsX[i], xs[i] - 3, xs[i] + 3);
            }
            for (int i = 0; i < ys.Length; i++)
            {
                Assert.InRange(lsY[i], ys[i] - 3, ys[i] + 3);
            }
            // The marks are drawn 30 by 22, so the reported size may exceed that by up to 6 pixels
            // or fall short by up to 2.
            Assert.InRange(size.Width, 28, 36);
            Assert.InRange(size.Height, 20, 28);
        }

        [Fact]
        public void FindBundingBoxOnABlankImageGivesTheDefaultSizeAndNoMarks()
        {
            Size size;
            List<int> lsX, lsY;
            using (Bitmap blank = Helpers.Blank(200, 100))
            {
                PicHelper.FindBundingBox(blank, out size, out lsX, out lsY);
            }
            // With no marks found, the size falls back to 30 by 17 and both lists stay empty.
            Assert.Equal(new Size(30, 17), size);
            Assert.Empty(lsX);
            Assert.Empty(lsY);
        }

        [Fact]
        public void ImageBarcodeReadsACode128InTheRegionUprightOrTurned()
        {
            using (Bitmap sheet = Helpers.Sheet(600, 400, "20261213001", new Point(100, 100)))
            {
                Assert.Equal("20261213001", RectHelper.ImageBarcode(sheet, new Rectangle(80, 80, 300, 120)));
                // Turning the 600×400 sheet clockwise makes it 400×600 and moves the point
                // (100,100) to about (299,100), so the tall rectangle spanning x 200 to 340 covers
                // the turned code.
                sheet.RotateFlip(RotateFlipType.Rotate90FlipNone);
                Assert.Equal("20261213001", RectHelper.ImageBarcode(sheet, new Rectangle(200, 80, 140, 300)));
            }
            using (Bitmap blank = Helpers.Blank(600, 400))
            {
                Assert.Null(RectHelper.ImageBarcode(blank, new Rectangle(80, 80, 300, 120)));
            }
        }
    }
}
