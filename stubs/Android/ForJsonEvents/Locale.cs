// Stand-in of Java.Util.Locale (Mono.Android): built from a .NET culture; Default is the process's
// current culture, which the app can change at run time.
using System.Globalization;

namespace Java.Util
{
    public class Locale : Java.Lang.Object
    {
        public Locale(CultureInfo culture)
        {
            Language = culture.TwoLetterISOLanguageName;
            // A neutral culture such as "en" names no country, as Java's Locale gives "" then.
            Country = culture.IsNeutralCulture || culture.Name.Length == 0 ? "" : new RegionInfo(culture.Name).TwoLetterISORegionName;
        }

        public static Locale Default => new Locale(CultureInfo.CurrentCulture);

        public string Language { get; }

        public string Country { get; }
    }
}
