// Stand-in for the image core's canvas coordinate (native image-processing core): a plain point on
// the viewer canvas.
namespace GARTARO.C1.ImageCoreWrapper.CoordinateSystem
{
    public readonly record struct CanvasCoordinate(double X, double Y);
}
