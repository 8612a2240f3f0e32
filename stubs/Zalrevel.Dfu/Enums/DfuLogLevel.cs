// Part of the stand-in of the firmware-update (DFU) library; see DfuInstallation.cs.
namespace Zalrevel.Dfu.Enums
{
    /// <summary>
    /// Level of a message of the update library, from the most detailed to the most severe.
    /// </summary>
    public enum DfuLogLevel
    {
        Verbose,
        Debug,
        Info,
        Application,
        Dfu,
        Warning,
        Error
    }
}
