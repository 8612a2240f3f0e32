/*
 * One tip with its type, message, timing, inactivity data and score reduction.
 */
using System;

namespace TeamReporter.App.Shared.Models.SummaryModule
{
    public class TipModel
    {
        public TipType TipType { get; set; }

        public TipMessageType MessageType { get; set; }

        public string Message { get; set; }

        public int Duration { get; set; }

        public double StartTimeStamp { get; set; }

        /// <summary>
        /// Rounded on each read: a start of 12.4 plus a duration of 3 gives 15.
        /// </summary>
        public double EndTimeStamp => Math.Round(StartTimeStamp + Duration);

        public bool IsVideoTip { get; set; }

        public bool HasInactivity { get; set; }

        public int InactivityDuration { get; set; }

        public double ScoreReduction { get; set; }
    }
}
