using System;
using System.ComponentModel;
using System.Threading.Tasks;
using Zalrevel.Ble.CharacteristicAccess;
using Zalrevel.Helpers.Logging;

namespace Zalrevel.Ble.Abstraction
{
    // KEEP THIS ONE PUBLIC: users of this library need to use it
    public interface ICharacteristic : ILoggableObject, INotifyPropertyChanged
    {
        /// <summary>
        /// Owning service, which leads back to the device; listener matching relies on this chain.
        /// </summary>
        Service Service { get; }

        // The unique identifying GUID of the characteristic
        Guid Id { get; }
        string Name { get; }

        // Return the entire current value currently in memory
        byte[] Value { get; }

        CharacteristicAccessService AccessService { get; }

        bool IsRead { get; }
        bool IsWrite { get; }
        bool IsNotify { get; }
        /// <summary>
        /// True only between StartListeningAsync and StopListeningAsync; access services use it to
        /// avoid starting or stopping twice.
        /// </summary>
        bool IsListening { get; }

        Task<byte[]> ReadValueAsync(bool useLastValueIfPreviouslyRead = false);
                
        /// <summary>
        /// When the second argument is false, a value equal to the current one may not be sent
        /// again.
        /// </summary>
        Task<bool> WriteValueAsync(byte[] value, bool rewriteEvenIfOldValueMatchesNewValue = true);

        Task StartListeningAsync();

        Task StopListeningAsync();
    }
}
