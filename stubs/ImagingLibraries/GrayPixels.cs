using System.Drawing;
using System.Drawing.Imaging;
using System.Runtime.InteropServices;

namespace ImagingLibraries
{
    /// <summary>
    /// Moves pixels between a Bitmap and a row-major array of 8-bit gray values, for the stand-ins
    /// in this folder.
    /// </summary>
    internal static class GrayPixels
    {
        /// <summary>
        /// An 8bpp indexed bitmap is read through its palette; any other format as 32bpp colour.
        /// Colour pixels turn gray by the given weights of red, green and blue.
        /// </summary>
        internal static byte[] Read(Bitmap bmp, double cr = 0.299, double cg = 0.587, double cb = 0.114)
        {
            int w = bmp.Width, h = bmp.Height;
            byte[] gray = new byte[w * h];
            bool indexed = bmp.PixelFormat == PixelFormat.Format8bppIndexed;
            BitmapData data = bmp.LockBits(new Rectangle(0, 0, w, h), ImageLockMode.ReadOnly,
                indexed ? PixelFormat.Format8bppIndexed : PixelFormat.Format32bppArgb);
            try
            {
                int bpp = indexed ? 1 : 4;
                byte[] row = new byte[w * bpp];
                Color[] palette = indexed ? bmp.Palette.Entries : null;
                for (int y = 0; y < h; y++)
                {
                    Marshal.Copy(data.Scan0 + y * data.Stride, row, 0, row.Length);
                    for (int x = 0; x < w; x++)
                    {
                        double r, g, b;
                        if (indexed)
                        {
                            Color c = palette[row[x]];
                            r = c.R; g = c.G; b = c.B;
                        }
                        else
                        {
                            b = row[x * 4]; g = row[x * 4 + 1]; r = row[x * 4 + 2];
                        }
                        gray[y * w + x] = (byte)System.Math.Min(255, System.Math.Round(cr * r + cg * g + cb * b));
                    }
                }
            }
            finally
            {
                bmp.UnlockBits(data);
            }
            return gray;
        }

        /// <summary>
        /// Makes an 8bpp indexed bitmap with a gray palette from the values.
        /// </summary>
        internal static Bitmap Write(byte[] gray, int w, int h)
        {
            Bitmap bmp = new Bitmap(w, h, PixelFormat.Format8bppIndexed);
            ColorPalette palette = bmp.Palette;
            for (int i = 0; i < 256; i++)
            {
                palette.Entries[i] = Color.FromArgb(i, i, i);
            }
            bmp.Palette = palette;
            BitmapData data = bmp.LockBits(new Rectangle(0, 0, w, h), ImageLockMode.WriteOnly, PixelFormat.Format8bppIndexed);
            try
            {
                for (int y = 0; y < h; y++)
                {
                    Marshal.Copy(gray, y * w, data.Scan0 + y * data.Stride, w);
                }
            }
            finally
            {
                bmp.UnlockBits(data);
            }
            return bmp;
        }
    }
}
