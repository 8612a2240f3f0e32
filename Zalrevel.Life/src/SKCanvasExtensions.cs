/*
 * Draws axis-aligned lines by repeating the shared coordinate, so callers pass one x or one y
 * instead of two points.
 */
using SkiaSharp;

namespace Zalrevel.Life
{
    public static class SKCanvasExtensions
    {
        public static void DrawVerticalLine(this SKCanvas canvas, float x, float y0, float y1, SKPaint paint)
        {
            canvas.DrawLine(x, y0, x, y1, paint);
        }

        public static void DrawHorizontalLine(this SKCanvas canvas, float x0, float x1, float y, SKPaint paint)
        {
            canvas.DrawLine(x0, y, x1, y, paint);
        }
    }
}
