// Stand-in for the AForge.NET imaging filters that PicHelper calls (AForge.IntRange and
// AForge.Imaging.Filters SobelEdgeDetector, Grayscale.CommonAlgorithms.BT709, LevelsLinear).
// Its own code, working on System.Drawing bitmaps; each filter returns an 8bpp gray image.
using System;
using System.Drawing;
using System.Drawing.Imaging;
using ImagingLibraries;

namespace AForge
{
    /// <summary>
    /// A range of whole numbers from Min to Max, both included.
    /// </summary>
    public struct IntRange
    {
        public IntRange(int min, int max)
        {
            Min = min;
            Max = max;
        }

        public int Min { get; set; }
        public int Max { get; set; }
    }
}

namespace AForge.Imaging
{
    /// <summary>
    /// Thrown by a filter given a pixel format it does not take.
    /// </summary>
    public class UnsupportedImageFormatException : ArgumentException
    {
        public UnsupportedImageFormatException(string message) : base(message)
        {
        }
    }
}

namespace AForge.Imaging.Filters
{
    /// <summary>
    /// Turns a colour image gray by weights of red, green and blue.
    /// </summary>
    public class Grayscale
    {
        private readonly double cr, cg, cb;

        public Grayscale(double cr, double cg, double cb)
        {
            this.cr = cr;
            this.cg = cg;
            this.cb = cb;
        }

        public static class CommonAlgorithms
        {
            /// <summary>
            /// The luma weights of ITU-R BT.709.
            /// </summary>
            public static readonly Grayscale BT709 = new Grayscale(0.2126, 0.7152, 0.0722);
        }

        public Bitmap Apply(Bitmap image)
        {
            return Pixels.WriteGray(Pixels.ReadGray(image, cr, cg, cb), image.Width, image.Height);
        }
    }

    /// <summary>
    /// Edge strength by the 3x3 Sobel operator, |Gx| + |Gy| capped at 255; the one-pixel border
    /// is 0. It takes gray (8bpp indexed) images only.
    /// </summary>
    public class SobelEdgeDetector
    {
        public Bitmap Apply(Bitmap image)
        {
            if (image.PixelFormat != PixelFormat.Format8bppIndexed)
            {
                throw new AForge.Imaging.UnsupportedImageFormatException("The Sobel filter takes gray images only.");
            }
            int w = image.Width, h = image.Height;
            byte[] src = Pixels.ReadGray(image);
            byte[] dst = new byte[w * h];
            for (int y = 1; y < h - 1; y++)
            {
                for (int x = 1; x < w - 1; x++)
                {
                    int i = y * w + x;
                    int gx = src[i - w + 1] + 2 * src[i + 1] + src[i + w + 1] - src[i - w - 1] - 2 * src[i - 1] - src[i + w - 1];
                    int gy = src[i + w - 1] + 2 * src[i + w] + src[i + w + 1] - src[i - w - 1] - 2 * src[i - w] - src[i - w + 1];
                    dst[i] = (byte)Math.Min(255, Math.Abs(gx) + Math.Abs(gy));
                }
            }
            return Pixels.WriteGray(dst, w, h);
        }
    }

    /// <summary>
    /// Stretches each channel's input range linearly onto 0..255: values at or below Min become 0,
    /// at or above Max 255. A gray (8bpp indexed) image takes the green range, the channel that
    /// weighs most in its brightness; any other image comes back as 32bpp colour.
    /// </summary>
    public class LevelsLinear
    {
        public IntRange InRed { get; set; } = new IntRange(0, 255);
        public IntRange InGreen { get; set; } = new IntRange(0, 255);
        public IntRange InBlue { get; set; } = new IntRange(0, 255);

        public Bitmap Apply(Bitmap image)
        {
            int w = image.Width, h = image.Height;
            if (image.PixelFormat == PixelFormat.Format8bppIndexed)
            {
                byte[] gray = Pixels.ReadGray(image);
                for (int i = 0; i < gray.Length; i++)
                {
                    gray[i] = Stretch(gray[i], InGreen);
                }
                return Pixels.WriteGray(gray, w, h);
            }
            byte[] bgra = Pixels.ReadRows(image, PixelFormat.Format32bppArgb, 4);
            for (int i = 0; i < bgra.Length; i += 4)
            {
                bgra[i] = Stretch(bgra[i], InBlue);
                bgra[i + 1] = Stretch(bgra[i + 1], InGreen);
                bgra[i + 2] = Stretch(bgra[i + 2], InRed);
            }
            return Pixels.WriteRows(new Bitmap(w, h, PixelFormat.Format32bppArgb), bgra, 4);
        }

        private static byte Stretch(int v, IntRange range)
        {
            if (v <= range.Min) return 0;
            if (v >= range.Max) return 255;
            return (byte)((v - range.Min) * 255 / (range.Max - range.Min));
        }
    }
}
