/*
 * Root model of an SSJ file, plus the way it is written and read. Each interface-typed setter
 * converts the incoming object to its concrete model through MapAndValidate: Map for most parts,
 * MapList for the wave list, and Validate for the two score parts, which are also range-checked.
 * The JsonProperty attributes fix the snake_case key names and their order, and the converter
 * attributes let Json.NET read interface-typed properties into those concrete models. WriteToFile
 * and ToJson serialize the object; FromJson rebuilds it, and every parsed part passes through the
 * same setters.
 */
using Zalrevel.Mobile.SSJEventWriter.SSJFileGenerator.ModelAbstractions.DeviceInfo;
using Zalrevel.Mobile.SSJEventWriter.SSJFileGenerator.ModelAbstractions.Events;
using Zalrevel.Mobile.SSJEventWriter.SSJFileGenerator.ModelAbstractions.Guidelines;
using Zalrevel.Mobile.SSJEventWriter.SSJFileGenerator.ModelAbstractions.SessionResults;
using Zalrevel.Mobile.SSJEventWriter.SSJFileGenerator.ModelAbstractions.Statistics;
using Zalrevel.Mobile.SSJEventWriter.SSJFileGenerator.ModelAbstractions.Waves;
using Zalrevel.Mobile.SSJEventWriter.SSJFileGenerator.Utils;
using Newtonsoft.Json;
using System.Collections.Generic;
using System.IO;

namespace Zalrevel.Mobile.SSJEventWriter.SSJFileGenerator
{
    public class SsjFileWriter
    {
        /// <summary>
        /// Default for SsjVersion; it is written as schema_version unless a caller or the parsed
        /// JSON sets another value.
        /// </summary>
        private const string SchemaVersion = "2.0";

        private IScore _score;
        private IAdditionalScoring _additionalScoring;
        private ISessionInfo _sessionInfo;
        private IStatistics _statistics;
        private IManikinInfo _manikinInfo;
        private List<IWave> _cprWaveList;
        private IGuidelines _guidelines;
        private IEvents _events;

        [JsonProperty("application_name", Order = 1)]
        public string ApplicationName { get; set; }

        [JsonProperty("schema_version", Order = 2)]
        public string SsjVersion { get; set; } = SchemaVersion;

        [JsonProperty("manikin_info", Order = 3, NullValueHandling = NullValueHandling.Ignore)]
        [JsonConverter(typeof(ConcreteConverter<Models.DeviceInfo.ManikinInfo>))]
        public IManikinInfo ManikinInformation
        {
            get => _manikinInfo;
            // A ManikinInfo instance is stored as given; any other IManikinInfo is copied into a
            // new ManikinInfo by AutoMapper, so later changes to the caller's object are not seen.
            set => _manikinInfo = MapAndValidate.Map<IManikinInfo, Models.DeviceInfo.ManikinInfo>(value);
        }

        [JsonProperty("cpr_session_info", Order = 4, NullValueHandling = NullValueHandling.Ignore)]
        [JsonConverter(typeof(ConcreteConverter<Models.SessionResults.SessionInfo>))]
        public ISessionInfo SessionInfo
        {
            get => _sessionInfo;
            set => _sessionInfo = MapAndValidate.Map<ISessionInfo, Models.SessionResults.SessionInfo>(value);
        }

        [JsonProperty("guidelines", Order = 5, NullValueHandling = NullValueHandling.Ignore)]
        [JsonConverter(typeof(ConcreteConverter<Models.Guidelines.Guidelines>))]
        public IGuidelines Guidelines
        {
            get => _guidelines;
            set => _guidelines = MapAndValidate.Map<IGuidelines, Models.Guidelines.Guidelines>(value);
        }

        [JsonProperty("cpr_events", Order = 6, NullValueHandling = NullValueHandling.Ignore)]
        [JsonConverter(typeof(ConcreteConverter<Models.Events.Events>))]
        public IEvents Events
        {
            get => _events;
            set => _events = MapAndValidate.Map<IEvents, Models.Events.Events>(value);
        }

        [JsonProperty("cpr_wave_list", Order = 7, NullValueHandling = NullValueHandling.Ignore)]
        [JsonConverter(typeof(ConcreteListConverter<Models.Waves.Wave>))]
        public List<IWave> CprWaveList
        {
            get => _cprWaveList;
            // Unlike the other setters, assigning null throws ArgumentNullException here, because
            // MapList returns null and the List constructor rejects it.
            set => _cprWaveList = new List<IWave>(MapAndValidate.MapList<IWave, Models.Waves.Wave>(value));
        }

        [JsonProperty("session_score", Order = 9, NullValueHandling = NullValueHandling.Ignore)]
        [JsonConverter(typeof(ConcreteConverter<Models.SessionResults.Score>))]
        public IScore Score
        {
            get => _score;
            // Validate sets out-of-range score fields to null; if value already is a Score, that
            // same instance is changed and stored.
            set => _score = MapAndValidate.Validate<IScore, Models.SessionResults.Score>(value);
        }

        [JsonProperty("additional_score", Order = 10, NullValueHandling = NullValueHandling.Ignore)]
        [JsonConverter(typeof(ConcreteConverter<Models.SessionResults.AdditionalScoring>))]
        public IAdditionalScoring AdditionalScoring
        {
            get => _additionalScoring;
            set => _additionalScoring = MapAndValidate.Validate<IAdditionalScoring, Models.SessionResults.AdditionalScoring>(value);
        }

        /// <summary>
        /// This attribute sets no NullValueHandling, so WriteToFile writes "session_statistics":
        /// null when it is unset; ToJson drops it under the global Ignore setting.
        /// </summary>
        [JsonProperty("session_statistics", Order = 11)]
        [JsonConverter(typeof(ConcreteConverter<Models.Statistics.Statistics>))]
        public IStatistics Statistics
        {
            get => _statistics;
            set => _statistics = MapAndValidate.Map<IStatistics, Models.Statistics.Statistics>(value);
        }

        public void WriteToFile(string filePath)
        {
            // The .ssj extension is always appended, so "out/session" becomes "out/session.ssj";
            // CreateText overwrites an existing file.
            using (var writer = File.CreateText(filePath + ".ssj"))
            {
                // Uses a fresh serializer rather than Converter.Settings, so the file is not
                // indented and other null values are written unless their attribute says Ignore;
                // the converters cannot write, so the concrete objects are serialized normally.
                new JsonSerializer().Serialize(writer, this);
            }
        }

        /// <summary>
        /// Json.NET assigns each part through its setter after the converter has built the concrete
        /// type, so Map returns it unchanged and the score parts are range-checked on load.
        /// </summary>
        public static SsjFileWriter FromJson(string json) => JsonConvert.DeserializeObject<SsjFileWriter>(json, Converter.Settings);
    }

    public static class Serialize
    {
        /// <summary>
        /// Extension form of serialization using the shared settings, giving indented JSON without
        /// null values.
        /// </summary>
        public static string ToJson(this SsjFileWriter self) => JsonConvert.SerializeObject(self, Converter.Settings);
    }
}
