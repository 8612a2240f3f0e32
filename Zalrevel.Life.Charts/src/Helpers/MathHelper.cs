/*
 * Static date and number helpers for chart layout: they pick the earlier or later time, place a
 * value as a fraction of a span, list evenly stepped times or numbers, test whether a value lies
 * between two bounds given in either order, and turn a 0..1 fraction into a byte. Random is one
 * instance created with the class and shared by every caller.
 */
using System;
using System.Collections.Generic;

namespace Zalrevel.Life.Charts.Helpers
{
    public static class MathHelper
    {
        public static Random Random { get; } = new Random();

        public static DateTime Min(DateTime value1, DateTime value2)
        {
            return value1 < value2 ? value1 : value2;
        }

        public static DateTime Max(DateTime value1, DateTime value2)
        {
            return value1 > value2 ? value1 : value2;
        }

        /// <summary>
        /// Where value lies between from (0) and to (1); outside the span it is below 0 or above 1.
        /// </summary>
        public static double GetPercentage(DateTime from, DateTime to, DateTime value)
        {
            // Ticks are divided as doubles, so from 10:00 to 10:10 with value 10:05 gives 0.5, and
            // equal from and to give infinity or NaN instead of an exception.
            return (double)(value - from).Ticks / (to - from).Ticks;
        }

        public static double GetPercentage(double min, double max, double value)
        {
            // For example min 0, max 200 and value 50 give 0.25.
            return (value - min) / (max - min);
        }

        /// <summary>
        /// The times from..to (both included) a step apart; aligned, they are the multiples of
        /// step, e.g. every 5 s gives :00, :05, :10 whatever from is.
        /// </summary>
        public static IEnumerable<DateTime> GetRange(DateTime from, DateTime to, TimeSpan step, bool alignToStep)
        {
            // Bounds may come in either order; the times are listed ascending and carry the Kind
            // of from.
            var first = Min(from, to).Ticks;
            var last = Max(from, to).Ticks;
            // Integer ceiling to the next multiple: step 5 s with first at 12 s gives (12 + 5 - 1)
            // / 5 * 5 = 15 s. Step must be positive, since zero divides by zero here and never
            // advances the loop.
            if (alignToStep)
                first = (first + step.Ticks - 1) / step.Ticks * step.Ticks;
            for (var ticks = first; ticks <= last; ticks += step.Ticks)
                yield return new DateTime(ticks, from.Kind);
        }

        public static IEnumerable<double> GetRange(double from, double to, double step, bool alignToStep)
        {
            var first = Math.Min(from, to);
            var last = Math.Max(from, to);
            // From 0.3 with step 0.25 the first value becomes ceiling(1.2) * 0.25 = 0.5.
            if (alignToStep)
                first = Math.Ceiling(first / step) * step;
            for (var i = 0; first + i * step <= last; i++)
                yield return first + i * step;
        }

        public static bool IsBetween(this DateTime value, DateTime bound1, DateTime bound2, bool inclusive)
        {
            var min = Min(bound1, bound2);
            var max = Max(bound1, bound2);
            return inclusive ? value >= min && value <= max : value > min && value < max;
        }

        public static bool IsBetween(this double value, double bound1, double bound2, bool inclusive)
        {
            var min = Math.Min(bound1, bound2);
            var max = Math.Max(bound1, bound2);
            return inclusive ? value >= min && value <= max : value > min && value < max;
        }

        /// <summary>
        /// 0..1 to an alpha byte, e.g. 0.5 gives 128; values outside are clamped.
        /// </summary>
        public static byte PercentageToByte(this float percentage)
        {
            // Clamping comes first so the byte cast never wraps; 0.5 gives 127.5, which Math.Round
            // takes to the even 128.
            return (byte)Math.Round(Math.Max(0f, Math.Min(1f, percentage)) * 255);
        }
    }
}
