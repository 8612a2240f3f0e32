/*
 * Exception raised when writing to a characteristic fails. It keeps both the characteristic and
 * the bytes sent, and renders the bytes in its message through ToDebugString.
 */
using System;
using Zalrevel.Helpers;

namespace Zalrevel.Ble.Exceptions
{
    public class BluetoothCharacteristicWriteException : ZalrevelBleException
    {
        public Characteristic Characteristic { get; }
        public byte[] Value { get; }
        public BluetoothCharacteristicWriteException(Characteristic characteristic, byte[] value, Exception innerException) : base($"Failed to write {value.ToDebugString()} on {characteristic}", innerException) { this.Characteristic = characteristic; this.Value = value; }
        /// <summary>
        /// Leaves Characteristic and Value null, so handlers should not assume they are set.
        /// </summary>
        public BluetoothCharacteristicWriteException(string message, Exception innerException) : base(message, innerException) { }
        /// <summary>
        /// Appends the caller's message after a colon, and needs no inner exception.
        /// </summary>
        public BluetoothCharacteristicWriteException(Characteristic characteristic, byte[] value, string message, Exception innerException = default) : base($"Failed to write {value.ToDebugString()} on {characteristic} : {message}", innerException) { this.Characteristic = characteristic; this.Value = value; }
    }
}
