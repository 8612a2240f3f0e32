namespace TeamReporter.App.Shared.Extensions
{
    public static class ByteExtensions
    {
        /// <summary>
        /// A percentage read from the manikin kept within 0..100, the range the statistics models
        /// accept; a larger byte counts as 100.
        /// </summary>
        public static byte ToValidatedPercentageValue(this byte value)
        {
            return value > 100 ? (byte)100 : value;
        }
    }
}
