/*
 * Groups the five kinds of events into separate typed lists. Each setter passes the assigned list
 * through MapAndValidate.MapList into the matching concrete event class and stores a new List
 * built from that result. Each property also carries a ConcreteListConverter attribute that names
 * the same concrete class for Newtonsoft.Json. Adding an event kind therefore means keeping four
 * things in step: a field, a property, its converter attribute and its MapList call.
 */
using System.Collections.Generic;
using Zalrevel.Mobile.SSJEventWriter.SSJFileGenerator.ModelAbstractions.Events;
using Zalrevel.Mobile.SSJEventWriter.SSJFileGenerator.Utils;
using Newtonsoft.Json;

namespace Zalrevel.Mobile.SSJEventWriter.SSJFileGenerator.Models.Events
{
    public class Events : IEvents
    {
        private List<ICompressionEvent> _compressionEvents;
        private List<IVentilationEvent> _ventilationEvents;
        private List<IInactivityEvent> _inactivityEvents;
        private List<IShockEvent> _shockEvents;
        private List<ICustomEvent> _customEvents;

        /// <summary>
        /// The converter's type argument and the second MapList type argument both name
        /// CompressionEvent; the other four properties follow the same pairing.
        /// </summary>
        [JsonConverter(typeof(ConcreteListConverter<CompressionEvent>))]
        public List<ICompressionEvent> CompressionEvents
        {
            get => _compressionEvents;
            set => _compressionEvents = new List<ICompressionEvent>(MapAndValidate.MapList<ICompressionEvent, CompressionEvent>(value));
        }

        [JsonConverter(typeof(ConcreteListConverter<VentilationEvent>))]
        public List<IVentilationEvent> VentilationEvents
        {
            get => _ventilationEvents;
            set => _ventilationEvents = new List<IVentilationEvent>(MapAndValidate.MapList<IVentilationEvent, VentilationEvent>(value));
        }

        [JsonConverter(typeof(ConcreteListConverter<InactivityEvent>))]
        public List<IInactivityEvent> InactivityEvents
        {
            get => _inactivityEvents;
            set => _inactivityEvents = new List<IInactivityEvent>(MapAndValidate.MapList<IInactivityEvent, InactivityEvent>(value));
        }

        [JsonConverter(typeof(ConcreteListConverter<ShockEvent>))]
        public List<IShockEvent> ShockEvents
        {
            get => _shockEvents;
            set => _shockEvents = new List<IShockEvent>(MapAndValidate.MapList<IShockEvent, ShockEvent>(value));
        }

        [JsonConverter(typeof(ConcreteListConverter<CustomEvent>))]
        public List<ICustomEvent> CustomEvents
        {
            get => _customEvents;
            set => _customEvents = new List<ICustomEvent>(MapAndValidate.MapList<ICustomEvent, CustomEvent>(value));
        }
    }
}
