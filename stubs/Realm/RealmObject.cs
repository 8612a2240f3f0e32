// Stand-in of Realm's Realms.RealmObject: the base class of a stored object. No database is
// behind it here; the program keeps its sessions as JSON and stores no Realm object.
namespace Realms
{
    public abstract class RealmObject
    {
    }
}
