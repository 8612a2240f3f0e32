/*
 * Ventilation statistics: limits, low, good and high counts with matching percentages, rate and
 * averages. Both Limits properties start null, unlike those in the compression model.
 */
using Zalrevel.ZalsaNex.XamarinQcpr.Components.Common;

namespace TeamReporter.App.Shared.Models.SummaryModule
{
    public class SummaryStatisticVentilationModel
    {
        public Limits VentilationLimits { get; set; }

        public Limits VentilationRateLimits { get; set; }

        public int VentilationLowCount { get; set; }
        public int VentilationGoodCount { get; set; }
        public int VentilationHighCount { get; set; }

        public int VentilationRate { get; set; }

        public byte VentilationGoodPercent { get; set; }

        public byte VentilationHighPercent { get; set; }

        public byte VentilationLowPercent { get; set; }

        public ushort AverageVentilationVolume { get; set; }

        public ushort AverageNumberOfVentilationsPerCycle { get; set; }
    }
}
