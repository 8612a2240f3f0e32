/*
 * Binds the session service to twelve typed characteristics. Session control, the CPR protocol and
 * the episode duration come first, then two scoring characteristics, then statistics for
 * compressions, hand position and ventilations. The CPR protocol is read as an enum and the hand
 * position as a single byte; all the others are typed objects built with Create.
 */
using System;
using Zalrevel.Ble.Attributes;
using Zalrevel.Ble.CharacteristicAccess;
using Zalrevel.Ble.ServiceDefinitions.Session;

namespace Zalrevel.Ble.ServiceDefinitions
{
    /// <summary>
    /// Controls a training session and reports its scores and statistics.
    /// </summary>
    [ServiceDefinition]
    public static class SessionServiceDefinition
    {
        public static readonly string Name = "Session Service";
        /// <summary>
        /// The characteristic ids count up in hex from this id, from 0x11 to 0x1C, and keep the
        /// same suffix.
        /// </summary>
        public static readonly Guid Id = new ("00100010-D746-4092-84E7-DAD34863FE4A");

        /// <summary>
        /// Several fields share the name of their type, which C# allows. Inside the type argument
        /// the name still binds to the type, not to the field.
        /// </summary>
        public static readonly CharacteristicAccessService<SessionControl>               SessionControl               = CharacteristicAccessService.Create<SessionControl>(new Guid("00100011-D746-4092-84E7-DAD34863FE4A"), "Session Control");
        /// <summary>
        /// CprProtocol is the only enum-typed characteristic in this service, so it uses
        /// CreateForEnum instead of Create.
        /// </summary>
        public static readonly CharacteristicAccessService<CprProtocolEnum>              CprProtocol                  = CharacteristicAccessService.CreateForEnum<CprProtocolEnum>(new Guid("00100012-D746-4092-84E7-DAD34863FE4A"), "CPR Protocol");
        public static readonly CharacteristicAccessService<EpisodeDuration>              EpisodeDuration              = CharacteristicAccessService.Create<EpisodeDuration>(new Guid("00100013-D746-4092-84E7-DAD34863FE4A"), "Episode Duration");
        /// <summary>
        /// Scoring and AdditionalScoring are separate characteristics, at 0x14 and 0x15, and each
        /// has its own type.
        /// </summary>
        public static readonly CharacteristicAccessService<Scoring>                      Scoring                      = CharacteristicAccessService.Create<Scoring>(new Guid("00100014-D746-4092-84E7-DAD34863FE4A"), "Scoring");
        public static readonly CharacteristicAccessService<AdditionalScoring>            AdditionalScoring            = CharacteristicAccessService.Create<AdditionalScoring>(new Guid("00100015-D746-4092-84E7-DAD34863FE4A"), "Additional Scoring");
        /// <summary>
        /// The compression statistics are split over three consecutive ids, 0x16 to 0x18, in the
        /// order depth, rate, general.
        /// </summary>
        public static readonly CharacteristicAccessService<CompressionDepthStatistics>   CompressionDepthStatistics   = CharacteristicAccessService.Create<CompressionDepthStatistics>(new Guid("00100016-D746-4092-84E7-DAD34863FE4A"), "Compression Depth Statistics");
        public static readonly CharacteristicAccessService<CompressionRateStatistics>    CompressionRateStatistics    = CharacteristicAccessService.Create<CompressionRateStatistics>(new Guid("00100017-D746-4092-84E7-DAD34863FE4A"), "Compression Rate Statistics");
        public static readonly CharacteristicAccessService<GeneralCompressionStatistics> GeneralCompressionStatistics = CharacteristicAccessService.Create<GeneralCompressionStatistics>(new Guid("00100018-D746-4092-84E7-DAD34863FE4A"), "General Compression Statistics");
        /// <summary>
        /// Percentage of compressions with a correct hand position; 0xFF when none was measured.
        /// </summary>
        public static readonly CharacteristicAccessService<byte>                         HandPositionStatistics       = CharacteristicAccessService.CreateForByte(new Guid("00100019-D746-4092-84E7-DAD34863FE4A"), "Hand Position Statistics");
        /// <summary>
        /// The ventilation statistics follow the hand position at 0x19 and take 0x1A to 0x1C. Their
        /// order is general, volume, rate, which is not the order of the compression set.
        /// </summary>
        public static readonly CharacteristicAccessService<GeneralVentilationStatistics> GeneralVentilationStatistics = CharacteristicAccessService.Create<GeneralVentilationStatistics>(new Guid("0010001A-D746-4092-84E7-DAD34863FE4A"), "General Ventilation Statistics");
        public static readonly CharacteristicAccessService<VentilationVolumeStatistics>  VentilationVolumeStatistics  = CharacteristicAccessService.Create<VentilationVolumeStatistics>(new Guid("0010001B-D746-4092-84E7-DAD34863FE4A"), "Ventilation Volume Statistics");
        public static readonly CharacteristicAccessService<VentilationRateStatistics>    VentilationRateStatistics    = CharacteristicAccessService.Create<VentilationRateStatistics>(new Guid("0010001C-D746-4092-84E7-DAD34863FE4A"), "Ventilation Rate Statistics");
    }
}
