/*
 * Three bookmark kinds; Uknown is first, so it is the enum's default value.
 */
namespace TeamReporter.DataBase.Models
{
    public enum BookmarkType
    {
        Uknown,
        Positive,
        Negative
    }
}
