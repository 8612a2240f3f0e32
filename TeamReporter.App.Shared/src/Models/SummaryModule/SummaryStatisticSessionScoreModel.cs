/*
 * Session score figures. Pause values are held both as display strings and as TimeSpan values, and
 * each is set separately.
 */
using System;

namespace TeamReporter.App.Shared.Models.SummaryModule
{
    public class SummaryStatisticSessionScoreModel
    {
        public int CompressionPercent { get; set; }

        public string SessionTime { get; set; }

        public int TotalPauses { get; set; }

        public string AveragePause { get; set; }

        public string LongestPause { get; set; }

        public TimeSpan LongestPauseTime { get; set; }

        public TimeSpan AveragePauseTime { get; set; }

        public int AverageNumberOfCompressionsPerCycle { get; set; }
    }
}
