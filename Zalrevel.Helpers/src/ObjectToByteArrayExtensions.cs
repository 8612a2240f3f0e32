/*
 * Extension methods that turn primitives, strings, versions and arbitrary values into byte arrays
 * by delegating to ByteArrayBuilder. Every method follows the same path: it creates a builder,
 * appends one value, takes its array, and disposes the builder when the using block ends, so no
 * builder outlives a call. The byte layout of each type is decided by the builder's Append
 * overloads, and these methods add only the null and empty handling.
 */
using System;
using System.Diagnostics.CodeAnalysis;

namespace Zalrevel.Helpers
{
    [SuppressMessage("ReSharper", "BadParensLineBreaks")]
    [SuppressMessage("ReSharper", "PossibleUnintendedReferenceComparison")]
    public static class ObjectToByteArrayExtensions
    {
        public static byte[] ToByteArray(this byte value)
        {
            // The returned array is taken before Dispose runs, because the return expression is
            // evaluated inside the using scope.
            using (var byteArrayBuilder = new ByteArrayBuilder())
                return byteArrayBuilder.Append(value).ToByteArray();
        }

        public static byte[] ToByteArray(this bool value)
        {
            using (var byteArrayBuilder = new ByteArrayBuilder())
                return byteArrayBuilder.Append(value).ToByteArray();
        }

        public static byte[] ToByteArray(this sbyte value)
        {
            using (var byteArrayBuilder = new ByteArrayBuilder())
                return byteArrayBuilder.Append(value).ToByteArray();
        }

        public static byte[] ToByteArray(this short value)
        {
            using (var byteArrayBuilder = new ByteArrayBuilder())
                return byteArrayBuilder.Append(value).ToByteArray();
        }

        public static byte[] ToByteArray(this ushort value)
        {
            using (var byteArrayBuilder = new ByteArrayBuilder())
                return byteArrayBuilder.Append(value).ToByteArray();
        }

        public static byte[] ToByteArray(this int value)
        {
            using (var byteArrayBuilder = new ByteArrayBuilder())
                return byteArrayBuilder.Append(value).ToByteArray();
        }

        public static byte[] ToByteArray(this uint value)
        {
            using (var byteArrayBuilder = new ByteArrayBuilder())
                return byteArrayBuilder.Append(value).ToByteArray();
        }

        public static byte[] ToByteArray(this long value)
        {
            using (var byteArrayBuilder = new ByteArrayBuilder())
                return byteArrayBuilder.Append(value).ToByteArray();
        }

        public static byte[] ToByteArray(this ulong value)
        {
            using (var byteArrayBuilder = new ByteArrayBuilder())
                return byteArrayBuilder.Append(value).ToByteArray();
        }

        public static byte[] ToByteArray(this char value)
        {
            using (var byteArrayBuilder = new ByteArrayBuilder())
                return byteArrayBuilder.Append(value).ToByteArray();
        }

        public static byte[] ToByteArray(this double value)
        {
            using (var byteArrayBuilder = new ByteArrayBuilder())
                return byteArrayBuilder.Append(value).ToByteArray();
        }

        public static byte[] ToByteArray(this float value)
        {
            using (var byteArrayBuilder = new ByteArrayBuilder())
                return byteArrayBuilder.Append(value).ToByteArray();
        }

        public static byte[] ToByteArray(this string value)
        {
            // Null and empty both yield a fresh zero-length array without creating a builder, so
            // callers cannot tell the two apart from the result.
            if (string.IsNullOrEmpty(value))
                return new byte[0];

            // Encodes as UTF-8, the same path Utf8ToByteArray takes.
            using (var byteArrayBuilder = new ByteArrayBuilder())
                return byteArrayBuilder.AppendInUtf8(value).ToByteArray();
        }

        public static byte[] AsciiToByteArray(this string value)
        {
            if (string.IsNullOrEmpty(value))
                return new byte[0];

            using (var byteArrayBuilder = new ByteArrayBuilder())
                return byteArrayBuilder.AppendInAscii(value).ToByteArray();
        }

        public static byte[] Utf8ToByteArray(this string value)
        {
            if (string.IsNullOrEmpty(value))
                return new byte[0];

            using (var byteArrayBuilder = new ByteArrayBuilder())
                return byteArrayBuilder.AppendInUtf8(value).ToByteArray();
        }

        /// <summary>
        /// Overload resolution prefers the non-generic overloads above for those exact static
        /// types, so this generic one catches every other type, including values whose static type
        /// is object.
        /// </summary>
        public static byte[] ToByteArray<T>(this T value)
        {
            // For a non-nullable value type this comparison is always false, so only null
            // references and empty Nullable values return the empty array.
            if (value == null)
                return new byte[0];

            using (var byteArrayBuilder = new ByteArrayBuilder())
                return byteArrayBuilder.Append(value).ToByteArray();
        }

        public static byte[] ToByteArray(this Version value)
        {
            if (value == null)
                return new byte[0];

            using (var byteArrayBuilder = new ByteArrayBuilder())
                return byteArrayBuilder.AppendInUtf8($"{value}").ToByteArray();
        }
    }
}
