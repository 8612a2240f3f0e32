namespace Zalrevel.Ble.Helpers;

/// <summary>
/// The idea for this Rssi (Received Signal Strength Indicator) formula was taken by this stackoverflow thread :
/// https://stackoverflow.com/a/20434019/2428695
/// </summary>
public static class RssiHelper
{
    /// <summary>
    /// Maps RSSI onto 0..1 between a far and a close bound. Readings outside the bounds widen them
    /// permanently, so later results depend on every earlier call, and this static state is shared
    /// by all callers. Example with the starting bounds: -75 dBm gives (-75+100)/50 = 0.5.
    /// </summary>
    public static double RssiToSignalStrengthConverter(double rssi)
    {
        if (rssi <= _farRssiValue)
        {
            _farRssiValue = rssi;
            return 0.0;
        }

        if (rssi >= _closeRssiValue)
        {
            _closeRssiValue = rssi;
            return 1.0;
        }

        // Normalize the values as the _closeRssiValue - _farRssiValue range may change
        var signalStrength = (rssi - _farRssiValue) / (_closeRssiValue - _farRssiValue);
        return signalStrength;
    }

    #region State

    private static double _closeRssiValue = -50; //In dBm
    private static double _farRssiValue = -100; //In dBm

    #endregion State
}
