/*
 * Device-information serial-number query; it overrides only MessageId, inheriting everything else.
 */
namespace Zalrevel.Ble.ServiceDefinitions
{
    public class CprMeterCommandDeviceInformationSerialNumber : CprMeterCommand
    {
        public override CprMeterMessageId MessageId => CprMeterMessageId.CPRM_BLE_COMMAND_DI_SERIAL_NUMBER;
    }
}
