/*
 * Runs the Zalrevel BLE layer against a simulated manikin that SimulatedManikinFixture shares
 * across the test collection and uses to find or connect the device for each test. The tests cover
 * scanning and advertisement data, reading device information, and reading and writing guideline
 * and session-control characteristics. They also cover notifications during a started session,
 * payload parsing from raw bytes, and disconnecting. Characteristics are reached through static
 * definitions such as GuidelinesServiceDefinition.CompressionDepth, which take the device as their
 * first argument.
 */
using System;
using System.Collections.Concurrent;
using System.Linq;
using System.Threading.Tasks;
using Xunit;
using Zalrevel.Ble;
using Zalrevel.Ble.AdvertisementInfos;
using Zalrevel.Ble.CharacteristicAccess;
using Zalrevel.Ble.Constants;
using Zalrevel.Ble.Constants.Enums;
using Zalrevel.Ble.Exceptions;
using Zalrevel.Ble.ServiceDefinitions;
using Zalrevel.Ble.ServiceDefinitions.Compression;
using Zalrevel.Ble.ServiceDefinitions.Guideline;
using Zalrevel.Ble.ServiceDefinitions.Lsu;
using Zalrevel.Ble.ServiceDefinitions.Session;
using Zalrevel.Ble.ServiceDefinitions.Ventilation;

namespace TeamReporter.Tests.Ble
{
    [Collection(SimulatedManikinCollection.Name)]
    public class ManikinBleTests
    {
        private readonly SimulatedManikinFixture _manikin;

        public ManikinBleTests(SimulatedManikinFixture manikin)
        {
            _manikin = manikin;
        }

        [Fact]
        public async Task Scan_FindsTheManikinAndChoosesTheClosest()
        {
            var device = await _manikin.FindAsync();
            // A second find for the fixture's far address puts another device in the scanner, so
            // GetClosestDeviceOrDefault has to choose between two.
            await _manikin.FindAsync(SimulatedManikinFixture.FarAddress);

            Assert.Equal("Resusci Anne QCPR", device.Name);
            Assert.Equal(ZalrevelDeviceType.ResusciAnneMk2, device.DeviceType);
            Assert.Equal(ManufacturerIdConstants.Zalrevel_Medical_AS, device.Manufacturer);
            Assert.Equal(ZalrevelDeviceStatus.Normal, device.AdvertisementInfo.DeviceStatus);
            Assert.Equal("RA12345678", device.AdvertisedSerialNumber);
            Assert.Equal(new Version(2, 5), device.AdvertisedResusciInfo.FirmwareVersionShortFormat);
            Assert.Same(device, Scanner.Instance.GetClosestDeviceOrDefault());
        }

        [Fact]
        public async Task Connect_DiscoversServicesAndReadsBatteryDeviceAndFirmwareInformation()
        {
            var device = await _manikin.ConnectAsync();

            // The battery level is a fraction, compared to three decimal places.
            Assert.Equal(0.85, await device.ReadBatteryLevelAsync(), 3);
            Assert.Equal("RA12345678", await device.ReadSerialNumberAsync());
            var modules = await device.ReadFirmwareInformationAsync();

            Assert.True(await device.HasServiceAsync(GuidelinesServiceDefinition.Id));
            // Single also fails if either module type appears more than once.
            Assert.Equal(new Version(2, 5, 0), modules.Single(m => m.FirmwareModuleType == FirmwareModuleType.Main).Version);
            Assert.Equal(new Version(1, 4, 0), modules.Single(m => m.FirmwareModuleType == FirmwareModuleType.CanModule).Version);
        }

        [Fact]
        public async Task Guidelines_AndSessionControl_AreReadAndWritten()
        {
            var device = await _manikin.ConnectAsync();

            var guidelines = await device.ReadGuidelinesAsync();
            Assert.Equal(1, guidelines.Single().Status.Number);
            // Reading the guidelines sets ActiveGuideline to the same instance that was read.
            Assert.Same(guidelines.Single(), device.ActiveGuideline);
            Assert.Equal(50, device.ActiveGuideline.Details.CompressionDepthGuideline_LowerLimit);

            await GuidelinesServiceDefinition.CompressionDepth.WriteAsync(device, new CompressionDepthGuideline { LowerLimit = 45, UpperLimit = 55 });
            // Read back after the write, the lower limit is the value just written.
            Assert.Equal(45, (await GuidelinesServiceDefinition.CompressionDepth.ReadAsync(device)).LowerLimit);

            // UpdateAsync hands the current value to the delegate by ref, so only Control changes
            // and the rest is written back as it was; the assertion on 30 compressions per series
            // checks that.
            await SessionServiceDefinition.SessionControl.UpdateAsync(device, (ref SessionControl c) => c.Control = SessionControlCommand.Pause);
            var sessionControl = await SessionServiceDefinition.SessionControl.ReadAsync(device);
            Assert.Equal(SessionControlCommand.Pause, sessionControl.Control);
            Assert.Equal(30, sessionControl.NumberOfCompressionsInASeries);
        }

        [Fact]
        public async Task StartedSession_NotifiesTheCompressionsAndVentilationsOfTheSessionFile()
        {
            var device = await _manikin.ConnectAsync();
            // Concurrent queues let the handlers add events while the test thread polls their
            // counts.
            var compressions = new ConcurrentQueue<CompressionCompleteEvent>();
            var ventilations = new ConcurrentQueue<VentilationCompleteEvent>();
            void OnCompression(CompressionCompleteEvent e) => compressions.Enqueue(e);
            void OnVentilation(VentilationCompleteEvent e) => ventilations.Enqueue(e);
            // Subscriptions come before the start command, so events from the session's first
            // moments reach the queues.
            await CompressionServiceDefinition.CompressionCompleteEvent.SubscribeAsync(device, OnCompression);
            await VentilationServiceDefinition.VentilationCompleteEventOneMl.SubscribeAsync(device, OnVentilation);

            await SessionServiceDefinition.SessionControl.UpdateAsync(device, (ref SessionControl c) => c.Control = SessionControlCommand.Start);
            // Polls at most 50 times every 100 ms, about 5 s, and stops early once two
            // compressions and at least one ventilation have arrived.
            for (var i = 0; i < 50 && (compressions.Count < 2 || ventilations.IsEmpty); i++)
            {
                await Task.Delay(100);
            }

            // Handlers are removed before asserting, so no further notification lands in the
            // queues being checked.
            await CompressionServiceDefinition.CompressionCompleteEvent.UnsubscribeAsync(device, OnCompression);
            await VentilationServiceDefinition.VentilationCompleteEventOneMl.UnsubscribeAsync(device, OnVentilation);
            // Exactly two compressions are expected in this start-time order, so a third event
            // arriving before the unsubscribe fails the test.
            Assert.Equal(new uint[] { 1000, 1540 }, compressions.Select(c => c.StartTime));
            var first = compressions.First();
            // The fields are cast to int so one tuple compares them all with the expected values.
            Assert.Equal((150, 53, 300, 110, false, HandPosition.Ok), ((int)first.TimeToPeak, (int)first.MaxCompressionDepth, (int)first.TimeToStop, (int)first.CompressionRate, first.IncompleteRelease, first.HandPosition));
            Assert.Equal(HandPosition.HandPosErrorLeft, compressions.Last().HandPosition);
            var ventilation = ventilations.Single();
            Assert.Equal((10000L, 1000, 500, 10), (ventilation.StartTime, ventilation.InflationTime, ventilation.PeakVolume, ventilation.VentilationRate));
        }

        [Fact]
        public void Payloads_ReadEachFieldFromItsOwnBytes()
        {
            // Time stamp, three compression counts, rate and depth, 7 ventilations, then the optional 12 % no-flow time.
            var scoring = new byte[] { 0, 0, 0, 0, 30, 0, 25, 0, 2, 0, 110, 52, 7, 0, 12 };
            // The 15 bytes read as 4 zero time-stamp bytes, counts 30, 25 and 2 as little-endian
            // 16-bit values, rate 110, depth 52, 7 ventilations in two bytes, and the optional 12.
            var full = new ExtendedAdvertisementInfoLittleScoring(scoring);
            // Dropping the final byte leaves 14 bytes, and the missing no-flow field then reads as
            // 0 instead of failing.
            var withoutNoFlowTime = new ExtendedAdvertisementInfoLittleScoring(scoring[..^1]);
            var ioResponse = System.Text.Encoding.UTF8.GetBytes("{\"IO\":\"Valve\",\"OP\":\"Get\",\"Value\":\"Open\"}");

            Assert.Equal((7, 12), (full.TotalVentilations, full.PercentNoFlowTime));
            Assert.Equal((7, 0), (withoutNoFlowTime.TotalVentilations, withoutNoFlowTime.PercentNoFlowTime));
            // The response is UTF-8 JSON, parsed into its IO, OP and Value fields.
            Assert.True(PredefinedReadableCharacteristicObjectExtensions.TryParseFromBytes(ioResponse, out LsuDiagnosticIoControlPointResponse response));
            Assert.Equal(("Valve", "Get", "Open"), (response.IO, response.OP, response.Value));
        }

        [Fact]
        public async Task Disconnect_IsReportedAndALaterReadFails()
        {
            var device = await _manikin.ConnectAsync();
            var disconnected = false;
            device.Disconnected += (_, _) => disconnected = true;

            Assert.True(await device.DisconnectAsync());

            Assert.True(disconnected);
            Assert.True(device.IsDisconnected);
            // After the disconnect the battery service is no longer found, so the read throws
            // ServiceNotFoundInDeviceException.
            await Assert.ThrowsAsync<ServiceNotFoundInDeviceException>(() => BatteryServiceDefinition.BatteryLevel.ReadAsync(device));
            await _manikin.ForgetDisconnectedDevicesAsync();
        }
    }
}
