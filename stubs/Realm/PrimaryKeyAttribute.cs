// Stand-in of Realm's Realms.PrimaryKeyAttribute: marks the property that identifies a stored object.
using System;

namespace Realms
{
    [AttributeUsage(AttributeTargets.Property)]
    public sealed class PrimaryKeyAttribute : Attribute
    {
    }
}
