/*
 * Draws a ring chart of a session on a SkiaSharp canvas and shows the hands-on percentage in a
 * label. The ring has a good-colored arc for active time, then one colored arc per pause,
 * separated by short white gaps. Three bindable properties feed it, and changing any of them
 * invalidates the QCPRChart surface. The paint-surface handlers then call PaintRadialProgress,
 * which reads the current property values. Arcs are built from one-degree radial ticks by
 * PaintSector, with angles measured clockwise from the top after the canvas is centered, scaled
 * and turned 180 degrees.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using SkiaSharp;
using SkiaSharp.Views.Forms;
using TeamReporter.App.Shared.Models.SummaryModule;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace TeamReporter.App.Shared.Views.Components.SummaryModule
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class QCPRScoreChartView : ContentView
    {
        /// <summary>
        /// Binds two-way by default, and a new value invalidates the chart surface so the ring is
        /// repainted.
        /// </summary>
        public static readonly BindableProperty PausesProperty = BindableProperty.Create(
            nameof(Pauses),
            typeof(IEnumerable<PauseModel>),
            typeof(QCPRScoreChartView),
            defaultBindingMode: BindingMode.TwoWay,
            propertyChanged: OnPausesPropertyChanged
        );

        public static readonly BindableProperty TotalSessionDurationProperty = BindableProperty.Create(
            nameof(TotalSessionDuration),
            typeof(int),
            typeof(QCPRScoreChartView),
            defaultBindingMode: BindingMode.TwoWay,
            propertyChanged: OnTotalSessionDurationPropertyChanged
        );

        /// <summary>
        /// Uses the duration's change callback, so a new percentage also forces a redraw of the
        /// ring and the label.
        /// </summary>
        public static readonly BindableProperty HandsOnManikinPercentageProperty = BindableProperty.Create(
            nameof(HandsOnManikinPercentage),
            typeof(int),
            typeof(QCPRScoreChartView),
            defaultBindingMode: BindingMode.TwoWay,
            propertyChanged: OnTotalSessionDurationPropertyChanged
        );

        public QCPRScoreChartView()
        {
            InitializeComponent();
        }

        public IEnumerable<PauseModel> Pauses
        {
            get => (IEnumerable<PauseModel>)GetValue(PausesProperty);
            set
            {
                // Skips SetValue when an equal value is already set, so assigning the same value
                // again does not trigger a repaint.
                if (Equals(Pauses, value))
                    return;
                SetValue(PausesProperty, value);
                OnPropertyChanged();
            }
        }

        public int TotalSessionDuration
        {
            get => (int)GetValue(TotalSessionDurationProperty);
            set
            {
                if (TotalSessionDuration == value)
                    return;
                SetValue(TotalSessionDurationProperty, value);
                OnPropertyChanged();
            }
        }

        public int HandsOnManikinPercentage
        {
            get => (int)GetValue(HandsOnManikinPercentageProperty);
            set
            {
                if (HandsOnManikinPercentage == value)
                    return;
                SetValue(HandsOnManikinPercentageProperty, value);
                OnPropertyChanged();
            }
        }

        private static void OnPausesPropertyChanged(BindableObject bindable, object oldValue, object newValue)
        {
            (bindable as QCPRScoreChartView)?.QCPRChart.InvalidateSurface();
        }

        private static void OnTotalSessionDurationPropertyChanged(BindableObject bindable, object oldValue, object newValue)
        {
            (bindable as QCPRScoreChartView)?.QCPRChart.InvalidateSurface();
        }

        /// <summary>
        /// Draws angularValue + 1 ticks, one per whole degree from startAngle through startAngle +
        /// angularValue inclusive. Each tick is a line from radius 68 to 90 in scaled canvas units.
        /// Save and Restore undo each rotation so they do not accumulate. A zero or negative length
        /// draws nothing.
        /// </summary>
        private static void PaintSector(int startAngle, int angularValue, SKPaint strokePaint, SKCanvas canvas)
        {
            if (angularValue <= 0)
                return;

            for (int i = startAngle; i <= (startAngle + angularValue); i++)
            {
                canvas.Save();
                canvas.RotateDegrees(i);
                canvas.DrawLine(0, 68, 0, 90, strokePaint);
                canvas.Restore();
            }
        }

        /// <summary>
        /// Passes the canvas and its pixel size to PaintRadialProgress, the same work
        /// QCPRChartCanvasView_PaintSurface does.
        /// </summary>
        private void CprScoreCanvasView_PaintSurface(object sender, SKPaintSurfaceEventArgs e)
        {
            var canvas = e.Surface.Canvas;
            var width = e.Info.Width;
            var height = e.Info.Height;

            PaintRadialProgress(Pauses, canvas, width, height);
        }

        private void QCPRChartCanvasView_PaintSurface(object sender, SKPaintSurfaceEventArgs e)
        {
            var canvas = e.Surface.Canvas;
            var width = e.Info.Width;
            var height = e.Info.Height;

            PaintRadialProgress(Pauses, canvas, width, height);
        }

        private void PaintRadialProgress(IEnumerable<PauseModel> pauses, SKCanvas canvas, int width, int height)
        {
            // A zero or negative duration draws nothing and leaves the label unchanged. This guard
            // also keeps the later divisions by TotalSessionDuration from dividing by zero.
            if (TotalSessionDuration > 0)
            {
                // Moves the origin to the center and scales by the smaller of width/105 and
                // height/260. The tick line runs along +y, which is down on the canvas, so the
                // 180-degree turn makes angle 0 point straight up.
                canvas.Translate(width / 2, height / 2);
                canvas.Scale(Math.Min(width / 105f, height / 260f));
                canvas.RotateDegrees(180);

                long time;
                double percent;
                int sweepAngle;
                // With no pauses the whole session counts as active. Time equals the duration, so
                // sweepAngle is 360 and the ring is one full good-colored circle.
                if (Pauses == null)
                {
                    time = TotalSessionDuration;
                    percent = HandsOnManikinPercentage;

                    var strokePaint = new SKPaint()
                    {
                        Style = SKPaintStyle.Stroke,
                        Color = SKColor.Parse(((Color) Application.Current.Resources["ColorGood"]).ToHex ()),
                        StrokeWidth = 4,
                        StrokeCap = SKStrokeCap.Round,
                        IsAntialias = true
                    };

                    sweepAngle = (int)Math.Round(360d * time / TotalSessionDuration);
                    PaintSector(0, sweepAngle, strokePaint, canvas);
                    strokePaint.Dispose();
                }
                else
                {
                    // Removes pre- and post-shock pauses. When both kinds are present, the first
                    // of each is merged into one Preshock entry at the front, so it is drawn first
                    // after the active arc. If only one of the two kinds is present, it is left
                    // out of the chart.
                    var pausesList = pauses.Except(pauses.Where(p => p.Type == PauseType.Preshock || p.Type == PauseType.Postshock)).ToList();
                    if(pauses.Any(x => x.Type == PauseType.Preshock) && pauses.Any(x => x.Type == PauseType.Postshock))
                    {
                        var pause = new PauseModel
                        {
                            Type = PauseType.Preshock,
                            Value = pauses.First(p => p.Type.Equals(PauseType.Preshock)).Value +
                                    pauses.First(p => p.Type.Equals(PauseType.Postshock)).Value
                        };
                        pausesList.Insert(0, pause);
                    }

                    // Time is the active time: the duration minus all remaining pauses. Each
                    // positive pause reserves 3 degrees of gap, plus 1 degree for the ring's end,
                    // and the rest is shared in proportion to time. Example: duration 120 with
                    // pauses 20 and 10 gives spacesCount 7, totalAngle 353, time 90 and sweepAngle
                    // round(264.75) = 265.
                    time = TotalSessionDuration - pausesList.Sum(x => x.Value);
                    percent = HandsOnManikinPercentage;
                    var spacesCount = pausesList.Where(p => p.Value > 0).ToList().Count * 3 + 1;
                    double totalAngle = 360 - spacesCount;
                    sweepAngle = (int)Math.Round(totalAngle * time / TotalSessionDuration);

                    var strokePaint = new SKPaint()
                    {
                        Style = SKPaintStyle.Stroke,
                        Color = SKColor.Parse(((Color) Application.Current.Resources["ColorGood"]).ToHex ()),
                        StrokeWidth = 4,
                        StrokeCap = SKStrokeCap.Round,
                        IsAntialias = true
                    };

                    var strokePaintSpace = new SKPaint()
                    {
                        Style = SKPaintStyle.Stroke,
                        Color = SKColor.Parse(((Color) Application.Current.Resources["ColorWhite"]).ToHex ()),
                        StrokeWidth = 4,
                        StrokeCap = SKStrokeCap.Round,
                        IsAntialias = true
                    };

                    PaintSector(0, sweepAngle, strokePaint, canvas);
                    strokePaint.Dispose();

                    // At 100 percent hands-on, no pause arcs or gaps are drawn. Otherwise a
                    // 3-degree white gap follows the active arc, and pause arcs start after it.
                    if (pausesList != null && percent < 100)
                    {
                        PaintSector(sweepAngle, 3, strokePaintSpace, canvas);
                        sweepAngle = sweepAngle + 3;
                        // Each pause gets an arc of totalAngle * value / duration degrees, then a
                        // white gap drawn over the arc's end: 3 degrees between pauses and 1 after
                        // the last. Continuing the example, the 20 pause spans 268 to 327 with a
                        // gap from 326. The next arc starts at round(329.83) = 330, and the 10
                        // pause runs to 359 with a 1-degree gap there.
                        for (int i = 0; i < pausesList.Count; i++)
                        {
                            var angle = totalAngle * pausesList[i].Value / TotalSessionDuration;

                            // Creates a fresh paint for each pause color and disposes it right
                            // after the arc is drawn.
                            strokePaint = new SKPaint()
                            {
                                Style = SKPaintStyle.Stroke,
                                Color = SKColor.Parse(GetColor(pausesList[i].Type)),
                                StrokeWidth = 4,
                                StrokeCap = SKStrokeCap.Round,
                                IsAntialias = true
                            };

                            PaintSector(sweepAngle, (int)Math.Round(angle), strokePaint, canvas);
                            strokePaint.Dispose();

                            // Draws a gap only after pauses whose truncated angle is at least one
                            // whole degree.
                            if ((int)angle > 0)
                            {
                                if (i < pausesList.Count - 1)
                                {
                                    PaintSector((int)(sweepAngle + angle), 3, strokePaintSpace, canvas);
                                }
                                else
                                {
                                    PaintSector((int)(sweepAngle + angle), 1, strokePaintSpace, canvas);
                                }
                            }

                            // Moves the start past this arc and, when the rounded angle is
                            // positive, past its 3-degree gap as well.
                            sweepAngle = (int)Math.Round(angle) > 0 ? (int)Math.Round(sweepAngle + angle + 3) : (int)Math.Round(sweepAngle + angle);
                        }
                    }

                    strokePaintSpace.Dispose();
                }
                // Sets the label only on this path, that is, once a positive duration has been
                // drawn.
                ScoreLabel.Text = $"{HandsOnManikinPercentage}%";
            }
        }

        /// <summary>
        /// Returns the hex of the application resource color for each pause type. Postshock never
        /// arrives here, because those entries are removed or merged above, and any other type
        /// falls back to white.
        /// </summary>
        private string GetColor(PauseType type)
        {
            switch (type)
            {
                case PauseType.Preshock:
                    return ((Color)Application.Current.Resources["PerishockPauseColor"]).ToHex();

                case PauseType.Other:
                    return ((Color)Application.Current.Resources["OtherPausesColor"]).ToHex();

                case PauseType.Ventilations:
                    return ((Color)Application.Current.Resources["VentilationsPauseColor"]).ToHex();

                default:
                    return ((Color)Color.White).ToHex();

            }
        }
    }
}
