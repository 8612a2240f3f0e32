// Stand-in for Xamarin.Essentials.DisplayInfo.
namespace Xamarin.Essentials
{
    /// <summary>
    /// Lacks the real Orientation and Rotation.
    /// </summary>
    public readonly struct DisplayInfo
    {
        public DisplayInfo(double width, double height, double density)
        {
            Width = width;
            Height = height;
            Density = density;
        }

        public double Width { get; }

        public double Height { get; }

        public double Density { get; }
    }
}
