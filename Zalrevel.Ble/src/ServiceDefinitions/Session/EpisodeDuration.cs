/*
 * Converts an episode's start stamp, stop stamp and length between long properties and a
 * twelve-byte payload of three unsigned 32-bit values, using the same order both ways.
 */
#region

using Zalrevel.Ble.CharacteristicAccess;
using Zalrevel.Helpers;

#endregion

namespace Zalrevel.Ble.ServiceDefinitions.Session
{
    public class EpisodeDuration : IPredefinedReadableCharacteristicObject, IPredefinedWritableCharacteristicObject
    {
        public long StartTimeStamp { get; set; }
        public long StopTimeStamp { get; set; }
        public long LengthOfEpisode { get; set; }

        public void FromByteArray(byte[] byteArray)
        {
            var pos = 0;
            StartTimeStamp = byteArray.ToUInt32(ref pos);
            StopTimeStamp = byteArray.ToUInt32(ref pos);
            LengthOfEpisode = byteArray.ToUInt32(ref pos);
        }

        /// <summary>
        /// Appends the three long properties as 32-bit unsigned values in the same order as they are read.
        /// </summary>
        public byte[] ToByteArray()
        {
            // In the default unchecked context these casts wrap: a property set to 4294967296 is
            // written as 0 and -1 as 4294967295, so only values from 0 to uint.MaxValue survive a
            // round trip.
            return new ByteArrayBuilder()
                .Append((uint)StartTimeStamp)
                .Append((uint)StopTimeStamp)
                .Append((uint)LengthOfEpisode)
                .ToByteArray();
        }
    }
}
