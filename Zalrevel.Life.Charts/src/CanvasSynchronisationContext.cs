using System;
using System.Collections.Generic;
using Zalrevel.Life.Charts.Abstractions;
using Zalrevel.Life.Charts.Helpers;
using Xamarin.Forms;

namespace Zalrevel.Life.Charts
{
    public abstract class CanvasSynchronisationContext : BindableObject, ICanvasSynchronisationContext
    {
        /// <summary>
        /// Guarded by lock while adding, removing or copying for RefreshSubscribers; the
        /// Contains checks iterate without it.
        /// </summary>
        private IList<ICanvas> InternalSubscribers { get; } = new List<ICanvas>();

        #region XAML Bound Properties

        public static readonly BindableProperty FromProperty = BindableProperty.Create(nameof(From),
            typeof(DateTime),
            typeof(CanvasSynchronisationContext));

        public static readonly BindableProperty ToProperty = BindableProperty.Create(nameof(To),
            typeof(DateTime),
            typeof(CanvasSynchronisationContext));

        #endregion XAML Bound Properties

        #region Primary Properties

        /// <summary>
        /// Default window length of 15.4 s.
        /// </summary>
        public static TimeSpan DefaultSpan { get; set; } = TimeSpan.FromMilliseconds(15400);

        public static readonly BindableProperty SpanProperty = BindableProperty.Create(nameof(Span),
            typeof(TimeSpan),
            typeof(FixedCanvasSynchronisationContext));

        /// <summary>
        /// The time that corresponds to the left border of the canvas
        /// </summary>
        public DateTime From
        {
            get => this.GetValue<DateTime>(FromProperty);
            protected set => SetValue(FromProperty, value);
        }

        /// <summary>
        /// The time that corresponds to the right border of the canvas
        /// </summary>
        public DateTime To
        {
            get => this.GetValue<DateTime>(ToProperty);
            protected set => SetValue(ToProperty, value);
        }

        /// <summary>
        /// How long is the time period encompassed between From and To.
        /// Also known as horizontal span.
        /// </summary>
        public TimeSpan Span
        {
            get => this.GetValue<TimeSpan>(SpanProperty);
            protected set => SetValue(SpanProperty, value);
        }

        #endregion Primary Properties

        #region Dynamic Properties

        /// <summary>
        /// Use this method to subscribe a ChartCanvas to this context
        /// </summary>
        /// <returns>True if the canvas was not subscribed, false if it was already subscribed</returns>
        public virtual bool AddSubscriber(ICanvas canvas)
        {
            // Duplicates are rejected so a canvas is refreshed once per update.
            if (InternalSubscribers.Contains(canvas))
                return false;
            lock (InternalSubscribers)
                InternalSubscribers.Add(canvas);
            // Refresh right away so a new subscriber draws the current window without waiting for
            // the next change.
            canvas.Refresh();
            return true;
        }

        /// <summary>
        /// Use this method to unsubscribe a ChartCanvas from this context
        /// </summary>
        /// <returns>True if the canvas was subscribed, false if it was not subscribed</returns>
        public virtual bool RemoveSubscriber(ICanvas canvas)
        {
            if (!InternalSubscribers.Contains(canvas))
                return false;
            lock (InternalSubscribers)
                InternalSubscribers.Remove(canvas);
            return true;
        }

        public void RefreshSubscribers()
        {
            // Every Set ends up here, so each change of the window redraws all subscribed
            // canvases.
            List<ICanvas> snapshot;
            lock (InternalSubscribers)
                snapshot = new List<ICanvas>(InternalSubscribers);
            foreach (var canvas in snapshot)
                canvas.Refresh();
        }

        public abstract void Set(DateTime from, DateTime to);

        #endregion Dynamic Properties
    }
}
