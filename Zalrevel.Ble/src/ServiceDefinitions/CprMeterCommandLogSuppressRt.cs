/*
 * Builds the command that turns the meter's real-time data suppression on or off. Its single bool
 * becomes the whole parameter block.
 */
using Zalrevel.Helpers;

namespace Zalrevel.Ble.ServiceDefinitions
{
    public class CprMeterCommandLogSuppressRt : CprMeterCommand
    {
        public override CprMeterMessageId MessageId => CprMeterMessageId.CPRM_BLE_COMMAND_LG_SUPPRESS_RT;

        public bool IsRealTimeDataBlocked { get; }

        public CprMeterCommandLogSuppressRt(bool isRealTimeDataBlocked) => IsRealTimeDataBlocked = isRealTimeDataBlocked;

        /// <summary>
        /// Parameters carry only the flag, encoded by ByteArrayBuilder's bool overload. A new array
        /// is built on every read.
        /// </summary>
        public override byte[] Parameters => new ByteArrayBuilder().Append(IsRealTimeDataBlocked).ToByteArray();
        
        public override string ToString() => $"{MessageId} | {SequenceNumber} | {IsRealTimeDataBlocked}";
    }
}
