/*
 * Translates Android GATT status codes into the library's BluetoothStatus values, with one mapping
 * for connection-level statuses and one for general GATT callback statuses. Several codes collapse
 * into one shared result. In both mappings, any code with no case of its own becomes
 * InternalError, so a caller always gets a value and never an exception.
 */
using Android.Bluetooth;
using Zalrevel.Ble.Constants.Enums;

namespace Zalrevel.Ble.Specific;

public static class ErrorExtensions
{
	/// <summary>
	/// Covers the statuses used when a connection is made or lost. Only GATT_SUCCESS maps to
	/// Success; every other code maps to a failure kind.
	/// </summary>
	public static BluetoothStatus ToBluetoothStatus(this GattCallbackStatusConnection error)
	{
		switch (error)
		{
		case GattCallbackStatusConnection.GATT_SUCCESS:
			return BluetoothStatus.Success;
		// The L2CAP failure and the failure to establish a connection both become
		// ConnectionFailed, so callers cannot tell them apart.
		case GattCallbackStatusConnection.GATT_CONN_L2C_FAILURE:
			return BluetoothStatus.ConnectionFailed;
		// A supervision timeout and the LMP timeout below both become ConnectionTimeout.
		case GattCallbackStatusConnection.GATT_CONN_TIMEOUT:
			return BluetoothStatus.ConnectionTimeout;
		// Disconnects started by the peer and by the local host both become
		// PeripheralDisconnected, even though the local host ended the link.
		case GattCallbackStatusConnection.GATT_CONN_TERMINATE_PEER_USER:
		case GattCallbackStatusConnection.GATT_CONN_TERMINATE_LOCAL_HOST:
			return BluetoothStatus.PeripheralDisconnected;
		case GattCallbackStatusConnection.GATT_CONN_FAIL_ESTABLISH:
			return BluetoothStatus.ConnectionFailed;
		case GattCallbackStatusConnection.GATT_CONN_LMP_TIMEOUT:
			return BluetoothStatus.ConnectionTimeout;
		case GattCallbackStatusConnection.GATT_TOO_MANY_OPEN_CONNECTIONS:
			return BluetoothStatus.ConnectionLimitReached;
		case GattCallbackStatusConnection.GATT_CONN_CANCEL:
			return BluetoothStatus.OperationCancelled;
		// The explicit GATT_ERROR case gives the same result as the default branch.
		case GattCallbackStatusConnection.GATT_ERROR:
			return BluetoothStatus.InternalError;
		default:
			return BluetoothStatus.InternalError;
		}
	}

	/// <summary>
	/// Covers the statuses reported by GATT client and server callbacks. The handlers in this
	/// namespace call it only after checking that the status is not success, so the Success branch
	/// is never reached from those callers.
	/// </summary>
	public static BluetoothStatus ToBluetoothStatus(this GattCallbackStatus error)
	{
		switch (error)
		{
		case GattCallbackStatus.GATT_SUCCESS:
			return BluetoothStatus.Success;
		case GattCallbackStatus.GATT_INVALID_HANDLE:
			return BluetoothStatus.InvalidHandle;
		case GattCallbackStatus.GATT_READ_NOT_PERMIT:
			return BluetoothStatus.ReadNotPermitted;
		case GattCallbackStatus.GATT_WRITE_NOT_PERMIT:
			return BluetoothStatus.WriteNotPermitted;
		case GattCallbackStatus.GATT_INVALID_PDU:
			return BluetoothStatus.InvalidPdu;
		case GattCallbackStatus.GATT_INSUF_AUTHENTICATION:
			return BluetoothStatus.InsufficientAuthentication;
		case GattCallbackStatus.GATT_REQ_NOT_SUPPORTED:
			return BluetoothStatus.RequestNotSupported;
		case GattCallbackStatus.GATT_INVALID_OFFSET:
			return BluetoothStatus.InvalidOffset;
		case GattCallbackStatus.GATT_INSUF_AUTHORIZATION:
			return BluetoothStatus.InsufficientAuthorization;
		case GattCallbackStatus.GATT_PREPARE_Q_FULL:
			return BluetoothStatus.PrepareQueueFull;
		case GattCallbackStatus.GATT_NOT_FOUND:
			return BluetoothStatus.AttributeNotFound;
		case GattCallbackStatus.GATT_NOT_LONG:
			return BluetoothStatus.AttributeNotLong;
		case GattCallbackStatus.GATT_INSUF_KEY_SIZE:
			return BluetoothStatus.InsufficientEncryptionKeySize;
		case GattCallbackStatus.GATT_INVALID_ATTR_LEN:
			return BluetoothStatus.InvalidAttributeValueLength;
		// GATT_ERR_UNLIKELY, GATT_INTERNAL_ERROR, GATT_ERROR and any unlisted code all become
		// InternalError.
		case GattCallbackStatus.GATT_ERR_UNLIKELY:
			return BluetoothStatus.InternalError;
		case GattCallbackStatus.GATT_INSUF_ENCRYPTION:
			return BluetoothStatus.InsufficientEncryption;
		case GattCallbackStatus.GATT_UNSUPPORT_GRP_TYPE:
			return BluetoothStatus.UnsupportedGroupType;
		case GattCallbackStatus.GATT_INSUF_RESOURCE:
			return BluetoothStatus.InsufficientResources;
		// A link-level timeout can also show up among general callback statuses, and it maps to
		// the same ConnectionTimeout as in the connection mapping.
		case GattCallbackStatus.GATT_CONN_LMP_TIMEOUT:
			return BluetoothStatus.ConnectionTimeout;
		case GattCallbackStatus.GATT_CONTROLLER_BUSY:
			return BluetoothStatus.AndroidControllerBusy;
		case GattCallbackStatus.GATT_UNACCEPT_CONN_INTERVAL:
			return BluetoothStatus.AndroidUnacceptableConnectionInterval;
		case GattCallbackStatus.GATT_ILLEGAL_PARAMETER:
			return BluetoothStatus.InvalidParameters;
		// Both GATT_INSUF_RESOURCE and GATT_NO_RESOURCES become InsufficientResources.
		case GattCallbackStatus.GATT_NO_RESOURCES:
			return BluetoothStatus.InsufficientResources;
		case GattCallbackStatus.GATT_INTERNAL_ERROR:
			return BluetoothStatus.InternalError;
		// A wrong-state error is reported as NotConnected.
		case GattCallbackStatus.GATT_WRONG_STATE:
			return BluetoothStatus.NotConnected;
		case GattCallbackStatus.GATT_DB_FULL:
			return BluetoothStatus.AndroidDbFull;
		case GattCallbackStatus.GATT_BUSY:
			return BluetoothStatus.AndroidBusy;
		case GattCallbackStatus.GATT_ERROR:
			return BluetoothStatus.InternalError;
		case GattCallbackStatus.GATT_CMD_STARTED:
			return BluetoothStatus.AndroidCommandStarted;
		case GattCallbackStatus.GATT_PENDING:
			return BluetoothStatus.AndroidPending;
		case GattCallbackStatus.GATT_AUTH_FAIL:
			return BluetoothStatus.AndroidAuthenticationFailed;
		case GattCallbackStatus.GATT_MORE:
			return BluetoothStatus.AndroidMore;
		case GattCallbackStatus.GATT_INVALID_CFG:
			return BluetoothStatus.AndroidInvalidConfiguration;
		case GattCallbackStatus.GATT_SERVICE_STARTED:
			return BluetoothStatus.AndroidServiceStarted;
		case GattCallbackStatus.GATT_ENCRYPTED_NO_MITM:
			return BluetoothStatus.AndroidEncryptedNoMitm;
		case GattCallbackStatus.GATT_NOT_ENCRYPTED:
			return BluetoothStatus.AndroidNotEncrypted;
		case GattCallbackStatus.GATT_CONGESTED:
			return BluetoothStatus.AndroidCongested;
		case GattCallbackStatus.GATT_CCCD_CFG_ERROR:
			return BluetoothStatus.AndroidCccdConfigurationError;
		case GattCallbackStatus.GATT_PROCEDURE_IN_PROGRESS:
			return BluetoothStatus.AndroidProcedureInProgress;
		// An out-of-range value is reported as OutOfSpace.
		case GattCallbackStatus.GATT_VALUE_OUT_OF_RANGE:
			return BluetoothStatus.OutOfSpace;
		// This member and GATT_TOO_MANY_OPEN_CONNECTIONS in the connection mapping both become
		// ConnectionLimitReached.
		case GattCallbackStatus.TOO_MANY_OPEN_CONNECTIONS:
			return BluetoothStatus.ConnectionLimitReached;
		default:
			return BluetoothStatus.InternalError;
		}
	}
}
