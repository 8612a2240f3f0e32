/*
 * Converts between raw service-UUID bytes taken from advertisement data and Guid values, and
 * classifies a Guid by how many bytes it needs on the air. Short 2- or 4-byte UUIDs are expanded
 * into the standard base GUID from BluetoothSigConstants. Classification works the other way
 * round: a Guid whose text ends with the standard extension counts as short, and all others count
 * as full 16-byte UUIDs.
 */
using System;
using System.Linq;
using Zalrevel.Ble.Constants;
using Zalrevel.Ble.Constants.Enums;

namespace Zalrevel.Ble.Helpers;

public static class GuidExtensions
{
    public static Guid ToOptimalServiceUuidGuid(this byte[] bytes)
    {
        // Null or empty input gives Guid.Empty instead of an exception. A length of 3 is rejected
        // by the next check.
        if (bytes == null || !bytes.Any())
            return Guid.Empty;

        var isValidLengthOfBytes = bytes.Length is 2 or >= 4 and <= 16;
        if (!isValidLengthOfBytes)
            throw new ArgumentException($"The given byte-array is {bytes.Length} bytes long but it's only allowed to be 2 bytes long, or between [4bytes, 16bytes] long.");

        if (bytes is { Length: 4 } && bytes[2] == 0 && bytes[3] == 0)
            throw new ArgumentException($"The given byte-array is 4 bytes long but it's last two bytes are both set to zero which is not allowed. For technical reasons when transmitting exactly 4 bytes at least one of the last two bytes must non-zero."); // https://stackoverflow.com/a/35050919

        // Only 2- or 4-byte input reaches this branch. Those bytes overwrite the start of the
        // standard GUID's byte array. Because Guid reads its first four bytes as a little-endian
        // int, bytes[0] becomes the lowest byte of the first group.
        if (bytes is { Length: <= 4 })
        {
            var standardGuidAsByteArray = BluetoothSigConstants.StandardBleGuidWithZeroedOutPrefix.ToByteArray();
            Buffer.BlockCopy(bytes, 0, standardGuidAsByteArray, 0, bytes.Length);

            var standardGuid = new Guid(standardGuidAsByteArray);
            return standardGuid;
        }
        else if (bytes is { Length: > 4 and <= 16 })
        {
            // Input of 5 to 15 bytes is zero-padded at the end to 16 bytes. Exactly 16 bytes are
            // used as they are.
            if (bytes.Length == 16)
                return new Guid(bytes);

            var otherGuidAsByteArray = new byte[16];
            Buffer.BlockCopy(bytes, 0, otherGuidAsByteArray, 0, bytes.Length);

            var otherGuid = new Guid(otherGuidAsByteArray);
            return otherGuid;
        }

        throw new ArgumentOutOfRangeException(nameof(bytes));
    }
    
   internal static bool IsShortBleServiceUuid(this Guid guid) => guid.GetTypeOfServiceUuid().HasFlag(EServiceUuidType.ShortUuid);
   /// <summary>
   /// Any type other than the three listed throws ArgumentOutOfRangeException, so this relies on
   /// GetTypeOfServiceUuid returning only those values.
   /// </summary>
   internal static int GetNumberOfBytesThatWillBeNeededForServiceUuidTransmission(this Guid guid)
    {
        var typeOfBleServiceUuid = guid.GetTypeOfServiceUuid();
        return typeOfBleServiceUuid switch
        {
            EServiceUuidType.ShortUuidOf2Bytes => 2,
            EServiceUuidType.ShortUuidOf4Bytes => 4,
            EServiceUuidType.FullUuid16Bytes => 16,
            _ => throw new ArgumentOutOfRangeException(),
        };
    }

    internal static EServiceUuidType GetTypeOfServiceUuid(this Guid guid)
    {
        // https://www.bluetooth.com/wp-content/uploads/Sitecore-Media-Library/Gatt/Xml/Services/org.bluetooth.service.glucose.xml?v=185
        // https://www.bluetooth.com/wp-content/uploads/Sitecore-Media-Library/Gatt/Xml/Services/org.bluetooth.service.blood_pressure.xml?v=185
        // https://www.bluetooth.com/wp-content/uploads/Sitecore-Media-Library/Gatt/Xml/Services/org.bluetooth.service.device_information.xml?v=185

        var guidAsString = guid.ToString();
        // Guid.ToString() gives lowercase hex, so the text is upper-cased before it is compared
        // with the suffix.
        var isShortBleServiceUuid = guidAsString.ToUpperInvariant().EndsWith(BluetoothSigConstants.StandardGuidExtension);
        if (!isShortBleServiceUuid)
            return EServiceUuidType.FullUuid16Bytes;

        // For a short UUID, a first group starting with "0000" (for example "0000180d-...") needs
        // 2 bytes. Any other first group (for example "1234abcd-...") needs 4.
        return guidAsString.StartsWith("0000") ? EServiceUuidType.ShortUuidOf2Bytes : EServiceUuidType.ShortUuidOf4Bytes;
    }
}
