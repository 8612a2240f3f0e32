/*
 * Debug-console command for an incomplete chunk; the supplied bytes go out as its parameters
 * unchanged.
 */
namespace Zalrevel.Ble.ServiceDefinitions
{
    public class CprMeterCommandDebugConsoleIncomplete : CprMeterCommand
    {
        public override CprMeterMessageId MessageId => CprMeterMessageId.CPRM_BLE_COMMAND_CN_INCOMPLETE;
        public byte[] Payload { get; }
        public CprMeterCommandDebugConsoleIncomplete(byte[] payload)
        {
            Payload = payload;
        }
        /// <summary>
        /// Hands back the Payload array itself, not a copy.
        /// </summary>
        public override byte[] Parameters => Payload;
    }
}
