// Stand-in of the manikin: the peripheral end of the stand-in's Bluetooth stack. It advertises, accepts
// GATT connections, serves the services and characteristics its session file declares, keeps what is
// written, answers reads and, once a session is started by a write, replays the file's timed
// notifications. It takes a firmware update from the DFU stand-in (stubs/Zalrevel.Dfu): it restarts into
// its bootloader, takes the package, and comes back with the values its file names for the new firmware.
//
// Setting: MANIKIN_SESSION_FILE = the path of a session file. Several paths, separated by the system's
// path separator (':' on Linux), give several manikins. Without the setting no manikin is in range.
//
// Session file: one statement a line; '#' starts a comment; bytes are hex, spaces between them optional.
//   name <text>                          advertised device name
//   address <AA:BB:CC:DD:EE:FF>          Bluetooth address
//   rssi <dBm>                           signal strength the phone measures
//   advertise <AD type> <bytes>          an advertising record (a flags and a name record are added)
//   service <uuid>                       a GATT service; the characteristics that follow belong to it.
//                                        The same uuid again declares another instance of the service.
//   characteristic <uuid> <properties> [<bytes> | "text"]
//                                        properties: r read, w write, x write without response,
//                                        n notify, i indicate; then the initial value
//   echo <written uuid> <notified uuid> [<byte>]
//                                        after each write of the first (whose first byte is <byte>,
//                                        if given), the second is notified
//   start <uuid> <byte>                  a write of <uuid> whose first byte is <byte> starts the replay,
//                                        or continues a held one
//   pause <uuid> <byte>                  a write of <uuid> whose first byte is <byte> holds the replay
//   stop <uuid> <byte>                   a write of <uuid> whose first byte is <byte> ends the replay
//   <ms> <uuid> <bytes>                  replay: <ms> after the start, the value is stored and notified
//   <ms> disconnect                      replay: <ms> after the start, the manikin drops its connections
//   firmware <uuid> [<bytes> | "text"]   after a firmware update, the first characteristic <uuid> takes
//                                        this value; a manikin whose file has none takes no firmware
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Text;
using System.Threading;
using System.Threading.Tasks;

namespace Android.Bluetooth
{
    internal sealed class SimulatedManikin
    {
        public const string SessionFileSetting = "MANIKIN_SESSION_FILE";

        /// <summary>
        /// Time between two advertisements.
        /// </summary>
        public const int AdvertisingIntervalMs = 100;

        /// <summary>
        /// Bytes of a firmware package the bootloader takes at a time, and the time each takes.
        /// </summary>
        public const int FirmwarePacketSize = 20, FirmwarePacketMs = 20;

        /// <summary>
        /// Time from the end of a firmware update until the manikin advertises again.
        /// </summary>
        public const int RestartMs = 1000;

        internal sealed class Attribute
        {
            public Guid ServiceId { get; init; }
            public int ServiceInstance { get; init; }
            public Guid Id { get; init; }
            public GattProperty Properties { get; init; }
            public byte[] Value { get; set; } = Array.Empty<byte>();
        }

        private readonly List<Attribute> _attributes = new();
        private readonly List<(Guid written, Guid notified, byte? first)> _echoes = new();
        private readonly List<(int timeMs, Guid id, byte[] value)> _replay = new();
        private readonly List<(Guid id, byte[] value)> _firmware = new();
        private (Guid id, byte value)? _start;
        private (Guid id, byte value)? _pause;
        private (Guid id, byte value)? _stop;
        private Stopwatch _replayClock;
        private readonly List<BluetoothGatt> _connections = new();
        private CancellationTokenSource _replayCancellation;

        public string Name { get; private set; } = string.Empty;
        public string Address { get; private set; }
        public int Rssi { get; private set; } = -60;
        public byte[] ScanRecordBytes { get; private set; }

        /// <summary>
        /// In its bootloader or restarting: it neither advertises nor takes connections.
        /// </summary>
        public bool IsRestarting { get; private set; }
        public IReadOnlyList<Attribute> Attributes => _attributes;

        public static List<SimulatedManikin> LoadFromSetting()
        {
            var setting = Environment.GetEnvironmentVariable(SessionFileSetting);
            if (string.IsNullOrWhiteSpace(setting))
            {
                return new List<SimulatedManikin>();
            }

            return setting.Split(Path.PathSeparator, StringSplitOptions.RemoveEmptyEntries).Select(Load).ToList();
        }

        public static SimulatedManikin Load(string path)
        {
            var manikin = new SimulatedManikin();
            var advertising = new List<byte> { 0x02, 0x01, 0x06 }; // flags: LE general discoverable, no BR/EDR
            var records = new List<byte[]>();
            Guid? serviceId = null;
            var serviceInstances = new Dictionary<Guid, int>();
            var lineNumber = 0;

            foreach (var rawLine in File.ReadAllLines(path))
            {
                lineNumber++;
                var line = StripComment(rawLine).Trim();
                if (line.Length == 0) continue;

                var parts = line.Split((char[])null, 2, StringSplitOptions.RemoveEmptyEntries);
                var keyword = parts[0];
                var rest = parts.Length > 1 ? parts[1].Trim() : string.Empty;
                try
                {
                    switch (keyword)
                    {
                        case "name":
                            manikin.Name = rest;
                            break;
                        case "address":
                            manikin.Address = rest.ToUpperInvariant();
                            break;
                        case "rssi":
                            manikin.Rssi = int.Parse(rest, CultureInfo.InvariantCulture);
                            break;
                        case "advertise":
                        {
                            var bytes = ParseBytes(rest);
                            records.Add(new[] { (byte)bytes.Length }.Concat(bytes).ToArray());
                            break;
                        }
                        case "service":
                        {
                            var id = Guid.Parse(rest);
                            serviceInstances[id] = serviceInstances.TryGetValue(id, out var n) ? n + 1 : 0;
                            serviceId = id;
                            break;
                        }
                        case "characteristic":
                        {
                            if (serviceId == null) throw new FormatException("characteristic before any service");
                            var fields = rest.Split((char[])null, 3, StringSplitOptions.RemoveEmptyEntries);
                            manikin._attributes.Add(new Attribute
                            {
                                ServiceId = serviceId.Value,
                                ServiceInstance = serviceInstances[serviceId.Value],
                                Id = Guid.Parse(fields[0]),
                                Properties = ParseProperties(fields[1]),
                                Value = fields.Length > 2 ? ParseValue(fields[2]) : Array.Empty<byte>()
                            });
                            break;
                        }
                        case "echo":
                        {
                            var fields = rest.Split((char[])null, StringSplitOptions.RemoveEmptyEntries);
                            manikin._echoes.Add((Guid.Parse(fields[0]), Guid.Parse(fields[1]), fields.Length > 2 ? ParseBytes(fields[2]).Single() : null));
                            break;
                        }
                        case "start":
                            manikin._start = ParseTrigger(rest);
                            break;
                        case "pause":
                            manikin._pause = ParseTrigger(rest);
                            break;
                        case "stop":
                            manikin._stop = ParseTrigger(rest);
                            break;
                        case "firmware":
                        {
                            var fields = rest.Split((char[])null, 2, StringSplitOptions.RemoveEmptyEntries);
                            manikin._firmware.Add((Guid.Parse(fields[0]), fields.Length > 1 ? ParseValue(fields[1]) : Array.Empty<byte>()));
                            break;
                        }
                        default:
                        {
                            var fields = rest.Split((char[])null, 2, StringSplitOptions.RemoveEmptyEntries);
                            var timeMs = int.Parse(keyword, CultureInfo.InvariantCulture);
                            // Guid.Empty stands for the dropped connection.
                            var id = fields[0] == "disconnect" ? Guid.Empty : Guid.Parse(fields[0]);
                            manikin._replay.Add((timeMs, id, fields.Length > 1 ? ParseBytes(fields[1]) : Array.Empty<byte>()));
                            break;
                        }
                    }
                }
                catch (Exception exception) when (exception is FormatException or IndexOutOfRangeException or InvalidOperationException)
                {
                    throw new FormatException($"{path}({lineNumber}): cannot read '{rawLine}': {exception.Message}", exception);
                }
            }

            if (string.IsNullOrEmpty(manikin.Address))
            {
                throw new FormatException($"{path}: no address");
            }

            if (manikin.Name.Length > 0)
            {
                var name = Encoding.UTF8.GetBytes(manikin.Name);
                records.Add(new[] { (byte)(name.Length + 1), (byte)0x09 }.Concat(name).ToArray());
            }

            manikin.ScanRecordBytes = advertising.Concat(records.SelectMany(r => r)).ToArray();
            manikin._replay.Sort((a, b) => a.timeMs.CompareTo(b.timeMs));
            return manikin;
        }

        private static string StripComment(string line)
        {
            // A '#' inside a quoted text value belongs to the value.
            var inQuotes = false;
            for (var i = 0; i < line.Length; i++)
            {
                if (line[i] == '"') inQuotes = !inQuotes;
                if (line[i] == '#' && !inQuotes) return line.Substring(0, i);
            }

            return line;
        }

        private static byte[] ParseValue(string text)
        {
            text = text.Trim();
            return text.StartsWith("\"") && text.EndsWith("\"") && text.Length >= 2
                ? Encoding.UTF8.GetBytes(text.Substring(1, text.Length - 2))
                : ParseBytes(text);
        }

        private static byte[] ParseBytes(string text)
        {
            var hex = new string(text.Where(c => !char.IsWhiteSpace(c)).ToArray());
            return Convert.FromHexString(hex);
        }

        private static GattProperty ParseProperties(string letters)
        {
            GattProperty properties = 0;
            foreach (var letter in letters)
            {
                properties |= letter switch
                {
                    'r' => GattProperty.Read,
                    'w' => GattProperty.Write,
                    'x' => GattProperty.WriteNoResponse,
                    'n' => GattProperty.Notify,
                    'i' => GattProperty.Indicate,
                    _ => throw new FormatException($"unknown property '{letter}'")
                };
            }

            return properties;
        }

        public void Connect(BluetoothGatt gatt)
        {
            lock (_connections)
            {
                _connections.Add(gatt);
            }
        }

        public void Disconnect(BluetoothGatt gatt)
        {
            lock (_connections)
            {
                _connections.Remove(gatt);
            }
        }

        public byte[] Read(Attribute attribute)
        {
            lock (attribute)
            {
                return attribute.Value.ToArray();
            }
        }

        /// <summary>
        /// Keeps the value, then applies the file's rules: the echoes, and the start of the replay.
        /// </summary>
        public void Write(Attribute attribute, byte[] value)
        {
            lock (attribute)
            {
                attribute.Value = value.ToArray();
            }

            foreach (var echo in _echoes.Where(e => e.written == attribute.Id && (e.first == null || value.Length > 0 && value[0] == e.first)))
            {
                var notified = Find(echo.notified);
                if (notified != null) Notify(notified, Read(notified));
            }

            if (Fires(_pause, attribute.Id, value))
            {
                _replayClock?.Stop();
            }

            if (Fires(_stop, attribute.Id, value))
            {
                Interlocked.Exchange(ref _replayCancellation, null)?.Cancel();
                _replayClock = null;
            }

            if (Fires(_start, attribute.Id, value))
            {
                if (_replayClock is { IsRunning: false } held)
                    held.Start();
                else
                    StartReplay();
            }
        }

        /// <summary>
        /// A buttonless firmware update starts: the manikin restarts into its bootloader, which drops its
        /// connections. False, and nothing happens, when its file names no firmware values.
        /// </summary>
        public bool EnterBootloader()
        {
            if (_firmware.Count == 0) return false;

            IsRestarting = true;
            DropConnections();
            return true;
        }

        /// <summary>
        /// The bootloader takes the package packet by packet (progress from 0 to 1); the characteristics
        /// take the values of the firmware statements.
        /// </summary>
        public async Task TakeFirmwareAsync(byte[] package, Action<double> progress)
        {
            for (var taken = 0; taken < package.Length;)
            {
                await Task.Delay(FirmwarePacketMs);
                taken = Math.Min(package.Length, taken + FirmwarePacketSize);
                progress((double)taken / package.Length);
            }

            foreach (var (id, value) in _firmware)
            {
                var attribute = Find(id);
                if (attribute != null)
                    lock (attribute) attribute.Value = value.ToArray();
            }
        }

        /// <summary>
        /// The manikin restarts with its new firmware and advertises again.
        /// </summary>
        public async Task RestartAsync()
        {
            await Task.Delay(RestartMs);
            IsRestarting = false;
        }

        /// <summary>
        /// A start, pause or stop statement: the written uuid and the first byte that fires it.
        /// </summary>
        private static (Guid id, byte value) ParseTrigger(string rest)
        {
            var fields = rest.Split((char[])null, StringSplitOptions.RemoveEmptyEntries);
            return (Guid.Parse(fields[0]), ParseBytes(fields[1]).Single());
        }

        private static bool Fires((Guid id, byte value)? trigger, Guid id, byte[] value) =>
            trigger is { } t && t.id == id && value.Length > 0 && value[0] == t.value;

        private Attribute Find(Guid id) => _attributes.FirstOrDefault(a => a.Id == id);

        private void Notify(Attribute attribute, byte[] value)
        {
            lock (attribute)
            {
                attribute.Value = value.ToArray();
            }

            List<BluetoothGatt> connections;
            lock (_connections)
            {
                connections = _connections.ToList();
            }

            foreach (var gatt in connections)
            {
                gatt.OnNotification(attribute, value);
            }
        }

        /// <summary>
        /// The link is lost: every connected phone is told the connection dropped.
        /// </summary>
        private void DropConnections()
        {
            List<BluetoothGatt> connections;
            lock (_connections)
            {
                connections = _connections.ToList();
                _connections.Clear();
            }

            foreach (var gatt in connections)
            {
                gatt.OnLinkLost();
            }
        }

        /// <summary>
        /// A new start replaces a replay that is still running. The replay's clock stands still
        /// while the replay is held.
        /// </summary>
        private void StartReplay()
        {
            var cancellation = new CancellationTokenSource();
            Interlocked.Exchange(ref _replayCancellation, cancellation)?.Cancel();
            var clock = Stopwatch.StartNew();
            _replayClock = clock;
            _ = ReplayAsync(clock, cancellation.Token);
        }

        private async Task ReplayAsync(Stopwatch clock, CancellationToken token)
        {
            try
            {
                foreach (var (timeMs, id, value) in _replay)
                {
                    while (clock.ElapsedMilliseconds < timeMs)
                    {
                        await Task.Delay(Math.Max(1, timeMs - (int)clock.ElapsedMilliseconds), token);
                    }
                    token.ThrowIfCancellationRequested();

                    if (id == Guid.Empty)
                    {
                        DropConnections();
                        continue;
                    }

                    var attribute = Find(id);
                    if (attribute != null) Notify(attribute, value);
                }

                Interlocked.CompareExchange(ref _replayClock, null, clock);
            }
            catch (OperationCanceledException)
            {
            }
        }
    }
}
