// Part of the stand-in of the firmware-update (DFU) library; see DfuInstallation.cs.
namespace Zalrevel.Dfu.Enums
{
    /// <summary>
    /// Steps of a firmware update, in the order they are passed; Completed and Aborted are end
    /// states.
    /// </summary>
    public enum DfuState
    {
        Connecting,
        Starting,
        EnablingDfuMode,
        Uploading,
        Validating,
        Disconnecting,
        Completed,
        Aborted
    }
}
