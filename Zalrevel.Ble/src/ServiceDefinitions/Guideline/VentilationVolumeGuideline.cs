/*
 * Holds a guideline's minimum and maximum ventilation volume in millilitres as two 16-bit values.
 * Reading and writing keep the minimum first, and ToString joins them with a comma, so 400 and 600
 * print as "400, 600".
 */
using Zalrevel.Ble.CharacteristicAccess;
using Zalrevel.Helpers;

namespace Zalrevel.Ble.ServiceDefinitions.Guideline;

public class VentilationVolumeGuideline : IPredefinedReadableCharacteristicObject,IPredefinedWritableCharacteristicObject
{
    public ushort MinVentilationVolumeInMl { get; set; }
    public ushort MaxVentilationVolumeInMl { get; set; }

    public void FromByteArray(byte[] byteArray)
    {
        var position = 0;
        MinVentilationVolumeInMl = byteArray.ToUInt16(ref position);
        MaxVentilationVolumeInMl = byteArray.ToUInt16(ref position);
    }

    public byte[] ToByteArray()
    {
        return new ByteArrayBuilder()
            .Append(MinVentilationVolumeInMl)
            .Append(MaxVentilationVolumeInMl)
            .ToByteArray();
    }

    public override string ToString()
    {
        return $"{MinVentilationVolumeInMl}, {MaxVentilationVolumeInMl}";
    }
}
