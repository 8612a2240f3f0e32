/*
 * Declares the advertisement part of the partial IScanner interface: an event carrying
 * AdvertisementInfo, a replaceable predicate over AdvertisementInfo, and a method that sets that
 * predicate from a list of allowed device types.
 */
using System;
using System.Collections.Generic;
using Zalrevel.Ble.Abstraction.Extensions;
using Zalrevel.Ble.Constants.Enums;

namespace Zalrevel.Ble.Abstraction;

#pragma warning disable CS1591

public partial interface IScanner
{
	event EventHandler<AdvertisementInfo> AdvertisementInfoReceived;

	Func<AdvertisementInfo, bool> AdvertisementFilter { get; set; }

	void SetZalrevelAdvertisementFilter(IEnumerable<ZalrevelDeviceType> allowedDeviceTypes, bool showDfuTarg = false, bool displayZalrevelBeaconDevices = false);
}
