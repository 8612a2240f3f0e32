/*
 * Bootloader Nordic command; it overrides only MessageId, inheriting everything else.
 */
namespace Zalrevel.Ble.ServiceDefinitions
{
    public class CprMeterCommandBootloaderNordic : CprMeterCommand
    {
        public override CprMeterMessageId MessageId => CprMeterMessageId.CPRM_BLE_COMMAND_BL_NORDIC;
    }
}
