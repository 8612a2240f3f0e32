/*
 * Holds a guideline's lower and upper ventilation rate limits as single bytes, stored as given
 * without comparing them. Both conversions keep the lower limit first, and ToString prints the
 * pair as "lower, upper".
 */
using Zalrevel.Ble.CharacteristicAccess;
using Zalrevel.Helpers;

namespace Zalrevel.Ble.ServiceDefinitions.Guideline;

public class VentilationRateGuideline : IPredefinedReadableCharacteristicObject,IPredefinedWritableCharacteristicObject
{
    public byte LowerLimit { get; set; }
    public byte UpperLimit { get; set; }

    public void FromByteArray(byte[] byteArray)
    {
        var position = 0;
        LowerLimit = byteArray.ToByte(ref position);
        UpperLimit = byteArray.ToByte(ref position);
    }

    public byte[] ToByteArray()
    {
        return new ByteArrayBuilder()
            .Append(LowerLimit)
            .Append(UpperLimit)
            .ToByteArray();
    }

    public override string ToString()
    {
        return $"{LowerLimit}, {UpperLimit}";
    }
}
