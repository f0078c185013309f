namespace CutImage
{
    public partial class OmrDrawRectangle
    {
        #region Component Designer generated code

        /// <summary>
        /// 设计器支持所需的方法
        /// </summary>
        private void InitializeComponent()
        {
        }

        #endregion
    }
}
