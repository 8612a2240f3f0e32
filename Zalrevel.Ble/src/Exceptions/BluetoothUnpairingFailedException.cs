using System;

using Zalrevel.Ble.Firmware;

namespace Zalrevel.Ble.Exceptions {

    /// <summary>
    /// Derives directly from Exception, so catch blocks that only catch ZalrevelBleException will
    /// not catch it.
    /// </summary>
    public class BluetoothUnpairingFailedException : Exception {

        public BluetoothUnpairingFailedException(
            string deviceBluetoothAddress,
            Exception exception
            )
            : base(
                message: $"Bluetooth unpairing failed for device '{deviceBluetoothAddress}'",
                innerException: exception
            ) {
            
        }
    }

}
