using System;
using System.Drawing;

namespace DalviTec
{
    /// <summary>
    /// 图片处理
    /// </summary>
    public class ImageImp
    {
        /// <summary>
        /// 旋转图片: returns a copy turned clockwise by angle degrees, large enough to hold the
        /// whole turned image; the corners it gains are white.
        /// </summary>
        public static Bitmap rotateImage(Bitmap bmp, int angle)
        {
            double radian = angle * Math.PI / 180;
            double cos = Math.Abs(Math.Cos(radian));
            double sin = Math.Abs(Math.Sin(radian));
            int width = (int)Math.Round(bmp.Width * cos + bmp.Height * sin);
            int height = (int)Math.Round(bmp.Width * sin + bmp.Height * cos);
            Bitmap rotated = new Bitmap(width, height);
            rotated.SetResolution(bmp.HorizontalResolution, bmp.VerticalResolution);
            using (Graphics g = Graphics.FromImage(rotated))
            {
                g.Clear(Color.White);
                g.TranslateTransform(width / 2f, height / 2f);
                g.RotateTransform(angle);
                g.TranslateTransform(-bmp.Width / 2f, -bmp.Height / 2f);
                g.DrawImage(bmp, new Rectangle(0, 0, bmp.Width, bmp.Height));
            }
            return rotated;
        }
    }
}
