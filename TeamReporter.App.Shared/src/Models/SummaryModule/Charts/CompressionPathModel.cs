/*
 * Chart path carrying a quality flag that defaults to true; CompressionsChartStyle uses it to
 * choose a solid or dashed line.
 */
using Zalrevel.Life.Charts;

namespace TeamReporter.App.Shared.Models.SummaryModule.Charts
{
    public class CompressionPathModel : ChartPath
    {
        public bool IsGood { get; set; }
        public CompressionPathModel(bool isGood = true)
        {
            IsGood = isGood;
        }
    }
}
