/*
 * Decodes one completed-compression record from a characteristic. A fixed sequence of timing,
 * depth, rate, release and hand-position fields is read in order through a shared cursor, followed
 * by an optional release depth.
 */
using System;
using Zalrevel.Ble.CharacteristicAccess;
using Zalrevel.Helpers;

namespace Zalrevel.Ble.ServiceDefinitions.Compression
{
    public class CompressionCompleteEvent : IPredefinedReadableCharacteristicObject
    {
        public UInt32 StartTime { get; set; }
        public ushort TimeToPeak { get; set; }
        public byte MaxCompressionDepth { get; set; }
        public ushort TimeToStop { get; set; }
        public byte CompressionRate { get; set; }
        public bool IncompleteRelease { get; set; }
        public HandPosition HandPosition { get; set; }
        // Optional
        public byte ReleaseDepth { get; set; }
        
        public void FromByteArray(byte[] byteArray)
        {
            var position = 0;
            StartTime = byteArray.ToUInt32(ref position);
            TimeToPeak = byteArray.ToUInt16(ref position);
            MaxCompressionDepth = byteArray.ToByte(ref position);
            TimeToStop = byteArray.ToUInt16(ref position);
            CompressionRate = byteArray.ToByte(ref position);
            IncompleteRelease = byteArray.ToBoolean(ref position);
            HandPosition = byteArray.ToEnum<HandPosition>(ref position);
            
            // ReleaseDepth is read only when bytes remain after the hand position. Otherwise the
            // property keeps its previous value, which is 0 on a fresh object.
            if (byteArray.Length > position)
            {
                ReleaseDepth = byteArray.ToByte(ref position);
            }
            
        }
    }
   
}
