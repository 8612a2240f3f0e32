/*
 * Log reset-CD-sequence-buffer command; it overrides only MessageId, inheriting everything else
 * from CprMeterCommand.
 */
namespace Zalrevel.Ble.ServiceDefinitions
{
    public class CprMeterCommandLogResetCdSeqBuf : CprMeterCommand
    {
        public override CprMeterMessageId MessageId => CprMeterMessageId.CPRM_BLE_COMMAND_LG_RESET_CD_SEQ_BUF;
    }
}
