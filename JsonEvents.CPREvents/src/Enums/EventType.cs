/*
 * Kinds of event, each tagged with a Description string. Event's two-argument constructor turns
 * the chosen member into event_type through the StringValue extension. Member names and their
 * texts do not always match: for example, ApplicationOpen carries "application_session_start" and
 * DfuEvent carries "dfu".
 */
using System.ComponentModel;

namespace JsonEvents.CPREvents.Enums
{
    public enum EventType
    {
        /// <summary>
        /// To change the text a member carries, edit its Description, not the member name.
        /// </summary>
        [Description("application_session_start")]
        ApplicationOpen,
        [Description("element_interaction")]
        ElementInteraction,
        [Description("manikin_connected")]
        ManikinConnected,
        [Description("manikin_disconnected")]
        ManikinDisconnected,
        [Description("training_session_start")]
        TrainingSessionStart,
        [Description("training_session_end")]
        TrainingSessionEnd,
        [Description("dfu")]
        DfuEvent,
        [Description("logging")]
        LoggingEvent,
        [Description("error")]
        ErrorEvent,
        [Description("cpr_session")]
        CprSession,
        [Description("cprmeter_connected")]
        CprMeterConnected,
        [Description("cprmeter_disconnected")]
        CprMeterDisconnected
        
    }
}
