/*
 * Strips every character that is not a word character, dot or hyphen. Null or empty input, or a
 * match that takes longer than half a second, returns an empty string.
 */
using System;
using System.Text.RegularExpressions;

namespace Zalrevel.Ble.Helpers;

public static class StringHelpers
{
    internal static string SanitizeSerialNumber(this string name)
    {
        if (string.IsNullOrEmpty(name))
            return string.Empty;

        try
        {
            var sanitizedName = Regex.Replace(name, @"[^\w\.-]", "", RegexOptions.None, TimeSpan.FromSeconds(0.5));
            return sanitizedName;
        }
        catch (RegexMatchTimeoutException)
        {
            return string.Empty;
        }
    }
}
