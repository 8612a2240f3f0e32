/*
 * Keeps a static registry of maintenance operations under freshly generated Guid keys.
 * RegisterMaintenanceOperation stores one and returns its key, and GetMaintenanceOperation looks
 * it up, returning null for an unknown key. Entries are only added, never removed.
 */
using System;
using System.Collections.Generic;

namespace Zalrevel.Ble.Maintenance
{
    public static class MaintenanceManager
    {
        private static readonly Dictionary<Guid, MaintenanceOperation> MaintenanceOperations = new Dictionary<Guid, MaintenanceOperation>();

        internal static Guid RegisterMaintenanceOperation(MaintenanceOperation operation)
        {
            var id = Guid.NewGuid();
            MaintenanceOperations.Add(id, operation);
            return id;
        }

        public static MaintenanceOperation GetMaintenanceOperation(Guid id)
        {
            if (!MaintenanceOperations.ContainsKey(id))
            {
                return null;
            }
            
            return MaintenanceOperations[id];
        }
    }
}
