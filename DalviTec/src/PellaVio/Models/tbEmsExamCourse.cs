namespace PellaVio.Models
{
    /// <summary>
    /// 考试'科目关系表
    /// </summary>
    public class tbEmsExamCourse
    {
        /// <summary>
        /// 考试、科目关系主键ID
        /// </summary>
        public string EXAM_COURSE_ID { get; set; }

        /// <summary>
        /// 考试 主键ID
        /// </summary>
        public string EXAM_ID { get; set; }

        /// <summary>
        /// 科目 主键ID
        /// </summary>
        public string COURSE_ID { get; set; }

        /// <summary>
        /// 是否完成标记
        /// </summary>
        public string IS_COMPLETE { get; set; }

        /// <summary>
        /// 数据状态: 00:正常数据;
        /// </summary>
        public string STATUS { get; set; }

        /// <summary>
        /// 排序
        /// </summary>
        public string DISP_ORDER { get; set; }

        /// <summary>
        /// 数据记录创建时间
        /// </summary>
        public string CREATION_TIME { get; set; }

        /// <summary>
        /// 记录创建者ID
        /// </summary>
        public string CREATOR_USERID { get; set; }
    }
}
