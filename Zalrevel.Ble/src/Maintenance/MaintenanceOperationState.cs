/*
 * Implicit values 0 to 3; Pending is 0 and thus the default.
 */
namespace Zalrevel.Ble.Maintenance
{
    public enum MaintenanceOperationState
    {
        Pending,

        Running,

        Done,

        Error
    }
}
