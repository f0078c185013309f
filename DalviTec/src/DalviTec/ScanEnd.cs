/*
 * Holds one scanned page's paperid, path, frame and point.
 */
using System.Drawing;

namespace DalviTec
{
    public class ScanEnd
    {
        public string paperid;
        public string path;
        public tbFrame mFrame;
        public Point pos;
       
    }
}
