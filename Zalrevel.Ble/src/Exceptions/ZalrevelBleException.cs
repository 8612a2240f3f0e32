/*
 * Common base for the exceptions here, so catching it handles any of them.
 */
using System;

namespace Zalrevel.Ble.Exceptions
{
    public class ZalrevelBleException : Exception
    {
        public ZalrevelBleException(string message) : base(message) { }
        public ZalrevelBleException(string message, Exception innerException) : base(message, innerException) { }
    }
}
