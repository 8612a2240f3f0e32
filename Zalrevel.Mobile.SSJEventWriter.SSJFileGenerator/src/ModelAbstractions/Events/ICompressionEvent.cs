/*
 * JSON contract for one chest compression, adding peak and stop timing, depths, rate, hand
 * position and release fields to the base event fields.
 */
using Zalrevel.Mobile.SSJEventWriter.SSJFileGenerator.Models.Events;
using Zalrevel.Mobile.SSJEventWriter.SSJFileGenerator.Utils;
using Newtonsoft.Json;

namespace Zalrevel.Mobile.SSJEventWriter.SSJFileGenerator.ModelAbstractions.Events
{
    [JsonObject(MemberSerialization.OptIn)]
    [JsonConverter(typeof(ConcreteConverter<CompressionEvent>))]
    public interface ICompressionEvent : IBaseEvent
    {
        [JsonProperty("time_to_peak")]
        double? TimeToPeak { get; set; }

        [JsonProperty("max_compression_depth")]
        double? MaxCompressionDepth { get; set; }

        [JsonProperty("release_depth")]
        double? ReleaseDepth { get; set; }

        [JsonProperty("time_to_stop")]
        double? TimeToStop { get; set; }

        /// <summary>
        /// The key is hand_position_error, but the value is an int rather than a flag.
        /// </summary>
        [JsonProperty("hand_position_error")]
        int? HandPosition { get; set; }

        /// <summary>
        /// rate is also the key of ventilation events; the two are kept apart only by the event
        /// list that holds them.
        /// </summary>
        [JsonProperty("rate")]
        double? CompressionRate { get; set; }

        [JsonProperty("incomplete_release")]
        bool? IncompleteRelease { get; set; }
    }
}
