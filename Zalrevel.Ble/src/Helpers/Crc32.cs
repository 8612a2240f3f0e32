using System;
using System.IO.Hashing;

namespace Zalrevel.Ble.Helpers
{
    public static class Crc32
    {
        /// <summary>
        /// Throws when the CRC-32 (IEEE 802.3) of the bytes differs from the expected value.
        /// </summary>
        public static void CheckCrc(byte[] bytes, uint expectedCrc)
        {
            var crc = System.IO.Hashing.Crc32.HashToUInt32(bytes);
            if (crc != expectedCrc)
            {
                throw new InvalidOperationException($"CRC-32 mismatch: computed 0x{crc:X8}, expected 0x{expectedCrc:X8}");
            }
        }
    }
}
