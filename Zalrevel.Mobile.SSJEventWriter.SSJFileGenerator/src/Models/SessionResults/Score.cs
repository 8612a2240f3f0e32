/*
 * Records a session's scoring as a total score and a compression score, followed by compression
 * reductions for flow fraction, release, depth, rate, hand position and cycles. A ventilation
 * score follows, with ventilation reductions for volume, rate, cycles and pre-ventilations. Every
 * public property is a nullable int carrying a DataAnnotations Range(0,100) attribute, and the
 * class extends RangeValidator.
 */
using System;
using Zalrevel.Mobile.SSJEventWriter.SSJFileGenerator.ModelAbstractions.SessionResults;

namespace Zalrevel.Mobile.SSJEventWriter.SSJFileGenerator.Models.SessionResults
{
    public class Score : RangeValidator, IScore
    {

        private IAdditionalScoring _additionalScoring;
        private IAdditionalPerformanceMetrics _additionalPerformanceMetrics;

            
        /// <summary>
        /// Range(0,100) is inclusive and accepts null, so an unset score passes; only values below
        /// 0 or above 100, such as 101, fail.
        /// </summary>
        [System.ComponentModel.DataAnnotations.Range(0,100)]
        public int? TotalScore { get; set; }

            
        [System.ComponentModel.DataAnnotations.Range(0,100)]
        public int? CompressionScore { get; set; }

            
        [System.ComponentModel.DataAnnotations.Range(0,100)]
        public int? FlowFractionScoreReduction { get; set; }

      
        [System.ComponentModel.DataAnnotations.Range(0,100)]
        public int? CompReleaseReductionScore { get; set; }

      
        [System.ComponentModel.DataAnnotations.Range(0,100)]
        public int? CompDepthScoreReduction { get; set; }

        
        /// <summary>
        /// Too-deep compressions get a reduction kept apart from CompDepthScoreReduction.
        /// </summary>
        [System.ComponentModel.DataAnnotations.Range(0,100)]
        public int? CompDeepDepthScoreReduction { get; set; }

        
        /// <summary>
        /// Low and high rate each have their own reduction, not a single combined figure.
        /// </summary>
        [System.ComponentModel.DataAnnotations.Range(0,100)]
        public int? CompRateLowScoreReduction { get; set; }

        
        [System.ComponentModel.DataAnnotations.Range(0,100)]
        public int? CompRateHighScoreReduction { get; set; }

        
        [System.ComponentModel.DataAnnotations.Range(0,100)]
        public int? CompHandPosScoreReduction { get; set; }

        
        [System.ComponentModel.DataAnnotations.Range(0,100)]
        public int? CompCyclesScoreReduction { get; set; }

              
        [System.ComponentModel.DataAnnotations.Range(0,100)]
        public int? VentilationScore { get; set; }

       
        [System.ComponentModel.DataAnnotations.Range(0,100)]
        public int? VentShallowScoreReduction { get; set; }

       
        [System.ComponentModel.DataAnnotations.Range(0,100)]
        public int? VentExcessiveScoreReduction { get; set; }

        
        [System.ComponentModel.DataAnnotations.Range(0,100)]
        public int? VentRateHighScoreReduction { get; set; }

        
        [System.ComponentModel.DataAnnotations.Range(0,100)]
        public int? VentRateLowScoreReduction { get; set; }

      
        [System.ComponentModel.DataAnnotations.Range(0,100)]
        public int? VentCyclesScoreReduction { get; set; }

        
        /// <summary>
        /// Too few and too many pre-ventilations are two separate reductions, both bounded like
        /// every other property here.
        /// </summary>
        [System.ComponentModel.DataAnnotations.Range(0,100)]
        public int? PreVentsTooFewScoreReduction { get; set; }

       
        [System.ComponentModel.DataAnnotations.Range(0,100)]
        public int? PreVentsTooManyScoreReduction { get; set; }
      

   
    }
}
