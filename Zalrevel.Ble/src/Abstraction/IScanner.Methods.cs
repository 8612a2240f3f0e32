/*
 * Declares per-device cleanup by Device or by id, and setting or clearing the advertisement filter
 * without a device-type list.
 */
using Zalrevel.Ble.Abstraction.Extensions;

namespace Zalrevel.Ble.Abstraction;

#pragma warning disable CS1591

public partial interface IScanner
{
    void Clean(Device device);
    void Clean(string deviceId);

    void SetZalrevelAdvertisementFilter(bool showDfuTarg = false, bool displayZalrevelBeaconDevices = false);
    void ClearAdvertisementFilter();
}
