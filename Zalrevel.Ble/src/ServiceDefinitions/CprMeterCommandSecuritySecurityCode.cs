/*
 * Sends the security-code command with a fixed sixteen-byte parameter block, so the full message
 * content is eighteen bytes.
 */
namespace Zalrevel.Ble.ServiceDefinitions
{
    public class CprMeterCommandSecuritySecurityCode : CprMeterCommand
    {
        public override byte[] Parameters => new byte[]
        {
            0x00, 0x00, 0x00, 0x00, 0x00, 0x00, 0x00, 0x00, 0x00, 0x00, 0x00, 0x00, 0x00, 0x00, 0x00, 0x00
        };
        
        public override CprMeterMessageId MessageId => CprMeterMessageId.CPRM_BLE_COMMAND_SC_SECURITY_CODE;
    }
}
