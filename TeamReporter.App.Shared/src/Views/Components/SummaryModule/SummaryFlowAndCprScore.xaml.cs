using SkiaSharp;
using SkiaSharp.Views.Forms;
using System;
using System.Linq;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;
using TeamReporter.App.Shared.Constants;
using TeamReporter.App.Shared.ViewModels.TrainingSettingsModule;
using TeamReporter.App.Shared.Services;

namespace TeamReporter.App.Shared.Views.Components.SummaryModule
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
	public partial class SummaryFlowAndCprScore : ContentView
	{
        /// <summary>
        /// A binding writes through SetValue, not the CLR setter, so the redraw is hooked here in
        /// propertyChanged rather than in the setter.
        /// </summary>
        public static readonly BindableProperty CprScoreValueProperty =
            BindableProperty.Create(nameof(CprScoreValue), typeof(int), 
                typeof(SummaryFlowAndCprScore), 0,
                propertyChanged: RedrawCprCanvas);
        
        public static readonly BindableProperty FlowFractionValueProperty =
            BindableProperty.Create(nameof(FlowFractionValue), typeof(int),
                typeof(SummaryFlowAndCprScore), 0,
                propertyChanged: RedrawFlowCanvas);

        public int CprScoreValue
        {
            get => (int)GetValue(CprScoreValueProperty);
            set
            {
                if (CprScoreValue == value)
                {
                    return;
                }

                SetValue(CprScoreValueProperty, value);
                OnPropertyChanged(nameof(CprScoreValue));
            }
        }

        public int FlowFractionValue
        {
            get => (int)GetValue(FlowFractionValueProperty);
            set
            {
                if (FlowFractionValue == value)
                {
                    return;
                }

                SetValue(FlowFractionValueProperty, value);
                OnPropertyChanged(nameof(FlowFractionValue));
            }
        }

        public SummaryFlowAndCprScore()
		{
            InitializeComponent();
        }

        /// <summary>
        /// This only marks the canvas dirty. The PaintSurface handler redraws later and reads the
        /// current property value.
        /// </summary>
        private static void RedrawCprCanvas(BindableObject bindable, object oldvalue, object newvalue)
        {
            (bindable as SummaryFlowAndCprScore)?.CprScore.InvalidateSurface();
        }
        
        private static void RedrawFlowCanvas(BindableObject bindable, object oldvalue, object newvalue)
        {
            (bindable as SummaryFlowAndCprScore)?.FlowFraction.InvalidateSurface();
        }

        private static void DrawLine(SKCanvas canvas, float angle, SKPaint strokePaint)
        {
            // Save and Restore keep each rotation local, so callers pass absolute angles, not
            // deltas from the previous tick.
            canvas.Save();
            canvas.RotateDegrees(angle);
            // Each tick is a radial segment from radius 68 to 90. With width 4 and round caps, one
            // tick per degree overlaps its neighbours into a solid ring.
            canvas.DrawLine(0, 68, 0, 90, strokePaint);
            canvas.Restore();
        }
        
        // Create a simple "pause in circle"
        // It looks like a continuation of the arc
        // angle means start angle from which it draws
        private static void DrawPause(SKCanvas canvas, float angle, SKPaint strokePaint)
        {
            // The gap covers angle to angle+2, which is why the background loop starts at
            // PercentValue + 3.
            DrawLine(canvas, angle, strokePaint);
            DrawLine(canvas, angle + 1, strokePaint);
            DrawLine(canvas, angle + 2, strokePaint);
        }

        /// <summary>
        /// Draws cpr score
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void CprScoreCanvasView_PaintSurface(object sender, SKPaintSurfaceEventArgs e)
        {
            SKCanvas canvas = e.Surface.Canvas;

            int width = e.Info.Width;
            int height = e.Info.Height;

            PaintRadialProgress(CprScoreValue, canvas, width, height, ChartType.CprScore);
        }
        
        /// <summary>
        /// Draws flow fraction
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void FlowFractionCanvasView_PaintSurface(object sender, SKPaintSurfaceEventArgs e)
        {
            SKCanvas canvas = e.Surface.Canvas;

            int width = e.Info.Width;
            int height = e.Info.Height;

            PaintRadialProgress(FlowFractionValue, canvas, width, height, ChartType.CcfScore);
        }
        
        /// <summary>
        /// Paints circle progress bar
        /// </summary>
        /// <param name="value">CCF or CPR value</param>
        /// <param name="canvas">Graphical canvas</param>
        /// <param name="width"></param>
        /// <param name="height"></param>
        /// <param name="type">Describes type of the graph</param>
        private void PaintRadialProgress(int value, SKCanvas canvas, int width, int height, ChartType type)
        {
            // Clamping to 0..100 keeps the swept angle within 0..360 degrees.
            if (value > 100) // To avoid exceeding the limit, whe should cap the number at 100
            {
                value = 100;
            }
            else if (value < 0)  // Also, negative values shouldn't count as canvas might crash
            {
                value = 0;
            }
            
            // Translate the canvas to the center
            // We use (0, 0) as a reference point for circle (middle)
            canvas.Translate(width / 2, height / 2);

            // Scale whole canvas according to the actual size so that graph size can be customized
            canvas.Scale(Math.Min(width / 105f, height / 260f));

            // By default the rotation starts from the right side of the circle
            // So, rotate 180 degrees so that it starts at the left side
            canvas.RotateDegrees(180);
            
            // Use this paint to draw the background circle
            SKPaint stroke = new SKPaint
            {
                Style = SKPaintStyle.Stroke,
                Color = SKColor.Parse(((Color)Application.Current.Resources["ColorDisabledButton"]).ToHex()),
                StrokeWidth = 4,
                StrokeCap = SKStrokeCap.Round,
                IsAntialias = true
            };

            // The session type comes from the selected recording, not from the SessionType binding
            // the XAML uses.
            SessionType session = SessionRecordingManager.Selected.SessionType;
            if (value > 0)
            {
                // Use this paint to draw progress fill
                SKPaint fill = new SKPaint
                {
                    Style = SKPaintStyle.Stroke,
                    StrokeWidth = 4,
                    StrokeCap = SKStrokeCap.Round,
                    IsAntialias = true
                };

                // The fill colour is set only for these two session types.
                if (session == SessionType.Train) // Use green for all setting entries except assement
                {
                    fill.Color = SKColor.Parse(((Color)Application.Current.Resources["ColorGood"]).ToHex());
                }
                else if (session == SessionType.HPCPRAssessment) // "Pass" or "Fail" for assessment
                {
                    // CPR or CCF passed
                    if ((type == ChartType.CprScore && value >= CprConstants.CprScorePassValue)
                        || (type == ChartType.CcfScore && value >= CprConstants.CcfScorePassValue))
                    {
                        fill.Color = SKColor.Parse(((Color)Application.Current.Resources["ColorGood"]).ToHex());
                    }
                    else // CPR or CCF failed
                    {
                        fill.Color = SKColor.Parse(((Color)Application.Current.Resources["ColorWarning"]).ToHex());
                    }
                }

                // number of turns
                double PercentValue = 3.6 * value;

                // Draw the fill
                for (int i = 0; i <= PercentValue; i++)
                {
                    DrawLine(canvas, i, fill);
                }
                
                // Use this paint to create pause 
                SKPaint pausePaint = new SKPaint
                {
                    Style = SKPaintStyle.Stroke,
                    Color = SKColor.Parse(((Color)Application.Current.Resources["ColorWhite"]).ToHex()),
                    StrokeWidth = 4,
                    StrokeCap = SKStrokeCap.Round,
                    IsAntialias = true
                };
                
                // First pause
                // Draw it only if progress didn't reach 100
                if (value < 100)
                {
                    // The pause starts at the unrounded angle. For a value of 33: the fill ends at
                    // 118, the pause covers 118.8 to 120.8, and the background starts at 121.
                    DrawPause(canvas, (float)PercentValue, pausePaint);
                }

                // Draw the background
                // Start after pause and end to the start
                for (int background = (int)PercentValue + 3; background <= 359; background++) 
                {
                    // At a value of 100 the start is 363, so no background and no pauses are
                    // drawn.
                    DrawLine(canvas, background, stroke);
                }

                // Second Pause
                if (value < 100)
                {
                    // White at 359 separates the end of the background from the fill that starts
                    // at 0.
                    DrawLine(canvas, 359, pausePaint);
                }

                // Draw mark for pass session
                if (session == SessionType.HPCPRAssessment)
                {
                    // The mark is drawn after the fill and background so it lies on top. Because
                    // it sits inside the value > 0 branch, a value of 0 shows no mark.
                    SKPaint markPaint = new SKPaint
                    {
                        Style = SKPaintStyle.Stroke,
                        Color = SKColor.Parse(((Color)Application.Current.Resources["ColorBlack"]).ToHex()),
                        StrokeWidth = 4,
                        StrokeCap = SKStrokeCap.Round,
                        IsAntialias = true
                    };

                    // Start with left top corner of the circle
                    float start = 0f;
                    
                    // CPR value of the mark
                    if (type == ChartType.CprScore)
                    {
                        // The mark sits at the pass threshold on the same 3.6-degree-per-percent
                        // scale as the fill.
                        start = 3.6f * CprConstants.CprScorePassValue;
                    }
                    // CCF value of the mark
                    else if (type == ChartType.CcfScore)
                    {
                        start = 3.6f * CprConstants.CcfScorePassValue;
                    }
                    
                    DrawLine(canvas, start, markPaint);
                    markPaint.Dispose();
                }

                // Don't forget to cleanup to prevent memory leak
                pausePaint.Dispose();
                fill.Dispose();
            }
            else // In case if value is 0
            {
                // If value is 0, we only draw the background
                for (int i = 0; i <= 359; i++)
                {
                    // With a value of 0, all 360 background ticks are drawn, with no pause and no
                    // mark.
                    DrawLine(canvas, i, stroke);
                }
            }

            // Don't forget to cleanup to prevent memory leak
            stroke.Dispose();
        }
    }
}
