/*
 * File-transfer request for a given number of blocks; the count is both the only parameter and
 * part of the printed form.
 */
using Zalrevel.Helpers;

namespace Zalrevel.Ble.ServiceDefinitions
{
    public class CprMeterCommandFileTransferRequestBlock : CprMeterCommand
    {
        public override CprMeterMessageId MessageId => CprMeterMessageId.CPRM_BLE_COMMAND_FT_REQUEST_BLOCK;
        public ushort NumberOfBlocksToTransfer { get; }
        public CprMeterCommandFileTransferRequestBlock(ushort numberOfBlocksToTransfer)
        {
            NumberOfBlocksToTransfer = numberOfBlocksToTransfer;
        }
        /// <summary>
        /// The count goes through the builder's ushort Append overload, so its byte width and order
        /// follow that overload; values range from 0 to 65535.
        /// </summary>
        public override byte[] Parameters => new ByteArrayBuilder().Append(NumberOfBlocksToTransfer).ToByteArray();
        public override string ToString()
        {
            // For a count of 12 this prints the id, the sequence number and then "12 blocks".
            return $"{MessageId} | {SequenceNumber} | {NumberOfBlocksToTransfer} blocks";
        }
    }
}
