namespace Zalrevel.Life.Charts
{
    public enum GridStyle
    {
        None,
        Lines,
        Dots
    }
}
