/*
 * A shock is recorded as a single time point with no duration.
 */
namespace Zalrevel.TeamReporter.SummaryVideoLabelCreator.QcprModels
{
    public interface IShockDeliveredEvent
    {
        long StartTime { get; set; }
    }
}
