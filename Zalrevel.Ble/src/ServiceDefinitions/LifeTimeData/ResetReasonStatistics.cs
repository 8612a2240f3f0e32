/*
 * Decodes five 16-bit reset counters, in this order: watchdog timeout, power-on, pin, software and
 * brown-out. They come from a ten-byte payload, and each FromByteArray call overwrites all five.
 */
using Zalrevel.Ble.CharacteristicAccess;
using Zalrevel.Helpers;

namespace Zalrevel.Ble.ServiceDefinitions.LifeTimeData
{
    public class ResetReasonStatistics : IPredefinedReadableCharacteristicObject
    {
        public ushort WatchdogTimeoutCounter { get; set; }
        public ushort PowerOnResetCounter { get; set; }
        public ushort PinResetCounter { get; set; }
        public ushort SoftwareResetCounter { get; set; }
        public ushort BrownOutResetCounter { get; set; }

        public void FromByteArray(byte[] byteArray)
        {
            var offset = 0;
            WatchdogTimeoutCounter = byteArray.ToUInt16(ref offset);
            PowerOnResetCounter = byteArray.ToUInt16(ref offset);
            PinResetCounter = byteArray.ToUInt16(ref offset);
            SoftwareResetCounter = byteArray.ToUInt16(ref offset);
            BrownOutResetCounter = byteArray.ToUInt16(ref offset);
        }
    }
}
