/*
 * Maps Android profile states to the library's ConnectionState one to one. A value outside the
 * four known states throws ArgumentOutOfRangeException instead of getting a default.
 */
using System;
using Android.Bluetooth;
using Zalrevel.Ble.Constants;
using Zalrevel.Ble.Constants.Enums;

namespace Zalrevel.Ble.Specific;

public static class ProfileStateExtensions
{
	public static ConnectionState ToConnectionState(this ProfileState state)
	{
		return state switch
		{
			ProfileState.Connected => ConnectionState.Connected, 
			ProfileState.Connecting => ConnectionState.Connecting, 
			ProfileState.Disconnected => ConnectionState.Disconnected, 
			ProfileState.Disconnecting => ConnectionState.Disconnecting, 
			_ => throw new ArgumentOutOfRangeException("state", state, null), 
		};
	}
}
