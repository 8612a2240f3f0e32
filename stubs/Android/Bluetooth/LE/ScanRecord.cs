// Stand-in of Android.Bluetooth.LE.ScanRecord (Mono.Android): the advertising bytes and the fields
// Android parses from them (name, service UUIDs, transmit power).
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using Android.OS;
using Java.Util;

namespace Android.Bluetooth.LE
{
    public sealed class ScanRecord : Java.Lang.Object
    {
        private const string BaseUuidSuffix = "-0000-1000-8000-00805f9b34fb";

        private readonly byte[] _bytes;

        internal ScanRecord(byte[] bytes)
        {
            _bytes = bytes.ToArray();
            var uuids = new List<ParcelUuid>();
            TxPowerLevel = int.MinValue;

            for (var i = 0; i < _bytes.Length && _bytes[i] != 0;)
            {
                var length = _bytes[i];
                if (i + length >= _bytes.Length) break;
                var type = _bytes[i + 1];
                var data = _bytes.Skip(i + 2).Take(length - 1).ToArray();
                switch (type)
                {
                    case 0x02: case 0x03: AddUuids(uuids, data, 2); break;
                    case 0x04: case 0x05: AddUuids(uuids, data, 4); break;
                    case 0x06: case 0x07: AddUuids(uuids, data, 16); break;
                    case 0x08: case 0x09: DeviceName = Encoding.UTF8.GetString(data); break;
                    case 0x0A: TxPowerLevel = (sbyte)data.FirstOrDefault(); break;
                }

                i += length + 1;
            }

            ServiceUuids = uuids.Any() ? uuids : null;
        }

        /// <summary>
        /// Short UUIDs are widened with the Bluetooth base UUID; all are sent least significant
        /// byte first.
        /// </summary>
        private static void AddUuids(List<ParcelUuid> uuids, byte[] data, int size)
        {
            for (var offset = 0; offset + size <= data.Length; offset += size)
            {
                var hex = Convert.ToHexString(data.Skip(offset).Take(size).Reverse().ToArray()).ToLowerInvariant();
                var text = size == 16
                    ? $"{hex.Substring(0, 8)}-{hex.Substring(8, 4)}-{hex.Substring(12, 4)}-{hex.Substring(16, 4)}-{hex.Substring(20)}"
                    : hex.PadLeft(8, '0') + BaseUuidSuffix;
                uuids.Add(new ParcelUuid(UUID.FromString(text)));
            }
        }

        public string DeviceName { get; }

        /// <summary>
        /// Null when the advertisement lists no service.
        /// </summary>
        public IList<ParcelUuid> ServiceUuids { get; }

        /// <summary>
        /// int.MinValue when the advertisement does not carry it.
        /// </summary>
        public int TxPowerLevel { get; }

        public byte[] GetBytes() => _bytes.ToArray();
    }
}
