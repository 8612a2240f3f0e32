/*
 * Factory that returns a new BaseApplicationInfo on each call; Event uses it to fill its app
 * fields.
 */
using JsonEvents.CPREvents.ClientSpecificClass.Abstractions;

namespace JsonEvents.CPREvents.ClientSpecificClass.ApplicationInfo {
    public static class ApplicationInfoService {
        public static IApplicationInfo Create()
        {
            return new BaseApplicationInfo();
        }
    }
}
