/*
 * Describes the compression GATT service: its name, its UUID and four characteristic accessors.
 * Two accessors decode structured payloads, CompressionCompleteEvent and CompressionWave. The
 * other two carry plain unsigned integers for the pause in compressions. Their UUIDs follow the
 * service UUID, counting up from 00200021 to 00200024.
 */
using System;
using Zalrevel.Ble.Attributes;
using Zalrevel.Ble.CharacteristicAccess;
using Zalrevel.Ble.ServiceDefinitions.Compression;

namespace Zalrevel.Ble.ServiceDefinitions
{
    /// <summary>
    /// Reports each compression while a session runs.
    /// </summary>
    [ServiceDefinition]
    public static class CompressionServiceDefinition
    {
        public static readonly string Name = "Compression Service";
        /// <summary>
        /// This is the service's own UUID; the characteristics below share every part of it except
        /// the first group.
        /// </summary>
        public static readonly Guid Id = new ("00200020-D746-4092-84E7-DAD34863FE4A");

        /// <summary>
        /// Both of these structured characteristics use the generic Create, so each payload is
        /// decoded into the type named in its accessor.
        /// </summary>
        public static readonly CharacteristicAccessService<CompressionCompleteEvent> CompressionCompleteEvent       = CharacteristicAccessService.Create<CompressionCompleteEvent>(new Guid("00200021-D746-4092-84E7-DAD34863FE4A"), "Compression Complete Event");
        /// <summary>
        /// CompressionWave gets its own characteristic, separate from the completed-compression
        /// event above it.
        /// </summary>
        public static readonly CharacteristicAccessService<CompressionWave>          CompressionWave                = CharacteristicAccessService.Create<CompressionWave>(new Guid("00200022-D746-4092-84E7-DAD34863FE4A"), "Compression Wave");
        /// <summary>
        /// Length of the current pause in compressions.
        /// </summary>
        public static readonly CharacteristicAccessService<ushort>                   CompressionInactivityTime      = CharacteristicAccessService.CreateForUInt16(new Guid("00200023-D746-4092-84E7-DAD34863FE4A"), "Compression Inactivity Time");
        /// <summary>
        /// Session time at which the current pause in compressions started.
        /// </summary>
        public static readonly CharacteristicAccessService<uint>                     CompressionInactivityStartTime = CharacteristicAccessService.CreateForUInt32(new Guid("00200024-D746-4092-84E7-DAD34863FE4A"), "Compression Inactivity Start Time");
    }
}
