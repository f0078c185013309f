using System.Runtime.InteropServices;

namespace Lorvolin.Scanner.Toolkit
{
    // BITMAPINFOHEADER 構造体
    /// <summary>
    /// Describes the dimensions and color format of a device-independent bitmap (DIB). 
    /// </summary>
    internal struct BITMAPINFOHEADER
    {
        /// <summary>
        /// サイズ。 
        /// </summary>
        public uint biSize;          
        public int biWidth;
        public int biHeight;
        public ushort biPlanes;
        public ushort biBitCount;
        public uint biCompression;
        public uint biSizeImage;
        public int biXPelsPerMeter;
        public int biYPelsPerMeter;
        public uint biClrUsed;
        public uint biClrImportant;

        /// <summary>
        /// Must be called before the header is handed to Windows, which reads biSize to tell which
        /// header layout it got.
        /// </summary>
        public void Init()
        {
            biSize = (uint)Marshal.SizeOf(this);
        }
    }


    // RGBQUAD 構造体
    internal struct RGBQUAD {
        public byte rgbBlue;
        public byte rgbGreen;
        public byte rgbRed;
        public byte rgbReserved;
    }
}
