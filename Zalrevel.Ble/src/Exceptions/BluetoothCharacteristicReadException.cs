/*
 * Exception raised when reading a Bluetooth characteristic fails. It keeps the characteristic
 * involved and builds its message from that characteristic's string form.
 */
using System;
using Zalrevel.Helpers;

namespace Zalrevel.Ble.Exceptions
{
    public class BluetoothCharacteristicReadException : ZalrevelBleException
    {
        public Characteristic Characteristic { get; }
        public BluetoothCharacteristicReadException(Characteristic characteristic, Exception innerException) : base($"Failed to read from {characteristic}", innerException) { this.Characteristic = characteristic; }
        /// <summary>
        /// Leaves Characteristic null; only the other two constructors set it.
        /// </summary>
        public BluetoothCharacteristicReadException(string message, Exception innerException) : base(message, innerException) { }
        /// <summary>
        /// innerException defaults to null, so a failure can be reported with only a message.
        /// </summary>
        public BluetoothCharacteristicReadException(Characteristic characteristic, string message, Exception innerException = default) : base($"Failed to read from {characteristic} : {message}", innerException) { this.Characteristic = characteristic; }
    }
}
