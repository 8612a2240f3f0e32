/*
 * Log file-system-corrupt query; it overrides only MessageId, inheriting everything else from
 * CprMeterCommand.
 */
namespace Zalrevel.Ble.ServiceDefinitions
{
    public class CprMeterCommandLogGetFileSysCorrupt : CprMeterCommand
    {
        public override CprMeterMessageId MessageId => CprMeterMessageId.CPRM_BLE_COMMAND_LG_GET_FILE_SYS_CORRUPT;
    }
}
