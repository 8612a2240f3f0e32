/*
 * Builds one shared AutoMapper mapper that converts between BLE event and session types, database
 * model types and SSJ file-writer event types. Init creates a MapperConfiguration, registers every
 * map inside its lambda and stores the finished IMapper in the static Mapper property. Callers
 * read Mapper afterwards, so Init has to run before any mapping call, since until then the
 * property holds null. Most maps copy same-named members and only spell them out with ForMember,
 * but a few rename members, cast an enum to and from int, or write fixed zeros.
 */
using AutoMapper;
using Zalrevel.Ble.ServiceDefinitions.Compression;
using Zalrevel.Ble.ServiceDefinitions.Session;
using Zalrevel.Ble.ServiceDefinitions.Ventilation;
using Zalrevel.Mobile.SSJEventWriter.SSJFileGenerator.Models.Events;
using TeamReporter.DataBase.Models;


namespace TeamReporter.App.Shared.Helpers
{
    /// <summary>
    /// Static holder, so every caller in the process shares whichever mapper Init last assigned.
    /// </summary>
    public static class AutoMapperHelper
    {
        /// <summary>
        /// Null until Init runs, and public set means any code can swap in a different mapper,
        /// which every later caller would then see.
        /// </summary>
        public static IMapper Mapper { get; set; }

        /// <summary>
        /// Each call builds a new configuration and replaces Mapper, so maps registered here are
        /// the only ones the stored mapper knows; a type pair not registered in this lambda makes a
        /// later Map call fail in AutoMapper rather than fall back to convention.
        /// </summary>
        public static void Init()
        {
            // The lambda runs while MapperConfiguration is being constructed, and CreateMapper at
            // the end turns that configuration into the IMapper stored here; members not named in
            // ForMember are still filled by AutoMapper's same-name convention.
            Mapper = new MapperConfiguration(cfg =>
            {
                // BLE/BLE 
                cfg.CreateMap<CompressionCompleteEvent, CompressionEventModel>().ForMember(dest => dest.StartTime, opt => opt.MapFrom(src => src.StartTime))
                                                                                .ForMember(dest => dest.TimeToPeak, opt => opt.MapFrom(src => src.TimeToPeak))
                                                                                .ForMember(dest => dest.TimeToStop, opt => opt.MapFrom(src => src.TimeToStop))
                                                                                .ForMember(dest => dest.MaxCompressionDepth, opt => opt.MapFrom(src => src.MaxCompressionDepth))
                                                                                .ForMember(dest => dest.CompressionRate, opt => opt.MapFrom(src => src.CompressionRate))
                                                                                .ForMember(dest => dest.IncompleteRelease, opt => opt.MapFrom(src => src.IncompleteRelease))
                                                                                .ForMember(dest => dest.HandPosition, opt => opt.MapFrom(src => (int)src.HandPosition))
                                                                                .ForMember(dest => dest.ReleaseDepth, opt => opt.MapFrom(src => src.ReleaseDepth));

                // Reverse of the map above, written out instead of using ReverseMap because
                // HandPosition needs the opposite conversion: the stored int is cast back to the
                // BLE HandPosition enum. A C# cast from int to enum does no range check, so a
                // stored value with no matching enum member still comes through as that raw number
                // rather than failing.
                cfg.CreateMap<CompressionEventModel, CompressionCompleteEvent>().ForMember(dest => dest.StartTime, opt => opt.MapFrom(src => src.StartTime))
                                                                                .ForMember(dest => dest.TimeToPeak, opt => opt.MapFrom(src => src.TimeToPeak))
                                                                                .ForMember(dest => dest.TimeToStop, opt => opt.MapFrom(src => src.TimeToStop))
                                                                                .ForMember(dest => dest.MaxCompressionDepth, opt => opt.MapFrom(src => src.MaxCompressionDepth))
                                                                                .ForMember(dest => dest.CompressionRate, opt => opt.MapFrom(src => src.CompressionRate))
                                                                                .ForMember(dest => dest.IncompleteRelease, opt => opt.MapFrom(src => src.IncompleteRelease))
                                                                                .ForMember(dest => dest.HandPosition, opt => opt.MapFrom(src => (Zalrevel.Ble.ServiceDefinitions.HandPosition)src.HandPosition))
                                                                                .ForMember(dest => dest.ReleaseDepth, opt => opt.MapFrom(src => src.ReleaseDepth));

                // No members are listed, so both directions rely only on matching member names
                // between the BLE ventilation event and the database model; renaming a member on
                // either side silently stops it being copied.
                cfg.CreateMap<VentilationCompleteEvent, VentilationEventModel>().ReverseMap();
                // The BLE type names its bounds StartTimeStamp and StopTimeStamp while the model
                // uses StartTime and StopTime, so these two need explicit MapFrom; for example a
                // StopTimeStamp on the event lands in StopTime on the model. LengthOfEpisode has
                // the same name on both sides.
                cfg.CreateMap<EpisodeDuration, EpisodeDurationModel>().ForMember(dest => dest.StartTime, opt => opt.MapFrom(src => src.StartTimeStamp))
                                                                      .ForMember(dest => dest.StopTime, opt => opt.MapFrom(src => src.StopTimeStamp))
                                                                      .ForMember(dest => dest.LengthOfEpisode, opt => opt.MapFrom(src => src.LengthOfEpisode))
                                                                      .ReverseMap();

                // Declares the model-to-BLE direction with explicit members, renaming StartTime
                // and StopTime back to StartTimeStamp and StopTimeStamp, and its ReverseMap again
                // covers event to model.
                cfg.CreateMap<EpisodeDurationModel, EpisodeDuration>().ForMember(dest => dest.StartTimeStamp, opt => opt.MapFrom(src => src.StartTime))
                                                                      .ForMember(dest => dest.StopTimeStamp, opt => opt.MapFrom(src => src.StopTime))
                                                                      .ForMember(dest => dest.LengthOfEpisode, opt => opt.MapFrom(src => src.LengthOfEpisode))
                                                                      .ReverseMap();

                // Copies each score and score reduction by name from the BLE Scoring into the
                // database model. The last three reductions, covering inflation time slow and fast
                // and vents per minute slow, are not read from the source: MapFrom returns the
                // constant 0, so every mapped SessionScoringModel has 0 there whatever the device
                // reported.
                cfg.CreateMap<Scoring, SessionScoringModel>().ForMember(dest => dest.TotalScore, opt => opt.MapFrom(src => src.TotalScore))
                                                            .ForMember(dest => dest.CompressionScore, opt => opt.MapFrom(src => src.CompressionScore))
                                                            .ForMember(dest => dest.FlowFractionScoreReduction, opt => opt.MapFrom(src => src.FlowFractionScoreReduction))
                                                            .ForMember(dest => dest.CompReleaseReductionScore, opt => opt.MapFrom(src => src.CompReleaseReductionScore))
                                                            .ForMember(dest => dest.CompDepthScoreReduction, opt => opt.MapFrom(src => src.CompDepthScoreReduction))
                                                            .ForMember(dest => dest.CompDeepDepthScoreReduction, opt => opt.MapFrom(src => src.CompDeepDepthScoreReduction))
                                                            .ForMember(dest => dest.CompRateLowScoreReduction, opt => opt.MapFrom(src => src.CompRateLowScoreReduction))
                                                            .ForMember(dest => dest.CompRateHighScoreReduction, opt => opt.MapFrom(src => src.CompRateHighScoreReduction))
                                                            .ForMember(dest => dest.CompHandPosScoreReduction, opt => opt.MapFrom(src => src.CompHandPosScoreReduction))
                                                            .ForMember(dest => dest.CompCyclesScoreReduction, opt => opt.MapFrom(src => src.CompCyclesScoreReduction))
                                                            .ForMember(dest => dest.VentilationScore, opt => opt.MapFrom(src => src.VentilationScore))
                                                            .ForMember(dest => dest.VentShallowScoreReduction, opt => opt.MapFrom(src => src.VentShallowScoreReduction))
                                                            .ForMember(dest => dest.VentExcessiveScoreReduction, opt => opt.MapFrom(src => src.VentExcessiveScoreReduction))
                                                            .ForMember(dest => dest.VentRateLowScoreReduction, opt => opt.MapFrom(src => src.VentRateLowScoreReduction))
                                                            .ForMember(dest => dest.VentRateHighScoreReduction, opt => opt.MapFrom(src => src.VentRateHighScoreReduction))
                                                            .ForMember(dest => dest.VentCyclesScoreReduction, opt => opt.MapFrom(src => src.VentCyclesScoreReduction))
                                                            .ForMember(dest => dest.PreVentsTooFewScoreReduction, opt => opt.MapFrom(src => src.PreVentsTooFewScoreReduction))
                                                            .ForMember(dest => dest.PreVentsTooManyScoreReduction, opt => opt.MapFrom(src => src.PreVentsTooManyScoreReduction))
                                                            .ForMember(dest => dest.InflationTimeSlowScoreReduction, opt => opt.MapFrom(src => 0))
                                                            .ForMember(dest => dest.InflationTimeFastScoreReduction, opt => opt.MapFrom(src => 0))
                                                            .ForMember(dest => dest.VentsPerMinuteSlowScoreReduction, opt => opt.MapFrom(src => 0))
                                                            ;


                // Separate model-to-Scoring map rather than ReverseMap, listing the same members
                // as the map above. The three reductions that the forward map forces to 0 are not
                // listed here, so any handling of them in this direction comes only from
                // AutoMapper's name convention.
                cfg.CreateMap<SessionScoringModel, Scoring>().ForMember(dest => dest.TotalScore, opt => opt.MapFrom(src => src.TotalScore))
                                                             .ForMember(dest => dest.CompressionScore, opt => opt.MapFrom(src => src.CompressionScore))
                                                             .ForMember(dest => dest.FlowFractionScoreReduction, opt => opt.MapFrom(src => src.FlowFractionScoreReduction))
                                                             .ForMember(dest => dest.CompReleaseReductionScore, opt => opt.MapFrom(src => src.CompReleaseReductionScore))
                                                             .ForMember(dest => dest.CompDepthScoreReduction, opt => opt.MapFrom(src => src.CompDepthScoreReduction))
                                                             .ForMember(dest => dest.CompDeepDepthScoreReduction, opt => opt.MapFrom(src => src.CompDeepDepthScoreReduction))
                                                             .ForMember(dest => dest.CompRateLowScoreReduction, opt => opt.MapFrom(src => src.CompRateLowScoreReduction))
                                                             .ForMember(dest => dest.CompRateHighScoreReduction, opt => opt.MapFrom(src => src.CompRateHighScoreReduction))
                                                             .ForMember(dest => dest.CompHandPosScoreReduction, opt => opt.MapFrom(src => src.CompHandPosScoreReduction))
                                                             .ForMember(dest => dest.CompCyclesScoreReduction, opt => opt.MapFrom(src => src.CompCyclesScoreReduction))
                                                             .ForMember(dest => dest.VentilationScore, opt => opt.MapFrom(src => src.VentilationScore))
                                                             .ForMember(dest => dest.VentShallowScoreReduction, opt => opt.MapFrom(src => src.VentShallowScoreReduction))
                                                             .ForMember(dest => dest.VentExcessiveScoreReduction, opt => opt.MapFrom(src => src.VentExcessiveScoreReduction))
                                                             .ForMember(dest => dest.VentRateLowScoreReduction, opt => opt.MapFrom(src => src.VentRateLowScoreReduction))
                                                             .ForMember(dest => dest.VentRateHighScoreReduction, opt => opt.MapFrom(src => src.VentRateHighScoreReduction))
                                                             .ForMember(dest => dest.VentCyclesScoreReduction, opt => opt.MapFrom(src => src.VentCyclesScoreReduction))
                                                             .ForMember(dest => dest.PreVentsTooFewScoreReduction, opt => opt.MapFrom(src => src.PreVentsTooFewScoreReduction))
                                                             .ForMember(dest => dest.PreVentsTooManyScoreReduction, opt => opt.MapFrom(src => src.PreVentsTooManyScoreReduction))
                                                             ;


                // SSJ-FILE-WRITER
                cfg.CreateMap<Zalrevel.Mobile.SSJEventWriter.SSJFileGenerator.Models.Events.CompressionEvent, CompressionEventModel>();
                // SSJ compression events map straight to the database model, but SSJ ventilation
                // events map to the BLE VentilationCompleteEvent; turning one into a
                // VentilationEventModel takes a second mapping through the ventilation map
                // registered earlier. Both maps here rely on matching member names alone.
                cfg.CreateMap<Zalrevel.Mobile.SSJEventWriter.SSJFileGenerator.Models.Events.VentilationEvent, VentilationCompleteEvent>();
                // The SSJ InactivityEvent calls its length CompressionInactivityTime, so that
                // member is renamed onto InactivityDuration; StartTime has the same name on both
                // sides, so its explicit mapping matches what the convention would already do.
                cfg.CreateMap<InactivityEvent, CompressionInactivity>().ForMember(dest => dest.InactivityDuration, opt => opt.MapFrom(src => src.CompressionInactivityTime))
                                                                       .ForMember(dest => dest.StartTime, opt => opt.MapFrom(src => src.StartTime));
            }).CreateMapper();
        }
    }
}
