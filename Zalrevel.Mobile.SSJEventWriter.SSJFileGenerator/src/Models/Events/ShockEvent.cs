/*
 * Settable model for a shock event, with its event type, nullable start time, the times before and
 * after the shock, and the total duration.
 */
using Zalrevel.Mobile.SSJEventWriter.SSJFileGenerator.ModelAbstractions.Events;

namespace Zalrevel.Mobile.SSJEventWriter.SSJFileGenerator.Models.Events
{
    public class ShockEvent : IShockEvent
    {
        public string EventType { get; set; }
        public double? StartTime { get; set; }
        public double? BeforeShockTime { get; set; }
        public double? AfterShockTime { get; set; }
        public double? TotalDuration { get; set; }
    }
}
