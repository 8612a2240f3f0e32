using System;
using System.Threading.Tasks;
using Zalrevel.Ble.Constants.Enums;
using Zalrevel.Helpers;
using Zalrevel.Helpers.Logging;

namespace Zalrevel.Ble.Maintenance
{
    /// <summary>
    /// Work a device needs before normal use, such as leaving DFU mode or reinstalling firmware.
    /// Each operation registers itself with MaintenanceManager and can be found again by its Id.
    /// </summary>
    public abstract class MaintenanceOperation : BindableObject, ILoggableObject
    {
        protected MaintenanceOperation(string deviceId)
        {
            DeviceId = deviceId;
            Id = MaintenanceManager.RegisterMaintenanceOperation(this);
        }

        public Guid Id { get; }

        public string DeviceId { get; }

        public MaintenanceOperationState State
        {
            get => GetValue(MaintenanceOperationState.Pending);
            protected set
            {
                if (SetValue(value))
                {
                    this.Info($"State = {value}", "Maintenance");
                }
            }
        }

        /// <summary>
        /// From 0 to 1.
        /// </summary>
        public double Progress
        {
            get => GetValue(0.0);
            protected set => SetValue(value);
        }

        public string ErrorMessage
        {
            get => GetValue<string>(null);
            private set => SetValue(value);
        }

        public BluetoothStatus ErrorStatus
        {
            get => GetValue(BluetoothStatus.Success);
            private set => SetValue(value);
        }

        /// <summary>
        /// Records the failure and moves the operation to its Error end state.
        /// </summary>
        protected void OnError(string errorMessage, BluetoothStatus status)
        {
            this.Error($"{errorMessage} ({status})", "Maintenance");
            ErrorMessage = errorMessage;
            ErrorStatus = status;
            State = MaintenanceOperationState.Error;
        }

        public abstract Task RunAsync();
    }
}
