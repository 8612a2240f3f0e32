/*
 * Keeps a fixed time window, defined by a center time and a span, and lets pinch and pan gestures
 * on subscribed canvases zoom and scroll it. Every change goes through Set(centerTime, span),
 * which recomputes From and To around the center and refreshes all subscribers. The gesture
 * recognizers are created once per context and attached to each subscribing canvas that implements
 * IGestureRecognizers, so a gesture on one canvas moves every subscriber's window. A pinch scales
 * the span about the current center, and a pan shifts the center relative to where it was when the
 * pan started. A canceled gesture restores the value saved at its start.
 */
using System;
using Zalrevel.Life.Charts.Abstractions;
using Zalrevel.Life.Charts.Helpers;
using Xamarin.Forms;

namespace Zalrevel.Life.Charts
{
    public sealed class FixedCanvasSynchronisationContext : CanvasSynchronisationContext
    {
        #region Ctor

        /// <summary>
        /// Span saved when a pinch starts, so that a canceled pinch can put it back.
        /// </summary>
        private TimeSpan PinchGestureSpan { get; set; } = TimeSpan.Zero;

        public FixedCanvasSynchronisationContext(DateTime centerTime, TimeSpan span)
        {
            // The subscriber list is still empty here, so the refresh inside Set does nothing yet.
            Set(centerTime, span);

            // One recognizer instance is shared by every canvas that subscribes to this context.
            PinchGestureRecognizer = new PinchGestureRecognizer();
            PinchGestureRecognizer.PinchUpdated += PinchGestureRecognizerOnPinchUpdated;

            PanGestureRecognizer = new PanGestureRecognizer();
            PanGestureRecognizer.PanUpdated += PanGestureRecognizerOnPanUpdated;
        }

        // Convenience constructors

        public FixedCanvasSynchronisationContext(DateTime from, DateTime to)
        {
            Set(from, to);

            PinchGestureRecognizer = new PinchGestureRecognizer();
            PinchGestureRecognizer.PinchUpdated += PinchGestureRecognizerOnPinchUpdated;

            PanGestureRecognizer = new PanGestureRecognizer();
            PanGestureRecognizer.PanUpdated += PanGestureRecognizerOnPanUpdated;
        }

        /// <summary>
        /// DefaultCenterTime is read once, when the type is initialized. With an unchanged
        /// DefaultSpan of 15400 ms, To lands at that moment and From 15400 ms before it, and not at
        /// the time of construction.
        /// </summary>
        public FixedCanvasSynchronisationContext() : this(DefaultCenterTime,
            DefaultSpan)
        {
        }

        /// <summary>
        /// Takes the live context's current From and To as a frozen snapshot.
        /// </summary>
        public FixedCanvasSynchronisationContext(LiveCanvasSynchronisationContext liveCanvasSynchronisationContext) :
            this(liveCanvasSynchronisationContext.From, liveCanvasSynchronisationContext.To)
        {
        }

        #endregion Ctor

        #region Primary Properties

        public static DateTime DefaultCenterTime { get; set; } = DateTime.UtcNow - TimeSpan.FromMilliseconds(7700);

        public static readonly BindableProperty CenterTimeProperty = BindableProperty.Create(nameof(CenterTime),
            typeof(DateTime),
            typeof(FixedCanvasSynchronisationContext),
            DefaultCenterTime);

        /// <summary>
        /// The half span uses integer tick division, so an odd span loses a tick. For example, span
        /// 5 ticks around center C gives From C-2 and To C+2, while Span stays 5.
        /// </summary>
        public void Set(DateTime centerTime, TimeSpan span)
        {
            CenterTime = centerTime;
            Span = span;
            To = CenterTime + TimeSpan.FromTicks(Span.Ticks / 2);
            From = CenterTime - TimeSpan.FromTicks(Span.Ticks / 2);
            RefreshSubscribers();
        }

        /// <summary>
        /// Converts the range to a center and a span. For example, 10:00:00 to 10:00:10 gives
        /// center 10:00:05 and span 10 s.
        /// </summary>
        public override void Set(DateTime from, DateTime to)
        {
            Set(@from + TimeSpan.FromTicks((to - from).Ticks / 2), to - @from);
        }

        /// <summary>
        /// The time that corresponds to the middle of the canvas
        /// i.e. (From + To) / 2
        /// </summary>
        public DateTime CenterTime
        {
            get => this.GetValue<DateTime>(CenterTimeProperty);
            private set => SetValue(CenterTimeProperty, value);
        }

        #endregion Primary Properties

        #region Gesture Recognizers

        #region Pinch

        public static PinchDirection DefaultPinchDirection { get; set; } = PinchDirection.Natural;

        public static readonly BindableProperty PinchDirectionProperty = BindableProperty.Create(nameof(PinchDirection),
            typeof(PinchDirection),
            typeof(FixedCanvasSynchronisationContext),
            DefaultPinchDirection);

        public PinchDirection PinchDirection
        {
            get => this.GetValue<PinchDirection>(PinchDirectionProperty);
            private set => SetValue(PinchDirectionProperty, value);
        }

        private PinchGestureRecognizer PinchGestureRecognizer { get; }

        private void PinchGestureRecognizerOnPinchUpdated(object sender, PinchGestureUpdatedEventArgs e)
        {
            // Pinch events from senders that are not a Canvas are ignored.
            var obj = sender as Canvas;
            if (obj is null)
                return;
            switch (e.Status)
            {
                case GestureStatus.Started:
                    PinchGestureSpan = Span;
                    break;

                case GestureStatus.Running:
                    double scale;
                    switch (PinchDirection)
                    {
                        case PinchDirection.Natural:
                            // Xamarin reports Scale relative to the previous update. Natural gives
                            // 2 - Scale, so spreading the fingers (Scale 1.1) gives 0.9 and
                            // shrinks the span, which zooms in.
                            scale = (1 - (e.Scale - 1));
                            break;

                        case PinchDirection.Inverted:
                            scale = e.Scale;
                            break;

                        default:
                            // Only reachable for a PinchDirection value outside the defined enum
                            // members.
                            throw new ArgumentOutOfRangeException();
                    }

                    // The factor is applied to the current span on each update, so successive
                    // updates compound while the center stays put.
                    Set(CenterTime, TimeSpan.FromTicks((long)(scale * Span.Ticks)));
                    break;

                case GestureStatus.Completed:
                    break;

                case GestureStatus.Canceled:
                    Set(CenterTime, PinchGestureSpan);
                    break;
            }
        }

        #endregion Pinch

        #region Pan

        public PanGestureRecognizer PanGestureRecognizer { get; }

        /// <summary>
        /// A value of -1 means no pan is being tracked. Only the first started gesture is followed
        /// until it completes or is canceled.
        /// </summary>
        private int PanGestureId { get; set; } = -1;

        private DateTime PanGestureStartCenterTime { get; set; }

        private void PanGestureRecognizerOnPanUpdated(object sender, PanUpdatedEventArgs e)
        {
            // Register gesture only when the sender is a Canvas
            if (!(sender is Canvas canvas))
                return;

            if (PanGestureId == -1 && e.StatusType == GestureStatus.Started)
            {
                PanGestureStartCenterTime = CenterTime;
                PanGestureId = e.GestureId;
            }

            // Only process gestures that were registered
            if (PanGestureId != e.GestureId)
                return;

            switch (e.StatusType)
            {
                case GestureStatus.Running:
                    // TotalX is cumulative since the start, so the offset is applied to the saved
                    // start center. For example, span 10 s on a 1000-wide canvas is 10 ms per
                    // unit, so dragging right by 100 moves the center 1 s earlier.
                    Set(PanGestureStartCenterTime + TimeSpan.FromTicks((long) (-e.TotalX * (Span.Ticks / canvas.Width))), Span);
                    break;

                case GestureStatus.Completed:
                    PanGestureId = -1;
                    break;

                case GestureStatus.Canceled:
                    PanGestureId = -1;
                    // A canceled pan restores the saved center and keeps the current span.
                    Set(PanGestureStartCenterTime, Span);
                    break;
            }
        }

        #endregion Pan

        #region Subscription

        private void AddGestureRecognizers(IGestureRecognizers canvasView)
        {
            canvasView.GestureRecognizers.Add(PinchGestureRecognizer);
            canvasView.GestureRecognizers.Add(PanGestureRecognizer);
        }

        private void RemoveGestureRecognizers(IGestureRecognizers canvasView)
        {
            canvasView.GestureRecognizers.Remove(PinchGestureRecognizer);
            canvasView.GestureRecognizers.Remove(PanGestureRecognizer);
        }

        /// <summary>
        /// Recognizers are attached only when the base class actually added the canvas, so
        /// subscribing twice does not add them twice.
        /// </summary>
        public override bool AddSubscriber(ICanvas canvas)
        {
            var result = base.AddSubscriber(canvas);
            if (!result)
                return false;
            if (canvas is IGestureRecognizers canvasView)
                AddGestureRecognizers(canvasView);
            return true;
        }

        /// <summary>
        /// Recognizers are detached only if the canvas was subscribed.
        /// </summary>
        public override bool RemoveSubscriber(ICanvas canvas)
        {
            var result = base.RemoveSubscriber(canvas);
            if (!result)
                return false;
            if (canvas is IGestureRecognizers canvasView)
                RemoveGestureRecognizers(canvasView);
            return true;
        }

        #endregion Subscription

        #endregion Gesture Recognizers
    }
}
