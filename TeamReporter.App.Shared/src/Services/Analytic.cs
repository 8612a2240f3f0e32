/*
 * Defines analytics metadata attributes that carry a page, element, interaction kind and value,
 * plus a subclass that can only be applied to methods.
 */
using System;

namespace TeamReporter.App.Shared.Services
{
    [AttributeUsage(validOn: AttributeTargets.Method)]
    public class TrackInteractionAttribute : AnalyticAttribute
    {

    }

    public class AnalyticAttribute : Attribute
    {
        public String PageName { get; set; }

        public String ElementName { get; set; }

        public InteractionType InteractionType { get; set; }

        public String Value { get; set; }
    }

    /// <summary>
    /// Each member has an explicit number, so its integer value stays fixed even if members are
    /// reordered.
    /// </summary>
    public enum InteractionType
    {
        PageAppearing = 0,
        PageDisappearing = 1,
        TabSelected = 2,
        Click = 3,
        LongClick = 4,
        Swipe = 5,
        Start = 6,
        Stop = 7
    }
}
