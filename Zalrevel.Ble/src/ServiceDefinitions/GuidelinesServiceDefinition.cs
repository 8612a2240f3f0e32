/*
 * Declares the Guidelines BLE service as a static table: a display name, the service UUID and one
 * CharacteristicAccessService per characteristic, each built from a UUID and a label. Structured
 * characteristics use Create<T>, while single values use the Boolean, Byte, UInt16 or ByteArray
 * factories. All UUIDs share the trailing groups D746-4092-84E7-DAD34863FE4A and differ only in
 * the first group, from 00000231 for the service up to 00000256. The fields are initialized once,
 * in declaration order, when the class is first used, and the class carries the ServiceDefinition
 * attribute.
 */
using System;
using Zalrevel.Ble.Attributes;
using Zalrevel.Ble.CharacteristicAccess;
using Zalrevel.Ble.ServiceDefinitions.Guideline;

namespace Zalrevel.Ble.ServiceDefinitions
{
    /// <summary>
    /// Static class, so the definitions are reached only through the type name and never
    /// instantiated.
    /// </summary>
    [ServiceDefinition]
    public static class GuidelinesServiceDefinition
    {
        public static readonly string Name = "Guidelines Service";
        /// <summary>
        /// Target-typed new parses the string; a malformed UUID here or in any field below would
        /// throw FormatException during type initialization, which surfaces as
        /// TypeInitializationException on first use of any member.
        /// </summary>
        public static readonly Guid Id = new ("00000231-D746-4092-84E7-DAD34863FE4A");

        /// <summary>
        /// Compression characteristics take ids 00000232 through 00000239 in the order declared;
        /// each field is readonly, so the reference cannot be replaced after initialization.
        /// </summary>
        public static readonly CharacteristicAccessService<CompressionDetectionGuideline> CompressionDetection         = CharacteristicAccessService.Create<CompressionDetectionGuideline>(new Guid("00000232-D746-4092-84E7-DAD34863FE4A"), "Compression Detection");
        public static readonly CharacteristicAccessService<CompressionDepthGuideline>     CompressionDepth             = CharacteristicAccessService.Create<CompressionDepthGuideline>(new Guid("00000233-D746-4092-84E7-DAD34863FE4A"), "Compression Depth");
        public static readonly CharacteristicAccessService<CompressionReleaseGuideline>   CompressionRelease           = CharacteristicAccessService.Create<CompressionReleaseGuideline>(new Guid("00000234-D746-4092-84E7-DAD34863FE4A"), "Compression Release");
        public static readonly CharacteristicAccessService<CompressionRateGuideline>      CompressionRate              = CharacteristicAccessService.Create<CompressionRateGuideline>(new Guid("00000235-D746-4092-84E7-DAD34863FE4A"), "Compression Rate");
        public static readonly CharacteristicAccessService<CompressionInactivityGuideline>CompressionInactivity        = CharacteristicAccessService.Create<CompressionInactivityGuideline>(new Guid("00000236-D746-4092-84E7-DAD34863FE4A"), "Compression Inactivity");
        public static readonly CharacteristicAccessService<CompressionCountGuideline>     CompressionCount             = CharacteristicAccessService.Create<CompressionCountGuideline>(new Guid("00000237-D746-4092-84E7-DAD34863FE4A"), "Compression Count");
        /// <summary>
        /// Hand position is a plain flag, read through the Boolean factory rather than a guideline
        /// type.
        /// </summary>
        public static readonly CharacteristicAccessService<bool>                          CompressionHandPosition      = CharacteristicAccessService.CreateForBoolean(new Guid("00000238-D746-4092-84E7-DAD34863FE4A"), "Compression Hand Position");
        /// <summary>
        /// Marked Obsolete without the error flag, so references still build but raise a warning;
        /// the characteristic stays reachable as raw bytes.
        /// </summary>
        [Obsolete("Deprecated")] 
        public static readonly CharacteristicAccessService<byte[]>                        CompressionCycles            = CharacteristicAccessService.CreateForByteArray(new Guid("00000239-D746-4092-84E7-DAD34863FE4A"), "Compression Cycles");

        /// <summary>
        /// Ventilation ids start at 00000240; detection is a bare 16-bit value read through the
        /// UInt16 factory.
        /// </summary>
        public static readonly CharacteristicAccessService<ushort>                         VentilationDetection        = CharacteristicAccessService.CreateForUInt16(new Guid("00000240-D746-4092-84E7-DAD34863FE4A"), "Ventilation Detection");
        public static readonly CharacteristicAccessService<VentilationVolumeGuideline>     VentilationVolume           = CharacteristicAccessService.Create<VentilationVolumeGuideline>(new Guid("00000241-D746-4092-84E7-DAD34863FE4A"), "Ventilation Volume");
        public static readonly CharacteristicAccessService<VentilationRateGuideline>       VentilationRate             = CharacteristicAccessService.Create<VentilationRateGuideline>(new Guid("00000242-D746-4092-84E7-DAD34863FE4A"), "Ventilation Rate");
        public static readonly CharacteristicAccessService<VentilationInflationTimeGuideline>VentilationInflationTime = CharacteristicAccessService.Create<VentilationInflationTimeGuideline>(new Guid("00000243-D746-4092-84E7-DAD34863FE4A"), "Ventilation Inflation Time");
        public static readonly CharacteristicAccessService<VentilationCountGuideline>      VentilationCount            = CharacteristicAccessService.Create<VentilationCountGuideline>(new Guid("00000244-D746-4092-84E7-DAD34863FE4A"), "Ventilation Count");
        /// <summary>
        /// Inactivity uses 00000246 and a single byte, while 00000245 belongs to the deprecated
        /// VentilationCycles below, so declaration order and id order differ here.
        /// </summary>
        public static readonly CharacteristicAccessService<byte>                           VentilationInactivity       = CharacteristicAccessService.CreateForByte(new Guid("00000246-D746-4092-84E7-DAD34863FE4A"), "Ventilation Inactivity");
        public static readonly CharacteristicAccessService<PreVentilationGuideline>        PreVentilationGuideline     = CharacteristicAccessService.Create<PreVentilationGuideline>(new Guid("00000247-D746-4092-84E7-DAD34863FE4A"), "Pre Ventilation Guideline");
        /// <summary>
        /// Same obsolete treatment as CompressionCycles; its id 00000245 falls between
        /// VentilationCount and VentilationInactivity.
        /// </summary>
        [Obsolete("Deprecated")] 
        public static readonly CharacteristicAccessService<byte[]>                         VentilationCycles           = CharacteristicAccessService.CreateForByteArray(new Guid("00000245-D746-4092-84E7-DAD34863FE4A"), "Ventilation Cycles");

        /// <summary>
        /// Service-wide characteristics begin at 00000250; Description and Status each decode into
        /// their own type.
        /// </summary>
        public static readonly CharacteristicAccessService<GuidelinesDescription>          Description                 = CharacteristicAccessService.Create<GuidelinesDescription>(new Guid("00000250-D746-4092-84E7-DAD34863FE4A"), "Description");
        public static readonly CharacteristicAccessService<GuidelinesStatus>               Status                      = CharacteristicAccessService.Create<GuidelinesStatus>(new Guid("00000251-D746-4092-84E7-DAD34863FE4A"), "Status");
        /// <summary>
        /// Available, Enumeration and Activation are each a single raw byte; this class gives the
        /// values no meaning.
        /// </summary>
        public static readonly CharacteristicAccessService<byte>                           Available                   = CharacteristicAccessService.CreateForByte(new Guid("00000252-D746-4092-84E7-DAD34863FE4A"), "Available");
        public static readonly CharacteristicAccessService<byte>                           Enumeration                 = CharacteristicAccessService.CreateForByte(new Guid("00000253-D746-4092-84E7-DAD34863FE4A"), "Enumeration");
        public static readonly CharacteristicAccessService<byte>                           Activation                  = CharacteristicAccessService.CreateForByte(new Guid("00000254-D746-4092-84E7-DAD34863FE4A"), "Activation");
        /// <summary>
        /// Default and client-override BLS settings occupy 00000255 and 00000256, the highest ids
        /// in this service.
        /// </summary>
        public static readonly CharacteristicAccessService<BlsDefaultSettings>             BlsDefaultSettings          = CharacteristicAccessService.Create<BlsDefaultSettings>(new Guid("00000255-D746-4092-84E7-DAD34863FE4A"), "BLS Default Settings");
        public static readonly CharacteristicAccessService<BlsClientOverrideSettings>      BlsClientOverrideSettings   = CharacteristicAccessService.Create<BlsClientOverrideSettings>(new Guid("00000256-D746-4092-84E7-DAD34863FE4A"), "BLS Client Override Settings");
    }
}
