/*
 * Contract for reading app locale, device language and country as strings.
 */
namespace JsonEvents.CPREvents.ClientSpecificClass.Abstractions
{
    public interface ILocaleInformation
    {
        string GetApplicationLocale();
        string GetDeviceLanguage();
        string GetCountry();
    }
}
