/*
 * Exception for a failed bond removal around a firmware upgrade; its message carries only the
 * device's Bluetooth address.
 */
namespace Zalrevel.Ble.Exceptions {
    public class CprMeter2DfuUpgradeFailedToRemoveBluetoothBondingException : ZalrevelBleException {

        public CprMeter2DfuUpgradeFailedToRemoveBluetoothBondingException(string bluetoothAddress)
            : base(
                $"Failed to remove bluetooth-bond from CprMeter2 '{bluetoothAddress}'."
            ) {
        }

    }

}
