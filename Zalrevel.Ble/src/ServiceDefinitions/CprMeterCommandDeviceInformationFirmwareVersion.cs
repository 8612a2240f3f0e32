/*
 * Device-information firmware-version query; it overrides only MessageId, inheriting everything
 * else.
 */
namespace Zalrevel.Ble.ServiceDefinitions
{
    public class CprMeterCommandDeviceInformationFirmwareVersion : CprMeterCommand
    {
        public override CprMeterMessageId MessageId => CprMeterMessageId.CPRM_BLE_COMMAND_DI_FIRMWARE_VERSION;
    }
}
