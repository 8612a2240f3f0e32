/*
 * Paints a hatched backdrop on a SkiaSharp canvas: a solid fill over the whole surface, then
 * parallel stroked diagonals 30 pixels apart, with both paints disposed once drawing ends.
 */
using SkiaSharp;
using SkiaSharp.Views.Forms;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace TeamReporter.App.Shared.Views.Controls
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class SummaryEventBad : ContentView
    {
        public SummaryEventBad()
        {
            InitializeComponent();
        }

        void Canvas_PaintSurface(object sender, SKPaintSurfaceEventArgs e)
        {
            SKCanvas canvas = e.Surface.Canvas;
            int width = e.Info.Width;
            int height = e.Info.Height;

            canvas.Clear();

            var fillPaint = new SKPaint
            {
                Style = SKPaintStyle.Fill,
                Color = SKColor.Parse("#ff7b78")
            };

            canvas.DrawRect(new SKRect(0, 0, width, height), fillPaint);

            var stroke = new SKPaint
            {
                Style = SKPaintStyle.Stroke,
                Color = SKColor.Parse("#e84422"),
                StrokeWidth = 9
            };

            // Each line joins (i,0) to (0,i), so it lies on x + y = i, and the range overshoots
            // both sides; for width 300 and height 100, i runs from -200 in steps of 30 up to 490.
            for (int i = -(width+height)/2; i < width+(width+height)/2; i += 30)
            {
                canvas.DrawLine(new SKPoint(i, 0), new SKPoint(0,i), stroke);
            }

            fillPaint.Dispose();
            stroke.Dispose();

        }
    }
}
