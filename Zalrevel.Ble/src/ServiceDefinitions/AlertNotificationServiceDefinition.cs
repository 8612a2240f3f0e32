/*
 * Static class tagged ServiceDefinition that pairs the display name "Alert Notification Service"
 * with one fixed service Guid.
 */
using System;
using Zalrevel.Ble.Attributes;

namespace Zalrevel.Ble.ServiceDefinitions
{
    [ServiceDefinition]
    public static class AlertNotificationServiceDefinition
    {
        public static readonly string Name = "Alert Notification Service";
        public static readonly Guid Id = new Guid("00001811-0000-1000-8000-00805f9b34fb");
    }
}
