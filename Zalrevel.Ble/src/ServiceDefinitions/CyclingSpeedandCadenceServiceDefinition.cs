/*
 * Static class tagged ServiceDefinition that pairs the name "Cycling Speed and Cadence" with one
 * fixed service Guid.
 */
using System;
using Zalrevel.Ble.Attributes;

namespace Zalrevel.Ble.ServiceDefinitions
{
    [ServiceDefinition]
    public static class CyclingSpeedandCadenceServiceDefinition
    {
        public static readonly string Name = "Cycling Speed and Cadence";
        public static readonly Guid Id = new Guid("00001816-0000-1000-8000-00805f9b34fb");
    }
}
