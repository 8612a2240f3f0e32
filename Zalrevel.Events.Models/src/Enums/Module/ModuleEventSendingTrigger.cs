/*
 * What caused a module event to be sent. This enum has no string converter, so values are written
 * as numbers, with Connected = 0.
 */
using Newtonsoft.Json;
using Newtonsoft.Json.Converters;
using Newtonsoft.Json.Serialization;

namespace Zalrevel.Events.Models.Enums.Module
{
    public enum ModuleEventSendingTrigger
    {
        Connected,
        Disconnected,
        Stopped,
        ArbitraryTime
    }
}
