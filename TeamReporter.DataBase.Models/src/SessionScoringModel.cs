using Zalrevel.Mobile.SSJEventWriter.SSJFileGenerator.ModelAbstractions.SessionResults;
using Newtonsoft.Json;

namespace TeamReporter.DataBase.Models
{
    /// <summary>
    /// Nullable scores serialized with fixed JSON names; property names differ from those names, so
    /// rename the JSON keys only together with readers of stored files. Example: reductions of 10
    /// and 5 give TotalScore 100 - 15 = 85.
    /// </summary>
    public class SessionScoringModel : IScore, IAdditionalScoring
    {
        // TotalScore = 100 - (a sum of all the reductions)
        [JsonProperty("TotalScore")] public int? TotalScore { get; set; } = 0;

        // CompressionScore = 100 - (a sum of all the reductions under compression)
        [JsonProperty("CompressionScore")] public int? CompressionScore { get; set; } = 0;
        //Handposition is not below 55% of the time during the whole session
        [JsonProperty("CompressionHandPositionScoreReduction")]
        public int? CompHandPosScoreReduction { get; set; } = 0;
        // flow fraction must be 60% or over
        [JsonProperty("FlowFractionScoreReduction")]
        public int? FlowFractionScoreReduction { get; set; } = 0;
        // Depth is defined with full release, no time limits, only in combination with total score to determin if it is real or not
        [JsonProperty("CompressionReleaseScoreReduction")]
        public int? CompReleaseReductionScore { get; set; } = 0;
        //Depth is not too shallow for the whole session, not more than 60% shallow
        [JsonProperty("CompressionDepthScoreReduction")]
        public int? CompDepthScoreReduction { get; set; } = 0;


        /// <summary>
        /// The key uses nameof, so renaming this property changes the stored key.
        /// </summary>
        [JsonProperty(nameof(TimeStamp))]
        public long TimeStamp { get; set; }

        /// <summary>
        /// The JSON key is spelled out in full while the property name is shortened; keep the key
        /// when renaming.
        /// </summary>
        [JsonProperty("CompressionDeepDepthScoreReduction")]
        public int? CompDeepDepthScoreReduction { get; set; } = 0;
        //Compression rate is normal for the whole session
        [JsonProperty("CompressionRateLowScoreReduction")]
        public int? CompRateLowScoreReduction { get; set; } = 0;
        // Compression rate is not too high for the whole session, no more than 60% can be too high
        [JsonProperty("CompressionRateHighScoreReduction")]
        public int? CompRateHighScoreReduction { get; set; } = 0;
        /// <summary>
        /// Every value starts at 0 but can become null through JSON or assignment.
        /// </summary>
        [JsonProperty("CompressionCyclesScoreReduction")]
        public int? CompCyclesScoreReduction { get; set; } = 0;

        // VentilationScore = 100 - sum(VentilationReduction)
        [JsonProperty("VentilationScore")] public int? VentilationScore { get; set; } = 0;
        /// <summary>
        /// Each JSON key below must stay identical to the matching ScoreModel property name.
        /// </summary>
        [JsonProperty("VentilationShallowScoreReduction")]
        public int? VentShallowScoreReduction { get; set; } = 0;
        /// <summary>
        /// Excessive volume reduction, part of VentilationScore.
        /// </summary>
        [JsonProperty("VentilationExcessiveScoreReduction")]
        public int? VentExcessiveScoreReduction { get; set; } = 0;
        /// <summary>
        /// Ventilation rate too high, part of VentilationScore.
        /// </summary>
        [JsonProperty("VentilationRateHighScoreReduction")]
        public int? VentRateHighScoreReduction { get; set; } = 0;
        /// <summary>
        /// Ventilation rate too low, part of VentilationScore.
        /// </summary>
        [JsonProperty("VentilationRateLowScoreReduction")]
        public int? VentRateLowScoreReduction { get; set; } = 0;
        /// <summary>
        /// Counts toward VentilationScore.
        /// </summary>
        [JsonProperty("VentilationCyclesScoreReduction")]
        public int? VentCyclesScoreReduction { get; set; } = 0;
        /// <summary>
        /// Pre-ventilation reductions keep the "Ventilation" prefix in JSON but not in the property
        /// name.
        /// </summary>
        [JsonProperty("VentilationTooFewPreVentsScoreReduction")]
        public int? PreVentsTooFewScoreReduction { get; set; } = 0;
        /// <summary>
        /// Paired with the too-few reduction above.
        /// </summary>
        [JsonProperty("VentilationTooManyPreVentsScoreReduction")]
        public int? PreVentsTooManyScoreReduction { get; set; } = 0;
        /// <summary>
        /// The JSON key puts Slow first; the property puts InflationTime first.
        /// </summary>
        [JsonProperty("SlowInflationTimeScoreReduction")]
        public int? InflationTimeSlowScoreReduction { get; set; } = 0;
        /// <summary>
        /// Same word order swap as the slow inflation key.
        /// </summary>
        [JsonProperty("FastInflationTimeScoreReduction")]
        public int? InflationTimeFastScoreReduction { get; set; } = 0;
        /// <summary>
        /// The property name matches its JSON key exactly.
        /// </summary>
        [JsonProperty("VentsPerMinuteSlowScoreReduction")]
        public int? VentsPerMinuteSlowScoreReduction { get; set; } = 0;
        /// <summary>
        /// The property name matches its JSON key exactly.
        /// </summary>
        [JsonProperty("VentsPerMinuteFastScoreReduction")]
        public int? VentsPerMinuteFastScoreReduction { get; set; } = 0;

        // Subscores from 0 to 100, each 100 less the reductions of its part (filled when the session is parsed)
        [JsonProperty("HandPositionSubscore")] public int? HandPositionSubscore { get; set; }
        [JsonProperty("VentilationRateSubscore")] public int? VentilationRateSubscore { get; set; }
        [JsonProperty("VentilationVolumeSubscore")] public int? VentilationVolumeSubscore { get; set; }
        [JsonProperty("CompressionReleaseSubscore")] public int? CompressionReleaseSubscore { get; set; }
        [JsonProperty("CompressionDepthSubscore")] public int? CompressionDepthSubscore { get; set; }
        [JsonProperty("CompressionRateSubscore")] public int? CompressionRateSubsore { get; set; }

        /// <summary>
        /// Maps nullable scores to the video's non-nullable model; .Value throws
        /// InvalidOperationException if any score is null.
        /// </summary>
        public Zalrevel.TeamReporter.SummaryVideoLabelCreator.QcprModels.IScore GetScoreForVideo()
        {
            // The target is a new object, so later edits here do not reach the video score.
            var ret = new ScoreModel()
            {
                TotalScore = TotalScore.Value,
                CompressionScore = CompressionScore.Value,
                CompressionCyclesScoreReduction = CompCyclesScoreReduction.Value,
                CompressionDeepDepthScoreReduction = CompDeepDepthScoreReduction.Value,
                CompressionDepthScoreReduction = CompDepthScoreReduction.Value,
                CompressionHandPositionScoreReduction = CompHandPosScoreReduction.Value,
                CompressionRateHighScoreReduction = CompRateHighScoreReduction.Value,
                CompressionRateLowScoreReduction = CompRateLowScoreReduction.Value,
                CompressionReleaseScoreReduction = CompReleaseReductionScore.Value,
                FastInflationTimeScoreReduction = InflationTimeFastScoreReduction.Value,
                SlowInflationTimeScoreReduction = InflationTimeSlowScoreReduction.Value,
                FlowFractionScoreReduction = FlowFractionScoreReduction.Value,
                VentilationScore = VentilationScore.Value,
                VentilationCyclesScoreReduction = VentCyclesScoreReduction.Value,
                VentilationExcessiveScoreReduction = VentExcessiveScoreReduction.Value,
                VentilationRateHighScoreReduction = VentRateHighScoreReduction.Value,
                VentilationRateLowScoreReduction = VentRateLowScoreReduction.Value,
                VentilationShallowScoreReduction = VentShallowScoreReduction.Value,
                VentilationTooFewPreVentsScoreReduction = PreVentsTooFewScoreReduction.Value,
                VentilationTooManyPreVentsScoreReduction = PreVentsTooManyScoreReduction.Value,
                VentsPerMinuteFastScoreReduction = VentsPerMinuteFastScoreReduction.Value,
                VentsPerMinuteSlowScoreReduction = VentsPerMinuteSlowScoreReduction.Value,
            };

            // TimeStamp is not copied, so it stays at its default of 0 in the result.
            return ret;
        }
    }
}
