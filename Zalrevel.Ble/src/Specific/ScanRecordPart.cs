/*
 * Wraps one length-prefixed advertisement record. Byte zero is the length and byte one the type.
 * For manufacturer-specific records, the first two payload bytes hold the manufacturer ID and the
 * rest is the data.
 */
using System;
using System.Linq;
using Zalrevel.Ble.Constants;
using Zalrevel.Helpers;

namespace Zalrevel.Ble.Specific;

public class ScanRecordPart
{
	public byte[] RawBytes { get; }

	public byte Size => RawBytes[0];

	/// <summary>
	/// Skips the length and type bytes. A record shorter than two bytes gives an empty payload
	/// here, but Size and Type would throw.
	/// </summary>
	public byte[] Payload => RawBytes.Skip(2).ToArray();

	public AdvertisementRecordType Type => (AdvertisementRecordType)RawBytes[1];

	public ScanRecordPart(byte[] array)
	{
		RawBytes = array;
	}

	public byte[] GetManufacturerData()
	{
		if (Type != AdvertisementRecordType.ManufacturerSpecificData)
		{
			throw new Exception($"Can't read manufacturer ID on this scan record type. Type={Type}({(int)Type})");
		}
		// Drops the two ID bytes, which GetManufacturerId reads instead.
		return Payload.Skip(2).ToArray();
	}

	public ManufacturerIdConstants GetManufacturerId()
	{
		byte[] manufacturerIdBytes = GetManufacturerIdBytes();
		// The ID is little-endian, with payload byte 1 as the high byte. For example, 0x4C then
		// 0x00 gives 0x004C. A missing byte counts as 0, so a one-byte payload 0x4C also gives
		// 0x004C.
		return (ManufacturerIdConstants)(short)(((manufacturerIdBytes.GetOrDefault(1, (byte)0) & 0xFF) << 8) + (manufacturerIdBytes.GetOrDefault(0, (byte)0) & 0xFF));
	}

	public override string ToString()
	{
		return $"Size = {Size}; Type = {Type}; Data = {Payload.ToDebugString()}";
	}

	private byte[] GetManufacturerIdBytes()
	{
		if (Type != AdvertisementRecordType.ManufacturerSpecificData)
		{
			throw new Exception($"Can't read manufacturer ID on this scan record type. Type={Type}({(int)Type})");
		}
		return Payload.Take(2).ToArray();
	}
}
