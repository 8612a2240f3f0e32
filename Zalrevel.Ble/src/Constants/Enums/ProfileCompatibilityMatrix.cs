/*
 * NotSet is -1, so default(ProfileCompatibilityMatrix) is Adult, not NotSet.
 */
namespace Zalrevel.Ble.Constants.Enums
{
    public enum ProfileCompatibilityMatrix
    {
        NotSet = -1,
        Adult = 0,
        Junior = 1,
        Baby = 2,
        Newborn = 3,
        Premature = 4
    }
}
