/*
 * Single int-backed status code for Bluetooth results. Generic codes sit at 0 to 25, and each
 * platform or firmware-update source gets its own numeric band in the 1000s, 2000s, 3000s, 8000s
 * and 9000s. The enum is not [Flags], so codes are compared as whole values and never combined.
 */
namespace Zalrevel.Ble.Constants.Enums
{
    public enum BluetoothStatus
    {
        #region Generic

        /// <summary>
        /// Zero, so an uninitialised BluetoothStatus already reads as Success. The DFU bands define
        /// their own success codes, and none of them equals this one.
        /// </summary>
        Success = 0,

        /// <summary>
        /// Generic failures run contiguously from 1 to 25 with no platform prefix.
        /// </summary>
        InvalidParameters = 1,

        InvalidHandle = 2,

        NotConnected = 3,

        OutOfSpace = 4,

        OperationCancelled = 5,

        ConnectionTimeout = 6,

        PeripheralDisconnected = 7,

        ConnectionFailed = 8,

        ConnectionLimitReached = 9,

        ReadNotPermitted = 10,

        WriteNotPermitted = 11,

        InvalidPdu = 12,

        InsufficientAuthentication = 13,

        RequestNotSupported = 14,

        InvalidOffset = 15,

        InsufficientAuthorization = 16,

        PrepareQueueFull = 17,

        AttributeNotFound = 18,

        AttributeNotLong = 19,

        InsufficientEncryptionKeySize = 20,

        InvalidAttributeValueLength = 21,

        InternalError = 22,

        InsufficientEncryption = 23,

        UnsupportedGroupType = 24,

        InsufficientResources = 25,

        #endregion

        #region Apple

        /// <summary>
        /// Apple band runs from 1000 to 1007. Each platform band starts with its own unknown-error
        /// member at the round number.
        /// </summary>
        AppleUnknownError = 1000,

        AppleUuidNotAllowed = 1001,

        AppleAlreadyAdvertising = 1002,

        AppleUnknownDevice = 1003,

        AppleOperationNotSupported = 1004,

        ApplePeerRemovedPairingInformation = 1005,

        AppleEncryptionTimedOut = 1006,

        AppleBluetoothDisabled = 1007,

        #endregion

        #region Android

        /// <summary>
        /// Android band runs contiguously from 2000 to 2015.
        /// </summary>
        AndroidUnknownError = 2000,

        AndroidControllerBusy = 2001,

        AndroidUnacceptableConnectionInterval = 2002,

        AndroidDbFull = 2003,

        AndroidBusy = 2004,

        /// <summary>
        /// Some Android names here, such as CommandStarted, Pending, More and ServiceStarted, do
        /// not read as failures. Even so, any check that only compares with Success treats them as
        /// non-success.
        /// </summary>
        AndroidCommandStarted = 2005,

        AndroidPending = 2006,

        AndroidAuthenticationFailed = 2007,

        AndroidMore = 2008,

        AndroidInvalidConfiguration = 2009,

        AndroidServiceStarted = 2010,

        AndroidEncryptedNoMitm = 2011,

        AndroidNotEncrypted = 2012,

        AndroidCongested = 2013,

        AndroidCccdConfigurationError = 2014,

        AndroidProcedureInProgress = 2015,

        #endregion

        #region Windows

        /// <summary>
        /// Windows band runs contiguously from 3000 to 3032.
        /// </summary>
        WindowsUnknownError = 3000,

        WindowsBluetoothDisabled = 3001,

        WindowsBluetoothNotSupportedOnDevice = 3002,

        WindowsBluetoothWatcherFailedToStart = 3003,

        WindowsBluetoothAccessDeniedByUser = 3004,

        WindowsBluetoothAccessDeniedBySystem = 3005,

        WindowsBluetoothAccessDenied = 3006,

        WindowsRadioNotAvailable = 3007,

        WindowsDisabledByPolicy = 3008,

        WindowsNotSupported = 3009,

        WindowsDisabledByUser = 3010,

        WindowsConsentRequired = 3011,

        WindowsTransportNotSupported = 3012,

        WindowsResourceInUse = 3013,

        WindowsProtocolError = 3014,

        WindowsNotPaired = 3015,

        WindowsConnectionRejected = 3016,

        WindowsTooManyConnections = 3017,

        WindowsHardwareFailure = 3018,

        WindowsAuthenticationTimeout = 3019,

        WindowsAuthenticationNotAllowed = 3020,

        WindowsAuthenticationFailure = 3021,

        WindowsNoSupportedProfiles = 3022,

        WindowsProtectionLevelCouldNotBeMet = 3023,

        WindowsAccessDenied = 3024,

        WindowsInvalidCeremonyData = 3025,

        WindowsPairingCanceled = 3026,

        WindowsOperationAlreadyInProgress = 3027,

        WindowsRequiredHandlerNotRegistered = 3028,

        WindowsRejectedByHandler = 3029,

        WindowsRemoteDeviceHasAssociation = 3030,

        WindowsFailed = 3031,

        WindowsNotReadyToPair = 3032,

        #endregion

        #region Nordic - Remote Legacy DFU

        /// <summary>
        /// Legacy DFU codes run from 8001 to 8006. NordicRemoteLegacyDfuSuccess is 8001, not 0, so
        /// it never equals Success.
        /// </summary>
        NordicRemoteLegacyDfuSuccess = 8001,

        NordicRemoteLegacyDfuInvalidState = 8002,

        NordicRemoteLegacyDfuNotSupported = 8003,

        NordicRemoteLegacyDfuDataExceedsLimit = 8004,

        NordicRemoteLegacyDfuCrcError = 8005,

        NordicRemoteLegacyDfuOperationFailed = 8006,

        #endregion

        #region Nordic - Remote Secure DFU

        /// <summary>
        /// Secure DFU band runs from 8011 to 8021. 8019 has no member, so a value of 8019 cast to
        /// this enum fails Enum.IsDefined.
        /// </summary>
        NordicRemoteSecureDfuSuccess = 8011,

        NordicRemoteSecureDfuOpCodeNotSupported = 8012,

        NordicRemoteSecureDfuInvalidParameter = 8013,

        NordicRemoteSecureDfuInsufficientResources = 8014,

        NordicRemoteSecureDfuInvalidObject = 8015,

        NordicRemoteSecureDfuSignatureMismatch = 8016,

        NordicRemoteSecureDfuUnsupportedType = 8017,

        NordicRemoteSecureDfuOperationNotPermitted = 8018,

        NordicRemoteSecureDfuOperationFailed = 8020,

        /// <summary>
        /// 8021 signals an extended error, and the detail codes follow directly at 8022 to 8033 in
        /// the next region.
        /// </summary>
        NordicRemoteSecureDfuExtendedError = 8021,

        #endregion

        #region Nordic - Remote Secure DFU - Extended Errors

        NordicRemoteExtendedErrorWrongCommandFormat = 8022,

        NordicRemoteExtendedErrorUnknownCommand = 8023,

        NordicRemoteExtendedErrorInitCommandInvalid = 8024,

        NordicRemoteExtendedErrorFwVersionFailure = 8025,

        NordicRemoteExtendedErrorHwVersionFailure = 8026,

        NordicRemoteExtendedErrorSdVersionFailure = 8027,

        NordicRemoteExtendedErrorSignatureMissing = 8028,

        NordicRemoteExtendedErrorWrongHashType = 8029,

        NordicRemoteExtendedErrorHashFailed = 8030,

        NordicRemoteExtendedErrorWrongSignatureType = 8031,

        NordicRemoteExtendedErrorVerificationFailed = 8032,

        NordicRemoteExtendedErrorInsufficientSpace = 8033,

        #endregion

        #region Nordic - Remote Buttonless DFU

        /// <summary>
        /// Buttonless band is 8091, 8092 and 8094; 8093 is unnamed.
        /// </summary>
        NordicRemoteButtonlessDfuSuccess = 8091,

        NordicRemoteButtonlessDfuOpCodeNotSupported = 8092,

        NordicRemoteButtonlessDfuOperationFailed = 8094,

        #endregion

        #region Nordic - Local

        /// <summary>
        /// Local codes are grouped by hundreds. 8101 to 8104 concern the firmware file and init
        /// packet, 8201 to 8203 the connection, and 8301 to 8309 discovery and transfer.
        /// </summary>
        NordicFileNotSpecified = 8101,

        NordicFileInvalid = 8102,

        NordicExtendedInitPacketRequired = 8103,

        NordicInitPacketRequired = 8104,

        NordicFailedToConnect = 8201,

        NordicDeviceDisconnected = 8202,

        NordicBluetoothDisabled = 8203,

        NordicServiceDiscoveryFailed = 8301,

        NordicDeviceNotSupported = 8302,

        NordicReadingVersionFailed = 8303,

        NordicEnablingControlPointFailed = 8304,

        NordicWritingCharacteristicFailed = 8305,

        NordicReceivingNotificationFailed = 8306,

        NordicUnsupportedResponse = 8307,

        NordicBytesLost = 8308,

        NordicCrcError = 8309,

        #endregion

        #region Nordic - Remote Experimental Buttonless DFU

        /// <summary>
        /// Experimental buttonless band repeats the buttonless pattern: 9001, 9002 and 9004, with
        /// 9003 unnamed.
        /// </summary>
        NordicRemoteExperimentalButtonlessDfuSuccess = 9001,

        NordicRemoteExperimentalButtonlessDfuOpCodeNotSupported = 9002,

        NordicRemoteExperimentalButtonlessDfuOperationFailed = 9004,

        #endregion

        /// <summary>
        /// Sits outside every region, right after the experimental band, at 9005.
        /// </summary>
        NordicUnknownError = 9005,

        /// <summary>
        /// Highest named value. Any other int can still be cast to this enum and will print as a
        /// number.
        /// </summary>
        UnknownError = 9999
    }
}
