/*
 * Model for one CPR wave: its type, the list in base64 string form, and a list of points.
 * Assigning WavePoints turns any IWavePoint items into WavePoint instances through
 * MapAndValidate.MapList.
 */
using Zalrevel.Mobile.SSJEventWriter.SSJFileGenerator.Enums;
using Zalrevel.Mobile.SSJEventWriter.SSJFileGenerator.ModelAbstractions.Waves;
using Zalrevel.Mobile.SSJEventWriter.SSJFileGenerator.Utils;
using System.Collections.Generic;

namespace Zalrevel.Mobile.SSJEventWriter.SSJFileGenerator.Models.Waves
{
    public class Wave : IWave
    {
        private List<IWavePoint> _wavePoints;

        public WaveType CprWaveType { get; set; }

        public string CprBase64WaveList { get; set; }

        public List<IWavePoint> WavePoints
        {
            get => _wavePoints;
            // The result is always copied into a new list, even when value is already a
            // List<WavePoint>; assigning null throws ArgumentNullException, since MapList passes
            // null through.
            set => _wavePoints = new List<IWavePoint>(MapAndValidate.MapList<IWavePoint, WavePoint>(value));
        }
    }
}
