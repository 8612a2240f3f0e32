/*
 * Holds a volume percentage byte and a silent-update flag for a characteristic that can be read
 * and written. FromByteArray and ToByteArray use the same field order, volume first, so a value
 * round-trips.
 */
using Zalrevel.Ble.CharacteristicAccess;
using Zalrevel.Helpers;

namespace Zalrevel.Ble.ServiceDefinitions.Feedback;

public class LocalAlertsAudioVolume : IPredefinedReadableCharacteristicObject,IPredefinedWritableCharacteristicObject
{
    public byte AudioVolumePercent { get; set; }
    public bool SilentUpdate { get; set; }
    public void FromByteArray(byte[] byteArray)
    {
        var position = 0;
        AudioVolumePercent = byteArray.ToByte(ref position);
        SilentUpdate = byteArray.ToBoolean(ref position);
    }

    public byte[] ToByteArray()
    {
        return new ByteArrayBuilder()
            .Append(AudioVolumePercent)
            .Append(SilentUpdate)
            .ToByteArray();
    }
}
