/*
 * Computes a 16-bit CRC over a byte array with a table-driven, most-significant-bit-first method.
 * CrcCcitt gets the 256-entry table for its polynomial from CalculateTable, then folds each byte
 * into the running value, starting from initialValue. Tables are built once per polynomial and
 * kept in a static cache shared across threads, so later calls with the same polynomial reuse
 * them.
 */
using System.Collections.Concurrent;
using System.Linq;

namespace Zalrevel.Ble.Helpers
{
    public static class Crc16
    {
        private static readonly ConcurrentDictionary<ushort, ushort[]> CachedTables= new ConcurrentDictionary<ushort, ushort[]>(concurrencyLevel: 2, capacity: 2);
        
        public static ushort CrcCcitt(byte[] bytes, ushort poly = 0x1021 , ushort initialValue = 0xFFFF)
        {
            var table = CalculateTable(poly);

            // Each step indexes the table with the CRC's high byte XOR the next data byte, then
            // shifts the CRC left by eight and XORs in the entry; the ushort cast drops the bits
            // shifted past 16. An empty array returns initialValue unchanged.
            var crc = bytes.Aggregate(initialValue,(current, t) => (ushort) ((current << 8) ^ table[((current >> 8) ^ (0xFF & t))]));
            
            return crc;
        }

        private static ushort[] CalculateTable(ushort poly)
        {
            var table = CachedTables.GetOrAdd(poly, _ =>
            {
                var table = new ushort[256];
                ushort temp;
                ushort a;

                for (var i = 0; i < table.Length; ++i)
                {
                    temp = 0;
                    a = (ushort) (i << 8);
                    for (var j = 0; j < 8; ++j)
                    {
                        // Bit by bit, a set top bit of temp XOR a means shift and XOR the
                        // polynomial, otherwise just shift.
                        temp = ((temp ^ a) & 0x8000) == 0 ? (ushort) (temp << 1) : (ushort) ((temp << 1) ^ poly);
                        a <<= 1;
                    }

                    table[i] = temp;
                }

                return table;
            });

            return table;
        }
    }
}
