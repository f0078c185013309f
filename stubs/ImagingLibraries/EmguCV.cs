// Stand-in for the parts of Emgu.CV that PicHelper calls: images made from a Bitmap or a size,
// CvInvoke.Canny, CvInvoke.FindContours (outer contours only) and CvInvoke.BoundingRectangle.
// Its own managed code, so it runs wherever Mono does; images hold 8-bit channels.
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Drawing.Imaging;
using Emgu.CV.CvEnum;
using Emgu.CV.Structure;
using Emgu.CV.Util;
using ImagingLibraries;

namespace Emgu.CV.Structure
{
    /// <summary>Colour type of a three-channel image, in blue, green, red order.</summary>
    public struct Bgr
    {
    }

    /// <summary>Colour type of a one-channel image.</summary>
    public struct Gray
    {
    }
}

namespace Emgu.CV.CvEnum
{
    /// <summary>Which contours FindContours gives: External, the outermost ones only.</summary>
    public enum RetrType
    {
        External = 0
    }

    /// <summary>How contours are stored: ChainApproxSimple keeps only the ends of straight runs.</summary>
    public enum ChainApproxMethod
    {
        ChainApproxSimple = 2
    }
}

namespace Emgu.CV.Util
{
    /// <summary>The points of one contour, in order.</summary>
    public class VectorOfPoint
    {
        internal VectorOfPoint(List<Point> points)
        {
            Points = points.ToArray();
        }

        internal Point[] Points { get; }
    }

    public class VectorOfVectorOfPoint : IDisposable
    {
        private readonly List<VectorOfPoint> items = new List<VectorOfPoint>();

        public int Size => items.Count;

        public VectorOfPoint this[int index] => items[index];

        internal void Clear() => items.Clear();

        internal void Push(VectorOfPoint item) => items.Add(item);

        public void Dispose() => items.Clear();
    }
}

namespace Emgu.CV
{
    /// <summary>
    /// An image of 8-bit channels, row by row: one channel for Gray, three (blue, green, red) for
    /// Bgr.
    /// </summary>
    public class Image<TColor, TDepth> : IDisposable where TColor : struct where TDepth : struct
    {
        public Image(int width, int height)
        {
            Width = width;
            Height = height;
            Data = new byte[width * height * Channels];
        }

        public Image(Bitmap bitmap) : this(bitmap.Width, bitmap.Height)
        {
            if (Channels == 1)
            {
                Data = Pixels.ReadGray(bitmap);
                return;
            }
            byte[] bgra = Pixels.ReadRows(bitmap, PixelFormat.Format32bppArgb, 4);
            for (int i = 0; i < Width * Height; i++)
            {
                Array.Copy(bgra, i * 4, Data, i * 3, 3);
            }
        }

        internal static int Channels => typeof(TColor) == typeof(Gray) ? 1 : 3;

        public int Width { get; }
        public int Height { get; }
        internal byte[] Data { get; set; }

        public void Dispose()
        {
            Data = null;
        }
    }

    public static class CvInvoke
    {
        // Neighbours clockwise from west, y growing downwards.
        private static readonly int[] DX = { -1, -1, 0, 1, 1, 1, 0, -1 };
        private static readonly int[] DY = { 0, -1, -1, -1, 0, 1, 1, 1 };

        /// <summary>
        /// Canny edges: 3x3 Sobel gradients (the only aperture it takes), thinned to local maxima
        /// across the edge, kept where above the higher threshold or joined to such a pixel
        /// through pixels above the lower one. Edge pixels are 255, the rest 0; image and edges
        /// may be the same.
        /// </summary>
        public static void Canny(Image<Gray, byte> image, Image<Gray, byte> edges, double threshold1, double threshold2, int apertureSize, bool l2Gradient)
        {
            int w = image.Width, h = image.Height;
            byte[] src = image.Data;
            double low = Math.Min(threshold1, threshold2), high = Math.Max(threshold1, threshold2);
            int[] gx = new int[w * h], gy = new int[w * h];
            double[] mag = new double[w * h];
            for (int y = 1; y < h - 1; y++)
            {
                for (int x = 1; x < w - 1; x++)
                {
                    int i = y * w + x;
                    gx[i] = src[i - w + 1] + 2 * src[i + 1] + src[i + w + 1] - src[i - w - 1] - 2 * src[i - 1] - src[i + w - 1];
                    gy[i] = src[i + w - 1] + 2 * src[i + w] + src[i + w + 1] - src[i - w - 1] - 2 * src[i - w] - src[i - w + 1];
                    mag[i] = l2Gradient ? Math.Sqrt((double)gx[i] * gx[i] + (double)gy[i] * gy[i]) : Math.Abs(gx[i]) + Math.Abs(gy[i]);
                }
            }
            byte[] result = new byte[w * h];
            Queue<int> strong = new Queue<int>();
            for (int y = 1; y < h - 1; y++)
            {
                for (int x = 1; x < w - 1; x++)
                {
                    int i = y * w + x;
                    if (mag[i] <= low) continue;
                    int ax = Math.Abs(gx[i]), ay = Math.Abs(gy[i]), step;
                    if (ay * 10000 <= ax * 4142) step = 1;
                    else if (ay * 10000 >= ax * 24142) step = w;
                    else step = (gx[i] > 0) == (gy[i] > 0) ? w + 1 : w - 1;
                    if (mag[i] > mag[i - step] && mag[i] >= mag[i + step])
                    {
                        result[i] = 1;
                        if (mag[i] > high)
                        {
                            result[i] = 255;
                            strong.Enqueue(i);
                        }
                    }
                }
            }
            while (strong.Count > 0)
            {
                int i = strong.Dequeue();
                for (int d = 0; d < 8; d++)
                {
                    int n = i + DY[d] * w + DX[d];
                    if (result[n] == 1)
                    {
                        result[n] = 255;
                        strong.Enqueue(n);
                    }
                }
            }
            for (int i = 0; i < result.Length; i++)
            {
                if (result[i] != 255) result[i] = 0;
            }
            edges.Data = result;
        }

        /// <summary>
        /// Traces the outer boundary of each 8-connected group of non-zero pixels that is not
        /// enclosed by another group, starting with the topmost; ChainApproxSimple keeps the points
        /// where the boundary turns. The hierarchy is left as it is: outer contours have no
        /// nesting to report.
        /// </summary>
        public static void FindContours(Image<Gray, byte> image, VectorOfVectorOfPoint contours, Image<Gray, byte> hierarchy, RetrType mode, ChainApproxMethod method)
        {
            int w = image.Width, h = image.Height;
            byte[] px = image.Data;
            // Background reached from the border through 4-connected zero pixels.
            bool[] outside = new bool[w * h];
            Queue<int> queue = new Queue<int>();
            for (int y = 0; y < h; y++)
            {
                for (int x = 0; x < w; x++)
                {
                    int i = y * w + x;
                    if ((x == 0 || y == 0 || x == w - 1 || y == h - 1) && px[i] == 0)
                    {
                        outside[i] = true;
                        queue.Enqueue(i);
                    }
                }
            }
            while (queue.Count > 0)
            {
                int i = queue.Dequeue();
                int x = i % w, y = i / w;
                for (int d = 0; d < 8; d += 2)
                {
                    int nx = x + DX[d], ny = y + DY[d];
                    if (nx < 0 || ny < 0 || nx >= w || ny >= h) continue;
                    int n = ny * w + nx;
                    if (!outside[n] && px[n] == 0)
                    {
                        outside[n] = true;
                        queue.Enqueue(n);
                    }
                }
            }
            contours.Clear();
            bool[] seen = new bool[w * h];
            for (int i = 0; i < w * h; i++)
            {
                if (px[i] == 0 || seen[i]) continue;
                // Mark the whole group, and note whether it meets the outer background.
                bool isOuter = false;
                queue.Enqueue(i);
                seen[i] = true;
                while (queue.Count > 0)
                {
                    int j = queue.Dequeue();
                    int x = j % w, y = j / w;
                    for (int d = 0; d < 8; d++)
                    {
                        int nx = x + DX[d], ny = y + DY[d];
                        if (nx < 0 || ny < 0 || nx >= w || ny >= h)
                        {
                            isOuter = true;
                            continue;
                        }
                        int n = ny * w + nx;
                        if (px[n] == 0)
                        {
                            isOuter |= d % 2 == 0 && outside[n];
                        }
                        else if (!seen[n])
                        {
                            seen[n] = true;
                            queue.Enqueue(n);
                        }
                    }
                }
                if (isOuter)
                {
                    contours.Push(new VectorOfPoint(Trace(px, w, h, i % w, i / w)));
                }
            }
        }

        /// <summary>
        /// Moore neighbour tracing from the group's first pixel in raster order, whose west
        /// neighbour is background; it stops when the first step would be taken again.
        /// </summary>
        private static List<Point> Trace(byte[] px, int w, int h, int sx, int sy)
        {
            List<Point> points = new List<Point> { new Point(sx, sy) };
            List<int> steps = new List<int>();
            int cx = sx, cy = sy, back = 0, firstStep = -1;
            while (true)
            {
                int found = -1;
                for (int k = 1; k <= 8; k++)
                {
                    int d = (back + k) % 8;
                    int nx = cx + DX[d], ny = cy + DY[d];
                    if (nx >= 0 && ny >= 0 && nx < w && ny < h && px[ny * w + nx] != 0)
                    {
                        found = d;
                        break;
                    }
                }
                if (found < 0) break;
                if (cx == sx && cy == sy)
                {
                    if (firstStep == found && steps.Count > 0) break;
                    if (firstStep < 0) firstStep = found;
                }
                // The pixel looked at just before the one found becomes the next start of search.
                int px0 = cx + DX[(found + 7) % 8], py0 = cy + DY[(found + 7) % 8];
                cx += DX[found];
                cy += DY[found];
                for (int d = 0; d < 8; d++)
                {
                    if (cx + DX[d] == px0 && cy + DY[d] == py0) back = d;
                }
                steps.Add(found);
                points.Add(new Point(cx, cy));
            }
            if (points.Count > 1)
            {
                points.RemoveAt(points.Count - 1);
            }
            List<Point> turns = new List<Point>();
            for (int i = 0; i < points.Count; i++)
            {
                int before = steps.Count > 0 ? steps[(i + steps.Count - 1) % steps.Count] : -1;
                int after = steps.Count > 0 ? steps[i % steps.Count] : -1;
                if (before != after || points.Count == 1) turns.Add(points[i]);
            }
            return turns;
        }

        /// <summary>
        /// The smallest upright rectangle holding every point; a single point gives 1x1.
        /// </summary>
        public static Rectangle BoundingRectangle(VectorOfPoint points)
        {
            Point[] p = points.Points;
            if (p.Length == 0) return Rectangle.Empty;
            int minX = int.MaxValue, minY = int.MaxValue, maxX = int.MinValue, maxY = int.MinValue;
            foreach (Point pt in p)
            {
                minX = Math.Min(minX, pt.X);
                minY = Math.Min(minY, pt.Y);
                maxX = Math.Max(maxX, pt.X);
                maxY = Math.Max(maxY, pt.Y);
            }
            return Rectangle.FromLTRB(minX, minY, maxX + 1, maxY + 1);
        }
    }
}
