using System.Drawing;

namespace DalviTec.Models
{
    /// <summary>
    /// 框线: a line from p0 to p1 in image coordinates.
    /// </summary>
    public class myLine
    {
        public Point p0 { get; set; }
        public Point p1 { get; set; }
    }
}
