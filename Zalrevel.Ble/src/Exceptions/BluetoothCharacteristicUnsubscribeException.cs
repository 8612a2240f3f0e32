/*
 * Exception for a failed unsubscription from a characteristic's notifications; both constructors
 * build the message from the characteristic's string form and keep the characteristic for handlers
 * to inspect.
 */
using System;

namespace Zalrevel.Ble.Exceptions {

    public class BluetoothCharacteristicUnsubscribeException : ZalrevelBleException {

        public Characteristic Characteristic { get; }

        public BluetoothCharacteristicUnsubscribeException(Characteristic characteristic, Exception innerException)
            : base(
                message: $"Failed to unsubscribe from notification from {characteristic}",
                innerException: innerException
            ) {
            
            this.Characteristic = characteristic;
        }

        /// <summary>
        /// Appends the caller's detail after a colon, so "timeout" ends up after " : "; the inner
        /// exception is optional here, unlike the first constructor.
        /// </summary>
        public BluetoothCharacteristicUnsubscribeException(Characteristic characteristic, string message, Exception innerException = null)
            : base(
                message: $"Failed to unsubscribe from notification from {characteristic} : {message}",
                innerException: innerException
            ) {
            
            this.Characteristic = characteristic;
        }
    }

}
