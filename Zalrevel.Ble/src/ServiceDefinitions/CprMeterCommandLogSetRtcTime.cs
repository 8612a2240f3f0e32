/*
 * Builds the command that sets the meter's log clock. It packs the date and time fields of a
 * DateTime into the parameter bytes that follow the ID and sequence bytes.
 */
using System;
using Zalrevel.Helpers;

namespace Zalrevel.Ble.ServiceDefinitions
{
    public class CprMeterCommandLogSetRtcTime : CprMeterCommand
    {
        public override CprMeterMessageId MessageId => CprMeterMessageId.CPRM_BLE_COMMAND_LG_SET_RTC_TIME;

        public DateTime RtcTime { get; }

        public CprMeterCommandLogSetRtcTime(DateTime rtcTime) => RtcTime = rtcTime;

        /// <summary>
        /// Packs the year as a ushort and then one byte each for month, day, hour, minute and
        /// second, with no time-zone conversion. Milliseconds and DateTimeKind are dropped.
        /// </summary>
        public override byte[] Parameters => new ByteArrayBuilder()
            .Append((ushort)RtcTime.Year)
            .Append((byte)RtcTime.Month)
            .Append((byte)RtcTime.Day)
            .Append((byte)RtcTime.Hour)
            .Append((byte)RtcTime.Minute)
            .Append((byte)RtcTime.Second)
            .ToByteArray();

        /// <summary>
        /// The "U" format converts to universal time only for this text, so the logged value can
        /// differ from the fields actually sent.
        /// </summary>
        public override string ToString() => $"{MessageId} | {SequenceNumber} | {RtcTime:U}";
    }
}
