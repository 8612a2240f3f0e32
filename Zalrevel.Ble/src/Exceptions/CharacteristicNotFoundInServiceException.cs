/*
 * Exception for a characteristic missing from a device's service; the message walks from the
 * device to the service name, then the characteristic name and id, and the service descriptor is
 * kept for handlers.
 */
using Zalrevel.Ble.CharacteristicAccess;

namespace Zalrevel.Ble.Exceptions {
    public class CharacteristicNotFoundInServiceException : ZalrevelBleException {

        public CharacteristicAccessService CharacteristicAccessService { get; }

        public CharacteristicNotFoundInServiceException(CharacteristicAccessService characteristicAccessService, Device device)
            : base(
                $"Can't find {device} > {characteristicAccessService.ServiceName} > {characteristicAccessService.CharacteristicName} ({characteristicAccessService.CharacteristicId})" // the device's ToString() gives a more helpful error message
            ) {
            
            this.CharacteristicAccessService = characteristicAccessService;
        }
    }

}
