using System;

namespace Zalrevel.TeamReporter.SummaryVideoLabelCreator
{
    public static class Utils
    {
        /// <summary>
        /// Formats a time in milliseconds as minutes, seconds and milliseconds, e.g. 83600 gives
        /// "01:23.600".
        /// </summary>
        public static string ConvertToReadableTime(long time)
        {
            return TimeSpan.FromMilliseconds(time).ToString(@"mm\:ss\.fff");
        }
    }
}
