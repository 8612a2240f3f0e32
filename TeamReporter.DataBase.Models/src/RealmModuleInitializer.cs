/*
 * Adds the User model to the types Realm puts in its default schema.
 */
using System;

using Realms.Schema;

internal class RealmModuleInitializer
{
    public static void Initialize()
    {
        RealmSchema.AddDefaultTypes(new Type[]
        {
            typeof(TeamReporter.DataBase.Models.User)
        });
    }
}
