/*
 * Why an application session ended, written as snake_case strings such as "closed_by_user".
 */
using Newtonsoft.Json;
using Newtonsoft.Json.Converters;
using Newtonsoft.Json.Serialization;

namespace Zalrevel.Events.Models.Enums
{
    [JsonConverter(typeof(StringEnumConverter), typeof(SnakeCaseNamingStrategy))]
    public enum AppEndCause
    {
        ClosedByUser,
        Error,
    }
}
