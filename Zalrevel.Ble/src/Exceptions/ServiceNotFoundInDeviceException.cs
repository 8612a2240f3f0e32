/*
 * Exception for a service missing from a device; the message shows the device, then the service
 * name and its id, and the service descriptor stays available to handlers.
 */
using Zalrevel.Ble.CharacteristicAccess;

namespace Zalrevel.Ble.Exceptions {
    public class ServiceNotFoundInDeviceException : ZalrevelBleException {

        public CharacteristicAccessService CharacteristicAccessService { get; }

        public ServiceNotFoundInDeviceException(CharacteristicAccessService characteristicAccessService, Device device) 
            : base(
                $"Can't find {device} > {characteristicAccessService.ServiceName} ({characteristicAccessService.ServiceId})" // the device's ToString() gives a more helpful error message
            ) {
            
            this.CharacteristicAccessService = characteristicAccessService;
        }
    }

}
