/*
 * Describes an inspector tool's size and placement in device-independent pixels: current, minimum
 * and maximum width and height, whether each axis is constrained, a size option, the collapsed
 * state and collapsed height, and the dock area. Width, Height and MinHeight are settable, while
 * MaxHeight, MaxWidth and MinWidth are read-only. It also extends the contract for setting height
 * before collapsing.
 */
using GARTARO.C1.Framework;
using GARTARO.C1.ViewModels.Docking;
using GARTARO.C1.ViewModels.Tools.InspectorTool.Layout;

namespace GARTARO.C1.ViewModels.Tools.InspectorTool
{
    public interface IToolLayout : ISetHeightBeforeCollapsing
    {
        bool Maximized { get; }
        DeviceIndependentPixels Height { get; set; }
        DeviceIndependentPixels MaxHeight { get; }
        DeviceIndependentPixels Width { get; set; }
        DeviceIndependentPixels MaxWidth { get; }
        DeviceIndependentPixels MinHeight { get; set; }
        DeviceIndependentPixels MinWidth { get; }
        bool ConstrainHeight { get; set; }
        bool ConstrainWidth { get; set; }
        SizeOption SizeOption { get; set; }
        DeviceIndependentPixels CollapsedHeight { get; }
        bool Collapsed { get; set; }
        bool VisibleAndUncollapsed { get; }
        DockableArea DockableArea { get; set; }
    }
}
