using System;
using System.Threading;
using Zalrevel.Life.Charts.Abstractions;
using Zalrevel.Life.Charts.Helpers;
using Zalrevel.Life.Charts.Helpers.Logging;
using Xamarin.Essentials;
using Xamarin.Forms;

namespace Zalrevel.Life.Charts
{
    /// <summary>
    /// Window that trails the current time by Delay and is advanced by a timer.
    /// </summary>
    public sealed class LiveCanvasSynchronisationContext : CanvasSynchronisationContext
    {
        #region Ctor

        public static TimeSpan DefaultDelay { get; set; } = TimeSpan.Zero;

        /// <summary>
        /// Sets the From and To properties based on the desired span and optionally the delay
        ///
        /// e.g. Set(TimeSpan.FromSeconds(10), TimeSpan.FromSeconds(2)) => From = now - 12 sec, To = now - 2 sec
        /// e.g. Set(TimeSpan.FromSeconds(10)) => From = now - 10 sec, To = now
        /// </summary>
        public void Set(TimeSpan span, TimeSpan? delay = default)
        {
            Span = span;
            Delay = delay ?? DefaultDelay;
            // UtcNow is read twice, so From and To may differ by slightly more than Span.
            To = DateTime.UtcNow - Delay;
            From = DateTime.UtcNow - Delay - Span;
            UpdateRefreshRate();
        }

        /// <summary>
        /// Do not use. This method calculates the span and delay on the spot and passes it on to the other Set()
        /// </summary>
        public override void Set(DateTime from, DateTime to)
        {
            // Delay measured against now, e.g. to 2 s ago gives Delay 2 s.
            Set(to - from, DateTime.UtcNow - to);
        }

        public LiveCanvasSynchronisationContext() : this(DefaultSpan, DefaultDelay)
        {
        }

        public LiveCanvasSynchronisationContext(TimeSpan span, TimeSpan? delay = default)
        {
            Set(span, delay);

            StartRefreshLoop();
        }

        /// <summary>
        /// Do not use. This method calculates the span and delay on the spot and passes it on to the other Set()
        /// </summary>
        public LiveCanvasSynchronisationContext(DateTime from, DateTime to)
        {
            Set(from, to);

            StartRefreshLoop();
        }

        public LiveCanvasSynchronisationContext(ICanvasSynchronisationContext canvasSynchronisationContext) :
            this(canvasSynchronisationContext.From, canvasSynchronisationContext.To)
        {
        }

        #endregion Ctor

        #region XAML Bound Properties

        public static readonly BindableProperty RefreshRateProperty = BindableProperty.Create(nameof(RefreshRate),
            typeof(TimeSpan),
            typeof(LiveCanvasSynchronisationContext));

        public static readonly BindableProperty DelayProperty = BindableProperty.Create(nameof(Delay),
            typeof(TimeSpan),
            typeof(LiveCanvasSynchronisationContext));

        #endregion XAML Bound Properties

        #region Primary Properties

        /// <summary>
        /// How often should a refresh be performed
        /// </summary>
        public TimeSpan RefreshRate
        {
            get => this.GetValue<TimeSpan>(RefreshRateProperty);
            private set => SetValue(RefreshRateProperty, value);
        }

        private int CalculateRefreshRate()
        {
            // Milliseconds per display pixel, so one tick moves the window about one pixel.
            // Example: 15400 ms over 1080 px => 14 ms.
            var rate = (int)Math.Floor(Span.TotalMilliseconds / DeviceDisplay.MainDisplayInfo.Width);
            // Rounds the interval up to the largest multiple of rate not above 33 ms: 14 => 28 ms.
            var multiplier = (int)Math.Floor(33d / rate);
            // When rate exceeds 33 ms the multiplier is 0; forcing 1 keeps the rate itself. A rate
            // of 0 (span shorter than width in ms) gives a 0 ms interval.
            if (multiplier == 0)
                multiplier = 1;
            return multiplier * rate;
        }

        private void UpdateRefreshRate()
        {
            RefreshRate = TimeSpan.FromMilliseconds(CalculateRefreshRate());
            // The timer interval is fixed at start, so a new rate needs a restarted loop.
            StopRefreshLoop();
            StartRefreshLoop();
        }

        /// <summary>
        /// The amount of time between now and the right border of the canvas
        /// </summary>
        public TimeSpan Delay
        {
            get => this.GetValue<TimeSpan>(DelayProperty);
            private set => SetValue(DelayProperty, value);
        }

        #endregion Primary Properties

        #region Refresh Loop

        private CancellationTokenSource RefreshLoopsCts { get; set; }

        // Rate depends on display width, so it is recomputed when display info changes.
        private void OnMainDisplayInfoChanged(object sender, DisplayInfoChangedEventArgs args)
        {
            UpdateRefreshRate();
        }

        public void StartRefreshLoop()
        {
            StopRefreshLoop();
            DeviceDisplay.MainDisplayInfoChanged += OnMainDisplayInfoChanged;
            // Each loop captures its own token source, so cancelling stops that loop even after a
            // newer one replaces RefreshLoopsCts.
            var refreshLoopCts = new CancellationTokenSource();
            RefreshLoopsCts = refreshLoopCts;
            Device.StartTimer(RefreshRate, () =>
            {
                To = DateTime.UtcNow - Delay;
                From = DateTime.UtcNow - Delay - Span;
                RefreshSubscribers();
                // The timer stops after the first tick following cancellation, not immediately.
                return !refreshLoopCts.IsCancellationRequested;
            });
            this.Trace($"Started ({RefreshRate.TotalMilliseconds}ms)");
        }

        public void StopRefreshLoop()
        {
            DeviceDisplay.MainDisplayInfoChanged -= OnMainDisplayInfoChanged;
            if (RefreshLoopsCts != null)
            {
                RefreshLoopsCts.Cancel();
                RefreshLoopsCts = null;
                this.Trace("Stopped");
            }
        }

        #endregion Refresh Loop
    }
}
