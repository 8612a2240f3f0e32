namespace Zalrevel.Life.Charts
{
    /// <summary>
    /// Natural zooms in when the fingers move apart; Inverted zooms out.
    /// </summary>
    public enum PinchDirection
    {
        Natural,
        Inverted
    }
}
