/*
 * Describes firmware images embedded as manifest resources in an assembly and copies one out to a
 * file. StageAsync finds the resource by substring match on its name and asks for storage
 * permissions. It then writes the bytes to Firmware/<filename> under the app data directory and
 * returns that file, or null when the name matches no resource or several. ZalrevelFirmwarePackage
 * adds the version, compatible device types, package type and optional CAN module ids; all its
 * constructors chain to the same base setup.
 */
using System;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Threading.Tasks;
using System.Collections.Generic;

using Xamarin.Essentials;

using Zalrevel.Helpers;
using Zalrevel.Helpers.Logging;

namespace Zalrevel.Ble.Firmware {

    public class FirmwarePackage : BindableObject, ILoggableObject {
        public Assembly SourceAssembly { get; }
        public string ManifestResourceName { get; }
        
        public FirmwarePackage(Assembly assembly, string manifestResourceName) {
            this.SourceAssembly = assembly;
            this.ManifestResourceName = manifestResourceName;
        }

        /// <summary>
        /// Joins the assembly's simple name and the resource name with a slash, for example
        /// "Firmware.Images/package_v2.zip".
        /// </summary>
        public override string ToString() => $"{this.SourceAssembly.GetName().Name}/{this.ManifestResourceName}";

        /// <summary>
        /// Asks for Android external storage read permission, then write permission, awaiting each
        /// request before starting the next.
        /// </summary>
        private async Task RequestPermissionsAsync() {
            await NativePermission.RequestPermissionAsync(Android.Manifest.Permission.ReadExternalStorage);
            await NativePermission.RequestPermissionAsync(Android.Manifest.Permission.WriteExternalStorage);
        }

        public async Task<FileInfo> StageAsync(string filename = "package.zip") {
            this.Info("Staging", "FirmwarePackages");

            // Matches by substring, not equality, so "fw.zip" hits both "Images.fw.zip" and
            // "Images.old_fw.zip"; the two checks below require exactly one hit.
            var resourceNames = this.SourceAssembly.GetManifestResourceNames().Where(name => name.Contains(this.ManifestResourceName)).ToList();

            // On no match, every resource name in the assembly is logged so the right name can be
            // found, and the caller gets null.
            if (!resourceNames.Any()) {
                Logger.Error($"Couldn't find resource named '{this.ManifestResourceName}' in assembly '{this.SourceAssembly.GetName().Name}'.", "FirmwarePackages");
                Logger.Info($"Resources found : {string.Join(", ", this.SourceAssembly.GetManifestResourceNames())}", "FirmwarePackages");
                return null;
            }

            // Ambiguous matches are refused rather than picking one, giving null just as for no
            // match.
            if (resourceNames.Count >= 2) {
                Logger.Error($"Found multiple resources named '{this.ManifestResourceName}' in assembly '{this.SourceAssembly.GetName().Name}' : {string.Join(", ", resourceNames)}", "FirmwarePackages");
                return null;
            }

            // Exactly one name remains at this point, so SingleOrDefault cannot throw.
            var resourceName = resourceNames.SingleOrDefault();
            var sourceStream = this.SourceAssembly.GetManifestResourceStream(resourceName);

            await this.RequestPermissionsAsync();

            // The target is always AppDataDirectory/Firmware/<filename>, so packages staged under
            // the same filename overwrite each other's file.
            var directoryPath = Path.Combine(FileSystem.AppDataDirectory, "Firmware");
            var filepath = Path.Combine(directoryPath, filename);

            if (!Directory.Exists(directoryPath))
                Directory.CreateDirectory(directoryPath);

            if (File.Exists(filepath))
                File.Delete(filepath);

            using var fs = new FileStream(filepath, FileMode.Create);

            // Copies one byte per iteration for exactly Length bytes, so ReadByte never returns
            // its -1 end marker; with a null stream the file is created empty and still returned.
            if (sourceStream != null)
                for (var i = 0; i < sourceStream.Length; i++)
                    fs.WriteByte((byte)sourceStream.ReadByte());

            // Closing here flushes the data to disk before the FileInfo is built; the later
            // dispose from the using declaration has nothing left to do.
            fs.Close();

            this.Info($"Staged into {filepath}", "FirmwarePackages");

            return new FileInfo(filepath);
        }
    }

    public class ZalrevelFirmwarePackage : FirmwarePackage {
        public Version Version { get; }
        public HashSet<Constants.Enums.ZalrevelDeviceType> CompatibleDeviceTypes { get; }
        public Constants.Enums.FirmwarePackageType FirmwarePackageType { get; }
        
        /// <summary>
        /// Both CAN module ids keep their type's default value unless a constructor that takes them
        /// is used.
        /// </summary>
        public ServiceDefinitions.CanModuleApplicationId CanModuleApplicationId { get; }
        public ServiceDefinitions.CanModuleCanLibId CanModuleCanLibId { get; }

        public ZalrevelFirmwarePackage(Assembly assembly,
                                      string manifestResourceName,
                                      HashSet<Constants.Enums.ZalrevelDeviceType> compatibleDeviceTypes,
                                      Constants.Enums.FirmwarePackageType firmwarePackageType,
                                      Version version)
            : base(
                  assembly,
                  manifestResourceName
            ) {

            this.Version = version;
            this.CompatibleDeviceTypes = compatibleDeviceTypes;
            this.FirmwarePackageType = firmwarePackageType;
        }

        /// <summary>
        /// This and the next constructor differ only in the type of their last argument, so that
        /// argument's type decides which CAN id gets stored.
        /// </summary>
        public ZalrevelFirmwarePackage(Assembly assembly, string manifestResourceName,
                                      HashSet<Constants.Enums.ZalrevelDeviceType> compatibleDeviceTypes,
                                      Constants.Enums.FirmwarePackageType firmwarePackageType,
                                      Version version,
                                      ServiceDefinitions.CanModuleCanLibId canModuleCanLibId)
            : this(
                  assembly,
                  manifestResourceName,
                  compatibleDeviceTypes,
                  firmwarePackageType,
                  version
            ) {
            
            this.CanModuleCanLibId = canModuleCanLibId;
        }
        
        public ZalrevelFirmwarePackage(Assembly assembly, string manifestResourceName,
                                      HashSet<Constants.Enums.ZalrevelDeviceType> compatibleDeviceTypes,
                                      Constants.Enums.FirmwarePackageType firmwarePackageType,
                                      Version version,
                                      ServiceDefinitions.CanModuleApplicationId canModuleApplicationId)
            : this(
                  assembly,
                  manifestResourceName,
                  compatibleDeviceTypes,
                  firmwarePackageType,
                  version
            ) {
            
            this.CanModuleApplicationId = canModuleApplicationId;
        }

        public ZalrevelFirmwarePackage(Assembly assembly, string manifestResourceName,
                                      HashSet<Constants.Enums.ZalrevelDeviceType> compatibleDeviceTypes,
                                      Constants.Enums.FirmwarePackageType firmwarePackageType,
                                      Version version,
                                      ServiceDefinitions.CanModuleApplicationId canModuleApplicationId,
                                      ServiceDefinitions.CanModuleCanLibId canModuleCanLibId)
            : this(
                  assembly,
                  manifestResourceName,
                  compatibleDeviceTypes,
                  firmwarePackageType,
                  version
        ) {
            
            this.CanModuleApplicationId = canModuleApplicationId;
            this.CanModuleCanLibId = canModuleCanLibId;
        }
    }

}
