/*
 * Holds nullable running counts of compressions and ventilations, and is the concrete type
 * LifeTimeData maps its CprStatistics value into.
 */
using System.Security.Cryptography;
using Zalrevel.Mobile.SSJEventWriter.SSJFileGenerator.ModelAbstractions.LifeTimeData;
using Newtonsoft.Json;

namespace Zalrevel.Mobile.SSJEventWriter.SSJFileGenerator.Models.LifeTime
{
    public class CprStatistics : ICprStatistics
    {
        public int? CompressionsCounter { get; set; }
        public int? VentilationsCounter { get; set; }
    }
}
