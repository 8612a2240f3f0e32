/*
 * Builds a multi-line text dump of a DfuInstallation for logging. The first line is the object's
 * own ToString(), followed by one "DfuInstallation.Name=value" line for each optional setting that
 * has been given a value. Nullable settings are written only when HasValue is true, and
 * AlternativeAdvertisingName only when it is non-empty, so unset options leave no line at all. The
 * text always ends with a newline because every part goes through AppendLine.
 */
using System.Text;
using Zalrevel.Dfu;

namespace Zalrevel.Ble.Helpers;

public static class DfuInstallationExtensions
{
    /// <summary>
    /// The order of the lines follows the order of the checks below, not the order in which the
    /// settings were assigned. For example, if only Mtu is set to 247, the result is the ToString()
    /// line followed by "DfuInstallation.Mtu=247".
    /// </summary>
    public static string ToDebugString(this DfuInstallation dfuInstallation)
    {
        var sb = new StringBuilder();
        sb.AppendLine(dfuInstallation.ToString());
        // Interpolating a nullable that has a value prints its underlying value, so a bool shows
        // as True or False.
        if (dfuInstallation.ForceDfu.HasValue)
        {
            sb.AppendLine($"DfuInstallation.ForceDfu={dfuInstallation.ForceDfu}");
        }
        if (dfuInstallation.PacketReceiptNotificationParameter.HasValue)
        {
            sb.AppendLine($"DfuInstallation.PacketReceiptNotificationParameter={dfuInstallation.PacketReceiptNotificationParameter}");
        }
        if (dfuInstallation.DisableResume.HasValue)
        {
            sb.AppendLine($"DfuInstallation.DisableResume={dfuInstallation.DisableResume}");
        }
        // The name is a string rather than a nullable, so IsNullOrEmpty stands in for HasValue. An
        // empty name is treated the same as no name.
        if (!string.IsNullOrEmpty(dfuInstallation.AlternativeAdvertisingName))
        {
            sb.AppendLine("DfuInstallation.AlternativeAdvertisingName=" + dfuInstallation.AlternativeAdvertisingName);
        }
        if (dfuInstallation.DataObjectPreparationDelay.HasValue)
        {
            sb.AppendLine($"DfuInstallation.DataObjectPreparationDelay={dfuInstallation.DataObjectPreparationDelay}");
        }
        if (dfuInstallation.EnableUnsafeExperimentalButtonlessServiceInSecureDfu.HasValue)
        {
            sb.AppendLine($"DfuInstallation.EnableUnsafeExperimentalButtonlessServiceInSecureDfu={dfuInstallation.EnableUnsafeExperimentalButtonlessServiceInSecureDfu}");
        }
        if (dfuInstallation.ForceScanningForNewAddressInLegacyDfu.HasValue)
        {
            sb.AppendLine($"DfuInstallation.ForceScanningForNewAddressInLegacyDfu={dfuInstallation.ForceScanningForNewAddressInLegacyDfu}");
        }
        if (dfuInstallation.Foreground.HasValue)
        {
            sb.AppendLine($"DfuInstallation.Foreground={dfuInstallation.Foreground}");
        }
        if (dfuInstallation.Mtu.HasValue)
        {
            sb.AppendLine($"DfuInstallation.Mtu={dfuInstallation.Mtu}");
        }
        if (dfuInstallation.Scope.HasValue)
        {
            sb.AppendLine($"DfuInstallation.Scope={dfuInstallation.Scope}");
        }
        if (dfuInstallation.DisableNotification.HasValue)
        {
            sb.AppendLine($"DfuInstallation.DisableNotification={dfuInstallation.DisableNotification}");
        }
        if (dfuInstallation.KeepBond.HasValue)
        {
            sb.AppendLine($"DfuInstallation.KeepBond={dfuInstallation.KeepBond}");
        }
        if (dfuInstallation.RestoreBond.HasValue)
        {
            sb.AppendLine($"DfuInstallation.RestoreBond={dfuInstallation.RestoreBond}");
        }
        if (dfuInstallation.MbrSize.HasValue)
        {
            sb.AppendLine($"DfuInstallation.MbrSize={dfuInstallation.MbrSize}");
        }
        if (dfuInstallation.DisableMtuRequest.HasValue)
        {
            sb.AppendLine($"DfuInstallation.DisableMtuRequest={dfuInstallation.DisableMtuRequest}");
        }
        if (dfuInstallation.NumberOfRetries.HasValue)
        {
            sb.AppendLine($"DfuInstallation.NumberOfRetries={dfuInstallation.NumberOfRetries}");
        }
        if (dfuInstallation.ConnectionTimeout.HasValue)
        {
            sb.AppendLine($"DfuInstallation.ConnectionTimeout={dfuInstallation.ConnectionTimeout}");
        }

        return sb.ToString();
    }
}
