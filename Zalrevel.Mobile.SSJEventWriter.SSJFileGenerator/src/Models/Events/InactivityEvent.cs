/*
 * Settable model for an inactivity event: its event type, nullable start time and nullable
 * compression inactivity time.
 */
using Zalrevel.Mobile.SSJEventWriter.SSJFileGenerator.ModelAbstractions.Events;

namespace Zalrevel.Mobile.SSJEventWriter.SSJFileGenerator.Models.Events
{
    public class InactivityEvent : IInactivityEvent
    {
        public string EventType { get; set; }
        public double? StartTime { get; set; }
        public double? CompressionInactivityTime { get; set; }
    }
}
