/*
 * Byte codes; 0 means not detected yet, and 255 marks the feature unavailable.
 */
namespace Zalrevel.Ble.ServiceDefinitions
{
    public enum AedDeviceType : byte
    {
        NotDetectedYet = 0,

        AedTrainerUnknownType = 1,

        ShockLink = 2,

        AedTrainer3 = 3,

        AedLinkFeatureNotAvailable = 255,
    }
}
