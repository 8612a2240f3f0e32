/*
 * Describes a CPR waveform for JSON as a wave type plus its samples. The samples can be sent as a
 * Base64 string, as a list of time-stamped points, or both, and either part is omitted when it is
 * null.
 */
using System.Collections.Generic;
using Zalrevel.Mobile.SSJEventWriter.SSJFileGenerator.Enums;
using Zalrevel.Mobile.SSJEventWriter.SSJFileGenerator.Models.Waves;
using Newtonsoft.Json;
using Zalrevel.Mobile.SSJEventWriter.SSJFileGenerator.Utils;

namespace Zalrevel.Mobile.SSJEventWriter.SSJFileGenerator.ModelAbstractions.Waves
{
    /// <summary>
    /// Opt-in serialization means only members marked with JsonProperty are mapped to JSON.
    /// </summary>
    [JsonObject(MemberSerialization.OptIn)]
    public interface IWave
    {
        [JsonProperty("wave_type")]
        WaveType CprWaveType { get; set; }

        [JsonProperty("cpr_base_64_wave_list", NullValueHandling = NullValueHandling.Ignore)]
        string CprBase64WaveList { get; set; }

        /// <summary>
        /// The converter reads each point as a WavePoint because an interface cannot be created
        /// directly.
        /// </summary>
        [JsonProperty("wave_points", NullValueHandling = NullValueHandling.Ignore)]
        [JsonConverter(typeof(ConcreteListConverter<WavePoint>))]
        List<IWavePoint> WavePoints { get; set; }
    }
    
    [JsonObject(MemberSerialization.OptIn)]
    public interface IWavePoint
    {
        /// <summary>
        /// Both fields are non-nullable, so every serialized point carries a time stamp and a
        /// value.
        /// </summary>
        [JsonProperty("time_stamp")]
        long TimeStamp { get; set; }

        [JsonProperty("value")]
        double Value { get; set; }
    }
}
