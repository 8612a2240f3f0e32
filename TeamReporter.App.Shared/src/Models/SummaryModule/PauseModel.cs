/*
 * One pause: its value, its type and an average value.
 */
namespace TeamReporter.App.Shared.Models.SummaryModule
{
    public class PauseModel
    {
        public long Value { get; set; }

        public PauseType Type { get; set; }

        public double AverageValue { get; set; }
    }
}
