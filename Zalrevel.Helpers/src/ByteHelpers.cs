/*
 * Byte formatting and nibble helpers that render bytes as an uppercase-hex JSON-like array or an
 * 8-digit binary string, and split a byte into its halves.
 */
using System;
using System.Diagnostics.CodeAnalysis;
using System.Linq;

namespace Zalrevel.Helpers
{
    [SuppressMessage("ReSharper", "BadParensLineBreaks")]
    [SuppressMessage("ReSharper", "StringLiteralTypo")]
    [SuppressMessage("ReSharper", "UnusedMember.Global")]
    [SuppressMessage("ReSharper", "MemberCanBePrivate.Global")]
    public static class ByteHelpers
    {
        public static string ToHexArrayJsonString(this byte[] byteArray)
        {
            // Null input becomes an empty list, giving "[  ]", while {0x0A, 0xFF} gives "[ 0A, FF
            // ]".
            var hexArray = byteArray?.Select(x => $"{x:X2}").ToArray() ?? Array.Empty<string>();

            return "[ " + string.Join(", ", hexArray) + " ]";
        }

        public static string ToBitsString(this byte b) => Convert.ToString(b, 2).PadLeft(8, '0');

        public static byte KeepOnlyUpperNibbleBits(this byte b) => (byte)(b & 0b1111_0000);
        public static byte GetLowerNibbleBitsAsNewByte(this byte b) => (byte)(b & 0b0000_1111);
        /// <summary>
        /// Shifting moves the upper nibble down, so 0xA5 gives 0x0A, whereas
        /// KeepOnlyUpperNibbleBits gives 0xA0.
        /// </summary>
        public static byte GetUpperNibbleBitsAsNewByte(this byte b) => (byte)(b >> 4);
    }
}
