/*
 * Log severities ordered from most severe (Fatal = 0) to least severe, written as snake_case
 * strings.
 */
using Newtonsoft.Json;
using Newtonsoft.Json.Converters;
using Newtonsoft.Json.Serialization;

namespace Zalrevel.Events.Models.Enums
{
    [JsonConverter(typeof(StringEnumConverter), typeof(SnakeCaseNamingStrategy))]
    public enum LogLevel
    {
        Fatal,
        Error,
        Warn,
        Info,
    }
}
