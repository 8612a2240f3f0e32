/*
 * Refusal to upgrade firmware at low battery; the threshold only feeds the message, so battery 8
 * with the default reads "'8%' <= 10%".
 */
namespace Zalrevel.Ble.Exceptions {
    public class CprMeter2DfuUpgradeDeniedBatteryTooLowException : ZalrevelBleException {

        public CprMeter2DfuUpgradeDeniedBatteryTooLowException(string bluetoothAddress, int batteryLevel, int minBatteryLevelRequired = 10) 
            : base(
                $"CprMeter2 '{bluetoothAddress}' has battery-level '{batteryLevel}%' <= {minBatteryLevelRequired}% which is the minimum allowed - refusing to upgrade the firmware under such circumstances."
            ) {
        }
            
    }

}
