/*
 * Holds one event's display data: its color (green by default), event type, start time and
 * duration text.
 */
using Xamarin.Forms;

namespace TeamReporter.App.Shared.Models.Development
{
    public class EventInfoModel
    {
        public Color Color { get; set; } = Color.Green;
        public string EventType { get; set; }

        public long StartTime { get; set; }
        public string Duration { get; set; }
    }
}
