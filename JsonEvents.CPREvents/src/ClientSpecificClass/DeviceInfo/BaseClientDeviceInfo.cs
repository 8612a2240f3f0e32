/*
 * Declares every IClientDeviceInformation method abstract, so a subclass must supply all six
 * readings; ClientDeviceInfoService returns ClientDeviceInformation as that subclass.
 */
using JsonEvents.CPREvents.ClientSpecificClass.Abstractions;

namespace JsonEvents.CPREvents.ClientSpecificClass.DeviceInfo
{
    public abstract class BaseClientDeviceInfo : IClientDeviceInformation
    {
        public abstract string GetMobileDeviceId();
        public abstract string GetMobileDeviceMaker();
        public abstract string GetMobileDeviceModel();
        public abstract string GetMobileDeviceScreenSize();
        public abstract string GetMobileDeviceArchitecture();
        public abstract string GetMobileDeviceOsVersion();
    }
}
