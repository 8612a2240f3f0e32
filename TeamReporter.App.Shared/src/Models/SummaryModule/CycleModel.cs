/*
 * Start time, duration and quality flag of one cycle.
 */
namespace TeamReporter.App.Shared.Models.SummaryModule
{
    public class CycleModel
    {
        public bool IsGood { get; set; }

        public long StartTime { get; set; }

        public long Duration { get; set; }
    }
}
