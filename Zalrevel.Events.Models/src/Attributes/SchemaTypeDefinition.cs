/*
 * Marks a class with an EventType value; the attribute is allowed on classes only.
 */
using System;
using System.Runtime.CompilerServices;
using Zalrevel.Events.Models.Enums;

namespace Zalrevel.Events.Models.Attributes
{
    [AttributeUsage(AttributeTargets.Class)]
    public class SchemaTypeDefinition: Attribute
    {
        public EventType EventType { get; set; }
    }
}
