/*
 * Holds four ventilation score reductions: inflation time too fast or too slow, and ventilation
 * rate too slow or too fast. Each is a nullable int bounded 0 to 100 by a Range attribute on this
 * RangeValidator subclass.
 */
using System;
using Zalrevel.Mobile.SSJEventWriter.SSJFileGenerator.ModelAbstractions.SessionResults;

namespace Zalrevel.Mobile.SSJEventWriter.SSJFileGenerator.Models.SessionResults
{
    
    public class AdditionalScoring : RangeValidator, IAdditionalScoring
    {

 
        [System.ComponentModel.DataAnnotations.Range(0,100)]
        public int? InflationTimeFastScoreReduction { get; set; }


        [System.ComponentModel.DataAnnotations.Range(0,100)]
        public int? InflationTimeSlowScoreReduction { get; set; }

    
        [System.ComponentModel.DataAnnotations.Range(0,100)]
        public int? VentsPerMinuteSlowScoreReduction { get; set; }



        [System.ComponentModel.DataAnnotations.Range(0,100)]
        public int? VentsPerMinuteFastScoreReduction { get; set; }


     
        
    }
}
