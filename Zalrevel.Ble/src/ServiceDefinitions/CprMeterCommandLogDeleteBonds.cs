/*
 * Log delete-bonds command; it overrides only MessageId, inheriting everything else.
 */
namespace Zalrevel.Ble.ServiceDefinitions
{
    public class CprMeterCommandLogDeleteBonds : CprMeterCommand
    {
        public override CprMeterMessageId MessageId => CprMeterMessageId.CPRM_BLE_COMMAND_LG_DELETE_BONDS;
    }
}
