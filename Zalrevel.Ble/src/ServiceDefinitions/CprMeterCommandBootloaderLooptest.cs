/*
 * Bootloader loop-test command; it overrides only MessageId, inheriting everything else.
 */
namespace Zalrevel.Ble.ServiceDefinitions
{
    public class CprMeterCommandBootloaderLooptest : CprMeterCommand
    {
        public override CprMeterMessageId MessageId => CprMeterMessageId.CPRM_BLE_COMMAND_BL_LOOPTEST;
    }
}
