/*
 * Declares how the scanner is run and how devices are found: lookups by id, by predicate or for
 * the closest device, awaitable waits for a device by id or predicate with an int timeout, and
 * async permission, start and stop calls. IsRunning, Started and Stopped are marked obsolete, and
 * their messages point to the async start and stop methods.
 */
using System;
using System.Collections.Generic;
using System.Threading.Tasks;
using Zalrevel.Ble.Abstraction.Extensions;
using Zalrevel.Helpers.Logging;

namespace Zalrevel.Ble.Abstraction;

public partial interface IScanner
{
	[Obsolete("This property is being phased out soon - use StartScanningAsync instead")]
	bool IsRunning { get; }
	
	[Obsolete("This method is being phased out soon - use StartScanningAsync instead")]
	event EventHandler Started;
	
	[Obsolete("This method is being phased out soon - use StopScanningAsync instead")]
	event EventHandler Stopped;
	
	Device GetClosestDeviceOrDefault();
	Device GetDeviceOrDefault(Func<Device, bool> filter);
	Device GetDeviceOrDefault(string id);

	IEnumerable<Device> GetDevices(Func<Device, bool> filter = null);
	
	Task<Device> WaitForDeviceToAppearAsync(string id, int timeout = -1);
	Task<Device> WaitForDeviceToAppearAsync(Func<Device, bool> filter, int timeout = -1);
	
	Task RequestPermissionsAsync();

	Task StartScanningAsync();
	Task StopScanningAsync();
}
