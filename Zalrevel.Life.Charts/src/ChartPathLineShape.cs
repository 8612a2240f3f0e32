namespace Zalrevel.Life.Charts
{
    public enum ChartPathLineShape
    {
        Linear,
        EaseInOut
    }
}
