/*
 * Extension methods that read typed values out of a byte array at a given offset, plus a helper
 * that trims trailing bytes. Each type comes in up to four variants. The ref-position variants
 * advance the caller's cursor by the bytes consumed, so consecutive calls walk through a buffer.
 * The value-position variants leave the caller's variable untouched. The OrDefault variants catch
 * any failure, log it through Logger.Trace under the "ByteArrayConversion" category and return a
 * fallback. Fixed-size reads all funnel into one bounds-checking core that copies the slice into a
 * new zero-based array and hands it to a BitConverter-style delegate, so byte order follows
 * BitConverter's machine endianness.
 */
#nullable enable

using System;
using System.Globalization;
using System.Linq;
using System.Runtime.InteropServices;
using System.Text;
using Zalrevel.Helpers.Logging;

namespace Zalrevel.Helpers;

/// <summary>
/// Sequential parsing relies on the ref overloads: starting with position 0, ToInt32(ref p)
/// followed by ToInt16(ref p) leaves p at 6, and the value-position overloads simply pass a copy of
/// their argument into those ref versions.
/// </summary>
public static class ByteArrayExtensions
{
    #region conversions

    #region 1-byte conversions

    /// <summary>
    /// BitConverter.ToBoolean yields true for any non-zero byte, so 0x02 reads as true just like
    /// 0x01.
    /// </summary>
    public static bool ToBoolean(this byte[] array, ref int position) => ExecuteConversionToType(array, ref position, 1, BitConverter.ToBoolean);

    public static bool ToBoolean(this byte[] array, int position = 0) => ToBoolean(array, ref position);

    public static bool ToBooleanOrDefault(this byte[] array, ref int position, bool defaultValue = false) => ExecuteConversionToTypeOrDefault(array, ref position, 1, BitConverter.ToBoolean, defaultValue);

    public static bool ToBooleanOrDefault(this byte[] array, int position = 0, bool defaultValue = false) => ToBooleanOrDefault(array, ref position, defaultValue);

    /// <summary>
    /// No BitConverter method exists for a single byte, so the lambda indexes the copied slice
    /// directly; the index it receives is always 0.
    /// </summary>
    public static byte ToByte(this byte[] array, ref int position) => ExecuteConversionToType(array, ref position, 1, (bytes, i) => bytes[i]);

    public static byte ToByte(this byte[] array, int position = 0) => ToByte(array, ref position);

    public static byte ToByteOrDefault(this byte[] array, ref int position, byte defaultValue = 0) => ExecuteConversionToTypeOrDefault(array, ref position, 1, (bytes, i) => bytes[i], defaultValue);

    public static byte ToByteOrDefault(this byte[] array, int position = 0, byte defaultValue = 0) => ToByteOrDefault(array, ref position, defaultValue);

    /// <summary>
    /// The cast reinterprets the bits in the default unchecked context, so 0xFF reads as -1 and
    /// 0x80 as -128.
    /// </summary>
    public static sbyte ToSByte(this byte[] array, ref int position) => ExecuteConversionToType(array, ref position, 1, (bytes, i) => (sbyte)bytes[i]);

    public static sbyte ToSByte(this byte[] array, int position = 0) => ToSByte(array, ref position);

    public static sbyte ToSByteOrDefault(this byte[] array, ref int position, sbyte defaultValue = 0) => ExecuteConversionToTypeOrDefault(array, ref position, 1, (bytes, i) => (sbyte)bytes[i], defaultValue);

    public static sbyte ToSByteOrDefault(this byte[] array, int position = 0, sbyte defaultValue = 0) => ToSByteOrDefault(array, ref position, defaultValue);

    #endregion

    #region 2-bytes conversions

    /// <summary>
    /// On a little-endian machine the bytes [0x01, 0x02] read as 0x0201, which is 513; a big-endian
    /// host would give 258 for the same bytes.
    /// </summary>
    public static short ToInt16(this byte[] array, ref int position) => ExecuteConversionToType(array, ref position, 2, BitConverter.ToInt16);

    public static short ToInt16(this byte[] array, int position = 0) => ToInt16(array, ref position);

    public static short ToInt16OrDefault(this byte[] array, ref int position, short defaultValue = 0) => ExecuteConversionToTypeOrDefault(array, ref position, 2, BitConverter.ToInt16, defaultValue);

    public static short ToInt16OrDefault(this byte[] array, int position = 0, short defaultValue = 0) => ToInt16OrDefault(array, ref position, defaultValue);

    public static ushort ToUInt16(this byte[] array, ref int position) => ExecuteConversionToType(array, ref position, 2, BitConverter.ToUInt16);

    public static ushort ToUInt16(this byte[] array, int position = 0) => ToUInt16(array, ref position);

    public static ushort ToUInt16OrDefault(this byte[] array, ref int position, ushort defaultValue = 0) => ExecuteConversionToTypeOrDefault(array, ref position, 2, BitConverter.ToUInt16, defaultValue);

    public static ushort ToUInt16OrDefault(this byte[] array, int position = 0, ushort defaultValue = 0) => ToUInt16OrDefault(array, ref position, defaultValue);

    #endregion

    #region 4-bytes conversions

    public static int ToInt32(this byte[] array, ref int position) => ExecuteConversionToType(array, ref position, 4, BitConverter.ToInt32);

    public static int ToInt32(this byte[] array, int position = 0) => ToInt32(array, ref position);

    public static int ToInt32OrDefault(this byte[] array, ref int position, int defaultValue = 0) => ExecuteConversionToTypeOrDefault(array, ref position, 4, BitConverter.ToInt32, defaultValue);

    public static int ToInt32OrDefault(this byte[] array, int position = 0, int defaultValue = 0) => ToInt32OrDefault(array, ref position, defaultValue);

    public static uint ToUInt32(this byte[] array, ref int position) => ExecuteConversionToType(array, ref position, 4, BitConverter.ToUInt32);

    public static uint ToUInt32(this byte[] array, int position = 0) => ToUInt32(array, ref position);

    public static uint ToUInt32OrDefault(this byte[] array, ref int position, uint defaultValue = 0) => ExecuteConversionToTypeOrDefault(array, ref position, 4, BitConverter.ToUInt32, defaultValue);

    public static uint ToUInt32OrDefault(this byte[] array, int position = 0, uint defaultValue = 0) => ToUInt32OrDefault(array, ref position, defaultValue);

    #endregion

    #region 8-bytes conversions

    public static long ToInt64(this byte[] array, ref int position) => ExecuteConversionToType(array, ref position, 8, BitConverter.ToInt64);

    public static long ToInt64(this byte[] array, int position = 0) => ToInt64(array, ref position);

    public static long ToInt64OrDefault(this byte[] array, ref int position, long defaultValue = 0) => ExecuteConversionToTypeOrDefault(array, ref position, 8, BitConverter.ToInt64, defaultValue);

    public static long ToInt64OrDefault(this byte[] array, int position = 0, long defaultValue = 0) => ToInt64OrDefault(array, ref position, defaultValue);

    public static ulong ToUInt64(this byte[] array, ref int position) => ExecuteConversionToType(array, ref position, 8, BitConverter.ToUInt64);

    public static ulong ToUInt64(this byte[] array, int position = 0) => ToUInt64(array, ref position);

    public static ulong ToUInt64OrDefault(this byte[] array, ref int position, ulong defaultValue = 0) => ExecuteConversionToTypeOrDefault(array, ref position, 8, BitConverter.ToUInt64, defaultValue);

    public static ulong ToUInt64OrDefault(this byte[] array, int position = 0, ulong defaultValue = 0) => ToUInt64OrDefault(array, ref position, defaultValue);

    /// <summary>
    /// Doubles sit with the other 8-byte reads because the core only needs the width; BitConverter
    /// reinterprets the 8 bytes as an IEEE 754 value.
    /// </summary>
    public static double ToDouble(this byte[] array, ref int position) => ExecuteConversionToType(array, ref position, 8, BitConverter.ToDouble);

    public static double ToDouble(this byte[] array, int position = 0) => ToDouble(array, ref position);

    public static double ToDoubleOrDefault(this byte[] array, ref int position, double defaultValue = 0) => ExecuteConversionToTypeOrDefault(array, ref position, 8, BitConverter.ToDouble, defaultValue);

    public static double ToDoubleOrDefault(this byte[] array, int position = 0, double defaultValue = 0) => ToDoubleOrDefault(array, ref position, defaultValue);

    #endregion

    #region 4-byte floating point conversions

    public static float ToSingle(this byte[] array, ref int position) => ExecuteConversionToType(array, ref position, 4, BitConverter.ToSingle);

    public static float ToSingle(this byte[] array, int position = 0) => ToSingle(array, ref position);

    public static float ToSingleOrDefault(this byte[] array, ref int position, float defaultValue = 0) => ExecuteConversionToTypeOrDefault(array, ref position, 4, BitConverter.ToSingle, defaultValue);

    public static float ToSingleOrDefault(this byte[] array, int position = 0, float defaultValue = 0) => ToSingleOrDefault(array, ref position, defaultValue);

    #endregion

    #region other conversions

    /// <summary>
    /// A char takes 2 bytes and is read as one UTF-16 code unit, not as a one-byte ASCII character.
    /// </summary>
    public static char ToChar(this byte[] array, ref int position) => ExecuteConversionToType(array, ref position, 2, BitConverter.ToChar);

    public static char ToChar(this byte[] array, int position = 0) => ToChar(array, ref position);

    public static char ToCharOrDefault(this byte[] array, ref int position, char defaultValue = '\0') => ExecuteConversionToTypeOrDefault(array, ref position, 2, BitConverter.ToChar, defaultValue);

    public static char ToCharOrDefault(this byte[] array, int position = 0, char defaultValue = '\0') => ToCharOrDefault(array, ref position, defaultValue);

    public static string ToUtf8String(this byte[] array, ref int position, int numberOfBytesToRead = -1)
    {
        // -1 means read to the end of the array. With a length of 10 and a position of 4, this
        // becomes 6 bytes. When the position equals the length the count becomes 0, and the core
        // then throws on the zero size instead of returning an empty string.
        if (numberOfBytesToRead == -1)
        {
            numberOfBytesToRead = array.Length - position;
        }

        // The decoder ignores the index argument and decodes the whole copied slice, which is
        // exactly numberOfBytesToRead long, so the cursor then moves past every decoded byte.
        return ExecuteConversionToType(array, ref position, numberOfBytesToRead, (bytes, _) => Encoding.UTF8.GetString(bytes));
    }

    public static string ToUtf8String(this byte[] array, int position = 0, int numberOfBytesToRead = -1) => ToUtf8String(array, ref position, numberOfBytesToRead);

    public static string ToUtf8StringOrDefault(this byte[] array, ref int position, int numberOfBytesToRead = -1, string defaultValue = "")
    {
        if (numberOfBytesToRead == -1)
        {
            numberOfBytesToRead = array.Length - position;
        }

        // The remaining-bytes count is worked out before the try block inside the core, but it
        // throws nothing here; out-of-range positions produce a bad count that the core rejects,
        // and the default is returned.
        return ExecuteConversionToTypeOrDefault(array, ref position, numberOfBytesToRead, (bytes, _) => Encoding.UTF8.GetString(bytes), defaultValue);
    }

    public static string ToUtf8StringOrDefault(this byte[] array, int position = 0, int numberOfBytesToRead = -1, string defaultValue = "") => ToUtf8StringOrDefault(array, ref position, numberOfBytesToRead, defaultValue);

    public static string ToAsciiString(this byte[] array, ref int position, int numberOfBytesToRead = -1)
    {
        if (numberOfBytesToRead == -1)
        {
            numberOfBytesToRead = array.Length - position;
        }

        // Encoding.ASCII replaces bytes above 0x7F with '?', so non-ASCII data decodes without an
        // error but loses information.
        return ExecuteConversionToType(array, ref position, numberOfBytesToRead, (bytes, _) => Encoding.ASCII.GetString(bytes));
    }

    public static string ToAsciiString(this byte[] array, int position = 0, int numberOfBytesToRead = -1) => ToAsciiString(array, ref position, numberOfBytesToRead);

    public static string ToAsciiStringOrDefault(this byte[] array, ref int position, int numberOfBytesToRead = -1, string defaultValue = "")
    {
        if (numberOfBytesToRead == -1)
        {
            numberOfBytesToRead = array.Length - position;
        }

        return ExecuteConversionToTypeOrDefault(array, ref position, numberOfBytesToRead, (bytes, _) => Encoding.ASCII.GetString(bytes), defaultValue);
    }

    public static string ToAsciiStringOrDefault(this byte[] array, int position = 0, int numberOfBytesToRead = -1, string defaultValue = "") => ToAsciiStringOrDefault(array, ref position, numberOfBytesToRead, defaultValue);

    /// <summary>
    /// The bytes are decoded as UTF-8 text such as "1.2.3" and then parsed; errors from either step
    /// propagate to the caller.
    /// </summary>
    public static Version ToVersion(this byte[] array, ref int position, int numberOfBytesToRead = -1) => Version.Parse(array.ToUtf8String(ref position, numberOfBytesToRead));

    public static Version ToVersion(this byte[] array, int position = 0, int numberOfBytesToRead = -1) => array.ToVersion(ref position, numberOfBytesToRead);

    /// <summary>
    /// Only a decoding failure falls back: the default, or "0.0.0" when it is null, is returned as
    /// text and then parsed. A decoded string that is not a valid version still makes Version.Parse
    /// throw.
    /// </summary>
    public static Version ToVersionOrDefault(this byte[] array, ref int position, int numberOfBytesToRead = -1, Version? defaultValue = null) => Version.Parse(array.ToUtf8StringOrDefault(ref position, numberOfBytesToRead, defaultValue?.ToString() ?? "0.0.0"));

    public static Version ToVersionOrDefault(this byte[] array, int position = 0, int numberOfBytesToRead = -1, Version? defaultValue = null) => array.ToVersionOrDefault(ref position, numberOfBytesToRead, defaultValue);

    /// <summary>
    /// Unlike the fixed-size reads, the width comes from the enum's underlying type, and the value
    /// is resolved through member names rather than a plain cast.
    /// </summary>
    public static T ToEnum<T>(this byte[] array, ref int position) where T : Enum => ExecuteConversionToType<T>(array, ref position);

    public static T ToEnum<T>(this byte[] array, int position = 0) where T : Enum => ToEnum<T>(array, ref position);

    public static T ToEnumOrDefault<T>(this byte[] array, ref int position, T defaultValue = default) where T : Enum => ExecuteConversionToTypeOrDefault(array, ref position, defaultValue);

    public static T ToEnumOrDefault<T>(this byte[] array, int position = 0, T defaultValue = default) where T : Enum => ToEnumOrDefault<T>(array, ref position, defaultValue);

    /// <summary>
    /// Reads one byte and runs it through Convert.ChangeType, so T = string turns byte 65 into
    /// "65"; a result that is not a T comes back as null.
    /// </summary>
    public static T? ToObject<T>(this byte[] array, ref int position) where T : class => ToByte(array, ref position).GetObject<T>();

    public static T? ToObject<T>(this byte[] array, int position = 0) where T : class => array.ToObject<T>(ref position);

    /// <summary>
    /// The fallback is first turned into a byte with Convert.ToByte, where a null default becomes
    /// 0. On failure that byte is converted back to T, so the caller gets an equivalent value
    /// rather than the same default instance.
    /// </summary>
    public static T? ToObjectOrDefault<T>(this byte[] array, ref int position, T? defaultValue = null) where T : class => ToByteOrDefault(array, ref position, Convert.ToByte(defaultValue, CultureInfo.InvariantCulture)).GetObject<T>();

    public static T? ToObjectOrDefault<T>(this byte[] array, int position = 0, T? defaultValue = null) where T : class => array.ToObjectOrDefault(ref position, defaultValue);

    /// <summary>
    ///     Byte array [1,2,255,0,0] -> string "[1,2,255,0,0]"
    ///     If byte array is null, it returns string '[null]'
    /// </summary>
    public static string ToDebugString(this byte[]? array) => array == null ? "[null]" : $"[{string.Join(",", array)}]";

    #endregion

    /// <summary>
    /// Decodes a flags-style enum. It collects the name of every defined member whose bits are all
    /// set in the value read, joins the names and parses the result. For members A=1, B=2 and C=4,
    /// the byte 0x03 gives "A ,B", which parses to A|B.
    /// </summary>
    private static T ExecuteConversionToType<T>(this byte[] array, ref int position) where T : Enum
    {
        if (array == null)
        {
            throw new ArgumentNullException(nameof(array));
        }

        if (position < 0)
        {
            throw new IndexOutOfRangeException("Position must be greater than or equal to  0.");
        }

        // An enum declared as ": ushort" gives a type of UInt16, so Marshal.SizeOf returns 2 and
        // two bytes are consumed.
        var type = typeof(T).IsEnum ? Enum.GetUnderlyingType(typeof(T)) : typeof(T);
        var size = Marshal.SizeOf(type);

        if (array.Length < position + size)
        {
            throw new IndexOutOfRangeException($"Array {array.ToDebugString()} is too small. Reading {size} bytes " + $"({typeof(T).Name}) from position {position} is not possible in array of {array.Length}");
        }

        // The value is always read as an unsigned integer of the same width and widened to ulong,
        // so it can be masked against each member's value. A width other than 1, 2, 4 or 8 gives
        // 0.
        var enumArrayValue = size switch
        {
            1 => array.ToByte(position),
            2 => array.ToUInt16(position),
            4 => array.ToUInt32(position),
            8 => array.ToUInt64(position),
            _ => 0UL
        };

        // A member equal to 0 always passes the mask test and is included harmlessly. Bits that
        // match no member are dropped, so with A, B and C the byte 0x09 yields just A. If no name
        // matches at all, the joined string is empty and Enum.Parse throws.
        var enumValues = Enum.GetValues(typeof(T))
            .Cast<object>()
            .Where(enumValue => (Convert.ToUInt64(enumValue) & enumArrayValue) == Convert.ToUInt64(enumValue))
            .Select(enumValue => Enum.GetName(typeof(T), enumValue))
            .ToList();

        // The cursor moves before Enum.Parse runs, so a parse failure leaves a ref position
        // already advanced past the value, even in the OrDefault path.
        position += size;
        return (T)Enum.Parse(typeof(T), string.Join(" ,", enumValues));
    }

    /// <summary>
    /// Any exception from the enum decoder, including a parse failure, is logged and replaced with
    /// defaultValue.
    /// </summary>
    private static T ExecuteConversionToTypeOrDefault<T>(this byte[] array, ref int position, T defaultValue = default) where T : Enum
    {
        try
        {
            return array.ExecuteConversionToType<T>(ref position);
        }
        catch (Exception ex)
        {
            Logger.Trace(
                $"Error while converting array {array.ToDebugString()} to type {typeof(T).Name} at position {position}. " + $"Returning default value {defaultValue}.\n{ex}",
                "ByteArrayConversion"
            );

            return defaultValue;
        }
    }

    /// <summary>
    /// This is the shared reader for every fixed-size and string conversion. It validates the input
    /// in order (null array, positive size, non-negative position, enough bytes) and throws before
    /// touching the cursor.
    /// </summary>
    private static T ExecuteConversionToType<T>(this byte[] array,
                                 ref int position,
                                 int size,
                                 Func<byte[], int, T> bitConverterFunction)
    {
        if (array == null)
        {
            throw new ArgumentNullException(nameof(array));
        }

        if (size <= 0)
        {
            throw new IndexOutOfRangeException($"Size must be greater than 0. Was {size}.");
        }

        if (position < 0)
        {
            throw new IndexOutOfRangeException($"Position must be greater than or equal to  0. Was {position}.");
        }

        // For example, reading 4 bytes at position 7 from an array of length 10 needs 11 bytes, so
        // it fails here, and the message includes the whole array through ToDebugString.
        if (array.Length < position + size)
        {
            throw new IndexOutOfRangeException($"Array {array.ToDebugString()} is too small. Reading {size} bytes "
                                      + $"from position {position} is not possible in array of {array.Length}");
        }

        // by using zero indexed array, conversion after reading bytes is simple
        var source = array.Skip(position)
                          .Take(size)
                          .ToArray();
        // Because the slice starts at index 0, every delegate is called with index 0 no matter
        // where the read began in the original array.
        var result = bitConverterFunction(source, 0);
        // The cursor advances only after the delegate returns, so a failed read leaves the
        // caller's ref position where it was.
        position += size;

        return result;
    }

    private static T ExecuteConversionToTypeOrDefault<T>(this byte[] array,
                                          ref int position,
                                          int size,
                                          Func<byte[], int, T> bitConverterFunction,
                                          T defaultValue = default)
    {
        // Exceptions from validation and from the delegate are both caught, so a malformed string
        // or a too-short array both lead to the fallback.
        try
        {
            return array.ExecuteConversionToType(ref position, size, bitConverterFunction);
        }
        catch (Exception ex)
        {
            Logger.Trace(
                $"Error while converting array {array.ToDebugString()} to type {typeof(T).Name} at position {position}. " +
                $"Returning default value {defaultValue}.\n{ex}", "ByteArrayConversion"
            );

            return defaultValue;
        }
    }

    /// <summary>
    /// Convert.ChangeType does the conversion and "as T" turns a result of another type into null
    /// instead of throwing.
    /// </summary>
    private static T? GetObject<T>(this byte byteValue) where T : class => (Convert.ChangeType(byteValue, typeof(T), CultureInfo.InvariantCulture) as T);

    #endregion

    /// <summary>
    /// Removes trailing bytes equal to byteValueToTrim, so [1,2,0,0] becomes [1,2]. When every byte
    /// matches, FindLastIndex returns -1 and the array is resized to length 0. Array.Resize
    /// allocates a new array when the length changes, so the caller must use the returned
    /// reference; when nothing is trimmed, the same instance comes back.
    /// </summary>
    public static byte[] TrimEnd(this byte[] array, byte byteValueToTrim = 0)
    {
        var lastIndex = Array.FindLastIndex(array, b => b != byteValueToTrim);

        Array.Resize(ref array, lastIndex + 1);

        return array;
    }
}
