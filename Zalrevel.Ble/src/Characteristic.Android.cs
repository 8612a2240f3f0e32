/*
 * Implements GATT characteristic access on Android. The shared part calls the Native* methods
 * here, which start an operation on the device's BluetoothGatt and then wait on a completion
 * source. The internal On* callbacks complete that source when the platform reports back. Reads
 * and writes each hold one pending source, exposed as IsReading and IsWriting, and cleared after
 * every attempt. Subscribing writes the client configuration descriptor, and IsListening is
 * recomputed from that descriptor whenever a descriptor callback or a value change arrives.
 * Failures report an internal error to the owning device, or to the scanner when there is no
 * device.
 */
using System;
using System.Linq;
using Android.Bluetooth;
using System.Threading;
using Android.Runtime;
using System.Threading.Tasks;
using Zalrevel.Ble.Constants;
using Zalrevel.Ble.Constants.Enums;
using Zalrevel.Ble.Exceptions;
using Zalrevel.Ble.Specific;
using Zalrevel.Helpers;
using Zalrevel.Helpers.Logging;
using BleLoggingFlags = Zalrevel.Ble.LoggingFlags;
using TaskCompletionSource = Zalrevel.Helpers.TaskCompletionSource;

#pragma warning disable 4014

namespace Zalrevel.Ble;

public partial class Characteristic
{
    /// <summary>
    /// Admits one write at a time, so an overlapping write cannot replace WriteValueTcs or the
    /// native characteristic's WriteType and value before the pending write's callback arrives.
    /// </summary>
    private readonly SemaphoreSlim _writeValueSemaphoreSlim = new(1);

    public BluetoothGattCharacteristic? BluetoothGattCharacteristic { get; private set; }

    /// <summary>
    /// Unknown ids take the Known.Characteristics entry stored under Guid.Empty, so that table must
    /// hold a Guid.Empty key. Unknown ids are only traced. A known id found under a service other
    /// than the one the table lists produces a warning.
    /// </summary>
    protected Characteristic(Service service, Guid id)
    {
        Service = service;
        Id = id;
        AccessService = Known.Characteristics.ContainsKey(Id) ? Known.Characteristics[Id] : Known.Characteristics[Guid.Empty];
        Name = AccessService.CharacteristicName;
        if (!Known.Characteristics.ContainsKey(Id))
        {
            this.Trace($"{this} was found in {service}", flag: BleLoggingFlags.ServiceAndCharacteristicsExploration);
        }
        else if (AccessService.ServiceId != Service.Id)
        {
            this.Warn($"API Definition Error : {this} was found in {service} instead of {AccessService.ServiceName} ({AccessService.ServiceId})", flag: BleLoggingFlags.ServiceAndCharacteristicsExploration);
        }
    }

    /// <summary>
    /// Notify capability covers both Notify and Indicate, and write capability covers Write and
    /// WriteNoResponse.
    /// </summary>
    public Characteristic(Service service, BluetoothGattCharacteristic bluetoothGattCharacteristic) : this(service, bluetoothGattCharacteristic.Uuid.ToGuid())
    {
        BluetoothGattCharacteristic = bluetoothGattCharacteristic;
        IsRead = BluetoothGattCharacteristic.Properties.HasFlag(GattProperty.Read);
        IsNotify = BluetoothGattCharacteristic.Properties.HasFlag(GattProperty.Indicate) || BluetoothGattCharacteristic.Properties.HasFlag(GattProperty.Notify);
        IsWrite = BluetoothGattCharacteristic.Properties.HasFlag(GattProperty.Write) || BluetoothGattCharacteristic.Properties.HasFlag(GattProperty.WriteNoResponse);
    }

    /// <summary>
    /// Tcs to track BluetoothGatt.ReadCharacteristic(BluetoothGattCharacteristic)
    /// </summary>
    private TaskCompletionSource? ReadValueTcs { get; set; }

    /// <summary>
    /// A call made while a read is pending issues no second native read and awaits the same source.
    /// OnCharacteristicRead or OnCharacteristicChanged store Value before completing that source,
    /// so the Value returned below is the one just received. The wait is capped at 30 000 ms.
    /// </summary>
    private async Task<byte[]> NativeReadValueAsync()
    {
        try
        {
            if (ReadValueTcs == null)
            {
                ReadValueTcs = new TaskCompletionSource();
                var read = Service.Device.BluetoothGatt!.ReadCharacteristic(BluetoothGattCharacteristic);
                if (!read)
                    throw new BluetoothCharacteristicReadException(this, "Service.Device.BluetoothGatt.ReadCharacteristic() Failed");
            }

            await ReadValueTcs.Task.WithTimeoutInMs(30_000);
        }
        catch (Exception e)
        {
            // Hands the failure to the pending source and reports an internal error before
            // rethrowing.
            ReadValueTcs?.SetException(e);
            if (Service?.Device != null)
            {
                Service.Device.OnBluetoothError(BluetoothStatus.InternalError);
            }
            else
            {
                Scanner.Instance.OnBluetoothError(BluetoothStatus.InternalError);
            }
            throw;
        }
        finally
        {
            // Cleared on success and on failure alike, so the next call starts a fresh native read
            // and IsReading turns false.
            ReadValueTcs = null;
        }
        return Value;
    }

    /// <summary>
    /// Tcs to track BluetoothGatt.WriteCharacteristic(BluetoothGattCharacteristic)
    /// </summary>
    private TaskCompletionSource? WriteValueTcs { get; set; }

    private async Task<bool> NativeWriteValueAsync(byte[] value)
    {
        await this._writeValueSemaphoreSlim.WaitAsync();
        try
        {
            WriteValueTcs = new TaskCompletionSource();

            // Write type preference is Write, then WriteNoResponse, then SignedWrite. A
            // characteristic with none of these flags is rejected before anything is sent.
            if (BluetoothGattCharacteristic!.Properties.HasFlag(GattProperty.Write))
                BluetoothGattCharacteristic.WriteType = GattWriteType.Default;
            else if (BluetoothGattCharacteristic.Properties.HasFlag(GattProperty.WriteNoResponse))
                BluetoothGattCharacteristic.WriteType = GattWriteType.NoResponse;
            else if (BluetoothGattCharacteristic.Properties.HasFlag(GattProperty.SignedWrite))
                BluetoothGattCharacteristic.WriteType = GattWriteType.Signed;
            else
                throw new BluetoothCharacteristicWriteException(this, value, $"Characteristic does not support write : {BluetoothGattCharacteristic.Properties}");

            var noResponse = BluetoothGattCharacteristic.WriteType == GattWriteType.NoResponse;
            this.Trace($"Writing {(noResponse ? "Without" : "With")} Response : {value.ToDebugString()}", flag: BleLoggingFlags.CharacteristicAccess);

            var succeed = BluetoothGattCharacteristic!.SetValue(value);
            if (!succeed)
                throw new BluetoothCharacteristicWriteException(this, value, $"BluetoothGattCharacteristic.SetValue({value.ToDebugString()}) Failed");

            // A null BluetoothGatt counts as a failed write.
            succeed = Service!.Device.BluetoothGatt?.WriteCharacteristic(BluetoothGattCharacteristic) ?? false;
            if (!succeed)
                throw new BluetoothCharacteristicWriteException(this, value, "Service.Device.BluetoothGatt.WriteCharacteristic() Failed");

            // No-response writes are completed at once, so the await below does not depend on
            // OnCharacteristicWrite.
            if (noResponse)
                WriteValueTcs.SetCompleted();
            await WriteValueTcs.Task.WithTimeoutInMs(30_000);
        }
        catch (Exception e)
        {
            WriteValueTcs!.SetException(e);
            if (Service?.Device != null)
            {
                Service.Device.OnBluetoothError(BluetoothStatus.InternalError);
            }
            else
            {
                Scanner.Instance.OnBluetoothError(BluetoothStatus.InternalError);
            }
            throw;
        }
        finally
        {
            // The source is cleared before the semaphore is released, so the next queued write
            // never sees this call's source.
            WriteValueTcs = null;
            this._writeValueSemaphoreSlim.Release();
        }
        return true;
    }

    /// <summary>
    /// A failure to enable local delivery only logs a warning. Notify takes precedence over
    /// Indicate, and if neither flag is set an empty array is written. The returned task is already
    /// complete, and confirmation arrives later through OnDescriptorWrite and UpdateIsListening.
    /// </summary>
    private Task NativeStartListening()
    {
        var read = Service.Device.BluetoothGatt!.SetCharacteristicNotification(BluetoothGattCharacteristic!, true);
        if (!read)
            this.Warn($"BluetoothGatt.SetCharacteristicNotification({BluetoothGattCharacteristic!.Uuid}, true) Failed", nameof(BleLoggingFlags.DeviceIO));

        byte[] notifyValue = Array.Empty<byte>();
        if (BluetoothGattCharacteristic!.Properties.HasFlag(GattProperty.Notify))
        {
            notifyValue = BluetoothGattDescriptor.EnableNotificationValue?.ToArray() ?? Array.Empty<byte>();
        }
        else if (BluetoothGattCharacteristic!.Properties.HasFlag(GattProperty.Indicate))
        {
            notifyValue = BluetoothGattDescriptor.EnableIndicationValue?.ToArray() ?? Array.Empty<byte>();
        }

        WriteOnNotificationDescriptor(notifyValue);
        return Task.FromResult(true);
    }

    private Task NativeStopListening()
    {
        var read = Service.Device.BluetoothGatt!.SetCharacteristicNotification(BluetoothGattCharacteristic!, false);
        if (!read)
            this.Warn($"BluetoothGatt.SetCharacteristicNotification({BluetoothGattCharacteristic!.Uuid}, false) Failed", nameof(BleLoggingFlags.DeviceIO));

        // UpdateIsListening reads this value back as not listening, because its first byte is
        // zero.
        var notifyValue = new byte[2]; // 00|00
        WriteOnNotificationDescriptor(notifyValue);
        return Task.FromResult(true);
    }

    /// <summary>
    /// Sets the descriptor value locally and then asks the GATT connection to send it. The two
    /// steps run in separate Try calls, and each handler reports an internal error and logs.
    /// </summary>
    private void WriteOnNotificationDescriptor(byte[] value)
    {
        var clientConfigDescriptor = Java.Util.UUID.FromString("00002902-0000-1000-8000-00805f9b34fb");
        var descriptor = BluetoothGattCharacteristic!.GetDescriptor(clientConfigDescriptor);

        this.Trace($"Writing {value.ToDebugString()} on {descriptor?.Uuid}", flag: BleLoggingFlags.DeviceIO);
        this.Try(() => descriptor?.SetValue(value) ?? false, exception =>
        {
            if (Service?.Device != null)
            {
                Service.Device.OnBluetoothError(BluetoothStatus.InternalError);
            }
            else
            {
                Scanner.Instance.OnBluetoothError(BluetoothStatus.InternalError);
            }
            this.Error("descriptor?.SetValue(value) Failed", flag: BleLoggingFlags.BluetoothNative, exception: exception);
        });

        this.Try(() => Service.Device.BluetoothGatt!.WriteDescriptor(descriptor), exception =>
        {
            if (Service?.Device != null)
            {
                Service.Device.OnBluetoothError(BluetoothStatus.InternalError);
            }
            else
            {
                Scanner.Instance.OnBluetoothError(BluetoothStatus.InternalError);
            }
            this.Error("Service.Device.BluetoothGatt.WriteDescriptor(descriptor) Failed", flag: BleLoggingFlags.BluetoothNative, exception: exception);
        });
    }

    /// <summary>
    /// IsListening is true when the descriptor's first byte is nonzero. A missing descriptor, a
    /// null value or an empty array counts as 0, which gives false. For example, 00 00 written by
    /// NativeStopListening gives false.
    /// </summary>
    private void UpdateIsListening()
    {
        var clientConfigDescriptor = Java.Util.UUID.FromString("00002902-0000-1000-8000-00805f9b34fb");
        var descriptor = BluetoothGattCharacteristic!.GetDescriptor(clientConfigDescriptor);
        IsListening = (descriptor?.GetValue()?.FirstOrDefault() ?? 0) != 0;
    }

    /// <summary>
    /// Value is stored before the pending read completes so that NativeReadValueAsync returns fresh
    /// bytes. A null native value becomes an empty array.
    /// </summary>
    internal void OnCharacteristicRead(BluetoothGattCharacteristic bluetoothGattCharacteristic)
    {
        BluetoothGattCharacteristic = bluetoothGattCharacteristic;
        Value = BluetoothGattCharacteristic.GetValue() ?? Array.Empty<byte>();
        ReadValueTcs?.TrySetCompleted();
    }

    internal void OnCharacteristicWrite(BluetoothGattCharacteristic bluetoothGattCharacteristic)
    {
        BluetoothGattCharacteristic = bluetoothGattCharacteristic;
        WriteValueTcs?.TrySetCompleted();
    }

    /// <summary>
    /// A notification also completes any pending read with the notified bytes.
    /// </summary>
    internal void OnCharacteristicChanged(BluetoothGattCharacteristic bluetoothGattCharacteristic)
    {
        BluetoothGattCharacteristic = bluetoothGattCharacteristic;
        Value = BluetoothGattCharacteristic.GetValue() ?? Array.Empty<byte>();
        ReadValueTcs?.TrySetCompleted();
        UpdateIsListening();
    }

    internal void OnDescriptorRead(BluetoothGattDescriptor descriptor)
    {
        UpdateIsListening();
    }

    internal void OnDescriptorWrite(BluetoothGattDescriptor descriptor)
    {
        UpdateIsListening();
    }
}
