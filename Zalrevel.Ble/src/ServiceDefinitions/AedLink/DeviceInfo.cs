/*
 * Carries a device type and a firmware version string for a characteristic that can be read and
 * written. FromByteArray reads the type enum first, then a UTF-8 string from the advanced
 * position, and ToByteArray appends the same fields in the same order.
 */
using Zalrevel.Ble.CharacteristicAccess;
using Zalrevel.Helpers;

namespace Zalrevel.Ble.ServiceDefinitions.AedLink;

public class DeviceInfo : IPredefinedReadableCharacteristicObject,IPredefinedWritableCharacteristicObject
{
    public AedDeviceType DeviceType { get; set; }
    public string FirmwareVersion { get; set; }

    public void FromByteArray(byte[] byteArray)
    {
        var position = 0;
        DeviceType = byteArray.ToEnum<AedDeviceType>(ref position);
        FirmwareVersion = byteArray.ToUtf8String(ref position);
    }

    public byte[] ToByteArray()
    {
        return new ByteArrayBuilder()
            .Append(DeviceType)
            .Append(FirmwareVersion)
            .ToByteArray();
    }
}
