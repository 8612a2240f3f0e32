/*
 * File-transfer block re-request; it overrides only MessageId, inheriting everything else from
 * CprMeterCommand.
 */
namespace Zalrevel.Ble.ServiceDefinitions
{
    public class CprMeterCommandFileTransferReRequestBlock : CprMeterCommand
    {
        public override CprMeterMessageId MessageId => CprMeterMessageId.CPRM_BLE_COMMAND_FT_RE_REQUEST_BLOCK;
    }
}
