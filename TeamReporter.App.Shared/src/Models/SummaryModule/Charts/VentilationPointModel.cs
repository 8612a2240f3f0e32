/*
 * Chart point at a time and value, with a quality flag that defaults to false.
 */
using System;
using Zalrevel.Life.Charts;

namespace TeamReporter.App.Shared.Models.SummaryModule.Charts
{
    public class VentilationPointModel : ChartPoint
    {
        public bool IsGood { get; set; }
        public VentilationPointModel(DateTime time, double value, bool isGood = false) : base(time, value)
        {
            IsGood = isGood;
        }
    }
}
