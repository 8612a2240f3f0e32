/*
 * Gives a 30-second window ending at the current time on each read, and does no subscriber
 * tracking.
 */
using System;
using Zalrevel.Life.Charts.Abstractions;
using Xamarin.Forms;

namespace Zalrevel.Life.Charts
{
    public sealed class NoSynchronisationContext : BindableObject, ICanvasSynchronisationContext
    {
        /// <summary>
        /// Span is independent of From and To, so changing it leaves the window at 30 seconds.
        /// </summary>
        public TimeSpan Span { get; set; } = TimeSpan.FromSeconds(30);

        /// <summary>
        /// The arguments are ignored, so From and To cannot be changed.
        /// </summary>
        public void Set(DateTime from, DateTime to)
        {
        }

        public DateTime From => DateTime.UtcNow.AddSeconds(-30);

        public DateTime To => DateTime.UtcNow;

        public bool IsLiveRefreshRunning => false;

        public TimeSpan RefreshRate => TimeSpan.Zero;

        /// <summary>
        /// Reports success without storing the canvas or refreshing it.
        /// </summary>
        public bool AddSubscriber(ICanvas canvas)
        {
            return true;
        }

        public bool RemoveSubscriber(ICanvas canvas)
        {
            return true;
        }
    }
}
