/*
 * Exercises the Zalrevel helper extensions: building a byte array field by field and reading it
 * back, a task timeout, reading an enum wider than a byte, and the thread-safe sorted list. The
 * readers share one int position passed by ref. Each reader advances that position past the bytes
 * it consumed, so reads must follow the write order.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using Xunit;
using Zalrevel.Helpers;
using Zalrevel.Helpers.ThreadSafe;

namespace TeamReporter.Tests.BaseLibraries
{
    public class HelpersTests
    {
        private enum Organisation : byte { Erc = 1, Aha = 2 }

        private enum ModuleId : ushort { Main = 0x0001, Sensor = 0x0100 }

        [Fact]
        public void ByteArrayBuilder_And_Readers_RoundTrip_A_BleLayout()
        {
            // Number, user-defined flag, year, organisation, packets, timestamp, then an
            // ASCII file name closed by a zero byte, as 006's characteristics write them.
            var bytes = new ByteArrayBuilder()
                .Append((byte)7)
                .Append(true)
                .Append((ushort)2020)
                .Append(Organisation.Aha)
                .Append(70000u)
                .Append(-2L)
                .AppendInAscii("EP01")
                .Append((byte)0)
                .ToByteArray();

            // Multi-byte values are little-endian and the enum takes its one-byte underlying size:
            // 2020 is 0x07E4, written E4 07, and 70000 is 0x00011170, written 70 11 01 00, giving
            // nine bytes through the UInt32.
            Assert.Equal(new byte[] { 7, 1, 0xE4, 0x07, 2, 0x70, 0x11, 0x01, 0x00 }, bytes[..9]);
            Assert.Equal(((ushort)2020).ToByteArray(), bytes[2..4]);
            // 22 bytes are those 9, plus 8 for the Int64, 4 for the ASCII name and 1 for the
            // closing zero.
            Assert.Equal(22, bytes.Length);

            var position = 0;
            Assert.Equal(7, bytes.ToByte(ref position));
            Assert.True(bytes.ToBoolean(ref position));
            Assert.Equal(2020, bytes.ToUInt16(ref position));
            Assert.Equal(Organisation.Aha, bytes.ToEnum<Organisation>(ref position));
            Assert.Equal(70000u, bytes.ToUInt32(ref position));
            Assert.Equal(-2L, bytes.ToInt64(ref position));
            // The length is given explicitly, so the zero terminator is left for the next read.
            Assert.Equal("EP01", bytes.ToAsciiString(ref position, 4));
            Assert.Equal(0, bytes.ToByte(ref position));
            // Ending exactly at the length shows every reader advanced by its field's size, with
            // no byte skipped or read twice.
            Assert.Equal(bytes.Length, position);
        }

        [Fact]
        public async Task WithTimeoutInMs_Throws_When_The_Task_Does_Not_Finish_In_Time()
        {
            // The source is never completed, so only the 50 ms timeout can end the wait.
            var neverCompleted = new TaskCompletionSource<bool>().Task;

            await Assert.ThrowsAsync<TimeoutException>(() => neverCompleted.WithTimeoutInMs(milliseconds: 50));
        }

        [Fact]
        public void ToEnum_Reads_An_Enum_Not_Backed_By_Byte()
        {
            var position = 0;

            // Bytes 00 01 read little-endian give 0x0100, which is Sensor, and the position
            // advances by the two bytes of ushort.
            Assert.Equal(ModuleId.Sensor, new byte[] { 0x00, 0x01 }.ToEnum<ModuleId>(ref position));
            Assert.Equal(2, position);
        }

        [Fact]
        public void SynchronizedSortedList_Is_Writable_Copies_From_The_Given_Index_And_Is_Read_While_Enumerated()
        {
            var list = new SynchronizedSortedList<int, string>();
            list.Add(1, "a");
            list.Add(2, "b");
            var target = new KeyValuePair<int, string>[3];

            // Copying from index 1 leaves slot 0 at its default value, so the expected array
            // starts with default.
            list.CopyTo(target, 1);

            Assert.False(list.IsReadOnly);
            Assert.Equal(new[] { default, new KeyValuePair<int, string>(1, "a"), new KeyValuePair<int, string>(2, "b") }, target);
            // Indexing the list and reading Count inside the enumeration must work and yield the
            // pairs in key order.
            Assert.Equal(new[] { "a of 2", "b of 2" }, list.Select(pair => $"{list[pair.Key]} of {list.Count}").ToArray());
        }
    }
}
