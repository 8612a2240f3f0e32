namespace Zalrevel.Ble.Firmware
{
    /// <summary>
    /// Firmware update of the main unit of a Resusci manikin; it runs as every firmware installation does (see FirmwareInstallation.RunAsync).
    /// </summary>
    public class FirmwareInstallationOnResusciMain : FirmwareInstallation
    {
        public FirmwareInstallationOnResusciMain(string deviceId, FirmwarePackage firmwarePackage) : base(deviceId, firmwarePackage)
        {
        }

        public FirmwareInstallationOnResusciMain(FirmwareModule firmwareModule) : this(firmwareModule.DeviceId, firmwareModule.UpdatePackage)
        {
        }
    }
}
