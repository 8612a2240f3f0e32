/*
 * Converts between millimetres and inches at 25.4 mm per inch, rounding inches to two decimals and
 * millimetres to whole numbers. For example, 50 mm gives 1.97 in.
 */
using System;

namespace TeamReporter.App.Shared.Helpers
{
    public static class MathHelper
    {
        private const float MmPerInch = 25.4f;

        public static float ConvertMmToInches(float mmValue)
        {
            return (float)Math.Round(mmValue / MmPerInch, 2);
        }

        public static float ConvertInchesToMm(float inchesValue)
        {
            return (float)Math.Round(inchesValue * MmPerInch, 0);
        }
    }
}
