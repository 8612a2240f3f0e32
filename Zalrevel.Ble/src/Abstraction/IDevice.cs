using System;
using System.Collections.ObjectModel;
using System.ComponentModel;
using System.Threading.Tasks;
using Zalrevel.Ble.AdvertisementInfos;
using Zalrevel.Ble.Constants;
using Zalrevel.Ble.Constants.Enums;
using Zalrevel.Ble.Firmware;
using Zalrevel.Ble.Maintenance;
using Zalrevel.Ble.ServiceDefinitions;
using Zalrevel.Ble.ServiceDefinitions.ModuleInformation;
using Zalrevel.Ble.ServiceDefinitions.DfuControl;
using Zalrevel.Helpers.Logging;

namespace Zalrevel.Ble.Abstraction
{
    /// <summary>
    /// A connected or advertised training device. Properties without the Read prefix give cached
    /// values; the Read methods go to the device.
    /// </summary>
    public interface IDevice : ILoggableObject, INotifyPropertyChanged
    {
        // true when performing any bluetooth action
        bool IsBusy { get; } 
        
        string Id { get; }

        /// <summary>
        /// The technical type of device, use DeviceType property for human readable name
        /// </summary>
        ZalrevelDeviceType DeviceType { get; }
        
        // Used for file-typing
        ManufacturerIdConstants Manufacturer { get; }
        
        // The last time the device was seen
        DateTime LastSeen { get; }
        
        /// <summary>
        /// Reports Bluetooth failures as events rather than exceptions.
        /// </summary>
        event EventHandler<BluetoothStatus> BluetoothError;

        
        // exploring

        // Retrieves an info object with what the device reported in the last advertisement
        AdvertisementInfo AdvertisementInfo { get; }

        /// <summary>
        /// Parsed advertisement content for one device family; which one applies depends on the
        /// device type.
        /// </summary>
        AdvertisedLittleInfo AdvertisedLittleInfo { get; }

        AdvertisedResusciInfo AdvertisedResusciInfo { get; }

        // Returns all known/exposed services (only when connected)
        ReadOnlyCollection<Guid> ServicesGuids { get; }
        
        // Allows observation of incoming advertisementInfo and allows extracting
        event EventHandler<AdvertisementInfo> AdvertisementInfoReceived;
        
        // Wait for the next received advertisementInfo
        Task<AdvertisementInfo> WaitForNewAdvertisementInfoAsync(int timeoutInMs = 3000);
        
        // Audio
        
        // Get the current volume (cached - will not do any actions on connected devices)
        double AudioVolume { get; }

        Task<double> ReadAudioVolumeAsync();

        //Will update all audio service (speacker, dfu module, ...). It that case all audio device will use the same audioVolume, this function can update a single audio device if needed
        Task SetAudioVolumeAsync(double audioVolume, bool silentUpdate = false);

        Task BeepAsync();

        Task PlaySoundAsync(Sound sound);

        /// <summary>
        /// Overload taking a raw sound number, for sounds that have no enum value.
        /// </summary>
        Task PlaySoundAsync(int sound);

        // Authentication
        bool IsAuthenticated { get; }

        Task AuthenticateIfNeededAsync();
        
        // Battery level

        double BatteryLevelPercent { get; }
        /// <summary>
        /// The percentage mapped to levels by the battery thresholds in the configuration.
        /// </summary>
        BatteryLevel BatteryLevelEnum { get; }

        // Read battery level again (ignore cache)
        Task<double> ReadBatteryLevelAsync();

        ConnectionState ConnectionState { get; }

        // Bluetooth specific events
        event EventHandler Connected;
        event EventHandler Disconnected;
        event EventHandler UnexpectedDisconnection;
        event EventHandler<ConnectionState> ConnectionStateChanged;

        bool IsConnected { get; }
        bool IsDisconnected { get; }
        bool IsConnecting { get; }
        bool IsDisconnecting { get; }

        /// <summary>
        /// A timeout of -1 appears to mean waiting without a limit.
        /// </summary>
        Task WaitForConnectionState(ConnectionState state, int timeout = -1);

        /// <summary>
        /// Connects to the BLE device. Automatically run authentication if configured
        /// AuthenticationBehavior.AuthenticateAutomaticallyOnConnect
        /// </summary>
        Task<bool> ConnectAsync();

        // Low-level control

        Task<bool> DisconnectAsync();

        // Perform an internal bluetooth GATT refresh on the device 
        bool GattRefresh();
        
        // FIRMWARE MODULE RESPONSIBILITIES

        // Returns first module that is not updated (or requires lib-update)
        // Returns null if all modules are correct
        FirmwareModule GetNextModuleToUpdate();

        // Run the update process
        Task RunFirmwareInstallationAsync(FirmwareInstallation firmwareInstallation);

        // Returns the firmware update state
        FirmwareUpdateState FirmwareUpdateState { get; }

        // Returns the firmware version (cached)
        Version FirmwareVersion { get; }

        // Returns the firmware version (connected)
        Task<Version> ReadFirmwareVersionAsync();

        // Returns the model specific software revision
        Version SoftwareRevision { get; }

        // Returns the model specific software revision
        // Important! This software revision shares the same format for all models
        Task<Version> ReadSoftwareRevisionAsync();

        /// <summary>
        /// HardwareRevision is the cached text; ReadHardwareVersionAsync reads it from the device.
        /// </summary>
        string HardwareRevision { get; }

        Task<string> ReadHardwareVersionAsync();
        
        // Returns all known/exposed service CAN nodes (only when connected)
        ReadOnlyCollection<CanModuleDefinition> CanModuleDefinitions { get; }
        
        // Returns all known/exposed service CAN nodes (only when connected)
        Task<ReadOnlyCollection<CanModuleDefinition>> ReadCanModuleDefinitionsAsync();
        
        // Return all firmware information about device
        ReadOnlyCollection<FirmwareModule> FirmwareModules { get; }

        // Read and compare what should be running (using the local files) vs what is running on the device 
        // Returns the list of firmware that needs to be updated (or an empty list if everything is up to date)
        Task<ReadOnlyCollection<FirmwareModule>> ReadFirmwareInformationAsync();

        // Return the name the device is currently advertising, it can different from the real name of the device.
        // So it need to be refesh before read and write
        string AdvertisedName { get; }

        /// <summary>
        /// Returns the device-name
        /// </summary>
        string Name { get; }
        /// <summary>
        /// Last known name; it can differ from both Name and AdvertisedName.
        /// </summary>
        string CachedName { get; }

        /// <summary>
        /// Returns the device serial number
        /// </summary>
        string SerialNumber { get; }
        /// <summary>
        /// Reads the serial number from the device, where SerialNumber gives the cached value.
        /// </summary>
        Task<string> ReadSerialNumberAsync();
      
        // Renames a device
        Task RenameAsync(string newName);
        
        // Returns if there is a maintenance request
        bool IsMaintenanceRequired { get; }
        
        // Returns maintenance request
        MaintenanceOperation GetRequiredMaintenanceOperation();

        // DFU CAN upgrade 

        // Returns true if in DFU mode
        bool IsInDfuMode { get; }

        // Check if in DFU mode, including read on device
        Task<bool> ReadIsInDfuModeAsync();

        // Enter DFU update process on CAN device
        Task<bool> EnterDfuModeAsync(CanModuleNodeId canModuleNodeId, FirmwareLevel firmwareLevel, bool shouldExitDfuModeAfterUpdate);

        // Exit DFU update process on CAN device
        Task<bool> ExitDfuModeAsync();

        // Set DFU to active on central (AED)
        Task<bool> WriteDfuControlObjectAsync(DfuControlObject dfuObject);

        /// <summary>
        /// Same write as WriteDfuControlObjectAsync, but returns the device's result object instead
        /// of a plain flag.
        /// </summary>
        Task<DfuControlResult> WriteDfuControlObjectWithResultAsync(DfuControlObject dfuObject);

        // BLUETOOTH SERVICES
        Task ClearServicesAsync();

        /// <summary>
        /// Exploring characteristics as well is optional because it costs extra round trips.
        /// </summary>
        Task ExploreServicesAsync(bool clearBeforeExploring = false, bool exploreCharacteristicsToo = false);

        Task<bool> HasServiceAsync(Guid id);

        /// <summary>
        /// Returns null when no service matches.
        /// </summary>
        Task<Service> GetServiceOrDefaultAsync(Func<Service, bool> filter);

        Task<Service> GetServiceOrDefaultAsync(Guid id);

        Task<System.Collections.Generic.IEnumerable<Service>> GetServicesAsync(Func<Service, bool> filter = null);

        Task<System.Collections.Generic.IEnumerable<Service>> GetServicesAsync(Guid id);

        // Gets the signal strength of the current bluetooth connection
        int SignalStrengthDbm { get; }

        // Gets the signal strength in procent of the converted dB value
        double SignalStrengthPercent { get; }

        // Gets the converted signal strength of the current bluetooth connection
        SignalStrength SignalStrengthEnum { get; }

        // Boolean to set if device is paired
        bool IsPaired { get; }
        
        // Attempt to create a bonded connection between phone and device
        Task<bool> PairAsync(bool forcePairing = false);
        
        // Break the bonded connection between phone and device
        Task<bool> UnpairAsync(bool forceUnpairing = false);
    }
}
