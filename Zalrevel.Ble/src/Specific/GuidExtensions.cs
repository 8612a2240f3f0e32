/*
 * Converts between Java UUIDs and .NET Guids through their hyphenated text form, which both types
 * write and parse.
 */
using System;
using Java.Util;

namespace Zalrevel.Ble.Specific;

public static class GuidExtensions
{
	public static Guid ToGuid(this UUID uuid)
	{
		return Guid.ParseExact(uuid.ToString(), "d");
	}

	public static UUID ToUuid(this Guid guid)
	{
		return UUID.FromString(guid.ToString());
	}
}
