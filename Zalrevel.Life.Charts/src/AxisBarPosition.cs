namespace Zalrevel.Life.Charts
{
    /// <summary>
    /// Where the bar runs across the axis. The app's styles name the same three positions Left,
    /// Middle and Right.
    /// </summary>
    public enum AxisBarPosition
    {
        Top,
        Center,
        Bottom,
        Left = Top,
        Middle = Center,
        Right = Bottom
    }
}
