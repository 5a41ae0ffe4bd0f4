// Stand-in for the image core's RadialFalloffKey enum (native image-processing core): the handle of
// a radial gradient's falloff under the cursor. Plain data with the values the files use.
namespace GARTARO.C1.ImageCoreWrapper.ImageCore
{
    public enum RadialFalloffKey
    {
        Undefined
    }
}
