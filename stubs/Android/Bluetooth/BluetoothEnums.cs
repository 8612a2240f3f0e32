// Stand-in of the Android.Bluetooth enumerations (Mono.Android) that the callers use, with Android's
// values.
using System;

namespace Android.Bluetooth
{
    /// <summary>
    /// State lacks Android's TurningOn and TurningOff values, and ScanMode lacks
    /// ConnectableDiscoverable, so none of these can appear here.
    /// </summary>
    public enum State
    {
        Connected = 2,
        Off = 10,
        On = 12
    }

    public enum ScanMode
    {
        None = 20,
        Connectable = 21
    }

    public enum GattStatus
    {
        Success = 0
    }

    public enum ProfileState
    {
        Disconnected = 0,
        Connecting = 1,
        Connected = 2,
        Disconnecting = 3
    }

    public enum ProfileType
    {
        Gatt = 7
    }

    public enum Bond
    {
        None = 10,
        Bonding = 11,
        Bonded = 12
    }

    public enum BluetoothTransports
    {
        Le = 2
    }

    [Flags]
    public enum GattProperty
    {
        Read = 0x02,
        WriteNoResponse = 0x04,
        Write = 0x08,
        Notify = 0x10,
        Indicate = 0x20,
        SignedWrite = 0x40
    }

    public enum GattWriteType
    {
        NoResponse = 1,
        Default = 2,
        Signed = 4
    }
}
