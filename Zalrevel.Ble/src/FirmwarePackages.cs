/*
 * Keeps one process-wide list of firmware packages. KnownFirmwarePackages is a read-only view over
 * that same list, so every Add or Clear shows through it at once.
 */
using System.Collections.Generic;
using System.Collections.ObjectModel;

using Zalrevel.Ble.Firmware;

namespace Zalrevel.Ble
{
    public static class FirmwarePackages
    {
        private static readonly List<FirmwarePackage> EditableFirmwarePackages = new List<FirmwarePackage>();
        public static readonly ReadOnlyCollection<FirmwarePackage> KnownFirmwarePackages = new ReadOnlyCollection<FirmwarePackage>(EditableFirmwarePackages);

        public static void Add(FirmwarePackage package)
        {
            // Duplicates are skipped by the list's equality check, so adding a package twice keeps
            // one entry.
            if (!EditableFirmwarePackages.Contains(package))
                EditableFirmwarePackages.Add(package);
        }

        public static void Add(IEnumerable<FirmwarePackage> packages)
        {
            foreach (var package in packages)
            {
                Add(package);
            }

        }
        
        public static void Clear()
        {
            EditableFirmwarePackages.Clear();
        }
    }
}
