/*
 * Exception for a failed bond creation before a firmware upgrade; its message carries only the
 * device's Bluetooth address.
 */
namespace Zalrevel.Ble.Exceptions {
    public class CprMeter2DfuUpgradeFailedToCreateBluetoothBondException : ZalrevelBleException {
        
        public CprMeter2DfuUpgradeFailedToCreateBluetoothBondException(string bluetoothAddress) 
            : base(
                $"Failed to create bond to CprMeter2 '{bluetoothAddress}'."
            ) {
        }
            
    }

}
