/*
 * Raw per-ventilation record used as one input to `GetListOfEventsFromCprEvents`.
 */
namespace Zalrevel.TeamReporter.SummaryVideoLabelCreator.QcprModels
{
    public interface IVentilationEvent
    {
        long StartTime { get; set; }
        /// <summary>
        /// `InflationTime` is what the slow and fast inflation time hints refer to.
        /// </summary>
        long InflationTime { get; set; }
        double PeakVolume { get; set; }
        int VentilationRate { get; set; }
    }
}
