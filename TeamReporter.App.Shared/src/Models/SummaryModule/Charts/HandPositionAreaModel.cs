/*
 * Axis area spanning From to To with a quality flag; HandPositionAxisStyle draws one of these as a
 * solid or dashed horizontal line between the two mapped times.
 */
using System;
using Zalrevel.Life.Charts.Abstractions;
using Zalrevel.Life.Charts.Abstractions.Axis;

namespace TeamReporter.App.Shared.Models.SummaryModule.Charts
{
    public class HandPositionAreaModel :IAxisArea
    {
        public bool IsGood { get; set; }
        public DateTime From { get; set; }
        public DateTime To { get; set; }
        public HandPositionAreaModel(DateTime from, DateTime to, bool isGood)
        {
            IsGood = isGood;
            From = from;
            To = to;
        }
    }
}
