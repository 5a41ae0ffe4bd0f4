// Stand-in for the image core's panorama WarpType (native image-processing core): a plain enum.
namespace GARTARO.C1.ImageCoreWrapper.MultiImaging
{
    public enum WarpType
    {
    }
}
