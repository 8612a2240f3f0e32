/*
 * Both strings are UUID tails from the first hyphen on, lacking the leading eight-digit group.
 */
namespace Zalrevel.Ble.Constants
{
    public static class NordicConstants
    {
        public const string SecureNordicBaseGuidString = "-F315-4F60-9FB8-838830DAEA50";

        public const string LegacyNordicBaseGuidString = "-1212-EFDE-1523-785FEABCD123";
    }
}
