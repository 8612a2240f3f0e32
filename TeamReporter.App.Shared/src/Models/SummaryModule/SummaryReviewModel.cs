/*
 * Review data for one debrief tab: the tab type and its cycles.
 */
using System.Collections.Generic;
using TeamReporter.App.Shared.Services;

namespace TeamReporter.App.Shared.Models.SummaryModule
{
    public class SummaryReviewModel
    {
        public DebriefTab Type { get; set; }

        public IEnumerable<CycleModel> Cycles { get; set; }
    }
}
