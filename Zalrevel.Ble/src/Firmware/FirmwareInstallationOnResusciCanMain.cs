namespace Zalrevel.Ble.Firmware
{
    /// <summary>
    /// Firmware update of the main CAN board of a Resusci manikin; it runs as every firmware installation does (see FirmwareInstallation.RunAsync).
    /// </summary>
    public class FirmwareInstallationOnResusciCanMain : FirmwareInstallation
    {
        public FirmwareInstallationOnResusciCanMain(string deviceId, FirmwarePackage firmwarePackage) : base(deviceId, firmwarePackage)
        {
        }

        public FirmwareInstallationOnResusciCanMain(FirmwareModule firmwareModule) : this(firmwareModule.DeviceId, firmwareModule.UpdatePackage)
        {
        }
    }
}
