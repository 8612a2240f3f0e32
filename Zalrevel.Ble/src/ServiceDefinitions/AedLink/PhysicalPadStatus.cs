/*
 * A read-only characteristic value. FromByteArray takes the pads status enum and then a signal
 * strength byte, in that order, from the start of the array.
 */
using Zalrevel.Ble.CharacteristicAccess;
using Zalrevel.Helpers;

namespace Zalrevel.Ble.ServiceDefinitions.AedLink
{
    public class PhysicalPadStatus : IPredefinedReadableCharacteristicObject
    {
        public PadsStatus PadsStatus { get; set; }
        public byte SignalStrength { get; set; }
        
        public void FromByteArray(byte[] byteArray)
        {
            var position = 0;
            PadsStatus = byteArray.ToEnum<PadsStatus>(ref position);
            SignalStrength = byteArray.ToByte(ref position);
        }
    }
}
