namespace CutImage
{
    /// <summary>
    /// 选区控制点: which grip of the selection is under the pointer; All is the selection body.
    /// </summary>
    public enum SizeGrip
    {
        None,
        All,
        TopLeft,
        TopRight,
        BottomLeft,
        BottomRight,
        Top,
        Bottom,
        Left,
        Right
    }
}
