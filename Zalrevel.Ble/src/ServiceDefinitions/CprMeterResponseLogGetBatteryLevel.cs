/*
 * A typed CPRmeter response that reads the battery charge from the parameter byte at offset 0.
 */
using Zalrevel.Helpers;

namespace Zalrevel.Ble.ServiceDefinitions
{
    public class CprMeterResponseLogGetBatteryLevel : CprMeterResponse
    {
        /// <summary>
        /// Remaining charge in percent.
        /// </summary>
        public byte BatteryLevel => Parameters.ToByte(0);

        /// <summary>
        /// A level of 87 ends the text in "87 %".
        /// </summary>
        public override string ToString() => $"{MessageId} | {SequenceNumber} | {BatteryLevel} %";
    }
}
