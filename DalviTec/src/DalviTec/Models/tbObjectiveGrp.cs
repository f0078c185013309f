namespace DalviTec.Models
{
    /// <summary>
    /// 客观题组. X and Y are the group's position on the sheet; Width and Height its size.
    /// </summary>
    public class tbObjectiveGrp
    {
        public string grpID { get; set; }
        public string grpName { get; set; }
        public int X { get; set; }
        public int Y { get; set; }
        public int Width { get; set; }
        public int Height { get; set; }
    }

    /// <summary>
    /// 题目. X and Y are offsets from the group; IsVertical 0 lays the options out in a row.
    /// </summary>
    public class tbObjectQuts
    {
        public string QuestionsID { get; set; }
        public string QuestionsName { get; set; }
        public int X { get; set; }
        public int Y { get; set; }
        public int IsVertical { get; set; }
    }

    /// <summary>
    /// 选项列. X and Y are offsets from the group.
    /// </summary>
    public class tbCols
    {
        public string colID { get; set; }
        public int X { get; set; }
        public int Y { get; set; }
    }

    /// <summary>
    /// 选项. X and Y are offsets from the group; isFirst 1 marks the first option of its question.
    /// </summary>
    public class tbOption
    {
        public string OptionID { get; set; }
        public string grpID { get; set; }
        public string colID { get; set; }
        public string QuestionsID { get; set; }
        public int isFirst { get; set; }
        public int X { get; set; }
        public int Y { get; set; }
        public int Width { get; set; }
        public int Height { get; set; }
    }
}
