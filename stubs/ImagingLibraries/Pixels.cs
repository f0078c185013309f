using System.Drawing;
using System.Drawing.Imaging;
using System.Runtime.InteropServices;

namespace ImagingLibraries
{
    /// <summary>
    /// Moves pixels between a Bitmap and row-major arrays of bytes, for the stand-ins in this
    /// folder.
    /// </summary>
    internal static class Pixels
    {
        /// <summary>
        /// The pixels in the given format, bytesPerPixel bytes each, rows packed without padding.
        /// </summary>
        internal static byte[] ReadRows(Bitmap bmp, PixelFormat format, int bytesPerPixel)
        {
            int w = bmp.Width, h = bmp.Height;
            byte[] pixels = new byte[w * h * bytesPerPixel];
            BitmapData data = bmp.LockBits(new Rectangle(0, 0, w, h), ImageLockMode.ReadOnly, format);
            try
            {
                for (int y = 0; y < h; y++)
                {
                    Marshal.Copy(data.Scan0 + y * data.Stride, pixels, y * w * bytesPerPixel, w * bytesPerPixel);
                }
            }
            finally
            {
                bmp.UnlockBits(data);
            }
            return pixels;
        }

        /// <summary>
        /// Writes packed rows, as ReadRows gives them, into a bitmap of their own format.
        /// </summary>
        internal static Bitmap WriteRows(Bitmap bmp, byte[] pixels, int bytesPerPixel)
        {
            int w = bmp.Width, h = bmp.Height;
            BitmapData data = bmp.LockBits(new Rectangle(0, 0, w, h), ImageLockMode.WriteOnly, bmp.PixelFormat);
            try
            {
                for (int y = 0; y < h; y++)
                {
                    Marshal.Copy(pixels, y * w * bytesPerPixel, data.Scan0 + y * data.Stride, w * bytesPerPixel);
                }
            }
            finally
            {
                bmp.UnlockBits(data);
            }
            return bmp;
        }

        /// <summary>
        /// 8-bit gray values. An 8bpp indexed bitmap is read through its palette; any other format
        /// as 32bpp colour. Colour pixels turn gray by the given weights of red, green and blue.
        /// </summary>
        internal static byte[] ReadGray(Bitmap bmp, double cr = 0.299, double cg = 0.587, double cb = 0.114)
        {
            byte[] gray = new byte[bmp.Width * bmp.Height];
            if (bmp.PixelFormat == PixelFormat.Format8bppIndexed)
            {
                Color[] palette = bmp.Palette.Entries;
                byte[] index = ReadRows(bmp, PixelFormat.Format8bppIndexed, 1);
                for (int i = 0; i < gray.Length; i++)
                {
                    Color c = palette[index[i]];
                    gray[i] = Weigh(c.R, c.G, c.B, cr, cg, cb);
                }
            }
            else
            {
                byte[] bgra = ReadRows(bmp, PixelFormat.Format32bppArgb, 4);
                for (int i = 0; i < gray.Length; i++)
                {
                    gray[i] = Weigh(bgra[i * 4 + 2], bgra[i * 4 + 1], bgra[i * 4], cr, cg, cb);
                }
            }
            return gray;
        }

        private static byte Weigh(double r, double g, double b, double cr, double cg, double cb)
        {
            return (byte)System.Math.Min(255, System.Math.Round(cr * r + cg * g + cb * b));
        }

        /// <summary>
        /// Makes an 8bpp indexed bitmap with a gray palette from the values.
        /// </summary>
        internal static Bitmap WriteGray(byte[] gray, int w, int h)
        {
            Bitmap bmp = new Bitmap(w, h, PixelFormat.Format8bppIndexed);
            ColorPalette palette = bmp.Palette;
            for (int i = 0; i < 256; i++)
            {
                palette.Entries[i] = Color.FromArgb(i, i, i);
            }
            bmp.Palette = palette;
            return WriteRows(bmp, gray, 1);
        }
    }
}
