/*
 * Finds repeated rectangular marks in a bitmap and reports their average size plus the grouped
 * column X and row Y positions. The image goes through grayscale, Sobel edges, a level stretch,
 * Canny and outer-contour search, and each contour's bounding box is then filtered. IsMaxRect
 * keeps the outermost or larger of boxes that touch, and GetMinValue groups nearby coordinates and
 * averages each group. If anything throws, the outputs fall back to a 30×17 size and empty lists,
 * and a message box is shown.
 */
using AForge;
using AForge.Imaging;
using AForge.Imaging.Filters;
using Emgu.CV;
using Emgu.CV.CvEnum;
using Emgu.CV.Structure;
using Emgu.CV.Util;
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Drawing.Imaging;
using System.Linq;
using System.Windows.Forms;

namespace CutImageUnits
{
    public class PicHelper
    {

        /// <summary>
        /// 查找堆积点
        /// </summary>
        /// <param name="bitmap"></param>
        /// <param name="size"></param>
        /// <param name="xList"></param>
        /// <param name="yList"></param>
        public static void FindBundingBox(Bitmap bitmap, out Size size, out List<int> xList, out List<int> yList)
        {
            try
            {
                // This colour copy is only used to size the hierarchy image below, and it is
                // disposed at the end.
                Image<Bgr, Byte> image = new Image<Bgr, Byte>(bitmap);
                SobelEdgeDetector edgeDetector = new SobelEdgeDetector();
                var grayImage = bitmap;
                // AForge's Sobel detector works on 8bpp grayscale, so any other format is
                // converted first; the converted bitmap is a new object.
                if (bitmap.PixelFormat != PixelFormat.Format8bppIndexed)
                {
                    grayImage = Grayscale.CommonAlgorithms.BT709.Apply(bitmap);
                }

                Bitmap sourceImage = edgeDetector.Apply(grayImage);

                // lets do some thrsholding now,then binarize it
                var ls = new LevelsLinear();
                // LevelsLinear stretches each given input range to the full output range, so
                // values below the lower bound become 0 and values above the upper bound become
                // 255.
                ls.InRed = new IntRange(30, 230);
                ls.InGreen = new IntRange(50, 240);
                ls.InBlue = new IntRange(10, 210);

                Bitmap edges = sourceImage;
                sourceImage = ls.Apply(edges);
                // Apply returned a new bitmap, so the intermediate edge image is no longer needed.
                edges.Dispose();

                Image<Gray, Byte> gray = new Image<Gray, Byte>(sourceImage);
                Image<Gray, Byte> hierarchy = new Image<Gray, Byte>(image.Width, image.Height);

                // Canny writes its output back into the same image, replacing the stretched edges.
                CvInvoke.Canny(gray, gray, 120, 180, 3, false);
                VectorOfVectorOfPoint contours = new VectorOfVectorOfPoint();
                // External keeps only outermost contours, so a shape nested inside another yields
                // no box of its own.
                CvInvoke.FindContours(gray, contours, hierarchy, RetrType.External, ChainApproxMethod.ChainApproxSimple);

                List<Rectangle> list = new List<Rectangle>();
                List<Rectangle> combineList = new List<Rectangle>();
                for (int i = 0; i < contours.Size; i++)
                {

                    Rectangle rect = CvInvoke.BoundingRectangle(contours[i]);

                    // Boxes smaller than 25 wide or 20 high are treated as noise and skipped.
                    if (rect.Height >= 20 && rect.Width >= 25)
                    {
                        CombineRect(rect, combineList, true);
                        combineList = IsMaxRect(rect, combineList);

                    }
                }

                // A second pass runs the kept boxes through IsMaxRect again into a fresh list,
                // because the outcome of the first pass depended on contour order.
                for (int i = 0; i < combineList.Count; i++)
                {
                    list = IsMaxRect(combineList[i], list);
                }

                // IsMaxRect can add the same box once for each box it replaces, so duplicates are
                // removed here.
                list = list.Distinct().ToList();
                xList = new List<int>();
                yList = new List<int>();
                if (list.Count > 0)
                {

                    // Convert.ToInt32 rounds half to even, so an average width of 30.5 becomes 30
                    // and 31.5 becomes 32.
                    var aveSize = new Size(Convert.ToInt32(list.Select(p => p.Size.Width).Average()), Convert.ToInt32(list.Select(p => p.Size.Height).Average()));

                    size = aveSize;
                    xList = GetMinValue(list, aveSize, true);
                    yList = GetMinValue(list, aveSize, false);
                }
                else
                {
                    // With no boxes found, the default size is returned and both position lists
                    // stay empty.
                    size = new Size(30, 17);
                }

                sourceImage.Dispose();
                gray.Dispose();
                hierarchy.Dispose();
                image.Dispose();
                contours.Dispose();
                // The grayscale copy is this method's own; the caller's bitmap is left open.
                if (grayImage != bitmap)
                {
                    grayImage.Dispose();
                }

            }
            catch (Exception)
            {
                // The out parameters must be assigned on every path, so the catch sets the same
                // defaults as the empty case; the images created in the try are not disposed on
                // this path.
                size = new Size(30, 17);
                xList = new List<int>();
                yList = new List<int>();
                MessageBox.Show("识别组件出现错误请联系管理员！", "OMR识别");
            }

        }

        /// <summary>
        /// 计算点的位置
        /// </summary>
        /// <param name="rec"></param>
        /// <param name="list"></param>
        /// <returns></returns>
        private static List<Rectangle> IsMaxRect(Rectangle rec, List<Rectangle> list)
        {
            // Changes the given list in place and returns that same list. A box that contains
            // another one replaces it, and a box that only overlaps replaces a smaller one. A box
            // inside an existing one is dropped, whatever else it overlaps. Boxes one pixel wide or
            // high are ignored.
            if (rec.Width > 1 && rec.Height > 1)
            {
                var rects = list.Where(p => p.IntersectsWith(rec) || rec.Contains(p) || p.Contains(rec)).ToArray();
                if (rects.Length == 0)
                {
                    list.Add(rec);
                }
                else if (!rects.Any(p => p.Contains(rec)))
                {
                    foreach (var o in rects)
                    {
                        if (rec.Contains(o))
                        {
                            list.Remove(o);
                            list.Add(rec);
                        }
                        else
                        {
                            if (o.Contains(rec)) continue;
                            // Only a strictly larger area wins; with equal areas the existing box
                            // stays and the new one is not added for it.
                            if (o.Width * o.Height < rec.Width * rec.Height)
                            {
                                list.Remove(o);
                                list.Add(rec);
                            }
                        }
                    }
                }
            }
            return list;
        }

        /// <summary>
        /// 获取最小值
        /// </summary>
        /// <param name="rects"></param>
        /// <param name="size"></param>
        /// <param name="IsX"></param>
        /// <returns></returns>
        private static List<int> GetMinValue(List<Rectangle> rects, Size size, bool IsX)
        {
            List<int> list = new List<int>();
            var templist = new List<int>();

            // The first box lands in an empty group whichever branch it takes, so the start value
            // only needs to be far below any coordinate.
            var flag = -100;
            if (IsX)
            {
                rects = rects.OrderBy(p => p.X).ToList();
                foreach (var rect in rects)
                {
                    // flag is the previous X minus 10, so a box joins the group when it is at most
                    // Width−10 past the previous box. With width 30 and Xs 100, 115, 140: 115
                    // joins (gap 15 ≤ 20), while 140 starts a new group (gap 25). The result is
                    // [107, 140].
                    if ((rect.X - flag) <= size.Width)
                    {
                        templist.Add(rect.X);
                    }
                    else
                    {
                        if (templist.Count > 0)
                        {

                            // The group's mean is floored, so 107.5 becomes 107.
                            list.Add(Convert.ToInt32(Math.Floor(templist.Average())));

                            templist.Clear();
                        }

                        templist.Add(rect.X);
                    }
                    flag = rect.X - 10;
                }
                // The last group is never closed inside the loop, so it is flushed here.
                if (templist.Count > 0)
                {

                    list.Add(Convert.ToInt32(Math.Floor(templist.Average())));
                    templist.Clear();
                }
            }
            else
            {
                // The same grouping is applied to Y, using the average height and the same
                // 10-pixel offset.
                rects = rects.OrderBy(p => p.Y).ToList();
                foreach (var rect in rects)
                {
                    if ((rect.Y - flag) <= size.Height)
                    {
                        templist.Add(rect.Y);
                    }
                    else
                    {
                        if (templist.Count > 0)
                        {

                            list.Add(Convert.ToInt32(Math.Floor(templist.Average())));
                            templist.Clear();
                        }
                        templist.Add(rect.Y);
                    }
                    flag = rect.Y - 10;
                }
                if (templist.Count > 0)
                {
                    list.Add(Convert.ToInt32(Math.Floor(templist.Average())));
                    templist.Clear();
                }

            }

            return list;
        }


        /// <summary>
        /// 合并矩形
        /// </summary>
        /// <param name="rect"></param>
        /// <param name="list"></param>
        /// <param name="isCombine"></param>
        private static void CombineRect(Rectangle rect, List<Rectangle> list, bool isCombine)
        {
            // Only narrow boxes, 13 pixels wide or less, are merged.
            if (rect.Width <= 13)
            {
                int flagWidth = 12;
                // A box matches when its height and Y differ by under 3 and its X is closer than
                // 12 plus the width of whichever box lies further left. Example: list box
                // (10,50,10,20) and rect (25,51,8,20) give an X gap of 15, which is under 22, so
                // they match.
                var result = list.Where(p => Math.Abs(p.Height - rect.Height) < 3 && Math.Abs(p.Y - rect.Y) < 3 && Math.Abs(p.X - rect.X) < (flagWidth + (p.X < rect.X ? p.Width : rect.Width))).ToList();
                if (result.Count > 0)
                {
                    foreach (var o in result)
                    {
                        // Matches are removed first so the union replaces them instead of sitting
                        // beside them; with isCombine false the matches are simply dropped and
                        // rect is not added.
                        list.Remove(o);
                    }
                    if (isCombine)
                    {
                        result.Add(rect);
                        var x = result.Select(p => p.X).Min();
                        var y = result.Select(p => p.Y).Min();
                        // Continuing the example, the union is x=10, y=50, width 33−10=23, height
                        // 71−50=21.
                        var width = result.Select(p => p.X + p.Width).Max() - x;
                        var height = result.Select(p => p.Y + p.Height).Max() - y;
                        list.Add(new Rectangle(x, y, width, height));
                    }
                }

            }
        }
    }
}
