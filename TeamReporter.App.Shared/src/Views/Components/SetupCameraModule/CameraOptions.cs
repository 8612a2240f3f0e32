/*
 * Selects which camera to use: Rear is 0 and Front is 1.
 */
namespace TeamReporter.App.Shared.Views.Components.SetupCameraModule
{
    public enum CameraOptions
    {
        Rear = 0,
        Front
    }
}
