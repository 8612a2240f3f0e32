namespace Zalrevel.Helpers.SystemOfUnitsEncoding
{
    /// <summary>
    /// The system of units a measured value is given in.
    /// </summary>
    public enum SystemOfUnits
    {
        Metric,
        Imperial
    }
}
