/*
 * The kind of user gesture or action, written as snake_case strings; LongPress becomes
 * "long_press".
 */
using Newtonsoft.Json;
using Newtonsoft.Json.Converters;
using Newtonsoft.Json.Serialization;

namespace Zalrevel.Events.Models.Enums
{
    [JsonConverter(typeof(StringEnumConverter), typeof(SnakeCaseNamingStrategy))]
    public enum InteractionType
    {
        Click,
        RightClick,
        Swipe,
        Press,
        LongPress,
        Drag,
        Point,
        Open,
        Close,
        Start,
        Stop,
        Scroll
    }
}
