namespace Zalrevel.Ble.Abstraction.Extensions
{
    /// <summary>
    /// Home of extension methods on the scanner abstraction. The IScanner files import this
    /// namespace, but they call none of its methods, so it declares none.
    /// </summary>
    public static class ScannerExtensions
    {
    }
}
