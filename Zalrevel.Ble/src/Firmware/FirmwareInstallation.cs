/*
 * Installs a firmware package on a device over DFU. Static factories pick a concrete subclass from
 * the device type and, for the Resusci family, from the firmware module type. A caller gets an
 * instance from a factory and awaits RunAsync. RunAsync stages the package to a file, builds a
 * DfuInstallation for it, wires its error, progress and state events into this operation, then
 * starts it and waits on its Task. Property values are held through GetValue and SetValue, and
 * several setters log only when SetValue reports a change.
 */
using Android.OS;
using Zalrevel.Ble.Constants.Enums;
using Zalrevel.Ble.Maintenance;
using Zalrevel.Dfu;
using Zalrevel.Dfu.Enums;
using System;
using System.Collections.Generic;
using System.IO;
using System.Threading.Tasks;
using Zalrevel.Helpers.Logging;
using Zalrevel.Ble.Helpers;

namespace Zalrevel.Ble.Firmware
{
    public abstract class FirmwareInstallation : MaintenanceOperation
    {
        /// <summary>
        /// ShockLink is matched before the families, so its exact type wins. Resusci devices also
        /// need a module type: Unknown and CanModule both yield null, and so does any device type
        /// that matches no branch. An undefined enum value throws, so callers must handle a null
        /// result.
        /// </summary>
        public static FirmwareInstallation ForSpecificDeviceAndFirmwarePackage(Abstraction.IDevice device, FirmwarePackage firmwarePackage, FirmwareModuleType firmwareModuleType = FirmwareModuleType.Unknown)
        {
            if (device.DeviceType == ZalrevelDeviceType.ShockLink)
            {
                return new FirmwareInstallationOnShocklink(device.Id, firmwarePackage);
            }

            if (ZalrevelDeviceTypes.LittleFamily.Contains(device.DeviceType))
            {
                return new FirmwareInstallationOnLittle(device.Id, firmwarePackage);
            }

            if (ZalrevelDeviceTypes.CprMeterFamily.Contains(device.DeviceType))
            {
                return new FirmwareInstallationOnCprMeter(device.Id, firmwarePackage);
            }

            if (ZalrevelDeviceTypes.ResusciFamily.Contains(device.DeviceType))
            {
                switch (firmwareModuleType)
                {
                    case FirmwareModuleType.Unknown:
                        break;
                    case FirmwareModuleType.Main:
                        return new FirmwareInstallationOnResusciMain(device.Id, firmwarePackage);
                    case FirmwareModuleType.CanMain:
                        return new FirmwareInstallationOnResusciCanMain(device.Id, firmwarePackage);
                    case FirmwareModuleType.CanModule:
                        return null;
                    default:
                        throw new ArgumentOutOfRangeException(nameof(firmwareModuleType));
                }
            }

            return null;
        }
        /// <summary>
        /// This is the same dispatch as above, driven by the module's own device type. It matches
        /// CprMeter2 alone rather than the whole CprMeter family. Unlike the device factory, it
        /// returns an installation for CanModule.
        /// </summary>
        public static FirmwareInstallation ForModule(FirmwareModule firmwareModule)
        {
            if (firmwareModule.DeviceType == ZalrevelDeviceType.ShockLink)
            {
                return new FirmwareInstallationOnShocklink(firmwareModule);
            }

            if (firmwareModule.DeviceType == ZalrevelDeviceType.CprMeter2)
            {
                return new FirmwareInstallationOnCprMeter(firmwareModule);
            }

            if (ZalrevelDeviceTypes.LittleFamily.Contains(firmwareModule.DeviceType))
            {
                return new FirmwareInstallationOnLittle(firmwareModule);
            }

            if (ZalrevelDeviceTypes.ResusciFamily.Contains(firmwareModule.DeviceType))
            {
                switch (firmwareModule.FirmwareModuleType)
                {
                    case FirmwareModuleType.Unknown:
                        break;
                    case FirmwareModuleType.Main:
                        return new FirmwareInstallationOnResusciMain(firmwareModule);
                    case FirmwareModuleType.CanMain:
                        return new FirmwareInstallationOnResusciCanMain(firmwareModule);
                    case FirmwareModuleType.CanModule:
                        return new FirmwareInstallationOnResusciCanModule(firmwareModule);
                    default:
                        throw new ArgumentOutOfRangeException();
                }
            }

            return null;
        }

        public FirmwarePackage AppFirmwarePackage
        {
            get => GetValue<FirmwarePackage>();
            private set
            {
                if (SetValue(value))
                {
                    this.Info($"AppFirmwarePackage = {value}", "FirmwarePackages");
                }
            }
        }
        public FileInfo FirmwarePackageFileInfo
        {
            get => GetValue<FileInfo>();
            protected set
            {
                if (SetValue(value))
                {
                    this.Info($"FirmwarePackageFileInfo = {value}", "FirmwarePackages");
                }
            }
        }
        public DfuInstallation DfuInstallation
        {
            get => GetValue<DfuInstallation>();
            protected set => SetValue(value);
        }
        /// <summary>
        /// In this base class the value is only meaningful after RunAsync has assigned
        /// DfuInstallation.
        /// </summary>
        public virtual Task Task => DfuInstallation.Task;

        protected FirmwareInstallation(string deviceId, FirmwarePackage firmwarePackage) : base(deviceId)
        {
            // These Android model strings are compared with Build.Model in GetDfuInstallation. A
            // matching model gets a packet receipt notification value of 1 instead of 6.
            PacketReceiptNotificationParameterModels = new List<string>
            {
                "ANE-LX1",
                "MAR-LX1A",
                "SNE-LX1",
                "FIG-LX1",
                "RNE-L21",
                "PRA-LX1",
                "JDN2-W09",
                "CMR-W09",
            };
            AppFirmwarePackage = firmwarePackage;
        }
        protected readonly List<string> PacketReceiptNotificationParameterModels;


        public DfuError DfuError
        {
            get => GetValue<DfuError>();
            set
            {
                if (SetValue(value))
                {
                    this.Warn($"DfuError = {value}", "FirmwareInstallation");
                }
            }
        }
        /// <summary>
        /// Records the library's error code in DfuError, then reports the failure through OnError
        /// with BluetoothStatus.UnknownError. The specific cause is kept only in DfuError.
        /// </summary>
        protected void OnDfuError(string errorMessage, DfuError errorStatusCode)
        {
            DfuError = errorStatusCode;
            OnError(errorMessage, BluetoothStatus.UnknownError);
        }

        protected void OnDfuProgress(double progress)
        {
            Progress = progress;
        }

        public DfuState DfuState
        {
            get => GetValue<DfuState>();
            set
            {
                if (SetValue(value))
                {
                    this.Info($"DfuState = {value} ({(int)value})");
                }
            }
        }
        /// <summary>
        /// Every state is stored. Only Aborted also raises an OperationCancelled error. The method
        /// completes synchronously, and the lambda in RunAsync discards the returned task.
        /// </summary>
        protected Task OnDfuInstallationStateChanged(DfuState dfuState)
        {
            DfuState = dfuState;
            if (dfuState == DfuState.Aborted)
            {
                OnError($"Aborted", BluetoothStatus.OperationCancelled);
            }
            return Task.CompletedTask;
        }

        /// <summary>
        /// This overload targets this operation's own DeviceId.
        /// </summary>
        protected DfuInstallation GetDfuInstallation(string filePath)
        {
            return GetDfuInstallation(DeviceId, filePath);
        }

        /// <summary>
        /// Subclasses can override this to configure the installation differently or target another
        /// id.
        /// </summary>
        protected virtual DfuInstallation GetDfuInstallation(string deviceId, string filePath)
        {
            // Example: when Build.Model is one of the listed models the parameter is 1, otherwise
            // it is 6. Notifications are disabled and buttonless secure DFU is enabled for every
            // installation built here.
            var dfuInstallation = new DfuInstallation(deviceId, filePath)
            {
                PacketReceiptNotificationParameter = (ushort)(PacketReceiptNotificationParameterModels.Contains(Build.Model) ? 1 : 6),
                DisableNotification = true,
                EnableUnsafeExperimentalButtonlessServiceInSecureDfu = true,
            };
            return dfuInstallation;
        }

        /// <summary>
        /// Every device type takes its firmware the same way: the package is staged and sent by DFU; the device
        /// restarts into its bootloader through the buttonless DFU service.
        /// </summary>
        public override async Task RunAsync()
        {
            // Staging must finish first, because the DFU installation is built from the staged
            // file's full path.
            FirmwarePackageFileInfo = await AppFirmwarePackage.StageAsync();

            DfuInstallation = GetDfuInstallation(FirmwarePackageFileInfo.FullName);
            // The handlers are attached before Start, so events raised once the transfer begins
            // reach this operation.
            DfuInstallation.ErrorOccured += (_, e) => OnDfuError(e.Message, e.Error);
            DfuInstallation.ProgressChanged += (_, e) => OnDfuProgress(e.Progress);
            DfuInstallation.StateChanged += (_, e) => OnDfuInstallationStateChanged(e);

            // Running is set just before Start, and Done only after the DFU task completes. If
            // that task faults or is cancelled, the exception propagates out of RunAsync and Done
            // is never set.
            State = MaintenanceOperationState.Running;
            this.Info(DfuInstallation.ToDebugString());
            DfuInstallation.Start();
            await DfuInstallation.Task;
            State = MaintenanceOperationState.Done;
        }

        public override string ToString()
        {
            return $"Installation of {AppFirmwarePackage} on {DeviceId}";
        }
    }
}
