/*
 * Defines five settable integer thresholds, which Limits implements and which the rate and
 * ventilation controllers receive.
 */
namespace Zalrevel.ZalsaNex.XamarinQcpr.Components.Common.Abstractions
{
    public interface ILimits
    {
        int MinimumValueForGoodRelease { get; set; }
        int MinimumValueForEventDetection { get; set; }
        int LowerLimit { get; set; }
        int UpperLimit { get; set; }
        int MaxLimit { get; set; }
    }
}
