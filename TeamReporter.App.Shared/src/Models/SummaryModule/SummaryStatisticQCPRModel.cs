/*
 * QCPR session figures: durations, flow fraction, shocks and pauses. Pauses starts as an empty
 * list, but Shocks stays null until it is assigned.
 */
using System.Collections.Generic;
using Zalrevel.TeamReporter.SummaryVideoLabelCreator.Shock;

namespace TeamReporter.App.Shared.Models.SummaryModule
{
    public class SummaryStatisticQCPRModel
    {
        public long TotalSessionDuration { get; set; }

        public long ManikinTotalSessionDuration { get; set; }

        public int FlowFraction { get; set; }

        public List<PeriShockEventInfo> Shocks { get; set; }

        public List<PauseModel> Pauses { get; set; } = new List<PauseModel>();

        public double LongestPause { get; set; }
    }
}
