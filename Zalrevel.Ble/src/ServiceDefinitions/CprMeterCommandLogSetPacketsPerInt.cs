/*
 * Command carrying a packets-per-connection-interval value as its single parameter byte, which is
 * also shown when the command is printed.
 */
using Zalrevel.Helpers;

namespace Zalrevel.Ble.ServiceDefinitions
{
    public class CprMeterCommandLogSetPacketsPerInt : CprMeterCommand
    {
        public override CprMeterMessageId MessageId => CprMeterMessageId.CPRM_BLE_COMMAND_LG_SET_PACKETS_PER_INT;
        public byte PacketsPerConnectionInterval { get; }
        public CprMeterCommandLogSetPacketsPerInt(byte packetsPerConnectionInterval)
        {
            PacketsPerConnectionInterval = packetsPerConnectionInterval;
        }
        /// <summary>
        /// Because the property is a byte, the value is already limited to 0–255; it is appended
        /// directly, with no cast or range check here.
        /// </summary>
        public override byte[] Parameters => new ByteArrayBuilder().Append(PacketsPerConnectionInterval).ToByteArray();
        public override string ToString()
        {
            return $"{MessageId} | {SequenceNumber} | {PacketsPerConnectionInterval}";
        }
    }
}
