/*
 * Chart area for the initial assessment; it keeps a quality flag and its length in seconds, worked
 * out once from the base range.
 */
using System;
using Zalrevel.Life.Charts;

namespace TeamReporter.App.Shared.Models.SummaryModule.Charts
{
    public class InitialAssessmentArea : ChartArea
    {
        public bool IsGood { get; set; }

        public double DurationInSec { get; set; }

        public InitialAssessmentArea(DateTime from, DateTime to, bool isGood = false) : base(from, to)
        {
            IsGood = isGood;
            // Rounded to one decimal, so a 7.46 s span gives 7.5; it is not recomputed if From or
            // To change later.
            DurationInSec = Math.Round((To - From).TotalSeconds, 1);
        }
    }
}
