/*
 * Maps a requested tool height to a constrained height in device-independent pixels.
 */
using GARTARO.C1.Framework;

namespace GARTARO.C1.ViewModels.Tools.InspectorTool.Layout
{
    public interface IToolHeightConstrainer
    {
        DeviceIndependentPixels Constrain(DeviceIndependentPixels argHeight);
    }
}
