/*
 * Bootloader packet command whose caller-supplied bytes become its parameters unchanged.
 */
namespace Zalrevel.Ble.ServiceDefinitions
{
    public class CprMeterCommandBootloaderPacket : CprMeterCommand
    {
        public override CprMeterMessageId MessageId => CprMeterMessageId.CPRM_BLE_COMMAND_BL_PACKET;
        public byte[] Payload { get; }
        public CprMeterCommandBootloaderPacket(byte[] payload)
        {
            Payload = payload;
        }
        /// <summary>
        /// Returns the same array reference held in Payload, not a copy, so a caller changing that
        /// array afterwards changes Parameters too.
        /// </summary>
        public override byte[] Parameters => Payload;
    }
}
