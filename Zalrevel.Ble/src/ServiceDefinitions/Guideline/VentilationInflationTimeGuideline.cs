/*
 * Holds a guideline's lower and upper inflation time limits as two 16-bit values. FromByteArray
 * and ToByteArray both keep the lower limit first, and ToString prints the pair as "lower, upper".
 */
using Zalrevel.Ble.CharacteristicAccess;
using Zalrevel.Helpers;

namespace Zalrevel.Ble.ServiceDefinitions.Guideline;

public class VentilationInflationTimeGuideline : IPredefinedReadableCharacteristicObject,IPredefinedWritableCharacteristicObject
{
    public ushort LowerLimit { get; set; }
    public ushort UpperLimit { get; set; }

    public void FromByteArray(byte[] byteArray)
    {
        var position = 0;
        LowerLimit = byteArray.ToUInt16(ref position);
        UpperLimit = byteArray.ToUInt16(ref position);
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
