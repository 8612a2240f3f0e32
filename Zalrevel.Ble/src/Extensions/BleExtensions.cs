namespace Zalrevel.Ble.Extensions
{
    /// <summary>
    /// Home of extension methods of this library for other assemblies. CprMeterInterface imports
    /// this namespace but calls none of its methods, so it declares none; the extensions used
    /// inside the library are in the Zalrevel.Ble namespace.
    /// </summary>
    public static class BleExtensions
    {
    }
}
