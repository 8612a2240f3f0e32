/*
 * Converts DFU outcome codes from the Zalrevel.Dfu library into this package's BluetoothStatus
 * values, so DFU results can be reported through the same status type as other Bluetooth
 * operations. The conversion is a pure lookup with no state, so it can be called from any thread
 * and in any order. It matches enum members by name, never by numeric value, so renumbering either
 * enum does not change the result. A DfuError with no arm of its own, including a newly added
 * member or an undefined integer cast to DfuError, becomes NordicUnknownError and does not throw.
 */
using Zalrevel.Dfu.Enums;
using Zalrevel.Ble.Constants.Enums;

namespace Zalrevel.Ble.Helpers;

/// <summary>
/// Holds only the extension method below and keeps no fields, so repeated calls with the same
/// DfuError always give the same BluetoothStatus. The arms are grouped by DFU flavour: legacy,
/// secure, extended secure errors, buttonless, experimental buttonless, then file, init-packet and
/// connection or transfer failures.
/// </summary>
public static class DfuErrorExtensions
{
    /// <summary>
    /// Only ActionSuccessful maps to the generic BluetoothStatus.Success. The three remote success
    /// codes (legacy, secure and buttonless) and the experimental buttonless success each map to
    /// their own Nordic-prefixed status, so a check for Success alone does not catch them. Each
    /// other named member maps one-to-one to the BluetoothStatus member with the same name and a
    /// Nordic prefix. For example, ExtendedErrorHashFailed becomes
    /// NordicRemoteExtendedErrorHashFailed, and CrcError becomes NordicCrcError. The discard arm
    /// means a DfuError member added later without its own arm here still compiles and quietly
    /// reports NordicUnknownError.
    /// </summary>
    public static BluetoothStatus ToBluetoothStatus(this DfuError dfuError) => dfuError switch
    {
        DfuError.ActionSuccessful => BluetoothStatus.Success, //NORDIC

        DfuError.RemoteLegacyDfuSuccess => BluetoothStatus.NordicRemoteLegacyDfuSuccess, //NORDIC
        DfuError.RemoteLegacyDfuInvalidState => BluetoothStatus.NordicRemoteLegacyDfuInvalidState, //NORDIC
        DfuError.RemoteLegacyDfuNotSupported => BluetoothStatus.NordicRemoteLegacyDfuNotSupported, //NORDIC
        DfuError.RemoteLegacyDfuDataExceedsLimit => BluetoothStatus.NordicRemoteLegacyDfuDataExceedsLimit, //NORDIC
        DfuError.RemoteLegacyDfuCrcError => BluetoothStatus.NordicRemoteLegacyDfuCrcError, //NORDIC
        DfuError.RemoteLegacyDfuOperationFailed => BluetoothStatus.NordicRemoteLegacyDfuOperationFailed, //NORDIC

        DfuError.RemoteSecureDfuSuccess => BluetoothStatus.NordicRemoteSecureDfuSuccess, //NORDIC
        DfuError.RemoteSecureDfuOpCodeNotSupported => BluetoothStatus.NordicRemoteSecureDfuOpCodeNotSupported, //NORDIC
        DfuError.RemoteSecureDfuInvalidParameter => BluetoothStatus.NordicRemoteSecureDfuInvalidParameter, //NORDIC
        DfuError.RemoteSecureDfuInsufficientResources => BluetoothStatus.NordicRemoteSecureDfuInsufficientResources, //NORDIC
        DfuError.RemoteSecureDfuInvalidObject => BluetoothStatus.NordicRemoteSecureDfuInvalidObject, //NORDIC
        DfuError.RemoteSecureDfuSignatureMismatch => BluetoothStatus.NordicRemoteSecureDfuSignatureMismatch, //NORDIC
        DfuError.RemoteSecureDfuUnsupportedType => BluetoothStatus.NordicRemoteSecureDfuUnsupportedType, //NORDIC
        DfuError.RemoteSecureDfuOperationNotPermitted => BluetoothStatus.NordicRemoteSecureDfuOperationNotPermitted, //NORDIC
        DfuError.RemoteSecureDfuOperationFailed => BluetoothStatus.NordicRemoteSecureDfuOperationFailed, //NORDIC
        DfuError.RemoteSecureDfuExtendedError => BluetoothStatus.NordicRemoteSecureDfuExtendedError, //NORDIC

        DfuError.ExtendedErrorWrongCommandFormat => BluetoothStatus.NordicRemoteExtendedErrorWrongCommandFormat, //NORDIC
        DfuError.ExtendedErrorUnknownCommand => BluetoothStatus.NordicRemoteExtendedErrorUnknownCommand, //NORDIC
        DfuError.ExtendedErrorInitCommandInvalid => BluetoothStatus.NordicRemoteExtendedErrorInitCommandInvalid, //NORDIC
        DfuError.ExtendedErrorFwVersionFailure => BluetoothStatus.NordicRemoteExtendedErrorFwVersionFailure, //NORDIC
        DfuError.ExtendedErrorHwVersionFailure => BluetoothStatus.NordicRemoteExtendedErrorHwVersionFailure, //NORDIC
        DfuError.ExtendedErrorSdVersionFailure => BluetoothStatus.NordicRemoteExtendedErrorSdVersionFailure, //NORDIC
        DfuError.ExtendedErrorSignatureMissing => BluetoothStatus.NordicRemoteExtendedErrorSignatureMissing, //NORDIC
        DfuError.ExtendedErrorWrongHashType => BluetoothStatus.NordicRemoteExtendedErrorWrongHashType, //NORDIC
        DfuError.ExtendedErrorHashFailed => BluetoothStatus.NordicRemoteExtendedErrorHashFailed, //NORDIC
        DfuError.ExtendedErrorWrongSignatureType => BluetoothStatus.NordicRemoteExtendedErrorWrongSignatureType, //NORDIC
        DfuError.ExtendedErrorVerificationFailed => BluetoothStatus.NordicRemoteExtendedErrorVerificationFailed, //NORDIC
        DfuError.ExtendedErrorInsufficientSpace => BluetoothStatus.NordicRemoteExtendedErrorInsufficientSpace, //NORDIC

        DfuError.RemoteButtonlessDfuSuccess => BluetoothStatus.NordicRemoteButtonlessDfuSuccess, //NORDIC
        DfuError.RemoteButtonlessDfuOpCodeNotSupported => BluetoothStatus.NordicRemoteButtonlessDfuOpCodeNotSupported, //NORDIC
        DfuError.RemoteButtonlessDfuOperationFailed => BluetoothStatus.NordicRemoteButtonlessDfuOperationFailed, //NORDIC

        DfuError.RemoteExperimentalButtonlessDfuSuccess => BluetoothStatus.NordicRemoteExperimentalButtonlessDfuSuccess, //NORDIC
        DfuError.RemoteExperimentalButtonlessDfuOpCodeNotSupported => BluetoothStatus.NordicRemoteExperimentalButtonlessDfuOpCodeNotSupported, //NORDIC
        DfuError.RemoteExperimentalButtonlessDfuOperationFailed => BluetoothStatus.NordicRemoteExperimentalButtonlessDfuOperationFailed, //NORDIC

        DfuError.FileNotSpecified => BluetoothStatus.NordicFileNotSpecified, //NORDIC
        DfuError.FileInvalid => BluetoothStatus.NordicFileInvalid, //NORDIC

        DfuError.ExtendedInitPacketRequired => BluetoothStatus.NordicExtendedInitPacketRequired, //NORDIC
        DfuError.InitPacketRequired => BluetoothStatus.NordicInitPacketRequired, //NORDIC

        DfuError.FailedToConnect => BluetoothStatus.NordicFailedToConnect, //NORDIC
        DfuError.DeviceDisconnected => BluetoothStatus.NordicDeviceDisconnected, //NORDIC
        DfuError.BluetoothDisabled => BluetoothStatus.NordicBluetoothDisabled, //NORDIC
        DfuError.ServiceDiscoveryFailed => BluetoothStatus.NordicServiceDiscoveryFailed, //NORDIC
        DfuError.DeviceNotSupported => BluetoothStatus.NordicDeviceNotSupported, //NORDIC
        DfuError.ReadingVersionFailed => BluetoothStatus.NordicReadingVersionFailed, //NORDIC
        DfuError.EnablingControlPointFailed => BluetoothStatus.NordicEnablingControlPointFailed, //NORDIC
        DfuError.WritingCharacteristicFailed => BluetoothStatus.NordicWritingCharacteristicFailed, //NORDIC
        DfuError.ReceivingNotificationFailed => BluetoothStatus.NordicReceivingNotificationFailed, //NORDIC
        DfuError.UnsupportedResponse => BluetoothStatus.NordicUnsupportedResponse, //NORDIC
        DfuError.BytesLost => BluetoothStatus.NordicBytesLost, //NORDIC
        DfuError.CrcError => BluetoothStatus.NordicCrcError, //NORDIC

        _ => BluetoothStatus.NordicUnknownError,
    };
}
