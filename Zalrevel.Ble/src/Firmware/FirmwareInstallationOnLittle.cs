namespace Zalrevel.Ble.Firmware
{
    /// <summary>
    /// Firmware update of Little manikins; it runs as every firmware installation does (see FirmwareInstallation.RunAsync).
    /// </summary>
    public class FirmwareInstallationOnLittle : FirmwareInstallation
    {
        public FirmwareInstallationOnLittle(string deviceId, FirmwarePackage firmwarePackage) : base(deviceId, firmwarePackage)
        {
        }

        public FirmwareInstallationOnLittle(FirmwareModule firmwareModule) : this(firmwareModule.DeviceId, firmwareModule.UpdatePackage)
        {
        }
    }
}
