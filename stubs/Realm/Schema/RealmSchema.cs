// Stand-in of Realm's Realms.Schema.RealmSchema: keeps the set of classes registered as the
// default schema, as Realm does before a realm is opened.
using System;
using System.Collections.Generic;

namespace Realms.Schema
{
    public class RealmSchema
    {
        private static readonly HashSet<Type> DefaultTypes = new HashSet<Type>();

        public static void AddDefaultTypes(IEnumerable<Type> types)
        {
            lock (DefaultTypes)
            {
                foreach (var type in types)
                {
                    if (!typeof(RealmObject).IsAssignableFrom(type))
                        throw new ArgumentException($"{type.FullName} is not a RealmObject.", nameof(types));

                    DefaultTypes.Add(type);
                }
            }
        }
    }
}
