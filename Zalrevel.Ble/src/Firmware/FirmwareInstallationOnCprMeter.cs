namespace Zalrevel.Ble.Firmware
{
    /// <summary>
    /// Firmware update of the CPRmeter 2; it runs as every firmware installation does (see FirmwareInstallation.RunAsync).
    /// </summary>
    public class FirmwareInstallationOnCprMeter : FirmwareInstallation
    {
        public FirmwareInstallationOnCprMeter(string deviceId, FirmwarePackage firmwarePackage) : base(deviceId, firmwarePackage)
        {
        }

        public FirmwareInstallationOnCprMeter(FirmwareModule firmwareModule) : this(firmwareModule.DeviceId, firmwareModule.UpdatePackage)
        {
        }
    }
}
