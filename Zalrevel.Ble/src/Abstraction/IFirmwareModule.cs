using System.Collections.Generic;
using System.ComponentModel;
using Zalrevel.Ble.Constants.Enums;
using Zalrevel.Ble.Firmware;
using Zalrevel.Ble.ServiceDefinitions;
using Zalrevel.Helpers.Logging;

namespace Zalrevel.Ble.Abstraction
{
    // KEEP THIS ONE PUBLIC: bluetooth project needs this
    public interface IFirmwareModule : ILoggableObject, INotifyPropertyChanged
    {
        /// <summary>
        /// Id of the device this module was read from.
        /// </summary>
        string DeviceId { get; }

        // Device type latest package must be belong to 
        ZalrevelDeviceType DeviceType { get; }
        
        // The name of the module the firmware update targets
        FirmwareModuleType FirmwareModuleType { get; }

        // The device software version (DeviceInformation.SoftwareRevision)
        System.Version Version { get; }

        // The device lib version (CanModuleService.BytesLibVersion)
        System.Version LibVersion { get; }
        /// <summary>
        /// Application packages that fit this module; the Lib list holds library packages.
        /// </summary>
        System.Collections.Generic.List<ZalrevelFirmwarePackage> CompatiblePackages { get; }
        System.Collections.Generic.List<ZalrevelFirmwarePackage> LibCompatiblePackages { get; }

        /// <summary>
        /// Highest candidates that exist, whether or not they are newer than what is installed.
        /// </summary>
        ZalrevelFirmwarePackage HighestPackageAvailable { get; }
        ZalrevelFirmwarePackage HighestLibPackageAvailable { get; }

        bool IsAppUpdateAvailable { get; }
        bool IsLibUpdateAvailable { get; }

        /// <summary>
        /// Covers both the application and the library update.
        /// </summary>
        bool IsUpdateAvailable { get; }

        /// <summary>
        /// The package to install, when one is needed.
        /// </summary>
        ZalrevelFirmwarePackage UpdatePackage { get; }
        ZalrevelFirmwarePackage LibUpdatePackage { get; }

        /// <summary>
        /// CAN identifiers used to address this module during a DFU update.
        /// </summary>
        CanModuleApplicationId CanModuleApplicationId { get; }
        CanModuleNodeId CanModuleNodeId { get; }
        CanModuleBoardType CanModuleBoardType { get; }
        CanModuleCanLibId CanModuleCanLibId { get; }
    }
}
