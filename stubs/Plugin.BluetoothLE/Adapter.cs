// Stand-in of Plugin.BluetoothLE's adapter, as on Android: the status is the state of the system's
// Bluetooth adapter (here the Android stand-in's, which the simulated manikin is reached through).
using Android.Bluetooth;
using Android.Content;

namespace Plugin.BluetoothLE
{
    public class Adapter
    {
        public AdapterStatus Status
        {
            get
            {
                var manager = Android.App.Application.Context.GetSystemService(Context.BluetoothService) as BluetoothManager;
                if (manager?.Adapter == null)
                    return AdapterStatus.Unsupported;
                switch (manager.Adapter.State)
                {
                    case State.On:
                    case State.Connected:
                        return AdapterStatus.PoweredOn;
                    case State.Off:
                        return AdapterStatus.PoweredOff;
                    default:
                        return AdapterStatus.Unknown;
                }
            }
        }
    }
}
