using System.Text.RegularExpressions;

namespace TeamReporter.App.Shared.Helpers
{
    public static class ValidationHelper
    {
        // One "@", a local part and a domain with at least one dot, no spaces anywhere.
        private static readonly Regex EmailRegex =
            new Regex(@"^[^@\s]+@[^@\s.]+(\.[^@\s.]+)+$", RegexOptions.Compiled);

        public static bool ValidateEmail(string email)
        {
            return !string.IsNullOrWhiteSpace(email) && EmailRegex.IsMatch(email.Trim());
        }
    }
}
