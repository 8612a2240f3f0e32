/*
 * Log format-if-corrupt command; it overrides only MessageId, inheriting everything else from
 * CprMeterCommand.
 */
namespace Zalrevel.Ble.ServiceDefinitions
{
    public class CprMeterCommandLogFormatIfCorrupt : CprMeterCommand
    {
        public override CprMeterMessageId MessageId => CprMeterMessageId.CPRM_BLE_COMMAND_LG_FORMAT_IF_CORRUPT;
    }
}
