/*
 * Realm-stored user record with ID as its primary key. Usermame and Password are both marked
 * Required.
 */
using Realms;

namespace TeamReporter.DataBase.Models
{
    public class User : RealmObject
    {
        [PrimaryKey]
        public int ID { get; set; }
        [Required]
        public string Usermame { get; set; }
        [Required]
        public string Password { get; set; }
    }
}
