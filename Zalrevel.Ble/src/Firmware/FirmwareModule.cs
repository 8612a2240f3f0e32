/*
 * Describes one firmware module on a device by its type and installed version, and for CAN modules
 * also its library version and ids. It selects matching packages from
 * FirmwarePackages.KnownFirmwarePackages by device type flag, package type and, for CAN modules,
 * application or library id. The highest-version match is compared with the installed version to
 * give the update flags. UpdatePackage and LibUpdatePackage are the packages
 * FirmwareInstallationOnResusciCanModule receives. Every derived property re-queries the known
 * package list on each read.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using Zalrevel.Ble.Constants.Enums;
using Zalrevel.Ble.ServiceDefinitions;
using Zalrevel.Helpers;

namespace Zalrevel.Ble.Firmware
{
    public class FirmwareModule : Zalrevel.Helpers.BindableObject, Zalrevel.Ble.Abstraction.IFirmwareModule
    {
        public string DeviceId { get; }

        public ZalrevelDeviceType DeviceType { get; }

        public FirmwareModuleType FirmwareModuleType { get; }

        public Version Version { get; }

        /// <summary>
        /// Defaults to 0.0 for modules built with the four-argument constructor. IsUpdateRequired
        /// ignores it unless the type is CanModule, so this default does not force an update for
        /// other modules.
        /// </summary>
        public Version LibVersion { get; } = new Version();

        public CanModuleApplicationId CanModuleApplicationId { get; }

        public CanModuleNodeId CanModuleNodeId { get; }

        public CanModuleBoardType CanModuleBoardType { get; }

        public CanModuleCanLibId CanModuleCanLibId { get; }

        /// <summary>
        /// Always sets the type to CanModule, whatever the device type.
        /// </summary>
        public FirmwareModule(string deviceId,
            ZalrevelDeviceType deviceType,
            Version version,
            Version libVersion,
            CanModuleApplicationId canModuleApplicationId,
            CanModuleNodeId canModuleNodeId,
            CanModuleBoardType canModuleBoardType,
            CanModuleCanLibId canModuleCanLibId)
        {
            LibVersion = libVersion;
            CanModuleApplicationId = canModuleApplicationId;
            CanModuleNodeId = canModuleNodeId;
            CanModuleBoardType = canModuleBoardType;
            CanModuleCanLibId = canModuleCanLibId;

            DeviceId = deviceId;
            DeviceType = deviceType;
            FirmwareModuleType = FirmwareModuleType.CanModule;
            Version = version;
        }

        /// <summary>
        /// Leaves the CAN ids at their defaults and LibVersion at 0.0.
        /// </summary>
        public FirmwareModule(string deviceId,
            ZalrevelDeviceType deviceType,
            FirmwareModuleType firmwareModuleType,
            Version version)
        {
            DeviceId = deviceId;
            DeviceType = deviceType;
            FirmwareModuleType = firmwareModuleType;
            Version = version;
        }

        /// <summary>
        /// Unknown yields an empty list. CanModule also requires a matching application id. Any
        /// type value not listed throws ArgumentOutOfRangeException on read.
        /// </summary>
        public List<ZalrevelFirmwarePackage> CompatiblePackages =>
            FirmwareModuleType switch
            {
                FirmwareModuleType.Unknown => new List<ZalrevelFirmwarePackage>(0),
                FirmwareModuleType.Main => FirmwarePackages.KnownFirmwarePackages.OfType<ZalrevelFirmwarePackage>()
                    .Where(p => p.CompatibleDeviceTypes.HasFlag(DeviceType)
                                && p.FirmwarePackageType == FirmwarePackageType.Main).ToList(),
                FirmwareModuleType.CanMain => FirmwarePackages.KnownFirmwarePackages.OfType<ZalrevelFirmwarePackage>()
                    .Where(p => p.CompatibleDeviceTypes.HasFlag(DeviceType)
                                && p.FirmwarePackageType == FirmwarePackageType.CanMain).ToList(),
                FirmwareModuleType.CanModule => FirmwarePackages.KnownFirmwarePackages.OfType<ZalrevelFirmwarePackage>()
                    .Where(p => p.CompatibleDeviceTypes.HasFlag(DeviceType)
                                && p.FirmwarePackageType == FirmwarePackageType.CanModuleApp
                                && p.CanModuleApplicationId == CanModuleApplicationId).ToList(),
                FirmwareModuleType.CprMeterBle => FirmwarePackages.KnownFirmwarePackages
                    .OfType<ZalrevelFirmwarePackage>()
                    .Where(p => p.CompatibleDeviceTypes.HasFlag(DeviceType)
                                && p.FirmwarePackageType == FirmwarePackageType.CprMeterBle).ToList(),
                _ => throw new ArgumentOutOfRangeException()
            };

        /// <summary>
        /// Does not check FirmwareModuleType; it filters only by device type, package type and
        /// library id. The CanModule check is added by IsLibUpdateAvailable and LibUpdatePackage.
        /// </summary>
        public List<ZalrevelFirmwarePackage> LibCompatiblePackages =>
            FirmwarePackages.KnownFirmwarePackages.OfType<ZalrevelFirmwarePackage>()
                .Where(p => p.CompatibleDeviceTypes.HasFlag(DeviceType)
                            && p.FirmwarePackageType == FirmwarePackageType.CanModuleLib
                            && p.CanModuleCanLibId == CanModuleCanLibId).ToList();

        /// <summary>
        /// Null when nothing matches. OrderByDescending is stable, so among equal versions the one
        /// listed first in the known packages wins.
        /// </summary>
        public ZalrevelFirmwarePackage HighestPackageAvailable =>
            CompatiblePackages.OrderByDescending(p => p.Version).FirstOrDefault();

        public ZalrevelFirmwarePackage HighestLibPackageAvailable =>
            LibCompatiblePackages.OrderByDescending(p => p.Version).FirstOrDefault();

        /// <summary>
        /// Version compares components numerically: installed 1.2 against available 1.10 gives
        /// true. A null installed Version gives false.
        /// </summary>
        public bool IsAppUpdateAvailable => HighestPackageAvailable != null && Version != null &&
                                            Version < HighestPackageAvailable.Version;

        public bool IsLibUpdateAvailable => HighestLibPackageAvailable != null &&
                                            FirmwareModuleType == FirmwareModuleType.CanModule &&
                                            LibVersion < HighestLibPackageAvailable.Version;

        /// <summary>
        /// True if either the application or the library has a newer package.
        /// </summary>
        public bool IsUpdateAvailable => IsAppUpdateAvailable || IsLibUpdateAvailable;

        /// <summary>
        /// A version of 0.0 in the application, or in the library of a CAN module, counts as requiring an update.
        /// </summary>
        public bool IsUpdateRequired => Version == new Version() ||
                                        (FirmwareModuleType == FirmwareModuleType.CanModule && LibVersion == new Version());

        /// <summary>
        /// Depends on IsUpdateAvailable, not IsAppUpdateAvailable. A library-only update still
        /// returns the highest application package, even when that package is no newer than the
        /// installed one.
        /// </summary>
        public ZalrevelFirmwarePackage UpdatePackage => IsUpdateAvailable ? HighestPackageAvailable : null;

        /// <summary>
        /// Likewise returns the highest library package when only the application has an update.
        /// </summary>
        public ZalrevelFirmwarePackage LibUpdatePackage =>
            FirmwareModuleType == FirmwareModuleType.CanModule && IsUpdateAvailable ? HighestLibPackageAvailable : null;

        public override string ToString()
        {
            var sb = new StringBuilder();
            // Falls back to an empty string when the type has no description.
            sb.Append(FirmwareModuleType.GetDescription() ?? "");
            sb.Append($" | {Version}");
            // The arrow and target version appear only when a newer application package exists.
            if (IsAppUpdateAvailable)
                sb.Append($" => v{UpdatePackage.Version}");
            if (FirmwareModuleType == FirmwareModuleType.CanModule)
            {
                sb.Append(
                    $" | {CanModuleApplicationId.GetDescription()} ({(byte) CanModuleApplicationId})");
                sb.Append($" | {CanModuleNodeId.GetDescription()} ({(byte) CanModuleNodeId})");
                sb.Append($" | {CanModuleBoardType.GetDescription()} ({(byte) CanModuleBoardType})");
                sb.Append($" | {CanModuleCanLibId.GetDescription()} ({(byte) CanModuleCanLibId})");
                sb.Append($" | Lib {LibVersion}");

                // The library arrow is added only for CAN modules that have a newer library
                // package.
                if (IsLibUpdateAvailable)
                    sb.Append($" => v{LibUpdatePackage.Version}");
            }

            return sb.ToString();
        }
    }
}
