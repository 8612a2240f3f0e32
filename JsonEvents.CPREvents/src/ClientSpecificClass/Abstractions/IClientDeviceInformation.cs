/*
 * Contract for reading device identity and hardware facts as strings; ClientDeviceInformation
 * fills it on Android through BaseClientDeviceInfo.
 */
namespace JsonEvents.CPREvents.ClientSpecificClass.Abstractions
{
    public interface IClientDeviceInformation
    {
        string GetMobileDeviceId();
        string GetMobileDeviceMaker();
        string GetMobileDeviceModel();
        string GetMobileDeviceScreenSize();
        string GetMobileDeviceArchitecture();
        string GetMobileDeviceOsVersion();
    }
}
