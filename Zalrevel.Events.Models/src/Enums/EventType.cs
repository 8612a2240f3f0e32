/*
 * Lists the event kinds. Each member is tagged with TypeClass to link it to its payload class, and
 * Event<T> uses that link to set its event_type. Numbering starts at 1, so default(EventType),
 * which is 0, matches no member. Linking two members to the same class would make the lookup in
 * EnumClassAttributeMapper fail. Values are written as snake_case strings, such as
 * "manikin_connected".
 */
using Zalrevel.Events.Models.Attributes;
using Newtonsoft.Json;
using Newtonsoft.Json.Converters;
using Newtonsoft.Json.Serialization;

namespace Zalrevel.Events.Models.Enums
{
    [JsonConverter(typeof(StringEnumConverter), typeof(SnakeCaseNamingStrategy))]
    public enum EventType
    {
        [TypeClass(typeof(ApplicationSessionStart))]
        ApplicationSessionStart = 1,
        
        [TypeClass(typeof(ManikinConnected))]
        ManikinConnected,
        
        [TypeClass(typeof(TrainingSessionStart))]
        TrainingSessionStart,
        
        [TypeClass(typeof(TrainingSessionEnd))]
        TrainingSessionEnd,
        
        [TypeClass(typeof(UserInteraction))]
        UserInteraction,
        
        [TypeClass(typeof(ManikinDisconnect))]
        ManikinDisconnect,
        
        [TypeClass(typeof(ManikinLifetime))]
        ManikinLifetime,
        
        [TypeClass(typeof(ApplicationSessionEnd))]
        ApplicationSessionEnd,
        
        [TypeClass(typeof(GeneralLog))]
        GeneralLog,

        [TypeClass(typeof(Modules.SystemDisk))]
        SystemDisk,
        
        [TypeClass(typeof(Simulation))]
        Simulation
    }
}
