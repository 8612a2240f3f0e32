/*
 * Exception for a failed subscription to a characteristic's notifications; both constructors build
 * the message from the characteristic's string form and keep the characteristic for handlers to
 * inspect.
 */
using System;

namespace Zalrevel.Ble.Exceptions {

    public class BluetoothCharacteristicSubscribeException : ZalrevelBleException {

        public Characteristic Characteristic { get; }

        public BluetoothCharacteristicSubscribeException(Characteristic characteristic, Exception innerException)
            : base(
                message: $"Failed to subscribe to notification from {characteristic}",
                innerException: innerException
            ) {
            
            this.Characteristic = characteristic;
        }

        /// <summary>
        /// Appends the caller's detail after a colon, so "timeout" ends up after " : "; the inner
        /// exception is optional here, unlike the first constructor.
        /// </summary>
        public BluetoothCharacteristicSubscribeException(Characteristic characteristic, string message, Exception innerException = null)
            : base(
                message: $"Failed to subscribe to notification from {characteristic} : {message}",
                innerException: innerException
            ) {
            
            this.Characteristic = characteristic;
        }
    }

}
