/*
 * Four float sliders for the magic brush; unlike the brush sliders, no change notification is
 * declared.
 */
namespace GARTARO.C1.ViewModels.Tools.LocalAdjustments.Brush
{
    public interface IMagicBrushSliderSettingsModel
    {
        float Refinement { get; set; }
        float Tolerance { get; set; }
        float Opacity { get; set; }
        float Size { get; set; }
    }
}
