/*
 * Kinds of user interaction; each member's Description is "interaction_" followed by the action,
 * e.g. Click carries "interaction_click".
 */
using System.ComponentModel;

namespace JsonEvents.CPREvents.Enums
{
    public enum UserInteractionType
    {
        [Description("interaction_click")]
        Click,
        [Description("interaction_swipe")]
        Swipe,
        [Description("interaction_open")]
        Open,
        [Description("interaction_close")]
        Close,
        [Description("interaction_start")]
        Start,
        [Description("interaction_stop")]
        Stop
    }
}
