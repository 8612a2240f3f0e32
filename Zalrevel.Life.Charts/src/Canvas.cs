/*
 * Provides a Skia drawing surface with a fixed paint pass: clear the surface, let the subclass
 * draw through OnPaint, overlay an optional timing label, then flush. The synchronisation context
 * property links the canvas to an object that keeps subscribers, and assigning a new context moves
 * the subscription from the old one to the new one before calling an overridable hook. Refresh
 * only requests a repaint, posted to the main thread.
 */
using System;
using System.ComponentModel;
using System.Diagnostics;
using Zalrevel.Life.Charts.Abstractions;
using Zalrevel.Life.Charts.Helpers;
using SkiaSharp;
using SkiaSharp.Views.Forms;
using Xamarin.Forms;

namespace Zalrevel.Life.Charts
{
    public abstract class Canvas : SKCanvasView, ICanvas, INotifyPropertyChanged
    {
        public static readonly BindableProperty IsDebugProperty = BindableProperty.Create(
            propertyName: nameof(IsDebug),
            returnType: typeof(bool),
            declaringType: typeof(Canvas),
            defaultValue: default(bool),
            propertyChanged: null);

        public static readonly BindableProperty IsPanGestureEnabledProperty = BindableProperty.Create(
            propertyName: nameof(IsPanGestureEnabled),
            returnType: typeof(bool),
            declaringType: typeof(Canvas),
            defaultValue: true,
            propertyChanged: null);

        public static readonly BindableProperty IsPinchGestureEnabledProperty = BindableProperty.Create(
            propertyName: nameof(IsPinchGestureEnabled),
            returnType: typeof(bool),
            declaringType: typeof(Canvas),
            defaultValue: true,
            propertyChanged: null);

        public static readonly BindableProperty CanvasSynchronisationContextProperty = BindableProperty.Create(
            propertyName: nameof(CanvasSynchronisationContext),
            returnType: typeof(ICanvasSynchronisationContext),
            declaringType: typeof(Canvas),
            defaultValue: default(ICanvasSynchronisationContext),
            defaultBindingMode: BindingMode.TwoWay,
            propertyChanged: OnSynchronisationContextChanged);

        /// <summary>
        /// Each instance picks its own random RGB at construction with alpha 0.2, so separate debug
        /// canvases get different translucent tints.
        /// </summary>
        public Color DebugColor { get; } = new Color(
            MathHelper.Random.NextDouble(), MathHelper.Random.NextDouble(), MathHelper.Random.NextDouble(), .2);

        protected Canvas()
        {
            // The property default is null, so this assignment fires
            // OnSynchronisationContextChanged: every canvas starts subscribed, and the virtual
            // hook runs during this constructor, before any subclass constructor body.
            CanvasSynchronisationContext = new NoSynchronisationContext();
        }

        public bool IsDebug
        {
            get { return this.GetValue<bool>(IsDebugProperty); }
            set { SetValue(IsDebugProperty, value); }
        }

        public bool IsPanGestureEnabled
        {
            get { return this.GetValue<bool>(IsPanGestureEnabledProperty); }
            set { SetValue(IsPanGestureEnabledProperty, value); }
        }

        public bool IsPinchGestureEnabled
        {
            get { return this.GetValue<bool>(IsPinchGestureEnabledProperty); }
            set { SetValue(IsPinchGestureEnabledProperty, value); }
        }

        public ICanvasSynchronisationContext CanvasSynchronisationContext
        {
            get { return this.GetValue<ICanvasSynchronisationContext>(CanvasSynchronisationContextProperty); }
            set { SetValue(CanvasSynchronisationContextProperty, value); }
        }

        private static void OnSynchronisationContextChanged(BindableObject bindable, object oldvalue, object newvalue)
        {
            // The old context is unsubscribed before the new one subscribes, and a null on either
            // side is skipped, so setting the property to null only detaches the canvas.
            if (bindable is Canvas canvasView)
            {
                if (oldvalue is ICanvasSynchronisationContext oldContext)
                    oldContext.RemoveSubscriber(canvasView);
                if (newvalue is ICanvasSynchronisationContext newContext)
                    newContext.AddSubscriber(canvasView);
                canvasView.OnSynchronisationContextChanged();
            }
        }

        /// <summary>
        /// Sealed so subclasses cannot bypass the clear, label and flush steps; they draw only
        /// through OnPaint.
        /// </summary>
        protected sealed override void OnPaintSurface(SKPaintSurfaceEventArgs e)
        {
            // The timing covers the clear and the subclass paint; Elapsed is read before the label
            // is drawn, so the label's own cost is not counted.
            var sw = Stopwatch.StartNew();
            // SKColor.Empty is fully transparent, so outside debug mode the previous frame is
            // wiped without painting a background.
            e.Surface.Canvas.Clear(IsDebug ? DebugColor.ToSKColor() : SKColor.Empty);
            OnPaint(e);
            PaintDebugLabel(sw.Elapsed, e);
            sw.Stop();

            e.Surface.Canvas.Flush();
        }

        protected abstract void OnPaint(SKPaintSurfaceEventArgs e);

        /// <summary>
        /// The rectangle starts at (8,8) and is 16 pixels wider and taller than the measured text.
        /// The text is centre-aligned at 16 + MidX, so bounds 0 to 40 wide give MidX 20 and x 36,
        /// with the baseline at 16 + text height.
        /// </summary>
        private void PaintDebugLabel(string text, Color backgroundColor, SKPaintSurfaceEventArgs e)
        {
            if (IsDebug)
            {
                using (var paint = new SKPaint
                {
                    Color = backgroundColor.ToSKColor(),
                    TextSize = 20,
                    TextAlign = SKTextAlign.Center,
                    IsAntialias = true
                })
                {
                    var textSize = default(SKRect);
                    paint.MeasureText(text, ref textSize);
                    e.Surface.Canvas.DrawRect(
                        8,
                        8,
                        16 + textSize.Width,
                        16 + textSize.Height,
                        paint);
                    paint.Color = SKColors.White;
                    e.Surface.Canvas.DrawText(
                        text,
                        16 + textSize.MidX,
                        16 + textSize.Height,
                        paint);
                }
            }
        }

        private void PaintDebugLabel(TimeSpan swElapsed, SKPaintSurfaceEventArgs e)
        {
            // With a live context the label reads elapsed/refresh in milliseconds, padded to two
            // digits (5.3 ms against a 16 ms rate shows 05/16), and turns red when the paint ran
            // past the refresh interval; a context that is neither live nor fixed gets no label.
            if (CanvasSynchronisationContext is LiveCanvasSynchronisationContext liveContext)
            {
                PaintDebugLabel(
                    $"{swElapsed.TotalMilliseconds:00}/{liveContext.RefreshRate.TotalMilliseconds:00}",
                    swElapsed.TotalMilliseconds > liveContext.RefreshRate.TotalMilliseconds
                        ? Color.Red
                        : Color.Black,
                    e);
            }
            else if (CanvasSynchronisationContext is FixedCanvasSynchronisationContext)
            {
                PaintDebugLabel($"{swElapsed.TotalMilliseconds:00}",
                    Color.Black,
                    e);
            }
        }

        protected virtual void OnSynchronisationContextChanged()
        {
        }

        /// <summary>
        /// The invalidation is posted to the main thread and not awaited, so Refresh returns before
        /// the repaint happens.
        /// </summary>
        public void Refresh()
        {
            Device.InvokeOnMainThreadAsync(InvalidateSurface);
        }
    }
}
