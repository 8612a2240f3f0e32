/*
 * Episode bounds; all three values are stored separately and not derived from one another.
 */
namespace Zalrevel.TeamReporter.SummaryVideoLabelCreator.QcprModels
{
    public interface IEpisodeDuration
    {
        long StartTime { get; set; }
        long StopTime { get; set; }
        long LengthOfEpisode { get; set; }
    }
}
