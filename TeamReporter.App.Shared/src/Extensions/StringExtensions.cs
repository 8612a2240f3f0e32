namespace TeamReporter.App.Shared.Extensions
{
    public static class StringExtensions
    {
        /// <summary>
        /// Ordinal comparison that also accepts a null receiver.
        /// </summary>
        public static bool ValueEquals(this string value, string other)
        {
            return string.Equals(value, other, System.StringComparison.Ordinal);
        }
    }
}
