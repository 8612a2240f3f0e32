/*
 * Model for one wave sample: a long TimeStamp and a double Value.
 */
using Zalrevel.Mobile.SSJEventWriter.SSJFileGenerator.ModelAbstractions.Waves;

namespace Zalrevel.Mobile.SSJEventWriter.SSJFileGenerator.Models.Waves
{
    public class WavePoint : IWavePoint
    {
        public long TimeStamp { get; set; }

        public double Value { get; set; }
    }
}
