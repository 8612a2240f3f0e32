// Stand-in of Realm's Realms.RequiredAttribute: marks a property that may not be stored as null.
using System;

namespace Realms
{
    [AttributeUsage(AttributeTargets.Property)]
    public sealed class RequiredAttribute : Attribute
    {
    }
}
