/*
 * Static class tagged ServiceDefinition that pairs the name "Continuous Glucose Monitoring" with
 * one fixed service Guid.
 */
using System;
using Zalrevel.Ble.Attributes;

namespace Zalrevel.Ble.ServiceDefinitions
{
    [ServiceDefinition]
    public static class ContinuousGlucoseMonitoringServiceDefinition
    {
        public static readonly string Name = "Continuous Glucose Monitoring";
        public static readonly Guid Id = new Guid("0000181F-0000-1000-8000-00805f9b34fb");
    }
}
