/*
 * Drives a Bluetooth LE device's session by writing commands to its session control characteristic
 * and setting its CPR protocol characteristic. Every public command method funnels into
 * SendSessionCommand, which rewrites the control value and, on Android only, waits 500 ms before
 * its task completes. AbortSessionAsync chains two such commands.
 */
using System;
using System.ComponentModel;
using System.Threading.Tasks;

using Zalrevel.Ble;
using Zalrevel.Ble.ServiceDefinitions;
using Zalrevel.Ble.CharacteristicAccess;
using Zalrevel.Ble.ServiceDefinitions.Session;

using Xamarin.Essentials;

using TeamReporter.App.Shared.AOP.Attributes;

namespace TeamReporter.App.Shared.Helpers
{    
    public static class SessionHelper
    {
        public static Task SetSessionToConfigModeAsync(Device device)
        {
            return SendSessionCommand(device, SessionControlCommand.Config); //CAUTION !!!!
        }

        public static Task StartSessionAsync(Device device)
        {
            return SendSessionCommand(device, SessionControlCommand.Start);
        }

        public static Task StopSessionAsync(Device device)
        {
            return SendSessionCommand(device, SessionControlCommand.Stop);
        }

        [AsyncErrorHandler]
        public static async Task AbortSessionAsync(Device device)
        {
            // Order matters: the session is aborted first, then the manikin is put into
            // configuration mode; each step waits for the previous write to finish.
            await SendSessionCommand(device, SessionControlCommand.Abort);

            await SetSessionToConfigModeAsync(device); 
        }

        public static Task PauseSessionAsync(Device device)
        {
            return SendSessionCommand(device, SessionControlCommand.Pause);
        }

        public static Task AutoStartSessionAsync(Device device)
        {
            return SendSessionCommand(device, SessionControlCommand.Autostart);
        }

        public static Task SetProtocolAsync(Device device, CprProtocolEnum protocol)
        {
            // UpdateAsync hands the callback the characteristic's current value by reference, and
            // whatever the callback leaves in item is the new value.
            return SessionServiceDefinition.CprProtocol.UpdateAsync(device, (ref CprProtocolEnum item) =>
            {
                // The check runs on the value read in, not on the protocol argument, and throws
                // before item is replaced.
                if (!Enum.IsDefined(typeof(CprProtocolEnum), item)) throw new InvalidEnumArgumentException("item", (int)item, typeof(CprProtocolEnum));

                item = protocol;
            });
        }

        [AsyncErrorHandler]
        private static async Task SendSessionCommand(Device device, SessionControlCommand command)
        {
            // Only the Control field is assigned; any other fields of SessionControl keep the
            // values the callback received.
            await SessionServiceDefinition.SessionControl.UpdateAsync(device, (ref SessionControl c) => c.Control = command);
            
            // Because this follows every command, an Android abort waits 500 ms after each of its
            // two writes, one second in total.
            if (DeviceInfo.Platform == DevicePlatform.Android) await Task.Delay(500);
        }
    }
}
