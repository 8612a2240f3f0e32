/*
 * One review tip placed on a timeline by start and duration.
 */
using System;

namespace TeamReporter.App.Shared.Models.SummaryModule
{
    public class ReviewTipModel
    {
        public int Index { get; set; }

        public double StartTime { get; set; }

        public double DurationInMs { get; set; }

        /// <summary>
        /// EndTime and MidPointInMs are worked out on each read. Start 1000 and duration 400 give
        /// an end of 1400 and a midpoint of 1200.
        /// </summary>
        public double EndTime => DurationInMs + StartTime;

        public double MidPointInMs => StartTime + DurationInMs / 2.0;
  
        public string Name { get; set; }

        public string Description { get; set; }

        public string ImageSource { get; set; }

        public bool IsDetailsVisible { get; set; }

        public bool IsHighlight { get; set; }
    }
}
