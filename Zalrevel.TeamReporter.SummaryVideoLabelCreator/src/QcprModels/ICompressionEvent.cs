/*
 * Raw per-compression record used as one input to `GetListOfEventsFromCprEvents`.
 */
namespace Zalrevel.TeamReporter.SummaryVideoLabelCreator.QcprModels
{
    public interface ICompressionEvent
    {
        long StartTime { get; set; }
        /// <summary>
        /// The peak and stop values are stored as `long`, like `StartTime`.
        /// </summary>
        long TimeToPeak { get; set; }
        long TimeToStop { get; set; }
        double MaxCompressionDepth { get; set; }
        int CompressionRate { get; set; }
        bool IncompleteRelease { get; set; }
        /// <summary>
        /// An `int` here, unlike the boolean `GoodHandPosition` on `IEvent`.
        /// </summary>
        int HandPosition { get; set; }
        double ReleaseDepth { get; set; }
    }
}
