namespace DalviTec.Models
{
    /// <summary>
    /// 返回信息: RetCode -1 marks a failed call, with the reply's text in Msg.
    /// </summary>
    public class retMsg
    {
        public int RetCode { get; set; }
        public string Msg { get; set; }
    }

    /// <summary>
    /// 模板图片上传参数: the local image file and the exam course and page it belongs to.
    /// </summary>
    public class CreateTmplImgPathInput
    {
        public string FilePath { get; set; }
        public string ExamCourseId { get; set; }
        public int PageNo { get; set; }
    }
}
