/*
 * Settable model for a custom event, carrying its event type, nullable start time and an event id
 * string.
 */
using Zalrevel.Mobile.SSJEventWriter.SSJFileGenerator.ModelAbstractions.Events;

namespace Zalrevel.Mobile.SSJEventWriter.SSJFileGenerator.Models.Events
{
    public class CustomEvent : ICustomEvent
    {
        public string EventType { get; set; }
        public double? StartTime { get; set; }
        public string EventId { get; set; }
    }
}
