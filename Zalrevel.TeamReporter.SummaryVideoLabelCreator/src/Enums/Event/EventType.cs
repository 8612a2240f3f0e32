/*
 * Kinds of event carried in the unified `IEvent` model.
 */
namespace Zalrevel.TeamReporter.SummaryVideoLabelCreator.Enums.Event
{
    public enum EventType
    {
        Inactivity,
        Compression,
        Ventilation,
        ShockDelivered,
        /// <summary>
        /// `None` is 4; `default(EventType)` is `Inactivity` (0), not `None`.
        /// </summary>
        None
    }
}
