/*
 * Filters a string down to ASCII letters, digits, '.', '_', '-' and space.
 */
using System.Text;

namespace Zalrevel.Helpers
{
    public static class StringExtensions
    {
        public static string RemoveSpecialCharacters(this string str)
        {
            // Null or empty input yields null rather than "", and "a/b c!" yields "ab c".
            if (string.IsNullOrEmpty(str))
                return null;

            var sb = new StringBuilder();
            foreach (var ix in str)
            {
                if (ix is >= '0' and <= '9' or >= 'A' and <= 'Z' or >= 'a' and <= 'z' or '.' or '_' or '-' or ' ')
                    sb.Append(ix);
            }

            return sb.ToString();
        }
    }
}
