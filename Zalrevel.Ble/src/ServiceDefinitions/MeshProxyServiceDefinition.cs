/*
 * Static class tagged ServiceDefinition that pairs the display name "Mesh Proxy Service" with one
 * fixed Guid.
 */
using System;
using Zalrevel.Ble.Attributes;

namespace Zalrevel.Ble.ServiceDefinitions
{
    [ServiceDefinition]
    public static class MeshProxyServiceDefinition
    {
        public static readonly string Name = "Mesh Proxy Service";
        public static readonly Guid Id = new Guid("00001828-0000-1000-8000-00805f9b34fb");
    }
}
