/*
 * Crops rectangles out of bitmaps, builds rectangles from any object's X, Y, Width and Height
 * properties, and reads Code39 or Code128 barcodes from a region of a page. Barcode reading runs
 * ImageBarcode, then Cut, then MakeGrayscale and two ZBar scans; if those find nothing, it passes
 * the crop to ImageBarcodeFallback, which tries ZXing, then BarcodeImaging.FullScanPage, then
 * ZXing on a turned copy. Ownership of the crop moves with it, and whichever method returns a
 * result disposes it. The remaining helpers normalise rectangles and look up rectangles kept by
 * string key in a dictionary.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Drawing;
using System.Drawing.Drawing2D;
using System.Drawing.Imaging;
using System.Reflection;
using System.Text.RegularExpressions;
using DalviTec;
using ZBar;
using ZXing;

namespace CutImage
{
    public class RectHelper
    {

        /// <summary>
        /// Copies the pixels under rectangle 1:1 into a new bitmap of the same pixel format, so
        /// (10,20,100,50) copies source pixels x 10..109 and y 20..69 to 0..99 and 0..49.
        /// Graphics.FromImage needs a pixel format it can draw on, which excludes indexed formats.
        /// Any part of rectangle lying outside the source stays white from the Clear call. The
        /// caller owns the result.
        /// </summary>
        public static Bitmap Cut(Bitmap fromImage, Rectangle rectangle)
        {
            var bitmap = new Bitmap(rectangle.Width, rectangle.Height, fromImage.PixelFormat);
            // A bitmap made in memory under Mono has no DPI (0), which SetResolution refuses; the
            // copy then keeps its own.
            if (fromImage.HorizontalResolution > 0 && fromImage.VerticalResolution > 0)
            {
                bitmap.SetResolution(fromImage.HorizontalResolution, fromImage.VerticalResolution);
            }
            using (Graphics g = Graphics.FromImage(bitmap))
            {
                //将位图背景填充为白色
                g.Clear(Color.White);
                g.InterpolationMode = InterpolationMode.HighQualityBicubic;
                g.SmoothingMode = SmoothingMode.HighQuality;
                g.DrawImage(
                    fromImage,
                    new Rectangle(0, 0, rectangle.Width, rectangle.Height),
                    new Rectangle(rectangle.X, rectangle.Y, rectangle.Width, rectangle.Height),
                    GraphicsUnit.Pixel);
            }
            return bitmap;
        }

        /// <summary>
        /// Each property is read by reflection, turned into text and parsed, so a property whose
        /// text is an integer works, for example an int or a digit string. A missing property or a
        /// non-integer value throws. Only X and Y are shifted by p, so X=5, Y=7, W=30, H=10 with
        /// p=(100,200) gives (105,207,30,10). A tbFrame carries all four properties.
        /// </summary>
        public static Rectangle GetRectByModels(Object obj, Point p)
        {
            return new Rectangle(int.Parse(obj.GetType().GetProperty("X").
        GetValue(obj, null).ToString()) + p.X,
        int.Parse(obj.GetType().GetProperty("Y").GetValue(obj, null).ToString()) + p.Y,
        int.Parse(obj.GetType().GetProperty("Width").GetValue(obj, null).ToString()),
        int.Parse(obj.GetType().GetProperty("Height").GetValue(obj, null).ToString()));
        }

        /// <summary>
        /// Places obj relative to main: the result's position is main's X/Y plus obj's X/Y plus p,
        /// and its size is obj's alone. For example, main at (50,60), obj (5,7,30,10) and p (0,0)
        /// give (55,67,30,10).
        /// </summary>
        public static Rectangle GetRectByModels(Object main, Object obj, Point p)
        {

            return new Rectangle(int.Parse(main.GetType().GetProperty("X").GetValue(main, null).ToString()) +
                int.Parse(obj.GetType().GetProperty("X").
        GetValue(obj, null).ToString()) + p.X,
        int.Parse(main.GetType().GetProperty("Y").GetValue(main, null).ToString()) +
        int.Parse(obj.GetType().GetProperty("Y").GetValue(obj, null).ToString()) + p.Y,
        int.Parse(obj.GetType().GetProperty("Width").GetValue(obj, null).ToString()),
        int.Parse(obj.GetType().GetProperty("Height").GetValue(obj, null).ToString()));
        }

        /// <summary>
        /// Tries ZBar on a grayscale crop, then the same crop turned 270 degrees, then falls back
        /// to ImageBarcodeFallback. Returns the first symbol's text, or null if nothing is found or
        /// anything throws.
        /// </summary>
        public static string ImageBarcode(Image img, Rectangle rect)
        {
            try
            {
                // The Image is copied into a Bitmap at its own size so Cut always gets a Bitmap.
                // The copy is disposed at once because Cut returns an independent bitmap.
                Bitmap cloneBitmap = new Bitmap(img, new Size(img.Width, img.Height));
                Bitmap cutImg = Cut(cloneBitmap, rect);
                cloneBitmap.Dispose();
                using (Bitmap grayBitmap = MakeGrayscale(cutImg))
                using (ImageScanner scanner = new ImageScanner())
                {
                    //禁用所有解释器符号  
                     scanner.SetConfiguration(SymbolType.NONE, Config.ENABLE, 0);  
                    //启动Code39条形码解释器符号  
                    scanner.SetConfiguration(SymbolType.CODE39, Config.ENABLE, 1);
                    // Together with the two calls above, this leaves only Code39 and Code128
                    // enabled on the scanner.
                    scanner.SetConfiguration(SymbolType.CODE128, Config.ENABLE, 1);

                    List<Symbol> symbols = scanner.Scan(grayBitmap);
                    if (symbols != null && symbols.Count > 0)
                    {   
                        // cutImg is outside the using block, so each path that returns here
                        // disposes it explicitly.
                        cutImg.Dispose();
                        return symbols[0].Data;
                    }
                    else
                    {
                        // RotateFlip turns grayBitmap in place, and the same configured scanner
                        // scans it again for barcodes printed vertically.
                        grayBitmap.RotateFlip(RotateFlipType.Rotate270FlipNone);
                        symbols = scanner.Scan(grayBitmap);
                        if (symbols != null && symbols.Count > 0)
                        {
                            cutImg.Dispose();
                            return symbols[0].Data;
                        }
                        else
                        {
                            // cutImg is handed over here and ImageBarcodeFallback disposes it.
                            return ImageBarcodeFallback(cutImg);
                        }
                    }
                }
            }
            catch (Exception)
            {
                return null;
            }
        }

        /// <summary>
        /// Tries the readers in turn and returns the first text found. It disposes cloneBitmap on
        /// every path that returns without an exception, so callers must not use the bitmap
        /// afterwards.
        /// </summary>
        public static string ImageBarcodeFallback(Bitmap cloneBitmap)
        {
            BarcodeReader reader = new BarcodeReader();
            try
            {
                Result result = reader.Decode(cloneBitmap);
                if (result != null)
                {
                    cloneBitmap.Dispose();
                    return result.ToString();
                }
                else
                {
                    ArrayList codes = new ArrayList();
                    // The value 100 is passed to FullScanPage as its DPI argument.
                    int DPIh = 100;
                    // The results go into codes as strings, and the cast in the join below depends
                    // on that.
                    BarcodeImaging.FullScanPage(ref codes, cloneBitmap, DPIh);
                    if (codes.Count > 0)
                    {
                        cloneBitmap.Dispose();
                        string strCode = string.Join("", (string[])codes.ToArray(typeof(string)));
                        // All codes found are joined, then Latin letters of either case are
                        // removed; for example "AB12" and "34c" become "AB1234c" and then "1234".
                        return Regex.Replace(strCode, "[a-z]", "", RegexOptions.IgnoreCase);
                    }
                    else
                    {
                        // As a last try, ZXing decodes the bitmap returned by ImageImp.rotateImage
                        // with 90.
                        result = reader.Decode(ImageImp.rotateImage(cloneBitmap, 90));
                        if (result != null)
                        {
                            cloneBitmap.Dispose();
                            return result.ToString();
                        }
                        else
                        {
                            cloneBitmap.Dispose();
                            return null;
                        }
                    }
                }
            }
            catch (Exception)
            {
                return null;
            }
        }

        /// <summary>
        /// Each output pixel sets R, G and B to 0.3·R + 0.59·G + 0.11·B of the source and keeps
        /// alpha, so pure red (255,0,0) becomes about (76,76,76). The new bitmap uses the default
        /// 32bpp ARGB format and does not take the source's resolution. The original is left
        /// unchanged, and the caller owns the result.
        /// </summary>
        public static Bitmap MakeGrayscale(Bitmap original)
        {
            //create a blank bitmap the same size as original
            Bitmap newBitmap = new Bitmap(original.Width, original.Height);

            //get a graphics object from the new image
            Graphics g = Graphics.FromImage(newBitmap);

            //create the grayscale ColorMatrix
            ColorMatrix colorMatrix = new ColorMatrix(
               new float[][]
              {
                 new float[] {.3f, .3f, .3f, 0, 0},
                 new float[] {.59f, .59f, .59f, 0, 0},
                 new float[] {.11f, .11f, .11f, 0, 0},
                 new float[] {0, 0, 0, 1, 0},
                 new float[] {0, 0, 0, 0, 1}
              });

            //create some image attributes
            ImageAttributes attributes = new ImageAttributes();

            //set the color matrix attribute
            attributes.SetColorMatrix(colorMatrix);

            //draw the original image on the new image
            //using the grayscale color matrix
            g.DrawImage(original, new Rectangle(0, 0, original.Width, original.Height),
               0, 0, original.Width, original.Height, GraphicsUnit.Pixel, attributes);

            //dispose the Graphics object and the attributes
            g.Dispose();
            attributes.Dispose();
            return newBitmap;
        }

        /// <summary>
        /// Turns a rectangle with a negative width or height into the same area with positive size.
        /// X and Y are set before Width and Height, so Right and Bottom still use the original
        /// signed sizes. For example, X=50 with Width=-20 gives Right=30, then X=30 and Width=20. A
        /// zero size becomes 1.
        /// </summary>
        public static Rectangle ImageBoundsToRect(Rectangle bounds)
        {
            Rectangle rect = bounds;
            rect.X = Math.Min(rect.X, rect.Right);
            rect.Y = Math.Min(rect.Y, rect.Bottom);

            rect.Width = Math.Max(1, Math.Abs(rect.Width));
            rect.Height = Math.Max(1, Math.Abs(rect.Height));

            return rect;
        }

        /// <summary>
        /// Returns true if any key equals struid under case-sensitive ordinal comparison. The loop
        /// does not stop at the first match.
        /// </summary>
        public static bool isAdded(Dictionary<String, Rectangle> lsSelectRect, String struid)
        {
            bool result = false;
            foreach (String strKey in lsSelectRect.Keys)
            {
                if (strKey.Equals(struid))
                {
                    result = true;
                }
            }
            return result;
        }

        /// <summary>
        /// True if any stored rectangle has the same X, Y, Width and Height as SelectRect.
        /// </summary>
        public static bool isAdded(Dictionary<String, Rectangle> lsSelectRect, Rectangle SelectRect)
        {
            bool result = false;
            foreach (Rectangle rect in lsSelectRect.Values)
            {
                if (rect.Equals(SelectRect))
                {
                    result = true;
                }
            }
            return result;
        }


        /// <summary>
        /// Returns the key of the last entry whose rectangle equals SelectRect, in enumeration
        /// order, or an empty string if none matches.
        /// </summary>
        public static String getKey(Dictionary<String, Rectangle> lsSelectRect, Rectangle SelectRect)
        {
            String result = "";
            foreach (KeyValuePair<String, Rectangle> kvp in lsSelectRect)
            {
                if (kvp.Value.Equals(SelectRect))
                {
                    result = kvp.Key;
                }
            }
            return result;
        }
    }
}
