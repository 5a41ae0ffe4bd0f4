// Stand-in for the image core's raw coordinate type (native image-processing core): a position in
// the pixels of the raw image, and the conversion of a WPF point that already holds one.
using System.Windows;

namespace GARTARO.C1.ImageCoreWrapper.CoordinateSystem
{
    public readonly record struct RawCoordinate(double X, double Y);

    public static class RawCoordinateExtensions
    {
        public static RawCoordinate ToRawCoordinate(this Point argPoint)
        {
            return new RawCoordinate(argPoint.X, argPoint.Y);
        }
    }
}
