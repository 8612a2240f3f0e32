/*
 * Class-only attribute naming which members hold a service's name and id, defaulting to "Name" and
 * "Id".
 */
using System;

namespace Zalrevel.Ble.Attributes
{
    [AttributeUsage(AttributeTargets.Class)]
    public class ServiceDefinition : Attribute
    {
        public string NameField { get; set; } = "Name";
        public string IdField { get; set; } = "Id";
    }
}
