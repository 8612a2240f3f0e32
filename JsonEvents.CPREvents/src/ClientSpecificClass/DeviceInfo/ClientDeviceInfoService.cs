/*
 * Factory that returns a new ClientDeviceInformation on each call, typed as
 * IClientDeviceInformation.
 */
using JsonEvents.CPREvents.ClientSpecificClass.Abstractions;

namespace JsonEvents.CPREvents.ClientSpecificClass.DeviceInfo
{
    public static class ClientDeviceInfoService
    {
        public static IClientDeviceInformation Create()
        {
            return new ClientDeviceInformation();
        }
    }
}
