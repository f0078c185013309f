namespace DalviTec.Forms
{
    /// <summary>
    /// 选做题识别测试 (frame type 7): the same test as frmTestOMR.
    /// </summary>
    public class frmChooseDo : frmTestOMR
    {
    }
}
