using Zalrevel.TeamReporter.SummaryVideoLabelCreator.QcprModels;

namespace TeamReporter.DataBase.Models
{
    /// <summary>
    /// One detected compression; depths are doubles while timings are longs.
    /// </summary>
    public class CompressionEventModel : BaseEventModel, ICompressionEvent
    {
        /// <summary>
        /// Time to peak depth
        /// </summary>
        public long TimeToPeak { get; set; }

        /// <summary>
        /// Time to stop when hand is placed on the chest and until the first timestamp of dept == 0 
        /// for the whole upcoming duration, 
        /// stop is defined as when depth is smaller than the min compression depth
        /// (Fancy List - Time to Stop) 
        /// </summary>
        public long TimeToStop { get; set; }

        /// <summary>
        /// The max compression depth that is reached in the active cpr data
        /// </summary>
        public double MaxCompressionDepth { get; set; }

        /// <summary>
        /// The compression rate of the detected compression
        /// </summary>
        public int CompressionRate { get; set; }

        /// <summary>
        /// Is the compression an incomplete release
        /// </summary>
        public bool IncompleteRelease { get; set; }

        /// <summary>
        /// The hand position of the detected compression
        /// </summary>
        public int HandPosition { get; set; }

        /// <summary>
        /// Listing of all release depth, they should be located after max depth reached, 
        /// can be compared with the max depth reached.
        /// If max depth reached is smaller than release depth - compression release score reduction is applied
        /// </summary>
        public double ReleaseDepth { get; set; }
    }
}
