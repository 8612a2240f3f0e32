/*
 * Keeps one shared instance of each Android Bluetooth object and callback for the whole process,
 * each built on first access through a Lazy<T>. The Lazy wrappers use the default thread-safe
 * mode, so concurrent first reads still run each factory once. Opening the GATT server pulls in
 * the Bluetooth manager and the server callback first, so all server events reach that one shared
 * callback. The adapter, advertiser and scanner are not cached; each read goes back through the
 * manager.
 */
using System;
using Android.App;
using Android.Content;
using Android.Runtime;
using Android.Bluetooth;
using Zalrevel.Ble.Specific;
using Zalrevel.Helpers.Logging;
using Android.Bluetooth.LE;

using Application = Android.App.Application;
using ScanCallback = Zalrevel.Ble.Specific.ScanCallback;
using BluetoothGattCallback = Zalrevel.Ble.Specific.BluetoothGattCallback;
using BluetoothGattServerCallback = Zalrevel.Ble.Specific.BluetoothGattServerCallback;

namespace Zalrevel.Ble
{
    public static class NativeInstances
    {
        //ADVERTISING - START
        private static readonly Lazy<AdvertiserLifecycleEventsListener> LazyAdvertiseCallback = new(InitAdvertiseCallback);
        /// <summary>
        /// Every caller gets the same listener object, so registering it with more than one
        /// advertise call shares its state.
        /// </summary>
        public static AdvertiserLifecycleEventsListener AdvertiserLifecycleEventsListener => LazyAdvertiseCallback.Value;
        private static AdvertiserLifecycleEventsListener InitAdvertiseCallback() => new();
        //ADVERTISING - FINISH

        //SCANNING - START
        private static readonly Lazy<ScanCallback> LazyScanCallback = new(InitScanCallback);
        public static ScanCallback ScanCallback => LazyScanCallback.Value;
        private static ScanCallback InitScanCallback() => new();
        //SCANNING - FINISH

        //MAIN - START
        private static readonly Lazy<BluetoothManager> LazyBluetoothManager = new(InitBluetoothManager);
        public static BluetoothManager BluetoothManager => LazyBluetoothManager.Value;
        private static BluetoothManager InitBluetoothManager()
        {
            // The pattern match rejects both a null service and an object of another type, sending
            // either case to the throw below.
            if (Application.Context.GetSystemService(Context.BluetoothService) is BluetoothManager manager)
            {
                return manager;
            }

            var ex = new Exception("BluetoothManager == null");
            Logger.Error(ex, "BluetoothNative");
            // Lazy<T> caches an exception thrown by its factory, so every later read of
            // BluetoothManager, and of the adapter, advertiser, scanner and GATT server built on
            // it, rethrows this same exception.
            throw ex;
        }

        /// <summary>
        /// Read from the manager on every access rather than stored, so callers see whatever
        /// adapter the manager returns at that moment.
        /// </summary>
        public static BluetoothAdapter BluetoothAdapter => BluetoothManager.Adapter;
        public static BluetoothLeAdvertiser BluetoothLeAdvertiser => BluetoothAdapter.BluetoothLeAdvertiser;
        public static BluetoothLeScanner BluetoothLeScanner => BluetoothAdapter.BluetoothLeScanner;
        //MAIN - FINISH

        //PERIPHERAL - START
        private static readonly Lazy<BluetoothGattServerCallback> LazyBluetoothGattServerCallback = new(InitBluetoothGattServerCallback);
        public static BluetoothGattServerCallback BluetoothGattServerCallback => LazyBluetoothGattServerCallback.Value;
        private static BluetoothGattServerCallback InitBluetoothGattServerCallback() => new();

        private static readonly Lazy<BluetoothGattServer> LazyBluetoothGattServer = new(InitBluetoothGattServer);
        public static BluetoothGattServer BluetoothGattServer => LazyBluetoothGattServer.Value;
        private static BluetoothGattServer InitBluetoothGattServer()
        {
            // Server events are delivered to the shared BluetoothGattServerCallback, which is
            // created here if nothing has read it yet.
            return BluetoothManager.OpenGattServer(Application.Context, BluetoothGattServerCallback);
        }
        //PERIPHERAL - FINISH        

        //CENTRAL - START     
        private static readonly Lazy<BluetoothGattCallback> LazyBluetoothGattCallback = new(InitBluetoothGattCallback);
        public static BluetoothGattCallback BluetoothGattCallback => LazyBluetoothGattCallback.Value;
        private static BluetoothGattCallback InitBluetoothGattCallback() => new();
        //CENTRAL - FINISH  
    }
}
