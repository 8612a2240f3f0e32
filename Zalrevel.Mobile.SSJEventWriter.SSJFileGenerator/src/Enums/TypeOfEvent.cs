/*
 * Lists event kinds, each with a Description label that differs from its member name; for example,
 * CprCompEvent is labelled Compression and CprCompInactivityEvent is labelled Inactivity.
 */
using System.ComponentModel;

namespace Zalrevel.Mobile.SSJEventWriter.SSJFileGenerator.Enums
{
    public enum TypeOfEvent
    {
        [Description("Compression")]
        CprCompEvent,
        [Description("Speak")]
        CprSpeakEvent,
        [Description("Ventilation")]
        CprVentEvent,
        [Description("AedLinkEvent")]
        CprAedEvent,
        [Description("ShockDelivered")]
        ShockDeliveredEvent,
        [Description("Inactivity")]
        CprCompInactivityEvent
    }
}
