/*
 * The CPR protocol used in training, written as snake_case strings; for example,
 * HighPerformanceCpr becomes "high_performance_cpr".
 */
using Newtonsoft.Json;
using Newtonsoft.Json.Converters;
using Newtonsoft.Json.Serialization;

namespace Zalrevel.Events.Models.Enums
{
    [JsonConverter(typeof(StringEnumConverter), typeof(SnakeCaseNamingStrategy))]
    public enum CprProtocol
    {
        SingleRescuerCpr,
        TwoRescuerCpr,
        CompressionsOnly,
        VentilationsOnly,
        HighPerformanceCpr,
        ForeignObjectTraining,
        Automatic,
        ErcAdult,
        Aha2020
    }
}
