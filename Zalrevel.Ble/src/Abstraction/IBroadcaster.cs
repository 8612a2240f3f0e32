using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Threading.Tasks;
using Zalrevel.Helpers.Logging;

namespace Zalrevel.Ble.Abstraction
{
    // KEEP THIS ONE PUBLIC: bluetooth project needs this
    public interface IBroadcaster : ILoggableObject, INotifyPropertyChanged
    {
        /// <summary>
        /// Started and Stopped are raised alongside changes to this property.
        /// </summary>
        bool IsRunning { get; }

        event EventHandler Started;
        event EventHandler Stopped;

        /// <summary>
        /// The advertising mode to use. The default is BROADCAST_MODE_LOW_LATENCY.
        /// <para>
        /// See BROADCAST_MODE_XXX for a list of possible values.
        /// </para>
        /// </summary>        
        public enum AdvertisingMode
        {
            LowLatency = 0, // The lowest latency of the three modes. This mode is suited for use cases where an immediate result is required (like ticket entry systems), but this is the most power consuming setting.
            Balanced = 1, // A balanced compromise between the two other modes in relation to latency and power consumption.
            PowerEfficient = 2 // The most power efficient mode. This mode has the highest latency of the three modes.
        }

        // After this request succeeds, you can start broadcasting data
        Task StartBroadcastingShortCompanyUuidAndCustomPayloadAsync(Guid payload, Guid? companyShortUuid = null, AdvertisingMode? mode = null);

        /// <summary>
        /// Overload that puts several payloads into one advertisement.
        /// </summary>
        Task StartBroadcastingShortCompanyUuidAndCustomPayloadAsync(Guid[] allPayloads, Guid? companyShortUuid = null, AdvertisingMode? mode = null);

        /// <summary>
        /// When no service Guids are given, the advertisement carries none.
        /// </summary>
        Task StartBroadcastingAsync(IEnumerable<Guid> serviceGuids = null, AdvertisingMode? mode = null);

        Task StopBroadcastingAsync();
    }
}
