/*
 * Two property bags. tbFrame describes a rectangle on a page together with its id, name, type,
 * serial number, course and page, plus an untyped Setting. UserToken holds token fields, and
 * HttpClientJson sends its access_token as a bearer header.
 */
namespace DalviTec
{
    public class tbFrame
    {
        public string FrameID { get; set; }
        public string FrameName { get; set; }
        public int FrameType { get; set; }
        public int SerialNo { get; set; }
        public string ExamCourseId { get; set; }
        public int PageNo { get; set; }
        public int X { get; set; }
        public int Y { get; set; }
        public int Width { get; set; }
        public int Height { get; set; }
        public object Setting { get; set; }

    }

    public class UserToken
    {
        public string access_token { get; set; }
        public string token_type { get; set; }
        public int expires_in { get; set; }
        public string refresh_token { get; set; }
        public string user_id { get; set; }
        public string user_name { get; set; }
        public string issued { get; set; }
        public string expires { get; set; }

    }
}
