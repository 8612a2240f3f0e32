/*
 * Default thresholds for ILimits: 5 for good release, 10 for event detection, lower and upper
 * limits of 50 and 60, and a maximum of 1250.
 */
using Zalrevel.ZalsaNex.XamarinQcpr.Components.Common.Abstractions;

namespace Zalrevel.ZalsaNex.XamarinQcpr.Components.Common
{
    public class Limits : ILimits
    { 
        public int MinimumValueForGoodRelease { get; set; } = 5;
        public int MinimumValueForEventDetection { get; set; } = 10;
        public int LowerLimit { get; set; } = 50;
        public int UpperLimit { get; set; } = 60;
        public int MaxLimit { get; set; } = 1250;
    }
}
