/*
 * Mutable record that DataIngestion fills. MaxOfEventWave holds a compression's depth or a
 * ventilation's peak volume, and MinOfEventWave holds a compression's release depth. The flags
 * record each check against the configuration limits, and GoodEvent combines them. Fields that an
 * event kind does not set keep their defaults.
 */
using Zalrevel.TeamReporter.SummaryVideoLabelCreator.Enums.Event;
using Zalrevel.TeamReporter.SummaryVideoLabelCreator.Events.Abstraction;

namespace Zalrevel.TeamReporter.SummaryVideoLabelCreator.Events.Model
{
    /// <summary>
    /// One compression, ventilation, inactivity or shock on the merged timeline.
    /// </summary>
    public class Event : IEvent
    {
        public EventType EventType { get; set; }
        public long EventStartTime { get; set; }
        public long EventEndTime { get; set; }
        public long EventDuration { get; set; }
        public double MaxOfEventWave { get; set; }
        public double MinOfEventWave { get; set; }
        public int Rate { get; set; }
        public bool GoodEvent { get; set; }
        public bool TooMuchWaveValue { get; set; }
        public bool TooShallowWaveValue { get; set; }
        public bool HighRate { get; set; }
        public bool LowRate { get; set; }
        public bool IncompleteRelease { get; set; }
        public bool GoodHandPosition { get; set; }
    }
}
