using System.ComponentModel;
using Zalrevel.Ble.Constants.Enums;
using Zalrevel.Helpers.Logging;

namespace Zalrevel.Ble.Abstraction
{
    // KEEP THIS ONE PUBLIC: users of this library need to use it
    public interface IConfiguration : ILoggableObject, INotifyPropertyChanged
    {
        /// <summary>
        /// Defines how long before an idle connection is been disconnected.
        /// This saves energy on phone and device and alert the devices that this central is not responding anymore.
        /// Every read and write will update the timer as well as actively pressing "Connect"
        /// </summary>
        int IdleTimeoutInMilliseconds { get; set; }

        /// <summary>
        /// How long to wait doing SearchPairedDevices when device is not in InstantaneousCache, before letting a new Connect() go through
        /// Currently only relevant on Android
        /// </summary>
        int PreConnectionPingTimeout { get; set; }

        /// <summary>
        /// How many concurrent connections are allowed OK.
        /// This saves energy on phone and device and alert the devices that this central is not responding anymore.
        /// Every read and write will update the timer as well as actively pressing "Connect"
        /// </summary>
        int MaxSimultaneousConnections { get; set; }

        /// <summary>
        /// Controls the automatic exploration of services on connection 
        /// </summary>
        ServicesExplorationBehavior ServicesExplorationBehavior { get; set; }

        /// <summary>
        /// Controls how the authentication handshake works
        /// </summary>
        AuthenticationBehavior AuthenticationBehavior { get; set; }

        /// <summary>
        /// What is above this threshold is a full battery (precent / 100)
        /// </summary>
        double BatteryLevelFullGoodThreshold { get; set; }

        /// <summary>
        /// When above this percentage, the battery level is good (percent / 100)
        /// </summary>
        double BatteryLevelGoodBadThreshold { get; set; }

        /// <summary>
        /// When below this percentage, the battery is empty (percent / 100)
        /// </summary>
        double BatteryLevelBadEmptyThreshold { get; set; }

        /// <summary>
        /// When above this percentage, the signal strength is perfect (percent / 100)
        /// </summary>
        double SignalStrengthPerfectGoodThreshold { get; set; }

        /// <summary>
        /// When above this percentage, the signal strength is good (percent / 100)
        /// </summary>
        double SignalStrengthGoodBadThreshold { get; set; }
    }
}
