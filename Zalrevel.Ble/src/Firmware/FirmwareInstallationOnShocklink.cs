namespace Zalrevel.Ble.Firmware
{
    /// <summary>
    /// Firmware update of the ShockLink; it runs as every firmware installation does (see FirmwareInstallation.RunAsync).
    /// </summary>
    public class FirmwareInstallationOnShocklink : FirmwareInstallation
    {
        public FirmwareInstallationOnShocklink(string deviceId, FirmwarePackage firmwarePackage) : base(deviceId, firmwarePackage)
        {
        }

        public FirmwareInstallationOnShocklink(FirmwareModule firmwareModule) : this(firmwareModule.DeviceId, firmwareModule.UpdatePackage)
        {
        }
    }
}
