/*
 * Locates one Bluetooth LE characteristic on a device and maps its raw bytes to a .NET value.
 * Static factories return a typed subclass: Create builds one for class types with a parameterless
 * constructor, while each CreateFor... method pairs a writer lambda (value to byte array) with a
 * reader lambda (byte array to value). The characteristic id and name are fixed at construction,
 * but the owning service id is assigned afterwards through SetServiceInformation, and the lookup
 * methods search by that id. Each lookup calls the device again rather than caching a result here,
 * then either throws, returns null, or collects matches across all services with that id.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using Zalrevel.Ble.Exceptions;
using Zalrevel.Helpers;
using Zalrevel.Helpers.Logging;

namespace Zalrevel.Ble.CharacteristicAccess
{
    public abstract partial class CharacteristicAccessService
    {
        /// <summary>
        /// The .NET type the concrete subclass converts to and from; the typed subclasses supply
        /// it.
        /// </summary>
        public abstract Type ValueType { get; }

        /// <summary>
        /// Uses the predefined-type subclass, which is given no reader or writer lambdas here;
        /// TObject is constrained to a class with a public parameterless constructor.
        /// </summary>
        public static CharacteristicAccessService<TObject> Create<TObject>(Guid characteristicId, string name) where TObject : class, new() => new CharacteristicAccessServiceForPredefinedTypes<TObject>(
            characteristicId: characteristicId,
            name: name
        );

        /// <summary>
        /// All remaining factories build the simple-type subclass from a writer that turns the
        /// value into bytes and a reader that turns received bytes back. Both conversions come from
        /// extension helpers, so byte order and length rules live there and not in this class.
        /// </summary>
        public static CharacteristicAccessService<TEnum> CreateForEnum<TEnum>(Guid characteristicId, string name) where TEnum : Enum => new CharacteristicAccessServiceForSimpleTypes<TEnum>(
            characteristicId: characteristicId,
            name: name,
            bufferWriter: characteristicValue => characteristicValue.ToByteArray(),
            bufferReader: value => value.ToEnum<TEnum>()
        );

        public static CharacteristicAccessService<sbyte> CreateForSByte(Guid characteristicId, string name) => new CharacteristicAccessServiceForSimpleTypes<sbyte>(
            characteristicId: characteristicId,
            name: name,
            bufferWriter: characteristicValue => characteristicValue.ToByteArray(),
            bufferReader: value => value.ToSByte()
        );

        public static CharacteristicAccessService<byte> CreateForByte(Guid characteristicId, string name) => new CharacteristicAccessServiceForSimpleTypes<byte>(
            characteristicId: characteristicId,
            name: name,
            bufferWriter: characteristicValue => characteristicValue.ToByteArray(),
            bufferReader: value => value.ToByte()
        );

        public static CharacteristicAccessService<bool> CreateForBoolean(Guid characteristicId, string name) => new CharacteristicAccessServiceForSimpleTypes<bool>(
            characteristicId: characteristicId,
            name: name,
            bufferWriter: characteristicValue => characteristicValue.ToByteArray(),
            bufferReader: value => value.ToBoolean()
        );

        public static CharacteristicAccessService<short> CreateForInt16(Guid characteristicId, string name) => new CharacteristicAccessServiceForSimpleTypes<short>(
            characteristicId: characteristicId,
            name: name,
            bufferWriter: characteristicValue => characteristicValue.ToByteArray(),
            bufferReader: value => value.ToInt16()
        );

        public static CharacteristicAccessService<ushort> CreateForUInt16(Guid characteristicId, string name) => new CharacteristicAccessServiceForSimpleTypes<ushort>(
            characteristicId: characteristicId,
            name: name,
            bufferWriter: characteristicValue => characteristicValue.ToByteArray(),
            bufferReader: value => value.ToUInt16()
        );

        public static CharacteristicAccessService<int> CreateForInt32(Guid characteristicId, string name) => new CharacteristicAccessServiceForSimpleTypes<int>(
            characteristicId: characteristicId,
            name: name,
            bufferWriter: characteristicValue => characteristicValue.ToByteArray(),
            bufferReader: value => value.ToInt32()
        );

        public static CharacteristicAccessService<uint> CreateForUInt32(Guid characteristicId, string name) => new CharacteristicAccessServiceForSimpleTypes<uint>(
            characteristicId: characteristicId,
            name: name,
            bufferWriter: characteristicValue => characteristicValue.ToByteArray(),
            bufferReader: value => value.ToUInt32()
        );

        public static CharacteristicAccessService<long> CreateForInt64(Guid characteristicId, string name) => new CharacteristicAccessServiceForSimpleTypes<long>(
            characteristicId: characteristicId,
            name: name,
            bufferWriter: characteristicValue => characteristicValue.ToByteArray(),
            bufferReader: value => value.ToInt64()
        );

        public static CharacteristicAccessService<ulong> CreateForUInt64(Guid characteristicId, string name) => new CharacteristicAccessServiceForSimpleTypes<ulong>(
            characteristicId: characteristicId,
            name: name,
            bufferWriter: characteristicValue => characteristicValue.ToByteArray(),
            bufferReader: value => value.ToUInt64()
        );

        public static CharacteristicAccessService<char> CreateForChar(Guid characteristicId, string name) => new CharacteristicAccessServiceForSimpleTypes<char>(
            characteristicId: characteristicId,
            name: name,
            bufferWriter: characteristicValue => characteristicValue.ToByteArray(),
            bufferReader: value => value.ToChar()
        );

        public static CharacteristicAccessService<double> CreateForDouble(Guid characteristicId, string name) => new CharacteristicAccessServiceForSimpleTypes<double>(
            characteristicId: characteristicId,
            name: name,
            bufferWriter: characteristicValue => characteristicValue.ToByteArray(),
            bufferReader: value => value.ToDouble()
        );

        public static CharacteristicAccessService<float> CreateForSingle(Guid characteristicId, string name) => new CharacteristicAccessServiceForSimpleTypes<float>(
            characteristicId: characteristicId,
            name: name,
            bufferWriter: characteristicValue => characteristicValue.ToByteArray(),
            bufferReader: value => value.ToSingle()
        );

        /// <summary>
        /// Strings are read back as UTF-8, while the writer uses the same ToByteArray helper as the
        /// numeric types.
        /// </summary>
        public static CharacteristicAccessService<string> CreateForUtf8String(Guid characteristicId, string name) => new CharacteristicAccessServiceForSimpleTypes<string>(
            characteristicId: characteristicId,
            name: name,
            bufferWriter: characteristicValue => characteristicValue.ToByteArray(),
            bufferReader: value => value.ToUtf8String()
        );

        /// <summary>
        /// Version is read-only through this service: the writer throws on any write, and the
        /// reader falls back to new Version(), which is 0.0, through ToVersionOrDefault.
        /// </summary>
        public static CharacteristicAccessService<Version> CreateForVersion(Guid characteristicId, string name) => new CharacteristicAccessServiceForSimpleTypes<Version>(
            characteristicId: characteristicId,
            name: name,
            bufferWriter: versionObject => throw new Exception($"We don't write Versions, can't write {versionObject}"),
            bufferReader: value => value.ToVersionOrDefault(defaultValue: new Version())
        );

        /// <summary>
        /// Both lambdas return their argument as is, so byte arrays pass through with no
        /// conversion.
        /// </summary>
        public static CharacteristicAccessService<byte[]> CreateForByteArray(Guid characteristicId, string name) => new CharacteristicAccessServiceForSimpleTypes<byte[]>(
            characteristicId: characteristicId,
            name: name,
            bufferWriter: value => value,
            bufferReader: value => value
        );

        /// <summary>
        /// Stays Guid.Empty until SetServiceInformation runs; GetCharacteristicAsync and
        /// GetCharacteristicsAsync look services up by this id.
        /// </summary>
        public Guid ServiceId { get; private set; }

        public string ServiceName { get; private set; }
        
        /// <summary>
        /// Only the characteristic identity is set here; the service side is filled in later by
        /// SetServiceInformation.
        /// </summary>
        protected CharacteristicAccessService(Guid id, string name)
        {
            CharacteristicId = id;
            CharacteristicName = name;
        }
        
        // ReSharper disable once UnusedAutoPropertyAccessor.Global
        public Guid CharacteristicId { get; }

        public string CharacteristicName { get; }

        /// <summary>
        /// Binds this characteristic to its service and resolves a readable service name; if it is
        /// not called first, lookups search for Guid.Empty.
        /// </summary>
        internal void SetServiceInformation(Guid serviceId)
        {
            ServiceId = serviceId;
            // An id missing from Known.Services takes the name registered under Guid.Empty
            // instead.
            ServiceName = Known.Services.ContainsKey(ServiceId)
                ? Known.Services[ServiceId]
                : Known.Services[Guid.Empty];
        }
        
        public override string ToString() => $"{CharacteristicName} ({CharacteristicId})";

        /// <summary>
        /// Resolves the service first and then the characteristic inside it, throwing a different
        /// exception for each missing level so a caller can tell which lookup failed.
        /// </summary>
        public async Task<Characteristic> GetCharacteristicAsync(Device device)
        {
// ReSharper disable once JoinDeclarationAndInitializer
            Service service;
            var service1 = await device.GetServiceOrDefaultAsync(ServiceId); //dont use 'await using (...)'
            // ReSharper disable once RedundantAssignment
            service = service1;

            if (service is null) //always get the latest services collection from the device (they may have changed)
                throw new ServiceNotFoundInDeviceException(this, device);

// ReSharper disable once JoinDeclarationAndInitializer
            Characteristic characteristic;
            var characteristic1 = await service.GetCharacteristicOrDefaultAsync(CharacteristicId);
            // ReSharper disable once RedundantAssignment
            characteristic = characteristic1;

            if (characteristic is null) //always get the latest characteristics collection from the device (they may have changed)
                throw new CharacteristicNotFoundInServiceException(this, device);

            return characteristic;
        }

        /// <summary>
        /// Null-returning form of GetCharacteristicAsync: any exception, including both not-found
        /// exceptions, is logged as a warning on the device tagged CharacteristicAccess and then
        /// swallowed.
        /// </summary>
        public async Task<Characteristic> TryGetCharacteristicAsync(Device device)
        {
            try
            {
                var characteristic = await GetCharacteristicAsync(device);
                return characteristic;
            }
            catch (Exception e)
            {
                device.Warn(e.Message, "CharacteristicAccess", e);
                return null;
            }
        }

        /// <summary>
        /// Unlike GetCharacteristicAsync, this copes with a device exposing several services with
        /// the same id, or none. It asks every matching service for the characteristic and keeps
        /// each hit, so the result may be empty or hold more than one entry.
        /// </summary>
        public async Task<IEnumerable<Characteristic>> GetCharacteristicsAsync(Device device)
        {
// ReSharper disable once JoinDeclarationAndInitializer
            IEnumerable<Service> services;
            var enumerable = await device.GetServicesAsync(ServiceId); //dont use 'await using (...)'
            // ReSharper disable once RedundantAssignment
            services = enumerable;

            // A null services result counts as no services and gives an empty list, not an
            // exception.
            if (services is null) //always get the latest services collection from the device (they may have changed)
                return new List<Characteristic>();

            var output = new List<Characteristic>();
            foreach (var service in services) //find the service with requested id on all services on device
            {
// ReSharper disable once JoinDeclarationAndInitializer
                Characteristic characteristic;
                var characteristic1 = await service.GetCharacteristicOrDefaultAsync(CharacteristicId); //always get the latest characteristics collection from the device (they may have changed)
                // ReSharper disable once RedundantAssignment
                characteristic = characteristic1;

                if (characteristic is not null) output.Add(characteristic); //find the characteristic withrequested id in all services on device
            }

            return output;
        }

        /// <summary>
        /// True when at least one matching service holds the characteristic; a missing service or
        /// characteristic gives false rather than an exception.
        /// </summary>
        public async Task<bool> HasCharacteristicAsync(Device device)
        {
            var csc = await GetCharacteristicsAsync(device);
            // ReSharper disable once PossibleMultipleEnumeration
            return csc.Any();
        }
    }
}
