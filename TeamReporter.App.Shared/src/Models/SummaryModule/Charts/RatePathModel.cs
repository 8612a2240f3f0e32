/*
 * Chart path carrying a quality flag that defaults to false.
 */
using Zalrevel.Life.Charts;

namespace TeamReporter.App.Shared.Models.SummaryModule.Charts
{
    public class RatePathModel : ChartPath
    {
        public bool IsGood { get; set; }
        public RatePathModel(bool isGood = false)
        {
            IsGood = isGood;
        }
    }
}
