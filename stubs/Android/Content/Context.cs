// Stand-in of Android.Content.Context (Mono.Android). System services: "bluetooth" gives the
// stand-in's BluetoothManager (see Android.Bluetooth.BluetoothManager). Every runtime permission is
// granted. Starting an activity prints the intent, as there is no other app to open. Registered
// receivers get the broadcasts the stand-in sends (bond state changes). Partial: the members 002 reads
// are added beside its other stand-ins (ForJsonEvents).
using System;
using System.Collections.Generic;
using System.Linq;
using Android.Bluetooth;
using Android.Content.PM;

namespace Android.Content
{
    public partial class Context : Java.Lang.Object
    {
        public const string BluetoothService = "bluetooth";

        private static readonly Lazy<BluetoothManager> LazyBluetoothManager = new(() => new BluetoothManager());

        private static readonly List<(BroadcastReceiver receiver, IntentFilter filter)> Receivers = new();

        public Java.Lang.Object GetSystemService(string name)
        {
            return name == BluetoothService ? LazyBluetoothManager.Value : null;
        }

        public Permission CheckSelfPermission(string permission) => Permission.Granted;

        public void StartActivity(Intent intent)
        {
            Console.WriteLine($"[Android] start activity {intent?.Action} ({intent?.Flags})");
        }

        public Intent RegisterReceiver(BroadcastReceiver receiver, IntentFilter filter)
        {
            lock (Receivers)
            {
                Receivers.Add((receiver, filter));
            }

            return null;
        }

        public void UnregisterReceiver(BroadcastReceiver receiver)
        {
            lock (Receivers)
            {
                if (Receivers.RemoveAll(r => r.receiver == receiver) == 0)
                {
                    throw new ArgumentException("Receiver not registered: " + receiver);
                }
            }
        }

        internal static void SendBroadcast(Intent intent)
        {
            List<BroadcastReceiver> receivers;
            lock (Receivers)
            {
                receivers = Receivers.Where(r => r.filter.HasAction(intent.Action)).Select(r => r.receiver).ToList();
            }

            foreach (var receiver in receivers)
            {
                receiver.OnReceive(App.Application.Context, intent);
            }
        }
    }
}
