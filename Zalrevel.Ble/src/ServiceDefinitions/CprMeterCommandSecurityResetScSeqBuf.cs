/*
 * This is a parameterless command, so its message content is just the ID byte and the sequence
 * number.
 */
namespace Zalrevel.Ble.ServiceDefinitions
{
    public class CprMeterCommandSecurityResetScSeqBuf : CprMeterCommand
    {
        public override CprMeterMessageId MessageId => CprMeterMessageId.CPRM_BLE_COMMAND_SC_RESET_SC_SEQ_BUF;
        
    }
}
