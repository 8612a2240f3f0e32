/*
 * Debug-console command for a complete chunk; the supplied bytes go out as its parameters
 * unchanged.
 */
namespace Zalrevel.Ble.ServiceDefinitions
{
    public class CprMeterCommandDebugConsoleComplete : CprMeterCommand
    {
        public override CprMeterMessageId MessageId => CprMeterMessageId.CPRM_BLE_COMMAND_CN_COMPLETE;
        public byte[] Payload { get; }
        public CprMeterCommandDebugConsoleComplete(byte[] payload)
        {
            Payload = payload;
        }
        /// <summary>
        /// Hands back the Payload array itself, not a copy.
        /// </summary>
        public override byte[] Parameters => Payload;
    }
}
