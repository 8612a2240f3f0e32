/*
 * The category of a simulation event, written as snake_case strings such as "feedback".
 */
using Newtonsoft.Json;
using Newtonsoft.Json.Converters;
using Newtonsoft.Json.Serialization;

namespace Zalrevel.Events.Models.Enums
{
    [JsonConverter(typeof(StringEnumConverter), typeof(SnakeCaseNamingStrategy))]
    public enum SimulationEventType
    {
        Feedback,
        Parameter,
        Event,
    }
}
