/*
 * Settable model for one compression event. It holds start time, time to peak and to stop, maximum
 * and release depths, hand position as an integer, rate and an incomplete-release flag, each
 * nullable.
 */
using Zalrevel.Mobile.SSJEventWriter.SSJFileGenerator.ModelAbstractions.Events;

namespace Zalrevel.Mobile.SSJEventWriter.SSJFileGenerator.Models.Events
{
    public class CompressionEvent : ICompressionEvent
    {
        public string EventType { get; set; }
        public double? StartTime { get; set; }
        public double? TimeToPeak { get; set; }
        public double? MaxCompressionDepth { get; set; }
        public double? ReleaseDepth { get; set; }
        public double? TimeToStop { get; set; }
        public int? HandPosition { get; set; }
        public double? CompressionRate { get; set; }
        public bool? IncompleteRelease { get; set; }
    }
}
