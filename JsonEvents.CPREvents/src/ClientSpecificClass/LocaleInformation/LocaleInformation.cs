/*
 * Android locale readings: the app locale comes from the JVM default Locale, while device language
 * and country come from the system resources configuration, so the two sources can differ.
 */
namespace JsonEvents.CPREvents.ClientSpecificClass.LocaleInformation
{
    public class LocaleInformation : BaseLocaleInformation
    {
        public override string GetApplicationLocale()
        {
            return Java.Util.Locale.Default.Language;
        }

        public override string GetDeviceLanguage()
        {
            return Android.Content.Res.Resources.System.Configuration.Locale.Language;
        }

        public override string GetCountry()
        {
            return Android.Content.Res.Resources.System.Configuration.Locale.Country;
        }
    }
}
