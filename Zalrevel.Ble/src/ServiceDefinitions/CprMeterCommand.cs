/*
 * Base for outgoing meter commands; subclasses replace the unknown-command message ID.
 */
namespace Zalrevel.Ble.ServiceDefinitions
{
    public class CprMeterCommand : CprMeterMessage
    {
        public override CprMeterMessageId MessageId => CprMeterMessageId.CPRM_BLE_COMMAND_UNKNOWN;
    }
}
