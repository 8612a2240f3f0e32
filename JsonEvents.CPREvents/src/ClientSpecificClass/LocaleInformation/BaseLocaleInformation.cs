/*
 * Declares every ILocaleInformation method abstract, so LocaleInformation must supply all three
 * readings.
 */
using JsonEvents.CPREvents.ClientSpecificClass.Abstractions;

namespace JsonEvents.CPREvents.ClientSpecificClass.LocaleInformation
{
    public abstract class BaseLocaleInformation : ILocaleInformation
    {
        public abstract string GetApplicationLocale();
        public abstract string GetDeviceLanguage();
        public abstract string GetCountry();
    }
}
