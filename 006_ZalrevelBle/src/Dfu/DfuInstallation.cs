// Stand-in of the firmware-update (DFU) library the BLE library hands a package to: the types it names, with no
// transport, since no device here can take firmware; Start checks the package file and then stops with
// DeviceNotSupported.
using System;
using System.IO;
using System.Threading.Tasks;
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
        /// The package is checked first. The transfer itself needs the Nordic DFU transport of the
        /// phone, which this build does not include, so the update then stops with
        /// DeviceNotSupported.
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
                Fail(DfuError.DeviceNotSupported, $"No DFU transport available to update {DeviceId}");
            }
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
