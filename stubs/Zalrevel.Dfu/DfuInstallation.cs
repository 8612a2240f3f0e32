// Stand-in of the firmware-update (DFU) library the BLE library hands a package to: the types it names, and a
// transport to the simulated manikin of the Android stand-in instead of the DFU protocol. Start checks the
// package file, finds the manikin of the device id, restarts it into its bootloader, hands it the package and
// waits for its restart, reporting the states and the progress as the library does.
using System;
using System.IO;
using System.Threading.Tasks;
using Android.App;
using Android.Bluetooth;
using Android.Content;
using Zalrevel.Dfu.Enums;
using Zalrevel.Dfu.EventArgs;

namespace Zalrevel.Dfu
{
    /// <summary>
    /// One firmware update of a device from a package file. The optional settings left null keep
    /// the update library's defaults. Task completes when the update ends, and fails with the error
    /// that stopped it.
    /// </summary>
    public class DfuInstallation
    {
        private readonly TaskCompletionSource<bool> _completion = new();

        public DfuInstallation(string deviceId, string filePath)
        {
            DeviceId = deviceId;
            FilePath = filePath;
        }

        public string DeviceId { get; }
        public string FilePath { get; }

        public bool? ForceDfu { get; set; }
        public ushort? PacketReceiptNotificationParameter { get; set; }
        public bool? DisableResume { get; set; }
        public string AlternativeAdvertisingName { get; set; }
        public int? DataObjectPreparationDelay { get; set; }
        public bool? EnableUnsafeExperimentalButtonlessServiceInSecureDfu { get; set; }
        public bool? ForceScanningForNewAddressInLegacyDfu { get; set; }
        public bool? Foreground { get; set; }
        public int? Mtu { get; set; }
        public int? Scope { get; set; }
        public bool? DisableNotification { get; set; }
        public bool? KeepBond { get; set; }
        public bool? RestoreBond { get; set; }
        public int? MbrSize { get; set; }
        public bool? DisableMtuRequest { get; set; }
        public int? NumberOfRetries { get; set; }
        public int? ConnectionTimeout { get; set; }

        public Task Task => _completion.Task;

        /// <summary>
        /// From 0 to 1.
        /// </summary>
        public double Progress { get; private set; }

        public DfuState State { get; private set; }

        public event EventHandler<DfuErrorEventArgs> ErrorOccured;
        public event EventHandler<DfuProgressChangedEventArgs> ProgressChanged;
        public event EventHandler<DfuState> StateChanged;

        /// <summary>
        /// Runs in the background; Task tells the end.
        /// </summary>
        public void Start()
        {
            SetState(DfuState.Connecting);

            if (string.IsNullOrEmpty(FilePath))
            {
                Fail(DfuError.FileNotSpecified, "No firmware package given");
            }
            else if (!File.Exists(FilePath))
            {
                Fail(DfuError.FileInvalid, $"Firmware package {FilePath} not found");
            }
            else
            {
                _ = UpdateAsync(File.ReadAllBytes(FilePath));
            }
        }

        private async Task UpdateAsync(byte[] package)
        {
            var adapter = (Application.Context.GetSystemService(Context.BluetoothService) as BluetoothManager)?.Adapter;
            var manikin = adapter?.FindManikin(DeviceId);
            if (manikin == null || manikin.IsRestarting)
            {
                Fail(DfuError.FailedToConnect, $"{DeviceId} is not in range");
                return;
            }

            SetState(DfuState.Starting);
            SetState(DfuState.EnablingDfuMode);
            if (!manikin.EnterBootloader())
            {
                Fail(DfuError.DeviceNotSupported, $"{DeviceId} has no DFU bootloader");
                return;
            }

            SetState(DfuState.Uploading);
            await manikin.TakeFirmwareAsync(package, progress =>
            {
                Progress = progress;
                ProgressChanged?.Invoke(this, new DfuProgressChangedEventArgs(progress));
            });
            SetState(DfuState.Validating);
            SetState(DfuState.Disconnecting);
            await manikin.RestartAsync();
            SetState(DfuState.Completed);
            _completion.TrySetResult(true);
        }

        private void SetState(DfuState state)
        {
            State = state;
            Events.OnMessage(this, new DfuMessageReceivedEventArgs(DfuLogLevel.Dfu, $"{DeviceId} : {state}"));
            StateChanged?.Invoke(this, state);
        }

        private void Fail(DfuError error, string message)
        {
            var args = new DfuErrorEventArgs(error, message);
            Events.OnError(this, args);
            ErrorOccured?.Invoke(this, args);
            SetState(DfuState.Aborted);
            _completion.TrySetException(new Exception($"{error} : {message}"));
        }

        public override string ToString() => $"DFU of {DeviceId} with {FilePath}";
    }
}
