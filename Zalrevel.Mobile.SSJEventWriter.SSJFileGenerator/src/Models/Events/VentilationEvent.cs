/*
 * Settable model for a ventilation event, holding its event type, nullable start time, inflation
 * time, ventilation rate and peak volume, each optional.
 */
using Zalrevel.Mobile.SSJEventWriter.SSJFileGenerator.ModelAbstractions.Events;

namespace Zalrevel.Mobile.SSJEventWriter.SSJFileGenerator.Models.Events
{
    public class VentilationEvent : IVentilationEvent
    {
        public string EventType { get; set; }
        public double? StartTime { get; set; }
        public double? InflationTime { get; set; }
        public double? VentilationRate { get; set; }
        public double? PeakVolume { get; set; }
    }
}
