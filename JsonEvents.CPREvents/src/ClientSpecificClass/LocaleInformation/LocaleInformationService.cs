/*
 * Factory that returns a new LocaleInformation on each call; Locale uses it in its field
 * initializer.
 */
using JsonEvents.CPREvents.ClientSpecificClass.Abstractions;

namespace JsonEvents.CPREvents.ClientSpecificClass.LocaleInformation
{
    public static class LocaleInformationService
    {
        public static ILocaleInformation Create()
        {
            return new LocaleInformation();
        }
    }
}
