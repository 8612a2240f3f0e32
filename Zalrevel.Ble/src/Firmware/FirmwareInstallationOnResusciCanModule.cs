/*
 * Updates the application and the CAN library of one CAN module on a device, as two DFU passes.
 * RunAsync connects to the device and stages both packages to files. It then builds one
 * DfuInstallation per file and wires both to the same three handlers. The library is installed
 * first, then the device is reconnected and authenticated, then the application is installed.
 * Progress is the mean of the two installations, and Task completes only when both installation
 * tasks have completed.
 */
using System;
using System.IO;
using System.Threading.Tasks;
using Zalrevel.Ble.Exceptions;
using Zalrevel.Ble.Maintenance;
using Zalrevel.Ble.ServiceDefinitions;
using Zalrevel.Ble.Helpers;
using Zalrevel.Dfu;
using Zalrevel.Dfu.EventArgs;
using Zalrevel.Dfu.Enums;
using Zalrevel.Helpers.Logging;

namespace Zalrevel.Ble.Firmware
{
    public class FirmwareInstallationOnResusciCanModule : FirmwareInstallation
    {
        public FirmwarePackage LibFirmwarePackage
        {
            get => GetValue<FirmwarePackage>();
            set => SetValue(value);
        }

        public FileInfo FirmwarePackageFileInfoForCanLib
        {
            get => GetValue<FileInfo>();
            protected set
            {
                if (SetValue(value))
                    this.Info($"FirmwarePackageFileInfoForCanLib = {value}");
            }
        }

        public DfuInstallation DfuInstallationForCanLib
        {
            get => GetValue<DfuInstallation>();
            protected set => SetValue(value);
        }

        public CanModuleNodeId CanModuleNodeId
        {
            get => GetValue(default(CanModuleNodeId));
            protected set
            {
                if (SetValue(value))
                    this.Info($"CanModuleNodeId = {value}");
            }
        }

        public CanModuleApplicationId CanModuleApplicationId
        {
            get => GetValue(default(CanModuleApplicationId));
            protected set
            {
                if (SetValue(value))
                    this.Info($"CanModuleApplicationId = {value}");
            }
        }

        public CanModuleCanLibId CanModuleCanLibId
        {
            get => GetValue(default(CanModuleCanLibId));
            protected set
            {
                if (SetValue(value))
                    this.Info($"CanModuleCanLibId = {value}");
            }
        }

        /// <summary>
        /// Reads both installation properties, so both must have been created by RunAsync before
        /// this is awaited.
        /// </summary>
        public override Task Task => Task.WhenAll(DfuInstallationForCanLib.Task, DfuInstallation.Task);

        /// <summary>
        /// The application package goes to the base class as AppFirmwarePackage; the library
        /// package is kept here. The node id is used in both EnterDfuModeAsync calls and in
        /// ToString.
        /// </summary>
        public FirmwareInstallationOnResusciCanModule(string deviceId,
                                                      CanModuleNodeId canModuleNodeId,
                                                      CanModuleApplicationId canModuleApplicationId,
                                                      CanModuleCanLibId canModuleCanLibId,
                                                      FirmwarePackage libFirmwarePackage,
                                                      FirmwarePackage appFirmwarePackage)
            : base(deviceId, appFirmwarePackage)
        {
            CanModuleNodeId = canModuleNodeId;
            CanModuleApplicationId = canModuleApplicationId;
            CanModuleCanLibId = canModuleCanLibId;
            LibFirmwarePackage = libFirmwarePackage;
        }

        /// <summary>
        /// Takes its packages from the module's UpdatePackage and LibUpdatePackage. FirmwareModule
        /// returns null for these unless it reports an update available, and for LibUpdatePackage
        /// unless it is a CAN module.
        /// </summary>
        public FirmwareInstallationOnResusciCanModule(FirmwareModule firmwareModule)
            : this(firmwareModule.DeviceId,
                firmwareModule.CanModuleNodeId,
                firmwareModule.CanModuleApplicationId,
                firmwareModule.CanModuleCanLibId,
                firmwareModule.LibUpdatePackage,
                firmwareModule.UpdatePackage)
        {
        }

        public override async Task RunAsync()
        {
            var device = await Scanner.Instance.WaitForDeviceToAppearAsync(DeviceId, 10000);
            await device.ConnectAsync();

            // Install application
            
            FirmwarePackageFileInfo = await AppFirmwarePackage.StageAsync("app.zip");

            // Both installations are created before either transfer starts, so the shared
            // ProgressChanged handler can read the Progress of both.
            DfuInstallation = GetDfuInstallation(FirmwarePackageFileInfo.FullName);
            DfuInstallation.ErrorOccured += DfuInstallationOnErrorOccured;
            DfuInstallation.ProgressChanged += DfuInstallationOnProgressChanged;
            DfuInstallation.StateChanged += DfuInstallationOnStateChanged;

            // Install lib
            
            FirmwarePackageFileInfoForCanLib = await LibFirmwarePackage.StageAsync("lib.zip");

            DfuInstallationForCanLib = GetDfuInstallation(FirmwarePackageFileInfoForCanLib.FullName);
            DfuInstallationForCanLib.ErrorOccured += DfuInstallationOnErrorOccured;
            DfuInstallationForCanLib.ProgressChanged += DfuInstallationOnProgressChanged;
            DfuInstallationForCanLib.StateChanged += DfuInstallationOnStateChanged;

            // State becomes Running only after both packages have been staged and both
            // installations created.
            State = MaintenanceOperationState.Running;
            
            // The flag is set before each call that switches the module into DFU mode. It is set
            // again before the application-level switch further down.
            device.IgnoreNextUnexpectedDisconnection = true;
            await device.EnterDfuModeAsync(CanModuleNodeId, FirmwareLevel.CanLibrary, true);
            
            // A fixed 2000 ms pause between entering DFU mode and starting the transfer; the
            // application pass uses the same pause.
            await Task.Delay(2000);
            
            this.Info(DfuInstallationForCanLib.ToDebugString());
            // A failed library transfer is logged and rethrown, so RunAsync ends before the
            // application pass is attempted.
            try
            {
                DfuInstallationForCanLib.Start();
                await DfuInstallationForCanLib.Task;
            }
            catch (Exception e)
            {
                this.Error(e);
                throw;
            }
            finally
            {
                // Runs on both success and failure, so scanning is restarted before the wait for
                // the device below or before the exception leaves RunAsync.
                await Scanner.Instance.StopScanningAsync();
                await Scanner.Instance.StartScanningAsync();
            }

            // After updating can lib we need to re-authenticate
            device = await Scanner.Instance.WaitForDeviceToAppearAsync(DeviceId, -1);
            // The device object is replaced by the one from the new wait. A failed connect or
            // authentication throws a plain Exception, and the application is then never
            // installed.
            await device.ConnectAsync();
            if (!device.IsConnected)
                throw new Exception("Failed to connect!");

            await device.AuthenticateIfNeededAsync();
            if (!device.IsAuthenticated)
                throw new Exception("Failed to authenticate!");

            device.IgnoreNextUnexpectedDisconnection = true;
            await device.EnterDfuModeAsync(CanModuleNodeId, FirmwareLevel.CanModuleApplication, true);
            
            await Task.Delay(2000);
            
            // The application pass repeats the library pass, with the same logging, rethrow and
            // scan restart.
            this.Info(DfuInstallation.ToDebugString());
            try
            {
                DfuInstallation.Start();
                await DfuInstallation.Task;
            }
            catch (Exception e)
            {
                this.Error(e);
                throw;
            }
            finally
            {
                await Scanner.Instance.StopScanningAsync();
                await Scanner.Instance.StartScanningAsync();
            }
        }

        /// <summary>
        /// Both installations share this handler and the two below, and none of them looks at
        /// sender. An event from either pass is therefore handled the same way.
        /// </summary>
        private void DfuInstallationOnErrorOccured(object sender, DfuErrorEventArgs e)
        {
            OnDfuError(e.Message, e.Error);
        }

        private void DfuInstallationOnProgressChanged(object sender, DfuProgressChangedEventArgs e)
        {
            // Averages the two installations, whichever one raised the event. If the library
            // reports 100 and the application 0, Progress is 50.
            Progress = (DfuInstallationForCanLib.Progress + DfuInstallation.Progress) / 2d;
        }

        private void DfuInstallationOnStateChanged(object sender, DfuState e)
        {
            // Logs the state name with its numeric value; only Aborted is also reported as an
            // error, with OperationCancelled.
            this.Info($"{e} ({(int) e})");
            if (e == DfuState.Aborted)
                OnError("Aborted", Constants.Enums.BluetoothStatus.OperationCancelled);
        }

        public override string ToString()
        {
            // Prints the node id both by name and as a byte, e.g. the name followed by its number
            // in parentheses.
            return $"Installation on {DeviceId}, {CanModuleNodeId} ({(byte)CanModuleNodeId})";
        }
    }
}
