using System;
using System.IO;
using System.Text;

namespace Zalrevel.Helpers
{
    /// <summary>
    /// Builds a byte array field by field, multi-byte values in little-endian order, the layout
    /// the ByteArrayExtensions readers take apart again.
    /// </summary>
    public class ByteArrayBuilder : IDisposable
    {
        /// <summary>
        /// Each Append writes at the end of this stream, so fields appear in call order.
        /// </summary>
        private readonly MemoryStream _stream = new MemoryStream();

        public ByteArrayBuilder Append(byte value)
        {
            _stream.WriteByte(value);
            return this;
        }

        /// <summary>
        /// The bits are kept, so -1 is written as 255 and ToSByte reads it back as -1.
        /// </summary>
        public ByteArrayBuilder Append(sbyte value) => Append((byte)value);

        /// <summary>
        /// Written as 1 or 0. ToBoolean reads any nonzero byte as true.
        /// </summary>
        public ByteArrayBuilder Append(bool value) => Append(value ? (byte)1 : (byte)0);

        /// <summary>
        /// On every host the low byte comes first, for example short 0x0102 is written as 02 01.
        /// </summary>
        public ByteArrayBuilder Append(short value) => AppendLittleEndian(BitConverter.GetBytes(value));

        public ByteArrayBuilder Append(ushort value) => AppendLittleEndian(BitConverter.GetBytes(value));

        public ByteArrayBuilder Append(int value) => AppendLittleEndian(BitConverter.GetBytes(value));

        public ByteArrayBuilder Append(uint value) => AppendLittleEndian(BitConverter.GetBytes(value));

        public ByteArrayBuilder Append(long value) => AppendLittleEndian(BitConverter.GetBytes(value));

        public ByteArrayBuilder Append(ulong value) => AppendLittleEndian(BitConverter.GetBytes(value));

        /// <summary>
        /// Two bytes, the UTF-16 code unit, as ToChar reads it.
        /// </summary>
        public ByteArrayBuilder Append(char value) => AppendLittleEndian(BitConverter.GetBytes(value));

        public ByteArrayBuilder Append(float value) => AppendLittleEndian(BitConverter.GetBytes(value));

        public ByteArrayBuilder Append(double value) => AppendLittleEndian(BitConverter.GetBytes(value));

        public ByteArrayBuilder Append(byte[] value)
        {
            // A null array appends nothing. A null string therefore adds no bytes, and no length
            // or terminator is ever written.
            if (value != null)
                _stream.Write(value, 0, value.Length);

            return this;
        }

        /// <summary>
        /// Strings carry no length prefix, so the reader must know the byte count or read to the
        /// end.
        /// </summary>
        public ByteArrayBuilder Append(string value) => AppendInUtf8(value);

        public ByteArrayBuilder AppendInUtf8(string value) => Append(value == null ? null : Encoding.UTF8.GetBytes(value));

        /// <summary>
        /// Characters outside ASCII are written as '?' (63), one byte each.
        /// </summary>
        public ByteArrayBuilder AppendInAscii(string value) => Append(value == null ? null : Encoding.ASCII.GetBytes(value));

        /// <summary>
        /// Enums are written as their underlying type, so a byte-backed enum takes one byte; other
        /// values go to the overload of their runtime type.
        /// </summary>
        public ByteArrayBuilder Append<T>(T value)
        {
            object boxed = value;
            // For example, a byte-backed enum with value 3 appends the single byte 3, and an
            // int-backed one appends four bytes.
            if (boxed is Enum)
                boxed = Convert.ChangeType(boxed, Enum.GetUnderlyingType(boxed.GetType()));

            return boxed switch
            {
                null          => this,
                byte v        => Append(v),
                sbyte v       => Append(v),
                bool v        => Append(v),
                short v       => Append(v),
                ushort v      => Append(v),
                int v         => Append(v),
                uint v        => Append(v),
                long v        => Append(v),
                ulong v       => Append(v),
                char v        => Append(v),
                float v       => Append(v),
                double v      => Append(v),
                byte[] v      => Append(v),
                string v      => Append(v),
                _             => throw new NotSupportedException($"{typeof(T).Name} has no byte layout.")
            };
        }

        /// <summary>
        /// May be called more than once. Each call copies everything written so far.
        /// </summary>
        public byte[] ToByteArray() => _stream.ToArray();

        public void Dispose() => _stream.Dispose();

        private ByteArrayBuilder AppendLittleEndian(byte[] bytes)
        {
            // Reversing in place is fine because GetBytes returns a new array for each call.
            if (!BitConverter.IsLittleEndian)
                Array.Reverse(bytes);

            return Append(bytes);
        }
    }
}
