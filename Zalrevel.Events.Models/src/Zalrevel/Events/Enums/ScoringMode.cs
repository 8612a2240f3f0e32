/*
 * The scoring mode, with explicit values 1 and 2 so that 0 matches no member. Values are written
 * as snake_case strings such as "cpr_score".
 */
using Newtonsoft.Json;
using Newtonsoft.Json.Converters;
using Newtonsoft.Json.Serialization;

namespace Zalrevel.Events.Enums
{
    [JsonConverter(typeof(StringEnumConverter), typeof(SnakeCaseNamingStrategy))]
    public enum ScoringMode
    {
        CprScore=1,
        ScenarioScore=2
    }

}
