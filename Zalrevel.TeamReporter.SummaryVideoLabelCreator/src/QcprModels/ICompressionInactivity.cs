/*
 * Raw record of a gap in compressions, given as a start and a duration.
 */
namespace Zalrevel.TeamReporter.SummaryVideoLabelCreator.QcprModels
{
    public interface ICompressionInactivity
    {
        long InactivityDuration { get; set; }
        long StartTime { get; set; }
    }
}
