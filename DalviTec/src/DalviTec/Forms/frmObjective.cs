namespace DalviTec.Forms
{
    /// <summary>
    /// 客观题识别测试 (frame type 5): the same test as frmTestOMR.
    /// </summary>
    public class frmObjective : frmTestOMR
    {
    }
}
