/*
 * Bootloader request command that carries one state value as its parameter and shows that state
 * when printed.
 */
using Zalrevel.Helpers;

namespace Zalrevel.Ble.ServiceDefinitions
{
    public class CprMeterCommandBootloaderRequest : CprMeterCommand
    {
        public override CprMeterMessageId MessageId => CprMeterMessageId.CPRM_BLE_COMMAND_BL_REQUEST;
        public CprMeterCommandBootloaderRequestState State { get; }
        public CprMeterCommandBootloaderRequest(CprMeterCommandBootloaderRequestState state)
        {
            State = state;
        }

        /// <summary>
        /// State is cast to byte and passed through the builder on each read, so a state whose
        /// numeric value is 3 is appended as 0x03.
        /// </summary>
        public override byte[] Parameters => new ByteArrayBuilder().Append((byte)State).ToByteArray();
        public override string ToString()
        {
            return $"{MessageId} | {SequenceNumber} | {State}";
        }
    }
}
