/*
 * Records one ventilation as the inherited start time plus its inflation time, peak volume and
 * rate. SessionModel.Events merges it with the other events, ordered by start time.
 */
using Zalrevel.TeamReporter.SummaryVideoLabelCreator.QcprModels;

namespace TeamReporter.DataBase.Models
{
    public class VentilationEventModel : BaseEventModel, IVentilationEvent
    {
        public long InflationTime { get; set; }
        public double PeakVolume { get; set; }
        public int VentilationRate { get; set; }
    }
}
