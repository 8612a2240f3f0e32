/*
 * Splits a raw advertisement payload into length-prefixed parts. Each part keeps its length byte,
 * type byte and data, and parsing stops at the end of the array or at a zero length byte.
 */
using System;
using System.Collections.Generic;
using System.Linq;

namespace Zalrevel.Ble.Specific;

internal static class RawBleBytesParser
{
	internal static ScanRecordPart[] Parse(byte[] rawBytes)
	{
		if (rawBytes == null)
		{
			return Array.Empty<ScanRecordPart>();
		}
		if (!rawBytes.Any())
		{
			return Array.Empty<ScanRecordPart>();
		}
		List<ScanRecordPart> list = new List<ScanRecordPart>(16);
		int i = 0;
		while (i < rawBytes.Length && rawBytes[i] != 0)
		{
			int partLength = rawBytes[i];
			// If a declared length runs past the array's end, Take stops early, so the part comes
			// out shorter than its length byte claims.
			byte[] array = rawBytes.Skip(i).Take(1 + partLength).ToArray();
			list.Add(new ScanRecordPart(array));
			i += partLength + 1;
		}
		return list.ToArray();
	}
}
