/*
 * Exception raised when a CprMeter2 device fails to reappear as a DFU target during an upgrade.
 */
using System;

namespace Zalrevel.Ble.Exceptions
{
    public class CprMeter2DfuUpgradeFailedToRebootAsDfuTargException : ZalrevelBleException
    {
        /// <summary>
        /// Chains to the message overload with a fixed text telling the user to reboot and retry.
        /// </summary>
        public CprMeter2DfuUpgradeFailedToRebootAsDfuTargException() : this("DfuTarg didn't appear in time! This is a known issue with CprMeter2 devices. Reboot the device and try again.") { }
        public CprMeter2DfuUpgradeFailedToRebootAsDfuTargException(string message) : base(message) { }
        public CprMeter2DfuUpgradeFailedToRebootAsDfuTargException(string message, Exception innerException) : base(message, innerException) { }
    }
}
