/*
 * Drives a connected Bluetooth LE device by reading and writing characteristics described on
 * AedLinkServiceDefinition, with one public method per operation. Each method first asks the
 * characteristic whether the operation is allowed on the given device. If it is not, the method
 * returns without doing anything and without telling the caller. The two rhythm setters read the
 * EcgRhythm value, change one field and write the whole value back, so the other field keeps what
 * the device last reported. The other methods write a single value, and every write passes true
 * for waiting on the response.
 */
using System;
using System.Threading.Tasks;
using Zalrevel.Ble;
using Zalrevel.Ble.ServiceDefinitions;
using TeamReporter.App.Shared.AOP.Attributes;
using TeamReporter.App.Shared.Services.Interfaces;

namespace TeamReporter.App.Shared.Services
{
    /// <summary>
    /// Holds no fields, so each call works only on the device passed in and one instance can serve
    /// several devices.
    /// </summary>
    public class AedLinkService : IAedLinkService
    {
        /// <summary>
        /// No method catches exceptions itself, so how a failed read or write surfaces depends
        /// entirely on what this attribute is wired to do.
        /// </summary>
        [AsyncErrorHandler]
        public async Task SetCurrentRhythm(Device device, AedEcgRhythms rhythm)
        {
            // A named constant, so the WriteAsync call reads as a request to wait for the device's
            // response rather than a bare true.
            const bool andWaitForResponse = true;

            // Only readability is checked before the later write; if the characteristic cannot be
            // read, the method returns quietly and the rhythm stays unchanged.
            var canRead = await AedLinkServiceDefinition.EcgRhythm.CanReadAsync(device)
                                                                  .ConfigureAwait(false);

            if (canRead)
            {
                // The full value is read first so WaitingEcg is preserved: if the device holds
                // running A and waiting B, setting running to C writes back C and B.
                var ecgRhythm = await AedLinkServiceDefinition.EcgRhythm.ReadAsync(device)
                                                                        .ConfigureAwait(false);

                // Update the RunningEcg property
                ecgRhythm.RunningEcg = rhythm;

                // Write the updated value back to the device
                await AedLinkServiceDefinition.EcgRhythm.WriteAsync(device, ecgRhythm, andWaitForResponse).ConfigureAwait(false);
            }
        }

        /// <summary>
        /// Mirrors SetCurrentRhythm, including the readability-only check, but replaces WaitingEcg
        /// and keeps RunningEcg as read from the device.
        /// </summary>
        [AsyncErrorHandler]
        public async Task SetNextRhythm(Device device, AedEcgRhythms rhythm)
        {
            const bool andWaitForResponse = true;

            var canRead = await AedLinkServiceDefinition.EcgRhythm.CanReadAsync(device).ConfigureAwait(false);

            if (canRead)
            {
                var ecgRhythm = await AedLinkServiceDefinition.EcgRhythm.ReadAsync(device)
                                                                        .ConfigureAwait(false);

                // Update the WaitingEcg property
                ecgRhythm.WaitingEcg = rhythm;

                // Write the updated value back to the device
                await AedLinkServiceDefinition.EcgRhythm.WriteAsync(device, ecgRhythm, andWaitForResponse).ConfigureAwait(false);
            }
        }

        /// <summary>
        /// Writes the scenario directly with no prior read, gated only on the Scenario
        /// characteristic being writable.
        /// </summary>
        [AsyncErrorHandler]
        public async Task SetScenario(Device device, ScenarioEnum scenarioEnum)
        {
            const bool andWaitForResponse = true;

            var canWrite = await AedLinkServiceDefinition.Scenario.CanWriteAsync(device).ConfigureAwait(false);

            if (canWrite)
            {
                await AedLinkServiceDefinition.Scenario.WriteAsync(device, scenarioEnum, andWaitForResponse).ConfigureAwait(false);
            }
        }

        /// <summary>
        /// Uses a characteristic separate from Scenario, so selecting a scenario and sending it a
        /// control command are two distinct calls.
        /// </summary>
        [AsyncErrorHandler]
        public async Task ControlScenario(Device device, AedScenarioControlCommand controlCommand)
        {
            const bool andWaitForResponse = true;

            var canWrite = await AedLinkServiceDefinition.ScenarioControl.CanWriteAsync(device).ConfigureAwait(false);

            if (canWrite)
            {
                await AedLinkServiceDefinition.ScenarioControl.WriteAsync(device, controlCommand, andWaitForResponse).ConfigureAwait(false);
            }
        }

        /// <summary>
        /// Nothing is read back after the write, so the caller gets no confirmation of the pads
        /// state beyond the write completing.
        /// </summary>
        [AsyncErrorHandler]
        public async Task OverridePads(Device device, PadsStatus padsStatus)
        {
            const bool andWaitForResponse = true;

            var canWrite = await AedLinkServiceDefinition.SimulatedPadsOverride.CanWriteAsync(device).ConfigureAwait(false);

            if (canWrite)
            {
                await AedLinkServiceDefinition.SimulatedPadsOverride.WriteAsync(device, padsStatus, andWaitForResponse).ConfigureAwait(false);
            }
        }

        /// <summary>
        /// This method and every one below it write one fixed command to the shared
        /// AedRemoteControl characteristic and differ only in the enum member sent.
        /// </summary>
        [AsyncErrorHandler]
        public async Task SimulatePatientMovement(Device device)
        {
            const bool andWaitForResponse = true;

            var canWrite = await AedLinkServiceDefinition.AedRemoteControl.CanWriteAsync(device).ConfigureAwait(false);

            if (canWrite)
            {
                await AedLinkServiceDefinition.AedRemoteControl.WriteAsync(device, AedRemoteControlCommands.SimulatedPatientMovement, andWaitForResponse).ConfigureAwait(false);
            }
        }

        /// <summary>
        /// Nothing here records earlier calls, so calling this twice sends the command twice.
        /// </summary>
        [AsyncErrorHandler]
        public async Task SimulateBatteryLow(Device device)
        {
            const bool andWaitForResponse = true;

            var canWrite = await AedLinkServiceDefinition.AedRemoteControl.CanWriteAsync(device).ConfigureAwait(false);

            if (canWrite)
            {
                await AedLinkServiceDefinition.AedRemoteControl.WriteAsync(device, AedRemoteControlCommands.SimulateBatteryLow, andWaitForResponse).ConfigureAwait(false);
            }
        }

        [AsyncErrorHandler]
        public async Task SimulateAedFailure(Device device)
        {
            const bool andWaitForResponse = true;

            var canWrite = await AedLinkServiceDefinition.AedRemoteControl.CanWriteAsync(device).ConfigureAwait(false);

            if (canWrite)
            {
                await AedLinkServiceDefinition.AedRemoteControl.WriteAsync(device, AedRemoteControlCommands.SimulateAedFailure, andWaitForResponse).ConfigureAwait(false);
            }
        }

        /// <summary>
        /// Volume moves one step per call and takes no level argument, so reaching a given volume
        /// needs repeated calls.
        /// </summary>
        [AsyncErrorHandler]
        public async Task AudioVolumeDown(Device device)
        {
            const bool andWaitForResponse = true;

            var canWrite = await AedLinkServiceDefinition.AedRemoteControl.CanWriteAsync(device).ConfigureAwait(false);

            if (canWrite)
            {
                await AedLinkServiceDefinition.AedRemoteControl.WriteAsync(device, AedRemoteControlCommands.AudioVolumeDown, andWaitForResponse).ConfigureAwait(false);
            }
        }

        [AsyncErrorHandler]
        public async Task AudioVolumeUp(Device device)
        {
            const bool andWaitForResponse = true;

            var canWrite = await AedLinkServiceDefinition.AedRemoteControl.CanWriteAsync(device).ConfigureAwait(false);

            if (canWrite)
            {
                await AedLinkServiceDefinition.AedRemoteControl.WriteAsync(device, AedRemoteControlCommands.AudioVolumeUp, andWaitForResponse).ConfigureAwait(false);
            }
        }

        /// <summary>
        /// Sends CprFirst through the same remote-control path; if the characteristic is not
        /// writable, the call does nothing.
        /// </summary>
        [AsyncErrorHandler]
        public async Task SetCprFirst(Device device)
        {
            const bool andWaitForResponse = true;

            var canWrite = await AedLinkServiceDefinition.AedRemoteControl.CanWriteAsync(device).ConfigureAwait(false);

            if (canWrite)
            {
                await AedLinkServiceDefinition.AedRemoteControl.WriteAsync(device, AedRemoteControlCommands.CprFirst, andWaitForResponse).ConfigureAwait(false);
            }
        }
    }
}
