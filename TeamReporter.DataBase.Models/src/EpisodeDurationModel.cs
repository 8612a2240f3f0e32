using Zalrevel.TeamReporter.SummaryVideoLabelCreator.QcprModels;

namespace TeamReporter.DataBase.Models
{
    /// <summary>
    /// Timing of the whole episode; LengthOfEpisode is stored, not computed from StartTime and
    /// StopTime.
    /// </summary>
    public class EpisodeDurationModel : IEpisodeDuration
    {
        /// <summary>
        /// Start of episode
        /// </summary>
        public long StartTime { get; set; }
        /// <summary>
        /// Nothing here keeps StopTime no earlier than StartTime or LengthOfEpisode equal to their
        /// difference.
        /// </summary>
        public long StopTime { get; set; }
        /// <summary>
        /// The length of episode in ms
        /// </summary>
        public long LengthOfEpisode { get; set; }
    }
}
