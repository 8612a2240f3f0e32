using System.Threading.Tasks;
using Zalrevel.Ble.Helpers;
using Zalrevel.Ble.Maintenance;
using Zalrevel.Helpers.Logging;

namespace Zalrevel.Ble.Firmware
{
    /// <summary>
    /// Firmware update of the CPRmeter 2: the package is staged and sent by DFU; the device restarts into
    /// its bootloader through the buttonless DFU service.
    /// </summary>
    public class FirmwareInstallationOnCprMeter : FirmwareInstallation
    {
        public FirmwareInstallationOnCprMeter(string deviceId, FirmwarePackage firmwarePackage) : base(deviceId, firmwarePackage)
        {
        }

        public FirmwareInstallationOnCprMeter(FirmwareModule firmwareModule) : this(firmwareModule.DeviceId, firmwareModule.UpdatePackage)
        {
        }

        public override async Task RunAsync()
        {
            FirmwarePackageFileInfo = await AppFirmwarePackage.StageAsync();

            DfuInstallation = GetDfuInstallation(FirmwarePackageFileInfo.FullName);
            DfuInstallation.ErrorOccured += (_, e) => OnDfuError(e.Message, e.Error);
            DfuInstallation.ProgressChanged += (_, e) => OnDfuProgress(e.Progress);
            DfuInstallation.StateChanged += (_, e) => OnDfuInstallationStateChanged(e);

            State = MaintenanceOperationState.Running;
            this.Info(DfuInstallation.ToDebugString());
            DfuInstallation.Start();
            await DfuInstallation.Task;
            State = MaintenanceOperationState.Done;
        }
    }
}
