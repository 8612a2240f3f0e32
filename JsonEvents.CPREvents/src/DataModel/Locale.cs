/*
 * Locale block whose constructor fills the application locale, device language and country from a
 * new ILocaleInformation, so each instance records the locale as it was at construction. City is
 * never filled here and, being null-ignored, is left out of the JSON unless a caller sets it.
 */
using JsonEvents.CPREvents.ClientSpecificClass.Abstractions;
using JsonEvents.CPREvents.ClientSpecificClass.LocaleInformation;
using Newtonsoft.Json;

namespace JsonEvents.CPREvents.DataModel {
    
    public class Locale {
        private readonly ILocaleInformation _localeInformation = LocaleInformationService.Create();

        public Locale()
        {
            ApplicationLocale = _localeInformation.GetApplicationLocale();
            Language = _localeInformation.GetDeviceLanguage();
            Country = _localeInformation.GetCountry();
        }

        [JsonProperty("application_locale")]
        public string ApplicationLocale { get; set; }

        /// <summary>
        /// Holds the device language, written under the system_locale key.
        /// </summary>
        [JsonProperty("system_locale")]
        public string Language { get; set; }

        [JsonProperty("country")]
        public string Country { get; set; }

        [JsonProperty("city", NullValueHandling = NullValueHandling.Ignore)]
        public string City { get; set; }
    }
}
