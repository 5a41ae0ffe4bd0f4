// Stand-in for the image core's Rational value type (native image-processing core): a plain fraction.
namespace GARTARO.C1.ImageCoreWrapper.ImageCore
{
    public readonly record struct Rational(int Numerator, int Denominator);
}
