/*
 * Raised when Bluetooth could not be switched on automatically; it derives directly from
 * Exception, so handlers catching only ZalrevelBleException miss it.
 */
using System;

using Zalrevel.Ble.Firmware;

namespace Zalrevel.Ble.Exceptions {

    public sealed class BluetoothCannotBeTurnedOnAutomaticallyException : Exception {

        public BluetoothCannotBeTurnedOnAutomaticallyException(Exception innerException = null)
            : base(
                message: $"Failed to turn on Bluetooth automatically - Try to manually turn-on Bluetooth yourself!",
                innerException: innerException
            ) {

        }
    }

}
