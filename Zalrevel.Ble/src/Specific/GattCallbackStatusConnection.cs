namespace Zalrevel.Ble.Specific
{
    /// <summary>
    /// Reasons the Android Bluetooth stack gives with a connection state change.
    /// </summary>
    public enum GattCallbackStatusConnection
    {
        GATT_SUCCESS = 0x00,
        GATT_CONN_L2C_FAILURE = 0x01,
        GATT_CONN_TIMEOUT = 0x08,
        GATT_CONN_TERMINATE_PEER_USER = 0x13,
        GATT_CONN_TERMINATE_LOCAL_HOST = 0x16,
        GATT_CONN_LMP_TIMEOUT = 0x22,
        GATT_CONN_FAIL_ESTABLISH = 0x3E,
        GATT_ERROR = 0x85,
        GATT_CONN_CANCEL = 0x100,
        GATT_TOO_MANY_OPEN_CONNECTIONS = 0x101,
    }
}
