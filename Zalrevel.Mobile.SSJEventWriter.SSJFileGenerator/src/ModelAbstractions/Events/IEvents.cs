/*
 * Groups recorded events by kind, with one JSON array per kind. No NullValueHandling is set on
 * these properties, so a null list is written as null unless the serializer settings say
 * otherwise.
 */
using Newtonsoft.Json;
using System.Collections.Generic;

namespace Zalrevel.Mobile.SSJEventWriter.SSJFileGenerator.ModelAbstractions.Events
{
    public interface IEvents
    {
        [JsonProperty("compression_events")]
        List<ICompressionEvent> CompressionEvents { get; set; }

        [JsonProperty("ventilation_events")]
        List<IVentilationEvent> VentilationEvents { get; set; }

        [JsonProperty("inactivity_events")]
        List<IInactivityEvent> InactivityEvents { get; set; }

        [JsonProperty("shock_delivered_events")]
        List<IShockEvent> ShockEvents { get; set; }

        [JsonProperty("custom_events")]
        List<ICustomEvent> CustomEvents { get; set; }
    }
}
